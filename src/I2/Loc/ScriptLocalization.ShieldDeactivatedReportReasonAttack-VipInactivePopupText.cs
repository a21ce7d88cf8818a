/*
 * Exposes each piece of translated UI text as a read-only static string property of
 * ScriptLocalization, so game code reads ScriptLocalization.Troops instead of passing a key string
 * by hand. Every property is an expression body that passes one fixed key to Get and returns
 * whatever Get gives back. Nothing is stored, so each read is a fresh lookup, no call order is
 * needed, and the properties share no state apart from Get itself. The accessors are listed in
 * ordinal order of their key strings, which has no effect at run time.
 */
namespace I2.Loc {
  public static partial class ScriptLocalization {
    /// <summary>
    /// An expression-bodied property keeps no value, so every read of it calls Get again. A caller
    /// that saves the returned string keeps the wording from that read and has to read the property
    /// again to see a later result from Get.
    /// </summary>
    public static string ShieldDeactivatedReportReasonAttack => Get("ShieldDeactivatedReportReasonAttack");

    /// <summary>
    /// ShieldDeactivatedReportReasonJoinRally and ShieldDeactivatedReportReasonRally are separate
    /// keys, even though one ends like the other. Each property passes its full string, so Get
    /// never receives a prefix or suffix to combine.
    /// </summary>
    public static string ShieldDeactivatedReportReasonJoinRally => Get("ShieldDeactivatedReportReasonJoinRally");

    public static string ShieldDeactivatedReportReasonKing => Get("ShieldDeactivatedReportReasonKing");

    public static string ShieldDeactivatedReportReasonRally => Get("ShieldDeactivatedReportReasonRally");

    public static string ShieldDeactivatedReportReasonReinforcements => Get("ShieldDeactivatedReportReasonReinforcements");

    public static string ShieldDeactivatedReportReasonReplaced => Get("ShieldDeactivatedReportReasonReplaced");

    public static string ShieldDeactivatedReportReasonScout => Get("ShieldDeactivatedReportReasonScout");

    public static string ShieldDeactivatedReportReasonTimer => Get("ShieldDeactivatedReportReasonTimer");

    public static string ShieldDeactivatedReportReasonWarZone => Get("ShieldDeactivatedReportReasonWarZone");

    /// <summary>
    /// The title shares the ShieldDeactivatedReport prefix with the reason keys but is its own
    /// lookup. A report needs one read of this title and one read of the matching reason property.
    /// Neither read depends on the other, so they can happen in either order.
    /// </summary>
    public static string ShieldDeactivatedReportTitle => Get("ShieldDeactivatedReportTitle");

    public static string ShowMoreButton => Get("ShowMoreButton");

    /// <summary>
    /// Tier numbers exist only inside the key text. No property takes a tier argument, so code that
    /// turns a numeric tier into text has to map 1 to SiegeTroopsTier1, 2 to SiegeTroopsTier2 and
    /// so on itself. A tier of 0 or 5 has no accessor here.
    /// </summary>
    public static string SiegeTroops => Get("SiegeTroops");

    public static string SiegeTroopsTier1 => Get("SiegeTroopsTier1");

    public static string SiegeTroopsTier2 => Get("SiegeTroopsTier2");

    public static string SiegeTroopsTier3 => Get("SiegeTroopsTier3");

    public static string SiegeTroopsTier4 => Get("SiegeTroopsTier4");

    public static string SignInAccount => Get("SignInAccount");

    public static string SilverCapacity => Get("SilverCapacity");

    public static string SilverPack => Get("SilverPack");

    public static string SilverProduction => Get("SilverProduction");

    public static string SilverResource => Get("SilverResource");

    public static string SilverResourceTile => Get("SilverResourceTile");

    public static string SkillPoints => Get("SkillPoints");

    public static string SkillPointsAvailable => Get("SkillPointsAvailable");

    public static string Skip => Get("Skip");

    public static string SkipOnboardingText => Get("SkipOnboardingText");

    public static string SkipQuestButton => Get("SkipQuestButton");

    public static string Slot => Get("Slot");

    /// <summary>
    /// Language names such as Slovak, Slovenian and Spanish go through Get like every other entry.
    /// The name shown is therefore Get's result for that key, not a literal fixed in code.
    /// </summary>
    public static string Slovak => Get("Slovak");

