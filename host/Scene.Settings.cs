// The start: the More menu and its windows (options, language, notifications, support, about), the quests windows,
// the daily reward, the secret gift, the event windows, the onboarding tutorials with the quest guides, and the kingdom
// view's go-to-coordinates window.
using System;
using System.Reflection;
using UnityEngine;

namespace Host
{
	public static partial class Scene
	{
		static void Settings(GameManager gm, Transform root)
		{
			Transform prefabs = Root("Settings Prefabs", false).transform;
			More(gm, root, prefabs);
			Quests(gm);
			Rewards(gm);
			Events(gm, root, prefabs);
			Onboarding(gm);
			GoToCoordinates(gm, root);
		}

		// The HUD's More button opens the More menu; its entries open the More window (set up with its listing in the
		// store's part) on one of the listing's windows, as UIMoreMenu.OpenWindow does.
		static void More(GameManager gm, Transform root, Transform prefabs)
		{
			UIMoreMenu menu = gm.uiScripts.uiMoreMenu;
			Opens(Child(root, "More Button"), menu.GetComponent<UIPanel>());
			Opens(Child(menu.transform, "Back Button"), null, UIWindowButton.Action.GoBack);
			UIMoreWindows more = gm.uiScripts.uiMoreWindows;
			Opens(Child(more.transform, "Back Button"), null, UIWindowButton.Action.GoBack);
			Transform listing = menu.moreMenuListing.transform;
			MoreWindows windows = more.windows;
			foreach ((GameObject window, string name) in new[] { (windows.options, "Options"), (windows.about, "About"), (windows.connectivity, "Connectivity"), (windows.blockedUsers, "Blocked Users"), (windows.myAccount, "My Account") }) {
				window.name = name;
				window.transform.SetParent(listing, false);
			}
			// The options: sound, music and snow toggles, and the language row that opens the language list.
			UIOptions options = gm.uiScripts.uiOptions = windows.options.AddComponent<UIOptions>();
			foreach (UIToggleButtons buttons in new[] { options.soundOptions.musicToggle, options.soundOptions.soundFxToggle, options.miscOptions.snowFXToggle }) {
				buttons.gameObject.SetActive(true);
				buttons.toggle.gameObject.SetActive(true);
			}
			GameObject languages = Child(listing, "Language");
			languages.SetActive(false);
			UILanguageSelector selector = languages.AddComponent<UILanguageSelector>();
			selector.languageGrid = Child(languages.transform, "Grid").AddComponent<UIGrid>();
			selector.languageButtonPrefab = Child(prefabs, "Language Button");
			selector.languageButtonPrefab.AddComponent<UIWidget>();
			selector.languageButtonPrefab.AddComponent<UILanguageButton>().languageName = Child(selector.languageButtonPrefab.transform, "Label").AddComponent<UILabel>();
			GameObject language = Child(options.transform, "Language Button");
			options.languageOptions.currentLanguage.transform.SetParent(language.transform, false);
			OpensMoreWindow(language, menu, languages);
			// The notification settings: a header row a category, opening onto a row a setting with its three toggles.
			GameObject notifications = Child(listing, "Notifications");
			notifications.SetActive(false);
			UIPushSettingsView push = notifications.AddComponent<UIPushSettingsView>();
			push.table.gameObject.SetActive(true);
			GameObject header = push.headerPrefab = Child(prefabs, "Push Category");
			header.AddComponent<UIWidget>();
			UIPushSettingsCategory category = header.AddComponent<UIPushSettingsCategory>();
			header.AddComponent<CollapsableGridHeader>().grid = category.grid;
			category.grid.gameObject.SetActive(true);
			GameObject row = category.itemPrefab = Child(prefabs, "Push Setting");
			row.AddComponent<UIWidget>();
			UIPushSettingsItem setting = row.AddComponent<UIPushSettingsItem>();
			foreach (UIToggle toggle in new[] { setting.offToggle, setting.textToggle, setting.textSoundToggle }) {
				toggle.gameObject.SetActive(true);
				EventDelegate.Add(toggle.onChange, new EventDelegate(setting, "ToggleSettingsChanged"));
			}
			// Support: the four mail buttons and the FAQ rows, each opening the FAQ overlay.
			GameObject supportWindow = Child(listing, "Support");
			supportWindow.SetActive(false);
			UISupport support = supportWindow.AddComponent<UISupport>();
			foreach ((UIButton button, string method) in new[] { (support.paymentIssues, "SendPaymentsMail"), (support.lostAccount, "SendLostAccountMail"), (support.reportABug, "SendReportABugMail"), (support.feedback, "SendFeedbackMail") })
				Wire(button.gameObject, support, method);
			support.faqGrid.transform.SetParent(support.faqContent.transform, false);
			support.faqGrid.gameObject.SetActive(true);
			support.faqPrefab = Child(prefabs, "FAQ");
			support.faqPrefab.AddComponent<UIWidget>();
			Wire(support.faqPrefab, support.faqPrefab.AddComponent<UIFrequentlyAskedQuestion>(), "ShowFAQOverlay");
			gm.uiWindows.faqOverlay.gameObject.AddComponent<UIFAQOverlay>();
			windows.about.AddComponent<UIAbout>();
			foreach (GameObject window in new[] { windows.options, notifications, supportWindow, windows.about })
				OpensMoreWindow(Child(menu.contentGrid.transform, window.name + " Button"), menu, window);
			// The link entries open the game's website, its forum and the publisher's other games.
			foreach ((string name, string url) in new[] { ("Website", menu.lanravexWebsiteUrl), ("Forum", menu.lanravexForumUrl), ("More Games", menu.playStoreUrl) }) {
				EventDelegate open = new EventDelegate(menu, "OpenUrl");
				open.parameters[0].value = url;
				EventDelegate.Add(Child(menu.contentGrid.transform, name + " Button").AddComponent<UIButton>().onClick, open);
			}
			// The rate entry shows while the server asks for the rating; it brings the native rating prompt.
			Wire(menu.rateMyAppButton, gm, "RateMyAppNativePopUp");
		}

