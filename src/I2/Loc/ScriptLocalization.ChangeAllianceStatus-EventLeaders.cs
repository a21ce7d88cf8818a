/*
 * Exposes a range of localized interface strings as static read-only properties, each handing one
 * fixed key string to Get and returning whatever Get produces for it. The file keeps no fields or
 * other state, so every read makes a fresh call, and the properties can be read in any order
 * without affecting one another. The string literal passed to Get, not the property name, decides
 * which entry is looked up. Members follow the ordinal (character-code) order of their keys, from
 * ChangeAllianceStatus to EventLeaders.
 */
using UnityEngine;
using System.Runtime.CompilerServices;

namespace I2.Loc
{
	public static partial class ScriptLocalization
	{
		/// <summary>
		/// Every property below has the same shape: a static getter with no setter, whose body is a
		/// single call to Get with a string literal. Callers cannot assign text through these
		/// members and can only read what Get returns.
		/// </summary>
		public static string ChangeAllianceStatus
		{
			get
			{
				// Nothing is cached here. A caller that stores the returned string keeps that
				// exact value and will see a later result of Get only by reading the property
				// again.
				return Get("ChangeAllianceStatus");
			}
		}

		public static string ChangeCountryFlag
		{
			get
			{
				return Get("ChangeCountryFlag");
			}
		}

		public static string ChangeLanguage
		{
			get
			{
				return Get("ChangeLanguage");
			}
		}

		public static string ChangeName
		{
			get
			{
				return Get("ChangeName");
			}
		}

		/// <summary>
		/// The error and success texts for renaming are separate keys, so each can change in the
		/// table without affecting the other. The code that shows them decides which of the two to
		/// read.
		/// </summary>
		public static string ChangeNameErrorMessage
		{
			get
			{
				return Get("ChangeNameErrorMessage");
			}
		}

		public static string ChangeNameSuccessMessage
		{
			get
			{
				return Get("ChangeNameSuccessMessage");
			}
		}

		public static string ChangePlayerNameItemMissing
		{
			get
			{
				return Get("ChangePlayerNameItemMissing");
			}
		}

		public static string ChangePlayerNameUseItemInfo
		{
			get
			{
				return Get("ChangePlayerNameUseItemInfo");
			}
		}

		public static string ChangePlayerSideCurrentStatus
		{
			get
			{
				return Get("ChangePlayerSideCurrentStatus");
			}
		}

		public static string ChangePlayerSideItemDescription
		{
			get
			{
				return Get("ChangePlayerSideItemDescription");
			}
		}

		public static string ChangePlayerSideItemMissing
		{
			get
			{
				return Get("ChangePlayerSideItemMissing");
			}
		}

		/// <summary>
		/// ChangePlayerSideItemModalDescription sits between ChangePlayerSideItemMissing and
		/// ChangePlayerSideItemName because ordering is by character code: "Mo" sorts after "Mi"
		/// and before "N".
		/// </summary>
		public static string ChangePlayerSideItemModalDescription
		{
			get
			{
				return Get("ChangePlayerSideItemModalDescription");
			}
		}

		public static string ChangePlayerSideItemName
		{
			get
			{
				return Get("ChangePlayerSideItemName");
			}
		}

		/// <summary>
		/// The SelectStatus, UseItemInfo and Window keys follow the Item keys only because 'S', 'U'
		/// and 'W' sort after 'I'. Nothing in the code groups these ten ChangePlayerSide members
		/// beyond their shared key prefix.
		/// </summary>
		public static string ChangePlayerSideSelectStatus
		{
			get
			{
				return Get("ChangePlayerSideSelectStatus");
			}
		}

		public static string ChangePlayerSideUseItemInfo
		{
			get
			{
				return Get("ChangePlayerSideUseItemInfo");
			}
		}

		public static string ChangePlayerSideWindowDescription
		{
			get
			{
				return Get("ChangePlayerSideWindowDescription");
			}
		}

		public static string ChangePlayerSideWindowInfo
		{
			get
			{
				return Get("ChangePlayerSideWindowInfo");
			}
		}

		public static string ChangePlayerSideWindowTitle
		{
			get
			{
				return Get("ChangePlayerSideWindowTitle");
			}
		}

		public static string ChangePresetNameDescription
		{
			get
			{
				return Get("ChangePresetNameDescription");
			}
		}

		public static string ChangePresetNameTitle
		{
			get
			{
				return Get("ChangePresetNameTitle");
			}
		}

		public static string ChangeRank
		{
			get
			{
				return Get("ChangeRank");
			}
		}

		public static string CharsLeft
		{
			get
			{
				return Get("CharsLeft");
			}
		}

		/// <summary>
		/// Chat is a prefix of every ChatDefault, ChatLanguage and ChatLoading key, and a shorter
		/// key that is a prefix of a longer one always sorts first in ordinal order.
		/// </summary>
		public static string Chat
		{
			get
			{
				return Get("Chat");
			}
		}

		public static string ChatDefaultMessage
		{
			get
			{
				return Get("ChatDefaultMessage");
			}
		}

		public static string ChatDefaultMessageOwner
		{
			get
			{
				return Get("ChatDefaultMessageOwner");
			}
		}

		public static string ChatLanguageTabTooltip
		{
			get
			{
				return Get("ChatLanguageTabTooltip");
			}
		}

		/// <summary>
		/// The three ChatLoading keys differ only in their middle word (Alliance, Kingdom,
		/// Language). Each is its own literal, so no single key covers all three.
		/// </summary>
		public static string ChatLoadingAllianceChatMessage
		{
			get
			{
				return Get("ChatLoadingAllianceChatMessage");
			}
		}

