/*
 * Exposes each translation term the screens use as a read-only static string property, so callers
 * write ScriptLocalization.Reinforce instead of passing a key string themselves. Every getter
 * hands one literal key to Get, a static member of this class, and returns Get's result unchanged.
 * Nothing is stored, so every read performs a fresh lookup, and a caller that keeps the returned
 * string keeps the text from that read. Keys equal the property names except where a key holds a
 * space or hyphen; C# identifiers cannot contain those characters, so the name uses an underscore
 * instead. Because the class is partial, its members may be spread over several source files and
 * still compile into one type.
 */
namespace I2.Loc
{
	public static partial class ScriptLocalization
	{
		/// <summary>
		/// There is only a get accessor, so assigning ScriptLocalization.ReferredPlayers does not
		/// compile. The text for this term can change only through what Get returns, never through
		/// this class.
		/// </summary>
		public static string ReferredPlayers
		{
			get
			{
				// The key is a plain string literal, so the compiler cannot check it against the
				// term list. A mistyped key still builds, and the mismatch appears only at run
				// time, in whatever Get returns for it.
				return Get("ReferredPlayers");
			}
		}
		/// <summary>
		/// Worked mapping: the key "Referrer Details" contains a space, so the property is named
		/// Referrer_Details. Callers use the underscore form, while Get still receives the spaced
		/// form.
		/// </summary>
		public static string Referrer_Details
		{
			get
			{
				return Get("Referrer Details");
			}
		}
		/// <summary>
		/// The Refresh…Missions entries come in Title and Description pairs for Alliance, Daily and
		/// Vip. Each half is its own key, so another mission kind needs two properties and two
		/// matching terms.
		/// </summary>
		public static string RefreshAllianceMissionsItemDescription
		{
			get
			{
				return Get("RefreshAllianceMissionsItemDescription");
			}
		}
		public static string RefreshAllianceMissionsItemTitle
		{
			get
			{
				return Get("RefreshAllianceMissionsItemTitle");
			}
		}
		public static string RefreshDailyMissionsItemDescription
		{
			get
			{
				return Get("RefreshDailyMissionsItemDescription");
			}
		}
		public static string RefreshDailyMissionsItemTitle
		{
			get
			{
				return Get("RefreshDailyMissionsItemTitle");
			}
		}
		public static string RefreshVipMissionsItemDescription
		{
			get
			{
				return Get("RefreshVipMissionsItemDescription");
			}
		}
		public static string RefreshVipMissionsItemTitle
		{
			get
			{
				return Get("RefreshVipMissionsItemTitle");
			}
		}
		/// <summary>
		/// This getter takes no argument, like every getter here. If the translated text contains
		/// placeholders, filling them is up to the caller, because nothing in this class formats
		/// strings.
		/// </summary>
		public static string RegionNotContestedInfoText
		{
			get
			{
				return Get("RegionNotContestedInfoText");
			}
		}
		/// <summary>
		/// The key "Regular-Reference" has a hyphen, which becomes an underscore in the name. The
		/// same mapping produces RegularMono_Reference next and Semibold_Reference further down.
		/// </summary>
		public static string Regular_Reference
		{
			get
			{
				return Get("Regular-Reference");
			}
		}
		public static string RegularMono_Reference
		{
			get
			{
				return Get("RegularMono-Reference");
			}
		}
		/// <summary>
		/// Reinforce, ReinforceCapacity and Reinforcing are three unrelated terms despite the
		/// shared prefix. Each getter reads only its own key, so changing one translation leaves
		/// the others untouched.
		/// </summary>
		public static string Reinforce
		{
			get
			{
				return Get("Reinforce");
			}
		}
		public static string ReinforceCapacity
		{
			get
			{
				return Get("ReinforceCapacity");
			}
		}
		public static string ReinforceWindowTitle
		{
			get
			{
				return Get("ReinforceWindowTitle");
			}
		}
		public static string ReinforceWindowToolTip
		{
			get
			{
				return Get("ReinforceWindowToolTip");
			}
		}
		/// <summary>
		/// The received and sent entries use the singular "Reinforcement" in their keys. The
		/// push-notification and sent-home keys below use "Reinforcements". Lookup uses the literal
		/// exactly as written, so each must stay as it is.
		/// </summary>
		public static string ReinforcementReceivedMessage
		{
			get
			{
				return Get("ReinforcementReceivedMessage");
			}
		}
		public static string ReinforcementReceivedMessageTitle
		{
			get
			{
				return Get("ReinforcementReceivedMessageTitle");
			}
		}
		public static string ReinforcementSentMessage
		{
			get
			{
				return Get("ReinforcementSentMessage");
			}
		}
		public static string ReinforcementSentMessageTitle
		{
			get
			{
				return Get("ReinforcementSentMessageTitle");
			}
		}
		/// <summary>
		/// Push-notification entries pair a Subtitle key with a TickerText key. The same two
		/// suffixes recur for research, second-day and secret-gift notifications, so a new
		/// notification needs both.
		/// </summary>
		public static string ReinforcementsReceivedPushNotificationSubtitle
		{
			get
			{
				return Get("ReinforcementsReceivedPushNotificationSubtitle");
			}
		}
		public static string ReinforcementsReceivedPushNotificationTickerText
		{
			get
			{
				return Get("ReinforcementsReceivedPushNotificationTickerText");
			}
		}
		public static string ReinforcementsSentHomeMessage
		{
			get
			{
				return Get("ReinforcementsSentHomeMessage");
			}
		}
		public static string ReinforcementsSentHomeTitle
		{
			get
			{
				return Get("ReinforcementsSentHomeTitle");
			}
		}
		public static string Reinforcing
		{
			get
			{
				return Get("Reinforcing");
			}
		}
		/// <summary>
		/// Remove is one generic term, and every caller that reads this property gets the same
		/// text. Editing its translation therefore changes the label everywhere it appears.
		/// </summary>
		public static string Remove
		{
			get
			{
				return Get("Remove");
			}
		}
		/// <summary>
		/// The pop-up and description texts for boosts and shields are separate keys.
		/// ReplaceAttackDefenseBoostDescription is a third description, distinct from
		/// ReplaceBoostDescription, and each is looked up independently.
		/// </summary>
		public static string ReplaceAttackDefenseBoostDescription
		{
			get
			{
				return Get("ReplaceAttackDefenseBoostDescription");
			}
		}
		public static string ReplaceBoostDescription
		{
			get
			{
				return Get("ReplaceBoostDescription");
			}
		}
		public static string ReplaceBoostPopUp
		{
			get
			{
				return Get("ReplaceBoostPopUp");
			}
		}
		public static string ReplaceShieldDescription
		{
			get
			{
				return Get("ReplaceShieldDescription");
			}
		}
		public static string ReplaceShieldPopUp
		{
			get
			{
				return Get("ReplaceShieldPopUp");
			}
		}
		/// <summary>
		/// Each report here has three keys: Subtitle, Text and Title. Entries are sorted by key, so
		/// the three keys of one report sit together but not in the order they appear on screen.
		/// </summary>
		public static string ReportFrontPassExpiredSubtitle
		{
			get
			{
				return Get("ReportFrontPassExpiredSubtitle");
			}
		}
		public static string ReportFrontPassExpiredText
		{
			get
			{
				return Get("ReportFrontPassExpiredText");
			}
		}
		public static string ReportFrontPassExpiredTitle
		{
			get
			{
				return Get("ReportFrontPassExpiredTitle");
			}
		}
		public static string ReportKingTaxSubtitle
		{
			get
			{
				return Get("ReportKingTaxSubtitle");
			}
		}
		public static string ReportKingTaxText
		{
			get
			{
				return Get("ReportKingTaxText");
			}
		}
		public static string ReportKingTaxTitle
		{
			get
			{
				return Get("ReportKingTaxTitle");
			}
		}
		public static string ReportsTab
		{
			get
			{
				return Get("ReportsTab");
			}
		}
		/// <summary>
		/// RequirementsNotMet is a key of its own, not Requirements plus a suffix added in code.
		/// The two texts are translated separately.
		/// </summary>
		public static string Requirements
		{
			get
			{
				return Get("Requirements");
			}
		}
		public static string RequirementsNotMet
		{
			get
			{
				return Get("RequirementsNotMet");
			}
		}
		/// <summary>
		/// The bare Research key is distinct from ResearchMenu, Researches and every
		/// Research-prefixed key. Only this literal reaches Get.
		/// </summary>
		public static string Research
		{
			get
			{
				return Get("Research");
			}
		}
		/// <summary>
		/// Upgrade-style research uses a trio of keys: the name, name+Bonus and name+Details, as
		/// with AdvancedVault. Unit research such as ArmoredSwordsmen, next, has only the name and
		/// name+Details, so no Bonus property exists for it.
		/// </summary>
		public static string ResearchAdvancedVault
		{
			get
			{
				return Get("ResearchAdvancedVault");
			}
		}
		public static string ResearchAdvancedVaultBonus
		{
			get
			{
				return Get("ResearchAdvancedVaultBonus");
			}
		}
		public static string ResearchAdvancedVaultDetails
		{
			get
			{
				return Get("ResearchAdvancedVaultDetails");
			}
		}
		public static string ResearchArmoredSwordsmen
		{
			get
			{
				return Get("ResearchArmoredSwordsmen");
			}
		}
		public static string ResearchArmoredSwordsmenDetails
		{
			get
			{
				return Get("ResearchArmoredSwordsmenDetails");
			}
		}
		/// <summary>
		/// AttackRallyCapacity follows the trio shape. WonderRallyCapacity near the end mirrors it
		/// with its own three keys.
		/// </summary>
		public static string ResearchAttackRallyCapacity
		{
			get
			{
				return Get("ResearchAttackRallyCapacity");
			}
		}
		public static string ResearchAttackRallyCapacityBonus
		{
			get
			{
				return Get("ResearchAttackRallyCapacityBonus");
			}
		}
		public static string ResearchAttackRallyCapacityDetails
		{
			get
			{
				return Get("ResearchAttackRallyCapacityDetails");
			}
		}
		/// <summary>
		/// Ballista, Catapult, Trebuchet and the other unit entries each contribute a name key and
		/// a Details key. Adding a unit means adding both properties.
		/// </summary>
		public static string ResearchBallista
		{
			get
			{
				return Get("ResearchBallista");
			}
		}
		public static string ResearchBallistaDetails
		{
			get
			{
				return Get("ResearchBallistaDetails");
			}
		}
		public static string ResearchCatapult
		{
			get
			{
				return Get("ResearchCatapult");
			}
		}
		public static string ResearchCatapultDetails
		{
			get
			{
				return Get("ResearchCatapultDetails");
			}
		}
		/// <summary>
		/// The key is passed exactly as spelled here. Changing only the property name leaves the
		/// lookup the same. Changing the literal requires a term with the new spelling.
		/// </summary>
		public static string ResearchCategoryRecommenedQuest
		{
			get
			{
				return Get("ResearchCategoryRecommenedQuest");
			}
		}
		public static string ResearchCavalryAttack
		{
			get
			{
				return Get("ResearchCavalryAttack");
			}
		}
		public static string ResearchCavalryAttackDetails
		{
			get
			{
				return Get("ResearchCavalryAttackDetails");
			}
		}
		public static string ResearchCavalryDefense
		{
			get
			{
				return Get("ResearchCavalryDefense");
			}
		}
		public static string ResearchCavalryDefenseDetails
		{
			get
			{
				return Get("ResearchCavalryDefenseDetails");
			}
		}
		/// <summary>
		/// Research completion has four keys: a plain label, a NotificationDescription, and the
		/// push Subtitle/TickerText pair. They are separate terms, each read on its own.
		/// </summary>
		public static string ResearchCompleted
		{
			get
			{
				return Get("ResearchCompleted");
			}
		}
		public static string ResearchCompletedNotificationDescription
		{
			get
			{
				return Get("ResearchCompletedNotificationDescription");
			}
		}
		public static string ResearchCompletedPushNotificationSubtitle
		{
			get
			{
				return Get("ResearchCompletedPushNotificationSubtitle");
			}
		}
		public static string ResearchCompletedPushNotificationTickerText
		{
			get
			{
				return Get("ResearchCompletedPushNotificationTickerText");
			}
		}
		public static string ResearchConstruction
		{
			get
			{
				return Get("ResearchConstruction");
			}
		}
		public static string ResearchConstructionDetails
		{
			get
			{
				return Get("ResearchConstructionDetails");
			}
		}
		public static string ResearchCrossbowmen
		{
			get
			{
				return Get("ResearchCrossbowmen");
			}
		}
		public static string ResearchCrossbowmenDetails
		{
			get
			{
				return Get("ResearchCrossbowmenDetails");
			}
		}
		public static string ResearchEquipmentSkillPreset
		{
			get
			{
				return Get("ResearchEquipmentSkillPreset");
			}
		}
		public static string ResearchEquipmentSkillPresetBonus
		{
			get
			{
				return Get("ResearchEquipmentSkillPresetBonus");
			}
		}
		public static string ResearchEquipmentSkillPresetDetails
		{
			get
			{
				return Get("ResearchEquipmentSkillPresetDetails");
			}
		}
		/// <summary>
		/// The ordering is ordinal by character. For example, ResearchEquipmentSlot2 comes before
		/// ResearchEquipmentSlotBonus because '2' sorts before 'B'. Ordering has no effect on
		/// behaviour, but it keeps entries easy to find.
		/// </summary>
		public static string ResearchEquipmentSlot
		{
			get
			{
				return Get("ResearchEquipmentSlot");
			}
		}
		public static string ResearchEquipmentSlot2
		{
			get
			{
				return Get("ResearchEquipmentSlot2");
			}
		}
		public static string ResearchEquipmentSlot2Bonus
		{
			get
			{
				return Get("ResearchEquipmentSlot2Bonus");
			}
		}
		public static string ResearchEquipmentSlot2Details
		{
			get
			{
				return Get("ResearchEquipmentSlot2Details");
			}
		}
		public static string ResearchEquipmentSlotBonus
		{
			get
			{
				return Get("ResearchEquipmentSlotBonus");
			}
		}
		public static string ResearchEquipmentSlotDetails
		{
			get
			{
				return Get("ResearchEquipmentSlotDetails");
			}
		}
		/// <summary>
		/// The three slot-notification keys are EquipmentSlot, MarchSlot and SupplySlot. The last
		/// uses "Supply", while the neighbouring keys use "Supplies", and lookup needs that exact
		/// form.
		/// </summary>
		public static string ResearchEquipmentSlotNotification
		{
			get
			{
				return Get("ResearchEquipmentSlotNotification");
			}
		}
		public static string ResearchFoodProduction
		{
			get
			{
				return Get("ResearchFoodProduction");
			}
		}
		public static string ResearchFoodProductionDetails
		{
			get
			{
				return Get("ResearchFoodProductionDetails");
			}
		}
		public static string ResearchGathering
		{
			get
			{
				return Get("ResearchGathering");
			}
		}
		public static string ResearchGatheringDetails
		{
			get
			{
				return Get("ResearchGatheringDetails");
			}
		}
		/// <summary>
		/// GatheringMarchSpeed and MonsterMarchSpeed each have a Bonus key. Plain MarchSpeed below
		/// has only a name and Details, so a Bonus text cannot be assumed for every march-speed
		/// entry.
		/// </summary>
		public static string ResearchGatheringMarchSpeed
		{
			get
			{
				return Get("ResearchGatheringMarchSpeed");
			}
		}
		public static string ResearchGatheringMarchSpeedBonus
		{
			get
			{
				return Get("ResearchGatheringMarchSpeedBonus");
			}
		}
		public static string ResearchGatheringMarchSpeedDetails
		{
			get
			{
				return Get("ResearchGatheringMarchSpeedDetails");
			}
		}
		public static string ResearchGoldGathering
		{
			get
			{
				return Get("ResearchGoldGathering");
			}
		}
		public static string ResearchGoldGatheringDetails
		{
			get
			{
				return Get("ResearchGoldGatheringDetails");
			}
		}
		public static string ResearchHeavyCavalry
		{
			get
			{
				return Get("ResearchHeavyCavalry");
			}
		}
		public static string ResearchHeavyCavalryDetails
		{
			get
			{
				return Get("ResearchHeavyCavalryDetails");
			}
		}
		/// <summary>
		/// SpeedUpCurrentResearch is appended to the InProgress key as one literal. No text is
		/// joined at run time.
		/// </summary>
		public static string ResearchInProgress
		{
			get
			{
				return Get("ResearchInProgress");
			}
		}
		public static string ResearchInProgressSpeedUpCurrentResearch
		{
			get
			{
				return Get("ResearchInProgressSpeedUpCurrentResearch");
			}
		}
		public static string ResearchInfantryAttack
		{
			get
			{
				return Get("ResearchInfantryAttack");
			}
		}
		public static string ResearchInfantryAttackDetails
		{
			get
			{
				return Get("ResearchInfantryAttackDetails");
			}
		}
		public static string ResearchInfantryDefense
		{
			get
			{
				return Get("ResearchInfantryDefense");
			}
		}
		public static string ResearchInfantryDefenseDetails
		{
			get
			{
				return Get("ResearchInfantryDefenseDetails");
			}
		}
		public static string ResearchIronProduction
		{
			get
			{
				return Get("ResearchIronProduction");
			}
		}
		public static string ResearchIronProductionDetails
		{
			get
			{
				return Get("ResearchIronProductionDetails");
			}
		}
		public static string ResearchLongbowmen
		{
			get
			{
				return Get("ResearchLongbowmen");
			}
		}
		public static string ResearchLongbowmenDetails
		{
			get
			{
				return Get("ResearchLongbowmenDetails");
			}
		}
		/// <summary>
		/// The preset and slot research entries follow the trio shape. MarchSlot adds a fourth key,
		/// Notification, alongside it.
		/// </summary>
		public static string ResearchMarchPreset
		{
			get
			{
				return Get("ResearchMarchPreset");
			}
		}
		public static string ResearchMarchPresetBonus
		{
			get
			{
				return Get("ResearchMarchPresetBonus");
			}
		}
		public static string ResearchMarchPresetDetails
		{
			get
			{
				return Get("ResearchMarchPresetDetails");
			}
		}
		public static string ResearchMarchSlot
		{
			get
			{
				return Get("ResearchMarchSlot");
			}
		}
		public static string ResearchMarchSlotBonus
		{
			get
			{
				return Get("ResearchMarchSlotBonus");
			}
		}
		public static string ResearchMarchSlotDetails
		{
			get
			{
				return Get("ResearchMarchSlotDetails");
			}
		}
		public static string ResearchMarchSlotNotification
		{
			get
			{
				return Get("ResearchMarchSlotNotification");
			}
		}
		public static string ResearchMarchSpeed
		{
			get
			{
				return Get("ResearchMarchSpeed");
			}
		}
		public static string ResearchMarchSpeedDetails
		{
			get
			{
				return Get("ResearchMarchSpeedDetails");
			}
		}
		public static string ResearchMenu
		{
			get
			{
				return Get("ResearchMenu");
			}
		}
		public static string ResearchMonsterMarchSpeed
		{
			get
			{
				return Get("ResearchMonsterMarchSpeed");
			}
		}
		public static string ResearchMonsterMarchSpeedBonus
		{
			get
			{
				return Get("ResearchMonsterMarchSpeedBonus");
			}
		}
		public static string ResearchMonsterMarchSpeedDetails
		{
			get
			{
				return Get("ResearchMonsterMarchSpeedDetails");
			}
		}
		public static string ResearchMusketeers
		{
			get
			{
				return Get("ResearchMusketeers");
			}
		}
		public static string ResearchMusketeersDetails
		{
			get
			{
				return Get("ResearchMusketeersDetails");
			}
		}
		/// <summary>
		/// The digits are part of the key text and are passed unchanged. Title and Description are
		/// two separate lookups for the same pack.
		/// </summary>
		public static string ResearchPack20Description
		{
			get
			{
				return Get("ResearchPack20Description");
			}
		}
		public static string ResearchPack20Title
		{
			get
			{
				return Get("ResearchPack20Title");
			}
		}
		public static string ResearchPikemen
		{
			get
			{
				return Get("ResearchPikemen");
			}
		}
		public static string ResearchPikemenDetails
		{
			get
			{
				return Get("ResearchPikemenDetails");
			}
		}
		public static string ResearchQuests
		{
			get
			{
				return Get("ResearchQuests");
			}
		}
		/// <summary>
		/// ResearchQueueIdle is a standalone status term with no Details or Bonus companion.
		/// </summary>
		public static string ResearchQueueIdle
		{
			get
			{
				return Get("ResearchQueueIdle");
			}
		}
		public static string ResearchRangedAttack
		{
			get
			{
				return Get("ResearchRangedAttack");
			}
		}
		public static string ResearchRangedAttackDetails
		{
			get
			{
				return Get("ResearchRangedAttackDetails");
			}
		}
		public static string ResearchRangedDefense
		{
			get
			{
				return Get("ResearchRangedDefense");
			}
		}
		public static string ResearchRangedDefenseDetails
		{
			get
			{
				return Get("ResearchRangedDefenseDetails");
			}
		}
		public static string ResearchRoyalGuard
		{
			get
			{
				return Get("ResearchRoyalGuard");
			}
		}
		public static string ResearchRoyalGuardDetails
		{
			get
			{
				return Get("ResearchRoyalGuardDetails");
			}
		}
		/// <summary>
		/// Scouting is the only research entry here with both a Description key and a Details key.
		/// They are different terms, so using one in place of the other shows different text.
		/// </summary>
		public static string ResearchScouting
		{
			get
			{
				return Get("ResearchScouting");
			}
		}
		public static string ResearchScoutingDescription
		{
			get
			{
				return Get("ResearchScoutingDescription");
			}
		}
		public static string ResearchScoutingDetails
		{
			get
			{
				return Get("ResearchScoutingDetails");
			}
		}
		public static string ResearchSiegeAttack
		{
			get
			{
				return Get("ResearchSiegeAttack");
			}
		}
		public static string ResearchSiegeAttackDetails
		{
			get
			{
				return Get("ResearchSiegeAttackDetails");
			}
		}
		public static string ResearchSiegeDefense
		{
			get
			{
				return Get("ResearchSiegeDefense");
			}
		}
		public static string ResearchSiegeDefenseDetails
		{
			get
			{
				return Get("ResearchSiegeDefenseDetails");
			}
		}
		public static string ResearchSpeedBonus
		{
			get
			{
				return Get("ResearchSpeedBonus");
			}
		}
		public static string ResearchStoneProduction
		{
			get
			{
				return Get("ResearchStoneProduction");
			}
		}
		public static string ResearchStoneProductionDetails
		{
			get
			{
				return Get("ResearchStoneProductionDetails");
			}
		}
		/// <summary>
		/// Ordinal order places ResearchSuppliesActiveTime2 and its Bonus and Details before
		/// ResearchSuppliesActiveTimeBonus, since '2' sorts before 'B'. The two numbered variants
		/// are fully separate trios.
		/// </summary>
		public static string ResearchSuppliesActiveTime
		{
			get
			{
				return Get("ResearchSuppliesActiveTime");
			}
		}
		public static string ResearchSuppliesActiveTime2
		{
			get
			{
				return Get("ResearchSuppliesActiveTime2");
			}
		}
		public static string ResearchSuppliesActiveTime2Bonus
		{
			get
			{
				return Get("ResearchSuppliesActiveTime2Bonus");
			}
		}
		public static string ResearchSuppliesActiveTime2Details
		{
			get
			{
				return Get("ResearchSuppliesActiveTime2Details");
			}
		}
		public static string ResearchSuppliesActiveTimeBonus
		{
			get
			{
				return Get("ResearchSuppliesActiveTimeBonus");
			}
		}
		public static string ResearchSuppliesActiveTimeDetails
		{
			get
			{
				return Get("ResearchSuppliesActiveTimeDetails");
			}
		}
		/// <summary>
		/// SuppliesSlot1 and SuppliesSlot2 each form a full trio. A third slot would need three new
		/// properties and three terms.
		/// </summary>
		public static string ResearchSuppliesSlot1
		{
			get
			{
				return Get("ResearchSuppliesSlot1");
			}
		}
		public static string ResearchSuppliesSlot1Bonus
		{
			get
			{
				return Get("ResearchSuppliesSlot1Bonus");
			}
		}
		public static string ResearchSuppliesSlot1Details
		{
			get
			{
				return Get("ResearchSuppliesSlot1Details");
			}
		}
		public static string ResearchSuppliesSlot2
		{
			get
			{
				return Get("ResearchSuppliesSlot2");
			}
		}
		public static string ResearchSuppliesSlot2Bonus
		{
			get
			{
				return Get("ResearchSuppliesSlot2Bonus");
			}
		}
		public static string ResearchSuppliesSlot2Details
		{
			get
			{
				return Get("ResearchSuppliesSlot2Details");
			}
		}
		public static string ResearchSupplySlotNotification
		{
			get
			{
				return Get("ResearchSupplySlotNotification");
			}
		}
		public static string ResearchTemplars
		{
			get
			{
				return Get("ResearchTemplars");
			}
		}
		public static string ResearchTemplarsDetails
		{
			get
			{
				return Get("ResearchTemplarsDetails");
			}
		}
		public static string ResearchTrainingSpeed
		{
			get
			{
				return Get("ResearchTrainingSpeed");
			}
		}
		public static string ResearchTrainingSpeedDetails
		{
			get
			{
				return Get("ResearchTrainingSpeedDetails");
			}
		}
		public static string ResearchTrebuchet
		{
			get
			{
				return Get("ResearchTrebuchet");
			}
		}
		public static string ResearchTrebuchetDetails
		{
			get
			{
				return Get("ResearchTrebuchetDetails");
			}
		}
		/// <summary>
		/// TroopAttack has its own Bonus key. TroopDefense and TroopHealth below have only Debuff,
		/// DebuffBonus, DebuffDetails and Details, so code treating the three stats alike cannot
		/// rely on a Bonus property.
		/// </summary>
		public static string ResearchTroopAttack
		{
			get
			{
				return Get("ResearchTroopAttack");
			}
		}
		public static string ResearchTroopAttackBonus
		{
			get
			{
				return Get("ResearchTroopAttackBonus");
			}
		}
		public static string ResearchTroopAttackDebuff
		{
			get
			{
				return Get("ResearchTroopAttackDebuff");
			}
		}
		public static string ResearchTroopAttackDebuffBonus
		{
			get
			{
				return Get("ResearchTroopAttackDebuffBonus");
			}
		}
		public static string ResearchTroopAttackDebuffDetails
		{
			get
			{
				return Get("ResearchTroopAttackDebuffDetails");
			}
		}
		public static string ResearchTroopAttackDetails
		{
			get
			{
				return Get("ResearchTroopAttackDetails");
			}
		}
		public static string ResearchTroopDefense
		{
			get
			{
				return Get("ResearchTroopDefense");
			}
		}
		public static string ResearchTroopDefenseDebuff
		{
			get
			{
				return Get("ResearchTroopDefenseDebuff");
			}
		}
		public static string ResearchTroopDefenseDebuffBonus
		{
			get
			{
				return Get("ResearchTroopDefenseDebuffBonus");
			}
		}
		public static string ResearchTroopDefenseDebuffDetails
		{
			get
			{
				return Get("ResearchTroopDefenseDebuffDetails");
			}
		}
		public static string ResearchTroopDefenseDetails
		{
			get
			{
				return Get("ResearchTroopDefenseDetails");
			}
		}
		public static string ResearchTroopHealth
		{
			get
			{
				return Get("ResearchTroopHealth");
			}
		}
		public static string ResearchTroopHealthDebuff
		{
			get
			{
				return Get("ResearchTroopHealthDebuff");
			}
		}
		public static string ResearchTroopHealthDebuffBonus
		{
			get
			{
				return Get("ResearchTroopHealthDebuffBonus");
			}
		}
		public static string ResearchTroopHealthDebuffDetails
		{
			get
			{
				return Get("ResearchTroopHealthDebuffDetails");
			}
		}
		public static string ResearchTroopHealthDetails
		{
			get
			{
				return Get("ResearchTroopHealthDetails");
			}
		}
		/// <summary>
		/// TroopLoad has only the name and Details pair and no debuff keys, unlike the three stats
		/// above it.
		/// </summary>
		public static string ResearchTroopLoad
		{
			get
			{
				return Get("ResearchTroopLoad");
			}
		}
		public static string ResearchTroopLoadDetails
		{
			get
			{
				return Get("ResearchTroopLoadDetails");
			}
		}
		public static string ResearchWarElephants
		{
			get
			{
				return Get("ResearchWarElephants");
			}
		}
		public static string ResearchWarElephantsDetails
		{
			get
			{
				return Get("ResearchWarElephantsDetails");
			}
		}
		public static string ResearchWonderRallyCapacity
		{
			get
			{
				return Get("ResearchWonderRallyCapacity");
			}
		}
		public static string ResearchWonderRallyCapacityBonus
		{
			get
			{
				return Get("ResearchWonderRallyCapacityBonus");
			}
		}
		public static string ResearchWonderRallyCapacityDetails
		{
			get
			{
				return Get("ResearchWonderRallyCapacityDetails");
			}
		}
		public static string ResearchWoodProduction
		{
			get
			{
				return Get("ResearchWoodProduction");
			}
		}
		public static string ResearchWoodProductionDetails
		{
			get
			{
				return Get("ResearchWoodProductionDetails");
			}
		}
		/// <summary>
		/// Researches is a separate key from Research. It sorts after ResearchWoodProductionDetails
		/// because ordinal comparison places lowercase 'e' after uppercase 'W'.
		/// </summary>
		public static string Researches
		{
			get
			{
				return Get("Researches");
			}
		}
		/// <summary>
		/// The hero preset reset uses a ConfirmationDescription, an Item and an ItemDescription.
		/// The march preset below repeats the same three suffixes with its own keys.
		/// </summary>
		public static string ResetHeroPresetConfirmationDescription
		{
			get
			{
				return Get("ResetHeroPresetConfirmationDescription");
			}
		}
		public static string ResetHeroPresetItem
		{
			get
			{
				return Get("ResetHeroPresetItem");
			}
		}
		public static string ResetHeroPresetItemDescription
		{
			get
			{
				return Get("ResetHeroPresetItemDescription");
			}
		}
		/// <summary>
		/// The skill-tree reset has a confirmation pair (Description and Title), an item pair, and
		/// a modal pair read after the action.
		/// </summary>
		public static string ResetHeroSkillTreeConfirmationDescription
		{
			get
			{
				return Get("ResetHeroSkillTreeConfirmationDescription");
			}
		}
		public static string ResetHeroSkillTreeConfirmationTitle
		{
			get
			{
				return Get("ResetHeroSkillTreeConfirmationTitle");
			}
		}
		public static string ResetHeroSkillTreeItem
		{
			get
			{
				return Get("ResetHeroSkillTreeItem");
			}
		}
		public static string ResetHeroSkillTreeItemDescription
		{
			get
			{
				return Get("ResetHeroSkillTreeItemDescription");
			}
		}
		/// <summary>
		/// This literal is passed as spelled. A term stored under any other spelling would not be
		/// matched by this getter.
		/// </summary>
		public static string ResetHeroSkillTreeModalDescriptionSuccesful
		{
			get
			{
				return Get("ResetHeroSkillTreeModalDescriptionSuccesful");
			}
		}
		public static string ResetHeroSkillTreeModalTitle
		{
			get
			{
				return Get("ResetHeroSkillTreeModalTitle");
			}
		}
		public static string ResetMarchPresetConfirmationDescription
		{
			get
			{
				return Get("ResetMarchPresetConfirmationDescription");
			}
		}
		public static string ResetMarchPresetItem
		{
			get
			{
				return Get("ResetMarchPresetItem");
			}
		}
		public static string ResetMarchPresetItemDescription
		{
			get
			{
				return Get("ResetMarchPresetItemDescription");
			}
		}
		/// <summary>
		/// ResetPassword shares the Reset prefix but is an unrelated account term that sorts in
		/// among the preset keys.
		/// </summary>
		public static string ResetPassword
		{
			get
			{
				return Get("ResetPassword");
			}
		}
		/// <summary>
		/// ResetPresetButton and SavePresetButton are separate button labels. SaveHeroPresetSuccess
		/// further down is its own message term.
		/// </summary>
		public static string ResetPresetButton
		{
			get
			{
				return Get("ResetPresetButton");
			}
		}
		public static string ResourceGatheringReportTitle
		{
			get
			{
				return Get("ResourceGatheringReportTitle");
			}
		}
		public static string ResourceHelpCapacity
		{
			get
			{
				return Get("ResourceHelpCapacity");
			}
		}
		/// <summary>
		/// ResourcePack1 to ResourcePack3 each pair a Title with a Description. The number is part
		/// of each literal, so every pack is its own pair of lookups.
		/// </summary>
		public static string ResourcePack1Description
		{
			get
			{
				return Get("ResourcePack1Description");
			}
		}
		public static string ResourcePack1Title
		{
			get
			{
				return Get("ResourcePack1Title");
			}
		}
		public static string ResourcePack2Description
		{
			get
			{
				return Get("ResourcePack2Description");
			}
		}
		public static string ResourcePack2Title
		{
			get
			{
				return Get("ResourcePack2Title");
			}
		}
		public static string ResourcePack3Description
		{
			get
			{
				return Get("ResourcePack3Description");
			}
		}
		public static string ResourcePack3Title
		{
			get
			{
				return Get("ResourcePack3Title");
			}
		}
		/// <summary>
		/// ResourceQuantity and ResourceTileOwner are singular-prefixed keys, distinct from the
		/// plural Resources keys that follow.
		/// </summary>
		public static string ResourceQuantity
		{
			get
			{
				return Get("ResourceQuantity");
			}
		}
		public static string ResourceTileOwner
		{
			get
			{
				return Get("ResourceTileOwner");
			}
		}
		public static string Resources
		{
			get
			{
				return Get("Resources");
			}
		}
		/// <summary>
		/// Delivered and Received each have a short label and a longer Message key. Both halves
		/// must exist as terms for the two texts to appear.
		/// </summary>
		public static string ResourcesDelivered
		{
			get
			{
				return Get("ResourcesDelivered");
			}
		}
		public static string ResourcesDeliveredMessage
		{
			get
			{
				return Get("ResourcesDeliveredMessage");
			}
		}
		public static string ResourcesLoad
		{
			get
			{
				return Get("ResourcesLoad");
			}
		}
		public static string ResourcesPackItem
		{
			get
			{
				return Get("ResourcesPackItem");
			}
		}
		public static string ResourcesPackItemDetails
		{
			get
			{
				return Get("ResourcesPackItemDetails");
			}
		}
		public static string ResourcesReceived
		{
			get
			{
				return Get("ResourcesReceived");
			}
		}
		public static string ResourcesReceivedMessage
		{
			get
			{
				return Get("ResourcesReceivedMessage");
			}
		}
		/// <summary>
		/// ReturnPack20 sorts before ReturnPack5 because ordinal comparison looks at '2' against
		/// '5', not at the numeric value. Each pack has its own Title and Description keys.
		/// </summary>
		public static string ReturnPack20Description
		{
			get
			{
				return Get("ReturnPack20Description");
			}
		}
		public static string ReturnPack20Title
		{
			get
			{
				return Get("ReturnPack20Title");
			}
		}
		public static string ReturnPack5Description
		{
			get
			{
				return Get("ReturnPack5Description");
			}
		}
		public static string ReturnPack5Title
		{
			get
			{
				return Get("ReturnPack5Title");
			}
		}
		/// <summary>
		/// Returning and ReturningTo are two separate terms. Choosing one over the other is the
		/// caller's decision, not this class's.
		/// </summary>
		public static string Returning
		{
			get
			{
				return Get("Returning");
			}
		}
		public static string ReturningTo
		{
			get
			{
				return Get("ReturningTo");
			}
		}
		/// <summary>
		/// Rewards and RewardsText are distinct keys, so the short label and the longer text are
		/// translated separately.
		/// </summary>
		public static string Rewards
		{
			get
			{
				return Get("Rewards");
			}
		}
		public static string RewardsText
		{
			get
			{
				return Get("RewardsText");
			}
		}
		/// <summary>
		/// RobinHood and SherwoodForest are ordinary keys read through Get like every label here.
		/// </summary>
		public static string RobinHood
		{
			get
			{
				return Get("RobinHood");
			}
		}
		/// <summary>
		/// The language-named entries Romanian, Russian and SerboCroatian are ordinary keys.
		/// Nothing in this class treats them differently from other labels.
		/// </summary>
		public static string Romanian
		{
			get
			{
				return Get("Romanian");
			}
		}
		/// <summary>
		/// The literal is passed exactly as spelled. Lookup depends on that exact text.
		/// </summary>
		public static string RullingCity
		{
			get
			{
				return Get("RullingCity");
			}
		}
		public static string Russian
		{
			get
			{
				return Get("Russian");
			}
		}
		public static string SaveHeroPresetSuccess
		{
			get
			{
				return Get("SaveHeroPresetSuccess");
			}
		}
		public static string SavePresetButton
		{
			get
			{
				return Get("SavePresetButton");
			}
		}
		/// <summary>
		/// Scout, ScoutAt and ScoutingAt are three separate terms despite the shared stem. Each
		/// getter reads only its own key.
		/// </summary>
		public static string Scout
		{
			get
			{
				return Get("Scout");
			}
		}
		public static string ScoutAt
		{
			get
			{
				return Get("ScoutAt");
			}
		}
		public static string ScoutModalInfo
		{
			get
			{
				return Get("ScoutModalInfo");
			}
		}
		public static string ScoutModalTip
		{
			get
			{
				return Get("ScoutModalTip");
			}
		}
		/// <summary>
		/// The four ScoutReport keys are separate section labels, each a lookup of its own.
		/// </summary>
		public static string ScoutReportBuildings
		{
			get
			{
				return Get("ScoutReportBuildings");
			}
		}
		public static string ScoutReportRalliedTroops
		{
			get
			{
				return Get("ScoutReportRalliedTroops");
			}
		}
		public static string ScoutReportReinforcingPlayers
		{
			get
			{
				return Get("ScoutReportReinforcingPlayers");
			}
		}
		public static string ScoutReportReinforcingTroops
		{
			get
			{
				return Get("ScoutReportReinforcingTroops");
			}
		}
		public static string ScoutReturnedInformation
		{
			get
			{
				return Get("ScoutReturnedInformation");
			}
		}
		/// <summary>
		/// SubTitle here has a capital T, unlike the Subtitle suffix of the notification keys. The
		/// literal is passed unchanged, so it must stay as written.
		/// </summary>
		public static string ScoutReturnedSubTitle
		{
			get
			{
				return Get("ScoutReturnedSubTitle");
			}
		}
		public static string ScoutingAt
		{
			get
			{
				return Get("ScoutingAt");
			}
		}
		/// <summary>
		/// Search, SearchForNameOrAcronymAlliance, SearchJoinAlliancePage and SearchOnMap are
		/// independent terms. Sharing the Search prefix links nothing at run time.
		/// </summary>
		public static string Search
		{
			get
			{
				return Get("Search");
			}
		}
		public static string SearchForNameOrAcronymAlliance
		{
			get
			{
				return Get("SearchForNameOrAcronymAlliance");
			}
		}
		public static string SearchJoinAlliancePage
		{
			get
			{
				return Get("SearchJoinAlliancePage");
			}
		}
		public static string SearchOnMap
		{
			get
			{
				return Get("SearchOnMap");
			}
		}
		/// <summary>
		/// SecondDay and SecretGift each form a push Subtitle/TickerText pair, like the
		/// reinforcement and research notifications.
		/// </summary>
		public static string SecondDayPushNotificationSubtitle
		{
			get
			{
				return Get("SecondDayPushNotificationSubtitle");
			}
		}
		public static string SecondDayPushNotificationTickerText
		{
			get
			{
				return Get("SecondDayPushNotificationTickerText");
			}
		}
		public static string SecretGiftPushNotificationSubtitle
		{
			get
			{
				return Get("SecretGiftPushNotificationSubtitle");
			}
		}
		public static string SecretGiftPushNotificationTickerText
		{
			get
			{
				return Get("SecretGiftPushNotificationTickerText");
			}
		}
		/// <summary>
		/// SecureAccount and SecureAccountDescription form a label and description pair of separate
		/// keys.
		/// </summary>
		public static string SecureAccount
		{
			get
			{
				return Get("SecureAccount");
			}
		}
		public static string SecureAccountDescription
		{
			get
			{
				return Get("SecureAccountDescription");
			}
		}
		public static string SeeEnemy
		{
			get
			{
				return Get("SeeEnemy");
			}
		}
		public static string SeeOnMapButton
		{
			get
			{
				return Get("SeeOnMapButton");
			}
		}
		public static string Select
		{
			get
			{
				return Get("Select");
			}
		}
		/// <summary>
		/// Worked mapping: the key "Select Troops" becomes Select_Troops. It sorts after Select and
		/// before SelectAccount… because a space sorts before 'A'. SelectTroopsWindowTitle is yet
		/// another key.
		/// </summary>
		public static string Select_Troops
		{
			get
			{
				return Get("Select Troops");
			}
		}
		/// <summary>
		/// The SelectAccount keys combine a provider (Facebook, GooglePlay or Mobile) with Confirm,
		/// Info1 or Info2. Every combination is its own literal and its own lookup.
		/// </summary>
		public static string SelectAccountConnectivityInfo2
		{
			get
			{
				return Get("SelectAccountConnectivityInfo2");
			}
		}
		public static string SelectAccountFacebookConfirm
		{
			get
			{
				return Get("SelectAccountFacebookConfirm");
			}
		}
		public static string SelectAccountFacebookInfo1
		{
			get
			{
				return Get("SelectAccountFacebookInfo1");
			}
		}
		public static string SelectAccountGooglePlayConfirm
		{
			get
			{
				return Get("SelectAccountGooglePlayConfirm");
			}
		}
		public static string SelectAccountGooglePlayInfo1
		{
			get
			{
				return Get("SelectAccountGooglePlayInfo1");
			}
		}
		public static string SelectAccountMobileConfirm
		{
			get
			{
				return Get("SelectAccountMobileConfirm");
			}
		}
		public static string SelectAccountMobileFacebookInfo2
		{
			get
			{
				return Get("SelectAccountMobileFacebookInfo2");
			}
		}
		public static string SelectAccountMobileGooglePlayInfo2
		{
			get
			{
				return Get("SelectAccountMobileGooglePlayInfo2");
			}
		}
		public static string SelectAccountMobileInfo1
		{
			get
			{
				return Get("SelectAccountMobileInfo1");
			}
		}
		public static string SelectTroopsWindowTitle
		{
			get
			{
				return Get("SelectTroopsWindowTitle");
			}
		}
		public static string SelectUserAvatar
		{
			get
			{
				return Get("SelectUserAvatar");
			}
		}
		/// <summary>
		/// The key "Semibold-Reference" has a hyphen, so the name uses Semibold_Reference. This
		/// matches the Regular entries above.
		/// </summary>
		public static string Semibold_Reference
		{
			get
			{
				return Get("Semibold-Reference");
			}
		}
		/// <summary>
		/// Worked mapping: each of the four spaces in the key becomes an underscore, and the
		/// lowercase words stay lowercase. SendReinforcements further down is a different key and a
		/// different term.
		/// </summary>
		public static string Send_reinforcements_to_your_ally
		{
			get
			{
				return Get("Send reinforcements to your ally");
			}
		}
		public static string SendGift
		{
			get
			{
				return Get("SendGift");
			}
		}
		/// <summary>
		/// The three SendMessage keys name the screen they belong to: message editor, chat window
		/// and castle pop-up. The same visible word can therefore be translated differently in each
		/// place.
		/// </summary>
		public static string SendMessageButtonMessageEditor
		{
			get
			{
				return Get("SendMessageButtonMessageEditor");
			}
		}
		public static string SendMessageChatWindow
		{
			get
			{
				return Get("SendMessageChatWindow");
			}
		}
		public static string SendMessagePlayerProfileCastlePopUP
		{
			get
			{
				return Get("SendMessagePlayerProfileCastlePopUP");
			}
		}
		public static string SendReinforcements
		{
			get
			{
				return Get("SendReinforcements");
			}
		}
		public static string SendReinforcementsHome
		{
			get
			{
				return Get("SendReinforcementsHome");
			}
		}
		/// <summary>
		/// The sent-home pop-up has its own Message and Title keys, separate from
		/// SendReinforcementsHome just above and from ReinforcementsSentHome… earlier.
		/// </summary>
		public static string SendReinforcementsHomePopUpMessage
		{
			get
			{
				return Get("SendReinforcementsHomePopUpMessage");
			}
		}
		public static string SendReinforcementsHomePopUpTitle
		{
			get
			{
				return Get("SendReinforcementsHomePopUpTitle");
			}
		}
		public static string SendReply
		{
			get
			{
				return Get("SendReply");
			}
		}
		/// <summary>
		/// SendResources, SendResourcesTip and SendingResourceTo are three keys. The last uses the
		/// singular Resource, which must be kept as written.
		/// </summary>
		public static string SendResources
		{
			get
			{
				return Get("SendResources");
			}
		}
		public static string SendResourcesTip
		{
			get
			{
				return Get("SendResourcesTip");
			}
		}
		public static string SendingResourceTo
		{
			get
			{
				return Get("SendingResourceTo");
			}
		}
		public static string SerboCroatian
		{
			get
			{
				return Get("SerboCroatian");
			}
		}
		/// <summary>
		/// Share and ShareCodeSocial are separate labels, each looked up on its own.
		/// </summary>
		public static string Share
		{
			get
			{
				return Get("Share");
			}
		}
		public static string ShareCodeSocial
		{
			get
			{
				return Get("ShareCodeSocial");
			}
		}
		public static string SherwoodForest
		{
			get
			{
				return Get("SherwoodForest");
			}
		}
		/// <summary>
		/// Shield activation has a notification Text and Title pair, while deactivation uses Report
		/// description keys.
		/// </summary>
		public static string ShieldActivatedNotificationText
		{
			get
			{
				return Get("ShieldActivatedNotificationText");
			}
		}
		public static string ShieldActivatedNotificationTitle
		{
			get
			{
				return Get("ShieldActivatedNotificationTitle");
			}
		}
		public static string ShieldDeactivatedReportDescription
		{
			get
			{
				return Get("ShieldDeactivatedReportDescription");
			}
		}
		/// <summary>
		/// NoShieldType is a separate key from ShieldDeactivatedReportDescription. Choosing between
		/// the two texts is up to the caller, as this getter always reads this one key.
		/// </summary>
		public static string ShieldDeactivatedReportDescriptionNoShieldType
		{
			get
			{
				return Get("ShieldDeactivatedReportDescriptionNoShieldType");
			}
		}
	}
}
