/*
 * Fills the account screen. On enable it refreshes the Facebook and Google Play sign-ins, then
 * shows either the logged-in view with account details or the logged-out view. Details come from
 * the game user and the account email, plus a Facebook Graph request for name and picture and the
 * Google Play display name. Without Facebook or Google Play, the avatar comes from Gravatar using
 * a hash of the email. Picture downloads run as coroutines that pass the texture to
 * SetUserPicture. The sign-in and logout buttons both go through the shared confirmation modal.
 */
using UnityEngine;
using System.Collections;
using SimpleJson;
using I2.Loc;
using GooglePlayGames;
using Facebook.Unity;

public class UIMyAccount : MonoBehaviour
{
    [Header("Views")]
    public GameObject loggedIn;
    public GameObject loggedOut;

    [Header("UI Components")]
    public UITexture userAvatar;
    public UILabel playerName;
    public UILabel userEmail;
    public UILabel facebookAccount;
    public UILabel googleplayAccount;
    public GameObject secureAccountButton;

    private delegate void LoadPictureCallback(Texture texture);
    /// <summary>
    /// Kept so that a failed Graph request can be sent again unchanged.
    /// </summary>
    private string queryUser;
    /// <summary>
    /// Number of extra Graph attempts allowed after failures, counted in currentRetries.
    /// </summary>
    private const int maxFailRetry = 2;
    private int currentRetries;

    #region MonoBehaviour
    void OnEnable()
    {
        // Repeats the Facebook login for a remembered session and fetches the user name once it
        // succeeds.
        if(AccountManager.IsFbAuthentificated)
            GameManager.Instance.CallFBLogin((succes) =>
            {
                if (succes)
                    GameManager.Instance.GetFBUserName();
            });

        // When Google Play is remembered but not yet authenticated, the label is filled only after
        // authentication returns; otherwise it is filled at once. GetPlayerInfoGoogle itself does
        // nothing unless the platform is authenticated.
        if (AccountManager.IsGPAuthentificated && !GameManager.Instance.isSocialAuthenticated)
            GameManager.Instance.SocialAuthenticate(false,false, (succes)=> GetPlayerInfoGoogle());
        else
            GetPlayerInfoGoogle();


        if (AccountManager.IsLoggedIn())
        {
            ShowAccountDetails();
            NGUITools.SetActive(loggedIn, true);
            NGUITools.SetActive(loggedOut, false);
        }
        else
        {
            NGUITools.SetActive(loggedIn, false);
            NGUITools.SetActive(loggedOut, true);
        }
    }

    public void SecureAccount()
    {
        StartCoroutine(ISecureAccount());
    }

    private IEnumerator ISecureAccount()
    {
        var accountOverlay = GameManager.Instance.uiWindows.signInOverlay.GetComponent<UIAccountOverlay>();
        // The description is set after OpenView so it replaces the view's text;
        // UINewAccount.OnDisable restores the usual registration text.
        yield return new WaitForEndOfFrame();

        accountOverlay.OpenView(accountOverlay.newAccount);
        accountOverlay.newAccount.GetComponent<UINewAccount>().description.text = ScriptLocalization.SecureAccountDescription;
    }

    

    #endregion
    #region Player Info
    private void GetPlayerInfoFacebook(string userId)
    {
        // Requests only the name and picture fields of the given Facebook user.
        queryUser = userId + "/?fields=name,picture";
        FB.API(queryUser, Facebook.Unity.HttpMethod.GET, APICallback);
    }

    void APICallback(IGraphResult result)
    {
        if (result.Error != null)
        {
            // Each failure sends the same query again until currentRetries reaches maxFailRetry,
            // then gives up without changing the screen.
            if (currentRetries < maxFailRetry)
            {
                FB.API(queryUser, Facebook.Unity.HttpMethod.GET, APICallback);
                currentRetries += 1;
            }
            return;
        }

        // On success the raw JSON becomes an FBUser, whose picture URL feeds the avatar and whose
        // name feeds the label and Game.Instance.FBUserName.
        var userData = SimpleJson.JSON.Parse(result.RawResult);

        FBUser fbUser = new FBUser(userData);

        LoadPictureURL(fbUser.UserPictureURL, SetUserPicture);

        NGUITools.SetActive(facebookAccount.cachedGameObject, true);
        facebookAccount.text = fbUser.UserName;

        Game.Instance.FBUserName = fbUser.UserName;

    }

    
    private void GetPlayerInfoGoogle()
    {
        if(PlayGamesPlatform.Instance.IsAuthenticated())
        {
            NGUITools.SetActive(googleplayAccount.cachedGameObject, true);
            googleplayAccount.text = PlayGamesPlatform.Instance.GetUserDisplayName();
        }
    }