		// The HUD's quests button opens the quest kinds; each kind opens the quests window on its list. A city quest row
		// opens the quest details, whose help button starts the quest guide. The daily and alliance quest rows carry
		// their start and collect buttons; a tap on the row lists its rewards.
		static void Quests(GameManager gm)
		{
			UIRecommendedQuests kinds = gm.uiScripts.uiRecommendedQuests;
			gm.uiWindows.recommendedQuests = kinds.GetComponent<UIPanel>();
			Opens(gm.uiComponents.questsButton, gm.uiWindows.recommendedQuests);
			UIEmpireQuests empireQuests = gm.uiScripts.uiEmpireQuests;
			gm.uiWindows.empireQuests = empireQuests.GetComponent<UIPanel>();
			foreach ((GameObject kind, UIEmpireQuests.QuestsType type) in new[] { (kinds.empireQuests, UIEmpireQuests.QuestsType.CityQuests), (kinds.dailyQuests, UIEmpireQuests.QuestsType.DailyQuests),
				(kinds.allianceQuests, UIEmpireQuests.QuestsType.AllianceQuests), (kinds.VIPQuests, UIEmpireQuests.QuestsType.VipQuests) }) {
				kind.name = type.ToString().Replace("Quests", " Quests");
				kind.AddComponent<UIQuestsTypePicker>().QuestType = type;
				kind.AddComponent<UIButton>();
				Opens(kind, gm.uiWindows.empireQuests);
			}
			// The quests window's four tabs are the quest list windows.
			UICityQuests cityQuests = gm.uiWindows.cityQuests.GetComponent<UICityQuests>();
			cityQuests.recommendedQuestDisplay = Child(cityQuests.transform, "Recommended Quest").AddComponent<QuestDisplay>();
			empireQuests.cityQuests = cityQuests.gameObject;
			cityQuests.table.gameObject.SetActive(true);
			cityQuests.guestGroup.GetComponent<UIQuestGroup>().Grid.gameObject.SetActive(true);
			cityQuests.completedQuestPrefab.GetComponent<QuestDisplay>().collectButton.SetActive(true);
			UIDailyQuests daily = gm.uiWindows.dailyQuests.GetComponent<UIDailyQuests>();
			empireQuests.dailyQuests = daily.gameObject;
			UIAllianceQuests alliance = gm.uiWindows.allianceQuests.GetComponent<UIAllianceQuests>();
			empireQuests.allianceQuests = alliance.gameObject;
			empireQuests.vipQuests = gm.uiWindows.vipQuests.GetComponent<UIVipQuests>().gameObject;
			foreach (GameObject list in new[] { empireQuests.cityQuests, empireQuests.dailyQuests, empireQuests.allianceQuests, empireQuests.vipQuests })
				list.transform.SetParent(empireQuests.transform, false);
			daily.grid.gameObject.SetActive(true);
			alliance.grid.gameObject.SetActive(true);
			UIDailyQuestItem dailyRow = daily.dailyQuestPrefab.GetComponent<UIDailyQuestItem>();
			dailyRow.startQuestButtonLabel.transform.SetParent(dailyRow.startQuestButton.transform, false);
			Wire(dailyRow.startQuestButton.gameObject, dailyRow, "StartDailyQuest");
			EventDelegate.Add(dailyRow.collectQuestButton.onClick, new EventDelegate(dailyRow, "CollectDailyQuest"));
			RewardsPreview(dailyRow, dailyRow.rewardsGrid, dailyRow.rewardsItemPrefab);
			EventDelegate.Add(daily.collectAll.onClick, new EventDelegate(daily, "OnCollectAllPressed"));
			UIAllianceQuestItem allianceRow = alliance.allianceQuestPrefab.GetComponent<UIAllianceQuestItem>();
			allianceRow.startQuestButtonLabel.transform.SetParent(allianceRow.startQuestButton.transform, false);
			Wire(allianceRow.startQuestButton.gameObject, allianceRow, "StartAllianceQuest");
			EventDelegate.Add(allianceRow.collectQuestButton.onClick, new EventDelegate(allianceRow, "CollectAllianceQuest"));
			RewardsPreview(allianceRow, allianceRow.rewardsGrid, allianceRow.rewardsItemPrefab);
			EventDelegate.Add(alliance.collectAll.onClick, new EventDelegate(alliance, "OnCollectAllPressed"));
			// Each list's refresh button lists the refresh items for its kind of quests, owned and to buy.
			foreach (MonoBehaviour list in new MonoBehaviour[] { daily, alliance, gm.uiWindows.vipQuests.GetComponent<UIVipQuests>() })
				Wire(Child(list.transform, "Refresh Button"), list, "OnRefreshQuestPressed");
			// The quest details window; its help button guides the player to the quest's building.
			UIQuestDetails details = gm.uiScripts.uiQuestDetails;
			gm.uiWindows.questDetails = details.GetComponent<UIPanel>();
			details.collectButton.AddComponent<UIButton>();
			EventDelegate.Add(details.helpQuestButton.AddComponent<UIButton>().onClick, () => gm.uiScripts.uiQuestHelper.QuestGuide(details.quest));
			// The adviser on the city view with the recommended quest in its speech bubble.
			UIRecommendedQuest adviser = gm.uiScripts.uiRecommendedQuestAdviser = gm.uiComponents.highlightRecommendedQuest.AddComponent<UIRecommendedQuest>();
			gm.uiScripts.uiRecommendedQuest.transform.SetParent(adviser.speechBubble.transform, false);
			adviser.speechBubble.SetActive(true);
			gm.uiScripts.uiRecommendedQuest.gameObject.SetActive(true);
		}

