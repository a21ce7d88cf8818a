// Jobs F1-F7, M1, M2: quests, daily rewards, secret gift, timed events, onboarding and the quest guide.
using System.Linq;
using SPlayer = GameServer.Player;
using HutongGames.PlayMaker;
using HutongGames.PlayMaker.Actions;
using UnityEngine;
using Xunit;

namespace ClientTests
{
	public class QuestTests
	{
		static SPlayer Me => Boot.Server.State.Find(Game.Instance.User.Id);

		// A tap on a tab of the quests window.
		static void PickTab(UIEmpireQuests.QuestsType type)
		{
			UIQuestsTypePicker picker = new GameObject("Tab " + type).AddComponent<UIQuestsTypePicker>();
			picker.QuestType = type;
			UICamera.Notify(picker.gameObject, "OnClick", null);
			PlayerLoop.RunFrame();
		}

		static T Row<T>(GameObject list, System.Func<T, bool> which) where T : Component =>
			list.GetComponentsInChildren<T>(true).First(which);

		[Fact]
		public void CollectAndDismissCityQuests()
		{
			GameManager gm = Boot.Start();
			PickTab(UIEmpireQuests.QuestsType.CityQuests);
			GameObject window = gm.uiWindows.cityQuests.gameObject;
			Assert.True(window.activeSelf);
			long wood = (long)Game.Instance.getResource(ResourcesTypes.WOOD).Amount;

			QuestDisplay done = Row<QuestDisplay>(window, q => q.quest?.GetID() == 4);
			Assert.Equal(CityQuest.Category.Completed, done.questCategory);
			UICamera.Notify(done.collectButton, "OnClick", null);
			Assert.True(PlayerLoop.RunUntil(() => !gm.cityQuests.Any(q => q.GetID() == 4), 5));
			lock (Boot.Server.Sync)
				Assert.Contains(4, Me.QuestsCollected);
			Assert.True(PlayerLoop.RunUntil(() => (long)Game.Instance.getResource(ResourcesTypes.WOOD).Amount >= wood + 500, 5));

			QuestDisplay skippable = Row<QuestDisplay>(window, q => q.quest?.GetID() == 3);
			Assert.True(skippable.dissmisButton.activeSelf);
			UICamera.Notify(skippable.dissmisButton, "OnClick", null);
			Assert.True(PlayerLoop.RunUntil(() => !gm.cityQuests.Any(q => q.GetID() == 3), 5));
			lock (Boot.Server.Sync)
				Assert.Contains(3, Me.QuestsCollected);
			Assert.False(Row<QuestDisplay>(window, q => q.quest?.GetID() == 1).dissmisButton.activeSelf);
		}

		[Fact]
		public void StartAndCollectADailyQuest()
		{
			GameManager gm = Boot.Start();
			PickTab(UIEmpireQuests.QuestsType.DailyQuests);
			GameObject window = gm.uiWindows.dailyQuests.gameObject;
			Row<UIDailyQuestItem>(window, q => q.DailyQuest.Id == 101).StartDailyQuest();
			Assert.True(PlayerLoop.RunUntil(() => gm.dailyQuests.Single(q => q.Id == 101).QuestStatus == DailyQuest.Status.Completed, 5));
			long food = (long)Game.Instance.getResource(ResourcesTypes.FOOD).Amount;
			Row<UIDailyQuestItem>(window, q => q.DailyQuest.Id == 101).CollectDailyQuest();
			Assert.True(PlayerLoop.RunUntil(() => !gm.dailyQuests.Any(q => q.Id == 101), 5));
			lock (Boot.Server.Sync)
				Assert.DoesNotContain(Me.DailyQuests, q => (int)q["id"] == 101);
			PlayerLoop.RunFrame();
			Assert.Equal(2, window.GetComponentsInChildren<UIDailyQuestItem>(true).Length);
		}

		[Fact]
		public void StartAndCollectAnAllianceQuest()
		{
			GameManager gm = Boot.Start();
			gm.CreateAlliance("Wolves", "WLF", (node, ok) => { });
			Assert.True(PlayerLoop.RunUntil(() => Game.Instance.User.IsInAlliance, 5));
			PickTab(UIEmpireQuests.QuestsType.AllianceQuests);
			GameObject window = gm.uiWindows.allianceQuests.gameObject;
			Row<UIAllianceQuestItem>(window, q => q.AllianceQuest.Id == 201).StartAllianceQuest();
			Assert.True(PlayerLoop.RunUntil(() => gm.allianceQuests.Single(q => q.Id == 201).QuestStatus == AllianceQuest.Status.Completed, 5));
			Row<UIAllianceQuestItem>(window, q => q.AllianceQuest.Id == 201).CollectAllianceQuest();
			Assert.True(PlayerLoop.RunUntil(() => !gm.allianceQuests.Any(q => q.Id == 201), 5));
			lock (Boot.Server.Sync)
				Assert.Equal(20, Me.AlliancePoints);
		}

