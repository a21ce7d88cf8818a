using System;
using UnityEngine;

[Serializable]
public class UIComponents {

	public GameObject uiRoot;	//Root of the UI tree - Also called the "UI Cam Holder" object
	public GameObject nofificationHolder;
	public GameObject cityView;	//Root folder for the city view ui
	public GameObject queueDisplay; //Root folder for the queue
	public GameObject kingdomView;	//Root folder for the kingdom view ui
	public GameObject switchViewButton; //Button to switch between the city and kingdom view
	public GameObject cityScrollView;	//Building list scroll view (City view)
	public GameObject kindomScrollView; //Game Event World selection list (Kingdom view)
	public GameObject helpAllButton;	//Button/screen to help all Alliance members at once
	public GameObject headerPowerLabel;	//Header showing player stat "Power"
	public GameObject questsButton;	//Button that shows the list of quests
	public GameObject questsButtonTick; //Button that tells the quests list has been ticked
	public GameObject fullScreenPreloader; //Preloader covering the whole screen
	public GameObject bottomLeftPreloader; //Preloader for bootom left
	public GameObject freeGoldButton;
	public GameObject unreadMail;	//Button showing the unread mail conversations
	public GameObject marchMenuButton;	//Icon activating the marched armies list
	public GameObject splashScreen;	//Splashscreen showing game loading or patching (web redirect)
	public GameObject chatPreview;
	public GameObject cityViewTopMenu;	//Top left menu button on city view that opens additional buttons
	public GameObject kingdomViewTopMenu;	//Top left menu button on kingdom view that opens additional buttons
	public GameObject mainUi;
	public GameObject uiModalHolder;	//The big holder for everything modal. The UI holder child (City or Kingdom)
	public GameObject overlayHolder;
	public GameObject notificationHolder;
	public GameObject highlightRecommendedQuest;
	public GameObject completedQuestsNotification;
	public GameObject incomingMarchButton;	//Button for incoming march notifications indicating attack or reinforcements coming
	public UISprite userAvatar;	//Player avatar displayed in top left corner
	public UILabel heroLevelLabel;	//Shows player level under avatar
	public UIProgressBar heroLevelProgressBar;	//Player level under avatar progress bar. Fills when XP are coming
	public GameObject incomingMarchesFrame;
	public GameObject collectGoldButton;	//Button to collect main page gold
	public GameObject assetBundleRewardRow;
	public GameObject winterAssetBundleRewardRow;
	public GameObject tileDisplayBonus;	//A shine effect appearing on unlocked world map tiles as dwelling places
	public GameObject mainGoldButton;
	public GameObject eventsButton;		//Button that opens up the event list
	public GameObject jumpToKvKButton;	//Jump to KvK button in kingdom view

	[Header("Particles FX")]
	public GameObject worldTileFire;
	public GameObject worldTileSmoke;
	public GameObject stonehengeFX;
	public GameObject camelotFX;
	public GameObject excaliburFX;
	public GameObject sherwoodForestFX;
}