    public static string Slovenian => Get("Slovenian");

    public static string SnowEffect => Get("SnowEffect");

    public static string SoundFX => Get("SoundFX");

    public static string SoundSettings => Get("SoundSettings");

    public static string SouthSideAdviserName => Get("SouthSideAdviserName");

    public static string Spanish => Get("Spanish");

    public static string Special => Get("Special");

    public static string SpecialCategoryRecommendedQuest => Get("SpecialCategoryRecommendedQuest");

    /// <summary>
    /// SpecialPack1 and SpecialPack2 each have a single key. SpecialPack3 is split into
    /// Description, Gift and Title, so showing pack 3 takes three separate property reads.
    /// </summary>
    public static string SpecialPack1 => Get("SpecialPack1");

    public static string SpecialPack2 => Get("SpecialPack2");

    public static string SpecialPack3Description => Get("SpecialPack3Description");

    public static string SpecialPack3Gift => Get("SpecialPack3Gift");

    public static string SpecialPack3Title => Get("SpecialPack3Title");

    /// <summary>
    /// The key "Speed Up" contains a space, which a C# identifier cannot hold. The property name
    /// puts an underscore in its place, while the string passed to Get keeps the space. It is a
    /// different key from SpeedUp on the next accessor, so the text of one can change without
    /// affecting the other.
    /// </summary>
    public static string Speed_Up => Get("Speed Up");

    public static string SpeedUp => Get("SpeedUp");

    public static string SpeedUpDescriptionMin => Get("SpeedUpDescriptionMin");

    public static string SpeedUpMarch => Get("SpeedUpMarch");

    public static string SpeedUpMarchDescriptionMin => Get("SpeedUpMarchDescriptionMin");

    public static string SpeedUpMarchTitleMin => Get("SpeedUpMarchTitleMin");

    /// <summary>
    /// Each numbered SpeedUpPack has a Title key and a Description key, and they are read
    /// separately. The only link between the two is their shared prefix, so Get sees them as
    /// unrelated entries.
    /// </summary>
    public static string SpeedUpPack1Description => Get("SpeedUpPack1Description");

    public static string SpeedUpPack1Title => Get("SpeedUpPack1Title");

    public static string SpeedUpPack2Description => Get("SpeedUpPack2Description");

    public static string SpeedUpPack2Title => Get("SpeedUpPack2Title");

    public static string SpeedUpPack3Description => Get("SpeedUpPack3Description");

    public static string SpeedUpPack3Title => Get("SpeedUpPack3Title");

    public static string SpeedUpTitleMin => Get("SpeedUpTitleMin");

    public static string SpeedUps => Get("SpeedUps");

    public static string SpendPoint => Get("SpendPoint");

    public static string Stamina => Get("Stamina");

    public static string StaminaCost => Get("StaminaCost");

    public static string StaminaItemMissing => Get("StaminaItemMissing");

    /// <summary>
    /// Same pattern as Speed_Up: the property reads the key "Start March" with its space.
    /// StartMarchAttack and StartMarchGather are independent keys, not variants built from this
    /// one.
    /// </summary>
    public static string Start_March => Get("Start March");

    public static string StartAttackMonster => Get("StartAttackMonster");

    public static string StartMarchAttack => Get("StartMarchAttack");

    public static string StartMarchGather => Get("StartMarchGather");

    public static string StartNewAccount => Get("StartNewAccount");

    public static string StartRally => Get("StartRally");

    public static string StartRallyTimerTooltip => Get("StartRallyTimerTooltip");

    public static string StarterPack => Get("StarterPack");

    public static string StartsIn => Get("StartsIn");

    public static string Stats => Get("Stats");

    public static string Status => Get("Status");

    public static string StoneCapacity => Get("StoneCapacity");

    public static string StoneProduction => Get("StoneProduction");

    public static string StoneResource => Get("StoneResource");

    public static string Stonehenge => Get("Stonehenge");

    public static string Store => Get("Store");

    /// <summary>
    /// A building's texts come as four keys: Name, ShortDescription, LongDescription and Tip. The
    /// University uses the same set further down. Each is its own lookup, so a screen that shows
    /// all four makes four calls to Get.
    /// </summary>
    public static string StorehouseBuildingLongDescription => Get("StorehouseBuildingLongDescription");

