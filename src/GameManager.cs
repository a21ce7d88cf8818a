using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Purchasing;
using I2.Loc;
using Edelweiss.Coroutine;

using SimpleJson;

#if UNITY_EDITOR
	using UnityEditor;
#endif

using Facebook.Unity;
using Firebase.Messaging;

#if UNITY_ANDROID
    using UnityEngine.Analytics;
#else
    using UnityEngine.Advertisements;
#endif

public partial class GameManager : MonoBehaviour
{
    private RequestManager m_RequestManager;
    private Game m_GameInstance;

    private bool onHelpRequest;
    public Dictionary<int, float> equipmentSkills = new Dictionary<int, float>();

    public static DateTime dateForDailyQuestsRefresh;
    public static DateTime dateForAllianceQuestsRefresh;
    public static DateTime dateForVipQuestsRefresh;
    public static DateTime eventFinishDate;

    public static UIPanel activeView;

    public static GameObject[] cityTiles;
    public static Building[] buildingTiles;

    public static string serverIp;

    #region Quest Type Static Dates

    [HideInInspector]
    public WorldTile activeKingdomTile;
    [HideInInspector]
    public March lastSelectedMarch;

    #endregion

    #region Settings And UI Components

    public LanraVexEnvironment gameSettings;
    public UIComponentsSpecific uiComponentsSpecific;
    public UIComponents uiComponents;
    public UIScripts uiScripts;
    public UIWindows uiWindows;
    public UIModals uiModals;
    public UIFonts uiFont;
    public UIAnimations uiAnimations;

    #endregion

    #region Server Tasks

    Queue<Task> TaskQueue = new Queue<Task>();
    Dictionary<string, LoginCallParams> LoginQueue = new Dictionary<string, LoginCallParams>();
    private object _queueLock = new object();

    #endregion

    public static GameManager Instance => m_Instance;
    private static GameManager m_Instance;

    #region Quests

    public List<CityQuest> cityQuests = new List<CityQuest>();
    public CityQuest recommendedQuest;
    public List<DailyQuest> dailyQuests = new List<DailyQuest>();
    public List<AllianceQuest> vipQuests = new List<AllianceQuest>();
    public List<AllianceQuest> allianceQuests = new List<AllianceQuest>();

    #endregion
    #region Gold Received List from FB

    public List<FBGoldReceived> fbGoldReceived = new List<FBGoldReceived>();

    #endregion

    #region Restricted User

    public Dictionary<int, BlockedUser> blockedUsers = new Dictionary<int, BlockedUser>();

    #endregion

    public List<Troop> troops = new List<Troop>();

    #region ExecuteAfterHideAll

    public QueueAction ExecuteAfterHideAll;

    #endregion

    #region Blockers

    UIPanel cityView;
    UIWidget walls;
    public bool isUpdateVersionPopUpVisible = false;
    Coroutine bugUserRefrenceCoroutine;

    public int refreshCycles;
    int m_NrOfRequestsForBottomLoader;
    bool isRunningSpeedUp = false;

    #endregion

    #region Blackmarket

    const int maxFailRetry = 2;
    int currentRetries = 0;
    bool mAuthenticating;

    #endregion

    [Header("Player side configuration")]
    public PlayerSideAssets playserSide;

    int noOfChecks = 0;

    #region Callbacks

    #region Callbacks For Event Handlers

