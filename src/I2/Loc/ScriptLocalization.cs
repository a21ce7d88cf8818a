/*
 * Gives code typed, static access to localized text: each property below wraps one fixed term key
 * and returns what LocalizationManager.GetTermTranslation produces for it. Each property calls the
 * one-argument Get, which reads LocalizationManager.IsRight2Left at the moment of the call to
 * decide whether the right-to-left fix is requested. The other Get overloads let a caller set that
 * flag itself, pass a maximum line length for RTL text and pass an ignoreNumbers flag. Nothing is
 * cached or stored here, so every property read is a fresh lookup against whatever language
 * LocalizationManager has active at that moment.
 */
using UnityEngine;
using I2.Loc;

namespace I2.Loc
{
	public static partial class ScriptLocalization
	{
		/// <summary>
		/// Takes the RTL flag from the manager's current state instead of a fixed value. For
		/// example, reading the same term while a left-to-right language is active and again after
		/// switching to an Arabic one requests the fix only on the second read. Each generated
		/// property below goes through this overload, so this is where their RTL behaviour is
		/// decided.
		/// </summary>
		public static string Get ( string Term )
		{
			return LocalizationManager.GetTermTranslation ( Term, LocalizationManager.IsRight2Left );
		}

		/// <summary>
		/// Lets the caller override the manager's flag. Passing false asks for the translation
		/// without the RTL fix even while an RTL language is active. Passing true asks for it even
		/// when the active language is left-to-right.
		/// </summary>
		public static string Get ( string Term, bool FixForRTL )
		{
			return LocalizationManager.GetTermTranslation ( Term, FixForRTL );
		}


	///// Overloaded Get for RTL languages Fix
		public static string Get ( string Term, bool FixForRTL, int maxLineLengthForRTL )
		{
			// maxLineLengthForRTL is handed to GetTermTranslation unchanged. No range check is
			// done here, so zero or negative values reach the manager exactly as given.
			return LocalizationManager.GetTermTranslation ( Term, FixForRTL, maxLineLengthForRTL );
		}

		/// <summary>
		/// Extends the line-length overload with ignoreNumbers. All four arguments pass straight
		/// through in the same order, so only the manager decides what ignoreNumbers changes in the
		/// result.
		/// </summary>
		public static string Get ( string Term, bool FixForRTL, int maxLineLengthForRTL , bool ignoreNumbers)
		{
			return LocalizationManager.GetTermTranslation ( Term, FixForRTL, maxLineLengthForRTL , ignoreNumbers);
		}


///// BEGIN AUTO-GENERATED CONTENT (Do not modify this line) ///// 

		public static string _HeroSkillAllResourcesToolTip
		{
			// The literal passed here starts with a space that the property name lacks. The lookup
			// uses the string exactly as written, so it only matches a term stored with that same
			// leading space.
			get{ return Get (" HeroSkillAllResourcesToolTip"); }
		}


		/// <summary>
		/// An identifier cannot begin with a digit, so the property gets a leading underscore while
		/// the term string stays "1500". Code that needs this text must use _1500, because there is
		/// no property named 1500.
		/// </summary>
		public static string _1500
		{
			get{ return Get ("1500"); }
		}


		/// <summary>
		/// Same underscore rule as above: the term is "2ndBuilderName" and the property is
		/// _2ndBuilderName. The underscore exists only on the C# side and is never part of the key
		/// that is looked up.
		/// </summary>
		public static string _2ndBuilderName
		{
			get{ return Get ("2ndBuilderName"); }
		}


		/// <summary>
		/// Description and title terms are separate entries. A panel that shows both makes two
		/// independent lookups, one per property read.
		/// </summary>
		public static string _2ndsubscriptiondays30Description
		{
			get{ return Get ("2ndsubscriptiondays30Description"); }
		}


		public static string _2ndsubscriptiondays30Title
		{
			get{ return Get ("2ndsubscriptiondays30Title"); }
		}


		/// <summary>
		/// The property name is only the C# handle, and the string literal is the actual key.
		/// Renaming the property leaves the lookup unchanged, but editing the literal makes it look
		/// up a different term.
		/// </summary>
		public static string AboutMenu
		{
			get{ return Get ("AboutMenu"); }
		}


		public static string AccessToExclusiveItems
		{
			get{ return Get ("AccessToExclusiveItems"); }
		}


		public static string AccountCreatedFailed
		{
			get{ return Get ("AccountCreatedFailed"); }
		}


		public static string AccountCreatedSuccessfuly
		{
			get{ return Get ("AccountCreatedSuccessfuly"); }
		}


		/// <summary>
		/// Each read returns a new result from the manager. If a caller keeps the returned string
		/// in its own field, that copy stays in the language that was active when it was read and
		/// does not follow a later language change.
		/// </summary>
		public static string AccountEmail
		{
			get{ return Get ("AccountEmail"); }
		}


		public static string AccountSignIn
		{
			get{ return Get ("AccountSignIn"); }
		}


		public static string AccountSignInFailed
		{
			get{ return Get ("AccountSignInFailed"); }
		}


		public static string AccountSignInSuccesful
		{
			get{ return Get ("AccountSignInSuccesful"); }
		}


		/// <summary>
		/// A getter with no setter: the text comes only from the localization data, and code cannot
		/// assign a replacement through this property.
		/// </summary>
		public static string Accounts
		{
			get{ return Get ("Accounts"); }
		}


