/*
 * Holds the signed-in player's game state in one lazily created shared instance: buildings by
 * tile, resources, builder and other timers, chat flags, rallies, landmarks, store data and many
 * server-supplied settings. Most members are plain get/set slots that other code fills. The logic
 * lives in the building methods, which keep train capacity, march limits, marketplace values,
 * per-type maximum levels and the has-building flags in step with the m_Buildings array as
 * buildings are added or demolished. Builder slots live in BuildingTimers keyed from 1, so
 * InitUpgradeTimers must create those keys before the builder queries index them. ResetGameData
 * empties the per-account state so a new session starts blank.
 */
using System;
using System.Collections.Generic;
using I2.Loc;
using SimpleJson;
using UnityEngine;
using Application = UnityEngine.Application;
using PlayerPrefs = UnityEngine.PlayerPrefs;

public class Game
{
	/// <summary>
	/// Bound for the builder-slot keys InitUpgradeTimers creates: it loops from 1 while below this
	/// value, giving keys 1 and 2.
	/// </summary>
	public const int MAX_BUILDERS = 3;

	/// <summary>
	/// Backing field for the shared instance; the constructor is protected, so outside code goes
	/// through Instance.
	/// </summary>
	protected static Game m_Instance;

	protected Game()
	{
	}

	public PushSettingsItem[] PushSettings { get; set; }
	public KeyValuePair<MapCacheResource.ResourceType, int>[] AttackableTilesLevels { get; set; }
	/// <summary>
	/// Creates the instance on the first read and returns that same object on every later read;
	/// ResetGameData clears its contents but never replaces it.
	/// </summary>
	public static Game Instance
	{
		get
		{
			if (m_Instance != null) return m_Instance;
			return m_Instance = new Game();
		}
	}

	public static byte constructionMaxLevel = 0;
	private uint m_GoldAmount;
	/// <summary>
	/// Summed capacity of all barracks. AddBuilding adds each barrack's capacity for its level, and
	/// DemolishBuilding or a replacing AddBuilding subtracts it, so every barrack change must pass
	/// through those methods to keep the sum right.
	/// </summary>
	private uint m_TrainCapacity;
	private uint m_TotalTroopsKilled;
	private uint m_TotalMonstersKilled;
	private float m_TradeMarchBaseSpeed;
	/// <summary>
	/// Set only from the castle level in AddBuilding; MarchSize exposes it read-only.
	/// </summary>
	private uint m_MarchSize;
	/// <summary>
	/// Castle-level march slots plus the research extra slots; AddBuilding resets it from the
	/// castle before UpdateMarchesCapacity adds to it.
	/// </summary>
	private int m_ActiveMarchesCapacity;
	private float m_MarketplaceTax;
	private int m_UnreadConversations;
	private int m_UnreadReports;
	private int m_UnreadSystemMessages;
	private uint m_MarketplaceCapacity;
	private int m_AlliancePoints;
	private int m_HelpAlliancePoints;

	private KingdomsHandler m_Kingdoms;

	private MonsterHandler m_Monsters;
	public VIPState VipState;

	private Requirements m_Requirements;

	private BuildingCapacities m_BuildingCapacities;

	private TrainTroopsTimer m_TrainTimer;

	private DailyQuestTimer m_DailyQuestTimer;

	private AllianceQuestTimer m_AllianceQuestTimer;

	private VipQuestTimer m_VipQuestTimer;

	private UpgradeBuildingTimer m_UpgradeTimer;

	private HealTroopsTimer m_HealTroopsTimer;

	private ResearchTimer m_ResearchTimer;

	private uint m_BookmarksCapacity;
	private uint m_MaxBookmarksCapacity;
	private uint m_blackMarketRefreshesCount;
	private uint m_blackMarketRefreshesStep;
	private uint m_blackMarketRefreshesMaxCost;

	private InstantBuildCosts m_InstantBuildCosts;

	public enum RateMyAppBehaviour
	{
		Default = 1,

		Intrusive = 2
	}

	public enum ConnectivityPriority
	{
		Facebook = 1,

		GooglePlay = 2
	}

	public enum Chatroom
	{
		Alliance = 0,

		Kingdom = 1,

		Language = 2
	}

	private SimpleJson.JSONNode m_UserTroops;
	private SimpleJson.JSONNode m_UserInjuredTroops;

	private User m_User;

	private SimpleJson.JSONArray m_DailyReward = null;

	private int m_CurrentDayInARowForDailyReward;

	private int m_CurrentRewardIdToBeCollectedForDailyReward = 0;

	private int m_CurrentDayInARow;

	private bool m_IsDailyBonusAvailable;

	private Chatroom m_ActiveChatroom;
	private string m_ActiveChannelName;

	private bool m_IsAllianceChatJoined;

	private bool m_IsKingdomChatJoined;

	//holds the facebook username after login :)
	private string m_FBUserName;

	//google play user id
	private string m_GPUserId;

	/// <summary>
	/// Language chat room names; the chosen one is stored with a "language_" prefix by
	/// SelectedLanguageChat.
	/// </summary>
	public string[] LanguageChatNames = new string[]
	{
		"Afrikaans", "Arabic", "Basque", "Belarusian", "Catalan", "Chinese",
		"Czech", "Danish", "Dutch", "English", "Estonian", "Faroese", "Finnish",
		"French", "German", "Greek", "Hebrew", "Icelandic", "Indonesian",
		"Italian", "Japanese", "Korean", "Latvian", "Lithuanian", "Norwegian",
		"Polish", "Portuguese", "Romanian", "Russian", "SerboCroatian", "Slovak",
		"Slovenian", "Spanish", "Swedish", "Thai", "Turkish", "Ukrainian",
		"Vietnamese", "ChineseSimplified", "ChineseTraditional", "Hungarian"
	};

	/// <summary>
	/// Shorter list of language room names; every entry here also appears in LanguageChatNames.
	/// </summary>
	public string[] WebGLLanguageChatNames = new string[]
	{
		"Afrikaans", "Basque", "Catalan", "Czech", "Danish", "Dutch",
		"English", "Estonian", "Faroese", "Finnish", "French", "German", "Icelandic",
		"Indonesian", "Italian", "Latvian", "Lithuanian", "Norwegian", "Polish",
		"Portuguese", "Romanian", "SerboCroatian", "Slovak", "Slovenian", "Spanish",
		"Swedish", "Turkish", "Vietnamese", "Hungarian"
	};

