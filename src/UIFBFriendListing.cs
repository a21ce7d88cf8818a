/*
 * Fills one friend row with a name, a downloaded avatar and either a help button or a countdown.
 * The countdown runs once per second and lowers the FBUser's own GoldReceivedTimeLeft, so that
 * value is shared with anything else that holds the same FBUser. Set must run first, because every
 * other method reads currentFBUser. When the countdown reaches zero, CheckTimeLeft swaps the row
 * back to the button and re-enables the window's gift-all button.
 */
using UnityEngine;
using I2.Loc;

public class UIFBFriendListing : MonoBehaviour {
    public UITexture avatar;
    public UILabel userName;
    public UIButton helpButton;
    [HideInInspector]
    public UIPreloaderButton preloaderButton;
    public UILabel helpStatus;
    private FBUser currentFBUser;

    private delegate void LoadPictureCallback(Texture texture);

    public FBUser FbUser { get { return currentFBUser; } }

    void Start() {
        // The preloader is looked up on the help button's own GameObject, so that object must
        // carry a UIPreloaderButton.
        preloaderButton = helpButton.gameObject.GetComponent<UIPreloaderButton>();
    }

    System.Collections.IEnumerator LoadPictureEnumerator(string url, LoadPictureCallback callback) {
        WWW www = new WWW(url);
        yield return www;
        // On a failed download the callback is skipped, so the avatar keeps whatever texture it
        // had.
        if (string.IsNullOrEmpty(www.error))
            callback(www.texture);
        www.Dispose();
    }

    void LoadPictureURL(string url, LoadPictureCallback callback) {
        StartCoroutine(LoadPictureEnumerator(url, callback));
    }

    private void SetUserPicture(Texture texture) {
        avatar.mainTexture = texture;
    }

    private void UpdateTimer() {
        // The label shows the remaining seconds before the decrement. With 3 seconds left, the
        // ticks show 3, 2 and 1, and the value then reaches 0, which stops the timer.
        helpStatus.text = ScriptLocalization.GiftAgainIn + "\n" + Utils.FormatTime(currentFBUser.GoldReceivedTimeLeft);
        currentFBUser.GoldReceivedTimeLeft--;
        if (currentFBUser.GoldReceivedTimeLeft <= 0) {
            CancelInvoke("UpdateTimer");
            CheckTimeLeft();
        }
    }

    private void StartTimer() {
        // The first tick comes almost at once, so the label is filled without waiting a full
        // second.
        InvokeRepeating("UpdateTimer", 0.001f, 1.0f);
    }

    public void CheckTimeLeft() {
        if (currentFBUser.GoldReceivedTimeLeft > 0) {
            NGUITools.SetActive(helpStatus.cachedGameObject, true);
            NGUITools.SetActive(helpButton.gameObject, false);
            StartTimer();
        } else {
            NGUITools.SetActive(helpStatus.cachedGameObject, false);
            NGUITools.SetActive(helpButton.gameObject, true);
            GameManager.Instance.uiScripts.uiGoldMineWindow.giftAllButton.isEnabled = true;
        }

    }

    public void Set(FBUser fbUser) {
        currentFBUser = fbUser;
        userName.text = fbUser.UserName;
        LoadPictureURL(fbUser.UserPictureURL, this.SetUserPicture);

        CheckTimeLeft();
    }
}