		public static string ChatLoadingKingdomChatMessage
		{
			get
			{
				return Get("ChatLoadingKingdomChatMessage");
			}
		}

		public static string ChatLoadingLanguageChatMessage
		{
			get
			{
				return Get("ChatLoadingLanguageChatMessage");
			}
		}

		public static string Chests
		{
			get
			{
				return Get("Chests");
			}
		}

		/// <summary>
		/// Chinese, ChineseSimplified and ChineseTraditional are three independent keys. Reading
		/// one never falls back to another in this code, and the bare key sorts first because it is
		/// a prefix of the other two.
		/// </summary>
		public static string Chinese
		{
			get
			{
				return Get("Chinese");
			}
		}

		public static string ChineseSimplified
		{
			get
			{
				return Get("ChineseSimplified");
			}
		}

		public static string ChineseTraditional
		{
			get
			{
				return Get("ChineseTraditional");
			}
		}

		public static string ChooseAllianceAcronym
		{
			get
			{
				return Get("ChooseAllianceAcronym");
			}
		}

		public static string ChooseAllianceName
		{
			get
			{
				return Get("ChooseAllianceName");
			}
		}

		public static string City
		{
			get
			{
				return Get("City");
			}
		}

		public static string CityBonuses
		{
			get
			{
				return Get("CityBonuses");
			}
		}

		/// <summary>
		/// The five City...Capacity keys each name one resource in their literal. Adding a resource
		/// means adding a property with a new literal, since nothing here builds keys from parts.
		/// </summary>
		public static string CityFoodCapacity
		{
			get
			{
				return Get("CityFoodCapacity");
			}
		}

		public static string CityOreCapacity
		{
			get
			{
				return Get("CityOreCapacity");
			}
		}

		public static string CityQuests
		{
			get
			{
				return Get("CityQuests");
			}
		}

		public static string CitySilverCapacity
		{
			get
			{
				return Get("CitySilverCapacity");
			}
		}

		public static string CityStoneCapacity
		{
			get
			{
				return Get("CityStoneCapacity");
			}
		}

		public static string CityWoodCapacity
		{
			get
			{
				return Get("CityWoodCapacity");
			}
		}

		/// <summary>
		/// ClearAllButton comes before ClearButton because after the shared "Clear" the next
		/// characters are 'A' and 'B'.
		/// </summary>
		public static string ClearAllButton
		{
			get
			{
				return Get("ClearAllButton");
			}
		}

		public static string ClearButton
		{
			get
			{
				return Get("ClearButton");
			}
		}

		public static string ClearExpiredGifts
		{
			get
			{
				return Get("ClearExpiredGifts");
			}
		}

		public static string Close
		{
			get
			{
				return Get("Close");
			}
		}

		public static string CloseGameMessagePopUp
		{
			get
			{
				return Get("CloseGameMessagePopUp");
			}
		}

		public static string CloseGameTitlePopUp
		{
			get
			{
				return Get("CloseGameTitlePopUp");
			}
		}

		/// <summary>
		/// Closed follows CloseGameMessagePopUp and CloseGameTitlePopUp because ordinal order
		/// compares 'G' (0x47) with 'd' (0x64) and puts the uppercase letter first. A
		/// case-insensitive sort would put Closed before them, so new members should be placed by
		/// character code.
		/// </summary>
		public static string Closed
		{
			get
			{
				return Get("Closed");
			}
		}

		public static string Collect
		{
			get
			{
				return Get("Collect");
			}
		}

		public static string CollectAll
		{
			get
			{
				return Get("CollectAll");
			}
		}

		public static string CollectAllQuestsButtonDescription
		{
			get
			{
				return Get("CollectAllQuestsButtonDescription");
			}
		}

		public static string CollectGifts
		{
			get
			{
				return Get("CollectGifts");
			}
		}

		public static string CollectGiftsInfoTip
		{
			get
			{
				return Get("CollectGiftsInfoTip");
			}
		}

		public static string CollectGiftsTitle
		{
			get
			{
				return Get("CollectGiftsTitle");
			}
		}

		/// <summary>
		/// The digits inside this key are part of the literal only. The property passes them to Get
		/// unchanged and does no time arithmetic.
		/// </summary>
		public static string CollectIn24Hours
		{
			get
			{
				return Get("CollectIn24Hours");
			}
		}

		public static string CollectReward
		{
			get
			{
				return Get("CollectReward");
			}
		}

		public static string CollectSecretGiftButton
		{
			get
			{
				return Get("CollectSecretGiftButton");
			}
		}

		public static string CollectSecretGiftConfirmation
		{
			get
			{
				return Get("CollectSecretGiftConfirmation");
			}
		}

		public static string CollectSecretGiftWindow
		{
			get
			{
				return Get("CollectSecretGiftWindow");
			}
		}

		public static string Combat
		{
			get
			{
				return Get("Combat");
			}
		}

		public static string ComingSoon
		{
			get
			{
				return Get("ComingSoon");
			}
		}

		public static string ComingSoonTooltip
		{
			get
			{
				return Get("ComingSoonTooltip");
			}
		}

		public static string CommonDailyQuest
		{
			get
			{
				return Get("CommonDailyQuest");
			}
		}

		public static string CompleteQuestButton
		{
			get
			{
				return Get("CompleteQuestButton");
			}
		}

		/// <summary>
		/// CompletedQuest and CompletedQuests are separate singular and plural keys. Nothing here
		/// chooses between them by count, so the caller must read the one it needs.
		/// </summary>
		public static string CompletedQuest
		{
			get
			{
				return Get("CompletedQuest");
			}
		}