		// The daily reward modal is the window's panel; its button rows hold buttons it finds by name. The secret gift
		// on the HUD opens its modal, whose collect button collects the gift and closes it.
		static void Rewards(GameManager gm)
		{
			UIDailyRewardsModal dailyRewards = gm.uiScripts.uiDailyRewardsModal;
			gm.uiWindows.dailyRewardsModal = dailyRewards.GetComponent<UIPanel>();
			dailyRewards.grid.gameObject.SetActive(true);
			foreach (UIWidget buttons in new[] { dailyRewards.twoButtons, dailyRewards.threeButtons }) {
				Wire(Child(buttons.transform, "Collect Button"), dailyRewards, "CollectDailyReward");
				Wire(Child(buttons.transform, "Video Ad Button"), dailyRewards, "ShowVideoAd");
			}
			Wire(Child(dailyRewards.threeButtons.transform, "Like Button"), dailyRewards, "LikeDailyReward");
			Wire(Child(dailyRewards.transform, "Close Button"), dailyRewards, "CloseAndCollectDailyReward");
			UISecretGiftModal giftModal = gm.uiModals.secretGiftModal;
			OpensModal(gm.uiScripts.uiSecretGift.gameObject, giftModal.gameObject, UIModalButton.ModalAction.Show);
			giftModal.collectButton.gameObject.SetActive(true);
			EventDelegate.Add(giftModal.collectButton.onClick, new EventDelegate(gm, "CollectSecretGift"));
			OpensModal(giftModal.collectButton.gameObject, giftModal.gameObject, UIModalButton.ModalAction.Hide);
		}