		[Fact]
		public void CollectingAllDailyQuestsIsAVipBenefit()
		{
			GameManager gm = Boot.Start();
			PickTab(UIEmpireQuests.QuestsType.DailyQuests);
			gm.uiWindows.dailyQuests.GetComponent<UIDailyQuests>().OnCollectAllPressed();
			PlayerLoop.Run(0.3f);
			Assert.Equal(I2.Loc.ScriptLocalization.CollectAllQuestsButtonDescription, gm.uiModals.generalModal.messageLabel.text);
			Assert.Equal(3, gm.dailyQuests.Count);
			lock (Boot.Server.Sync)
				Assert.DoesNotContain(Boot.Server.Requests, r => r.Route == "city.cityHandler.collectDailyQuest");
		}

		// VIP activated from the VIP view, then the VIP quests tab: a row's start button, then its collect button.
		[Fact]
		public void VipQuestsStartAndCollect()
		{
			GameManager gm = Boot.Start();
			HeroTests.Tap("uiVipIndicator");
			HeroTests.Tap("activateVIPModal/Activate Button");
			HeroTests.Tap("showItems/Grid/Item(Clone)#1/purchaseButton");
			HeroTests.Tap("uiBuyUserItemOverlay/More Items Slider/getItemButton");
			Assert.True(PlayerLoop.RunUntil(() => Game.Instance.VipState.IsActive, 5));
			HeroTests.Tap("showItems/Back Button");
			PickTab(UIEmpireQuests.QuestsType.VipQuests);
			HeroTests.Tap("vipQuests/grid/vipQuestPrefab(Clone)#1/startQuestButton");
			Assert.True(PlayerLoop.RunUntil(() => gm.vipQuests.Single(q => q.Id == 301).QuestStatus == AllianceQuest.Status.Completed, 5));
			PlayerLoop.Run(0.3f);
			HeroTests.Tap("vipQuests/grid/vipQuestPrefab(Clone)#1/collectQuestButton");
			Assert.True(PlayerLoop.RunUntil(() => !gm.vipQuests.Any(q => q.Id == 301), 5));
			lock (Boot.Server.Sync)
			{
				Assert.DoesNotContain(Me.VipQuests, q => (int)q["id"] == 301);
				Assert.Equal(30, Me.HeroXp);
			}
		}

		[Fact]
		public void DailyRewardCollectsOnceAndTheVideoAdBonusFails()
		{
			GameManager gm = Boot.Start();
			lock (Boot.Server.Sync)
				Me.LastBonus = System.DateTime.UtcNow.AddDays(-1);
			GameManager.Instance.InitGame(null, true);
			Assert.True(Boot.InCity());
			Assert.True(Game.Instance.isDailyBonusAvailable);
			UIDailyRewardsModal modal = gm.uiScripts.uiDailyRewardsModal;
			Assert.True(modal.gameObject.activeInHierarchy);
			Assert.False(modal.threeButtons.gameObject.activeSelf);
			Assert.True(modal.collectButton.isEnabled);

			modal.ShowVideoAd();
			PlayerLoop.Run(0.2f);
			modal.CollectVideoAdReward();
			PlayerLoop.Run(0.2f);
			Assert.False(PlayerPrefs.HasKey(VideoAdHandler.videoDailyKey));
			lock (Boot.Server.Sync)
				Assert.DoesNotContain(Boot.Server.Requests, r => r.Route == "city.cityHandler.collectDailyBonus");

			long gold;
			lock (Boot.Server.Sync)
				gold = Me.Gold;
			modal.CollectDailyReward();
			Assert.True(PlayerLoop.RunUntil(() => !Game.Instance.isDailyBonusAvailable, 5));
			lock (Boot.Server.Sync)
			{
				Assert.Equal(gold + 5, Me.Gold);
				Assert.Equal(System.DateTime.UtcNow.Date, Me.LastBonus.Date);
			}
			Assert.False(modal.collectButton.isEnabled);
			Assert.True(PlayerLoop.RunUntil(() => !modal.gameObject.activeInHierarchy, 6));
		}

		[Fact]
		public void SecretGiftOpensAndTheNextGiftIsShown()
		{
			GameManager gm = Boot.Start();
			UISecretGift gift = gm.uiScripts.uiSecretGift;
			Assert.Equal("1", gift.RewardItem.Id);
			UISecretGiftModal modal = gm.uiModals.secretGiftModal;
			modal.gameObject.SetActive(true);
			PlayerLoop.RunFrame();
			Assert.Equal("chest_open", modal.chestSprite.spriteName);
			Assert.Equal(gift.RewardItem.GetTitle(), modal.rewardLabel.text);
			int items;
			lock (Boot.Server.Sync)
				items = Me.Item("1");
			PlayerLoop.Run(1f);
			gm.CollectSecretGift();
			Assert.True(PlayerLoop.RunUntil(() => gift.RewardItem.Id == "10", 5));
			lock (Boot.Server.Sync)
			{
				Assert.Equal(items + 1, Me.Item("1"));
				Assert.Equal(1, Me.SecretGiftStep);
			}
		}