		public static string AccountsChooseAccountDescription
		{
			get{ return Get ("AccountsChooseAccountDescription"); }
		}


		/// <summary>
		/// Like every property here, this takes no parameters. Any placeholders in the translated
		/// text are left for the caller to fill in after the string comes back.
		/// </summary>
		public static string ActionNotCompleted
		{
			get{ return Get ("ActionNotCompleted"); }
		}


		public static string ActivateShieldReinforcementsMessage
		{
			get{ return Get ("ActivateShieldReinforcementsMessage"); }
		}


		public static string ActivateShieldReinforcementsTitle
		{
			get{ return Get ("ActivateShieldReinforcementsTitle"); }
		}


		/// <summary>
		/// Reading this property goes through Get(Term), then through IsRight2Left, then into
		/// GetTermTranslation with that flag. So under an RTL language the popup text is requested
		/// with the fix, and under a left-to-right language it is requested without it.
		/// </summary>
		public static string ActiveMarchesTeleportPopUp
		{
			get{ return Get ("ActiveMarchesTeleportPopUp"); }
		}


		public static string ActiveShieldPopUp
		{
			get{ return Get ("ActiveShieldPopUp"); }
		}


		public static string ActiveShieldPopUpDescription
		{
			get{ return Get ("ActiveShieldPopUpDescription"); }
		}


		/// <summary>
		/// Button captions use the same path as message text. Nothing here tells button terms apart
		/// from other terms, so they share the one RTL rule.
		/// </summary>
		public static string AddBookmarkSlotsButton
		{
			get{ return Get ("AddBookmarkSlotsButton"); }
		}


		public static string AddMyLord
		{
			get{ return Get ("AddMyLord"); }
		}


		public static string AdditionalBonuses
		{
			get{ return Get ("AdditionalBonuses"); }
		}


		public static string AdminMessageFeedbackInMail
		{
			get{ return Get ("AdminMessageFeedbackInMail"); }
		}


		public static string AdvancedTeleport
		{
			get{ return Get ("AdvancedTeleport"); }
		}


		public static string AdvancedTeleportDescription
		{
			get{ return Get ("AdvancedTeleportDescription"); }
		}


		public static string AdvancedTeleportInfoDescription
		{
			get{ return Get ("AdvancedTeleportInfoDescription"); }
		}


		/// <summary>
		/// Language names are ordinary terms. Reading Afrikaans returns the translation of that
		/// term in the current language and does not switch the active language.
		/// </summary>
		public static string Afrikaans
		{
			get{ return Get ("Afrikaans"); }
		}


		public static string AgeOfLordsAccount
		{
			get{ return Get ("AgeOfLordsAccount"); }
		}


		public static string AlianceEventPrizeMessageTitle
		{
			get{ return Get ("AlianceEventPrizeMessageTitle"); }
		}


		/// <summary>
		/// A short single-word term. It is resolved exactly like the longer message terms, and the
		/// cost and RTL handling do not depend on the length of the key.
		/// </summary>
		public static string Alliance
		{
			get{ return Get ("Alliance"); }
		}


		public static string AllianceAcceptApplicationGenericErrorText
		{
			get{ return Get ("AllianceAcceptApplicationGenericErrorText"); }
		}


		public static string AllianceAcceptApplicationGenericErrorTitle
		{
			get{ return Get ("AllianceAcceptApplicationGenericErrorTitle"); }
		}


		public static string AllianceAcceptButton
		{
			get{ return Get ("AllianceAcceptButton"); }
		}


		public static string AllianceAcronymTaken
		{
			get{ return Get ("AllianceAcronymTaken"); }
		}


		/// <summary>
		/// Subject and text of one in-game message are separate terms. Assembling the message needs
		/// two reads, and both follow the same current-language state only if they happen without a
		/// language change in between.
		/// </summary>
		public static string AllianceApplicationAcceptedMessageSubject
		{
			get{ return Get ("AllianceApplicationAcceptedMessageSubject"); }
		}


		public static string AllianceApplicationAcceptedMessageText
		{
			get{ return Get ("AllianceApplicationAcceptedMessageText"); }
		}


		public static string AllianceApplicationGenericErrorText
		{
			get{ return Get ("AllianceApplicationGenericErrorText"); }
		}


		public static string AllianceApplicationGenericErrorTitle
		{
			get{ return Get ("AllianceApplicationGenericErrorTitle"); }
		}


		public static string AllianceApplicationListFullErrorText
		{
			get{ return Get ("AllianceApplicationListFullErrorText"); }
		}


		public static string AllianceApplicationListFullErrorTitle
		{
			get{ return Get ("AllianceApplicationListFullErrorTitle"); }
		}


		public static string AllianceApplicationRejectedMessageSubject
		{
			get{ return Get ("AllianceApplicationRejectedMessageSubject"); }
		}


		public static string AllianceApplicationRejectedMessageText
		{
			get{ return Get ("AllianceApplicationRejectedMessageText"); }
		}


		public static string AllianceApplicationSuccessfulText
		{
			get{ return Get ("AllianceApplicationSuccessfulText"); }
		}


		public static string AllianceApplicationSuccessfulTitle
		{
			get{ return Get ("AllianceApplicationSuccessfulTitle"); }
		}


		/// <summary>
		/// The counter text is returned as a plain string. Any number shown next to it has to be
		/// combined by the caller, because this getter accepts no count.
		/// </summary>
		public static string AllianceApplicationsCounter
		{
			get{ return Get ("AllianceApplicationsCounter"); }
		}