		// The HUD's events button opens the list of running events; an entry opens the event window on its event.
		// The event window's block prefabs are widgets with their parts on, as the scene's prefabs are.
		static void Events(GameManager gm, Transform root, Transform prefabs)
		{
			UIGameEventWindow window = gm.uiScripts.uiGameEvent;
			gm.uiWindows.eventWindow = window.GetComponent<UIPanel>();
			window.scrollView.gameObject.SetActive(true);
			Opens(Child(window.transform, "Back Button"), null, UIWindowButton.Action.GoBack);
			foreach (FieldInfo field in typeof(UIGameEventWindow).GetFields())
				if (field.Name.EndsWith("Prefab")) {
					GameObject block = Child(prefabs, field.Name);
					block.AddComponent<UIWidget>();
					field.SetValue(window, block.AddComponent(field.FieldType));
					foreach (MonoBehaviour part in block.GetComponentsInChildren<MonoBehaviour>(true))
						part.gameObject.SetActive(true);
				}
			GameObject list = Child(root, "Events");
			list.SetActive(false);
			UIPanel listPanel = list.AddComponent<UIPanel>();
			gm.uiComponents.eventsButton.AddComponent<UIGameEventMainScreenButton>();
			gm.uiComponents.eventsButton.AddComponent<UIButton>();
			Opens(gm.uiComponents.eventsButton, listPanel);
			gm.uiComponents.eventsButton.SetActive(false);
			foreach ((string name, GameEvent.EventType type) in new[] { ("Player Event", GameEvent.EventType.UserEvent), ("Alliance Event", GameEvent.EventType.AllianceEvent), ("KvK Event", GameEvent.EventType.KVKEvent) }) {
				GameObject entry = Child(list.transform, name);
				entry.AddComponent<UIEventTypePicker>().GameEventType = type;
				Opens(entry, gm.uiWindows.eventWindow);
			}
		}

		// The tutorials carry the names the client keys their completion by; the main one closes on a triple tap. The
		// holders it dims while it runs are widgets; the quest guides close on their close button.
		static void Onboarding(GameManager gm)
		{
			UIOnboardingHolder holder = gm.uiScripts.uiOnboardingHolder;
			holder.gameObject.SetActive(true);
			holder.onboardingTutorial.gameObject.name = "Onboarding Tutorial";
			holder.onboardingTutorial.gameObject.AddComponent<SkipOnboarding>();
			holder.onboardingTutorial.fsm = holder.onboardingTutorial.gameObject.AddComponent<PlayMakerFSM>();
			holder.train.gameObject.name = "Train";
			holder.research.gameObject.name = "Research";
			gm.uiComponents.overlayHolder.AddComponent<UIPanel>();
			gm.uiComponents.notificationHolder.AddComponent<UIPanel>();
			gm.uiComponents.kindomScrollView = gm.uiComponents.kingdomView.transform.Find("Kingdom Scroll View").gameObject;
			gm.uiScripts.cityViewPinchZoom = Camera.main.gameObject.AddComponent<TBPinchZoom>();
			foreach (UIQuestGuide guide in new[] { holder.buildGuide, holder.upgradeGuide, holder.trainGuide, holder.researchGuide, holder.speedUpGuide }) {
				guide.fsm = guide.gameObject.AddComponent<PlayMakerFSM>();
				Wire(Child(guide.transform, "Close Button"), guide, "CloseGuide");
			}
		}