    public static string StorehouseBuildingName => Get("StorehouseBuildingName");

    public static string StorehouseBuildingShortDescription => Get("StorehouseBuildingShortDescription");

    public static string StorehouseBuildingTip => Get("StorehouseBuildingTip");

    public static string StorehouseResourcesProtected => Get("StorehouseResourcesProtected");

    public static string SubjectName => Get("SubjectName");

    public static string Submit => Get("Submit");

    public static string SubscriptionModalInfo => Get("SubscriptionModalInfo");

    public static string SubscriptionModalTitle => Get("SubscriptionModalTitle");

    public static string SubscriptionPackCollectPopupInfo => Get("SubscriptionPackCollectPopupInfo");

    public static string SubscriptionPackCollectedNotification => Get("SubscriptionPackCollectedNotification");

    public static string SubscriptionPackCounter => Get("SubscriptionPackCounter");

    public static string SubscriptionPackInfo => Get("SubscriptionPackInfo");

    public static string SubscriptionPackTitle1 => Get("SubscriptionPackTitle1");

    public static string SubscriptionPackTitle2 => Get("SubscriptionPackTitle2");

    /// <summary>
    /// Get receives the quoted string exactly as written, and the property name plays no part in
    /// the lookup. Renaming a property changes only how code refers to it. Editing the quoted text
    /// points the property at a different entry. This holds for every accessor here.
    /// </summary>
    public static string SuccesfulConnectedFacebook => Get("SuccesfulConnectedFacebook");

    public static string SuccesfulConnectedGooglePlay => Get("SuccesfulConnectedGooglePlay");

    public static string Supplies => Get("Supplies");

    public static string SuppliesActiveTime => Get("SuppliesActiveTime");

    public static string SuppliesChestDescription => Get("SuppliesChestDescription");

    public static string SuppliesDetails => Get("SuppliesDetails");

    public static string SuppliesItemReceived => Get("SuppliesItemReceived");

    public static string SuppliesItemReceivedInfo => Get("SuppliesItemReceivedInfo");

    public static string SuppliesMenuTip => Get("SuppliesMenuTip");

    public static string SuppliesNoEquipmentText => Get("SuppliesNoEquipmentText");

    public static string SuppliesOriginalDuration => Get("SuppliesOriginalDuration");

    public static string SuppliesQuickEquip => Get("SuppliesQuickEquip");

    public static string SuppliesRealDuration => Get("SuppliesRealDuration");

    public static string SuppliesReportDescription => Get("SuppliesReportDescription");

    public static string SuppliesReportTitle => Get("SuppliesReportTitle");

    public static string SuppliesRequired => Get("SuppliesRequired");

    public static string SuppliesUpgradeProcessBar => Get("SuppliesUpgradeProcessBar");

    /// <summary>
    /// The in-game notification uses a Title with a Description, while the push notification uses a
    /// Title with a TickerText. These are four distinct keys, so the wording of each can differ.
    /// </summary>
    public static string SuppliesUpgradedNotificationDescription => Get("SuppliesUpgradedNotificationDescription");

    public static string SuppliesUpgradedNotificationTitle => Get("SuppliesUpgradedNotificationTitle");

    public static string SuppliesUpgradedPushNotificationTickerText => Get("SuppliesUpgradedPushNotificationTickerText");

    public static string SuppliesUpgradedPushNotificationTitle => Get("SuppliesUpgradedPushNotificationTitle");

    public static string SupplyExpiredMessage => Get("SupplyExpiredMessage");

    public static string SupplyExpiredMessageSubtitle => Get("SupplyExpiredMessageSubtitle");

    public static string SupplyExpiredMessageTitle => Get("SupplyExpiredMessageTitle");

    /// <summary>
    /// The SupplyItem keys follow ordinal string order. SupplyItem1 is therefore followed by
    /// SupplyItem10 through SupplyItem14, and only then by SupplyItem2. That order only reflects
    /// how the keys sort and has no effect on lookup.
    /// </summary>
    public static string SupplyItem1 => Get("SupplyItem1");

    public static string SupplyItem10 => Get("SupplyItem10");

    public static string SupplyItem11 => Get("SupplyItem11");

    public static string SupplyItem12 => Get("SupplyItem12");