		public static string AllianceApplyButton
		{
			get{ return Get ("AllianceApplyButton"); }
		}


		public static string AllianceApprovalNeededChoice
		{
			get{ return Get ("AllianceApprovalNeededChoice"); }
		}


		public static string AllianceApprovalNeededInfo
		{
			get{ return Get ("AllianceApprovalNeededInfo"); }
		}


		public static string AllianceAutoDenoteInfo
		{
			get{ return Get ("AllianceAutoDenoteInfo"); }
		}


		/// <summary>
		/// Terms that end in a number, such as AllianceBannerText1, are separate keys. The digit is
		/// part of the key string and not an index that this class resolves.
		/// </summary>
		public static string AllianceBannerText1
		{
			get{ return Get ("AllianceBannerText1"); }
		}


		public static string AllianceBottomMenu
		{
			get{ return Get ("AllianceBottomMenu"); }
		}


		public static string AllianceCreationFailed
		{
			get{ return Get ("AllianceCreationFailed"); }
		}


		public static string AllianceCreationSuccesful
		{
			get{ return Get ("AllianceCreationSuccesful"); }
		}


		public static string AllianceEventPrizeMessage
		{
			get{ return Get ("AllianceEventPrizeMessage"); }
		}


		public static string AllianceEventPrizeMessageSubtitle
		{
			get{ return Get ("AllianceEventPrizeMessageSubtitle"); }
		}


		public static string AllianceEventPrizeMessageSubtitleTop10
		{
			get{ return Get ("AllianceEventPrizeMessageSubtitleTop10"); }
		}


		public static string AllianceEventPrizeMessageTitleTop10
		{
			get{ return Get ("AllianceEventPrizeMessageTitleTop10"); }
		}


		public static string AllianceEventPrizeTop10Message
		{
			get{ return Get ("AllianceEventPrizeTop10Message"); }
		}


		public static string AllianceEventTitle
		{
			get{ return Get ("AllianceEventTitle"); }
		}


		public static string AllianceEventsContent
		{
			get{ return Get ("AllianceEventsContent"); }
		}


		public static string AllianceEventsReportInfo
		{
			get{ return Get ("AllianceEventsReportInfo"); }
		}


		/// <summary>
		/// AllianceGift and AllianceGifts are two distinct keys, and each has its own property.
		/// Choosing between singular and plural is up to the caller.
		/// </summary>
		public static string AllianceGift
		{
			get{ return Get ("AllianceGift"); }
		}


		public static string AllianceGiftButton
		{
			get{ return Get ("AllianceGiftButton"); }
		}


		public static string AllianceGiftExplain
		{
			get{ return Get ("AllianceGiftExplain"); }
		}


		public static string AllianceGiftLevel
		{
			get{ return Get ("AllianceGiftLevel"); }
		}


		public static string AllianceGiftLevelIncreasedContent
		{
			get{ return Get ("AllianceGiftLevelIncreasedContent"); }
		}


		public static string AllianceGiftLevelIncreasedHeader
		{
			get{ return Get ("AllianceGiftLevelIncreasedHeader"); }
		}


		public static string AllianceGifts
		{
			get{ return Get ("AllianceGifts"); }
		}


		public static string AllianceInvitationAlreayInAllianceErrorText
		{
			get{ return Get ("AllianceInvitationAlreayInAllianceErrorText"); }
		}


		public static string AllianceInvitationAlreayInAllianceErrorTitle
		{
			get{ return Get ("AllianceInvitationAlreayInAllianceErrorTitle"); }
		}


		public static string AllianceInvitationGenericErrorText
		{
			get{ return Get ("AllianceInvitationGenericErrorText"); }
		}


		public static string AllianceInvitationGenericErrorTitle
		{
			get{ return Get ("AllianceInvitationGenericErrorTitle"); }
		}


		public static string AllianceInvitationMessajeSubject
		{
			get{ return Get ("AllianceInvitationMessajeSubject"); }
		}


		public static string AllianceInvitationMessajeText
		{
			get{ return Get ("AllianceInvitationMessajeText"); }
		}


		/// <summary>
		/// Timer labels come back as static text. Time values are not formatted here, since Get
		/// only forwards the term.
		/// </summary>
		public static string AllianceInvitationTimer
		{
			get{ return Get ("AllianceInvitationTimer"); }
		}


		public static string AllianceInviteAgainButton
		{
			get{ return Get ("AllianceInviteAgainButton"); }
		}


		public static string AllianceInviteErrorBlockedText
		{
			get{ return Get ("AllianceInviteErrorBlockedText"); }
		}


		public static string AllianceInviteErrorBlockedTitle
		{
			get{ return Get ("AllianceInviteErrorBlockedTitle"); }
		}


		public static string AllianceInviteErrorListFullText
		{
			get{ return Get ("AllianceInviteErrorListFullText"); }
		}


		public static string AllianceInviteErrorListFullTitle
		{
			get{ return Get ("AllianceInviteErrorListFullTitle"); }
		}


		public static string AllianceInviteGenericErrorText
		{
			get{ return Get ("AllianceInviteGenericErrorText"); }
		}


		public static string AllianceInviteGenericErrorTitle
		{
			get{ return Get ("AllianceInviteGenericErrorTitle"); }
		}


		public static string AllianceInviteOnlyChoice
		{
			get{ return Get ("AllianceInviteOnlyChoice"); }
		}