    public static event Action<uint> UpdateGoldAmount;
    public static event Action<int> UpdateUnreadMessages;
    public static event Action<int> UpdateCompletedQuests;
    public static event Action<int> UpdateAvailableQuests;
    public static event Action UpdateAlliancePoints;
    public static event Action UpdateEventPoints;
    public static event Action<JSONNode> UpdateResources;
    public static event Action<JSONClass> UpdateMessages;
    public static event Action<JSONClass> UpdateSystemMessages;
    public static event Action<User> InitUser;
    public static event Action<List<AllianceMember>> UpdateAllianceMembers;
    public static event Action<Alliance> UpdateAlliance;
    public static event Action<List<Alliance>> UpdateJoinAlliances;
    public static event Action<bool> UpdateUserName;
    public static event Action<List<AllianceMember>> UpdateLeaderboardDetails;
    public static event Action UpdateActiveMarchesViews;
    public static event Action UpdateInjuredTroops;
    public static event Action UpdateDailyQuests;
    public static event Action UpdateAllianceQuests;
    public static event Action UpdateVipQuests;
    public static event Action UpdatePlayerItemsViews;
    public static event Action QueuedUpdates;
    public static event Action UpdateHelpRequestsView;
    public static event Action UpdateIncomingMarches;
    public static event Action<JSONNode> UpdateLeaderboardsLeaders;
    public static event Action UpdateHeroSkillPoints;
    public static event Action UpdateReinforcements;
    public static event Action UpdateMarchMenu;
    public static event Action UpdateRally;
    public static event Action<uint> UpdateRallyMember;
    public static event Action UpdateKnight;
    public static event Action UpdateStorePacks;
    public static event Action UpdateAllianceGifts;
    public static event Action UpdateAllianceGiftLevel;
    public static event Action UpdateWonderTitles;
    public static event Action ForcedBuyButtonUpdate;
    #endregion

    #endregion

    #region Cache Response Objects

    List<PlayerMarchCacheResource> m_PlayerMarchesInfo = new List<PlayerMarchCacheResource>();
    public List<PlayerMarchCacheResource> PlayerMarchesInfo => m_PlayerMarchesInfo;

    List<PlayerGatheringCacheResource> m_PlayerGatheringsInfo = new List<PlayerGatheringCacheResource>();
    public List<PlayerGatheringCacheResource> PlayerGatheringsInfo => m_PlayerGatheringsInfo;

    List<IncomingMarch> m_PlayerIncomingMarches = new List<IncomingMarch>();
    public List<IncomingMarch> PlayerIncomingMarches => m_PlayerIncomingMarches;

    #endregion

    bool ignoreFirstOnApplicationPause = true;
    bool m_InternetIsPresent = true;
    bool m_IsConnectedToServer = true;

    // for debugging purpose
    protected string lastResponse = string.Empty;

    Dictionary<string, bool> mUnlockedAchievements = new Dictionary<string, bool>();
    JSONClass stats = new JSONClass();

    public static bool IsSnowFXOn
    {
        get
        {
            if (!PlayerPrefs.HasKey("isSnowFXOn")) {
                PlayerPrefs.SetString("isSnowFXOn", Convert.ToString(true));
            }

            return Convert.ToBoolean(PlayerPrefs.GetString("isSnowFXOn"));
        }
        set
        {
            PlayerPrefs.SetString("isSnowFXOn", Convert.ToString(value));
            PlayerPrefs.Save();
        }
	}


	#region Helper Methods For Refreshing Layouts

	private void OnRefreshTimerUpdate(UpgradeBuildingTimer timer, JSONNode data)
    {
		if (timer != null) {

            int realtime = 1;
            int timeLeft = 1;

            if (data.TryGetValue("time_left", out object temp)) {

                timeLeft = ConvertJson.ToInt32(temp);
            }

            if (data.TryGetValue("real_time", out temp)) {

                realtime = ConvertJson.ToInt32(temp);
			}

            UpdateUserHelp(timer, data);

            timer.TimeLeft = timeLeft;
            timer.RealTime = realtime;

            if (timer.TimeLeft <= 0) {

                ScheduleTask(new Task(() =>
                {
                    UIWindow.ShowClean();
                }));
            }
        }
	}