	/// <summary>
	/// Index 0 is empty so alliance rank numbers 1 to 5 index their names directly. The localized
	/// strings are read once when the instance is built, so a later language change leaves these
	/// values as they were.
	/// </summary>
	public string[] RankNames = new string[]
	{
		string.Empty, ScriptLocalization.AllianceRank1Name, ScriptLocalization.AllianceRank2Name,
		ScriptLocalization.AllianceRank3Name, ScriptLocalization.AllianceRank4Name, ScriptLocalization.AllianceRank5Name
	};

	/// <summary>
	/// Stored in PlayerPrefs under "selectedLanguageChat", always with the "language_" prefix. With
	/// no stored key, the first read derives the value from the device language, falls back to
	/// English when that is Unknown, and saves it so later reads return the same value.
	/// </summary>
	public string SelectedLanguageChat
	{
		get
		{
			if (PlayerPrefs.HasKey("selectedLanguageChat"))
			{
				return PlayerPrefs.GetString("selectedLanguageChat");
			}

			string preferredLanguage = string.Empty;
			if (Application.systemLanguage == SystemLanguage.Unknown)
			{
				preferredLanguage = "language_English";
			}
			else
			{
				// The enum name supplies the suffix, e.g. SystemLanguage.French gives
				// "language_French".
				preferredLanguage = "language_" + Application.systemLanguage;
			}

			PlayerPrefs.SetString("selectedLanguageChat", preferredLanguage);
			PlayerPrefs.Save();

			return preferredLanguage;
		}
		set
		{
			// The caller passes the bare name; e.g. setting "German" stores "language_German".
			PlayerPrefs.SetString("selectedLanguageChat", "language_" + value);
			PlayerPrefs.Save();
		}
	}

	public string ActiveLanguageChat
	{
		get
		{
			// Strips the prefix to give the bare room name, e.g. "language_French" becomes
			// "French".
			return SelectedLanguageChat.Replace("language_", string.Empty);
		}
	}

	public TimeSpan TimeOffset
	{
		get
		{
			return m_TimeOffset;
		}
		set
		{
			m_TimeOffset = value;
		}
	}

	private TimeSpan m_TimeOffset = TimeSpan.Zero;

	private List<GameEvent> m_GameEvents;

	public List<GameEvent> GameEvents
	{
		get
		{
			return m_GameEvents;
		}
		set
		{
			m_GameEvents = value;
		}
	}

	public string FBUserName
	{
		get
		{
			return m_FBUserName;
		}
		set
		{
			m_FBUserName = value;
		}
	}

	public string GPUserId
	{
		get
		{
			return m_GPUserId;
		}
		set
		{
			m_GPUserId = value;
		}
	}

	public SimpleJson.JSONArray DailyRewards
	{
		get
		{
			return m_DailyReward;
		}
		set
		{
			m_DailyReward = value;
		}
	}

	public List<string> FacebookInvites
	{
		get { return m_FacebookInvites; }
		set { m_FacebookInvites = value; }
	}

	/// <summary>
	/// Gives the gold mine's collection limit for its current level, or 0 when the has-gold-mine
	/// flag is false or no tile id is found for the mine. The level is narrowed to a byte before
	/// the lookup.
	/// </summary>
	public uint GoldCollectLimit
	{
		get
		{
			if (Instance.hasGoldMineBuilding)
			{
				int? goldMineTileId = UIMoreMenu.GetBuildingTileId(BuildingsTypes.goldMine);
				if (goldMineTileId.HasValue)
				{
					// The level comes from GameManager.buildingTiles at that tile id, not from
					// m_Buildings.
					Building goldMine = GameManager.buildingTiles[goldMineTileId.Value];
					return Requirements.ConstructionRequirements.GetTotalCollectionLimit((byte)goldMine.Level);
				}

				return 0;
			}

			return 0;
		}
	}

	public List<string> FacebookInvitedTokens
	{
		get { return m_FacebookInvitedTokens; }
		set { m_FacebookInvitedTokens = value; }
	}

	public MonsterHandler Monsters
	{
		get { return m_Monsters; }
		set { m_Monsters = value; }
	}

	public int CurrentDayInARowForDailyReward
	{
		get { return m_CurrentDayInARowForDailyReward; }
		set { m_CurrentDayInARowForDailyReward = value; }
	}

	public int CurrentDayInARow
	{
		get { return m_CurrentDayInARow; }
		set { m_CurrentDayInARow = value; }
	}

	public int CurrentRewardToBeCollectedForDailyReward
	{
		get { return m_CurrentRewardIdToBeCollectedForDailyReward; }
		set { m_CurrentRewardIdToBeCollectedForDailyReward = value; }
	}

	public bool isDailyBonusAvailable
	{
		get { return m_IsDailyBonusAvailable; }
		set { m_IsDailyBonusAvailable = value; }
	}

	public bool IsPlayerSideSelected { get; set; }

	public HeroHandler HeroHandler
	{
		get { return m_HeroHandler; }
		set { m_HeroHandler = value; }
	}

	public Chatroom ActiveChatroom
	{
		get { return m_ActiveChatroom; }
		set { m_ActiveChatroom = value; }
	}

	public ItemsHandler Items
	{
		get { return m_Items; }
		set { m_Items = value; }
	}

	public Bonuses Bonuses
	{
		get { return m_Bonuses; }
		set { m_Bonuses = value; }
	}

	public Perks Perks
	{
		get { return m_Perks; }
		set { m_Perks = value; }
	}

	public KingdomsHandler Kingdoms
	{
		get { return m_Kingdoms; }
		set { m_Kingdoms = value; }
	}

	public uint GoldAmount
	{
		get { return m_GoldAmount; }
		set { m_GoldAmount = value; }
	}

	public uint TotalTroopsKilled
	{
		get { return m_TotalTroopsKilled; }
		set { m_TotalTroopsKilled = value; }
	}

	public uint TotalMonstersKilled
	{
		get { return m_TotalMonstersKilled; }
		set { m_TotalMonstersKilled = value; }
	}

	public int UnreadConversations
	{
		get { return m_UnreadConversations; }
		set { m_UnreadConversations = value; }
	}

	public int UnreadReports
	{
		get { return m_UnreadReports; }
		set { m_UnreadReports = value; }
	}

	public int UnreadSystemMessages
	{
		get { return m_UnreadSystemMessages; }
		set { m_UnreadSystemMessages = value; }
	}

	public int AlliancePoints
	{
		get { return m_AlliancePoints; }
		set { m_AlliancePoints = value; }
	}