		[Fact]
		public void OnboardingStepsAreLoggedUntilItIsCompleted()
		{
			GameManager gm = Boot.Start();
			GameObject tutorial = new GameObject("Onboarding Tutorial");
			tutorial.SetActive(false);
			PlayMakerFSM fsm = tutorial.AddComponent<PlayMakerFSM>();
			fsm.Fsm.States = new[] {
				new FsmState("Welcome") {
					Actions = new FsmStateAction[] { new GA_Onboarding { stepNumber = 1, stepName = "Welcome" } },
					Transitions = new[] { new FsmTransition { FsmEvent = FsmEvent.Finished, ToState = "Done" } },
				},
				new FsmState("Done") { Actions = new FsmStateAction[] { new OnboardingCompleted() } },
			};
			tutorial.AddComponent<UIOnboarding>().fsm = fsm;
			tutorial.SetActive(true);
			Assert.True(GameManager.isOnboardingActive);
			PlayerLoop.Run(0.3f);

			lock (Boot.Server.Sync)
				Assert.Contains(Boot.Server.Requests, r => r.Route == "city.trackingHandler.onboarding" && (int)r.Body["onboardingStep"] == 1);
			Assert.Equal(1, PlayerPrefs.GetInt("OnBoardingStep"));
			Assert.True(UIOnboarding.IsOnboardCompleted());
			Assert.False(GameManager.isOnboardingActive);
		}

		[Fact]
		public void QuestGuidePointsAtTheBuildingToUpgrade()
		{
			GameManager gm = Boot.Start();
			CityQuest castle = gm.cityQuests.Single(q => q.GetID() == 1);
			gm.uiScripts.uiQuestHelper.QuestGuide(castle);
			PlayerLoop.RunFrame();
			UIQuestGuide guide = gm.uiScripts.uiOnboardingHolder.upgradeGuide;
			Assert.Same(guide, gm.uiScripts.uiOnboardingHolder.currentGuide);
			Assert.True(guide.gameObject.activeSelf);
			Assert.Same(GameManager.cityTiles[0].transform, guide.targetTile);

			gm.uiScripts.uiQuestHelper.QuestGuide(gm.cityQuests.Single(q => q.GetID() == 3));
			PlayerLoop.RunFrame();
			UIQuestGuide build = gm.uiScripts.uiOnboardingHolder.buildGuide;
			Assert.Same(build, gm.uiScripts.uiOnboardingHolder.currentGuide);
			Assert.Equal(13, build.buildingId);
			Assert.Null(GameManager.buildingTiles[System.Array.IndexOf(GameManager.cityTiles, build.targetTile.gameObject)]);
		}

		[Fact]
		public void AllianceEventShowsPrizesAndTopMembers()
		{
			GameManager gm = Boot.Start();
			gm.CreateAlliance("Wolves", "WLF", (node, ok) => { });
			Assert.True(PlayerLoop.RunUntil(() => Game.Instance.User.IsInAlliance, 5));
			lock (Boot.Server.Sync)
			{
				SPlayer other = Boot.Server.State.NewPlayer("other-device");
				other.Name = "Hunter";
				other.TroopsKilled = 700;
				other.AllianceId = Me.AllianceId;
				Boot.Server.State.Alliance(Me.AllianceId).Members.Add(other.Id);
			}
			UIEventTypePicker picker = new GameObject("Alliance Event").AddComponent<UIEventTypePicker>();
			picker.GameEventType = GameEvent.EventType.AllianceEvent;
			UICamera.Notify(picker.gameObject, "OnClick", null);
			UIGameEventWindow window = gm.uiScripts.uiGameEvent;
			window.gameObject.SetActive(true);
			Assert.True(PlayerLoop.RunUntil(() => Game.Instance.AllianceEventMembers != null, 5));
			Assert.Equal("Hunter", (string)Game.Instance.AllianceEventMembers[0]["name"]);
			UIGameEventAllianceMemberDisplay[] rows = window.scrollView.GetComponentsInChildren<UIGameEventAllianceMemberDisplay>(true);
			Assert.Equal(new[] { "Hunter", Game.Instance.User.Name }, rows.Select(r => r.memberName.text));
			UIGameEventPoints points = window.scrollView.GetComponentsInChildren<UIGameEventPoints>(true).Single();
			Assert.Equal(new[] { "500", "2,000", "8,000" }, new[] { points.step1Points.text, points.step2Points.text, points.step3Points.text });
		}
	}
}
