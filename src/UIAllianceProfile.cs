/*
 * Fills the alliance profile panel and routes its menu actions to other windows. Enabling shows an
 * empty placeholder alliance, subscribes to the alliance, rally and gift events, and asks
 * GameManager for the alliance. It then sets the rally buttons and gift badge from the current
 * game state. UpdateDisplay stores the alliance it shows in the static selectedAlliance, which
 * other panels such as the management toggle read. The rally shortcuts open the building details
 * window with the hall-of-war tabs preset.
 */
using UnityEngine;

public class UIAllianceProfile : MonoBehaviour
{
    public UILabel allianceLeader;
    public UILabel alliancePower;
    public UILabel members;
    public UILabel allianceName;
    public UIButton manageAllianceButton;
    public UITable menuHolderGrid;
    public UIScrollView scrollView;
    public GameObject giftsNotification;
    public UILabel allianceGifts;
    public UILabel allianceGiftLevel;
    public UIButton countryFlagButton;
    public UISprite countryFlag;


    [Header("Rally Components")]
    public GameObject offensiveRallyButton;
    public GameObject defensiveRallyButton;

    [Header("Buttons")]
    public GameObject rallyButton;

    /// <summary>
    /// Shared by every instance and replaced on each UpdateDisplay, including with the placeholder
    /// on enable.
    /// </summary>
    [HideInInspector]
    public static Alliance selectedAlliance;

    #region Check Rally

    void CheckRalliesStatus()
    {
        // Without the hall of war both rally buttons are hidden. With it, each shows only when its
        // rally list is non-empty, and the menu table is repositioned to close gaps.
        if(Game.Instance.hasHallOfWarBuilding)
        {
            NGUITools.SetActive(offensiveRallyButton, Game.Instance.Rallies.Count > 0);
            NGUITools.SetActive(defensiveRallyButton, Game.Instance.DefensiveRallies.Count > 0);

            menuHolderGrid.Reposition();
            menuHolderGrid.repositionNow = true;
        }
        else
        {
            NGUITools.SetActive(offensiveRallyButton, false);
            NGUITools.SetActive(defensiveRallyButton, false);
        }

    }

    void CheckAllianceGifts()
    {
        var _availableGifts = Game.Instance.PlayerAllianceGifts.FindAll(x => x.IsAvailable);

        this.allianceGiftLevel.text = I2.Loc.ScriptLocalization.GiftLevel + ": " + Game.Instance.AllianceGiftLevel;

        // The badge shows only when at least one gift is available.
        if (_availableGifts.Count > 0)
        {
            NGUITools.SetActive(this.giftsNotification, true);
            this.allianceGifts.text = _availableGifts.Count.ToString();
        }
        else
        {
            NGUITools.SetActive(this.giftsNotification, false);
        }
    }

    #endregion

    void OnEnable()
    {
        this.scrollView.SetDragAmount(0, 0, false);
        // A zeroed placeholder alliance clears any earlier alliance's labels before the request
        // below.
        UpdateDisplay(new Alliance(0, string.Empty, string.Empty, 0, string.Empty, 0));

        GameManager.UpdateAlliance += UpdateDisplay;
        GameManager.UpdateRally += CheckRalliesStatus;
        GameManager.UpdateAllianceGifts += CheckAllianceGifts;
        GameManager.Instance.GetAlliance();
        CheckButtons();
        CheckRalliesStatus();
        CheckAllianceGifts();
    }

    void CheckButtons()
    {
        NGUITools.SetActive(rallyButton, Game.Instance.hasHallOfWarBuilding);

        this.menuHolderGrid.Reposition();
    }

    void OnDisable()
    {
        GameManager.UpdateRally -= CheckRalliesStatus;
        GameManager.UpdateAlliance -= UpdateDisplay;
        GameManager.UpdateAllianceGifts -= CheckAllianceGifts;
    }

    #region Rallies

