/*
 * Declares serializable holder classes that gather references to UI scripts, window panels,
 * modals, fonts and animation assets, so each group can be assigned as one field and reached
 * through it. Plain data classes sit beside them for login: LoginParams records the chosen sign-in
 * path through its Set methods, and EmailSignIn carries the credentials for the email path.
 * PlayerSideAssets pairs an atlas and an adviser name with a PlayerSide value.
 */
using System;
using UnityEngine;

//Lists all relevant Unity Script components which are part of the UI. Calls the script components like in a Class with the name given below.
[Serializable]
public class UIScripts {
	public UIQueue uiQueue;
	public UIBuildingDetails uiBuildingDetails;
	public UIBuildingRequirements uiBuildingRequirements;
	public UIConstructBuilding uiConstructBuilding;
	public UICityView uiCityView;
	public UIEmpireQuests uiEmpireQuests;
	public UIGameEventWindow uiGameEvent;
	public UIRecommendedQuests uiRecommendedQuests;
	public UIQuestDetails uiQuestDetails;
	public UITrainTroopsMenu uiTrainTroopsMenu;
	public UIHealTroopsTypeMenu uiHealTroopsTypeMenu;
	public UIHospital uiHospital;
	/// <summary>
	/// This field is typed QuestDisplay, not UIRecommendedQuest. The UIRecommendedQuest instance is
	/// held by the next field, so the two must not be confused when changing the recommended quest
	/// UI.
	/// </summary>
	public QuestDisplay uiRecommendedQuest;
	public UIRecommendedQuest uiRecommendedQuestAdviser;
	public UICompose uiCompose;
	public UIMail uiMail;
	public UIItems uiItems;
	public UISecretGift uiSecretGift;
	public UIChat uiChat;
	public UIChatPreview uiChatPreview;
	public UIMembersView uiMembersView;
	public UIOnboardingHolder uiOnboardingHolder;
	public UIBarracksWindow uiBarracks;
	public UIKingdomViewTopMenu uiKingdomViewTopMenu;
	public UISelectUserAvatar uiSelectUserAvatar;
	/// <summary>
	/// Holds a UICenterOnChild component for the city view. It is separate from uiCityView and is
	/// reached through its own field.
	/// </summary>
	public UICenterOnChild uiCenterChildCityView;
	public UIQuestHelper uiQuestHelper;
	public UIMoreWindows uiMoreWindows;
	public UIMoreMenu uiMoreMenu;
	public UIUserMenu uiUserMenu;
	public UISendResources uiSendResources;
	public UIInbox uiInbox;
	public UIGoldMineWindow uiGoldMineWindow;
	public UICollectGold uiCollectGold;
	public UICollectGoldButton uiCollectGoldButton;
    public UIStore store;
	public UIBoostsButton boostsButton;
    public UIOptions uiOptions;
    public UIConversation uiConversation;
    /// <summary>
    /// The pinch zoom for the city view is grouped with the UI scripts, even though its type
    /// carries no UI prefix.
    /// </summary>
    public TBPinchZoom cityViewPinchZoom;
	public UIGameEventLeaderboardPrizes uiGameEventLeaderboardPrizes;
	public MapHomeIndicator uiMapHomeIndicator;
	public UIShowItems uiShowItems;
    public UIBuildingInformationOverlay buildingInformationOverlay;
	public UISelectMarchTroops uiSelectMarchTroops;
	public UIHallOfWarWindow uiHallOfWarWindow;
	public UIRally uiRally;
	public UIRallyMembersInformationOverlay rallyMembersInformationOverlay;
	public UIFacebookInviteFriends uiFacebookInviteFriends;
	public UIDailyRewardsModal uiDailyRewardsModal;
	public UIAllianceGifts uiAllianceGifts;
	public UIAllianceGiftsNotify uiAllianceGiftsNotify;
	public UIVipScreenIndicator uiVipIndicator;
	public UIHelpRequestsView uiHelpRequestView;
	public UIHeroEquipmentWindow uiHeroEquipmentWindow;
	public UIHeroSuppliesWindow uiHeroSuppliesWindow;
	public UIHeroCategorySuppliesWindow uiHeroCategorySuppliesWindow;
	public UIUpgradeEquipmentOverlay uiUpgradeEquipmentOverlay;
	public UIResourcesItemsAmount uiResourcesAmount;
	public UIBuyUseItemOverlay uiBuyUserItemOverlay;
	public UISubscriptionIndicator uiSubscriptionIndicator;
	public UIHeroItems uiHeroItems;
	public UIHeroPresetItem uiHeroPresetItem;
	public UIPromoDisplay uiPromoDisplay;
	public UIConnectivityMenuButton uiConnectivityButton;
	public UIResourcesItemsAmountSpecific uiResourcesItemsAmountSpecific;
	public UISelectPlayerSide uiSelectPlayerSide;
    public UIBlackMarket uiBlackMarket;
    public UIBlackMarketBuilding uiBlackMarketBuilding;
    public UIManageAllianceInvitesWindow uiAllianceInvites;
    public UIEquipSuppliesConfirmationWindow uiEquipSuppliesConfirmation;
    public UIUpgradeSuppliesOverlay uiUpgradeSuppliesOverlay;