		// The kingdom view's top menu: centre on the castle, jump to the next landmark, full screen, the KvK wonder, and the
		// go-to-coordinates modal with its three fields and its go button.
		static void GoToCoordinates(GameManager gm, Transform root)
		{
			UIKingdomViewTopMenu top = gm.uiScripts.uiKingdomViewTopMenu = gm.uiComponents.kingdomViewTopMenu.AddComponent<UIKingdomViewTopMenu>();
			Wire(Child(top.transform, "Castle Button"), top, "CenterOnCastle");
			Wire(Child(top.transform, "Landmark Button"), top, "JumpToLandmark");
			Wire(Child(top.transform, "War Zone Button"), top, "JumpToWarZone");
			// Full screen hides the main UI (the resources bar) and the menu's background; the KvK button, shown while a
			// KvK event runs, jumps to the other kingdom's wonder.
			top.fullscreenButtonSprite.name = "Full Screen Button";
			Wire(top.fullscreenButtonSprite.gameObject, top, "ToggleFullScreenMode");
			top.backgroundHolder.SetActive(true);
			gm.uiComponents.mainUi.SetActive(true);
			GameObject.Find("Resources Bar").transform.SetParent(gm.uiComponents.mainUi.transform, false);
			top.jumpToKvKButton = gm.uiComponents.jumpToKvKButton;
			top.jumpToKvKButton.name = "KvK Button";
			top.jumpToKvKButton.transform.SetParent(top.transform, false);
			EventDelegate.Add(top.jumpToKvKButton.AddComponent<UIButton>().onClick, new EventDelegate(top, "JumpToKvkWonder"));
			GameObject modal = Child(root, "Go To Coordinates");
			modal.SetActive(false);
			modal.AddComponent<UIPanel>();
			UIModalGoToCoordinates goTo = modal.AddComponent<UIModalGoToCoordinates>();
			foreach (UIInput input in new[] { goTo.xInput, goTo.yInput, goTo.kingdomInput })
				input.gameObject.SetActive(true);
			Wire(Child(modal.transform, "Go Button"), goTo, "GoToCoordinates");
			OpensModal(Child(modal.transform, "Close Button"), modal, UIModalButton.ModalAction.Hide);
			OpensModal(Child(top.transform, "Go To Button"), modal, UIModalButton.ModalAction.Show);
		}

		// A quest row's tap calls its Toggle, which lists the quest's rewards in its grid, a row each: icon, text and border.
		static void RewardsPreview(MonoBehaviour row, UIGrid rewards, GameObject rewardRow)
		{
			EventDelegate.Add(row.gameObject.AddComponent<UIButton>().onClick, new EventDelegate(row, "Toggle"));
			rewards.gameObject.SetActive(true);
			Child(rewardRow.transform, "Sprite").AddComponent<UISprite>();
			Child(rewardRow.transform, "Label").AddComponent<UILabel>();
			Child(rewardRow.transform, "Border");
		}

		// A button that opens one of the More window's windows.
		static void OpensMoreWindow(GameObject button, UIMoreMenu menu, GameObject window)
		{
			EventDelegate open = new EventDelegate(menu, "OpenWindow");
			open.parameters[0].value = window;
			EventDelegate.Add(button.AddComponent<UIButton>().onClick, open);
		}

		// A button that shows or hides a modal, as the prefabs' modal buttons do.
		static void OpensModal(GameObject button, GameObject view, UIModalButton.ModalAction action)
		{
			UIModalButton modal = button.AddComponent<UIModalButton>();
			modal.view = view;
			modal.mAction = action;
		}
	}
}
