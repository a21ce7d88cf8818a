/*
 * Exposes fixed text keys as static read-only string properties on the partial ScriptLocalization
 * class, one key per property, so callers name a property rather than write the key literal. Each
 * getter passes its string literal to the class's Get method and returns that call's result
 * unchanged, storing nothing between reads. The literal, not the property name, decides what is
 * fetched; the two differ only where a key has a space or hyphen, which an identifier cannot hold.
 * Entries run from LoadingGame to PushTitle20 in ordinal order of their key strings, as the path
 * also records.
 */
namespace I2.Loc
{
    public static partial class ScriptLocalization
    {
		/// <summary>
		/// Pattern shared by each entry below: a get-only static property whose getter hands one
		/// string literal to Get. Renaming the property leaves the lookup untouched, while editing
		/// the literal changes which entry is read and still compiles, so a mistyped key is not
		/// caught by the compiler and only shows in what Get returns at run time.
		/// </summary>
		public static string LoadingGame
		{
			// There is no setter, so assigning to these properties fails to compile. Being
			// properties rather than const fields, they are not compile-time constants and cannot
			// serve as case labels, attribute arguments or default parameter values; code needing
			// a constant there must use the key literal itself.
			get
			{
				// Nothing is cached: each read of LoadingGame makes a new Get call, and whatever
				// that call returns, null included, is passed straight back. A caller that keeps
				// the returned string keeps that one call's result.
				return Get("LoadingGame");
			}
		}
		/// <summary>
		/// Login sorts after LoadingGame because the keys first differ at their third character,
		/// 'a' (97) before 'g' (103); comparing character by character on code values sets the
		/// position of each entry in this file.
		/// </summary>
		public static string Login
		{
			get
			{
				return Get("Login");
			}
		}
		/// <summary>
		/// A key that is a prefix of another sorts first, so Login precedes this key; Logout comes
		/// after both since at the fourth character 'i' (105) is below 'o' (111).
		/// </summary>
		public static string LoginStreakDangerPushNotificationSubtitle
		{
			get
			{
				return Get("LoginStreakDangerPushNotificationSubtitle");
			}
		}
		public static string LoginStreakDangerPushNotificationTickerText
		{
			get
			{
				return Get("LoginStreakDangerPushNotificationTickerText");
			}
		}
		public static string Logout
		{
			get
			{
				return Get("Logout");
			}
		}
		public static string LordAway
		{
			get
			{
				return Get("LordAway");
			}
		}
		public static string LordBonusesInfo
		{
			get
			{
				return Get("LordBonusesInfo");
			}
		}
		public static string LordBoosts
		{
			get
			{
				return Get("LordBoosts");
			}
		}
		public static string LordDefending
		{
			get
			{
				return Get("LordDefending");
			}
		}
		public static string LordInfo
		{
			get
			{
				return Get("LordInfo");
			}
		}
		public static string LordMoreMenu
		{
			get
			{
				return Get("LordMoreMenu");
			}
		}
		public static string LordName
		{
			get
			{
				return Get("LordName");
			}
		}
		public static string LordOfPlayerName
		{
			get
			{
				return Get("LordOfPlayerName");
			}
		}
		public static string LordSkillTree
		{
			get
			{
				return Get("LordSkillTree");
			}
		}
		public static string LordSkillTreeToolTip
		{
			get
			{
				return Get("LordSkillTreeToolTip");
			}
		}
		public static string LordXP
		{
			get
			{
				return Get("LordXP");
			}
		}
		/// <summary>
		/// LordXPShortTitle precedes LordXpBonus because uppercase letters have lower codes than
		/// lowercase: 'P' is 80 and 'p' is 112. The ordering is case-sensitive, so keys differing
		/// only in letter case do not necessarily land side by side.
		/// </summary>
		public static string LordXPShortTitle
		{
			get
			{
				return Get("LordXPShortTitle");
			}
		}
		/// <summary>
		/// LordXpBonus and LordXP are separate keys, and C# treats their differently cased property
		/// names as distinct identifiers; respelling one to match the other changes which entry
		/// callers read.
		/// </summary>
		public static string LordXpBonus
		{
			get
			{
				return Get("LordXpBonus");
			}
		}
		public static string LordXpItemMissing
		{
			get
			{
				return Get("LordXpItemMissing");
			}
		}
		public static string LostConnection
		{
			get
			{
				return Get("LostConnection");
			}
		}
		public static string Loyalty
		{
			get
			{
				return Get("Loyalty");
			}
		}
		/// <summary>
		/// The four LumberCampBuilding keys share one stem and are ordered by suffix:
		/// LongDescription, Name, ShortDescription, Tip, matching 'L' &lt; 'N' &lt; 'S' &lt; 'T'.
		/// The MarketplaceBuilding group further down uses the same four suffixes in the same
		/// order.
		/// </summary>
		public static string LumberCampBuildingLongDescription
		{
			get
			{
				return Get("LumberCampBuildingLongDescription");
			}
		}
		public static string LumberCampBuildingName
		{
			get
			{
				return Get("LumberCampBuildingName");
			}
		}
		public static string LumberCampBuildingShortDescription
		{
			get
			{
				return Get("LumberCampBuildingShortDescription");
			}
		}
		public static string LumberCampBuildingTip
		{
			get
			{
				return Get("LumberCampBuildingTip");
			}
		}
		/// <summary>
		/// Mail keys sort before Maintenance since 'l' (108) is below 'n' (110) at the fourth
		/// character; Manage and March follow because their third characters 'n' (110) and 'r'
		/// (114) exceed the 'i' (105) of Mail and Main.
		/// </summary>
		public static string MailAll
		{
			get
			{
				return Get("MailAll");
			}
		}
		public static string MailBottomMenu
		{
			get
			{
				return Get("MailBottomMenu");
			}
		}
		public static string MailMenu
		{
			get
			{
				return Get("MailMenu");
			}
		}
		public static string Maintenance
		{
			get
			{
				return Get("Maintenance");
			}
		}
		public static string MaintenanceDescription
		{
			get
			{
				return Get("MaintenanceDescription");
			}
		}
		public static string MaintenanceTitle
		{
			get
			{
				return Get("MaintenanceTitle");
			}
		}
		public static string Manage
		{
			get
			{
				return Get("Manage");
			}
		}
		public static string ManageAlliance
		{
			get
			{
				return Get("ManageAlliance");
			}
		}
		/// <summary>
		/// The bare key March sits ahead of each longer March key because a shorter prefix sorts
		/// first; MarchCapacity then precedes MarchCategoryRecommenedQuest since 'p' (112) is below
		/// 't' (116).
		/// </summary>
		public static string March
		{
			get
			{
				return Get("March");
			}
		}
		public static string MarchCapacity
		{
			get
			{
				return Get("MarchCapacity");
			}
		}
		public static string MarchCategoryRecommenedQuest
		{
			get
			{
				return Get("MarchCategoryRecommenedQuest");
			}
		}
		public static string MarchMenu
		{
			get
			{
				return Get("MarchMenu");
			}
		}
		public static string MarchMenuCollisionWarning
		{
			get
			{
				return Get("MarchMenuCollisionWarning");
			}
		}
		public static string MarchMenuDescription
		{
			get
			{
				return Get("MarchMenuDescription");
			}
		}
		public static string MarchMenuGoTo
		{
			get
			{
				return Get("MarchMenuGoTo");
			}
		}
		public static string MarchMenuRecall
		{
			get
			{
				return Get("MarchMenuRecall");
			}
		}
		public static string MarchMenuSpeedUp
		{
			get
			{
				return Get("MarchMenuSpeedUp");
			}
		}
		public static string MarchMenuTip
		{
			get
			{
				return Get("MarchMenuTip");
			}
		}
		public static string MarchMenuTroops
		{
			get
			{
				return Get("MarchMenuTroops");
			}
		}
		public static string MarchPreset
		{
			get
			{
				return Get("MarchPreset");
			}
		}
		/// <summary>
		/// MarchPresetNotSet precedes MarchPresetsTabTitle: after the shared MarchPreset, 'N' (78)
		/// is compared with 's' (115).
		/// </summary>
		public static string MarchPresetNotSet
		{
			get
			{
				return Get("MarchPresetNotSet");
			}
		}
		public static string MarchPresetsTabTitle
		{
			get
			{
				return Get("MarchPresetsTabTitle");
			}
		}
		public static string MarchRecall
		{
			get
			{
				return Get("MarchRecall");
			}
		}
		public static string MarchRecallDescription
		{
			get
			{
				return Get("MarchRecallDescription");
			}
		}
		public static string MarchRecallInfo
		{
			get
			{
				return Get("MarchRecallInfo");
			}
		}
		public static string MarchRecallInfoDescription
		{
			get
			{
				return Get("MarchRecallInfoDescription");
			}
		}
		public static string MarchReturnGatherReportInsideDetailsText
		{
			get
			{
				return Get("MarchReturnGatherReportInsideDetailsText");
			}
		}
		public static string MarchReturnGatherReportInsideText
		{
			get
			{
				return Get("MarchReturnGatherReportInsideText");
			}
		}
		public static string MarchReturnScoutReportInsideDetailsText
		{
			get
			{
				return Get("MarchReturnScoutReportInsideDetailsText");
			}
		}
		public static string MarchSizeBiggerThanCapacityMessage
		{
			get
			{
				return Get("MarchSizeBiggerThanCapacityMessage");
			}
		}
		public static string MarchSizeBiggerThanCapacityTitle
		{
			get
			{
				return Get("MarchSizeBiggerThanCapacityTitle");
			}
		}
		public static string MarchType
		{
			get
			{
				return Get("MarchType");
			}
		}
		public static string MarchTypeAttack
		{
			get
			{
				return Get("MarchTypeAttack");
			}
		}
		public static string MarchTypeScout
		{
			get
			{
				return Get("MarchTypeScout");
			}
		}
		public static string MarchTypeTrade
		{
			get
			{
				return Get("MarchTypeTrade");
			}
		}
		public static string MarchWithNoLord
		{
			get
			{
				return Get("MarchWithNoLord");
			}
		}
		/// <summary>
		/// MarchesMenu comes after MarchWithNoLord rather than among the earlier March keys because
		/// 'W' (87) is lower than 'e' (101); Marching and MarchingTo then follow since 'e' (101) is
		/// below 'i' (105).
		/// </summary>
		public static string MarchesMenu
		{
			get
			{
				return Get("MarchesMenu");
			}
		}
		public static string Marching
		{
			get
			{
				return Get("Marching");
			}
		}
		public static string MarchingTo
		{
			get
			{
				return Get("MarchingTo");
			}
		}
		/// <summary>
		/// The Marketplace keys follow MarchingTo because at the fourth character 'c' (99) is below
		/// 'k' (107).
		/// </summary>
		public static string MarketplaceBuildingLongDescription
		{
			get
			{
				return Get("MarketplaceBuildingLongDescription");
			}
		}
		public static string MarketplaceBuildingName
		{
			get
			{
				return Get("MarketplaceBuildingName");
			}
		}
		public static string MarketplaceBuildingShortDescription
		{
			get
			{
				return Get("MarketplaceBuildingShortDescription");
			}
		}
		public static string MarketplaceBuildingTip
		{
			get
			{
				return Get("MarketplaceBuildingTip");
			}
		}
		public static string MarketplaceNoAlliance
		{
			get
			{
				return Get("MarketplaceNoAlliance");
			}
		}
		public static string MaterialsFound
		{
			get
			{
				return Get("MaterialsFound");
			}
		}
		public static string MaxAllianceHelp
		{
			get
			{
				return Get("MaxAllianceHelp");
			}
		}
		public static string MaxFlagsReachedPopupText
		{
			get
			{
				return Get("MaxFlagsReachedPopupText");
			}
		}
		public static string MaxFlagsReachedPopupTitle
		{
			get
			{
				return Get("MaxFlagsReachedPopupTitle");
			}
		}
		public static string MaxMarchCapacityReached
		{
			get
			{
				return Get("MaxMarchCapacityReached");
			}
		}
		public static string MaxMarchCapacityReachedDescription
		{
			get
			{
				return Get("MaxMarchCapacityReachedDescription");
			}
		}
		public static string MaxReferralsReachedError
		{
			get
			{
				return Get("MaxReferralsReachedError");
			}
		}
		public static string MaxStaminaErrorDescription
		{
			get
			{
				return Get("MaxStaminaErrorDescription");
			}
		}
		public static string MaxStaminaErrorTitle
		{
			get
			{
				return Get("MaxStaminaErrorTitle");
			}
		}
		/// <summary>
		/// MaximumBookmarkSlotsNotificationDescription sorts after each Max key followed by an
		/// uppercase letter, such as MaxStaminaErrorTitle, because 'i' (105) exceeds every
		/// uppercase code from 65 to 90.
		/// </summary>
		public static string MaximumBookmarkSlotsNotificationDescription
		{
			get
			{
				return Get("MaximumBookmarkSlotsNotificationDescription");
			}
		}
		public static string MaximumBookmarkSlotsNotificationTitle
		{
			get
			{
				return Get("MaximumBookmarkSlotsNotificationTitle");
			}
		}
		public static string Members
		{
			get
			{
				return Get("Members");
			}
		}
		public static string MembersStats
		{
			get
			{
				return Get("MembersStats");
			}
		}
		public static string MessageName
		{
			get
			{
				return Get("MessageName");
			}
		}
		public static string MessageNotSentNotificationMessage
		{
			get
			{
				return Get("MessageNotSentNotificationMessage");
			}
		}
		public static string MessageNotSentNotificationTitle
		{
			get
			{
				return Get("MessageNotSentNotificationTitle");
			}
		}
		public static string Military
		{
			get
			{
				return Get("Military");
			}
		}
		public static string MilitaryResearches
		{
			get
			{
				return Get("MilitaryResearches");
			}
		}
		/// <summary>
		/// Minute and Minutes are separate keys and no count is passed to Get, so choosing between
		/// them is left to the caller; the getter cannot vary its text by number.
		/// </summary>
		public static string Minute
		{
			get
			{
				return Get("Minute");
			}
		}
		public static string Minutes
		{
			get
			{
				return Get("Minutes");
			}
		}
		public static string MiscellaneousQuests
		{
			get
			{
				return Get("MiscellaneousQuests");
			}
		}
		/// <summary>
		/// The key holds a space, which an identifier cannot, so the property name uses an
		/// underscore instead. A new key containing spaces or hyphens needs the same substitution
		/// in its property name while its literal keeps the original characters.
		/// </summary>
		public static string Modify_Rank
		{
			get
			{
				// Position follows the key: Modify Rank and MonsterLevelNotReached first differ at
				// the third character, 'd' (100) before 'n' (110), and MiscellaneousQuests comes
				// earlier with 'i' (105) before 'o' (111).
				return Get("Modify Rank");
			}
		}
		public static string MonsterLevelNotReached
		{
			get
			{
				return Get("MonsterLevelNotReached");
			}
		}
		public static string MonsterLevelTitlePopUp
		{
			get
			{
				return Get("MonsterLevelTitlePopUp");
			}
		}
		public static string MonsterReportDefeatMessage
		{
			get
			{
				return Get("MonsterReportDefeatMessage");
			}
		}
		public static string MonsterReportTitle
		{
			get
			{
				return Get("MonsterReportTitle");
			}
		}
		public static string More
		{
			get
			{
				return Get("More");
			}
		}
		public static string MoreButton
		{
			get
			{
				return Get("MoreButton");
			}
		}
		public static string MoreButtonMenu
		{
			get
			{
				return Get("MoreButtonMenu");
			}
		}
		public static string MoreGames
		{
			get
			{
				return Get("MoreGames");
			}
		}
		public static string MoreInformation
		{
			get
			{
				return Get("MoreInformation");
			}
		}
		public static string MoreInformationTitleWindow
		{
			get
			{
				return Get("MoreInformationTitleWindow");
			}
		}
		public static string MoreRewardsButton
		{
			get
			{
				return Get("MoreRewardsButton");
			}
		}
		public static string Music
		{
			get
			{
				return Get("Music");
			}
		}
		public static string MyAllianceRankLeaderboard
		{
			get
			{
				return Get("MyAllianceRankLeaderboard");
			}
		}
		public static string MyFlags
		{
			get
			{
				return Get("MyFlags");
			}
		}
		public static string MyItems
		{
			get
			{
				return Get("MyItems");
			}
		}
		public static string MyPoints
		{
			get
			{
				return Get("MyPoints");
			}
		}
		public static string MyRankLeaderboard
		{
			get
			{
				return Get("MyRankLeaderboard");
			}
		}
		public static string NameTaken
		{
			get
			{
				return Get("NameTaken");
			}
		}
		public static string NeedMoreGoldDescription
		{
			get
			{
				return Get("NeedMoreGoldDescription");
			}
		}
		public static string NeedMoreGoldTitle
		{
			get
			{
				return Get("NeedMoreGoldTitle");
			}
		}
		public static string NewFeaturesPushNotificationSubtitle
		{
			get
			{
				return Get("NewFeaturesPushNotificationSubtitle");
			}
		}
		public static string NewFeaturesPushNotificationTickerText
		{
			get
			{
				return Get("NewFeaturesPushNotificationTickerText");
			}
		}
		public static string NewGameConfirmation
		{
			get
			{
				return Get("NewGameConfirmation");
			}
		}
		public static string NewPlayerPackDescription
		{
			get
			{
				return Get("NewPlayerPackDescription");
			}
		}
		public static string NewPlayerPackTitle
		{
			get
			{
				return Get("NewPlayerPackTitle");
			}
		}
		public static string NextRank
		{
			get
			{
				return Get("NextRank");
			}
		}
		/// <summary>
		/// The key No is a prefix of each key below it that begins with No, so it heads them; the
		/// keys after it are ordered from their third character on.
		/// </summary>
		public static string No
		{
			get
			{
				return Get("No");
			}
		}
		public static string NoAllianceQuestsAvailable
		{
			get
			{
				return Get("NoAllianceQuestsAvailable");
			}
		}
		public static string NoApplications
		{
			get
			{
				return Get("NoApplications");
			}
		}
		public static string NoBlockedUsers
		{
			get
			{
				return Get("NoBlockedUsers");
			}
		}
		public static string NoBookmarkItemAvailableInformation
		{
			get
			{
				return Get("NoBookmarkItemAvailableInformation");
			}
		}
		public static string NoBookmarksNotice
		{
			get
			{
				return Get("NoBookmarksNotice");
			}
		}
		public static string NoBookmarksOfThisTypeNotice
		{
			get
			{
				return Get("NoBookmarksOfThisTypeNotice");
			}
		}
		public static string NoBuildingMessageMoreMenu
		{
			get
			{
				return Get("NoBuildingMessageMoreMenu");
			}
		}
		public static string NoBuildingTitleMoreMenu
		{
			get
			{
				return Get("NoBuildingTitleMoreMenu");
			}
		}
		public static string NoBuldingDescription
		{
			get
			{
				return Get("NoBuldingDescription");
			}
		}
		public static string NoBuldingTitle
		{
			get
			{
				return Get("NoBuldingTitle");
			}
		}
		public static string NoDailyQuestsAvailable
		{
			get
			{
				return Get("NoDailyQuestsAvailable");
			}
		}
		public static string NoDefenseRalliesActive
		{
			get
			{
				return Get("NoDefenseRalliesActive");
			}
		}
		public static string NoDefenseRalliesActiveToolTip
		{
			get
			{
				return Get("NoDefenseRalliesActiveToolTip");
			}
		}
		public static string NoEquipHeroPresetItem
		{
			get
			{
				return Get("NoEquipHeroPresetItem");
			}
		}
		public static string NoEventUserMessage
		{
			get
			{
				return Get("NoEventUserMessage");
			}
		}
		public static string NoGoldMine
		{
			get
			{
				return Get("NoGoldMine");
			}
		}
		public static string NoIncomingMarchTowardsCastle
		{
			get
			{
				return Get("NoIncomingMarchTowardsCastle");
			}
		}
		public static string NoInjuredTroops
		{
			get
			{
				return Get("NoInjuredTroops");
			}
		}
		public static string NoInternetConnectionDescription
		{
			get
			{
				return Get("NoInternetConnectionDescription");
			}
		}
		public static string NoInternetConnectionTitle
		{
			get
			{
				return Get("NoInternetConnectionTitle");
			}
		}
		public static string NoInvites
		{
			get
			{
				return Get("NoInvites");
			}
		}
		public static string NoItems
		{
			get
			{
				return Get("NoItems");
			}
		}
		public static string NoItemsToBuy
		{
			get
			{
				return Get("NoItemsToBuy");
			}
		}
		public static string NoLord
		{
			get
			{
				return Get("NoLord");
			}
		}
		public static string NoMail
		{
			get
			{
				return Get("NoMail");
			}
		}
		public static string NoMaterialsFound
		{
			get
			{
				return Get("NoMaterialsFound");
			}
		}
		public static string NoReferralsText
		{
			get
			{
				return Get("NoReferralsText");
			}
		}
		public static string NoReinforcements
		{
			get
			{
				return Get("NoReinforcements");
			}
		}
		public static string NoReinforcementsToolTip
		{
			get
			{
				return Get("NoReinforcementsToolTip");
			}
		}
		public static string NoReports
		{
			get
			{
				return Get("NoReports");
			}
		}
		public static string NoResetHeroPresetItem
		{
			get
			{
				return Get("NoResetHeroPresetItem");
			}
		}
		public static string NoResetMarchPresetItem
		{
			get
			{
				return Get("NoResetMarchPresetItem");
			}
		}
		public static string NoResourceGatheringReportText
		{
			get
			{
				return Get("NoResourceGatheringReportText");
			}
		}
		public static string NoResults
		{
			get
			{
				return Get("NoResults");
			}
		}
		public static string NoShieldInForestPopupText
		{
			get
			{
				return Get("NoShieldInForestPopupText");
			}
		}
		public static string NoShieldInForestPopupTitle
		{
			get
			{
				return Get("NoShieldInForestPopupTitle");
			}
		}
		public static string NoSkillPointToSpend
		{
			get
			{
				return Get("NoSkillPointToSpend");
			}
		}
		public static string NoTeleportItemsMessage
		{
			get
			{
				return Get("NoTeleportItemsMessage");
			}
		}
		public static string NoTeleportItemsTitle
		{
			get
			{
				return Get("NoTeleportItemsTitle");
			}
		}
		public static string NoTradeHouseMessage
		{
			get
			{
				return Get("NoTradeHouseMessage");
			}
		}
		public static string NoTradeHouseTitle
		{
			get
			{
				return Get("NoTradeHouseTitle");
			}
		}
		public static string NoTroops
		{
			get
			{
				return Get("NoTroops");
			}
		}
		public static string NoTroopsToHeal
		{
			get
			{
				return Get("NoTroopsToHeal");
			}
		}
		public static string NoUserToHelp
		{
			get
			{
				return Get("NoUserToHelp");
			}
		}
		public static string NoVipQuestsAvailable
		{
			get
			{
				return Get("NoVipQuestsAvailable");
			}
		}
		public static string NoWarRalliesActive
		{
			get
			{
				return Get("NoWarRalliesActive");
			}
		}
		public static string NoWarRalliesActiveToolTip
		{
			get
			{
				return Get("NoWarRalliesActiveToolTip");
			}
		}
		/// <summary>
		/// NorthSideAdviserName follows NoWarRalliesActiveToolTip although both begin with No,
		/// since the third characters compare 'W' (87) against 'r' (114); Norwegian then follows
		/// because 't' (116) is below 'w' (119).
		/// </summary>
		public static string NorthSideAdviserName
		{
			get
			{
				return Get("NorthSideAdviserName");
			}
		}
		public static string Norwegian
		{
			get
			{
				return Get("Norwegian");
			}
		}
		/// <summary>
		/// The Not keys begin here, after Norwegian, with 't' (116) above 'r' (114) at the third
		/// character; NotEnoughGold precedes NotEnoughGoldGoToStoreToPurchase as its prefix.
		/// </summary>
		public static string NotEnoughGold
		{
			get
			{
				return Get("NotEnoughGold");
			}
		}
		public static string NotEnoughGoldGoToStoreToPurchase
		{
			get
			{
				return Get("NotEnoughGoldGoToStoreToPurchase");
			}
		}
		public static string NotEnoughResources
		{
			get
			{
				return Get("NotEnoughResources");
			}
		}
		public static string NotEnoughSilver
		{
			get
			{
				return Get("NotEnoughSilver");
			}
		}
		public static string NotEnoughSilverDescription
		{
			get
			{
				return Get("NotEnoughSilverDescription");
			}
		}
		public static string NotEnoughStamina
		{
			get
			{
				return Get("NotEnoughStamina");
			}
		}
		/// <summary>
		/// Notice sorts after NotEnoughStamina because 'i' (105) is above 'E' (69), and before the
		/// Notification keys because at the fifth character 'c' (99) is below 'f' (102).
		/// </summary>
		public static string Notice
		{
			get
			{
				return Get("Notice");
			}
		}
		/// <summary>
		/// The digits are plain characters of the key; the getter neither computes nor substitutes
		/// a number, so a different figure means a different key string and property.
		/// </summary>
		public static string Notice100Gold
		{
			get
			{
				return Get("Notice100Gold");
			}
		}
		public static string NotificationHeroPresetEquipFail
		{
			get
			{
				return Get("NotificationHeroPresetEquipFail");
			}
		}
		public static string NotificationWonderCapturedText
		{
			get
			{
				return Get("NotificationWonderCapturedText");
			}
		}
		public static string NotificationWonderCapturedTitle
		{
			get
			{
				return Get("NotificationWonderCapturedTitle");
			}
		}
		public static string NotificationWonderContestedText
		{
			get
			{
				return Get("NotificationWonderContestedText");
			}
		}
		public static string NotificationWonderContestedTitle
		{
			get
			{
				return Get("NotificationWonderContestedTitle");
			}
		}
		public static string NotificationWonderProtectedText
		{
			get
			{
				return Get("NotificationWonderProtectedText");
			}
		}
		public static string NotificationWonderProtectedTitle
		{
			get
			{
				return Get("NotificationWonderProtectedTitle");
			}
		}
		public static string NotificationWonderTitleIssuedText
		{
			get
			{
				return Get("NotificationWonderTitleIssuedText");
			}
		}
		public static string NotificationWonderTitleIssuedTitle
		{
			get
			{
				return Get("NotificationWonderTitleIssuedTitle");
			}
		}
		public static string NumberOfTeleportsAvailable
		{
			get
			{
				return Get("NumberOfTeleportsAvailable");
			}
		}
		/// <summary>
		/// OFF and Off are distinct keys differing only in case, each with its own property, which
		/// C# allows because identifiers are case-sensitive. Occupy sits between them because at
		/// the second character 'F' (70) &lt; 'c' (99) &lt; 'f' (102).
		/// </summary>
		public static string OFF
		{
			get
			{
				return Get("OFF");
			}
		}
		public static string Occupy
		{
			get
			{
				return Get("Occupy");
			}
		}
		/// <summary>
		/// Callers choose between Off and OFF by name; folding them into one property would leave
		/// one of the two keys with no property here.
		/// </summary>
		public static string Off
		{
			get
			{
				return Get("Off");
			}
		}
		public static string Ogre
		{
			get
			{
				return Get("Ogre");
			}
		}
		public static string Ok
		{
			get
			{
				return Get("Ok");
			}
		}
		/// <summary>
		/// On is a prefix of the Onboarding keys and so heads them; Ok comes just before it since
		/// 'k' (107) is below 'n' (110).
		/// </summary>
		public static string On
		{
			get
			{
				return Get("On");
			}
		}
		/// <summary>
		/// Step numbers in these keys compare as text, not as values, so the B-step keys read 10,
		/// 13, 15, 20, 21, 6, 9: at the first differing character '2' (50) precedes '6' (54), which
		/// precedes '9' (57).
		/// </summary>
		public static string OnboardingBStep10Text1
		{
			get
			{
				return Get("OnboardingBStep10Text1");
			}
		}
		public static string OnboardingBStep13Text1
		{
			get
			{
				return Get("OnboardingBStep13Text1");
			}
		}
		public static string OnboardingBStep15Text1
		{
			get
			{
				return Get("OnboardingBStep15Text1");
			}
		}
		public static string OnboardingBStep20Text1
		{
			get
			{
				return Get("OnboardingBStep20Text1");
			}
		}
		public static string OnboardingBStep21Text1
		{
			get
			{
				return Get("OnboardingBStep21Text1");
			}
		}
		/// <summary>
		/// Under the same character comparison a step 7 key would go between 6 and 9 here, while
		/// step 11 would land between 10 and 13.
		/// </summary>
		public static string OnboardingBStep6Text1
		{
			get
			{
				return Get("OnboardingBStep6Text1");
			}
		}
		public static string OnboardingBStep9Text1
		{
			get
			{
				return Get("OnboardingBStep9Text1");
			}
		}
		/// <summary>
		/// The Research, plain Step and Train onboarding keys are ordered by their eleventh
		/// character, 'R' (82) &lt; 'S' (83) &lt; 'T' (84), with the B-step keys ahead of all three
		/// since 'B' is 66.
		/// </summary>
		public static string OnboardingResearchStep1Description
		{
			get
			{
				return Get("OnboardingResearchStep1Description");
			}
		}
		public static string OnboardingResearchStep2Description
		{
			get
			{
				return Get("OnboardingResearchStep2Description");
			}
		}
		public static string OnboardingResearchStep3Description
		{
			get
			{
				return Get("OnboardingResearchStep3Description");
			}
		}
		public static string OnboardingStep10Text1
		{
			get
			{
				return Get("OnboardingStep10Text1");
			}
		}
		public static string OnboardingStep12Text1
		{
			get
			{
				return Get("OnboardingStep12Text1");
			}
		}
		/// <summary>
		/// OnboardingStep1Text1 comes after OnboardingStep12Text1: after the shared
		/// OnboardingStep1, 'T' (84) is compared with '2' (50), and digits sort below letters.
		/// </summary>
		public static string OnboardingStep1Text1
		{
			get
			{
				return Get("OnboardingStep1Text1");
			}
		}
		/// <summary>
		/// The final Text1/Text2 character is the only difference between these two keys, so they
		/// sit together; the getter passes the number inside the key and does nothing else with it.
		/// </summary>
		public static string OnboardingStep1Text2
		{
			get
			{
				return Get("OnboardingStep1Text2");
			}
		}
		public static string OnboardingStep2Text1
		{
			get
			{
				return Get("OnboardingStep2Text1");
			}
		}
		public static string OnboardingStep6Text1
		{
			get
			{
				return Get("OnboardingStep6Text1");
			}
		}
		public static string OnboardingStep7Text1
		{
			get
			{
				return Get("OnboardingStep7Text1");
			}
		}
		public static string OnboardingTrainStep1Description
		{
			get
			{
				return Get("OnboardingTrainStep1Description");
			}
		}
		public static string OnboardingTrainStep2Description
		{
			get
			{
				return Get("OnboardingTrainStep2Description");
			}
		}
		/// <summary>
		/// The One keys follow the Onboarding keys because at the third character 'b' (98) is below
		/// 'e' (101).
		/// </summary>
		public static string OneMinuteSpeedUp
		{
			get
			{
				return Get("OneMinuteSpeedUp");
			}
		}
		public static string OneMinuteSpeedUpTooltip
		{
			get
			{
				return Get("OneMinuteSpeedUpTooltip");
			}
		}
		public static string OneRallyMarchMessage
		{
			get
			{
				return Get("OneRallyMarchMessage");
			}
		}
		public static string OneRallyMarchTitle
		{
			get
			{
				return Get("OneRallyMarchTitle");
			}
		}
		public static string OneRallyPerPlayerMessage
		{
			get
			{
				return Get("OneRallyPerPlayerMessage");
			}
		}
		public static string OneRallyPerPlayerPerAllianceMessage
		{
			get
			{
				return Get("OneRallyPerPlayerPerAllianceMessage");
			}
		}
		public static string OneRallyPerPlayerPerAllianceTitle
		{
			get
			{
				return Get("OneRallyPerPlayerPerAllianceTitle");
			}
		}
		/// <summary>
		/// OneRallyPerPlayerTitle follows both PerAlliance keys: after the shared
		/// OneRallyPerPlayer, the 'P' (80) of PerAlliance is below the 'T' (84) of Title.
		/// </summary>
		public static string OneRallyPerPlayerTitle
		{
			get
			{
				return Get("OneRallyPerPlayerTitle");
			}
		}
		/// <summary>
		/// The OneReinforce keys follow each OneRally key, with 'a' (97) against 'e' (101) at the
		/// fifth character.
		/// </summary>
		public static string OneReinforceMarchMessage
		{
			get
			{
				return Get("OneReinforceMarchMessage");
			}
		}
		public static string OneReinforceMarchTitle
		{
			get
			{
				return Get("OneReinforceMarchTitle");
			}
		}
		public static string OneTimeOnlyPromoText
		{
			get
			{
				return Get("OneTimeOnlyPromoText");
			}
		}
		public static string OpenButton
		{
			get
			{
				return Get("OpenButton");
			}
		}
		/// <summary>
		/// The key holds a hyphen, which C# identifiers cannot contain, so the property swaps it
		/// for an underscore; the literal keeps the hyphen, and Get receives OpenSans-Bold exactly
		/// as written.
		/// </summary>
		public static string OpenSans_Bold
		{
			get
			{
				// These hyphenated keys sort after OpenButton, 'B' (66) before 'S' (83), and
				// before OpenedGiftPoints, 'S' (83) before 'e' (101).
				return Get("OpenSans-Bold");
			}
		}
		public static string OpenSans_Regular
		{
			get
			{
				return Get("OpenSans-Regular");
			}
		}
		public static string OpenSans_Semibold
		{
			get
			{
				return Get("OpenSans-Semibold");
			}
		}
		public static string OpenedGiftPoints
		{
			get
			{
				return Get("OpenedGiftPoints");
			}
		}
		public static string OriginalTime
		{
			get
			{
				return Get("OriginalTime");
			}
		}
		public static string OverallHourlyIncome
		{
			get
			{
				return Get("OverallHourlyIncome");
			}
		}
		public static string OwnItems
		{
			get
			{
				return Get("OwnItems");
			}
		}
		public static string OwnItemsTab
		{
			get
			{
				return Get("OwnItemsTab");
			}
		}
		/// <summary>
		/// OwnedTroops comes after OwnItemsTab because 'I' (73) is below 'e' (101); Owner follows
		/// OwnedTroops as 'd' (100) is below 'r' (114).
		/// </summary>
		public static string OwnedTroops
		{
			get
			{
				return Get("OwnedTroops");
			}
		}
		public static string Owner
		{
			get
			{
				return Get("Owner");
			}
		}
		public static string Password
		{
			get
			{
				return Get("Password");
			}
		}
		public static string PasswordTooShort
		{
			get
			{
				return Get("PasswordTooShort");
			}
		}
		/// <summary>
		/// PasswordsDontMatch follows PasswordTooShort: after the shared Password, 'T' (84) sorts
		/// before 's' (115).
		/// </summary>
		public static string PasswordsDontMatch
		{
			get
			{
				return Get("PasswordsDontMatch");
			}
		}
		/// <summary>
		/// The 8 is part of the key text and is not read by this code; the 8Hours keys precede
		/// PeaceShieldDays1 because '8' (56) is below 'D' (68).
		/// </summary>
		public static string PeaceShield8Hours
		{
			get
			{
				return Get("PeaceShield8Hours");
			}
		}
		public static string PeaceShield8HoursDescription
		{
			get
			{
				return Get("PeaceShield8HoursDescription");
			}
		}
		/// <summary>
		/// PeaceShieldDays1 and PeaceShieldDays3 are separate keys and no duration argument reaches
		/// Get, so another duration needs its own key and property.
		/// </summary>
		public static string PeaceShieldDays1
		{
			get
			{
				return Get("PeaceShieldDays1");
			}
		}
		public static string PeaceShieldDays1Description
		{
			get
			{
				return Get("PeaceShieldDays1Description");
			}
		}
		public static string PeaceShieldDays3
		{
			get
			{
				return Get("PeaceShieldDays3");
			}
		}
		public static string PeaceShieldDays3Description
		{
			get
			{
				return Get("PeaceShieldDays3Description");
			}
		}
		public static string PeaceShieldExpiredPushNotificationSubtitle
		{
			get
			{
				return Get("PeaceShieldExpiredPushNotificationSubtitle");
			}
		}
		public static string PeaceShieldExpiredPushNotificationTickerText
		{
			get
			{
				return Get("PeaceShieldExpiredPushNotificationTickerText");
			}
		}
		public static string PeaceShieldInfo
		{
			get
			{
				return Get("PeaceShieldInfo");
			}
		}
		public static string PeaceShieldInfoDescription
		{
			get
			{
				return Get("PeaceShieldInfoDescription");
			}
		}
		public static string PlaceRewards
		{
			get
			{
				return Get("PlaceRewards");
			}
		}
		public static string PlatinumPack
		{
			get
			{
				return Get("PlatinumPack");
			}
		}
		/// <summary>
		/// The key Player Profile has a space, hence the underscore in the name. Ordering follows
		/// the key: the space (32) sorts before the 'D' (68) of PlayerDetails, whereas the name's
		/// underscore (95) would have placed this entry after it.
		/// </summary>
		public static string Player_Profile
		{
			get
			{
				return Get("Player Profile");
			}
		}
		public static string PlayerDetails
		{
			get
			{
				return Get("PlayerDetails");
			}
		}
		public static string PlayerEventButton
		{
			get
			{
				return Get("PlayerEventButton");
			}
		}
		public static string PlayerParticipationTitle
		{
			get
			{
				return Get("PlayerParticipationTitle");
			}
		}
		public static string PleaseFillBodyAndSubjectDescription
		{
			get
			{
				return Get("PleaseFillBodyAndSubjectDescription");
			}
		}
		public static string PleaseFillBodyAndSubjectTitle
		{
			get
			{
				return Get("PleaseFillBodyAndSubjectTitle");
			}
		}
		public static string PleaseFillFieldsAcordingly
		{
			get
			{
				return Get("PleaseFillFieldsAcordingly");
			}
		}
		public static string PleaseSelectNewRankFirst
		{
			get
			{
				return Get("PleaseSelectNewRankFirst");
			}
		}
		public static string PleaseTryAgainLater
		{
			get
			{
				return Get("PleaseTryAgainLater");
			}
		}
		public static string Points
		{
			get
			{
				return Get("Points");
			}
		}
		public static string Polish
		{
			get
			{
				return Get("Polish");
			}
		}
		public static string Portuguese
		{
			get
			{
				return Get("Portuguese");
			}
		}
		public static string Power
		{
			get
			{
				return Get("Power");
			}
		}
		public static string PresetsButton
		{
			get
			{
				return Get("PresetsButton");
			}
		}
		/// <summary>
		/// Privacy_Policy and PrivacyPolicy pass different literals, one with a space and one
		/// without, so they read separate entries. The spaced key sorts first, 32 against 80 for
		/// 'P'.
		/// </summary>
		public static string Privacy_Policy
		{
			get
			{
				return Get("Privacy Policy");
			}
		}
		/// <summary>
		/// Replacing either privacy property with the other changes which entry callers receive,
		/// since Get is handed a different string.
		/// </summary>
		public static string PrivacyPolicy
		{
			get
			{
				return Get("PrivacyPolicy");
			}
		}
		public static string PrivateMessaging
		{
			get
			{
				return Get("PrivateMessaging");
			}
		}
		public static string PrizeLevel1
		{
			get
			{
				return Get("PrizeLevel1");
			}
		}
		public static string PrizeLevel2
		{
			get
			{
				return Get("PrizeLevel2");
			}
		}
		public static string PrizeLevel3
		{
			get
			{
				return Get("PrizeLevel3");
			}
		}
		public static string PrizeReceivedReport
		{
			get
			{
				return Get("PrizeReceivedReport");
			}
		}
		/// <summary>
		/// PrizeTop100ReceivedReport precedes PrizeTop10ReceivedReport: the keys agree through
		/// PrizeTop10, then '0' (48) meets 'R' (82).
		/// </summary>
		public static string PrizeTop100ReceivedReport
		{
			get
			{
				return Get("PrizeTop100ReceivedReport");
			}
		}
		public static string PrizeTop10ReceivedReport
		{
			get
			{
				return Get("PrizeTop10ReceivedReport");
			}
		}
		/// <summary>
		/// Prizes follows the PrizeTop keys because at the sixth character 'T' (84) is below 's'
		/// (115).
		/// </summary>
		public static string Prizes
		{
			get
			{
				return Get("Prizes");
			}
		}
		public static string PrizesTooltip
		{
			get
			{
				return Get("PrizesTooltip");
			}
		}
		public static string ProductionCategoryRecommenedQuest
		{
			get
			{
				return Get("ProductionCategoryRecommenedQuest");
			}
		}
		public static string Profile
		{
			get
			{
				return Get("Profile");
			}
		}
		public static string ProfileMenu
		{
			get
			{
				return Get("ProfileMenu");
			}
		}
		public static string PromoExpiresIn
		{
			get
			{
				return Get("PromoExpiresIn");
			}
		}
		public static string PromoteMembers
		{
			get
			{
				return Get("PromoteMembers");
			}
		}
		public static string PromoteOrDemote
		{
			get
			{
				return Get("PromoteOrDemote");
			}
		}
		public static string Purchase
		{
			get
			{
				return Get("Purchase");
			}
		}
		public static string PurchaseCompletedMessage
		{
			get
			{
				return Get("PurchaseCompletedMessage");
			}
		}
		public static string PurchaseCompletedSubTitle
		{
			get
			{
				return Get("PurchaseCompletedSubTitle");
			}
		}
		public static string PurchaseCompletedTitle
		{
			get
			{
				return Get("PurchaseCompletedTitle");
			}
		}
		public static string PurchaseNotCompletedAppStoreFault
		{
			get
			{
				return Get("PurchaseNotCompletedAppStoreFault");
			}
		}
		/// <summary>
		/// The PurchaseNotCompleted keys follow the PurchaseCompleted keys since directly after
		/// Purchase 'C' (67) is below 'N' (78).
		/// </summary>
		public static string PurchaseNotCompletedMessage
		{
			get
			{
				return Get("PurchaseNotCompletedMessage");
			}
		}
		public static string PurchaseNotCompletedMessageRestartApp
		{
			get
			{
				return Get("PurchaseNotCompletedMessageRestartApp");
			}
		}
		public static string PurchaseNotCompletedSubTitle
		{
			get
			{
				return Get("PurchaseNotCompletedSubTitle");
			}
		}
		public static string PurchaseNotCompletedTitle
		{
			get
			{
				return Get("PurchaseNotCompletedTitle");
			}
		}
		public static string PushCategoryTitle1
		{
			get
			{
				return Get("PushCategoryTitle1");
			}
		}
		public static string PushCategoryTitle2
		{
			get
			{
				return Get("PushCategoryTitle2");
			}
		}
		public static string PushCategoryTitle3
		{
			get
			{
				return Get("PushCategoryTitle3");
			}
		}
		public static string PushNotificationA
		{
			get
			{
				return Get("PushNotificationA");
			}
		}
		public static string PushNotificationB
		{
			get
			{
				return Get("PushNotificationB");
			}
		}
		public static string PushNotificationC1
		{
			get
			{
				return Get("PushNotificationC1");
			}
		}
		public static string PushNotificationC2
		{
			get
			{
				return Get("PushNotificationC2");
			}
		}
		public static string PushNotificationC3
		{
			get
			{
				return Get("PushNotificationC3");
			}
		}
		public static string PushNotificationC4
		{
			get
			{
				return Get("PushNotificationC4");
			}
		}
		public static string PushNotificationC5
		{
			get
			{
				return Get("PushNotificationC5");
			}
		}
		public static string PushNotificationC6
		{
			get
			{
				return Get("PushNotificationC6");
			}
		}
		public static string PushNotificationC7
		{
			get
			{
				return Get("PushNotificationC7");
			}
		}
		public static string PushNotificationSecretGift
		{
			get
			{
				return Get("PushNotificationSecretGift");
			}
		}
		/// <summary>
		/// PushNotifications comes after PushNotificationSecretGift because, after the shared
		/// PushNotification, 'S' (83) is below 's' (115); the two keys differ in more than a plural
		/// ending and read separate entries.
		/// </summary>
		public static string PushNotifications
		{
			get
			{
				return Get("PushNotifications");
			}
		}
		public static string PushSettingsTitle
		{
			get
			{
				return Get("PushSettingsTitle");
			}
		}
		/// <summary>
		/// PushTitle numbers compare as text, giving 1, 10, 14, 15, 17, 18, 19, 2, 20; a key
		/// PushTitle3 would sort after PushTitle20, the last entry here.
		/// </summary>
		public static string PushTitle1
		{
			get
			{
				return Get("PushTitle1");
			}
		}
		public static string PushTitle10
		{
			get
			{
				return Get("PushTitle10");
			}
		}
		public static string PushTitle14
		{
			get
			{
				return Get("PushTitle14");
			}
		}
		public static string PushTitle15
		{
			get
			{
				return Get("PushTitle15");
			}
		}
		public static string PushTitle17
		{
			get
			{
				return Get("PushTitle17");
			}
		}
		public static string PushTitle18
		{
			get
			{
				return Get("PushTitle18");
			}
		}
		public static string PushTitle19
		{
			get
			{
				return Get("PushTitle19");
			}
		}
		/// <summary>
		/// PushTitle2 follows PushTitle19 because at the first differing digit '2' (50) exceeds '1'
		/// (49), and it precedes PushTitle20 as that key's prefix.
		/// </summary>
		public static string PushTitle2
		{
			get
			{
				return Get("PushTitle2");
			}
		}
		/// <summary>
		/// Last entry, matching the end of the span named in the path. Where an entry is placed has
		/// no effect on what it returns, which depends only on the literal handed to Get.
		/// </summary>
		public static string PushTitle20
		{
			get
			{
				return Get("PushTitle20");
			}
		}
    }
}
