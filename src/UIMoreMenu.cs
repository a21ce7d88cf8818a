/*
 * Drives the More menu. On enable it shows or hides the coupons, social, quests and rate-app
 * buttons based on game state, then lays out the grid and fades it in the first time. The public
 * methods are button targets that open sub-windows, web pages, the items store or a building's
 * details. Website, forum and store links each hold per-platform variants, and
 * OSSpecificString.ActiveStoreText picks the active one. Static helpers let other code open the
 * store or a building menu without an instance. GetBuildingTileId finds a highest-level tile
 * holding a given building type.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Text.RegularExpressions;

public class UIMoreMenu : MonoBehaviour
{

    #region Inspector Variables
    public GameObject moreMenuListing;
    public UIGrid contentGrid;

    //GameCenter buttons
    public GameObject gameCenterLeaderboardsButton;
    public GameObject gameCenterAchievementsButton;
    public GameObject gameCenterQuestsButton;

    //Coupons Button
    public GameObject couponsButton;
    
    public UISprite rateMyAppIcon;
    public GameObject rateMyAppButton;

    #endregion

    #region DLC urls(different per app version)

    /// <summary>
    /// Each link holds one variant per platform store; the properties below return the active
    /// variant.
    /// </summary>
    OSSpecificString lanravexWebsiteUrlText = new OSSpecificString("http://www.game-site.example/", string.Empty, string.Empty,
                                                          "http://www.sample-publisher.example",
                                                          "http://www.sample-publisher.example");

    OSSpecificString lanravexForumUrlText = new OSSpecificString("http://forum.game-site.example", string.Empty, string.Empty,
                                                        "http://cafe.naver.com/samplegame", "http://cafe.naver.com/samplegame");

    OSSpecificString playStoreUrlText = new OSSpecificString("https://play.google.com/store/apps/developer?id=Sample+Studio", string.Empty,
                                                         "https://itunes.apple.com/us/developer/sample-studio/id000000000",
                                                         "http://m.nstore.naver.com/appstore/web/subHome.nhn?developerEnglishId=sample-publisher",
                                                         "https://play.google.com/store/apps/developer?id=Sample+Publisher");

    public string lanravexWebsiteUrl
    {
        get
        {
            return lanravexWebsiteUrlText.ActiveStoreText;
        }
    }
    public string lanravexForumUrl
    {
        get
        {
            return lanravexForumUrlText.ActiveStoreText;
        }
    }
    public string playStoreUrl
    {
        get
        {
            return playStoreUrlText.ActiveStoreText;
        }
    }
    #endregion

    bool isFirstReposition = true;

    void OnEnable()
    {
        couponsButton.SetActive(!Game.Instance.AreCouponsHidden);
        // The star icon is used only with the intrusive rate-app behaviour.
        rateMyAppIcon.spriteName = Game.Instance.RateAppBehaviour == Game.RateMyAppBehaviour.Intrusive ? "more_rate_my_app" : "more_rate_my_app_nostars";
        NGUITools.SetActive(gameCenterLeaderboardsButton, GameManager.Instance.isSocialAuthenticated);
        NGUITools.SetActive(gameCenterAchievementsButton, GameManager.Instance.isSocialAuthenticated);
        // The quests button is always hidden, whether or not social sign-in succeeded.
        NGUITools.SetActive(gameCenterQuestsButton, false);
        if(GameManager.Instance.isSocialAuthenticated)
        {
            gameCenterLeaderboardsButton.GetComponentInChildren<UILabel>().text = I2.Loc.ScriptLocalization.GoogleLeaderboards;
            gameCenterAchievementsButton.GetComponentInChildren<UILabel>().text = I2.Loc.ScriptLocalization.GoogleAchievements;
        }
        NGUITools.SetActive(rateMyAppButton, GameManager.shouldShowRateMyApp);
        StartCoroutine("RepositionGrid");
    }

    private IEnumerator RepositionGrid()
    {
        // Lays out now and requests another layout after the frame ends, so the grid reflows once
        // the button visibility changes above have applied.
        contentGrid.Reposition();
        yield return new WaitForEndOfFrame();
        contentGrid.repositionNow = true;
        if (isFirstReposition)
        {
            // Fades the grid to full alpha over one second, only on the first enable.
            TweenAlpha.Begin(contentGrid.gameObject, 1f, 1f, 0f);
            isFirstReposition = false;
        }
    }
    #region Public Methods
    public void OpenWindow(GameObject subwindow)
    {
        NGUITools.SetActiveChildren(moreMenuListing, false);
        NGUITools.SetActive(subwindow, true);
        // Strips digits, hyphens and dots from the object name; for example, "02-Options.1"
        // becomes "Options".
        string title = Regex.Replace(subwindow.name, @"[\d-]", string.Empty).Replace(".", string.Empty);
        GameManager.Instance.uiScripts.uiMoreWindows.windowTitle.text = title;
        UIWindow.Show(GameManager.Instance.uiWindows.moreWindows);
    }

    public void OpenUrl(string url)
    {
        Application.OpenURL(url);
    }

    public void OpenItemsStore()
    {
        StartCoroutine(IOpenItemsStore());
    }

    public static void OpenItemsStoreExternal()
    {
        // optionCanBeNone is opened up so both toggles can be set without the group forcing one
        // on, and then closed again.
        GameManager.Instance.uiScripts.uiItems.storeToggle.optionCanBeNone = true;
        GameManager.Instance.uiScripts.uiItems.myItemsToggle.optionCanBeNone = true;
        GameManager.Instance.uiScripts.uiItems.storeToggle.value = true;
        GameManager.Instance.uiScripts.uiItems.myItemsToggle.value = false;
        GameManager.Instance.uiScripts.uiItems.storeToggle.startsActive = true;
        GameManager.Instance.uiScripts.uiItems.myItemsToggle.startsActive = false;
        GameManager.Instance.uiScripts.uiItems.storeToggle.optionCanBeNone = false;
        GameManager.Instance.uiScripts.uiItems.myItemsToggle.optionCanBeNone = false;
        UIWindow.ShowClean(GameManager.Instance.uiWindows.items);
    }

    /// <summary>
    /// Same toggle setup as OpenItemsStoreExternal, but the window opens one frame later.
    /// </summary>
    IEnumerator IOpenItemsStore()
    {
        GameManager.Instance.uiScripts.uiItems.storeToggle.optionCanBeNone = true;
        GameManager.Instance.uiScripts.uiItems.myItemsToggle.optionCanBeNone = true;
        GameManager.Instance.uiScripts.uiItems.storeToggle.value = true;
        GameManager.Instance.uiScripts.uiItems.myItemsToggle.value = false;
        GameManager.Instance.uiScripts.uiItems.storeToggle.startsActive = true;
        GameManager.Instance.uiScripts.uiItems.myItemsToggle.startsActive = false;
        GameManager.Instance.uiScripts.uiItems.storeToggle.optionCanBeNone = false;
        GameManager.Instance.uiScripts.uiItems.myItemsToggle.optionCanBeNone = false;
        yield return new WaitForEndOfFrame();
        UIWindow.ShowClean(GameManager.Instance.uiWindows.items);
    }

    public void OpenBuildingView(int buildingType, bool forceClean = false)
    {
        // With forceClean, UIWindow.ShowClean is called with no window before the building menu
        // opens.
        if(forceClean)
            UIWindow.ShowClean();
        OpenBuildingMenu(buildingType);
    }

    public static void OpenBuildingMenu(int buildingType)
    {
        // GetBuildingTileId runs twice here, and each call scans every tile.
        if (GetBuildingTileId(buildingType).HasValue)
        {
            GameManager.activeTileId = GetBuildingTileId(buildingType).Value;
            UIWindow.Show(GameManager.Instance.uiWindows.buildingDetails);
        }
        else
        {
            UINotification.Instance.Show(I2.Loc.ScriptLocalization.NoBuldingTitle, I2.Loc.ScriptLocalization.NoBuldingDescription, "advisor_circle");
        }
    }
    
    /// <summary>
    /// Loops to cityTiles.Length while indexing buildingTiles, so buildingTiles must be at least
    /// that long. Returns null when no tile has the type.
    /// </summary>
    public static int? GetBuildingTileId(int buildingType)
    {
        var buildingLocation = new Dictionary<int, int>();
        for (var i = 0; i < GameManager.cityTiles.Length; i++)
        {
            if (GameManager.buildingTiles[i] != null && GameManager.buildingTiles[i].Type == buildingType)
            {
                buildingLocation.Add(i, GameManager.buildingTiles[i].Level);
            }
        }
        if (buildingLocation.Count > 0)
        {
            // Picks a tile whose level equals the highest level. With ties, such as two tiles at
            // level 9, the dictionary's enumeration order decides. Max is recomputed for each
            // element checked.
            var tileId = buildingLocation.FirstOrDefault(x => x.Value == buildingLocation.Values.Max()).Key;
            return tileId;
        }
        return null;
    }
    
    #endregion
}