    public static string SupplyItem13 => Get("SupplyItem13");

    public static string SupplyItem14 => Get("SupplyItem14");

    public static string SupplyItem2 => Get("SupplyItem2");

    public static string SupplyItem3 => Get("SupplyItem3");

    public static string SupplyItem4 => Get("SupplyItem4");

    public static string SupplyItem5 => Get("SupplyItem5");

    public static string SupplyItem6 => Get("SupplyItem6");

    public static string SupplyItem7 => Get("SupplyItem7");

    public static string SupplyItem8 => Get("SupplyItem8");

    public static string SupplyItem9 => Get("SupplyItem9");

    public static string Survived => Get("Survived");

    public static string Swedish => Get("Swedish");

    public static string TakeLordIntoBattle => Get("TakeLordIntoBattle");

    public static string Target => Get("Target");

    public static string TaxRate => Get("TaxRate");

    public static string TaxReduction => Get("TaxReduction");

    public static string Teleport => Get("Teleport");

    public static string TeleportInfo => Get("TeleportInfo");

    public static string TeleportInfoDescription => Get("TeleportInfoDescription");

    public static string TeleportToNonExistentKingdomErrorMessage => Get("TeleportToNonExistentKingdomErrorMessage");

    public static string TeleportWithShieldPopupText => Get("TeleportWithShieldPopupText");

    public static string TeleportWithShieldPopupTitle => Get("TeleportWithShieldPopupTitle");

    public static string TeleportedAfterBattlePopupText => Get("TeleportedAfterBattlePopupText");

    public static string TeleportedAfterBattlePopupTitle => Get("TeleportedAfterBattlePopupTitle");

    /// <summary>
    /// "Terms of Service" with spaces and TermsOfService without them are two separate keys. The
    /// property for the spaced key swaps each space for an underscore, and callers choose which of
    /// the two to read.
    /// </summary>
    public static string Terms_of_Service => Get("Terms of Service");

    public static string TermsOfService => Get("TermsOfService");

    public static string Text => Get("Text");

    /// <summary>
    /// TextNotAlphaNumeric, TextTooLong and TextTooShort only return wording for a caller to show.
    /// This class checks no length or character rule.
    /// </summary>
    public static string TextNotAlphaNumeric => Get("TextNotAlphaNumeric");

    public static string TextSound => Get("TextSound");

    public static string TextTooLong => Get("TextTooLong");

    public static string TextTooShort => Get("TextTooShort");

    public static string Thai => Get("Thai");

    /// <summary>
    /// Each of these The-prefixed titles is one independent key. Their order here is only the
    /// sorted key order and carries no ranking.
    /// </summary>
    public static string TheArchitect => Get("TheArchitect");

    public static string TheBeggar => Get("TheBeggar");

    public static string TheBuffoon => Get("TheBuffoon");

    public static string TheConvict => Get("TheConvict");

    public static string TheDonkeyHerder => Get("TheDonkeyHerder");

    public static string TheFool => Get("TheFool");

    public static string TheGladiator => Get("TheGladiator");

    public static string TheHand => Get("TheHand");

    public static string TheKing => Get("TheKing");

    public static string TheMadman => Get("TheMadman");

    public static string TheMarksman => Get("TheMarksman");

    public static string ThePalladin => Get("ThePalladin");

    public static string ThePhilosopher => Get("ThePhilosopher");

    public static string TheQueen => Get("TheQueen");

    public static string TheSquire => Get("TheSquire");

    public static string TheStableBoy => Get("TheStableBoy");

    public static string TheWhippingBoy => Get("TheWhippingBoy");

    public static string ThisRank => Get("ThisRank");

    /// <summary>
    /// Push notification texts come in pairs: a Subtitle and a TickerText for the same event, as
    /// with tile collision, incoming attack and incoming scout. Each half is a separate read.
    /// </summary>
    public static string TileCollisionPushNotificationSubtitle => Get("TileCollisionPushNotificationSubtitle");

    public static string TileCollisionPushNotificationTickerText => Get("TileCollisionPushNotificationTickerText");

    public static string TileHaveBeenScoutedReportMessage => Get("TileHaveBeenScoutedReportMessage");

    public static string TileHaveBeenScoutedReportTitle => Get("TileHaveBeenScoutedReportTitle");