    private void OnFinishUpgradeTimer(UpgradeBuildingTimer timer, JSONNode data)
    {
        Instance.uiScripts.uiQueue.SetBuildingAvailable();
        Game.Instance.FreeUpgradeTimer(timer.Index);
        object responseBody = data;

        ScheduleTask(new Task(() =>
        {
            UnBlockUI();

            int tileId = timer.TileId;

			currentlyBuildingTileId.Remove(tileId);

            if (buildingTiles[tileId] != null) {

                Building location = BuildingFactory.make(timer.TypeId, timer.TileId);
                ((Building)location).Level = timer.Level;

                buildingTiles[tileId] = location;
                m_GameInstance.AddBuilding(location);

                SetBuildingTile(((Building)location), tileId, true);

                UINotification.Instance.Show(ScriptLocalization.BuildingCompleted, ((Building)location).Name + " " + ScriptLocalization.Level + " " + ((Building)location).Level, "construction_icon");

                GameObject cityTile = cityTiles[tileId];
                UICityTile location2 = cityTile.GetComponentsInChildren<UICityTile>(true)[0];

                location2.SetFreeButton(false);

                if (((Building)location).Tile == 0 && ((Building)location).Level == 6) {
                    RequestNewBlackMarketItem(true, null);
                }
            }

            if ((((JSONNode)responseBody).TryGetValue("resource", out object o))) {

                m_GameInstance.setResource(new Resource((JSONNode)o));
            }
        }));
    }

    private void UpdateUserHelp(UpgradeBuildingTimer builder, JSONNode data)
    {
        int helpsRequested = 1;
        int helpsReceived = 0;

        if (data.TryGetValue("helps_requested", out object o)) {

            helpsRequested = ConvertJson.ToInt32(o);
        }

        if (data.TryGetValue("helps_received", out o)) {

            helpsReceived = ConvertJson.ToInt32(o);
        }

        JSONArray helpRequests = Game.Instance.UserHelpRequests;
        bool sendUpdate = false;

        foreach (JSONNode hr in helpRequests) {

            if (hr.TryGetValue("userId", out o)) {

                int resultId = ConvertJson.ToInt32(o);

                if (resultId == Game.Instance.User.Id) {

                    if (hr.TryGetValue("type", out o)) {

                        string type = ConvertJson.ToString(o);

                        if (type == builder.GetStringType()) {

                            hr["helps_requested"] = helpsRequested.ToString();
                            hr["helps_received"] = helpsReceived.ToString();

                            sendUpdate = true;
                            break;
                        }
                    }
                }
            }
        }

        if (!sendUpdate) {

            if (helpsRequested != 0 || helpsReceived != 0) {


                sendUpdate = true;

                JSONClass potentialUpdate = new JSONClass();
                potentialUpdate["helps_requested"] = helpsRequested.ToString();
                potentialUpdate["helps_received"] = helpsReceived.ToString();
                potentialUpdate["playerName"] = m_GameInstance.User.Name;
                potentialUpdate["type"] = builder.GetStringType();
                potentialUpdate["userId"] = Game.Instance.User.Id.ToString();
                potentialUpdate["what"] = builder.TypeId.ToString();
                potentialUpdate["level"] = builder.Level.ToString();

                helpRequests.Add(potentialUpdate);
            }
        }

        if (sendUpdate) {

            Game.Instance.UserHelpRequests = helpRequests;
            UpdateHelpRequestsView?.Invoke();
        }
    }
    #endregion