		public static string CompletedQuests
		{
			get
			{
				return Get("CompletedQuests");
			}
		}

		public static string ComposeNewMessageWindow
		{
			get
			{
				return Get("ComposeNewMessageWindow");
			}
		}

		public static string ConditionsNotMet
		{
			get
			{
				return Get("ConditionsNotMet");
			}
		}

		public static string Confirm
		{
			get
			{
				return Get("Confirm");
			}
		}

		/// <summary>
		/// ConfirmPassword precedes ConfirmationAtackWonder because after the shared "Confirm" the
		/// character 'P' (0x50) sorts before 'a' (0x61).
		/// </summary>
		public static string ConfirmPassword
		{
			get
			{
				return Get("ConfirmPassword");
			}
		}

		public static string ConfirmationAtackWonder
		{
			get
			{
				return Get("ConfirmationAtackWonder");
			}
		}

		public static string ConfirmationGetItemMessage
		{
			get
			{
				return Get("ConfirmationGetItemMessage");
			}
		}

		public static string ConfirmationGetItemTitle
		{
			get
			{
				return Get("ConfirmationGetItemTitle");
			}
		}

		public static string Congratulations
		{
			get
			{
				return Get("Congratulations");
			}
		}

		public static string Connect
		{
			get
			{
				return Get("Connect");
			}
		}

		/// <summary>
		/// The Facebook and Google Play connect texts come from distinct keys. Changing the literal
		/// for one platform leaves the other's lookup untouched.
		/// </summary>
		public static string ConnectFacebookGameOptions
		{
			get
			{
				return Get("ConnectFacebookGameOptions");
			}
		}

		public static string ConnectGooglePlayGameOptions
		{
			get
			{
				return Get("ConnectGooglePlayGameOptions");
			}
		}

		public static string ConnectGooglePlayPopUp
		{
			get
			{
				return Get("ConnectGooglePlayPopUp");
			}
		}

		public static string ConnectToFacebook
		{
			get
			{
				return Get("ConnectToFacebook");
			}
		}

		/// <summary>
		/// The ConnectToGoogle keys come in Description/Title pairs for LooseAccount, NewGame and
		/// OtherAccount, six keys in all. Each half of a pair is read through its own property.
		/// </summary>
		public static string ConnectToGoogleLooseAccountDescription
		{
			get
			{
				return Get("ConnectToGoogleLooseAccountDescription");
			}
		}

		public static string ConnectToGoogleLooseAccountTitle
		{
			get
			{
				return Get("ConnectToGoogleLooseAccountTitle");
			}
		}

		public static string ConnectToGoogleNewGameDescription
		{
			get
			{
				return Get("ConnectToGoogleNewGameDescription");
			}
		}

		public static string ConnectToGoogleNewGameTitle
		{
			get
			{
				return Get("ConnectToGoogleNewGameTitle");
			}
		}

		public static string ConnectToGoogleOtherAccountDescription
		{
			get
			{
				return Get("ConnectToGoogleOtherAccountDescription");
			}
		}

		public static string ConnectToGoogleOtherAccountTitle
		{
			get
			{
				return Get("ConnectToGoogleOtherAccountTitle");
			}
		}

		public static string ConnectToGooglePlay
		{
			get
			{
				return Get("ConnectToGooglePlay");
			}
		}

		public static string ConnectedSuccesfulInfo1
		{
			get
			{
				return Get("ConnectedSuccesfulInfo1");
			}
		}

		public static string ConnectivityMenu
		{
			get
			{
				return Get("ConnectivityMenu");
			}
		}

		public static string ConnectivityModalInfo1
		{
			get
			{
				return Get("ConnectivityModalInfo1");
			}
		}

		public static string ConstructBuildingRuralWindowTip
		{
			get
			{
				return Get("ConstructBuildingRuralWindowTip");
			}
		}

		public static string ConstructBuildingUrbanWindowTip
		{
			get
			{
				return Get("ConstructBuildingUrbanWindowTip");
			}
		}

		public static string ConstructBuildingWindowTitle
		{
			get
			{
				return Get("ConstructBuildingWindowTitle");
			}
		}

		public static string ContactFeedbackButton
		{
			get
			{
				return Get("ContactFeedbackButton");
			}
		}

		public static string ContactFeedbackDescription
		{
			get
			{
				return Get("ContactFeedbackDescription");
			}
		}

		public static string ContactLostAccountButton
		{
			get
			{
				return Get("ContactLostAccountButton");
			}
		}

		public static string ContactLostAccountDescription
		{
			get
			{
				return Get("ContactLostAccountDescription");
			}
		}

		public static string ContactPageSubtitle
		{
			get
			{
				return Get("ContactPageSubtitle");
			}
		}

		public static string ContactPageTitle
		{
			get
			{
				return Get("ContactPageTitle");
			}
		}

		public static string ContactPaymentIssuesButton
		{
			get
			{
				return Get("ContactPaymentIssuesButton");
			}
		}

		public static string ContactPaymentIssuesDescription
		{
			get
			{
				return Get("ContactPaymentIssuesDescription");
			}
		}

		public static string ContactPlayerMessageHelp
		{
			get
			{
				return Get("ContactPlayerMessageHelp");
			}
		}

		public static string ContactPlayerMessagePredefinedText
		{
			get
			{
				return Get("ContactPlayerMessagePredefinedText");
			}
		}

		public static string ContactReportBugButton
		{
			get
			{
				return Get("ContactReportBugButton");
			}
		}

		public static string ContactReportBugDescription
		{
			get
			{
				return Get("ContactReportBugDescription");
			}
		}