	public int HelpAlliancePoints
	{
		get { return m_HelpAlliancePoints; }
		set { m_HelpAlliancePoints = value; }
	}

	public uint MarchSize
	{
		get { return m_MarchSize; }
	}

	public int ActiveMarchesCapacity
	{
		get { return m_ActiveMarchesCapacity; }
		set { m_ActiveMarchesCapacity = value; }
	}

	public uint TrainCapacity
	{
		get { return m_TrainCapacity; }
		set { m_TrainCapacity = value; }
	}

	public uint MarketplaceCapacity
	{
		get { return m_MarketplaceCapacity; }
		set { m_MarketplaceCapacity = value; }
	}

	public float MarketplaceTax
	{
		get { return m_MarketplaceTax; }
		set { m_MarketplaceTax = value; }
	}

	public float TradeMarchBaseSpeed
	{
		get { return m_TradeMarchBaseSpeed; }
		set { m_TradeMarchBaseSpeed = value; }
	}

	public Requirements Requirements
	{
		get { return m_Requirements; }
		set { m_Requirements = value; }
	}

	public BuildingCapacities BuildingCapacities
	{
		get { return m_BuildingCapacities; }
		set { m_BuildingCapacities = value; }
	}

	public InstantBuildCosts InstantBuildCosts
	{
		get { return m_InstantBuildCosts; }
		set { m_InstantBuildCosts = value; }
	}

	/// <summary>
	/// Builder slot count: 2 when the "secondBuilder" perk is available, otherwise 1. The builder
	/// loops below run over keys 1 up to this value.
	/// </summary>
	public int NrOfBuilders
	{
		get
		{
			if (Perks.IsPerkAvailable("secondBuilder"))
			{
				return 2;
			}

			return 1;
		}
	}

	public Dictionary<int, UpgradeBuildingTimer> BuildingTimers
	{
		get { return m_buildingTimers; }
		set { m_buildingTimers = value; }
	}

	public TrainTroopsTimer TrainTimer
	{
		get { return m_TrainTimer; }
		set { m_TrainTimer = value; }
	}

	public HealTroopsTimer HealTimer
	{
		get { return m_HealTroopsTimer; }
		set { m_HealTroopsTimer = value; }
	}

	public AllianceQuestTimer AllianceQuestTimer
	{
		get { return m_AllianceQuestTimer; }
		set { m_AllianceQuestTimer = value; }
	}

	public VipQuestTimer VipQuestTimer
	{
		get { return m_VipQuestTimer; }
		set { m_VipQuestTimer = value; }
	}

	public DailyQuestTimer DailyQuestTimer
	{
		get { return m_DailyQuestTimer; }
		set { m_DailyQuestTimer = value; }
	}

	public List<MarchTimer> MarchTimers
	{
		get { return m_MarchTimers; }
		set { m_MarchTimers = value; }
	}

	public List<StartRallyTimer> StartRallyTimers
	{
		get { return m_StartRallyTimers; }
		set { m_StartRallyTimers = value; }
	}

	public List<GatheringTimer> GatheringTimers
	{
		get { return m_GatheringTimers; }
		set { m_GatheringTimers = value; }
	}

	public List<Alliance> Alliances
	{
		get { return m_Alliances; }
		set { m_Alliances = value; }
	}

	public SimpleJson.JSONNode UserTroops
	{
		get { return m_UserTroops; }
		set { m_UserTroops = value; }
	}

	public SimpleJson.JSONNode UserInjuredTroops
	{
		get { return m_UserInjuredTroops; }
		set { m_UserInjuredTroops = value; }
	}

	public User User
	{
		get { return m_User; }
		set { m_User = value; }
	}

	public List<ChatMessage> KingdomChatHistory
	{
		get { return m_KingdomChatHistory; }
		set { m_KingdomChatHistory = value; }
	}

	public List<ChatMessage> AllianceChatHistory
	{
		get { return m_AllianceChatHistory; }
		set { m_AllianceChatHistory = value; }
	}

	public List<ChatMessage> LanguageChatHistory { get; set; }

	public List<BattleReport> BattleReports
	{
		get { return m_BattleReports; }
		set { m_BattleReports = value; }
	}

	public List<IAPStoreProduct> InAppPurchaseStoreItems
	{
		get { return m_InAppPurchaseStoreItems; }
		set { m_InAppPurchaseStoreItems = value; }
	}

	public List<Bookmark> Bookmarks
	{
		get { return m_Bookmarks; }
		set { m_Bookmarks = value; }
	}

	public uint BookmarksCapacity
	{
		get { return m_BookmarksCapacity; }
		set { m_BookmarksCapacity = value; }
	}

	public uint MaxBookmarksCapacity
	{
		get { return m_MaxBookmarksCapacity; }
		set { m_MaxBookmarksCapacity = value; }
	}

	public string ActiveChannelName
	{
		get { return m_ActiveChannelName; }
		set { m_ActiveChannelName = value; }
	}

	public bool IsAllianceChatJoined
	{
		get { return m_IsAllianceChatJoined; }
		set { m_IsAllianceChatJoined = value; }
	}

	public bool IsKingdomChatJoined
	{
		get { return m_IsKingdomChatJoined; }
		set { m_IsKingdomChatJoined = value; }
	}

	public uint BlackMarketRefreshesCount
	{
		get { return m_blackMarketRefreshesCount; }
		set { m_blackMarketRefreshesCount = value; }
	}

	public uint BlackMarketRefreshesStep
	{
		get { return m_blackMarketRefreshesStep; }
		set { m_blackMarketRefreshesStep = value; }
	}

	public uint BlackMarketRefreshesMaxCost
	{
		get { return m_blackMarketRefreshesMaxCost; }
		set { m_blackMarketRefreshesMaxCost = value; }
	}

	public bool IsLanguageChatJoined { get; set; }

	public bool KingdomChatStartedJoin { get; set; }

	public bool AllianceChatStartedJoin { get; set; }

	public bool LanguageChatStartedJoin { get; set; }

	public SimpleJson.JSONArray UserHelpRequests
	{
		get { return m_UserHelpRequests; }
		set { m_UserHelpRequests = value; }
	}

	public Dictionary<uint, Rally> Rallies
	{
		get { return m_Rallies; }
		set { m_Rallies = value; }
	}

	public Dictionary<uint, Rally> DefensiveRallies
	{
		get { return m_DefensiveRallies; }
		set { m_DefensiveRallies = value; }
	}

