/*
 * Exposes each interface string as a read-only static property on ScriptLocalization whose getter
 * passes one fixed key to Get and returns what Get gives back. No property has a backing field, so
 * every read runs the lookup again; nothing here holds state or needs calls in a set order.
 * Callers read, for example, ScriptLocalization.Yes wherever the text is shown. The accessors are
 * sorted by ordinal order of their keys, so all keys that start with a capital letter come before
 * all that start with a lowercase one.
 */
using UnityEngine;

namespace I2.Loc
{
	public static partial class ScriptLocalization
	{
		/// <summary>
		/// The VIP group opens the list. Because the getter calls Get on every read, the value
		/// reflects whatever Get returns at that moment; a caller that copies the string into its
		/// own field keeps that exact string, and it will not change if the language changes later.
		/// </summary>
		public static string VipInactivePopupTitle { get { return Get ("VipInactivePopupTitle"); }}
		public static string VipLoginStreak { get { return Get ("VipLoginStreak"); }}
		public static string VipNextLogin { get { return Get ("VipNextLogin"); }}
		public static string VipPointsAddedNotification { get { return Get ("VipPointsAddedNotification"); }}
		/// <summary>
		/// Ordinal sorting puts VipQuest, then VipQuestFinishedNotificationDescription and Title,
		/// then VipQuests, because after the shared prefix "VipQuest" the empty end sorts first and
		/// 'F' (70) sorts before 's' (115).
		/// </summary>
		public static string VipQuest { get { return Get ("VipQuest"); }}
		public static string VipQuestFinishedNotificationDescription { get { return Get ("VipQuestFinishedNotificationDescription"); }}
		public static string VipQuestFinishedNotificationTitle { get { return Get ("VipQuestFinishedNotificationTitle"); }}
		public static string VipQuests { get { return Get ("VipQuests"); }}
		public static string VipTimeAddedNotification { get { return Get ("VipTimeAddedNotification"); }}
		/// <summary>
		/// Short single-word keys such as Wait and War sit among the longer groups only because of
		/// the key order, not because of any tie between them.
		/// </summary>
		public static string Wait { get { return Get ("Wait"); }}
		/// <summary>
		/// The Walls keys sort as WallsBuilding* before WallsMore*, since 'B' comes before 'M'; a
		/// new Walls key should be placed by the same comparison.
		/// </summary>
		public static string WallsBuildingLongDescription { get { return Get ("WallsBuildingLongDescription"); }}
		public static string WallsBuildingName { get { return Get ("WallsBuildingName"); }}
		public static string WallsBuildingTip { get { return Get ("WallsBuildingTip"); }}
		public static string WallsMoreInformationTooltip { get { return Get ("WallsMoreInformationTooltip"); }}
		public static string War { get { return Get ("War"); }}
		/// <summary>
		/// WarPack200 sorts before WarPack45 because the keys are compared character by character
		/// and '2' comes before '4'; the numbers are never compared as values.
		/// </summary>
		public static string WarPack200Description { get { return Get ("WarPack200Description"); }}
		public static string WarPack200Title { get { return Get ("WarPack200Title"); }}
		public static string WarPack45Description { get { return Get ("WarPack45Description"); }}
		public static string WarPack45Title { get { return Get ("WarPack45Title"); }}
		/// <summary>
		/// The three WarScrolls keys are separate terms; nothing here joins or formats them, so any
		/// composed message is built by the caller.
		/// </summary>
		public static string WarScrollsInformation { get { return Get ("WarScrollsInformation"); }}
		public static string WarScrollsRequired { get { return Get ("WarScrollsRequired"); }}
		public static string WarScrollsToolTip { get { return Get ("WarScrollsToolTip"); }}
		public static string Warning { get { return Get ("Warning"); }}
		/// <summary>
		/// WarningSpeedUpDescription and WarningSpeedUpTitle follow the bare Warning key because
		/// "Warning" is a prefix of both and a shorter prefix sorts first.
		/// </summary>
		public static string WarningSpeedUpDescription { get { return Get ("WarningSpeedUpDescription"); }}
		public static string WarningSpeedUpTitle { get { return Get ("WarningSpeedUpTitle"); }}
		/// <summary>
		/// The four warzone dialog paragraphs are separate keys numbered 1 to 4 with no indexed
		/// accessor; a caller that needs all four reads each property, and a fifth paragraph would
		/// need a new property with key "WarzoneDialogDescription5" placed after this run.
		/// </summary>
		public static string WarzoneDialogDescription1 { get { return Get ("WarzoneDialogDescription1"); }}
		public static string WarzoneDialogDescription2 { get { return Get ("WarzoneDialogDescription2"); }}
		public static string WarzoneDialogDescription3 { get { return Get ("WarzoneDialogDescription3"); }}
		public static string WarzoneDialogDescription4 { get { return Get ("WarzoneDialogDescription4"); }}
		public static string WarzoneDialogTitle { get { return Get ("WarzoneDialogTitle"); }}
		public static string WarzoneDialogWarning { get { return Get ("WarzoneDialogWarning"); }}
		/// <summary>
		/// Title and text for the march notification form a pair, with Text sorted before Title
		/// because 'e' comes before 'i'.
		/// </summary>
		public static string WarzoneMarchNotificationText { get { return Get ("WarzoneMarchNotificationText"); }}
		public static string WarzoneMarchNotificationTitle { get { return Get ("WarzoneMarchNotificationTitle"); }}
		/// <summary>
		/// WatchAd and WatchAdFree each have Description and Title keys; the shared WatchAdButton
		/// key sorts first because 'B' comes before 'D', 'F' and 'T'.
		/// </summary>
		public static string WatchAdButton { get { return Get ("WatchAdButton"); }}
		public static string WatchAdDescription { get { return Get ("WatchAdDescription"); }}
		public static string WatchAdFreeDescription { get { return Get ("WatchAdFreeDescription"); }}
		public static string WatchAdFreeTitle { get { return Get ("WatchAdFreeTitle"); }}
		public static string WatchAdTitle { get { return Get ("WatchAdTitle"); }}
		public static string WatchTowerAbilities { get { return Get ("WatchTowerAbilities"); }}
		/// <summary>
		/// The ability keys sort as strings, so the order runs 1, 11, 13, 15, 17, 19, 21, 22, 3, 5,
		/// 7, 9. Worked example: a key "WatchTowerAbility2" would go after 19 and before 21,
		/// because "2" is a prefix of "21" and the shorter string sorts first.
		/// </summary>
		public static string WatchTowerAbility1 { get { return Get ("WatchTowerAbility1"); }}
		public static string WatchTowerAbility11 { get { return Get ("WatchTowerAbility11"); }}
		public static string WatchTowerAbility13 { get { return Get ("WatchTowerAbility13"); }}
		public static string WatchTowerAbility15 { get { return Get ("WatchTowerAbility15"); }}
		public static string WatchTowerAbility17 { get { return Get ("WatchTowerAbility17"); }}
		public static string WatchTowerAbility19 { get { return Get ("WatchTowerAbility19"); }}
		public static string WatchTowerAbility21 { get { return Get ("WatchTowerAbility21"); }}
		public static string WatchTowerAbility22 { get { return Get ("WatchTowerAbility22"); }}
		public static string WatchTowerAbility3 { get { return Get ("WatchTowerAbility3"); }}
		public static string WatchTowerAbility5 { get { return Get ("WatchTowerAbility5"); }}
		public static string WatchTowerAbility7 { get { return Get ("WatchTowerAbility7"); }}
		public static string WatchTowerAbility9 { get { return Get ("WatchTowerAbility9"); }}
		/// <summary>
		/// The key string is spelled exactly as the property name, "WatchTowerMoreInfoTooptip".
		/// Renaming the property changes only the C# identifier; changing the quoted string changes
		/// which term Get is asked for, so both spellings must stay in step with the stored term.
		/// </summary>
		public static string WatchTowerMoreInfoTooptip { get { return Get ("WatchTowerMoreInfoTooptip"); }}
		/// <summary>
		/// As above, the quoted key "WatchTowerMoreInforRightColumnHeader" is what Get receives,
		/// and it must match the stored term character for character.
		/// </summary>
		public static string WatchTowerMoreInforRightColumnHeader { get { return Get ("WatchTowerMoreInforRightColumnHeader"); }}
		/// <summary>
		/// These "Watchtower" keys, with a lowercase 't', follow every "WatchTower" key because 'T'
		/// (84) sorts before 't' (116); the two spellings form separate runs in this list.
		/// </summary>
		public static string WatchtowerBuildingLongDescription { get { return Get ("WatchtowerBuildingLongDescription"); }}
		public static string WatchtowerBuildingName { get { return Get ("WatchtowerBuildingName"); }}
		public static string WatchtowerBuildingShortDescription { get { return Get ("WatchtowerBuildingShortDescription"); }}
		public static string WatchtowerBuildingTip { get { return Get ("WatchtowerBuildingTip"); }}
		/// <summary>
		/// The three watchtower text keys, Rally, RallyReinforcement and Reinforcement, each return
		/// a complete string; none is built from the others.
		/// </summary>
		public static string WatchtowerRallyReinforcementText { get { return Get ("WatchtowerRallyReinforcementText"); }}
		public static string WatchtowerRallyText { get { return Get ("WatchtowerRallyText"); }}
		public static string WatchtowerReinforcementText { get { return Get ("WatchtowerReinforcementText"); }}
		/// <summary>
		/// WawWinterPack has only a Description and a Title key.
		/// </summary>
		public static string WawWinterPackDescription { get { return Get ("WawWinterPackDescription"); }}
		public static string WawWinterPackTitle { get { return Get ("WawWinterPackTitle"); }}
		/// <summary>
		/// The key here is "Weak Label", with a space that a C# identifier cannot contain, so the
		/// property is named Weak_Label. Searching the code by property name and searching the term
		/// data by key need different strings.
		/// </summary>
		public static string Weak_Label { get { return Get ("Weak Label"); }}
		public static string WebsiteMenu { get { return Get ("WebsiteMenu"); }}
		/// <summary>
		/// WelcomeMessageBody and WelcomeMessageSubject are separate keys; joining subject and body
		/// is left to the caller.
		/// </summary>
		public static string WelcomeMessageBody { get { return Get ("WelcomeMessageBody"); }}
		public static string WelcomeMessageSubject { get { return Get ("WelcomeMessageSubject"); }}
		/// <summary>
		/// The key "WinnerPrizeModalTDescription" is passed exactly as written and must match the
		/// stored term; it pairs with WinnerPrizeModalTitle below.
		/// </summary>
		public static string WinnerPrizeModalTDescription { get { return Get ("WinnerPrizeModalTDescription"); }}
		public static string WinnerPrizeModalTitle { get { return Get ("WinnerPrizeModalTitle"); }}
		/// <summary>
		/// The Winter2017 packs sort 20 before 95 by character comparison, each with a Description
		/// and a Title key.
		/// </summary>
		public static string Winter2017Pack20Description { get { return Get ("Winter2017Pack20Description"); }}
		public static string Winter2017Pack20Title { get { return Get ("Winter2017Pack20Title"); }}
		public static string Winter2017Pack95Description { get { return Get ("Winter2017Pack95Description"); }}
		public static string Winter2017Pack95Title { get { return Get ("Winter2017Pack95Title"); }}
		/// <summary>
		/// The Wonder group is the largest run among the capitalised keys; within it, keys with a
		/// shared prefix such as WonderInfo, WonderStatus and WonderTitle stay together only
		/// because of the sort.
		/// </summary>
		public static string WonderAlliance { get { return Get ("WonderAlliance"); }}
		public static string WonderBattleReportHeader { get { return Get ("WonderBattleReportHeader"); }}
		/// <summary>
		/// Each wonder event, Captured, EntersContested and Lost, has a Subtitle and a TickerText
		/// key, with Subtitle first because 'S' comes before 'T'.
		/// </summary>
		public static string WonderCapturedPushNotificationSubtitle { get { return Get ("WonderCapturedPushNotificationSubtitle"); }}
		public static string WonderCapturedPushNotificationTickerText { get { return Get ("WonderCapturedPushNotificationTickerText"); }}
		public static string WonderDialogTip { get { return Get ("WonderDialogTip"); }}
		public static string WonderEnterButton { get { return Get ("WonderEnterButton"); }}
		public static string WonderEntersContestedPushNotificationSubtitle { get { return Get ("WonderEntersContestedPushNotificationSubtitle"); }}
		public static string WonderEntersContestedPushNotificationTickerText { get { return Get ("WonderEntersContestedPushNotificationTickerText"); }}
		public static string WonderInfoKvKException { get { return Get ("WonderInfoKvKException"); }}
		public static string WonderInfoOverview { get { return Get ("WonderInfoOverview"); }}
		/// <summary>
		/// Both ParagraphText keys come before both ParagraphTitle keys, because after "Paragraph"
		/// the letter 'e' sorts before 'i'; a title and its paragraph therefore do not sit next to
		/// each other.
		/// </summary>
		public static string WonderInfoParagraphText1 { get { return Get ("WonderInfoParagraphText1"); }}
		public static string WonderInfoParagraphText2 { get { return Get ("WonderInfoParagraphText2"); }}
		public static string WonderInfoParagraphTitle1 { get { return Get ("WonderInfoParagraphTitle1"); }}
		public static string WonderInfoParagraphTitle2 { get { return Get ("WonderInfoParagraphTitle2"); }}
		public static string WonderInfoReinforce { get { return Get ("WonderInfoReinforce"); }}
		public static string WonderInfoTitle { get { return Get ("WonderInfoTitle"); }}
		/// <summary>
		/// WonderKing and WonderKingBenefits are separate keys, the shorter one first because it is
		/// a prefix of the longer.
		/// </summary>
		public static string WonderKing { get { return Get ("WonderKing"); }}
		public static string WonderKingBenefits { get { return Get ("WonderKingBenefits"); }}
		public static string WonderLostPushNotificationSubtitle { get { return Get ("WonderLostPushNotificationSubtitle"); }}
		public static string WonderLostPushNotificationTickerText { get { return Get ("WonderLostPushNotificationTickerText"); }}
		public static string WonderName { get { return Get ("WonderName"); }}
		public static string WonderNotOccupied { get { return Get ("WonderNotOccupied"); }}
		/// <summary>
		/// The alliance notices for attack and scout are two keys, sorted Attack before Scout.
		/// </summary>
		public static string WonderNoticeNoAllianceAttack { get { return Get ("WonderNoticeNoAllianceAttack"); }}
		public static string WonderNoticeNoAllianceScout { get { return Get ("WonderNoticeNoAllianceScout"); }}
		public static string WonderOnlyKingHero { get { return Get ("WonderOnlyKingHero"); }}
		public static string WonderPushNotificationsCategory { get { return Get ("WonderPushNotificationsCategory"); }}
		/// <summary>
		/// The reinforcement keys for button, tip and title sort as Button, Tip, Title, since 'i'
		/// comes before 't' in the second letter.
		/// </summary>
		public static string WonderReinforcementsButton { get { return Get ("WonderReinforcementsButton"); }}
		public static string WonderReinforcementsTip { get { return Get ("WonderReinforcementsTip"); }}
		public static string WonderReinforcementsTitle { get { return Get ("WonderReinforcementsTitle"); }}
		public static string WonderScoutReportHeader { get { return Get ("WonderScoutReportHeader"); }}
		/// <summary>
		/// WonderStatusContested and WonderStatusContestedNoTimer are distinct keys; choosing which
		/// to show is left to the caller, since the getters contain no condition.
		/// </summary>
		public static string WonderStatusContested { get { return Get ("WonderStatusContested"); }}
		public static string WonderStatusContestedNoTimer { get { return Get ("WonderStatusContestedNoTimer"); }}
		public static string WonderStatusProtected { get { return Get ("WonderStatusProtected"); }}
		/// <summary>
		/// The title keys run AssignedTo, Error, NotAssigned, then the bare-plural WonderTitles,
		/// which sorts after them because 's' (115) comes after the capitals that follow
		/// "WonderTitle" in the other keys.
		/// </summary>
		public static string WonderTitleAssignedTo { get { return Get ("WonderTitleAssignedTo"); }}
		public static string WonderTitleError { get { return Get ("WonderTitleError"); }}
		public static string WonderTitleNotAssigned { get { return Get ("WonderTitleNotAssigned"); }}
		public static string WonderTitles { get { return Get ("WonderTitles"); }}
		/// <summary>
		/// Wood has capacity, production and resource keys, each a separate term.
		/// </summary>
		public static string WoodCapacity { get { return Get ("WoodCapacity"); }}
		public static string WoodProduction { get { return Get ("WoodProduction"); }}
		public static string WoodResource { get { return Get ("WoodResource"); }}
		/// <summary>
		/// The six world map tile keys are plain lookups with no mapping from a tile type; any such
		/// mapping is made by the caller.
		/// </summary>
		public static string WorldMapTileForest { get { return Get ("WorldMapTileForest"); }}
		public static string WorldMapTileGrass { get { return Get ("WorldMapTileGrass"); }}
		public static string WorldMapTileHills { get { return Get ("WorldMapTileHills"); }}
		public static string WorldMapTileMonster { get { return Get ("WorldMapTileMonster"); }}
		public static string WorldMapTileMountain { get { return Get ("WorldMapTileMountain"); }}
		public static string WorldMapTileSwamp { get { return Get ("WorldMapTileSwamp"); }}
		public static string Wounded { get { return Get ("Wounded"); }}
		public static string Wraith { get { return Get ("Wraith"); }}
		/// <summary>
		/// XPResource sorts before XpPointsAddedNotification because 'P' (80) comes before 'p'
		/// (112).
		/// </summary>
		public static string XPResource { get { return Get ("XPResource"); }}
		public static string XpPointsAddedNotification { get { return Get ("XpPointsAddedNotification"); }}
		/// <summary>
		/// Yes is the last key here that starts with a capital letter; the YouDoNotHave run follows
		/// it because "Yes" is compared to "You" at the second character and 'e' comes before 'o'.
		/// </summary>
		public static string Yes { get { return Get ("Yes"); }}
		/// <summary>
		/// The five item-missing keys differ only in their ending; each is read by its own property
		/// with its key fixed in the getter, so none takes an item name as input.
		/// </summary>
		public static string YouDoNotHaveAMarchRecallItem { get { return Get ("YouDoNotHaveAMarchRecallItem"); }}
		public static string YouDoNotHaveARefreshAllianceQuestsItem { get { return Get ("YouDoNotHaveARefreshAllianceQuestsItem"); }}
		public static string YouDoNotHaveARefreshDailyQuestsItem { get { return Get ("YouDoNotHaveARefreshDailyQuestsItem"); }}
		public static string YouDoNotHaveARefreshVipQuestsItem { get { return Get ("YouDoNotHaveARefreshVipQuestsItem"); }}
		public static string YouDoNotHaveATeleportItem { get { return Get ("YouDoNotHaveATeleportItem"); }}
		public static string YouRequireTheseToUnlockSkill { get { return Get ("YouRequireTheseToUnlockSkill"); }}
		/// <summary>
		/// YourArmy and YourLord follow YouRequireTheseToUnlockSkill because "You" plus 'r' sorts
		/// after "You" plus 'R'.
		/// </summary>
		public static string YourArmy { get { return Get ("YourArmy"); }}
		public static string YourLord { get { return Get ("YourLord"); }}
		/// <summary>
		/// Lowercase keys start here, since every lowercase letter sorts after every capital, which
		/// is why acceptPPandToS follows YourLord.
		/// </summary>
		public static string acceptPPandToS { get { return Get ("acceptPPandToS"); }}
		public static string acceptPPandToSError { get { return Get ("acceptPPandToSError"); }}
		/// <summary>
		/// Each booster below has four keys in the order Description, ItemDescription, ItemTitle,
		/// Title; adding a booster means four properties whose quoted keys follow the same pattern.
		/// </summary>
		public static string antiscoutBoosterDescription { get { return Get ("antiscoutBoosterDescription"); }}
		public static string antiscoutBoosterItemDescription { get { return Get ("antiscoutBoosterItemDescription"); }}
		public static string antiscoutBoosterItemTitle { get { return Get ("antiscoutBoosterItemTitle"); }}
		public static string antiscoutBoosterTitle { get { return Get ("antiscoutBoosterTitle"); }}
		public static string appleTermsOfUse { get { return Get ("appleTermsOfUse"); }}
		/// <summary>
		/// The autoRenewableSubscription run holds the subscription texts; each key here is passed
		/// to Get unchanged.
		/// </summary>
		public static string autoRenewableSubscription1stMonthBenefits { get { return Get ("autoRenewableSubscription1stMonthBenefits"); }}
		/// <summary>
		/// The property name stops at 50 characters, ending "Subjec", while the key passed to Get
		/// is the full "autoRenewableSubscription57DaysPassedMessageSubject"; a search for the key
		/// text will not find this property by its name.
		/// </summary>
		public static string autoRenewableSubscription57DaysPassedMessageSubjec { get { return Get ("autoRenewableSubscription57DaysPassedMessageSubject"); }}
		public static string autoRenewableSubscription57DaysPassedMessageText { get { return Get ("autoRenewableSubscription57DaysPassedMessageText"); }}
		public static string autoRenewableSubscriptionAdditionalBuffs { get { return Get ("autoRenewableSubscriptionAdditionalBuffs"); }}
		public static string autoRenewableSubscriptionAdditionalBuffsTitle { get { return Get ("autoRenewableSubscriptionAdditionalBuffsTitle"); }}
		public static string autoRenewableSubscriptionAdditionalGold { get { return Get ("autoRenewableSubscriptionAdditionalGold"); }}
		public static string autoRenewableSubscriptionBaseBonuses { get { return Get ("autoRenewableSubscriptionBaseBonuses"); }}
		public static string autoRenewableSubscriptionBenefitsInformation { get { return Get ("autoRenewableSubscriptionBenefitsInformation"); }}
		public static string autoRenewableSubscriptionCancelMessageSubject { get { return Get ("autoRenewableSubscriptionCancelMessageSubject"); }}
		public static string autoRenewableSubscriptionCancelMessageText { get { return Get ("autoRenewableSubscriptionCancelMessageText"); }}
		/// <summary>
		/// The underscore and digit appear only in the property name; the keys passed to Get end in
		/// "Notice1" and "Notice2" with no underscore.
		/// </summary>
		public static string autoRenewableSubscriptionCollectCancellationNotice_1 { get { return Get ("autoRenewableSubscriptionCollectCancellationNotice1"); }}
		public static string autoRenewableSubscriptionCollectCancellationNotice_2 { get { return Get ("autoRenewableSubscriptionCollectCancellationNotice2"); }}
		public static string autoRenewableSubscriptionCustomBenefits { get { return Get ("autoRenewableSubscriptionCustomBenefits"); }}
		public static string autoRenewableSubscriptionDailyLoot { get { return Get ("autoRenewableSubscriptionDailyLoot"); }}
		public static string autoRenewableSubscriptionInfoText { get { return Get ("autoRenewableSubscriptionInfoText"); }}
		public static string autoRenewableSubscriptionInfoTitle { get { return Get ("autoRenewableSubscriptionInfoTitle"); }}
		public static string autoRenewableSubscriptionLaterPrice { get { return Get ("autoRenewableSubscriptionLaterPrice"); }}
		public static string autoRenewableSubscriptionMoreBenefits { get { return Get ("autoRenewableSubscriptionMoreBenefits"); }}
		public static string autoRenewableSubscriptionMoreDetails { get { return Get ("autoRenewableSubscriptionMoreDetails"); }}
		public static string autoRenewableSubscriptionMoreTitle { get { return Get ("autoRenewableSubscriptionMoreTitle"); }}
		public static string autoRenewableSubscriptionOneWeekFree { get { return Get ("autoRenewableSubscriptionOneWeekFree"); }}
		public static string autoRenewableSubscriptionPrice { get { return Get ("autoRenewableSubscriptionPrice"); }}
		public static string autoRenewableSubscriptionReSubscribe { get { return Get ("autoRenewableSubscriptionReSubscribe"); }}
		/// <summary>
		/// As with the 57-days subject, the property name ends "Subj" at 50 characters, and the key
		/// is the full "autoRenewableSubscriptionRenewalFailureMessageSubject".
		/// </summary>
		public static string autoRenewableSubscriptionRenewalFailureMessageSubj { get { return Get ("autoRenewableSubscriptionRenewalFailureMessageSubject"); }}
		public static string autoRenewableSubscriptionRenewalFailureMessageText { get { return Get ("autoRenewableSubscriptionRenewalFailureMessageText"); }}
		public static string autoRenewableSubscriptionRibbon { get { return Get ("autoRenewableSubscriptionRibbon"); }}
		public static string autoRenewableSubscriptionSubscribe { get { return Get ("autoRenewableSubscriptionSubscribe"); }}
		public static string autoRenewableSubscriptionUnsubscribe { get { return Get ("autoRenewableSubscriptionUnsubscribe"); }}
		/// <summary>
		/// Both platform variants are plain keys with no platform check in the getter, so picking
		/// Android or iOS text is left to the caller.
		/// </summary>
		public static string autoRenewableSubscriptionUnsubscribeInfoAndroid { get { return Get ("autoRenewableSubscriptionUnsubscribeInfoAndroid"); }}
		public static string autoRenewableSubscriptionUnsubscribeInfoiOS { get { return Get ("autoRenewableSubscriptionUnsubscribeInfoiOS"); }}
		/// <summary>
		/// The construction speed booster follows the four-key booster pattern.
		/// </summary>
		public static string constructionSpeedBoosterDescription { get { return Get ("constructionSpeedBoosterDescription"); }}
		public static string constructionSpeedBoosterItemDescription { get { return Get ("constructionSpeedBoosterItemDescription"); }}
		public static string constructionSpeedBoosterItemTitle { get { return Get ("constructionSpeedBoosterItemTitle"); }}
		public static string constructionSpeedBoosterTitle { get { return Get ("constructionSpeedBoosterTitle"); }}
		/// <summary>
		/// The equipment chest has a construction description and title, then titles only for
		/// large, medium and small sizes.
		/// </summary>
		public static string equipmentChestConstructionDescription { get { return Get ("equipmentChestConstructionDescription"); }}
		public static string equipmentChestConstructionTitle { get { return Get ("equipmentChestConstructionTitle"); }}
		public static string equipmentChestLargeTitle { get { return Get ("equipmentChestLargeTitle"); }}
		public static string equipmentChestMediumTitle { get { return Get ("equipmentChestMediumTitle"); }}
		public static string equipmentChestSmallTitle { get { return Get ("equipmentChestSmallTitle"); }}
		public static string foodProductionBoosterDescription { get { return Get ("foodProductionBoosterDescription"); }}
		public static string foodProductionBoosterItemDescription { get { return Get ("foodProductionBoosterItemDescription"); }}
		public static string foodProductionBoosterItemTitle { get { return Get ("foodProductionBoosterItemTitle"); }}
		public static string foodProductionBoosterTitle { get { return Get ("foodProductionBoosterTitle"); }}
		public static string gatheringSpeedBoosterDescription { get { return Get ("gatheringSpeedBoosterDescription"); }}
		public static string gatheringSpeedBoosterItemDescription { get { return Get ("gatheringSpeedBoosterItemDescription"); }}
		public static string gatheringSpeedBoosterItemTitle { get { return Get ("gatheringSpeedBoosterItemTitle"); }}
		public static string gatheringSpeedBoosterTitle { get { return Get ("gatheringSpeedBoosterTitle"); }}
		/// <summary>
		/// The hero stamina item has only an item description and title, not the four-key booster
		/// set.
		/// </summary>
		public static string heroStaminaItemDescription { get { return Get ("heroStaminaItemDescription"); }}
		public static string heroStaminaItemTitle { get { return Get ("heroStaminaItemTitle"); }}
		public static string ironProductionBoosterDescription { get { return Get ("ironProductionBoosterDescription"); }}
		public static string ironProductionBoosterItemDescription { get { return Get ("ironProductionBoosterItemDescription"); }}
		public static string ironProductionBoosterItemTitle { get { return Get ("ironProductionBoosterItemTitle"); }}
		public static string ironProductionBoosterTitle { get { return Get ("ironProductionBoosterTitle"); }}
		/// <summary>
		/// The kingdom pass booster has only Description and Title, with no Item pair.
		/// </summary>
		public static string kingdomPassBoosterDescription { get { return Get ("kingdomPassBoosterDescription"); }}
		public static string kingdomPassBoosterTitle { get { return Get ("kingdomPassBoosterTitle"); }}
		public static string leveluppackDescription { get { return Get ("leveluppackDescription"); }}
		public static string leveluppackTitle { get { return Get ("leveluppackTitle"); }}
		/// <summary>
		/// The lord XP booster has the four booster keys, followed by a separate lordXpItem
		/// description and title, six keys in all.
		/// </summary>
		public static string lordXpBoosterDescription { get { return Get ("lordXpBoosterDescription"); }}
		public static string lordXpBoosterItemDescription { get { return Get ("lordXpBoosterItemDescription"); }}
		public static string lordXpBoosterItemTitle { get { return Get ("lordXpBoosterItemTitle"); }}
		public static string lordXpBoosterTitle { get { return Get ("lordXpBoosterTitle"); }}
		public static string lordXpItemDescription { get { return Get ("lordXpItemDescription"); }}
		public static string lordXpItemTitle { get { return Get ("lordXpItemTitle"); }}
		public static string marchSizeBoosterDescription { get { return Get ("marchSizeBoosterDescription"); }}
		public static string marchSizeBoosterItemDescription { get { return Get ("marchSizeBoosterItemDescription"); }}
		public static string marchSizeBoosterItemTitle { get { return Get ("marchSizeBoosterItemTitle"); }}
		public static string marchSizeBoosterTitle { get { return Get ("marchSizeBoosterTitle"); }}
		public static string marchSpeedBoosterDescription { get { return Get ("marchSpeedBoosterDescription"); }}
		public static string marchSpeedBoosterItemDescription { get { return Get ("marchSpeedBoosterItemDescription"); }}
		public static string marchSpeedBoosterItemTitle { get { return Get ("marchSpeedBoosterItemTitle"); }}
		public static string marchSpeedBoosterTitle { get { return Get ("marchSpeedBoosterTitle"); }}
		/// <summary>
		/// Peace shield uses the same four-key shape as the boosters, though its keys have no
		/// "Booster" in them.
		/// </summary>
		public static string peaceShieldDescription { get { return Get ("peaceShieldDescription"); }}
		public static string peaceShieldItemDescription { get { return Get ("peaceShieldItemDescription"); }}
		public static string peaceShieldItemTitle { get { return Get ("peaceShieldItemTitle"); }}
		public static string peaceShieldTitle { get { return Get ("peaceShieldTitle"); }}
		/// <summary>
		/// The rename item uses ItemName where the other items use ItemTitle, so its key ends in
		/// "Name".
		/// </summary>
		public static string playerRenameItemDescription { get { return Get ("playerRenameItemDescription"); }}
		public static string playerRenameItemName { get { return Get ("playerRenameItemName"); }}
		public static string researchSpeedBoosterDescription { get { return Get ("researchSpeedBoosterDescription"); }}
		public static string researchSpeedBoosterItemDescription { get { return Get ("researchSpeedBoosterItemDescription"); }}
		public static string researchSpeedBoosterItemTitle { get { return Get ("researchSpeedBoosterItemTitle"); }}
		public static string researchSpeedBoosterTitle { get { return Get ("researchSpeedBoosterTitle"); }}
		public static string restorePurchases { get { return Get ("restorePurchases"); }}
		public static string silverProductionBoosterDescription { get { return Get ("silverProductionBoosterDescription"); }}
		public static string silverProductionBoosterItemDescription { get { return Get ("silverProductionBoosterItemDescription"); }}
		public static string silverProductionBoosterItemTitle { get { return Get ("silverProductionBoosterItemTitle"); }}
		public static string silverProductionBoosterTitle { get { return Get ("silverProductionBoosterTitle"); }}
		public static string stoneProductionBoosterDescription { get { return Get ("stoneProductionBoosterDescription"); }}
		public static string stoneProductionBoosterItemDescription { get { return Get ("stoneProductionBoosterItemDescription"); }}
		public static string stoneProductionBoosterItemTitle { get { return Get ("stoneProductionBoosterItemTitle"); }}
		public static string stoneProductionBoosterTitle { get { return Get ("stoneProductionBoosterTitle"); }}
		/// <summary>
		/// The 30-day entries sort before the 7-day ones by character comparison ('3' before '7'),
		/// each with Tease before Title.
		/// </summary>
		public static string subscriptionDays30Tease { get { return Get ("subscriptionDays30Tease"); }}
		public static string subscriptionDays30Title { get { return Get ("subscriptionDays30Title"); }}
		public static string subscriptionDays7Tease { get { return Get ("subscriptionDays7Tease"); }}
		public static string subscriptionDays7Title { get { return Get ("subscriptionDays7Title"); }}
		public static string subscriptionsecondbuilder15Description { get { return Get ("subscriptionsecondbuilder15Description"); }}
		public static string subscriptionsecondbuilder15Title { get { return Get ("subscriptionsecondbuilder15Title"); }}
		/// <summary>
		/// Supply chests have size titles only, with no construction keys as the equipment chest
		/// has.
		/// </summary>
		public static string suppliesChestLargeTitle { get { return Get ("suppliesChestLargeTitle"); }}
		public static string suppliesChestMediumTitle { get { return Get ("suppliesChestMediumTitle"); }}
		public static string suppliesChestSmallTitle { get { return Get ("suppliesChestSmallTitle"); }}
		public static string trainingSpeedBoosterDescription { get { return Get ("trainingSpeedBoosterDescription"); }}
		public static string trainingSpeedBoosterItemDescription { get { return Get ("trainingSpeedBoosterItemDescription"); }}
		public static string trainingSpeedBoosterItemTitle { get { return Get ("trainingSpeedBoosterItemTitle"); }}
		public static string trainingSpeedBoosterTitle { get { return Get ("trainingSpeedBoosterTitle"); }}
		/// <summary>
		/// Each troop stat has a booster and a debuff set; "Booster" sorts before "Debuff" because
		/// 'B' comes before 'D', so the attack booster keys precede the attack debuff keys.
		/// </summary>
		public static string troopAttackBoosterDescription { get { return Get ("troopAttackBoosterDescription"); }}
		public static string troopAttackBoosterItemDescription { get { return Get ("troopAttackBoosterItemDescription"); }}
		public static string troopAttackBoosterItemTitle { get { return Get ("troopAttackBoosterItemTitle"); }}
		public static string troopAttackBoosterTitle { get { return Get ("troopAttackBoosterTitle"); }}
		public static string troopAttackDebuffBoosterDescription { get { return Get ("troopAttackDebuffBoosterDescription"); }}
		public static string troopAttackDebuffBoosterItemDescription { get { return Get ("troopAttackDebuffBoosterItemDescription"); }}
		public static string troopAttackDebuffBoosterItemTitle { get { return Get ("troopAttackDebuffBoosterItemTitle"); }}
		public static string troopAttackDebuffBoosterTitle { get { return Get ("troopAttackDebuffBoosterTitle"); }}
		public static string troopDefenseBoosterDescription { get { return Get ("troopDefenseBoosterDescription"); }}
		public static string troopDefenseBoosterItemDescription { get { return Get ("troopDefenseBoosterItemDescription"); }}
		public static string troopDefenseBoosterItemTitle { get { return Get ("troopDefenseBoosterItemTitle"); }}
		public static string troopDefenseBoosterTitle { get { return Get ("troopDefenseBoosterTitle"); }}
		public static string troopDefenseDebuffBoosterDescription { get { return Get ("troopDefenseDebuffBoosterDescription"); }}
		public static string troopDefenseDebuffBoosterItemDescription { get { return Get ("troopDefenseDebuffBoosterItemDescription"); }}
		public static string troopDefenseDebuffBoosterItemTitle { get { return Get ("troopDefenseDebuffBoosterItemTitle"); }}
		public static string troopDefenseDebuffBoosterTitle { get { return Get ("troopDefenseDebuffBoosterTitle"); }}
		public static string troopHealthBoosterDescription { get { return Get ("troopHealthBoosterDescription"); }}
		public static string troopHealthBoosterItemDescription { get { return Get ("troopHealthBoosterItemDescription"); }}
		public static string troopHealthBoosterItemTitle { get { return Get ("troopHealthBoosterItemTitle"); }}
		public static string troopHealthBoosterTitle { get { return Get ("troopHealthBoosterTitle"); }}
		public static string troopHealthDebuffBoosterDescription { get { return Get ("troopHealthDebuffBoosterDescription"); }}
		public static string troopHealthDebuffBoosterItemDescription { get { return Get ("troopHealthDebuffBoosterItemDescription"); }}
		public static string troopHealthDebuffBoosterItemTitle { get { return Get ("troopHealthDebuffBoosterItemTitle"); }}
		public static string troopHealthDebuffBoosterTitle { get { return Get ("troopHealthDebuffBoosterTitle"); }}
		/// <summary>
		/// Upkeep reduction is the last booster in the four-key pattern.
		/// </summary>
		public static string upkeepReductionBoosterDescription { get { return Get ("upkeepReductionBoosterDescription"); }}
		public static string upkeepReductionBoosterItemDescription { get { return Get ("upkeepReductionBoosterItemDescription"); }}
		public static string upkeepReductionBoosterItemTitle { get { return Get ("upkeepReductionBoosterItemTitle"); }}
		public static string upkeepReductionBoosterTitle { get { return Get ("upkeepReductionBoosterTitle"); }}
		/// <summary>
		/// These lowercase "vip" keys are separate from the capitalised "Vip" keys at the top of
		/// the list; ordinal sorting puts them at the very end.
		/// </summary>
		public static string vipPointsDialogDescription { get { return Get ("vipPointsDialogDescription"); }}
		public static string vipPointsDialogTitle { get { return Get ("vipPointsDialogTitle"); }}
		public static string vipPointsItemDescription { get { return Get ("vipPointsItemDescription"); }}
		public static string vipPointsItemTitle { get { return Get ("vipPointsItemTitle"); }}
	}
}