		public static string AllianceInviteOnlyInfo
		{
			get{ return Get ("AllianceInviteOnlyInfo"); }
		}


		public static string AllianceInviteSuccessfulText
		{
			get{ return Get ("AllianceInviteSuccessfulText"); }
		}


		public static string AllianceInviteSuccessfulTitle
		{
			get{ return Get ("AllianceInviteSuccessfulTitle"); }
		}


		public static string AllianceInvitesCounter
		{
			get{ return Get ("AllianceInvitesCounter"); }
		}


		/// <summary>
		/// Error terms use the same lookup as success terms. A failed lookup is handled, if at all,
		/// inside LocalizationManager and not in this getter.
		/// </summary>
		public static string AllianceJoinError
		{
			get{ return Get ("AllianceJoinError"); }
		}


		public static string AllianceLeader
		{
			get{ return Get ("AllianceLeader"); }
		}


		public static string AllianceLeaveText1
		{
			get{ return Get ("AllianceLeaveText1"); }
		}


		public static string AllianceLeaveText2
		{
			get{ return Get ("AllianceLeaveText2"); }
		}


		public static string AllianceManageAllianceTitle
		{
			get{ return Get ("AllianceManageAllianceTitle"); }
		}


		public static string AllianceMaximumMembersReachedText
		{
			get{ return Get ("AllianceMaximumMembersReachedText"); }
		}


		public static string AllianceMaximumMembersReachedTitle
		{
			get{ return Get ("AllianceMaximumMembersReachedTitle"); }
		}


		public static string AllianceNameOfInviter
		{
			get{ return Get ("AllianceNameOfInviter"); }
		}


		public static string AllianceNameTaken
		{
			get{ return Get ("AllianceNameTaken"); }
		}


		public static string AllianceOpenRecruitmentChoice
		{
			get{ return Get ("AllianceOpenRecruitmentChoice"); }
		}


		public static string AllianceOpenRecruitmentInfo
		{
			get{ return Get ("AllianceOpenRecruitmentInfo"); }
		}


		public static string AllianceParticipationDescription
		{
			get{ return Get ("AllianceParticipationDescription"); }
		}


		public static string AllianceParticipationTitle
		{
			get{ return Get ("AllianceParticipationTitle"); }
		}


		/// <summary>
		/// AlliancePoints and AlliancePointsText are different keys even though they look alike.
		/// Swapping the two properties changes which entry is shown.
		/// </summary>
		public static string AlliancePoints
		{
			get{ return Get ("AlliancePoints"); }
		}


		public static string AlliancePointsText
		{
			get{ return Get ("AlliancePointsText"); }
		}


		public static string AlliancePopUpText1
		{
			get{ return Get ("AlliancePopUpText1"); }
		}


		public static string AlliancePopUpText2
		{
			get{ return Get ("AlliancePopUpText2"); }
		}


		public static string AlliancePopUpText3
		{
			get{ return Get ("AlliancePopUpText3"); }
		}


		public static string AlliancePower
		{
			get{ return Get ("AlliancePower"); }
		}


		public static string AllianceQuest
		{
			get{ return Get ("AllianceQuest"); }
		}


		public static string AllianceQuestFinishedNotificationDescription
		{
			get{ return Get ("AllianceQuestFinishedNotificationDescription"); }
		}


		public static string AllianceQuestFinishedNotificationTitle
		{
			get{ return Get ("AllianceQuestFinishedNotificationTitle"); }
		}


		public static string AllianceQuests
		{
			get{ return Get ("AllianceQuests"); }
		}


		/// <summary>
		/// The five rank-name properties form a series that has no indexed accessor. For example,
		/// code that wants the name for rank 3 must read AllianceRank3Name, which calls
		/// Get("AllianceRank3Name").
		/// </summary>
		public static string AllianceRank1Name
		{
			get{ return Get ("AllianceRank1Name"); }
		}


		public static string AllianceRank2Name
		{
			get{ return Get ("AllianceRank2Name"); }
		}


		public static string AllianceRank3Name
		{
			get{ return Get ("AllianceRank3Name"); }
		}


		public static string AllianceRank4Name
		{
			get{ return Get ("AllianceRank4Name"); }
		}


		/// <summary>
		/// Highest number in the rank series. Adding a sixth rank would need its own property,
		/// because nothing here builds the key from a number.
		/// </summary>
		public static string AllianceRank5Name
		{
			get{ return Get ("AllianceRank5Name"); }
		}


		public static string AllianceRecruitmentStatus
		{
			get{ return Get ("AllianceRecruitmentStatus"); }
		}


		public static string AllianceRecruitmentTitle
		{
			get{ return Get ("AllianceRecruitmentTitle"); }
		}


		public static string AllianceRejectButton
		{
			get{ return Get ("AllianceRejectButton"); }
		}


		public static string AllianceStatus
		{
			get{ return Get ("AllianceStatus"); }
		}


		public static string AllianceStatusTooltip
		{
			get{ return Get ("AllianceStatusTooltip"); }
		}


		public static string AllianceStore
		{
			get{ return Get ("AllianceStore"); }
		}


		public static string AllianceStoreMessage
		{
			get{ return Get ("AllianceStoreMessage"); }
		}


		public static string AllianceUppercase
		{
			get{ return Get ("AllianceUppercase"); }
		}


		public static string AllianceViewApplicantsTitle
		{
			get{ return Get ("AllianceViewApplicantsTitle"); }
		}