		public static string Continue
		{
			get
			{
				return Get("Continue");
			}
		}

		/// <summary>
		/// The number in this key is part of the literal and is passed to Get as is. The property
		/// does not parse or use it.
		/// </summary>
		public static string ConversionPack10Description
		{
			get
			{
				return Get("ConversionPack10Description");
			}
		}

		public static string ConversionPack10Title
		{
			get
			{
				return Get("ConversionPack10Title");
			}
		}

		public static string CoordinatesCopiedConfirmationText
		{
			get
			{
				return Get("CoordinatesCopiedConfirmationText");
			}
		}

		public static string CoordinatesCopiedConfirmationTitle
		{
			get
			{
				return Get("CoordinatesCopiedConfirmationTitle");
			}
		}

		public static string CopyButton
		{
			get
			{
				return Get("CopyButton");
			}
		}

		public static string CopyCoordinates
		{
			get
			{
				return Get("CopyCoordinates");
			}
		}

		public static string Cost
		{
			get
			{
				return Get("Cost");
			}
		}

		public static string CostScouting
		{
			get
			{
				return Get("CostScouting");
			}
		}

		public static string CouponError
		{
			get
			{
				return Get("CouponError");
			}
		}

		public static string CouponMoreMenu
		{
			get
			{
				return Get("CouponMoreMenu");
			}
		}

		public static string CouponRewardsReceived
		{
			get
			{
				return Get("CouponRewardsReceived");
			}
		}

		public static string CraftCategoryRecommenedQuest
		{
			get
			{
				return Get("CraftCategoryRecommenedQuest");
			}
		}

		public static string Create
		{
			get
			{
				return Get("Create");
			}
		}

		/// <summary>
		/// The acronym and name limit texts are separate keys from ChooseAllianceAcronym and
		/// ChooseAllianceName above. They share no lookup, so editing one entry never changes the
		/// other.
		/// </summary>
		public static string CreateAllianceAcronymLimits
		{
			get
			{
				return Get("CreateAllianceAcronymLimits");
			}
		}

		public static string CreateAllianceNameLimits
		{
			get
			{
				return Get("CreateAllianceNameLimits");
			}
		}

		public static string CreateBookmarkPopupChooseLabel
		{
			get
			{
				return Get("CreateBookmarkPopupChooseLabel");
			}
		}

		public static string CreateBookmarkPopupLocation
		{
			get
			{
				return Get("CreateBookmarkPopupLocation");
			}
		}

		public static string CreateBookmarkPopupTitle
		{
			get
			{
				return Get("CreateBookmarkPopupTitle");
			}
		}

		public static string CreateNewAccount
		{
			get
			{
				return Get("CreateNewAccount");
			}
		}

		public static string CrossPromoButton
		{
			get
			{
				return Get("CrossPromoButton");
			}
		}

		public static string CurrentEvent
		{
			get
			{
				return Get("CurrentEvent");
			}
		}

		/// <summary>
		/// Czech, Danish, Dutch, English and Estonian are scattered through this range purely by
		/// key order. Nothing in this code treats the language-name keys differently from any other
		/// key.
		/// </summary>
		public static string Czech
		{
			get
			{
				return Get("Czech");
			}
		}

		public static string DailyLoyaltyPoints
		{
			get
			{
				return Get("DailyLoyaltyPoints");
			}
		}

		public static string DailyQuest
		{
			get
			{
				return Get("DailyQuest");
			}
		}

		public static string DailyQuestFinishedNotificationDescription
		{
			get
			{
				return Get("DailyQuestFinishedNotificationDescription");
			}
		}

		public static string DailyQuestFinishedNotificationTitle
		{
			get
			{
				return Get("DailyQuestFinishedNotificationTitle");
			}
		}

		public static string DailyQuestRefreshQuestsTimer
		{
			get
			{
				return Get("DailyQuestRefreshQuestsTimer");
			}
		}

		public static string DailyQuestStartButton
		{
			get
			{
				return Get("DailyQuestStartButton");
			}
		}

		public static string DailyQuestTip
		{
			get
			{
				return Get("DailyQuestTip");
			}
		}

		public static string DailyQuests
		{
			get
			{
				return Get("DailyQuests");
			}
		}

		/// <summary>
		/// Digits and capitals inside this key are literal characters of the key string. Get
		/// receives them exactly as written.
		/// </summary>
		public static string DailyReward2XButtonInfo
		{
			get
			{
				return Get("DailyReward2XButtonInfo");
			}
		}

		public static string DailyRewardLikeButton
		{
			get
			{
				return Get("DailyRewardLikeButton");
			}
		}

		public static string DailyRewardLikeFacebookWatchAdInfo
		{
			get
			{
				return Get("DailyRewardLikeFacebookWatchAdInfo");
			}
		}

		public static string DailyRewardPushNotificationSubtitle
		{
			get
			{
				return Get("DailyRewardPushNotificationSubtitle");
			}
		}

		public static string DailyRewardPushNotificationTickerText
		{
			get
			{
				return Get("DailyRewardPushNotificationTickerText");
			}
		}

		public static string DailyRewardWatchAdInfo
		{
			get
			{
				return Get("DailyRewardWatchAdInfo");
			}
		}

		public static string DailyRewards
		{
			get
			{
				return Get("DailyRewards");
			}
		}

		public static string DailyRewardsDaysInARow
		{
			get
			{
				return Get("DailyRewardsDaysInARow");
			}
		}

		public static string DailyRewardsInfoText
		{
			get
			{
				return Get("DailyRewardsInfoText");
			}
		}