    public static string TileIncomingAttackPushNotificationSubtitle => Get("TileIncomingAttackPushNotificationSubtitle");

    public static string TileIncomingAttackPushNotificationTickerText => Get("TileIncomingAttackPushNotificationTickerText");

    public static string TileIncomingScoutPushNotificationSubtitle => Get("TileIncomingScoutPushNotificationSubtitle");

    public static string TileIncomingScoutPushNotificationTickerText => Get("TileIncomingScoutPushNotificationTickerText");

    public static string TimeLeft => Get("TimeLeft");

    public static string TimeScouting => Get("TimeScouting");

    public static string TimeSecretGift => Get("TimeSecretGift");

    public static string TimeUntilMarch => Get("TimeUntilMarch");

    public static string TimeUntillArival => Get("TimeUntillArival");

    public static string TipItemsResourcesTab => Get("TipItemsResourcesTab");

    public static string TitleTableTop3AllianceMembers => Get("TitleTableTop3AllianceMembers");

    public static string Top10AlliancePrizesInfo => Get("Top10AlliancePrizesInfo");

    public static string Top10AlliancePrizesTitle => Get("Top10AlliancePrizesTitle");

    public static string TotalHourlyUpkeep => Get("TotalHourlyUpkeep");

    public static string TotalLoadAvailable => Get("TotalLoadAvailable");

    public static string TotalMarches => Get("TotalMarches");

    public static string TotalTax => Get("TotalTax");

    public static string Trade => Get("Trade");

    public static string TradeHouseMoreInfoTooltip => Get("TradeHouseMoreInfoTooltip");

    public static string TradeHouseRightColumnHeader => Get("TradeHouseRightColumnHeader");

    public static string TradeTax => Get("TradeTax");

    public static string TradeTaxReduction => Get("TradeTaxReduction");

    public static string TradeTo => Get("TradeTo");

    public static string Train => Get("Train");

    /// <summary>
    /// Numbers inside keys, as in TrainBuildResearchPack95Title, are plain characters of the key.
    /// This class does no arithmetic on them, and no property takes such a number as a parameter.
    /// </summary>
    public static string TrainBuildResearchPack95Description => Get("TrainBuildResearchPack95Description");

    public static string TrainBuildResearchPack95Title => Get("TrainBuildResearchPack95Title");

    public static string TrainCapacity => Get("TrainCapacity");

    public static string TrainCategoryRecommenedQuest => Get("TrainCategoryRecommenedQuest");

    public static string TrainCompleted => Get("TrainCompleted");

    public static string TrainCompletedPushNotificationSubtitle => Get("TrainCompletedPushNotificationSubtitle");

    public static string TrainCompletedPushNotificationTickerText => Get("TrainCompletedPushNotificationTickerText");

    public static string TrainInProgressSpeedUpCurrentTrain => Get("TrainInProgressSpeedUpCurrentTrain");

    public static string TrainQuests => Get("TrainQuests");

    public static string TrainingInProgress => Get("TrainingInProgress");

    public static string TrainingInProgressDescription => Get("TrainingInProgressDescription");

    public static string TrainingMenu => Get("TrainingMenu");

    public static string TrainingProgressBar => Get("TrainingProgressBar");

    public static string TrainingQueueIdle => Get("TrainingQueueIdle");

    /// <summary>
    /// "Transfer leadership" becomes Transfer_leadership by the same space-to-underscore rule. It
    /// is a different key from TransferLeadership, which is followed by its own Description and
    /// Title keys.
    /// </summary>
    public static string Transfer_leadership => Get("Transfer leadership");

    public static string TransferLeadership => Get("TransferLeadership");

    public static string TransferLeadershipDescription => Get("TransferLeadershipDescription");

    public static string TransferLeadershipTitle => Get("TransferLeadershipTitle");

    public static string TroopHeroBonuses => Get("TroopHeroBonuses");

    public static string TroopResearchBonuses => Get("TroopResearchBonuses");

    public static string TroopStatsAttack => Get("TroopStatsAttack");

    public static string TroopStatsDefense => Get("TroopStatsDefense");

    public static string TroopStatsHealth => Get("TroopStatsHealth");

    public static string TroopStatsSpeed => Get("TroopStatsSpeed");