    public void ShowOffensiveRallies()
    {
        // optionCanBeNone is lifted while both tabs are set, so the toggle group lets one of them
        // be switched off; it is restored afterwards.
        GameManager.Instance.uiScripts.uiHallOfWarWindow.warRallyTab.optionCanBeNone = true;
        GameManager.Instance.uiScripts.uiHallOfWarWindow.defenseRallyTab.optionCanBeNone = true;

        GameManager.Instance.uiScripts.uiHallOfWarWindow.warRallyTab.value = true;
        GameManager.Instance.uiScripts.uiHallOfWarWindow.defenseRallyTab.value = false;

        GameManager.Instance.uiScripts.uiHallOfWarWindow.warRallyTab.optionCanBeNone = false;
        GameManager.Instance.uiScripts.uiHallOfWarWindow.defenseRallyTab.optionCanBeNone = false;

        GameManager.activeTileId = (int)UIMoreMenu.GetBuildingTileId(17);

        UIWindow.Show(GameManager.Instance.uiWindows.buildingDetails, true);
    }

    public void ShowDefensiveRallies()
    {

        // Same tab preset as for offensive rallies, but here the tab rule is restored only after
        // the window is shown.
        GameManager.Instance.uiScripts.uiHallOfWarWindow.warRallyTab.optionCanBeNone = true;
        GameManager.Instance.uiScripts.uiHallOfWarWindow.defenseRallyTab.optionCanBeNone = true;

        GameManager.Instance.uiScripts.uiHallOfWarWindow.warRallyTab.value = false;
        GameManager.Instance.uiScripts.uiHallOfWarWindow.defenseRallyTab.value = true;

        GameManager.activeTileId = (int)UIMoreMenu.GetBuildingTileId(17);

        UIWindow.Show(GameManager.Instance.uiWindows.buildingDetails, true);

        GameManager.Instance.uiScripts.uiHallOfWarWindow.warRallyTab.optionCanBeNone = false;
        GameManager.Instance.uiScripts.uiHallOfWarWindow.defenseRallyTab.optionCanBeNone = false;
    }

    #endregion

    public void TradeResources()
    {
        // The trade window opens only when a tile id is found; otherwise a notice explains that
        // the trade house is missing.
        if(UIMoreMenu.GetBuildingTileId(14) != null)
        {
            GameManager.activeTileId = (int)UIMoreMenu.GetBuildingTileId(14);

            UIWindow.Show(GameManager.Instance.uiWindows.buildingDetails, true);
        }
        else
        {
            UINotification.Instance.Show(I2.Loc.ScriptLocalization.NoTradeHouseTitle, I2.Loc.ScriptLocalization.Get("NoTradeHouseMessage", I2.Loc.LocalizationManager.IsRight2Left, 40), "advisor_circle");
        }
    }

    public void MailAll()
    {
        DestinationUser _alliance = new DestinationUser();
        _alliance.SetToAlliance();

        GameManager.Instance.ComposeMessage(_alliance, false);
    }

	void UpdateDisplay(Alliance alliance)
	{
        selectedAlliance = alliance;

        // A null alliance fills no labels and calls UIWindow.ShowClean(null, true) instead.
        if (selectedAlliance != null)
        {
            allianceLeader.text = alliance.Leader;
            allianceName.text = "<" + alliance.Acronym + ">" + alliance.Name;
            members.text = alliance.Members.ToString();
            alliancePower.text = Utils.FormatNumber(alliance.Power);

            countryFlag.spriteName = alliance.CountryCode;

            // Only rank 5 may change the flag. Other ranks get a disabled button with its click
            // handlers cleared.
            if (Game.Instance.User.AllianceRank == 5)
            {
                this.countryFlagButton.isEnabled = true;
                EventDelegate.Add(this.countryFlagButton.onClick, ChangeCountryFlag);
            }
            else
            {
                this.countryFlagButton.isEnabled = false;
                this.countryFlagButton.onClick.Clear();
            }

            // The manage button appears for rank 4 and above.
            NGUITools.SetActive(manageAllianceButton.gameObject, Game.Instance.User.AllianceRank >= 4);

            menuHolderGrid.Reposition();
        }
        else
        {
            UIWindow.ShowClean(null, true);
        }
        this.scrollView.ResetPosition();
	}

    public void ChangeCountryFlag()
    {
        // The flag modal is told it edits the alliance flag before it is shown.
        UIChangeCountryFlagModal.isAllianceCountryFlagSelector = true;
        UIModal.Instance.HideExistingAndShow(GameManager.Instance.uiComponentsSpecific.changeCountryFlag.gameObject, 0f);
    }
}