		public static string Danish
		{
			get
			{
				return Get("Danish");
			}
		}

		/// <summary>
		/// Day and Days are separate keys for the singular and plural forms. No code here selects a
		/// form from a number, so callers pick the property to read.
		/// </summary>
		public static string Day
		{
			get
			{
				return Get("Day");
			}
		}

		public static string Days
		{
			get
			{
				return Get("Days");
			}
		}

		public static string Defeat
		{
			get
			{
				return Get("Defeat");
			}
		}

		public static string DefendAllianceHomePageMessage
		{
			get
			{
				return Get("DefendAllianceHomePageMessage");
			}
		}

		public static string DefendAllianceHomePageTitle
		{
			get
			{
				return Get("DefendAllianceHomePageTitle");
			}
		}

		public static string Defender
		{
			get
			{
				return Get("Defender");
			}
		}

		public static string DefenderName
		{
			get
			{
				return Get("DefenderName");
			}
		}

		public static string Delete
		{
			get
			{
				return Get("Delete");
			}
		}

		public static string DeleteBookmarkConfirmation
		{
			get
			{
				return Get("DeleteBookmarkConfirmation");
			}
		}

		public static string Demolish
		{
			get
			{
				return Get("Demolish");
			}
		}

		public static string DemolishPopUpTitle
		{
			get
			{
				return Get("DemolishPopUpTitle");
			}
		}

		public static string DemoteMembers
		{
			get
			{
				return Get("DemoteMembers");
			}
		}

		public static string Destination
		{
			get
			{
				return Get("Destination");
			}
		}

		public static string Disconnect
		{
			get
			{
				return Get("Disconnect");
			}
		}

		public static string Downloading
		{
			get
			{
				return Get("Downloading");
			}
		}

		public static string Dragon
		{
			get
			{
				return Get("Dragon");
			}
		}

		public static string Draw
		{
			get
			{
				return Get("Draw");
			}
		}

		public static string Duration
		{
			get
			{
				return Get("Duration");
			}
		}

		public static string Dutch
		{
			get
			{
				return Get("Dutch");
			}
		}

		/// <summary>
		/// Each Easter2018 key pairs a Description with a Title, and Description sorts first
		/// because 'D' comes before 'T'.
		/// </summary>
		public static string Easter2018Pack20Description
		{
			get
			{
				return Get("Easter2018Pack20Description");
			}
		}

		public static string Easter2018Pack20Title
		{
			get
			{
				return Get("Easter2018Pack20Title");
			}
		}

		public static string Easter2018Pack95Description
		{
			get
			{
				return Get("Easter2018Pack95Description");
			}
		}

		public static string Easter2018Pack95Title
		{
			get
			{
				return Get("Easter2018Pack95Title");
			}
		}

		public static string EasterChestTitle
		{
			get
			{
				return Get("EasterChestTitle");
			}
		}

		/// <summary>
		/// EasterChestkDescription sorts after EasterChestTitle because it continues with a
		/// lowercase 'k' (0x6B), which comes after uppercase 'T' (0x54). Its literal must stay
		/// exactly as written for the lookup to reach the same entry.
		/// </summary>
		public static string EasterChestkDescription
		{
			get
			{
				return Get("EasterChestkDescription");
			}
		}

		public static string EasterGift
		{
			get
			{
				return Get("EasterGift");
			}
		}

		public static string EasterPackDescription
		{
			get
			{
				return Get("EasterPackDescription");
			}
		}

		public static string EasterPackTitle
		{
			get
			{
				return Get("EasterPackTitle");
			}
		}

		public static string Economy
		{
			get
			{
				return Get("Economy");
			}
		}

		public static string EditBookmarkPopupTitle
		{
			get
			{
				return Get("EditBookmarkPopupTitle");
			}
		}

		/// <summary>
		/// The key contains a space, which a C# identifier cannot, so the property name has an
		/// underscore while the literal keeps the space. Renaming the property leaves the key
		/// unchanged, and the space also places this key ahead of EmailAddressNotValid, since 0x20
		/// sorts before 'A'.
		/// </summary>
		public static string Email_Registration
		{
			get
			{
				return Get("Email Registration");
			}
		}

		public static string EmailAddressNotValid
		{
			get
			{
				return Get("EmailAddressNotValid");
			}
		}

		/// <summary>
		/// This key has no space and is a different entry from "Email Registration" above. The two
		/// properties can return different text.
		/// </summary>
		public static string EmailRegistration
		{
			get
			{
				return Get("EmailRegistration");
			}
		}

		public static string EmailRegistrationDescription
		{
			get
			{
				return Get("EmailRegistrationDescription");
			}
		}

		public static string EmailValidationPopupButton
		{
			get
			{
				return Get("EmailValidationPopupButton");
			}
		}

		public static string EmailValidationPopupDescription
		{
			get
			{
				return Get("EmailValidationPopupDescription");
			}
		}

		public static string EmailValidationPopupTitle
		{
			get
			{
				return Get("EmailValidationPopupTitle");
			}
		}

		/// <summary>
		/// The four EmbassyBuilding keys differ only in their last word (LongDescription, Name,
		/// ShortDescription, Tip), so their order follows that word's first letter.
		/// </summary>
		public static string EmbassyBuildingLongDescription
		{
			get
			{
				return Get("EmbassyBuildingLongDescription");
			}
		}

		public static string EmbassyBuildingName
		{
			get
			{
				return Get("EmbassyBuildingName");
			}
		}

		public static string EmbassyBuildingShortDescription
		{
			get
			{
				return Get("EmbassyBuildingShortDescription");
			}
		}