    public static string TroopTier => Get("TroopTier");

    public static string Troops => Get("Troops");

    public static string TroopsAreHealing => Get("TroopsAreHealing");

    public static string TroopsInjured => Get("TroopsInjured");

    public static string TroopsInjuredYourArmy => Get("TroopsInjuredYourArmy");

    public static string TroopsKilled => Get("TroopsKilled");

    public static string TroopsKilledYourArmy => Get("TroopsKilledYourArmy");

    public static string TroopsLost => Get("TroopsLost");

    public static string TroopsNeedResearch => Get("TroopsNeedResearch");

    public static string TroopsRallied => Get("TroopsRallied");

    public static string TroopsReinforced => Get("TroopsReinforced");

    public static string TroopsStrongPoints => Get("TroopsStrongPoints");

    public static string TroopsType => Get("TroopsType");

    public static string TroopsWeakPoints => Get("TroopsWeakPoints");

    /// <summary>
    /// Troopslost and TroopsLost differ only in the case of one letter. C# identifiers are
    /// case-sensitive, so both properties compile, and each passes its own string to Get.
    /// </summary>
    public static string Troopslost => Get("Troopslost");

    public static string TryAgain => Get("TryAgain");

    public static string Turkish => Get("Turkish");

    public static string TypeHere => Get("TypeHere");

    public static string Ukrainian => Get("Ukrainian");

    /// <summary>
    /// UnBlockedUserNotificationTitle sorts ahead of Unblock because ordinal comparison puts
    /// uppercase 'B' (66) before lowercase 'b' (98). The same rule places every key with a capital
    /// after "Un" before the lowercase ones.
    /// </summary>
    public static string UnBlockedUserNotificationTitle => Get("UnBlockedUserNotificationTitle");

    public static string UnNlockedUserNotificationMessage => Get("UnNlockedUserNotificationMessage");

    public static string Unblock => Get("Unblock");

    public static string UnblockUser => Get("UnblockUser");

    public static string UnblockUserPopUpMessage => Get("UnblockUserPopUpMessage");

    public static string UnblockUserPopUpTitle => Get("UnblockUserPopUpTitle");

    public static string UncommonDailyQuest => Get("UncommonDailyQuest");

    public static string UniversityBuildingLongDescription => Get("UniversityBuildingLongDescription");

    public static string UniversityBuildingName => Get("UniversityBuildingName");

    public static string UniversityBuildingShortDescription => Get("UniversityBuildingShortDescription");

    public static string UniversityBuildingTip => Get("UniversityBuildingTip");

    public static string Unknown => Get("Unknown");

    public static string UnlockMoreAvatarsInfo => Get("UnlockMoreAvatarsInfo");

    public static string Unoccupied => Get("Unoccupied");

    /// <summary>
    /// UpdateAvailableDescription and UpdateAvailableDescriptioniOS are separate keys. Nothing here
    /// selects between them by platform, so the caller decides which one to read.
    /// </summary>
    public static string UpdateAvailableDescription => Get("UpdateAvailableDescription");

    public static string UpdateAvailableDescriptioniOS => Get("UpdateAvailableDescriptioniOS");

    public static string UpdateAvailableOk => Get("UpdateAvailableOk");

    public static string UpdateAvailableTitle => Get("UpdateAvailableTitle");

    public static string Upgrade => Get("Upgrade");

    /// <summary>
    /// The level and pack numbers in these keys are fixed text. Each level has a Title and a
    /// Description reached only through its own pair of properties.
    /// </summary>
    public static string UpgradeBaseLvl10Pack10Description => Get("UpgradeBaseLvl10Pack10Description");

    public static string UpgradeBaseLvl10Pack10Title => Get("UpgradeBaseLvl10Pack10Title");

    public static string UpgradeBaseLvl15Pack45Description => Get("UpgradeBaseLvl15Pack45Description");

    public static string UpgradeBaseLvl15Pack45Title => Get("UpgradeBaseLvl15Pack45Title");

    public static string UpgradeBaseLvl20Pack95Description => Get("UpgradeBaseLvl20Pack95Description");

    public static string UpgradeBaseLvl20Pack95Title => Get("UpgradeBaseLvl20Pack95Title");

    public static string UpgradeBaseLvl21Pack95Description => Get("UpgradeBaseLvl21Pack95Description");