    private IEnumerator LoadPictureEnumerator(string url, LoadPictureCallback callback)
    {
        using (WWW www = new WWW(url))
        {
            yield return www;

            if (string.IsNullOrEmpty(www.error))
                callback(www.texture);
        }
    }
    private void LoadPictureURL(string url, LoadPictureCallback callback)
    {
        StartCoroutine(LoadPictureEnumerator(url, callback));
    }

    private void CheckForGravatar()
    {
        // The avatar request carries only a hash of the account email and asks for a size of 100.
        string hash = Utils.HashEmailForGravatar(AccountManager.accountEmail);

        LoadPictureURL(string.Format("http://www.gravatar.com/avatar/{0}?size=100&default=mm&r=x", hash), SetUserPicture);

        
    }


    private void SetUserPicture(Texture texture)
    {
        if (userAvatar != null) userAvatar.mainTexture = texture;
    }
    #endregion
    #region Button Actions
    void ShowAccountDetails()
    {
        playerName.text = Game.Instance.User.Name;
        // An empty or missing email leaves the label blank and reveals the secure-account button,
        // which opens registration.
        userEmail.text = string.IsNullOrEmpty(AccountManager.accountEmail) ? string.Empty : AccountManager.accountEmail;
        if (string.IsNullOrEmpty(AccountManager.accountEmail))
            NGUITools.SetActive(secureAccountButton, true);
        else
            NGUITools.SetActive(secureAccountButton, false);

        if(AccountManager.IsFbAuthentificated && AccessToken.CurrentAccessToken != null)
        {
            // Facebook details need both the remembered flag and a current access token; otherwise
            // the label hides and Gravatar supplies the avatar.
            GetPlayerInfoFacebook(AccessToken.CurrentAccessToken.UserId);
        }
        else
        {
            NGUITools.SetActive(facebookAccount.cachedGameObject, false);
            
            CheckForGravatar();
        }

        if (AccountManager.IsGPAuthentificated)
        {
            GetPlayerInfoGoogle();
        }
        else
        {
            NGUITools.SetActive(googleplayAccount.cachedGameObject, false);

            // The Gravatar request also runs when Google Play is not linked.
            CheckForGravatar();
        }

    }

    void OpenSignIn()
    {
        var accountWindow = GameManager.Instance.uiWindows.signInOverlay.GetComponent<UIAccountOverlay>();
        accountWindow.OpenView(accountWindow.signIn);
    }

    public void SignInAccount()
    {
        // Confirming opens the sign-in view in the account overlay; cancelling closes the modal.
        GameManager.Instance.uiModals.generalModalWithConfirmation.SetValues(
            OpenSignIn,
            GameManager.Instance.uiModals.generalModalWithConfirmation.CloseModal, 
            ScriptLocalization.GameProgress, 
            ScriptLocalization.AreYouSureSignInOtherAccount, 
            false);

        UIModal.Instance.Show(GameManager.Instance.uiModals.generalModalWithConfirmation.gameObject, 0f, true);
    }

    public void Logout()
    {
        // Confirming calls AccountManager.LogOutOfAccountWithWindow.
        GameManager.Instance.uiModals.generalModalWithConfirmation.SetValues(
            AccountManager.LogOutOfAccountWithWindow, 
            GameManager.Instance.uiModals.generalModalWithConfirmation.CloseModal,
            ScriptLocalization.Logout, 
            ScriptLocalization.AreYouSureLogOut, 
            false);

        UIModal.Instance.Show(GameManager.Instance.uiModals.generalModalWithConfirmation.gameObject, 0f, true);
    }

    #endregion
}