		public static string AllianceViewInvitesTitle
		{
			get{ return Get ("AllianceViewInvitesTitle"); }
		}


		/// <summary>
		/// The term contains spaces, "Ally Troop Capacity", which a C# identifier cannot hold, so
		/// the property name uses underscores in their place. The lookup still sends the spaced
		/// string.
		/// </summary>
		public static string Ally_Troop_Capacity
		{
			get{ return Get ("Ally Troop Capacity"); }
		}


		/// <summary>
		/// This is a separate term from the one above. AllyTroopCapacity looks up the key without
		/// spaces, while Ally_Troop_Capacity looks up the spaced key, so the two can return
		/// different text.
		/// </summary>
		public static string AllyTroopCapacity
		{
			get{ return Get ("AllyTroopCapacity"); }
		}


		public static string Amount
		{
			get{ return Get ("Amount"); }
		}


		public static string AntiScoutHaveBeenScoutedReportMessage
		{
			get{ return Get ("AntiScoutHaveBeenScoutedReportMessage"); }
		}


		public static string AntiScoutHaveBeenScoutedReportTitle
		{
			get{ return Get ("AntiScoutHaveBeenScoutedReportTitle"); }
		}


		public static string AntiScoutHaveScouted
		{
			get{ return Get ("AntiScoutHaveScouted"); }
		}


		public static string AntiScoutScoutAt
		{
			get{ return Get ("AntiScoutScoutAt"); }
		}


		public static string AntiScoutScoutReturnedInformation
		{
			get{ return Get ("AntiScoutScoutReturnedInformation"); }
		}


		public static string AntiScoutScoutReturnedSubTitle
		{
			get{ return Get ("AntiScoutScoutReturnedSubTitle"); }
		}


		public static string AntiScoutTileHaveBeenScoutedReportMessage
		{
			get{ return Get ("AntiScoutTileHaveBeenScoutedReportMessage"); }
		}


		public static string AntiScoutTileHaveBeenScoutedReportTitle
		{
			get{ return Get ("AntiScoutTileHaveBeenScoutedReportTitle"); }
		}


		/// <summary>
		/// Resolved the same way as its neighbours, through Get with the term written exactly as
		/// the property is named.
		/// </summary>
		public static string LanraVexReferralID
		{
			get{ return Get ("LanraVexReferralID"); }
		}


		public static string Aplicant
		{
			get{ return Get ("Aplicant"); }
		}


		public static string AppleLeaderboards
		{
			get{ return Get ("AppleLeaderboards"); }
		}


		public static string ApproveRejectApplications
		{
			get{ return Get ("ApproveRejectApplications"); }
		}


		/// <summary>
		/// Reading the Arabic term while an RTL language is active requests the RTL fix. Reading it
		/// while a left-to-right language is active does not, because the flag comes from the
		/// active language and not from the term.
		/// </summary>
		public static string Arabic
		{
			get{ return Get ("Arabic"); }
		}


		public static string AreYouSureDemolishPopUp
		{
			get{ return Get ("AreYouSureDemolishPopUp"); }
		}


		public static string AreYouSureLogOut
		{
			get{ return Get ("AreYouSureLogOut"); }
		}


		public static string AreYouSureMarchRecallPopUp
		{
			get{ return Get ("AreYouSureMarchRecallPopUp"); }
		}


		public static string AreYouSureSignInOtherAccount
		{
			get{ return Get ("AreYouSureSignInOtherAccount"); }
		}


		public static string AreYouSureTeleportPopUp
		{
			get{ return Get ("AreYouSureTeleportPopUp"); }
		}


		public static string ArmyBonuses
		{
			get{ return Get ("ArmyBonuses"); }
		}


		/// <summary>
		/// The asset-bundle error texts are looked up like any other term. This getter has no
		/// special path for errors raised while loading content.
		/// </summary>
		public static string AssetBunddleErrorPackDescription
		{
			get{ return Get ("AssetBunddleErrorPackDescription"); }
		}


		public static string AssetBunddleErrorPackTitle
		{
			get{ return Get ("AssetBunddleErrorPackTitle"); }
		}


		public static string AssignSkillPoints
		{
			get{ return Get ("AssignSkillPoints"); }
		}


		public static string AssignTitleConfirmationText
		{
			get{ return Get ("AssignTitleConfirmationText"); }
		}


		public static string AssignTitleConfirmationTitle
		{
			get{ return Get ("AssignTitleConfirmationTitle"); }
		}


		public static string AssignTitleTarget
		{
			get{ return Get ("AssignTitleTarget"); }
		}


		public static string AssignTitleTip
		{
			get{ return Get ("AssignTitleTip"); }
		}


		/// <summary>
		/// Attack, Attacked, Attacker and AttackerName are four independent keys. The class draws
		/// no link between them beyond their adjacent placement.
		/// </summary>
		public static string Attack
		{
			get{ return Get ("Attack"); }
		}


		public static string AttackBonus
		{
			get{ return Get ("AttackBonus"); }
		}


		public static string AttackTileColisionCourse
		{
			get{ return Get ("AttackTileColisionCourse"); }
		}


		public static string AttackTileGatherModal
		{
			get{ return Get ("AttackTileGatherModal"); }
		}


		public static string Attacked
		{
			get{ return Get ("Attacked"); }
		}


		public static string Attacker
		{
			get{ return Get ("Attacker"); }
		}