    #region Scene Events
    void OnApplicationPause(bool pauseStatus)
    {
        Debug.Log("--------------->>>>> application PAUSE BEFORE");
        if (ignoreFirstOnApplicationPause) {
            ignoreFirstOnApplicationPause = false;
            return;
        }

        if (!pauseStatus) {
            if (!m_RequestManager.fbIsSigningUp && !uiModals.facebookModal.gameObject.activeSelf
                && !IAPStoreManager.Instance.IsTransactionInProgress
                && !Instance.uiWindows.store.gameObject.activeSelf
                && !Instance.uiWindows.moreWindows.gameObject.activeSelf
                && !Instance.uiScripts.uiMoreMenu.gameObject.activeSelf
                && !uiWindows.signInOverlay.gameObject.activeSelf) {

                Debug.Log("----------------------------->>> REINIT GAME App Pause");

                #region hide onboarding/highlight
                if (uiScripts.uiOnboardingHolder.curentOnboarding != null) {
				
                    if (uiScripts.uiOnboardingHolder.curentOnboarding.gameObject.activeSelf) {
					
                        uiScripts.uiOnboardingHolder.curentOnboarding.gameObject.SetActive(false);
                    }
                }
                if (uiScripts.uiOnboardingHolder.currentGuide != null) {
				
                    if (uiScripts.uiOnboardingHolder.currentGuide.gameObject.activeSelf) {
					
                        uiScripts.uiOnboardingHolder.currentGuide.gameObject.SetActive(false);
                    }
                }
                uiScripts.uiQuestHelper.HideCurrentHighlight();
                #endregion

                if (HasInternetConnection()) {

                    uiModals.noInternetConnectionModal.SetActive(false);

                    InitGame();
                } else
                    uiModals.noInternetConnectionModal.SetActive(true);
            }


        } else {

            if (!m_RequestManager.fbIsSigningUp && !uiModals.facebookModal.gameObject.activeSelf
                && !IAPStoreManager.Instance.IsTransactionInProgress
                && !Instance.uiWindows.store.gameObject.activeSelf
                && !Instance.uiWindows.moreWindows.gameObject.activeSelf
                && !Instance.uiScripts.uiMoreMenu.gameObject.activeSelf
                && !uiWindows.signInOverlay.gameObject.activeSelf) {

                BlockUI();

                Debug.Log("--------------------------- Releasing connection ");
                m_RequestManager.ManualRelease();

                UIWindow.ShowClean();
            }
            #region hide onboarding/highlight
            if (uiScripts.uiOnboardingHolder.curentOnboarding != null) {

                if (uiScripts.uiOnboardingHolder.curentOnboarding.gameObject.activeSelf) {

                    uiScripts.uiOnboardingHolder.curentOnboarding.gameObject.SetActive(false);
                }
            }
            if (uiScripts.uiOnboardingHolder.currentGuide != null) {

                if (uiScripts.uiOnboardingHolder.currentGuide.gameObject.activeSelf) {

                    uiScripts.uiOnboardingHolder.currentGuide.gameObject.SetActive(false);
                }
            }
            uiScripts.uiQuestHelper.HideCurrentHighlight();
            #endregion
        }
    }
	#endregion
	#region Load City Background


	public IEnumerator LoadCityBackground(string assetBundleName, string assetName, Action<System.Object> callback) {

        while (BundleManager.Instance == null) {
            yield return null;
        }

        while (!BundleManager.Instance.isReady) {
            yield return null;
        }

        if (!BundleManager.Instance.IsBundleLoaded(assetBundleName)) {

            BundleManager.Instance.LoadBundle(assetBundleName);
        }

        while (!BundleManager.Instance.IsBundleLoaded(assetBundleName)) {

            yield return null;
        }

        UnityEngine.Object assetObj = BundleManager.Instance.GetAssetFromBundle(assetBundleName, assetName);

        if (assetObj != null) {

            callback(assetObj);
        }
    }


	#endregion

	public void CheckIfRTL(bool forceRefresh = false)
    {
        if (LocalizationManager.IsRight2Left) {

            Camera.main.ResetProjectionMatrix();
            Matrix4x4 matrix = Camera.main.projectionMatrix;
            matrix *= Matrix4x4.Scale(new Vector3(-1, 1, 1));
            Camera.main.projectionMatrix = matrix;

            uiComponents.uiRoot.SetActive(false);
            uiComponents.uiRoot.SetActive(true);
        } else {

            Camera.main.ResetProjectionMatrix();
        }

        if (forceRefresh) {

            uiComponents.uiRoot.SetActive(false);
            uiComponents.uiRoot.SetActive(true);
        }
    }

    #region Reset Methods
    [ContextMenu("Delete Player Prefs")]
    public void DeletePlayerPrefs()
    {
        PlayerPrefs.DeleteAll();
    }
    #endregion

    #region Monobehaviour

    void Awake()
    {
        CheckIfRTL();

        if (m_Instance == null) {

            m_Instance = this;
            m_GameInstance = Game.Instance;
        }
    }

    #region Network Reachability