	public Dictionary<uint, List<Landmark>> Landmarks
	{
		get { return m_Landmarks; }
		set { m_Landmarks = value; }
	}

	private List<ChatMessage> m_KingdomChatHistory = new List<ChatMessage>();
	private List<ChatMessage> m_AllianceChatHistory = new List<ChatMessage>();
	private List<BattleReport> m_BattleReports = new List<BattleReport>();

	private List<Alliance> m_Alliances = new List<Alliance>();

	private SimpleJson.JSONArray m_UserHelpRequests = new SimpleJson.JSONArray();


	private List<string> m_FacebookInvites = new List<string>();

	/// <summary>
	/// Buildings indexed by tile id, 256 slots; a null slot means the tile is empty.
	/// </summary>
	private Building[] m_Buildings = new Building[256];

	private Bonuses m_Bonuses = new Bonuses(null);
	private Perks m_Perks = new Perks();

	private HeroHandler m_HeroHandler = new HeroHandler();

	public List<Booster> ActiveBoosts = new List<Booster>();

	public Dictionary<int, Subscription> PlayerSubscriptions = new Dictionary<int, Subscription>();

	public List<GameStorePack> GameStorePacks = new List<GameStorePack>();

	public List<int> GameSubscriptionPacksInternalIds = new List<int>();

	public List<IAPProduct> GameProducts = new List<IAPProduct>();

	public List<Item> BlackMarketItem = new List<Item>();

	/// <summary>
	/// Highest level reached for each building type. AddBuilding only raises an entry.
	/// DemolishBuilding recomputes it from the remaining buildings and stores 0 when none of that
	/// type remain, so the key stays present.
	/// </summary>
	public Dictionary<int, int> m_BuildingsMaxLevel = new Dictionary<int, int>();

	/// <summary>
	/// Set by AddBuilding and cleared by DemolishBuilding and ResetGameData.
	/// </summary>
	public bool hasUniversityBuilding;
	public bool hasStorehouseBuilding;
	public bool hasWatchtowerBuilding;
	public bool hasMarketplaceBuilding;
	public bool hasGoldMineBuilding;
	public bool hasEmbassyBuilding;
	public bool hasHallOfWarBuilding;

	public int FBGoldCollectedCount { get; set; }

	/// <summary>
	/// Resources indexed by resource type, six slots; an entry stays null until setResource fills
	/// it.
	/// </summary>
	private Resource[] m_Resources = new Resource[6];

	/// <summary>
	/// Builder slots keyed by builder number from 1; a null value means that builder is idle.
	/// </summary>
	private Dictionary<int, UpgradeBuildingTimer> m_buildingTimers = new Dictionary<int, UpgradeBuildingTimer>();

	private List<MarchTimer> m_MarchTimers = new List<MarchTimer>();

	private List<StartRallyTimer> m_StartRallyTimers = new List<StartRallyTimer>();

	public Rally SelectedRally { get; set; }

	private Dictionary<uint, Rally> m_Rallies = new Dictionary<uint, Rally>();

	private Dictionary<uint, Rally> m_DefensiveRallies = new Dictionary<uint, Rally>();

	private Dictionary<uint, List<Landmark>> m_Landmarks = new Dictionary<uint, List<Landmark>>();

	public List<GatheringTimer> m_GatheringTimers = new List<GatheringTimer>(); // gathering

	private List<IAPStoreProduct> m_InAppPurchaseStoreItems = new List<IAPStoreProduct>();

	private List<Bookmark> m_Bookmarks = new List<Bookmark>();

	private SimpleJson.JSONArray m_HelpRequests = new SimpleJson.JSONArray();

	private ItemsHandler m_Items = new ItemsHandler();

	public uint GoldRewardInvite { get; set; }
	public DateTime LastViewedVideoAd { get; set; }
	public TimeSpan VideoAdsInterval { get; set; }
	public int VideoAdsMinTimer { get; set; }
	public int VideoAdsMaxTimer { get; set; }
	public float VideoAdsSpeedupPercent { get; set; }
	public RateMyAppBehaviour RateAppBehaviour { get; set; }
	public bool AreCouponsHidden { get; set; }
	public ConnectivityPriority ConnectivityBehaviour { get; set; }
	public bool ForceGooglePlaySignIn { get; set; }

	public int PromosDisplayMode { get; set; }
	public ushort LandmarkRadius { get; set; }

	public string ReferralCode { get; set; }

    public string StoreGroup { get; set; }

    public SimpleJson.JSONNode ReferrerDetails { get; set; }

    #region Landmarks
    /// <summary>
    /// Static, so it is shared by the class rather than held per instance; ResetGameData replaces
    /// it with a fresh four-slot array.
    /// </summary>
    public static Landmark[] KingdomLandmarks = new Landmark[4];

    public struct LandmarkBonus
    {
        public uint BonusID;
        public uint BonusValue;
    }

    /// <summary>
    /// Static table keyed by bonus id; ResetGameData replaces it with an empty one.
    /// </summary>
    public static Dictionary<uint, LandmarkBonus> LandmarkBonuses = new Dictionary<uint, LandmarkBonus>();
    #endregion

    #region Gift of the Alliance

    /// <summary>
    /// Alliance gift level
    /// </summary>
    public uint AllianceGiftLevel { get; set; }

    /// <summary>
    /// The milestone points of current opened gift
    /// </summary>
    public uint AllianceGiftPointsCurrent { get; set; }

    /// <summary>
    /// The required gift milestone points for current opened gift to complete
    /// </summary>
    public uint AllianceGiftPointsRequired { get; set; }

    /// <summary>
    /// Player alliance gifts
    /// </summary>
    public List<AllianceGift> PlayerAllianceGifts = new List<AllianceGift>();

    /// <summary>
    /// Static; ResetGameData replaces it with an empty dictionary.
    /// </summary>
    public static Dictionary<uint, AllianceGiftItem> AllianceGifts = new Dictionary<uint, AllianceGiftItem>();
    #endregion

    #region Alliance Event
    public SimpleJson.JSONArray AllianceEventMembers { get; set; }
    #endregion

    #region MarchPresets
    public Dictionary<int, SimpleJson.JSONNode> MarchPresets = new Dictionary<int, SimpleJson.JSONNode>();
    #endregion