		public static string AttackerName
		{
			get{ return Get ("AttackerName"); }
		}


		/// <summary>
		/// Building texts come in several variants, such as long description, name, short
		/// description and tip. Each variant is a key of its own and needs its own read.
		/// </summary>
		public static string BarracksBuildingLongDescription
		{
			get{ return Get ("BarracksBuildingLongDescription"); }
		}


		public static string BarracksBuildingName
		{
			get{ return Get ("BarracksBuildingName"); }
		}


		public static string BarracksBuildingShortDescription
		{
			get{ return Get ("BarracksBuildingShortDescription"); }
		}


		public static string BarracksBuildingTip
		{
			get{ return Get ("BarracksBuildingTip"); }
		}


		public static string BarracksMoreInformationTooltip
		{
			get{ return Get ("BarracksMoreInformationTooltip"); }
		}


		public static string BarracksTotalTroops
		{
			get{ return Get ("BarracksTotalTroops"); }
		}


		public static string BasicDailyQuest
		{
			get{ return Get ("BasicDailyQuest"); }
		}


		public static string Basque
		{
			get{ return Get ("Basque"); }
		}


		public static string BattleAt
		{
			get{ return Get ("BattleAt"); }
		}


		public static string BattleDetailsMessageButton
		{
			get{ return Get ("BattleDetailsMessageButton"); }
		}


		public static string BattleReportArmyWipedOut
		{
			get{ return Get ("BattleReportArmyWipedOut"); }
		}


		/// <summary>
		/// Teleport descriptions, info texts and warnings are separate keys. A warning dialog that
		/// shows a title and a description makes two lookups.
		/// </summary>
		public static string BeginnerTeleport
		{
			get{ return Get ("BeginnerTeleport"); }
		}


		public static string BeginnerTeleportDescription
		{
			get{ return Get ("BeginnerTeleportDescription"); }
		}


		public static string BeginnerTeleportInfoDescription
		{
			get{ return Get ("BeginnerTeleportInfoDescription"); }
		}


		public static string BeginnerTeleportWarningDescription
		{
			get{ return Get ("BeginnerTeleportWarningDescription"); }
		}


		public static string BeginnerTeleportWarningTitle
		{
			get{ return Get ("BeginnerTeleportWarningTitle"); }
		}


		public static string Belarusian
		{
			get{ return Get ("Belarusian"); }
		}


		public static string Benefits
		{
			get{ return Get ("Benefits"); }
		}


		/// <summary>
		/// The number inside BlackFridayPack10 is part of the key. Reading
		/// BlackFridayPack20Description asks for a different term altogether and does not scale a
		/// single template.
		/// </summary>
		public static string BlackFridayPack10Description
		{
			get{ return Get ("BlackFridayPack10Description"); }
		}


		public static string BlackFridayPack10Title
		{
			get{ return Get ("BlackFridayPack10Title"); }
		}


		public static string BlackFridayPack20Description
		{
			get{ return Get ("BlackFridayPack20Description"); }
		}


		public static string BlackFridayPack20Title
		{
			get{ return Get ("BlackFridayPack20Title"); }
		}


		public static string BlackFridayPack95Description
		{
			get{ return Get ("BlackFridayPack95Description"); }
		}


		public static string BlackFridayPack95Title
		{
			get{ return Get ("BlackFridayPack95Title"); }
		}


		public static string BlackMarketExclusive
		{
			get{ return Get ("BlackMarketExclusive"); }
		}


		public static string BlackMarketLocked
		{
			get{ return Get ("BlackMarketLocked"); }
		}


		public static string BlackMarketRefreshButton
		{
			get{ return Get ("BlackMarketRefreshButton"); }
		}


		public static string BlackMarketRefreshTime
		{
			get{ return Get ("BlackMarketRefreshTime"); }
		}


		public static string BlackMarketTitle
		{
			get{ return Get ("BlackMarketTitle"); }
		}


		/// <summary>
		/// User-blocking texts for errors, popups and notifications each have their own key.
		/// Changing one translation does not affect the others.
		/// </summary>
		public static string BlockUser
		{
			get{ return Get ("BlockUser"); }
		}


		public static string BlockUserErrorMessage
		{
			get{ return Get ("BlockUserErrorMessage"); }
		}


		public static string BlockUserErrorTitle
		{
			get{ return Get ("BlockUserErrorTitle"); }
		}


		public static string BlockUserMessagePopUp
		{
			get{ return Get ("BlockUserMessagePopUp"); }
		}


		public static string BlockUserTitlePopUp
		{
			get{ return Get ("BlockUserTitlePopUp"); }
		}


		public static string BlockedUserFeedbackInMail
		{
			get{ return Get ("BlockedUserFeedbackInMail"); }
		}


		public static string BlockedUserMessage
		{
			get{ return Get ("BlockedUserMessage"); }
		}


		public static string BlockedUserNotificationMessage
		{
			get{ return Get ("BlockedUserNotificationMessage"); }
		}


		public static string BlockedUserNotificationTitle
		{
			get{ return Get ("BlockedUserNotificationTitle"); }
		}


		public static string BlockedUsers
		{
			get{ return Get ("BlockedUsers"); }
		}


		/// <summary>
		/// The term contains a hyphen, "Bold-Reference", which is not allowed in an identifier, so
		/// the property name uses an underscore there. The key sent to the manager keeps the
		/// hyphen.
		/// </summary>
		public static string Bold_Reference
		{
			get{ return Get ("Bold-Reference"); }
		}