	/// <summary>
	/// Header only adds a label in the inspector and does not change serialization. PushManger is a
	/// plain GameObject, while the other fields in this class are script components.
	/// </summary>
	[Header("Batch")]
	public GameObject PushManger;
}

//All pushable Windows in the game types, defined as Unity "Panels" which are these widgets having Load/Unload capability
[Serializable]
public class UIWindows {
	/// <summary>
	/// Every field here is a UIPanel reference, not the window's script. Code that needs a window's
	/// behaviour must get the script from UIScripts or from the panel's GameObject.
	/// </summary>
	public UIPanel windowHolder;
	public UIPanel buildingRequirements;
	public UIPanel buildingDetails;
	public UIPanel kingdomView;
	public UIPanel cityView;
	public UIPanel cityScrollView;
	public UIPanel constructBuildingList;
	public UIPanel recommendedQuests;
	public UIPanel empireQuests;
	public UIPanel cityQuests;
	public UIPanel dailyQuests;
	public UIPanel allianceQuests;
	public UIPanel vipQuests;
	public UIPanel questDetails;
	public UIPanel joinAlliance;
	public UIPanel allianceProfile;
	public UIPanel allianceMembersViews;
	public UIPanel mail;
	public UIPanel userProfile;
	public UIPanel inbox;
	public UIPanel reports;
	public UIPanel marchMenu;
	public UIPanel marchTroopSelector;
	public UIPanel items;
	public UIPanel speedUpItems;
	public UIPanel resourcesItems;
	public UIPanel resourcesItemsQuantity;
	public UIPanel maintenance;
	public UIPanel store;
	public UIPanel researchTrees;
	public UIPanel chat;
	public UIPanel moreWindows;
	public UIPanel helpRequests;
	public UIPanel allianceRankPrivileges;
	public UIPanel incomingMarchDetails;
	public UIPanel userMenuOverlay;
	public UIPanel sendResources;
	public UIPanel collectGold;
	public UIPanel specialPackDisplay;
	public UIPanel messageOverlay;
	public UIPanel joinAllianceTab;
	public UIPanel eventPrizes;
	public UIPanel signInOverlay;
	public UIPanel showItems;
	public UIPanel rally;
	public UIPanel inviteFriendsOverlay;
	public UIPanel dailyRewardsModal;
	public UIPanel eventWindow;
	public UIPanel promoDisplay;
	public UIPanel uiWonderView;
	public UIPanel uiWonderAssignTitlesView;
	public UIPanel uiWonderReinforcementsView;
	public UIPanel faqOverlay;
	public UIPanel boostsWindow;
	public UIPanel uiHeroSkillTree;
	public UIPanel uiHeroPresetsWindow;
	public UIPanel uiBookmarksWindow;
	public UIPanel selectPlayerSide;
	public UIPanel allianceManagementWindows;

}