    /// <summary>
    /// Static tables that ResetGameData does not touch, so they survive a reset.
    /// </summary>
    public static Dictionary<uint, VipLevel> VIPLevels = new Dictionary<uint, VipLevel>();
    public static Dictionary<uint, WonderTitle> WonderTitles = new Dictionary<uint, WonderTitle>();

    public WorldTile ClosestLowLevelMonster { get; set; }
    public Vector2 ClosestLowLevelMonsterPosition { get; set; }

    public HeroPresets HeroPresets = new HeroPresets();

    private List<string> m_FacebookInvitedTokens = new List<string>();

    public Dictionary<int, ActiveReinforcement> ActiveReinforcements = new Dictionary<int, ActiveReinforcement>();
    public Dictionary<uint, Knight> Knights = new Dictionary<uint, Knight>();
    public Dictionary<uint, JSONNode> ReferralRewards = new Dictionary<uint, JSONNode>();

    public JSONArray StorePacks = new JSONArray();

    /// <summary>
    /// Fixed table of 128 research slots. Researches exposes it without a setter, so callers fill
    /// its entries in place.
    /// </summary>
    private Research[] m_Researches = new Research[128];

    public Dictionary<int, string[]> TroopStrongAgainst = new Dictionary<int, string[]>();
    public Dictionary<int, string[]> TroopWeakAgainst = new Dictionary<int, string[]>();

    public EmbassyBuildingDetails EmbassyDetails { get; set; }

    public ushort WarZoneRadius = 50;

    /// <summary>
    /// Returns the instance to a blank state for a new session. Most collections are replaced with
    /// new instances, so code still holding an old one keeps the old contents. The hero preset and
    /// march preset collections are cleared in place, so every holder sees them empty.
    /// </summary>
    public void ResetGameData()
    {
        // Nulls builder slots 1 and 2 in the existing timer dictionary, keeping the keys the
        // builder queries index.
        InitUpgradeTimers();
        m_MarchTimers = new List<MarchTimer>();
        m_GatheringTimers = new List<GatheringTimer>();
        m_StartRallyTimers = new List<StartRallyTimer>();
        m_ResearchTimer = null;
        m_TrainTimer = null;
        m_DailyQuestTimer = null;
        m_Buildings = new Building[256];
        m_BuildingsMaxLevel = new Dictionary<int, int>();
        hasUniversityBuilding = false;
        hasStorehouseBuilding = false;
        hasWatchtowerBuilding = false;
        hasMarketplaceBuilding = false;
        hasGoldMineBuilding = false;
        hasEmbassyBuilding = false;
        hasHallOfWarBuilding = false;
        IsKingdomChatJoined = false;
        IsLanguageChatJoined = false;
        KingdomChatStartedJoin = false;
        AllianceChatStartedJoin = false;
        LanguageChatStartedJoin = false;
        IsAllianceChatJoined = false;
        m_UserHelpRequests = new SimpleJson.JSONArray();

		ActiveBoosts = new List<Booster>();
		Rallies = new Dictionary<uint, Rally>();
		DefensiveRallies = new Dictionary<uint, Rally>();
		ActiveReinforcements = new Dictionary<int, ActiveReinforcement>();
        Landmarks = new Dictionary<uint, List<Landmark>>();
        KingdomLandmarks = new Landmark[4];
        LandmarkBonuses = new Dictionary<uint, LandmarkBonus>();
		Knights = new Dictionary<uint, Knight>();
        TroopStrongAgainst = new Dictionary<int, string[]>();
        TroopWeakAgainst = new Dictionary<int, string[]>();
        ReferralRewards = new Dictionary<uint, JSONNode>();
        ReferralCode = string.Empty;
        ReferrerDetails = null;
        PlayerAllianceGifts = new List<AllianceGift>();
        AllianceGifts = new Dictionary<uint, AllianceGiftItem>();
		PlayerSubscriptions = new Dictionary<int, Subscription>();
		StorePacks = new JSONArray();
        HeroPresets.SkillsPresetDefinition.AvailablePresetsSkills.Clear();
        HeroPresets.SkillsPresetDefinition.LocalSkillsPresets.Clear();
        HeroPresets.AvailableSkillsPresets.Clear();
        HeroPresets.AvailableEquipmentPresets.Clear();
        MarchPresets.Clear();
        
        // Anything that reads User after this gets null until it is set again.
        User = null;
        
		m_Perks = new Perks();
	}

	/// <summary>
	/// Gives the building on a tile, or null when the slot is empty or the tile index is 256 or
	/// more.
	/// </summary>
	public Building GetBuilding(int tile)
	{
		if (tile < m_Buildings.Length)
		{
			return null == m_Buildings[tile] ? null : m_Buildings[tile];
		}

		return null;
	}

	/// <summary>
	/// Gives the level of the first building of the given type found when scanning tiles upward
	/// from 0, or 0 when none is found. It scans only as many tiles as GameManager.cityTiles has.
	/// It reports the first match, not the highest level; m_BuildingsMaxLevel holds the highest.
	/// </summary>
	public int GetBuildingLevel(int buildingType)
	{
		Building building = null;

		int buildingLevel = 0;
		for (int i = 0; i < GameManager.cityTiles.Length; i++)
		{
			var aBuilding = Instance.GetBuilding(i);
			building = aBuilding;

			if (aBuilding == null)
				continue;

			if (building.Type == buildingType)
			{
				buildingLevel = building.Level;
				break;
			}
		}

		return buildingLevel;
	}

	public int GetFreeBuilder()
	{
		// Gives the lowest idle builder number, or 0 when every builder is busy; 0 never names a
		// slot because slots start at 1. Keys 1 to NrOfBuilders must exist, or the dictionary
		// indexer throws KeyNotFoundException.
		for (int b = 1; b < Instance.NrOfBuilders + 1; b++)
		{
			// check if that's free
			if (m_buildingTimers[b] == null)
			{
				return b;
			}
		}

		return 0;
	}

	/// <summary>
	/// True when any builder slot from 1 to NrOfBuilders holds a timer.
	/// </summary>
	public bool IsBuilding()
	{
		for (int b = 1; b < Instance.NrOfBuilders + 1; b++)
		{
			// check if that's free
			if (m_buildingTimers[b] != null)
			{
				return true;
			}
		}

		return false;
	}

	/// <summary>
	/// Gives the timer of the builder working on the given tile, or null when no active builder is.
	/// When several match, the lowest slot wins.
	/// </summary>
	public UpgradeBuildingTimer IsBuildingOnTile(int tileId)
	{
		for (int i = 1; i < Instance.NrOfBuilders + 1; i++)
		{
			if (BuildingTimers[i] != null && BuildingTimers[i].TileId == tileId)
			{
				return BuildingTimers[i];
			}
		}

		return null;
	}