    public static string UpgradeBaseLvl21Pack95Title => Get("UpgradeBaseLvl21Pack95Title");

    public static string UpgradePushNotificationSubtitle => Get("UpgradePushNotificationSubtitle");

    public static string UpgradePushNotificationTickerText => Get("UpgradePushNotificationTickerText");

    public static string UpgradeScroll => Get("UpgradeScroll");

    public static string UpgradeScrollInformation => Get("UpgradeScrollInformation");

    public static string UpgradeScrollsRequired => Get("UpgradeScrollsRequired");

    public static string UpgradeScrollsToolTip => Get("UpgradeScrollsToolTip");

    public static string Upgrading => Get("Upgrading");

    public static string Upkeep => Get("Upkeep");

    public static string Use => Get("Use");

    public static string UseFREESpeedUpWindow => Get("UseFREESpeedUpWindow");

    public static string UseItem => Get("UseItem");

    public static string UserChangeNameDescription => Get("UserChangeNameDescription");

    public static string UserHelpedYouOnTimer => Get("UserHelpedYouOnTimer");

    public static string UserName => Get("UserName");

    public static string UserProfile => Get("UserProfile");

    /// <summary>
    /// VIPActiveButton sorts before ValidateEmailPopUpText because 'I' (73) is less than 'a' (97).
    /// VipActivateButton, farther down, sorts after ViewUserOnMap because 'p' (112) is greater than
    /// 'e' (101). The two button keys differ in case and wording and are separate entries.
    /// </summary>
    public static string VIPActiveButton => Get("VIPActiveButton");

    public static string ValidateEmailPopUpText => Get("ValidateEmailPopUpText");

    public static string ValidateEmailPopUpTitle => Get("ValidateEmailPopUpTitle");

    public static string VaultMoreInfoRightColumnHeader => Get("VaultMoreInfoRightColumnHeader");

    public static string VaultMoreInformationTooltip => Get("VaultMoreInformationTooltip");

    public static string VaultTableRightColumnContent => Get("VaultTableRightColumnContent");

    public static string VerifyButton => Get("VerifyButton");

    public static string Victory => Get("Victory");

    public static string Vietnamese => Get("Vietnamese");

    public static string View => Get("View");

    /// <summary>
    /// All three spaces in "View location on map" become underscores in the property name. The key
    /// passed to Get keeps them.
    /// </summary>
    public static string View_location_on_map => Get("View location on map");

    public static string ViewAllMembersButton => Get("ViewAllMembersButton");

    public static string ViewAllMembersPopupDescription => Get("ViewAllMembersPopupDescription");

    public static string ViewAllPrizes => Get("ViewAllPrizes");

    public static string ViewDetails => Get("ViewDetails");

    public static string ViewLoginActivity => Get("ViewLoginActivity");

    public static string ViewPrizes => Get("ViewPrizes");

    public static string ViewUserOnMap => Get("ViewUserOnMap");

    /// <summary>
    /// VipActivateButton and VIPActiveButton are unrelated lookups despite the similar names.
    /// Reading one never returns the other's text.
    /// </summary>
    public static string VipActivateButton => Get("VipActivateButton");

    public static string VipAddPointsButton => Get("VipAddPointsButton");

    public static string VipBenefitsHeader => Get("VipBenefitsHeader");

    public static string VipBenefitsNotEnoughPoints => Get("VipBenefitsNotEnoughPoints");

    public static string VipDialogDescription => Get("VipDialogDescription");

    public static string VipDialogInfoText1 => Get("VipDialogInfoText1");

    public static string VipDialogInfoText2 => Get("VipDialogInfoText2");

    public static string VipDialogProgressBar => Get("VipDialogProgressBar");

    public static string VipDialogTitle => Get("VipDialogTitle");

    public static string VipExpiringPushNotificationSubtitle => Get("VipExpiringPushNotificationSubtitle");

    public static string VipExpiringPushNotificationTickerText => Get("VipExpiringPushNotificationTickerText");

    /// <summary>
    /// Adding an entry means one more line in this same form: a static string property whose body
    /// only calls Get with the exact key. No other member needs to change.
    /// </summary>
    public static string VipInactivePopupText => Get("VipInactivePopupText");
  }
}