    public void NetStatusChanged(InternetReachabilityVerifier.Status newStatus)
    {
        switch (newStatus) {

            case InternetReachabilityVerifier.Status.Offline:
            case InternetReachabilityVerifier.Status.Error:
            case InternetReachabilityVerifier.Status.Mismatch:
                uiModals.noInternetConnectionModal.gameObject.SetActive(true);
                break;
            case InternetReachabilityVerifier.Status.NetVerified:
                uiModals.noInternetConnectionModal.gameObject.SetActive(false);
                break;
            case InternetReachabilityVerifier.Status.PendingVerification:
                break;
            default:

                if (isGameInit) {

                    uiModals.noInternetConnectionModal.gameObject.SetActive(false);
                } else {

                    uiModals.noInternetConnectionModal.gameObject.SetActive(true);
                }
                break;
        }
    }

    public bool HasInternetConnection()
    {
        return InternetReachabilityVerifier.Instance.status == InternetReachabilityVerifier.Status.NetVerified;
    }

    #endregion

    // Use this for initialization
    void Start()
    {
        InternetReachabilityVerifier.Instance.statusChangedDelegate += NetStatusChanged;

        BlockUI();

        if (SoundManager.Instance != null) {

            SoundManager.Instance.PlayInGameMusic();
        }

        cityTiles = uiScripts.uiCityView.tiles;
        buildingTiles = uiScripts.uiCityView.buildings;

        Debug.Log("----------------------------->>> REINIT GAME ->> App Start " + System.DateTime.Now);
        userHasBeenKicked = false;
        isInitialising = false;
        InitGame();

        ActivateGooglePlayPlatform();

        cityView = GameObject.Find("City View - Scroll View").transform.GetComponent<UIPanel>();
        walls = GameObject.Find("Tile 1").GetComponent<UIWidget>();

        StartCoroutine(LoadCityBackgrounds());
    }

    private IEnumerator LoadCityBackgrounds()
    {
        walls.alpha = 0;
        cityView.alpha = 0;

        while (!BundleManager.Instance.isReady) {
            yield return null;
        }

        StartCoroutine(Instance.LoadCityBackground("city_background", "city_bg_rural", delegate (System.Object ruralTxt) {

            if (ruralTxt != null) {

                Texture ruralTexture = ruralTxt as Texture;
                UITexture uiTexture = GameObject.Find("City View Background/Rural").transform.GetComponent<UITexture>();
                Texture texture = (uiTexture.mainTexture = ruralTexture);
            }
        }));

        StartCoroutine(Instance.LoadCityBackground("city_background", "city_bg_urban", delegate (System.Object urbanTxt) {

            if (urbanTxt != null) {

                Texture urbanTexture = urbanTxt as Texture;
                UITexture uiTexture = GameObject.Find("City View Background/Urban").transform.GetComponent<UITexture>();
                Texture texture = (uiTexture.mainTexture = urbanTexture);

                StartCoroutine(ShowCityAndWalls());
            }
        }));

        yield break;
    }

    private IEnumerator ShowCityAndWalls()
    {
        yield return new WaitForSeconds(0.3f);

        cityView.alpha = 1;
        walls.alpha = 1;
    }

    public void OnSocketConnectionClosed(bool isKicked = false)
    {
        ScheduleTask(new Task(delegate ()
        {
            isGameInit = false;

            userHasBeenKicked = isKicked;

            uiModals.uiKickedFromServer.ShowKickPanel(isKicked);
        }));
    }

    void OnApplicationQuit()
    {
        isShuttingDown = true;

        m_RequestManager.ManualRelease();
    }