	/// <summary>
	/// Same search as IsBuildingOnTile, but matches on the building type id instead of the tile.
	/// </summary>
	public UpgradeBuildingTimer IsBuildingType(int type)
	{
		for (int i = 1; i < Instance.NrOfBuilders + 1; i++)
		{
			if (BuildingTimers[i] != null && BuildingTimers[i].TypeId == type)
			{
				return BuildingTimers[i];
			}
		}

		return null;
	}

	/// <summary>
	/// Gives the active builder timer with the least TimeLeft, or null when all builders are idle.
	/// The first non-null slot seeds the choice, and a later slot replaces it only when strictly
	/// shorter: slot 1 at 300 and slot 2 at 120 gives slot 2, while two equal times keep slot 1.
	/// </summary>
	public UpgradeBuildingTimer GetFastestBuildTimer()
	{
		UpgradeBuildingTimer fastest = null;

		for (int i = 1; i < NrOfBuilders + 1; i++)
		{
			if (BuildingTimers[i] != null && fastest == null)
				fastest = BuildingTimers[i];
			else if (BuildingTimers[i] != null && BuildingTimers[i].TimeLeft < fastest.TimeLeft)
				fastest = BuildingTimers[i];
		}

		return fastest;
	}

	/// <summary>
	/// Expires the timer in the given builder slot and marks the slot idle. The key stays, so the
	/// builder loops can still index it. A present key must hold a timer, because ExpireTimer is
	/// called on its value.
	/// </summary>
	public void FreeUpgradeTimer(int index)
	{
		if (BuildingTimers.ContainsKey(index))
		{
			BuildingTimers[index].ExpireTimer();
			BuildingTimers[index] = null;
		}
	}

	public void InitUpgradeTimers()
	{
		// Creates or nulls the keys from 1 while below MAX_BUILDERS, so keys 1 and 2 exist; these
		// cover both values NrOfBuilders can return.
		for (int i = 1; i < MAX_BUILDERS; i++)
		{
			BuildingTimers[i] = null;
		}
	}

	/// <summary>
	/// Keeps at most one active boost per BoosterName: any boost with the new one's name is removed
	/// before the new one is appended.
	/// </summary>
	public void AddActiveBoost(Booster booster)
	{
		//removes active boosts of the same type
		ActiveBoosts.RemoveAll(delegate(Booster x) { return x.BoosterName == booster.BoosterName; });
		ActiveBoosts.Add(booster);
	}

	/// <summary>
	/// Gives the lowest tile index holding a watchtower, or -1 when there is none.
	/// </summary>
	public int GetWatchtowerTileId()
	{
		for (int i = 0; i < m_Buildings.Length; i++)
		{
			if (m_Buildings[i] != null && m_Buildings[i].Type == BuildingsTypes.watchtower)
			{
				return i;
			}
		}

		return -1;
	}

	/// <summary>
	/// True when any tile holds a farm; scans the whole 256-slot array.
	/// </summary>
	public bool HasFarmBuildingBuilt()
	{
		for (int i = 0; i < m_Buildings.Length; i++)
		{
			if (m_Buildings[i] != null && m_Buildings[i].Type == BuildingsTypes.farm)
			{
				return true;
			}
		}

		return false;
	}

	/// <summary>
	/// Needs all three saved coordinates of the onboarding monster in PlayerPrefs. Only then does
	/// it convert them through Kingdoms into a grid position, store it in
	/// ClosestLowLevelMonsterPosition as a side effect, and return true. Kingdoms must be set
	/// before a call that finds all three keys.
	/// </summary>
	public bool HasMonsterSpawned()
	{
        if(PlayerPrefs.HasKey("OnboardingMonsterSpanedX") && PlayerPrefs.HasKey("OnboardingMonsterSpanedY") && PlayerPrefs.HasKey("OnboardingMonsterSpanedK"))
        {
            ClosestLowLevelMonsterPosition = Kingdoms.GetGridPositionFromRealKingdom(PlayerPrefs.GetInt("OnboardingMonsterSpanedX"), PlayerPrefs.GetInt("OnboardingMonsterSpanedY"), PlayerPrefs.GetInt("OnboardingMonsterSpanedK"));
            return true;
        }
        
		return false;
	}

	/// <summary>
	/// True when any tile holds a barrack; scans the whole 256-slot array.
	/// </summary>
	public bool HasBarrackBuildingBuilt()
	{
		for (int i = 0; i < m_Buildings.Length; i++)
		{
			if (m_Buildings[i] != null && m_Buildings[i].Type == BuildingsTypes.barrack)
			{
				return true;
			}
		}

		return false;
	}

	/// <summary>
	/// Removes a building only when the tile is in range, holds a building, and its type may be
	/// demolished; otherwise it does nothing. It then undoes the building's effects: a barrack's
	/// capacity for its level is subtracted from train capacity, and the matching has-building flag
	/// is cleared.
	/// </summary>
	public void DemolishBuilding(int tile)
	{
		if (tile < m_Buildings.Length)
		{
			if (null != m_Buildings[tile] && m_Requirements.ConstructionRequirements.CanDemolish(m_Buildings[tile].Type))
			{
				Building building = m_Buildings[tile];

				// The slot is nulled before the max-level rescan below, so the removed building is
				// not counted in it.
				m_Buildings[tile] = null;

				switch (building.Type)
				{
					case BuildingsTypes.barrack:
						m_TrainCapacity -= Instance.Requirements.ConstructionRequirements.GetCapacity(building.Type, building.Level);
						break;
					case BuildingsTypes.university:
						Instance.hasUniversityBuilding = false;
						break;
					case BuildingsTypes.storehouse:
						Instance.hasStorehouseBuilding = false;
						break;
					case BuildingsTypes.watchtower:
						Instance.hasWatchtowerBuilding = false;
						break;
					case BuildingsTypes.marketplace:
						Instance.hasMarketplaceBuilding = false;
						break;
					case BuildingsTypes.goldMine:
						Instance.hasGoldMineBuilding = false;
						break;
					case BuildingsTypes.embassy:
						Instance.hasEmbassyBuilding = false;
						break;
					case BuildingsTypes.hallOfWar:
						Instance.hasHallOfWarBuilding = false;
						break;
				}

				// Example: farms at levels 5 and 3, demolishing the level 5 one stores 3.
				// Demolishing the only farm stores 0, which makes any farm requirement fail in
				// areConstructionRequirementsMet.
				if (m_BuildingsMaxLevel.ContainsKey(building.Type))
				{
					int buildingMaxLevel = 0;
					m_BuildingsMaxLevel.Remove(building.Type);

					for (int i = 0; i < m_Buildings.Length; i++)
					{
						if (null != m_Buildings[i] && m_Buildings[i].Type == building.Type && m_Buildings[i].Level > buildingMaxLevel)
						{
							buildingMaxLevel = m_Buildings[i].Level;
						}
					}

					m_BuildingsMaxLevel.Add(building.Type, buildingMaxLevel);
				}
			}
		}
	}