		public static string EmbassyBuildingTip
		{
			get
			{
				return Get("EmbassyBuildingTip");
			}
		}

		public static string EmbassyNoBuildingMessage
		{
			get
			{
				return Get("EmbassyNoBuildingMessage");
			}
		}

		public static string EndsIn
		{
			get
			{
				return Get("EndsIn");
			}
		}

		public static string EnemyArmy
		{
			get
			{
				return Get("EnemyArmy");
			}
		}

		public static string EnemyLord
		{
			get
			{
				return Get("EnemyLord");
			}
		}

		public static string English
		{
			get
			{
				return Get("English");
			}
		}

		public static string EnterCityKingdomPop
		{
			get
			{
				return Get("EnterCityKingdomPop");
			}
		}

		public static string EnterCoordinates
		{
			get
			{
				return Get("EnterCoordinates");
			}
		}

		public static string EnterCouponMessage
		{
			get
			{
				return Get("EnterCouponMessage");
			}
		}

		public static string EnterCouponTitle
		{
			get
			{
				return Get("EnterCouponTitle");
			}
		}

		public static string EnterUserNewName
		{
			get
			{
				return Get("EnterUserNewName");
			}
		}

		public static string EnterValidCoordinates
		{
			get
			{
				return Get("EnterValidCoordinates");
			}
		}

		public static string EpicDailyQuest
		{
			get
			{
				return Get("EpicDailyQuest");
			}
		}

		/// <summary>
		/// EquipHero keys sort before EquipSupply keys, and both before Equipment keys: after
		/// "Equip" the next characters are 'H', 'S' and 'm', which sort in that order.
		/// </summary>
		public static string EquipHeroPresetConfirmationDescription
		{
			get
			{
				return Get("EquipHeroPresetConfirmationDescription");
			}
		}

		public static string EquipHeroPresetItem
		{
			get
			{
				return Get("EquipHeroPresetItem");
			}
		}

		public static string EquipHeroPresetItemDescription
		{
			get
			{
				return Get("EquipHeroPresetItemDescription");
			}
		}

		/// <summary>
		/// The EquipSupplyPopup texts are numbered pieces: Identical 1 and 2, Normal 1 to 3, and
		/// OtherItem 1 and 2, each its own key. A further piece needs a new property, because
		/// nothing here builds these keys from a number.
		/// </summary>
		public static string EquipSupplyPopupIdenticalText1
		{
			get
			{
				return Get("EquipSupplyPopupIdenticalText1");
			}
		}

		public static string EquipSupplyPopupIdenticalText2
		{
			get
			{
				return Get("EquipSupplyPopupIdenticalText2");
			}
		}

		public static string EquipSupplyPopupNormalText1
		{
			get
			{
				return Get("EquipSupplyPopupNormalText1");
			}
		}

		public static string EquipSupplyPopupNormalText2
		{
			get
			{
				return Get("EquipSupplyPopupNormalText2");
			}
		}

		public static string EquipSupplyPopupNormalText3
		{
			get
			{
				return Get("EquipSupplyPopupNormalText3");
			}
		}

		public static string EquipSupplyPopupOtherItemText1
		{
			get
			{
				return Get("EquipSupplyPopupOtherItemText1");
			}
		}

		public static string EquipSupplyPopupOtherItemText2
		{
			get
			{
				return Get("EquipSupplyPopupOtherItemText2");
			}
		}

		public static string EquipSupplyPopupTitle
		{
			get
			{
				return Get("EquipSupplyPopupTitle");
			}
		}

		public static string EquipmentChestDescription
		{
			get
			{
				return Get("EquipmentChestDescription");
			}
		}

		public static string EquipmentEquipButton
		{
			get
			{
				return Get("EquipmentEquipButton");
			}
		}

		public static string EquipmentItemReceived
		{
			get
			{
				return Get("EquipmentItemReceived");
			}
		}

		public static string EquipmentItemReceivedInfo
		{
			get
			{
				return Get("EquipmentItemReceivedInfo");
			}
		}

		public static string EquipmentMenuTip
		{
			get
			{
				return Get("EquipmentMenuTip");
			}
		}

		public static string EquipmentNoEquipmentText
		{
			get
			{
				return Get("EquipmentNoEquipmentText");
			}
		}

		public static string EquipmentOrSkillsMissingNotification
		{
			get
			{
				return Get("EquipmentOrSkillsMissingNotification");
			}
		}

		public static string EquipmentRemoveButton
		{
			get
			{
				return Get("EquipmentRemoveButton");
			}
		}

		public static string EquipmentReportDescription
		{
			get
			{
				return Get("EquipmentReportDescription");
			}
		}

		public static string EquipmentReportTitle
		{
			get
			{
				return Get("EquipmentReportTitle");
			}
		}

		/// <summary>
		/// The six EquipmentType_ suffixes (accessory, bodyarmor, boots, gauntlets, helmet, weapon)
		/// are the same six words used by the Equipment_ keys below. No code links them, and each
		/// property passes its own fixed literal.
		/// </summary>
		public static string EquipmentType_accessory
		{
			get
			{
				return Get("EquipmentType_accessory");
			}
		}

		public static string EquipmentType_bodyarmor
		{
			get
			{
				return Get("EquipmentType_bodyarmor");
			}
		}

		public static string EquipmentType_boots
		{
			get
			{
				return Get("EquipmentType_boots");
			}
		}

		public static string EquipmentType_gauntlets
		{
			get
			{
				return Get("EquipmentType_gauntlets");
			}
		}

		public static string EquipmentType_helmet
		{
			get
			{
				return Get("EquipmentType_helmet");
			}
		}