    // Update is called once per frame
    void Update() {

        lock (_queueLock) {

            if (TaskQueue.Count > 0) {
                var task = TaskQueue.Dequeue();
                task();
            }
        }

        if (!isInitialising && LoginQueue.Count > 0) {

            string firstElement = string.Empty;
            LoginCallParams login;

            if (LoginQueue.ContainsKey("PrioLogin")) {

                firstElement = "PrioLogin";
                login = LoginQueue[firstElement];

                LoginQueue.Clear();
            } else if (LoginQueue.ContainsKey("NormalLogin")) {

                firstElement = "NormalLogin";
                login = LoginQueue[firstElement];

                LoginQueue.Remove(firstElement);
            } else {

                login = new LoginCallParams(null, false);
            }

			this.StartSafeCoroutine(IInitGame(login.login, login.showBlocker));
        }

        if (Time.frameCount % 60 == 0) {

            if (m_RequestManager != null && !userHasBeenKicked) {

                bool result = m_RequestManager.CheckForServerHeartbeat();

                if (!result && m_IsConnectedToServer) {

                    OnSocketConnectionClosed(true);
                    m_IsConnectedToServer = result;
                }
            }

            if (!isInitialising && isGameInit) {

                VideoAdHandler.CheckForVideoAdsCallback();

                if (uiModals.facebookModal.ShouldShowPanel()) {

                    UIModal.Instance.Show(Instance.uiModals.facebookModal.gameObject);
                }

                if (uiModals.GooglePlayModal.ShouldShowPanel()) {

                    UIModal.Instance.Show(Instance.uiModals.GooglePlayModal.gameObject);
                }
            }

            if (onHelpRequest) {

                onHelpRequest = false;

                NGUITools.SetActive(uiComponents.helpAllButton, true);
            }
        }
    }
	#endregion

	#region Reset Methods
	public void ResetData() {

        foreach (GameObject tile in cityTiles) {

            if (tile != null) {

                UICityTile location = tile.GetComponentsInChildren<UICityTile>(true)[0];
                location.SetTileEmpty();
            }
        }

        m_GameInstance.Researches[0] = new Research(0, 0);

        foreach (ResearchTypes.Type rID in Enum.GetValues(typeof(ResearchTypes.Type))) {

            m_GameInstance.Researches[(int)rID] = new Research(0, 0);
        }

        lock (_queueLock) {

            if (TaskQueue.Count > 0) {
                TaskQueue.Clear();
            }
        }

		uiScripts.uiQueue.ClearQueue();
		m_PlayerIncomingMarches = new List<IncomingMarch>();
		m_GameInstance.ResetGameData();
		AccountManager.ResetData();
		uiScripts.uiQueue.ResetData();
		buildingTiles = new Building[53];
        isTrainingTroopsInProgress = false;
        isResearchInProgress = false;
        isDailyQuestInProgress = false;
        isAllianceQuestInProgress = false;
        isVipQuestInProgress = false;
		isHealingTroopsInProgress = false;
        isUpdateVersionPopUpVisible = false;
        onHelpRequest = false;
        m_InternetIsPresent = true;
        activeTileId = -1;
		m_GameInstance.InAppPurchaseStoreItems = new List<IAPStoreProduct>();
		m_GameInstance.Bookmarks = new List<Bookmark>();
		Game.Instance.StorePacks = new JSONArray();
		if (MarchManager.Instance != null)
		{
			MarchManager.Instance.ClearMarches();
		}

        BugUserForInput();

        NGUITools.SetActive(uiComponents.kingdomView, false);
        NGUITools.SetActive(uiComponents.helpAllButton, false);
        NGUITools.SetActive(uiComponents.marchMenuButton, false);

        uiScripts.uiChatPreview.gameObject.SetActive(false);
        
	}
	#endregion
	#region Game Initialisation

	void InitGameFinished(bool finishedOK, bool reInit = false) {

        if (finishedOK) {

            isGameInit = true;

            QuickActionsHandler.Instance.HandleShortcut();
        }

        if (reInit) {

            InitGame(null, true);
        }

        isInitialising = false;
    }

    public void InitGame(LoginParams loginParams = null, bool showBlockUI = true) {

        string loginType = loginParams != null ? "PrioLogin" : "NormalLogin";

        if (!LoginQueue.ContainsKey(loginType)) {

            LoginQueue.Add(loginType, new LoginCallParams(loginParams, showBlockUI));
        }
    }
	#endregion

}
