/*
 * Drives the build menu's rural and urban building lists. Awake maps each building button (the
 * parent object of its warning label) to a menu entry holding its building type, and caches the
 * localized warning text. Start caches the buttons of the buildings that Game tracks with a
 * has-building flag. A button click calls ShowMenuEntries, which opens the window and starts a
 * coroutine that hides those buttons once their building exists, then shows and repositions the
 * urban or rural grid. Hiding the buttons also schedules a repeating CheckRequirements pass that
 * sets or clears each warning label, and OnDisable stops that pass and resets the scroll.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using I2.Loc;

public class UIConstructBuilding : MonoBehaviour
{
    public UILabel windowTip;
    public RuralBuildings ruralBuildings;
    public UrbanBuildings urbanBuildings;
    public UIScrollView scrollView;
    /// <summary>
    /// Keys are the parents of the warning labels, the same objects Start caches as buttons. Values
    /// carry the building type id. The dictionary is static and is rebuilt in every Awake, so the
    /// last instance to wake owns it. Dictionary.Add throws if two warning labels share a parent.
    /// </summary>
    public static Dictionary<GameObject, ConstructBuildingMenuEntry> constructBuildingMenuEntries;
    /// <summary>
    /// Read once in Awake, so CheckRequirements shows the text from the language that was active at
    /// that moment.
    /// </summary>
    private string requirementsWarningMessage;

    // Menu-entry names for the BuildingsTypes ids.
    private static class BuildingType
    {
        public const int FarmStart = BuildingsTypes.FARM, LumberCampStart = BuildingsTypes.LUMBER_CAMP, IronMineStart = BuildingsTypes.IRON_MINE, QuarryStart = BuildingsTypes.QUARRY, GoldMine = BuildingsTypes.GOLD_MINE;
        public const int House = BuildingsTypes.HOUSE, BarrackStart = BuildingsTypes.BARRACKS, University = BuildingsTypes.UNIVERSITY, Hospital = BuildingsTypes.HOSPITAL, Storehouse = BuildingsTypes.STOREHOUSE;
        public const int Watchtower = BuildingsTypes.WATCHTOWER, Marketplace = BuildingsTypes.MARKETPLACE, Embassy = BuildingsTypes.EMBASSY, HallOfWar = BuildingsTypes.HALL_OF_WAR;
    }

    // We need these references throughout the class.
    private GameObject universityButton;
    /// <summary>
    /// These buttons are hidden by CheckBuildings when Game reports that the matching building
    /// already exists. The other buttons are never hidden by this class.
    /// </summary>
    private GameObject storehouseButton;
    private GameObject watchtowerButton;
    private GameObject marketplaceButton;
    private GameObject goldMineButton;
    private GameObject embassyButton;
    private GameObject hallOfWarButton;

    /// <summary>
    /// UIButton.current is only set by NGUI while a button event is being handled, so this must be
    /// called from a button's click handler. It is read first because the coroutine runs after the
    /// handler has returned.
    /// </summary>
    public void ShowMenuEntries()
    {
        GameObject activeButton = UIButton.current.gameObject;
        UIWindow.Show(GameManager.Instance.uiWindows.constructBuildingList, true);
        StartCoroutine(ListBuildings(activeButton));
    }

    /// <summary>
    /// Calls CheckBuildings twice: once before and once after the end-of-frame wait. The button
    /// states are therefore set both before and after the grid has laid out. A button tagged Urban
    /// shows the urban grid; any other tag shows the rural grid.
    /// </summary>
    IEnumerator ListBuildings(GameObject activeButton)
    {
        // First, we call this to predefine the grid
        CheckBuildings();

        // Wait until the end of the frame so the grid has been filled.
        yield return new WaitForEndOfFrame();

        // Now, we need to call the grid checker again to make sure all elements are done.
        CheckBuildings();

        // Urban or rural?
        if(activeButton.CompareTag("Urban"))
        {
            // Sizes first.
            NGUITools.SetActive(urbanBuildings.gridHolder, true);
            // Only one of the two grid holders is active at a time. The active one is repositioned
            // afterwards, once its children's visibility has been settled.
            NGUITools.SetActive(ruralBuildings.gridHolder, false);

            // Change texts.
            windowTip.text = ScriptLocalization.ConstructBuildingUrbanWindowTip;

            // Order of actions is important here to prevent initial screen flickers.
            urbanBuildings.gridHolder.GetComponent<UIGrid>().Reposition();
        }
        else
        {
            // Sizes first.
            NGUITools.SetActive(urbanBuildings.gridHolder, false);
            NGUITools.SetActive(ruralBuildings.gridHolder, true);

            // Change texts.
            windowTip.text = ScriptLocalization.ConstructBuildingRuralWindowTip;

            // Order of actions is important here to prevent initial screen flickers.
            ruralBuildings.gridHolder.GetComponent<UIGrid>().Reposition();
        }

    } // ListBuildings end.

    /// <summary>
    /// Runs before Start and before any menu opening, so the dictionary and the cached warning text
    /// exist before CheckRequirements first runs.
    /// </summary>
    void Awake()
    {
        //Fill dict
        constructBuildingMenuEntries = new Dictionary<GameObject, ConstructBuildingMenuEntry>();

        //rural
        constructBuildingMenuEntries.Add(ruralBuildings.farmWarningLabel.transform.parent.gameObject, new ConstructBuildingMenuEntry(BuildingType.FarmStart));
        constructBuildingMenuEntries.Add(ruralBuildings.lumberCampWarningLabel.transform.parent.gameObject, new ConstructBuildingMenuEntry(BuildingType.LumberCampStart));
        constructBuildingMenuEntries.Add(ruralBuildings.ironMineWarningLabel.transform.parent.gameObject, new ConstructBuildingMenuEntry(BuildingType.IronMineStart));
        constructBuildingMenuEntries.Add(ruralBuildings.quarryWarningLabel.transform.parent.gameObject, new ConstructBuildingMenuEntry(BuildingType.QuarryStart));
        constructBuildingMenuEntries.Add(ruralBuildings.goldMineWarningLabel.transform.parent.gameObject, new ConstructBuildingMenuEntry(BuildingType.GoldMine));

        //urban
        constructBuildingMenuEntries.Add(urbanBuildings.houseWarningLabel.transform.parent.gameObject, new ConstructBuildingMenuEntry(BuildingType.House));
        constructBuildingMenuEntries.Add(urbanBuildings.barracksWarningLabel.transform.parent.gameObject, new ConstructBuildingMenuEntry(BuildingType.BarrackStart));
        constructBuildingMenuEntries.Add(urbanBuildings.universityWarningLabel.transform.parent.gameObject, new ConstructBuildingMenuEntry(BuildingType.University));
        constructBuildingMenuEntries.Add(urbanBuildings.hospitalWarningLabel.transform.parent.gameObject, new ConstructBuildingMenuEntry(BuildingType.Hospital));
        constructBuildingMenuEntries.Add(urbanBuildings.storehouseWarningLabel.transform.parent.gameObject, new ConstructBuildingMenuEntry(BuildingType.Storehouse));
        constructBuildingMenuEntries.Add(urbanBuildings.watchtowerWarningLabel.transform.parent.gameObject, new ConstructBuildingMenuEntry(BuildingType.Watchtower));
        constructBuildingMenuEntries.Add(urbanBuildings.marketplaceWarningLabel.transform.parent.gameObject, new ConstructBuildingMenuEntry(BuildingType.Marketplace));
        constructBuildingMenuEntries.Add(urbanBuildings.embassyWarningLabel.transform.parent.gameObject, new ConstructBuildingMenuEntry(BuildingType.Embassy));
        constructBuildingMenuEntries.Add(urbanBuildings.hallOfWarWarningLabel.transform.parent.gameObject, new ConstructBuildingMenuEntry(BuildingType.HallOfWar));

        // Filled here rather than in CheckRequirements, so the once-per-second pass does not query
        // the localization on every run.
        this.requirementsWarningMessage = ScriptLocalization.RequirementsNotMet;
    }

    /// <summary>
    /// Asks Game whether one building of each of the 14 types could be built. It blanks each
    /// warning label whose requirements are met and otherwise writes the cached warning. Both grids
    /// are then repositioned, whether or not they are visible. This runs from the repeating invoke
    /// set up in CheckBuildings.
    /// </summary>
    public void CheckRequirements()
    {
        //Check if requirements are met
        bool farmRequirementsMet = Game.Instance.areConstructionRequirementsMet((int)BuildingType.FarmStart, 1);
        bool lumberCampRequirementsMet = Game.Instance.areConstructionRequirementsMet((int)BuildingType.LumberCampStart, 1);
        bool ironMineRequirementsMet = Game.Instance.areConstructionRequirementsMet((int)BuildingType.IronMineStart, 1);
        bool quarryRequirementsMet = Game.Instance.areConstructionRequirementsMet((int)BuildingType.QuarryStart, 1);
        bool goldMineRequirementsMet = Game.Instance.areConstructionRequirementsMet((int)BuildingType.GoldMine, 1);
        bool houseRequirementsMet = Game.Instance.areConstructionRequirementsMet((int)BuildingType.House, 1);
        bool barracksRequirementsMet = Game.Instance.areConstructionRequirementsMet((int)BuildingType.BarrackStart, 1);
        bool universityRequirementsMet = Game.Instance.areConstructionRequirementsMet((int)BuildingType.University, 1);
        bool hospitalRequirementsMet = Game.Instance.areConstructionRequirementsMet((int)BuildingType.Hospital, 1);
        bool storehouseRequirementsMet = Game.Instance.areConstructionRequirementsMet((int)BuildingType.Storehouse, 1);
        bool watchtowerRequirementsMet = Game.Instance.areConstructionRequirementsMet((int)BuildingType.Watchtower, 1);
        bool marketplaceRequirementsMet = Game.Instance.areConstructionRequirementsMet((int)BuildingType.Marketplace, 1);
        bool embassyRequirementsMet = Game.Instance.areConstructionRequirementsMet((int)BuildingType.Embassy, 1);
        bool hallOfWarRequirementsMet = Game.Instance.areConstructionRequirementsMet((int)BuildingType.HallOfWar, 1);
        // With requirements met, for example, a farm gets string.Empty and its label shows
        // nothing. If they are not met, it shows the cached warning.
        string warningMessage = requirementsWarningMessage;

        //set warning messages
        ruralBuildings.farmWarningLabel.text = farmRequirementsMet ? string.Empty : warningMessage;
        ruralBuildings.lumberCampWarningLabel.text = lumberCampRequirementsMet ? string.Empty : warningMessage;
        ruralBuildings.ironMineWarningLabel.text = ironMineRequirementsMet ? string.Empty : warningMessage;
        ruralBuildings.quarryWarningLabel.text = quarryRequirementsMet ? string.Empty : warningMessage;
        ruralBuildings.goldMineWarningLabel.text = goldMineRequirementsMet ? string.Empty : warningMessage;
        urbanBuildings.houseWarningLabel.text = houseRequirementsMet ? string.Empty : warningMessage;
        urbanBuildings.barracksWarningLabel.text = barracksRequirementsMet ? string.Empty : warningMessage;
        urbanBuildings.universityWarningLabel.text = universityRequirementsMet ? string.Empty : warningMessage;
        urbanBuildings.hospitalWarningLabel.text = hospitalRequirementsMet ? string.Empty : warningMessage;
        urbanBuildings.storehouseWarningLabel.text = storehouseRequirementsMet ? string.Empty : warningMessage;
        urbanBuildings.watchtowerWarningLabel.text = watchtowerRequirementsMet ? string.Empty : warningMessage;
        urbanBuildings.marketplaceWarningLabel.text = marketplaceRequirementsMet ? string.Empty : warningMessage;
        urbanBuildings.embassyWarningLabel.text = embassyRequirementsMet ? string.Empty : warningMessage;
        urbanBuildings.hallOfWarWarningLabel.text = hallOfWarRequirementsMet ? string.Empty : warningMessage;

        //Reposition grid
        urbanBuildings.gridHolder.GetComponent<UIGrid>().Reposition();
        // The hidden grid is repositioned too, so switching between urban and rural later shows an
        // already-arranged list.
        ruralBuildings.gridHolder.GetComponent<UIGrid>().Reposition();
    }

    /// <summary>
    /// Each button is found as the parent of its warning label, matching the keys that Awake put
    /// into the dictionary.
    /// </summary>
    void Start()
    {
        // Get references to main menu buttons for initial checks.
        universityButton = urbanBuildings.universityWarningLabel.transform.parent.gameObject;
        storehouseButton = urbanBuildings.storehouseWarningLabel.transform.parent.gameObject;
        watchtowerButton = urbanBuildings.watchtowerWarningLabel.transform.parent.gameObject;
        marketplaceButton = urbanBuildings.marketplaceWarningLabel.transform.parent.gameObject;
        goldMineButton = ruralBuildings.goldMineWarningLabel.transform.parent.gameObject;
        embassyButton = urbanBuildings.embassyWarningLabel.transform.parent.gameObject;
        hallOfWarButton = urbanBuildings.hallOfWarWarningLabel.transform.parent.gameObject;
    }

    #region Operation related functions
    /// <summary>
    /// Each cached button is shown only while the matching has-building flag in Game is false. For
    /// example, once hasUniversityBuilding becomes true, the university button is deactivated the
    /// next time the menu opens. The first requirement check then runs after 0.001 seconds and
    /// repeats every second.
    /// </summary>
    void CheckBuildings()
    { 
        NGUITools.SetActive(universityButton, !Game.Instance.hasUniversityBuilding);
        NGUITools.SetActive(storehouseButton, !Game.Instance.hasStorehouseBuilding);
        NGUITools.SetActive(watchtowerButton, !Game.Instance.hasWatchtowerBuilding);
        NGUITools.SetActive(marketplaceButton, !Game.Instance.hasMarketplaceBuilding);
        NGUITools.SetActive(goldMineButton, !Game.Instance.hasGoldMineBuilding);
        NGUITools.SetActive(embassyButton, !Game.Instance.hasEmbassyBuilding);
        NGUITools.SetActive(hallOfWarButton, !Game.Instance.hasHallOfWarBuilding);

        // Check the Construction Requirements of Building, because it can be Enabled even if it shouldn't.
        InvokeRepeating("CheckRequirements", 0.001f, 1f);
    }
    #endregion

    #region Cleanup script
    // Reset the scroll position and stop the periodic requirement checks.
    void OnDisable()
    {
        // Drag amount (0, 0) scrolls the view back to its start, so the next opening begins at the
        // top of the list.
        scrollView.SetDragAmount(0, 0, false);

        // CancelInvoke by method name removes every pending repeat of CheckRequirements on this
        // component.
        CancelInvoke("CheckRequirements");
    }
    #endregion
}