		public static string EquipmentType_weapon
		{
			get
			{
				return Get("EquipmentType_weapon");
			}
		}

		/// <summary>
		/// The three EquipmentUpgradeInProgress keys are Button, PopupDescription and PopupTitle.
		/// The Popup pair sorts after Button because 'P' follows 'B'.
		/// </summary>
		public static string EquipmentUpgradeInProgressButton
		{
			get
			{
				return Get("EquipmentUpgradeInProgressButton");
			}
		}

		public static string EquipmentUpgradeInProgressPopupDescription
		{
			get
			{
				return Get("EquipmentUpgradeInProgressPopupDescription");
			}
		}

		public static string EquipmentUpgradeInProgressPopupTitle
		{
			get
			{
				return Get("EquipmentUpgradeInProgressPopupTitle");
			}
		}

		public static string EquipmentUpgradeProcessBar
		{
			get
			{
				return Get("EquipmentUpgradeProcessBar");
			}
		}

		public static string EquipmentUpgradedNotificationDescription
		{
			get
			{
				return Get("EquipmentUpgradedNotificationDescription");
			}
		}

		public static string EquipmentUpgradedNotificationTitle
		{
			get
			{
				return Get("EquipmentUpgradedNotificationTitle");
			}
		}

		/// <summary>
		/// The push-notification keys are separate from the EquipmentUpgradedNotification pair
		/// above it, so the in-game and push texts are looked up independently.
		/// </summary>
		public static string EquipmentUpgradedPushNotificationTickerText
		{
			get
			{
				return Get("EquipmentUpgradedPushNotificationTickerText");
			}
		}

		public static string EquipmentUpgradedPushNotificationTitle
		{
			get
			{
				return Get("EquipmentUpgradedPushNotificationTitle");
			}
		}

		/// <summary>
		/// The Equipment_ block holds 36 keys, six numbered 1 to 6 for each of the six types. It
		/// follows EquipmentUpgraded... because '_' (0x5F) sorts after 'U' (0x55), and precedes
		/// EquipmentsRequired because 's' (0x73) sorts after '_'.
		/// </summary>
		public static string Equipment_accessory1
		{
			get
			{
				return Get("Equipment_accessory1");
			}
		}

		public static string Equipment_accessory2
		{
			get
			{
				return Get("Equipment_accessory2");
			}
		}

		public static string Equipment_accessory3
		{
			get
			{
				return Get("Equipment_accessory3");
			}
		}

		public static string Equipment_accessory4
		{
			get
			{
				return Get("Equipment_accessory4");
			}
		}

		public static string Equipment_accessory5
		{
			get
			{
				return Get("Equipment_accessory5");
			}
		}

		public static string Equipment_accessory6
		{
			get
			{
				return Get("Equipment_accessory6");
			}
		}

		public static string Equipment_bodyarmor1
		{
			get
			{
				return Get("Equipment_bodyarmor1");
			}
		}

		public static string Equipment_bodyarmor2
		{
			get
			{
				return Get("Equipment_bodyarmor2");
			}
		}

		public static string Equipment_bodyarmor3
		{
			get
			{
				return Get("Equipment_bodyarmor3");
			}
		}

		public static string Equipment_bodyarmor4
		{
			get
			{
				return Get("Equipment_bodyarmor4");
			}
		}

		public static string Equipment_bodyarmor5
		{
			get
			{
				return Get("Equipment_bodyarmor5");
			}
		}

		public static string Equipment_bodyarmor6
		{
			get
			{
				return Get("Equipment_bodyarmor6");
			}
		}

		public static string Equipment_boots1
		{
			get
			{
				return Get("Equipment_boots1");
			}
		}

		public static string Equipment_boots2
		{
			get
			{
				return Get("Equipment_boots2");
			}
		}

		public static string Equipment_boots3
		{
			get
			{
				return Get("Equipment_boots3");
			}
		}

		public static string Equipment_boots4
		{
			get
			{
				return Get("Equipment_boots4");
			}
		}

		public static string Equipment_boots5
		{
			get
			{
				return Get("Equipment_boots5");
			}
		}

		public static string Equipment_boots6
		{
			get
			{
				return Get("Equipment_boots6");
			}
		}

		public static string Equipment_gauntlets1
		{
			get
			{
				return Get("Equipment_gauntlets1");
			}
		}

		public static string Equipment_gauntlets2
		{
			get
			{
				return Get("Equipment_gauntlets2");
			}
		}

		public static string Equipment_gauntlets3
		{
			get
			{
				return Get("Equipment_gauntlets3");
			}
		}

		public static string Equipment_gauntlets4
		{
			get
			{
				return Get("Equipment_gauntlets4");
			}
		}

		public static string Equipment_gauntlets5
		{
			get
			{
				return Get("Equipment_gauntlets5");
			}
		}

		public static string Equipment_gauntlets6
		{
			get
			{
				return Get("Equipment_gauntlets6");
			}
		}

		public static string Equipment_helmet1
		{
			get
			{
				return Get("Equipment_helmet1");
			}
		}

		public static string Equipment_helmet2
		{
			get
			{
				return Get("Equipment_helmet2");
			}
		}

		public static string Equipment_helmet3
		{
			get
			{
				return Get("Equipment_helmet3");
			}
		}

		public static string Equipment_helmet4
		{
			get
			{
				return Get("Equipment_helmet4");
			}
		}

		public static string Equipment_helmet5
		{
			get
			{
				return Get("Equipment_helmet5");
			}
		}

		public static string Equipment_helmet6
		{
			get
			{
				return Get("Equipment_helmet6");
			}
		}