	/// <summary>
	/// Adds the research extra march slots to the current capacity. It adds on every call, so it
	/// relies on AddBuilding resetting the capacity from the castle level just before.
	/// </summary>
	public void UpdateMarchesCapacity()
	{
		m_ActiveMarchesCapacity += Instance.Requirements.ResearchRequirements.GetExtraMarchSlot();
	}

	/// <summary>
	/// Places a building on its tile, replacing whatever was there. It then brings the derived
	/// values in line: castle march limits, barrack train capacity, the per-type max level, the
	/// has-building flags, marketplace capacity and tax, and embassy details.
	/// </summary>
	public void AddBuilding(Building building)
	{
		// When a barrack already sits on the tile, its capacity is removed first, so an upgrade
		// replaces rather than adds. E.g. a level 2 barrack replaced by level 3 leaves train
		// capacity raised only by the difference between the two levels' capacities.
		if (null != m_Buildings[building.Tile] && m_Buildings[building.Tile].Type == BuildingsTypes.barrack)
		{
			m_TrainCapacity -= Instance.Requirements.ConstructionRequirements.GetCapacity(m_Buildings[building.Tile].Type, m_Buildings[building.Tile].Level);
		}

		if (building.Type == BuildingsTypes.CASTLE)
		{
			// The castle level sets march size and the base slot count; only then is the research
			// bonus added on top.
			m_MarchSize = Instance.Requirements.ConstructionRequirements.GetMarchSize(building.Level);
			m_ActiveMarchesCapacity = Instance.Requirements.ConstructionRequirements.GetActiveMarchesCapacity(building.Level);
			UpdateMarchesCapacity();
		}

		if (building.Type == BuildingsTypes.barrack)
		{
			m_TrainCapacity += Instance.Requirements.ConstructionRequirements.GetCapacity(building.Type, building.Level);
		}

		m_Buildings[building.Tile] = building;

		int currentMaxLevel = 0;

		// The entry only rises: placing a level 4 farm when the recorded maximum is 6 leaves 6.
		if (m_BuildingsMaxLevel.TryGetValue(building.Type, out currentMaxLevel))
		{
			if (currentMaxLevel < building.Level)
			{
				m_BuildingsMaxLevel.Remove(building.Type);
				m_BuildingsMaxLevel.Add(building.Type, building.Level);
			}
		}
		else
		{
			m_BuildingsMaxLevel.Add(building.Type, building.Level);
		}

		switch (building.Type)
		{
			case BuildingsTypes.university:
				Instance.hasUniversityBuilding = true;
				break;
			case BuildingsTypes.storehouse:
				Instance.hasStorehouseBuilding = true;
				break;
			case BuildingsTypes.watchtower:
				Instance.hasWatchtowerBuilding = true;
				break;
			case BuildingsTypes.marketplace:
				Instance.hasMarketplaceBuilding = true;
				m_MarketplaceCapacity = ConvertJson.ToUInt32(Instance.Requirements.ConstructionRequirements.GetAttribute(BuildingsTypes.marketplace, building.Level, "totalResourceHelpCapacity"));
				// The tax is the sum of the marketplace level's total tax and king tax attributes.
				m_MarketplaceTax = ConvertJson.ToFloat(Instance.Requirements.ConstructionRequirements.GetAttribute(BuildingsTypes.marketplace, building.Level, "totalTax")) + ConvertJson.ToFloat(Instance.Requirements.ConstructionRequirements.GetAttribute(BuildingsTypes.marketplace, building.Level, "kingTax"));
				break;
			case BuildingsTypes.goldMine:
				Instance.hasGoldMineBuilding = true;
				break;
			case BuildingsTypes.embassy:
				Instance.hasEmbassyBuilding = true;
				// Convert.ToByte throws OverflowException for a level above 255.
				Instance.EmbassyDetails = new EmbassyBuildingDetails(Convert.ToByte(building.Level));
				break;

			case BuildingsTypes.hallOfWar:
				Instance.hasHallOfWarBuilding = true;
				break;
		}
	}

	/// <summary>
	/// Stores the resource at its Type index; the type must be 0 to 5 for the six-slot array.
	/// </summary>
	public void setResource(Resource resource)
	{
		m_Resources[resource.Type] = resource;
	}

	/// <summary>
	/// Null for a type never set through setResource.
	/// </summary>
	public Resource getResource(int resourceType)
	{
		return m_Resources[resourceType];
	}

	/// <summary>
	/// Reads the "gold" entry of the referral reward for the level, or gives 200 when
	/// ReferralRewards has no entry for that level.
	/// </summary>
	public uint GetReferalGoldForLevel(uint level)
	{
		SimpleJson.JSONNode referralGold;
		if (ReferralRewards.TryGetValue(level, out referralGold))
		{
			return ConvertJson.ToUInt32(DictionaryExtensions.GetValue(referralGold, "gold"));
		}

		return 200;
	}

	/// <summary>
	/// Builds plain English text, not localized: a "Requirements" line, then one line per required
	/// building and per required resource. E.g. a building requirement with key 2 and value 5 adds
	/// BuildingsTypes.names[2] followed by " level 5 needed.". The keys are parsed as integers to
	/// index the name tables.
	/// </summary>
	public string getRequirementsLabel(int buildingType, int level)
	{
		string requirementsLabel = "Requirements\n";

		var buildingsReq = Requirements.ConstructionRequirements.getBuildingsNeeded(buildingType, level);

		if (buildingsReq != null)
		{
			while (buildingsReq.MoveNext())
			{
				requirementsLabel += BuildingsTypes.names[ConvertJson.ToInt32(buildingsReq.Current.Key)] + " level " + buildingsReq.Current.Value + " needed.\n";
			}
		}

		var resourcesReq = Requirements.ConstructionRequirements.getResourcesNeeded(buildingType, level);

		if (resourcesReq != null)
		{
			while (resourcesReq.MoveNext())
			{
				requirementsLabel += ResourcesTypes.names[ConvertJson.ToInt32(resourcesReq.Current.Key)] + " needed: " + resourcesReq.Current.Value + ".\n";
			}
		}

		return requirementsLabel;
	}

