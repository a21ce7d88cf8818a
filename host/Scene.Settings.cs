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

		// The HUD's More button opens the More menu; its entries open the More window on one of its windows, as
		// UIMoreMenu.OpenWindow does. The windows lie under the window's listing.
		static void More(GameManager gm, Transform root, Transform prefabs)
		{
			UIMoreMenu menu = gm.uiScripts.uiMoreMenu;
			UIPanel menuPanel = menu.gameObject.AddComponent<UIPanel>();
			Tappable(root, "More Button").AddComponent<UIWindowButton>().Shows(menuPanel);
			UIMoreWindows more = gm.uiScripts.uiMoreWindows;
			gm.uiWindows.moreWindows = more.gameObject.AddComponent<UIPanel>();
			Tappable(more.transform, "Back Button").AddComponent<UIWindowButton>().action = UIWindowButton.Action.GoBack;
			menu.moreMenuListing = Child(more.transform, "Listing");
			MoreWindows windows = more.windows;
			foreach ((GameObject window, string name) in new[] { (windows.options, "Options"), (windows.about, "About"), (windows.connectivity, "Connectivity"), (windows.blockedUsers, "Blocked Users"), (windows.myAccount, "My Account") }) {
				window.name = name;
				window.transform.SetParent(menu.moreMenuListing.transform, false);
			}
			// The options: sound, music and snow toggles, and the language row that opens the language list.
			UIOptions options = gm.uiScripts.uiOptions = windows.options.AddComponent<UIOptions>();
			foreach (UIToggleButtons buttons in new[] { options.soundOptions.musicToggle, options.soundOptions.soundFxToggle, options.miscOptions.snowFXToggle }) {
				buttons.gameObject.SetActive(true);
				buttons.toggle.gameObject.SetActive(true);
			}
			GameObject languages = Child(menu.moreMenuListing.transform, "Language");
			languages.SetActive(false);
			UILanguageSelector selector = languages.AddComponent<UILanguageSelector>();
			selector.languageGrid = Child(languages.transform, "Grid").AddComponent<UIGrid>();
			selector.languageButtonPrefab = Child(prefabs, "Language Button");
			selector.languageButtonPrefab.AddComponent<UIWidget>();
			selector.languageButtonPrefab.AddComponent<UILanguageButton>().languageName = Child(selector.languageButtonPrefab.transform, "Label").AddComponent<UILabel>();
			GameObject language = Tappable(options.transform, "Language Button");
			options.languageOptions.currentLanguage.transform.SetParent(language.transform, false);
			OpensMoreWindow(language, menu, languages);
			// The notification settings: a header row a category, opening onto a row a setting with its three toggles.
			GameObject notifications = Child(menu.moreMenuListing.transform, "Notifications");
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
			GameObject supportWindow = Child(menu.moreMenuListing.transform, "Support");
			supportWindow.SetActive(false);
			UISupport support = supportWindow.AddComponent<UISupport>();
			foreach ((UIButton button, string method) in new[] { (support.paymentIssues, "SendPaymentsMail"), (support.lostAccount, "SendLostAccountMail"), (support.reportABug, "SendReportABugMail"), (support.feedback, "SendFeedbackMail") })
				EventDelegate.Add(button.onClick, new EventDelegate(support, method));
			support.faqGrid.transform.SetParent(support.faqContent.transform, false);
			support.faqGrid.gameObject.SetActive(true);
			support.faqPrefab = Child(prefabs, "FAQ");
			support.faqPrefab.AddComponent<UIWidget>();
			UIFrequentlyAskedQuestion faq = support.faqPrefab.AddComponent<UIFrequentlyAskedQuestion>();
			EventDelegate.Add(support.faqPrefab.AddComponent<UIButton>().onClick, new EventDelegate(faq, "ShowFAQOverlay"));
			gm.uiWindows.faqOverlay.gameObject.AddComponent<UIFAQOverlay>();
			windows.about.AddComponent<UIAbout>();
			foreach (GameObject window in new[] { windows.options, notifications, supportWindow, windows.about })
				OpensMoreWindow(Tappable(menu.contentGrid.transform, window.name + " Button"), menu, window);
			// The rate entry shows while the server asks for the rating; it brings the native rating prompt.
			EventDelegate.Add(menu.rateMyAppButton.AddComponent<UIButton>().onClick, new EventDelegate(gm, "RateMyAppNativePopUp"));
		}

		// The HUD's quests button opens the quest kinds; each kind opens the quests window on its list. A city quest row
		// opens the quest details, whose help button starts the quest guide. The daily and alliance quest rows carry
		// their start and collect buttons.
		static void Quests(GameManager gm)
		{
			UIRecommendedQuests kinds = gm.uiScripts.uiRecommendedQuests;
			gm.uiWindows.recommendedQuests = kinds.gameObject.AddComponent<UIPanel>();
			gm.uiComponents.questsButton.SetActive(true);
			gm.uiComponents.questsButton.AddComponent<UIButton>();
			gm.uiComponents.questsButton.AddComponent<UIWindowButton>().Shows(gm.uiWindows.recommendedQuests);
			UIEmpireQuests empireQuests = gm.uiScripts.uiEmpireQuests;
			gm.uiWindows.empireQuests = empireQuests.gameObject.AddComponent<UIPanel>();
			foreach ((GameObject kind, UIEmpireQuests.QuestsType type) in new[] { (kinds.empireQuests, UIEmpireQuests.QuestsType.CityQuests), (kinds.dailyQuests, UIEmpireQuests.QuestsType.DailyQuests),
				(kinds.allianceQuests, UIEmpireQuests.QuestsType.AllianceQuests), (kinds.VIPQuests, UIEmpireQuests.QuestsType.VipQuests) }) {
				kind.name = type.ToString().Replace("Quests", " Quests");
				kind.SetActive(true);
				kind.AddComponent<UIQuestsTypePicker>().QuestType = type;
				kind.AddComponent<UIButton>();
				kind.AddComponent<UIWindowButton>().Shows(gm.uiWindows.empireQuests);
			}
			// The quests window's four tabs are the quest list windows.
			UICityQuests cityQuests = gm.uiWindows.cityQuests.GetComponent<UICityQuests>();
			cityQuests.recommendedQuestDisplay = Child(cityQuests.transform, "Recommended Quest").AddComponent<QuestDisplay>();
			empireQuests.cityQuests = cityQuests.gameObject;
			cityQuests.table.gameObject.SetActive(true);
			cityQuests.guestGroup.GetComponent<UIQuestGroup>().Grid.gameObject.SetActive(true);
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
			dailyRow.startQuestButton.gameObject.SetActive(true);
			dailyRow.startQuestButtonLabel.transform.SetParent(dailyRow.startQuestButton.transform, false);
			EventDelegate.Add(dailyRow.startQuestButton.onClick, new EventDelegate(dailyRow, "StartDailyQuest"));
			EventDelegate.Add(dailyRow.collectQuestButton.onClick, new EventDelegate(dailyRow, "CollectDailyQuest"));
			EventDelegate.Add(daily.collectAll.onClick, new EventDelegate(daily, "OnCollectAllPressed"));
			UIAllianceQuestItem allianceRow = alliance.allianceQuestPrefab.GetComponent<UIAllianceQuestItem>();
			allianceRow.startQuestButton.gameObject.SetActive(true);
			allianceRow.startQuestButtonLabel.transform.SetParent(allianceRow.startQuestButton.transform, false);
			EventDelegate.Add(allianceRow.startQuestButton.onClick, new EventDelegate(allianceRow, "StartAllianceQuest"));
			EventDelegate.Add(allianceRow.collectQuestButton.onClick, new EventDelegate(allianceRow, "CollectAllianceQuest"));
			EventDelegate.Add(alliance.collectAll.onClick, new EventDelegate(alliance, "OnCollectAllPressed"));
			// The quest details window; its help button guides the player to the quest's building.
			UIQuestDetails details = gm.uiScripts.uiQuestDetails;
			gm.uiWindows.questDetails = details.gameObject.AddComponent<UIPanel>();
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
				EventDelegate.Add(Child(buttons.transform, "Collect Button").AddComponent<UIButton>().onClick, new EventDelegate(dailyRewards, "CollectDailyReward"));
				EventDelegate.Add(Child(buttons.transform, "Video Ad Button").AddComponent<UIButton>().onClick, new EventDelegate(dailyRewards, "ShowVideoAd"));
			}
			EventDelegate.Add(Child(dailyRewards.threeButtons.transform, "Like Button").AddComponent<UIButton>().onClick, new EventDelegate(dailyRewards, "LikeDailyReward"));
			EventDelegate.Add(Tappable(dailyRewards.transform, "Close Button").GetComponent<UIButton>().onClick, new EventDelegate(dailyRewards, "CloseAndCollectDailyReward"));
			UISecretGiftModal giftModal = gm.uiModals.secretGiftModal;
			giftModal.gameObject.AddComponent<UIPanel>();
			OpensModal(gm.uiScripts.uiSecretGift.gameObject, giftModal.gameObject, UIModalButton.ModalAction.Show);
			EventDelegate.Add(giftModal.collectButton.onClick, new EventDelegate(gm, "CollectSecretGift"));
			OpensModal(giftModal.collectButton.gameObject, giftModal.gameObject, UIModalButton.ModalAction.Hide);
		}

		// The HUD's events button opens the list of running events; an entry opens the event window on its event.
		// The event window's block prefabs are widgets with their parts on, as the scene's prefabs are.
		static void Events(GameManager gm, Transform root, Transform prefabs)
		{
			UIGameEventWindow window = gm.uiScripts.uiGameEvent;
			gm.uiWindows.eventWindow = window.gameObject.AddComponent<UIPanel>();
			window.scrollView.gameObject.SetActive(true);
			Tappable(window.transform, "Back Button").AddComponent<UIWindowButton>().action = UIWindowButton.Action.GoBack;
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
			gm.uiComponents.eventsButton.AddComponent<UIWindowButton>().Shows(listPanel);
			foreach ((string name, GameEvent.EventType type) in new[] { ("Player Event", GameEvent.EventType.UserEvent), ("Alliance Event", GameEvent.EventType.AllianceEvent), ("KvK Event", GameEvent.EventType.KVKEvent) }) {
				GameObject entry = Tappable(list.transform, name);
				entry.AddComponent<UIEventTypePicker>().GameEventType = type;
				entry.AddComponent<UIWindowButton>().Shows(gm.uiWindows.eventWindow);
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
				EventDelegate.Add(Tappable(guide.transform, "Close Button").GetComponent<UIButton>().onClick, new EventDelegate(guide, "CloseGuide"));
			}
		}

		// The kingdom view's top menu: centre on the castle, jump to the next landmark, and the go-to-coordinates modal
		// with its three fields and its go button.
		static void GoToCoordinates(GameManager gm, Transform root)
		{
			UIKingdomViewTopMenu top = gm.uiScripts.uiKingdomViewTopMenu = gm.uiComponents.kingdomViewTopMenu.AddComponent<UIKingdomViewTopMenu>();
			EventDelegate.Add(Tappable(top.transform, "Castle Button").GetComponent<UIButton>().onClick, new EventDelegate(top, "CenterOnCastle"));
			EventDelegate.Add(Tappable(top.transform, "Landmark Button").GetComponent<UIButton>().onClick, new EventDelegate(top, "JumpToLandmark"));
			GameObject modal = Child(root, "Go To Coordinates");
			modal.SetActive(false);
			modal.AddComponent<UIPanel>();
			UIModalGoToCoordinates goTo = modal.AddComponent<UIModalGoToCoordinates>();
			foreach (UIInput input in new[] { goTo.xInput, goTo.yInput, goTo.kingdomInput })
				input.gameObject.SetActive(true);
			EventDelegate.Add(Tappable(modal.transform, "Go Button").GetComponent<UIButton>().onClick, new EventDelegate(goTo, "GoToCoordinates"));
			OpensModal(Tappable(top.transform, "Go To Button"), modal, UIModalButton.ModalAction.Show);
		}

		// A button of the scene: an active object with its UIButton.
		static GameObject Tappable(Transform parent, string name)
		{
			GameObject button = Child(parent, name);
			button.AddComponent<UIButton>();
			return button;
		}

		// A button that opens one of the More window's windows.
		static void OpensMoreWindow(GameObject button, UIMoreMenu menu, GameObject window)
		{
			EventDelegate open = new EventDelegate(menu, "OpenWindow");
			open.parameters[0].value = window;
			EventDelegate.Add(button.GetComponent<UIButton>().onClick, open);
		}

		static void OpensModal(GameObject button, GameObject view, UIModalButton.ModalAction action)
		{
			UIModalButton modal = button.AddComponent<UIModalButton>();
			modal.view = view;
			modal.mAction = action;
		}

		static void Shows(this UIWindowButton button, UIPanel window)
		{
			button.window = window;
			button.action = UIWindowButton.Action.Show;
		}
	}
}