		public static string BoldItalic_Reference
		{
			get{ return Get ("BoldItalic-Reference"); }
		}


		/// <summary>
		/// Same hyphen-to-underscore mapping: the property BoldMono_Reference looks up
		/// "BoldMono-Reference".
		/// </summary>
		public static string BoldMono_Reference
		{
			get{ return Get ("BoldMono-Reference"); }
		}


		public static string Bonus
		{
			get{ return Get ("Bonus"); }
		}


		public static string BonusItemsStore
		{
			get{ return Get ("BonusItemsStore"); }
		}


		public static string BookOfWar
		{
			get{ return Get ("BookOfWar"); }
		}


		/// <summary>
		/// The bookmark label terms All, Enemy, Favorite and Friend are read one property at a
		/// time. No list or lookup by label type exists here.
		/// </summary>
		public static string BookmarkLabelAll
		{
			get{ return Get ("BookmarkLabelAll"); }
		}


		public static string BookmarkLabelEnemy
		{
			get{ return Get ("BookmarkLabelEnemy"); }
		}


		public static string BookmarkLabelFavorite
		{
			get{ return Get ("BookmarkLabelFavorite"); }
		}


		public static string BookmarkLabelFriend
		{
			get{ return Get ("BookmarkLabelFriend"); }
		}


		public static string BookmarkModalInputPlaceholder
		{
			get{ return Get ("BookmarkModalInputPlaceholder"); }
		}


		/// <summary>
		/// Returns only the message text. Whatever character limit the message describes is not
		/// checked or applied by this getter.
		/// </summary>
		public static string BookmarkNameCharactersLimit
		{
			get{ return Get ("BookmarkNameCharactersLimit"); }
		}


		public static string BookmarkSavedSuccess
		{
			get{ return Get ("BookmarkSavedSuccess"); }
		}


		public static string BookmarkSlots
		{
			get{ return Get ("BookmarkSlots"); }
		}


		public static string BookmarkSlotsAddedNotification
		{
			get{ return Get ("BookmarkSlotsAddedNotification"); }
		}


		public static string BookmarkSlotsItemDescription
		{
			get{ return Get ("BookmarkSlotsItemDescription"); }
		}


		public static string BookmarkSlotsItemTitle
		{
			get{ return Get ("BookmarkSlotsItemTitle"); }
		}


		public static string BookmarkWindowTitle
		{
			get{ return Get ("BookmarkWindowTitle"); }
		}


		/// <summary>
		/// Each boosters and boosts term is its own entry. Two terms with similar names are not
		/// linked and can be translated independently.
		/// </summary>
		public static string BoostersInfoGoToStore
		{
			get{ return Get ("BoostersInfoGoToStore"); }
		}


		public static string BoostersMenuSubtitle
		{
			get{ return Get ("BoostersMenuSubtitle"); }
		}


		public static string BoostersMenuTitle
		{
			get{ return Get ("BoostersMenuTitle"); }
		}


		public static string BoostersSupplySlotNotEquippedDescription
		{
			get{ return Get ("BoostersSupplySlotNotEquippedDescription"); }
		}


		public static string BoostersSupplySlotNotEquippedTitle
		{
			get{ return Get ("BoostersSupplySlotNotEquippedTitle"); }
		}


		public static string BoostsMenuDescription
		{
			get{ return Get ("BoostsMenuDescription"); }
		}


		public static string BoostsMenuEconomyResources
		{
			get{ return Get ("BoostsMenuEconomyResources"); }
		}


		public static string BoostsMenuEconomySpeed
		{
			get{ return Get ("BoostsMenuEconomySpeed"); }
		}


		public static string BoostsMenuLord
		{
			get{ return Get ("BoostsMenuLord"); }
		}


		public static string BoostsMenuTip
		{
			get{ return Get ("BoostsMenuTip"); }
		}


		public static string BoostsMenuTitle
		{
			get{ return Get ("BoostsMenuTitle"); }
		}


		public static string BoostsMenuTroopsMilitary
		{
			get{ return Get ("BoostsMenuTroopsMilitary"); }
		}


		public static string BoostsMenuTroopsResources
		{
			get{ return Get ("BoostsMenuTroopsResources"); }
		}


		public static string BronzePack
		{
			get{ return Get ("BronzePack"); }
		}


		/// <summary>
		/// Buff and the Buff-prefixed terms that follow are separate keys. Sharing a name prefix
		/// has no effect on how they are looked up.
		/// </summary>
		public static string Buff
		{
			get{ return Get ("Buff"); }
		}


		public static string BuffAllianceQuestsBonus
		{
			get{ return Get ("BuffAllianceQuestsBonus"); }
		}


		public static string BuffAutocompleteAllianceQuests
		{
			get{ return Get ("BuffAutocompleteAllianceQuests"); }
		}


		public static string BuffAutocompleteDailyQuests
		{
			get{ return Get ("BuffAutocompleteDailyQuests"); }
		}


		public static string BuffAutocompleteVipQuests
		{
			get{ return Get ("BuffAutocompleteVipQuests"); }
		}


		public static string BuffCollectAllGifts
		{
			get{ return Get ("BuffCollectAllGifts"); }
		}


		public static string BuffDailyQuestsBonus
		{
			get{ return Get ("BuffDailyQuestsBonus"); }
		}


		public static string BuffVipInProfileChat
		{
			get{ return Get ("BuffVipInProfileChat"); }
		}