/// <summary>
/// Modals are referenced through three kinds of field: UIPanel, a dedicated modal script type, or,
/// for noInternetConnectionModal, a bare GameObject. Each caller must use the member that matches
/// the field's type.
/// </summary>
[Serializable]
public class UIModals {
	public UISprite modalOverlay;	//Transparent black background overlay
	public UIPanel kingdomTileDetails;	//Map link, World Map, Kingdom view screen
	public UIPanel terrainTileDetails;	//Map link, World Map, Kingdom view screen
	public UIPanel monsterTileDetails;	//Map link, World Map, Kingdom view screen
    public UIPanel wonderForestTileDetails;     // Map link, World Map, Kingdom view screen
    public UIPanel wonderBuildingTileDetails;     // Map link, World Map, Kingdom view screen
	public UIPanel resourceGatherTileDetails;	//Map link, World Map, Kingdom view screen
	public UIPanel marchDetails;	//Incoming missions, reinforcement details
	public UIPanel joinAlliancePromo;	//The banner joining an alliance
	public UIGeneralModal generalModal;	//General modal window with message only
	public UIKickedFromServer uiKickedFromServer; //The kicked out of server window
	public UIGeneralModalWithConfirmation generalModalWithConfirmation;	//General modal indow with buttons like OK, Cancel
	public UISecretGiftModal secretGiftModal;
	public UIScoutModal scoutModal;
	public UIManageAllianceMemberModal manageAllianceMemberModal;	//Edit alliance member
	public UIFacebookModal facebookModal;	//Confirm link FB
	public UIAllianceChangeUserRankModal changeAllianceUserRankModal;	//Change rank of alliance member
	public UIHeroLevelUpModal heroLevelUpModal;	//Level up hero
	public UIGooglePlayModal	GooglePlayModal;	//Google Play Games login
	/// <summary>
	/// As a GameObject, this modal is shown or hidden with SetActive. It has no script API like the
	/// typed modals around it.
	/// </summary>
	public GameObject noInternetConnectionModal; //Show no internet connection
	public UITroopStatsModal	troopStats;
	public UIReinforceStatusModal reinforceStatusModal;	//Reinforcements status
	public UILandmarkTileModal landmarkTileModal;
	public UIPanel activateVIPModal;
	public UIMonthlyChestDetails subscriptionPackModal;
	public UIAutoRenewableSubscriptionChestDetails autoRenewableSubscriptionChestDetails;
	public EquipmentItemsReceivedModal equipmentItemsReceivedModal;
	public SuppliesItemsReceivedModal suppliesItemsReceivedModal;
	public UIModalChangePresetName modalChangePresetName;
	public UIBookmarksModal bookmarksModal;
	public UIModalCoordinatesOptions coordinatesOptionModal;
    public UIAutoRenewableSubscriptionInfoModal uIAutoRenewableSubscriptionInfoModal;
    public UIAutoRenewableSubscriptionUnsubscribeModal uIAutoRenewableSubscriptionUnsubscribeModal;
}


/// <summary>
/// Groups five UIFont references by weight and by serif or non-serif, so text can pick a style
/// through one shared object.
/// </summary>
[Serializable]
public class UIFonts
{
    public UIFont bold;
    public UIFont regular;
    public UIFont italic;
    public UIFont boldSerif;
    public UIFont regularSerif;
}