		/// <summary>
		/// The weapon entries end at 6 like every other Equipment_ type. A seventh index would need
		/// a new property, as there is no indexed lookup here.
		/// </summary>
		public static string Equipment_weapon1
		{
			get
			{
				return Get("Equipment_weapon1");
			}
		}

		public static string Equipment_weapon2
		{
			get
			{
				return Get("Equipment_weapon2");
			}
		}

		public static string Equipment_weapon3
		{
			get
			{
				return Get("Equipment_weapon3");
			}
		}

		public static string Equipment_weapon4
		{
			get
			{
				return Get("Equipment_weapon4");
			}
		}

		public static string Equipment_weapon5
		{
			get
			{
				return Get("Equipment_weapon5");
			}
		}

		public static string Equipment_weapon6
		{
			get
			{
				return Get("Equipment_weapon6");
			}
		}

		/// <summary>
		/// EquipmentsRequired is placed after all Equipment_ keys only because lowercase 's'
		/// outranks '_' in character-code order, not because it belongs to that set.
		/// </summary>
		public static string EquipmentsRequired
		{
			get
			{
				return Get("EquipmentsRequired");
			}
		}

		public static string Error
		{
			get
			{
				return Get("Error");
			}
		}

		public static string ErrorWindowCollectDailyBonus
		{
			get
			{
				return Get("ErrorWindowCollectDailyBonus");
			}
		}

		/// <summary>
		/// ErrorWonderAlreadyConquered begins eight ErrorWonder keys. Each is a separate literal,
		/// so showing a specific message depends on the caller choosing the matching property.
		/// </summary>
		public static string ErrorWonderAlreadyConquered
		{
			get
			{
				return Get("ErrorWonderAlreadyConquered");
			}
		}

		public static string ErrorWonderAlreadyHeroInside
		{
			get
			{
				return Get("ErrorWonderAlreadyHeroInside");
			}
		}

		public static string ErrorWonderAlreadyRallied
		{
			get
			{
				return Get("ErrorWonderAlreadyRallied");
			}
		}

		public static string ErrorWonderCapacity
		{
			get
			{
				return Get("ErrorWonderCapacity");
			}
		}

		public static string ErrorWonderKingCannotLeaveAlliance
		{
			get
			{
				return Get("ErrorWonderKingCannotLeaveAlliance");
			}
		}

		public static string ErrorWonderKingCannotShield
		{
			get
			{
				return Get("ErrorWonderKingCannotShield");
			}
		}

		public static string ErrorWonderLost
		{
			get
			{
				return Get("ErrorWonderLost");
			}
		}

		public static string ErrorWonderReinforceLimit
		{
			get
			{
				return Get("ErrorWonderReinforceLimit");
			}
		}

		public static string EstimatedTroopsScoutReport
		{
			get
			{
				return Get("EstimatedTroopsScoutReport");
			}
		}

		public static string Estonian
		{
			get
			{
				return Get("Estonian");
			}
		}

		public static string Event
		{
			get
			{
				return Get("Event");
			}
		}

		/// <summary>
		/// The five EventGather keys name Food, Iron, Silver, Stone and Wood. These literals are
		/// unrelated to the City...Capacity keys, so editing one entry never alters the other.
		/// </summary>
		public static string EventConstructionPower
		{
			get
			{
				return Get("EventConstructionPower");
			}
		}

		public static string EventDefeatMonster
		{
			get
			{
				return Get("EventDefeatMonster");
			}
		}

		public static string EventGatherFood
		{
			get
			{
				return Get("EventGatherFood");
			}
		}

		public static string EventGatherIron
		{
			get
			{
				return Get("EventGatherIron");
			}
		}

		public static string EventGatherSilver
		{
			get
			{
				return Get("EventGatherSilver");
			}
		}

		public static string EventGatherStone
		{
			get
			{
				return Get("EventGatherStone");
			}
		}

		public static string EventGatherWood
		{
			get
			{
				return Get("EventGatherWood");
			}
		}

		public static string EventHistory
		{
			get
			{
				return Get("EventHistory");
			}
		}

		public static string EventHistoryButton
		{
			get
			{
				return Get("EventHistoryButton");
			}
		}

		/// <summary>
		/// EventInjureTier1 to EventInjureTier4 are four fixed keys. The tier number is part of
		/// each literal, not a parameter.
		/// </summary>
		public static string EventInjureTier1
		{
			get
			{
				return Get("EventInjureTier1");
			}
		}

		public static string EventInjureTier2
		{
			get
			{
				return Get("EventInjureTier2");
			}
		}

		public static string EventInjureTier3
		{
			get
			{
				return Get("EventInjureTier3");
			}
		}

		public static string EventInjureTier4
		{
			get
			{
				return Get("EventInjureTier4");
			}
		}

		/// <summary>
		/// EventKillTier1 to EventKillTier4 mirror the four injure tiers with their own keys. The
		/// two sets share no lookup.
		/// </summary>
		public static string EventKillTier1
		{
			get
			{
				return Get("EventKillTier1");
			}
		}

		public static string EventKillTier2
		{
			get
			{
				return Get("EventKillTier2");
			}
		}

		public static string EventKillTier3
		{
			get
			{
				return Get("EventKillTier3");
			}
		}

		public static string EventKillTier4
		{
			get
			{
				return Get("EventKillTier4");
			}
		}

		/// <summary>
		/// EventLeaders is the last key in this range by ordinal order.
		/// </summary>
		public static string EventLeaders
		{
			get
			{
				return Get("EventLeaders");
			}
		}
	}
}