		public static string BuffVipQuestssBonus
		{
			get{ return Get ("BuffVipQuestssBonus"); }
		}


		public static string Build
		{
			get{ return Get ("Build"); }
		}


		public static string BuildCategoryRecommenedQuest
		{
			get{ return Get ("BuildCategoryRecommenedQuest"); }
		}


		public static string BuildInProgressSpeedUpCurrentBuild
		{
			get{ return Get ("BuildInProgressSpeedUpCurrentBuild"); }
		}


		/// <summary>
		/// As with the other numbered packs, the 10 and 45 in these names are part of the key
		/// strings and are not parameters passed to Get.
		/// </summary>
		public static string BuildPack10Description
		{
			get{ return Get ("BuildPack10Description"); }
		}


		public static string BuildPack10Title
		{
			get{ return Get ("BuildPack10Title"); }
		}


		public static string BuildPack45Description
		{
			get{ return Get ("BuildPack45Description"); }
		}


		public static string BuildPack45Title
		{
			get{ return Get ("BuildPack45Title"); }
		}


		public static string BuildQuests
		{
			get{ return Get ("BuildQuests"); }
		}


		public static string BuildingCompleted
		{
			get{ return Get ("BuildingCompleted"); }
		}


		public static string BuildingInProgress
		{
			get{ return Get ("BuildingInProgress"); }
		}


		public static string BuildingProgressBar
		{
			get{ return Get ("BuildingProgressBar"); }
		}


		public static string BuildingQueueIdle
		{
			get{ return Get ("BuildingQueueIdle"); }
		}


		/// <summary>
		/// Another language-name term. Reading it fetches display text and leaves
		/// LocalizationManager's current language as it is.
		/// </summary>
		public static string Bulgarian
		{
			get{ return Get ("Bulgarian"); }
		}


		public static string BuyAndUse
		{
			get{ return Get ("BuyAndUse"); }
		}


		public static string Camelot
		{
			get{ return Get ("Camelot"); }
		}


		public static string Cancel
		{
			get{ return Get ("Cancel"); }
		}


		public static string CancelRallyMessage
		{
			get{ return Get ("CancelRallyMessage"); }
		}


		public static string CancelRallyTitle
		{
			get{ return Get ("CancelRallyTitle"); }
		}


		/// <summary>
		/// The attack and scout shield messages have separate title and description keys. A blocked
		/// action needs both reads to fill a title and a body.
		/// </summary>
		public static string CantAttackUserHasShieldDescription
		{
			get{ return Get ("CantAttackUserHasShieldDescription"); }
		}


		public static string CantAttackUserHasShieldTitle
		{
			get{ return Get ("CantAttackUserHasShieldTitle"); }
		}


		public static string CantScoutUserHasShieldDescription
		{
			get{ return Get ("CantScoutUserHasShieldDescription"); }
		}


		public static string CantScoutUserHasShieldTitle
		{
			get{ return Get ("CantScoutUserHasShieldTitle"); }
		}


		public static string CantTeleportToOtherKingdomsWithoutBeginnerTeleport
		{
			get{ return Get ("CantTeleportToOtherKingdomsWithoutBeginnerTeleport"); }
		}


		public static string CantTrainTroops
		{
			get{ return Get ("CantTrainTroops"); }
		}


		public static string CastleBuildingLongDescription
		{
			get{ return Get ("CastleBuildingLongDescription"); }
		}


		public static string CastleBuildingName
		{
			get{ return Get ("CastleBuildingName"); }
		}


		public static string CastleBuildingTip
		{
			get{ return Get ("CastleBuildingTip"); }
		}


		/// <summary>
		/// The level 5 is part of the key's spelling. If the required castle level is changed
		/// elsewhere, this key and the text it returns stay the same unless the translation itself
		/// is edited.
		/// </summary>
		public static string CastleMustBeLevel5ToCreateAlliance
		{
			get{ return Get ("CastleMustBeLevel5ToCreateAlliance"); }
		}


		public static string CastlePopupAssignTitle
		{
			get{ return Get ("CastlePopupAssignTitle"); }
		}


		public static string CastleRewardsTitle
		{
			get{ return Get ("CastleRewardsTitle"); }
		}


		public static string Catalan
		{
			get{ return Get ("Catalan"); }
		}


		public static string CavalryTroops
		{
			get{ return Get ("CavalryTroops"); }
		}


		/// <summary>
		/// The troop tier terms run from Tier1 to Tier4, each as its own property. Code that
		/// chooses a tier by number has to map that number to one of these properties itself.
		/// </summary>
		public static string CavalryTroopsTier1
		{
			get{ return Get ("CavalryTroopsTier1"); }
		}


		public static string CavalryTroopsTier2
		{
			get{ return Get ("CavalryTroopsTier2"); }
		}


		public static string CavalryTroopsTier3
		{
			get{ return Get ("CavalryTroopsTier3"); }
		}


		public static string CavalryTroopsTier4
		{
			get{ return Get ("CavalryTroopsTier4"); }
		}


		public static string ChanceToGetItems
		{
			get{ return Get ("ChanceToGetItems"); }
		}


		public static string Change
		{
			// Last property of the block bounded by the marker lines. Like the others, it is one
			// fixed key read through Get with the current RTL flag.
			get{ return Get ("Change"); }
		}

///// END AUTO-GENERATED CONTENT (Do not modify this line) ///// 
	}
}
