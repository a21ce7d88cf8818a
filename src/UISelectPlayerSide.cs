/*
 * Handles the choice between the North and South player sides. When the user has no side yet,
 * either button sends the choice to GameManager.SetPlayerSide with OnSetPlayerSide as callback.
 * When a side already exists, the buttons go through the change-side item instead: they consume
 * one owned ItemChangePlayerSide, or open the item store on it. On success, the avatars, adviser,
 * profile and city flag are refreshed, then onboarding or the daily reward modal follows.
 * changePlayerSideItem is filled by each availability check and read when the item is used.
 */
using UnityEngine;
using System.Collections;
using I2.Loc;

public class UISelectPlayerSide : MonoBehaviour {

    public UISelectPlayerSideButton chooseNorthSide;
    public UISelectPlayerSideButton chooseSouthSide;
    public UIButton skipProcess;
    public bool openFromUserProfile = false;
    public GameObject changeStateHolder;
    public GameObject initialStateHolder;
    public UILabel useItemInfo;
    public UIButton buyItemButton;
    public UISprite cityPlayerSideFlag;

    private Item changePlayerSideItem;

    void Awake()
    {
        // EventDelegate.Set replaces any earlier handlers on these buttons rather than adding to
        // them.
        EventDelegate.Set(chooseNorthSide.button.onClick, SetPlayerSideNorth);
        EventDelegate.Set(chooseSouthSide.button.onClick, SetPlayerSideSouth);
        EventDelegate.Set(skipProcess.onClick, SkipProcess);
    }

    void OnEnable()
    {
        // Button layout depends on the parity of the user's Id: an even Id puts North on the right
        // half, an odd one puts South there.
        SwitchSelectAdviserPositions(Game.Instance.User.Id % 2 == 0);

        // A user who already has a side sees the change layout with their side's button dimmed; a
        // user without one sees both buttons active.
        if (Game.Instance.User.PlayerSide != PlayerSide.None)
        {
            changeStateHolder.SetActive(true);
            initialStateHolder.SetActive(false);
            SetActiveSide();
        }
        else
        {
            changeStateHolder.SetActive(false);
            initialStateHolder.SetActive(true);
            chooseNorthSide.SetActive();
            chooseSouthSide.SetActive();
        }

        // The item hint is rebuilt on every enable, and the buy handler is bound only when no
        // change-side item is owned.
        if (CheckAvailableChangeSideItems()) 
        {
            useItemInfo.text = ScriptLocalization.ChangePlayerSideUseItemInfo;
            useItemInfo.color = Color.white;
            buyItemButton.gameObject.SetActive(false);
        }
        else
        {
            EventDelegate.Set(buyItemButton.onClick, ShowBuyItem);
            useItemInfo.text = ScriptLocalization.ChangePlayerSideItemMissing;
            useItemInfo.color = new Color(255f / 255f, 116f / 255f, 116f / 255f);
            buyItemButton.gameObject.SetActive(true);
        }
    }

    public void SetActiveSide()
    {
        // Any side other than North is shown as South; this runs only when the side is not None.
        if (Game.Instance.User.PlayerSide == PlayerSide.North)
        {
            chooseNorthSide.SetSelected();
            chooseSouthSide.SetActive();
        }
        else
        {
            chooseNorthSide.SetActive();
            chooseSouthSide.SetSelected();
        }
    }

    private bool CheckAvailableChangeSideItems()
    {
        // Finds the first ItemChangePlayerSide among owned special items and keeps it in
        // changePlayerSideItem, which HandleUseItem then spends.
        changePlayerSideItem = Game.Instance.Items.GetMyItems(ItemsHandler.ItemCategory.Special).Find(x => x is ItemChangePlayerSide);

        return changePlayerSideItem != null;
    }

    void ShowBuyItem()
    {
        StartCoroutine(IOpenItemsStore(ScriptLocalization.ChangePlayerSideItemName));
    }

    void SwitchSelectAdviserPositions(bool shouldSwitch)
    {
        var northButton = chooseNorthSide.GetComponent<UIWidget>();
        var southButton = chooseSouthSide.GetComponent<UIWidget>();

        if (shouldSwitch)
        {
            // The anchors put a button either on the right half, from 0.5 plus 8 to the right edge
            // minus 31, or on the left half, from the left edge plus 31 to 0.5 minus 8. Both span
            // from 40 to 440 below the top.
            northButton.leftAnchor.Set(0.5f, 8);
            northButton.rightAnchor.Set(1f, -31);
            northButton.bottomAnchor.Set(1, -440f);
            northButton.topAnchor.Set(1, -40f);

            southButton.leftAnchor.Set(0f, 31);
            southButton.rightAnchor.Set(0.5f, -8);
            southButton.bottomAnchor.Set(1, -440f);
            southButton.topAnchor.Set(1, -40f);
        }
        else
        {
            southButton.leftAnchor.Set(0.5f, 8);
            southButton.rightAnchor.Set(1f, -31);
            southButton.bottomAnchor.Set(1, -440f);
            southButton.topAnchor.Set(1, -40f);

            northButton.leftAnchor.Set(0f, 31);
            northButton.rightAnchor.Set(0.5f, -8);
            northButton.bottomAnchor.Set(1, -440f);
            northButton.topAnchor.Set(1, -40f);
        }
        // ResetAndUpdateAnchors is called so that the anchor values set in code take effect.
        northButton.ResetAndUpdateAnchors();
        southButton.ResetAndUpdateAnchors();
    }