	/// <summary>
	/// Checks requirements in order and returns false at the first unmet one: required buildings
	/// against m_BuildingsMaxLevel, resources against m_Resources, items against the owned count,
	/// then Facebook sign-in for a gold mine. A null requirement set counts as met.
	/// </summary>
	public bool areConstructionRequirementsMet(int buildingType, int level)
	{
		var buildingsReq = Requirements.ConstructionRequirements.getBuildingsNeeded(buildingType, level);

		if (buildingsReq != null)
		{
			while (buildingsReq.MoveNext())
			{
				var bType = ConvertJson.ToInt32(buildingsReq.Current.Key);
				if (!m_BuildingsMaxLevel.ContainsKey(bType))
				{
					return false;
				}

				// Met by the highest level of that type, not a specific building: needing level 5
				// with buildings at 3 and 6 passes on the 6.
				if (ConvertJson.ToInt32(buildingsReq.Current.Value) > m_BuildingsMaxLevel[bType])
				{
					return false;
				}
			}
		}

		var resourcesReq = Requirements.ConstructionRequirements.getResourcesNeeded(buildingType, level);

		if (resourcesReq != null)
		{
			while (resourcesReq.MoveNext())
			{
				// Compared as 64-bit values against Amount. The resource slot for each required
				// type must have been set, as a null slot throws here.
				if (ConvertJson.To_UInt64(resourcesReq.Current.Value) > m_Resources[ConvertJson.ToInt32(resourcesReq.Current.Key)].Amount)
				{
					return false;
				}
			}
		}

		var itemsReq = Requirements.ConstructionRequirements.GetItems(buildingType, level);

		if (itemsReq != null)
		{
			// Items arrive as a JSON array of objects with "id" and "amount"; e.g. needing 3 of an
			// item while owning 2 fails.
			foreach (SimpleJson.JSONNode itemData in itemsReq as SimpleJson.JSONArray)
			{
				String itemId = ConvertJson.ToString(DictionaryExtensions.GetValue(itemData, "id"));
				uint amount = ConvertJson.ToUInt32(DictionaryExtensions.GetValue(itemData, "amount"));

				int itemOwnedAmount = Instance.Items.GetItemsNoOwned(itemId);
				if (itemOwnedAmount < amount)
				{
					return false;
				}
			}
		}

		// If goldMine then check FB Authentification
		if (buildingType == BuildingsTypes.goldMine && !AccountManager.IsFbAuthentificated)
		{
			return false;
		}

		return true;
	}

	/// <summary>
	/// m_UserHelpRequests and m_HelpRequests are separate arrays. This method and
	/// RemoveUserHelpRequest touch only the first, which ResetGameData replaces with an empty
	/// array.
	/// </summary>
	public void AddUserHelpRequest(SimpleJson.JSONNode json)
	{
		m_UserHelpRequests.Add(json);
	}

	public void RemoveUserHelpRequest(SimpleJson.JSONNode json)
	{
		m_UserHelpRequests.Remove(json);
	}

	/// <summary>
	/// Keeps the given array itself, so later addHelpRequest and removeHelpRequest calls change the
	/// caller's array too.
	/// </summary>
	public void setHelpsRequested(SimpleJson.JSONArray helpsRequested)
	{
		m_HelpRequests = helpsRequested;
	}

	public SimpleJson.JSONArray getHelpRequests()
	{
		return m_HelpRequests;
	}

	public void addHelpRequest(SimpleJson.JSONNode json)
	{
		m_HelpRequests.Add(json);
	}

	public void removeHelpRequest(SimpleJson.JSONNode json)
	{
		m_HelpRequests.Remove(json);
	}

	/// <summary>
	/// True when m_HelpRequests holds at least one entry; it reads only that array, not
	/// m_UserHelpRequests.
	/// </summary>
	public bool showHelpAll()
	{
		return m_HelpRequests.Count > 0;
	}
	#region Hero related variables
	public EquipmentItemDefinition[] AvailableEquipmentItems { get; set; }
	public SuppliesItemDefinition[] AvailableSuppliesItems { get; set; }
	public HeroEquipmentState HeroCurrentEquipment { get; set; }
	public HeroSuppliesState HeroCurrentSupplies { get; set; }
	public UpgradeHeroEquipmentTimer UpgradeEquipmentTimer { get; set; }
	public UpgradeHeroSuppliesTimer UpgradeSuppliesTimer { get; set; }
	/// <summary>
	/// Clear expired supplies
	/// </summary>
	public void ClearExpiredSupplies()
	{
		// Only items with FinishAt above 0 are treated as timed. Of those, items whose remaining
		// time from Utils.GetRemainingTime is 0 or less are removed. Items with FinishAt 0 are
		// kept whatever the time, and nothing happens when HeroCurrentSupplies is null or no timed
		// item has run out.
		if (HeroCurrentSupplies != null)
		{
			List<SuppliesItemState> suppliesInUse = HeroCurrentSupplies.CurrentSuppliesItems.FindAll(x => x.FinishAt > 0);
			if (suppliesInUse == null || suppliesInUse.Count == 0)
				return;

			List<SuppliesItemState> suppliesExpired = suppliesInUse.FindAll(x => Utils.GetRemainingTime(x.FinishAt) <= 0);
			if (suppliesExpired == null || suppliesExpired.Count == 0)
				return;
			
			// Removes using the separate list FindAll returned, so CurrentSuppliesItems is not
			// changed while it is being searched.
			for (int i = 0; i < suppliesExpired.Count; i++)
			{
				if (HeroCurrentSupplies.CurrentSuppliesItems.Contains(suppliesExpired[i]))
					HeroCurrentSupplies.CurrentSuppliesItems.Remove(suppliesExpired[i]);
			}
		}
	} 
	#endregion
	
	#region ResearchTimer
	public ResearchTimer ResearchTimer
	{
		get { return m_ResearchTimer; }
		set { m_ResearchTimer = value; }
	}
	#endregion

	#region Researches
	public Research[] Researches
	{
		get { return m_Researches; }
	}
	#endregion
}