/// <summary>
/// Pairs each march or monster kind with a Sprite and a RuntimeAnimatorController. Fields named
/// SpriteRenderer hold a Sprite asset, not a SpriteRenderer component.
/// </summary>
[Serializable]
public class UIAnimations
{
	/// <summary>
	/// Header groups the march fields in the inspector, and the Monsters header below starts the
	/// next group.
	/// </summary>
	[Header("Marches")]
    public Sprite gatherMarchSpriteRenderer;
	public RuntimeAnimatorController gatherMarchAnimator;
    public Sprite armyMarchSpriteRenderer;
	public RuntimeAnimatorController armyMarchAnimator;
	public Sprite rallyMarchSpriteRenderer;
	public RuntimeAnimatorController rallyMarchAnimator;
	public Sprite scoutSpriteRenderer;
	public RuntimeAnimatorController scoutAnimator;
	[Header("Monsters")]
	public Sprite ogreSpriteRenderer;
	public RuntimeAnimatorController ogreAnimator;
	public Sprite wraithSpriteRenderer;
	public RuntimeAnimatorController wraithAnimator;
	public Sprite dragonSpriteRenderer;
	public RuntimeAnimatorController dragonAnimator;
}


/// <summary>
/// Email sign in class.
/// </summary>
public class EmailSignIn
{
	/// <summary>
	/// The null defaults never survive construction, because the only constructor overwrites both
	/// fields with the values passed in. Those values may themselves be null.
	/// </summary>
	public string em = null;
	public string pas = null;

	/// <summary>
	/// Stores the email and password unchanged, with no validation or trimming.
	/// </summary>
	public EmailSignIn( string email, string password )
	{
		this.em = email;
		this.pas = password;
	}

}


//These are the structures used in SocialService
public class LoginParams
{
	/// <summary>
	/// Defaults to string.Empty rather than null, so a Google login that was never set reads as
	/// empty strings. SetGoogleInfo can still store null if it is given null.
	/// </summary>
	public string googleId = string.Empty;
	public string accesToken = string.Empty;
	/// <summary>
	/// The three flags are independent, and each setter only turns its own flag on and never clears
	/// the others. If two setters are called, both paths stay flagged; the class itself does not
	/// choose between them.
	/// </summary>
	public bool forceFbSignUp = false;
	public bool forceGooglePlay = false;
	/// <summary>
	/// Stays null until SetForEmailSignIn runs, so a non-null value is what marks an email login.
	/// No bool flag exists for this path.
	/// </summary>
	public EmailSignIn emailSignIn = null;
	public bool startNewAccount = false;

	/// <summary>
	/// Sets only the flag and stores no token. accesToken stays empty unless SetGoogleInfo also
	/// runs.
	/// </summary>
	public void SetForFacebookLogIn()
	{
		forceFbSignUp = true;
	}

	/// <summary>
	/// Sets the id, the token and the Google Play flag together. For example, SetGoogleInfo("123",
	/// "abc") leaves googleId "123", accesToken "abc" and forceGooglePlay true.
	/// </summary>
	public void SetGoogleInfo( string id, string token )
	{
		googleId = id;
		accesToken = token;
		forceGooglePlay = true;
	}

	public void SetForNewAccount()
	{
		startNewAccount = true;
	}

	/// <summary>
	/// Builds a new EmailSignIn on each call, replacing any earlier one, so only the last
	/// credentials are kept.
	/// </summary>
	public void SetForEmailSignIn( string email, string password )
	{
		emailSignIn = new EmailSignIn( email, password );
	}
}


//Related to the selection of a player side (one of the four houses Camelot, Stonehenge etc)
public class PlayerSideAssets
{
	/// <summary>
	/// The atlas and adviser name belong to the side held in the side field. This class has no
	/// Serializable attribute, unlike the holder classes above.
	/// </summary>
	public UIAtlas graphicAssets;
	public string adviserName;
	public PlayerSide side;
}

/// <summary>
/// Keeps the country detection component together with the panel for changing the country flag.
/// </summary>
[Serializable]
public class UIComponentsSpecific
{
	public CountryDetection countryDetection;
	public UIPanel changeCountryFlag;
}