    IEnumerator IOpenItemsStore(string itemName)
    {
        // Both tab toggles may have an empty group while they are switched over to the store tab,
        // and that restriction is restored right after.
        GameManager.Instance.uiScripts.uiItems.storeToggle.optionCanBeNone = true;
        GameManager.Instance.uiScripts.uiItems.myItemsToggle.optionCanBeNone = true;

        GameManager.Instance.uiScripts.uiItems.storeToggle.value = true;
        GameManager.Instance.uiScripts.uiItems.myItemsToggle.value = false;

        GameManager.Instance.uiScripts.uiItems.storeToggle.startsActive = true;
        GameManager.Instance.uiScripts.uiItems.myItemsToggle.startsActive = false;

        GameManager.Instance.uiScripts.uiItems.storeToggle.optionCanBeNone = false;
        GameManager.Instance.uiScripts.uiItems.myItemsToggle.optionCanBeNone = false;

        // Waits until the end of the frame before showing the items window and scrolling the
        // special store items to the item with the given localized name.
        yield return new WaitForEndOfFrame();

        UIWindow.ShowClean(GameManager.Instance.uiWindows.items);
        GameManager.Instance.uiScripts.uiItems.storeItems.specialItems.GetComponent<UIItemsTabContent>().ScrollToItem(itemName);
    }

    void HandleUseItem()
    {
        // Checked again at click time rather than trusting the OnEnable result; when no item is
        // found, the store opens instead.
        if (CheckAvailableChangeSideItems()) 
        {
            // One item is used and this panel is hidden; OnSetPlayerSide is not called on this
            // path.
            GameManager.Instance.UseItem(changePlayerSideItem, 1);
            UIWindow.Hide(GetComponent<UIPanel>());
        }
        else
        {
            ShowBuyItem();
        }
    }

    public void SetPlayerSideNorth()
    {
        // Once a side exists, a change goes through the change-side item rather than
        // SetPlayerSide.
        if (Game.Instance.User.PlayerSide != PlayerSide.None)
        {
            HandleUseItem();
        }
        else 
        {
            GameManager.Instance.SetPlayerSide((int)PlayerSide.North, OnSetPlayerSide);
        }      
    }

    public void SetPlayerSideSouth()
    {
        if (Game.Instance.User.PlayerSide != PlayerSide.None)
        {
            HandleUseItem();
        }
        else 
        {
            GameManager.Instance.SetPlayerSide((int)PlayerSide.South, OnSetPlayerSide);
        }
    }

    public void SkipProcess()
    {
        // Skipping stores a PlayerPrefs flag and is then treated as a successful choice, so the
        // same refresh and follow-up run.
        PlayerPrefs.SetString("playerSideSelectionDisplayed", "true");
        PlayerPrefs.Save();
        OnSetPlayerSide(true);
    }

    public void OnSetPlayerSide(bool success)
    {
        // Failure shows a general error modal; GoBackClean runs after either outcome.
        if (success)
            AfterProcess();
        else
            GameManager.Instance.ShowGeneralModal(ScriptLocalization.Error, string.Empty,ScriptLocalization.Error);
		UIWindow.GoBackClean();
    }

    public void SetCityPlayerSideFlag(PlayerSide side, bool visible = true)
    {
        // North and South start their flag animation at frame 001 with the matching name prefix;
        // any other value, None included, hides the flag.
        switch (side)
        {
            case PlayerSide.North:
                cityPlayerSideFlag.spriteName = "north001";
                cityPlayerSideFlag.transform.GetComponent<UISpriteAnimation>().namePrefix = "north";
                cityPlayerSideFlag.gameObject.SetActive(true);
                break;
            case PlayerSide.South:
                cityPlayerSideFlag.spriteName = "south001";
                cityPlayerSideFlag.transform.GetComponent<UISpriteAnimation>().namePrefix = "south";
                cityPlayerSideFlag.gameObject.SetActive(true);
                break;
            default:
                cityPlayerSideFlag.gameObject.SetActive(false);
                break;
        }
    }

    public void UpdateGraphics()
    {
        // Refreshes the avatar lists, adviser, profile avatars and city flag for the user's
        // current side.
        GameManager.Instance.uiScripts.uiSelectUserAvatar.RefreshAvatars();
        GameManager.Instance.uiScripts.uiRecommendedQuestAdviser.UpdateAdviser();
        GameManager.Instance.uiWindows.userProfile.GetComponent<UIUserProfile>().UpdateAvatars();
        GameManager.Instance.uiScripts.uiSelectUserAvatar.UpdateAvatars();
        SetCityPlayerSideFlag(Game.Instance.User.PlayerSide, true);
    }

    private void AfterProcess()
    {
        UpdateGraphics();

        // Onboarding resumes only when it is unfinished and the window was not opened from the
        // user profile; otherwise the daily reward modal is shown.
        if (!UIOnboarding.IsOnboardCompleted() && !openFromUserProfile)
        {
            GameManager.Instance.uiScripts.uiOnboardingHolder.curentOnboarding.gameObject.SetActive(true);
            GameManager.isOnboardingActive = true;
        }
        else
        {     
            ShowDailyRewardsModal();
        }

    }

    public void ShowDailyRewardsModal()
    {
        StartCoroutine(IShowDailyRewardsModal());
    }

    IEnumerator IShowDailyRewardsModal()
    {
        // On the OnSetPlayerSide path, waiting for the end of the frame means GoBackClean has
        // already run before ShowClean(null) and the daily reward modal.
        yield return new WaitForEndOfFrame();
        UIWindow.ShowClean(null);
        GameManager.Instance.ShowDailyRewardModal();
    }

}
