// Jobs F1-F7, M1, M2: quests, daily rewards, secret gift, timed events, onboarding and the quest guide.
using System.Linq;
using System.Text.Json.Nodes;
using SecPlayerPrefs;
using SPlayer = GameServer.Player;
using UnityEngine;
using Xunit;

namespace ClientTests
{
	public class QuestTests
	{
		static SPlayer Me => Boot.Server.State.Find(Game.Instance.User.Id);

		// The player's start, once its first frames have cleaned the view.
		internal static GameManager Start(double timeScale = 0.001, System.Action<GameServer.Server> setUp = null)
		{
			GameManager gm = Boot.Start(timeScale, setUp);
			Boot.Answered();
			return gm;
		}

		internal static void Click(string path) => Boot.Tap(path);

		// The HUD's quests button, then a kind of quests.
		static void PickTab(UIEmpireQuests.QuestsType type) => OpenQuests(type.ToString().Replace("Quests", " Quests"));

		// The HUD's quests button, then one kind of quests.
		static GameObject OpenQuests(string kind)
		{
			Click("questsButton");
			Click(kind);
			return GameManager.Instance.uiScripts.uiEmpireQuests.gameObject;
		}

		// The city quest row showing that quest.
		static QuestDisplay CityQuestRow(int id) =>
			GameManager.Instance.uiWindows.cityQuests.GetComponentsInChildren<QuestDisplay>().Single(q => q.quest?.GetID() == id && q.name.Contains("Prefab"));

		// The player's own account on a second device creates an alliance; the server tells this device.
		static void CreateAllianceOnAnotherDevice()
		{
			using Device tablet = new Device(SecurePlayerPrefs.GetString("newUid"));
			tablet.Request("city.allianceHandler.createAlliance", new JsonObject { ["name"] = "Wolves", ["acronym"] = "WLF" });
			Assert.True(PlayerLoop.RunUntil(() => Game.Instance.User.IsInAlliance, 10));
		}

		// A new player's first start: the onboarding opens; three quick taps on it skip it.
		internal static GameManager StartAsANewPlayer()
		{
			GameManager gm = Start(setUp: s => s.Tables.StartName = "newPlayer");
			Assert.True(GameManager.isOnboardingActive);
			Assert.True(gm.uiScripts.uiOnboardingHolder.onboardingTutorial.gameObject.activeInHierarchy);
			// (The side choice's close, a moment before, may be the first of the three.)
			for (int i = 0; i < 3 && gm.uiScripts.uiOnboardingHolder.onboardingTutorial.gameObject.activeInHierarchy; i++)
				Assert.StartsWith("clicked", Boot.Run("click Onboarding Tutorial"));
			Assert.True(PlayerLoop.RunUntil(() => !GameManager.isOnboardingActive, 10));
			Boot.Answered();
			return gm;
		}

		[Fact]
		public void CityQuestRowsCollectAndDismissTheirQuests()
		{
			GameManager gm = Start();
			OpenQuests("City Quests");
			long wood = (long)Game.Instance.getResource(ResourcesTypes.WOOD).Amount;
			Assert.Contains("0.1.A completedQuestPrefab/title: QuestShortDescription4", Boot.Run("show cityQuests"));
			Click("0.1.A completedQuestPrefab/collectButton");
			Assert.True(PlayerLoop.RunUntil(() => !gm.cityQuests.Any(q => q.GetID() == 4), 10));
			Assert.True(PlayerLoop.RunUntil(() => (long)Game.Instance.getResource(ResourcesTypes.WOOD).Amount >= wood + 500, 10));

			Boot.Tap(CityQuestRow(3).dissmisButton.transform);
			Assert.True(PlayerLoop.RunUntil(() => !gm.cityQuests.Any(q => q.GetID() == 3), 10));
			lock (Boot.Server.Sync)
				Assert.Equal(new[] { 3, 4 }, Me.QuestsCollected.OrderBy(q => q));
			Assert.DoesNotContain("QuestShortDescription4", Boot.Run("show cityQuests"));
			// A quest that cannot be skipped has no dismiss button.
			Assert.False(CityQuestRow(1).dissmisButton.activeSelf);
		}

		// A city quest the player's other device has collected meanwhile: the collect is refused, so the row stays and
		// no rewards are shown.
		[Fact]
		public void ARefusedCityQuestCollectShowsNoRewards()
		{
			GameManager gm = Start();
			OpenQuests("City Quests");
			lock (Boot.Server.Sync)
				Me.QuestsCollected.Add(4);
			Click("0.1.A completedQuestPrefab/collectButton");
			Assert.Contains(gm.cityQuests, q => q.GetID() == 4);
			Assert.DoesNotContain("rewardItemPrefab", Boot.Run("show _UINotification"));
		}

		[Fact]
		public void DailyQuestRowsStartAndCollectTheirQuests()
		{
			GameManager gm = Start();
			OpenQuests("Daily Quests");
			// A tap on the row lists its rewards; another hides them.
			Click("dailyQuests/grid/dailyQuestPrefab(Clone)#1");
			Boot.Shows("dailyQuests", "rewardsItemPrefab(Clone)/Label: FoodResource: 500");
			Click("dailyQuests/grid/dailyQuestPrefab(Clone)#1");
			Assert.DoesNotContain("rewardsItemPrefab", Boot.Run("show dailyQuests"));
			foreach (int id in new[] { 101, 102 }) {
				Click("dailyQuests/grid/dailyQuestPrefab(Clone)#1/startQuestButton");
				Assert.True(PlayerLoop.RunUntil(() => gm.dailyQuests.Single(q => q.Id == id).QuestStatus == DailyQuest.Status.Completed, 10));
				// The started quest's timer took the player back to the city.
				OpenQuests("Daily Quests");
				Click("dailyQuests/grid/dailyQuestPrefab(Clone)#1/collectQuestButton");
				Assert.True(PlayerLoop.RunUntil(() => !gm.dailyQuests.Any(q => q.Id == id), 10));
				Boot.Shows("_UINotification", "grid/rewardItemPrefab(Clone): ");
				lock (Boot.Server.Sync)
					Assert.DoesNotContain(Me.DailyQuests, q => (int)q["id"] == id);
			}
			Assert.Single(gm.uiWindows.dailyQuests.GetComponentsInChildren<UIDailyQuestItem>());
		}

		// The refresh button lists the owned refresh item, then the one bought with gold; each brings a new list, until
		// the gold runs short.
		[Fact]
		public void DailyQuestsRefreshWithTheOwnedItemThenWithGold()
		{
			GameManager gm = Start(setUp: s => s.Tables.Start["gold"] = 100);
			OpenQuests("Daily Quests");
			foreach (string button in new[] { "useButton", "purchaseButton" }) {
				DailyQuest shown = gm.dailyQuests[0];
				Click("dailyQuests/Refresh Button");
				Assert.True(PlayerLoop.RunUntil(() => Boot.Parts<UIItem>(gm.uiWindows.showItems).Length > 0, 10));
				Click("showItems/Grid/Item(Clone)#1/" + button);
				Assert.True(PlayerLoop.RunUntil(() => gm.dailyQuests.Count == 3 && gm.dailyQuests[0] != shown, 10));
			}
			lock (Boot.Server.Sync)
				Assert.Equal((0, 40L), (Me.Item("70"), Me.Gold));
			Click("dailyQuests/Refresh Button");
			Assert.True(PlayerLoop.RunUntil(() => Boot.Parts<UIItem>(gm.uiWindows.showItems).Length == 1, 10));
			Click("showItems/Grid/Item(Clone)#1/purchaseButton");
			Boot.Shows("generalModalWithConfirmation", "headerLabel: NotEnoughGold");
			lock (Boot.Server.Sync)
				Assert.Equal(2, Boot.Server.Requests.Count(r => r.Route == "city.cityHandler.useItem"));
		}

		// The player's VIP at that level and active, as after the game starts again.
		static GameManager Vip(int level)
		{
			lock (Boot.Server.Sync) {
				Me.VipLevel = level;
				Me.VipExpire = System.DateTime.UtcNow.AddDays(1);
			}
			GameManager gm = Boot.Relaunch();
			Boot.Answered();
			return gm;
		}

		// VIP 2 shows the collect-all buttons, but only VIP 3 collects all daily quests; VIP quests are collected at VIP 2,
		// the one started at VIP 1 (where a VIP quest is started by hand) with the rest.
		[Fact]
		public void CollectingAllQuestsIsAVipBenefit()
		{
			Start(1);
			GameManager gm = Vip(1);
			PickTab(UIEmpireQuests.QuestsType.VipQuests);
			Click("vipQuests/grid/vipQuestPrefab(Clone)#1/startQuestButton");
			Assert.True(PlayerLoop.RunUntil(() => GameManager.isVipQuestInProgress, 10));
			gm = Vip(2);
			OpenQuests("Daily Quests");
			Assert.True(gm.uiWindows.dailyQuests.GetComponent<UIDailyQuests>().collectAll.gameObject.activeSelf);
			Click("dailyQuests/collectAll");
			Boot.Shows("generalModal", "messageLabel: " + I2.Loc.ScriptLocalization.CollectAllQuestsButtonDescription);
			Assert.Equal(3, gm.dailyQuests.Count);
			lock (Boot.Server.Sync)
				Assert.DoesNotContain(Boot.Server.Requests, r => r.Route == "city.cityHandler.collectDailyQuest");
			PickTab(UIEmpireQuests.QuestsType.VipQuests);
			Click("vipQuests/collectAll");
			Assert.True(PlayerLoop.RunUntil(() => gm.vipQuests.Count == 0 && !GameManager.isVipQuestInProgress, 10));

			gm = Vip(3);
			OpenQuests("Daily Quests");
			Click("dailyQuests/collectAll");
			Assert.True(PlayerLoop.RunUntil(() => gm.dailyQuests.Count == 0, 10));
			lock (Boot.Server.Sync) {
				Assert.Empty(Me.DailyQuests);
				Assert.Empty(Me.VipQuests);
				Assert.Null(Me.VipQuestJob);
				Assert.Equal(20 + 30 + 50 + 30 + 60, Me.HeroXp);
			}
		}

		[Fact]
		public void AllianceQuestsWantAnAllianceThenStartAndCollect()
		{
			GameManager gm = Start();
			OpenQuests("Alliance Quests");
			Assert.Same(gm.uiWindows.joinAlliance, UIWindow.current);

			CreateAllianceOnAnotherDevice();
			OpenQuests("Alliance Quests");
			Assert.True(gm.uiWindows.allianceQuests.gameObject.activeInHierarchy);
			foreach ((int id, int points) in new[] { (201, 20), (202, 70) }) {
				Click("allianceQuests/grid/allianceQuestPrefab(Clone)#1/startQuestButton");
				Assert.True(PlayerLoop.RunUntil(() => gm.allianceQuests.Single(q => q.Id == id).QuestStatus == AllianceQuest.Status.Completed, 10));
				OpenQuests("Alliance Quests");
				Click("allianceQuests/grid/allianceQuestPrefab(Clone)#1/collectQuestButton");
				Assert.True(PlayerLoop.RunUntil(() => !gm.allianceQuests.Any(q => q.Id == id), 10));
				lock (Boot.Server.Sync)
					Assert.Equal(points, Me.AlliancePoints);
			}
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
			Assert.True(PlayerLoop.RunUntil(() => Game.Instance.VipState.IsActive, 10));
			HeroTests.Tap("showItems/Back Button");
			PickTab(UIEmpireQuests.QuestsType.VipQuests);
			HeroTests.Tap("vipQuests/grid/vipQuestPrefab(Clone)#1/startQuestButton");
			Assert.True(PlayerLoop.RunUntil(() => gm.vipQuests.Single(q => q.Id == 301).QuestStatus == AllianceQuest.Status.Completed, 10));
			PickTab(UIEmpireQuests.QuestsType.VipQuests);
			HeroTests.Tap("vipQuests/grid/vipQuestPrefab(Clone)#1/collectQuestButton");
			Assert.True(PlayerLoop.RunUntil(() => !gm.vipQuests.Any(q => q.Id == 301), 10));
			lock (Boot.Server.Sync)
			{
				Assert.DoesNotContain(Me.VipQuests, q => (int)q["id"] == 301);
				Assert.Equal(30, Me.HeroXp);
			}
		}

		[Fact]
		public void TheOnboardingOpensForANewPlayerAndItsSkipIsSavedAndLogged()
		{
			GameManager gm = StartAsANewPlayer();
			Assert.False(GameManager.isOnboardingActive);
			Assert.False(gm.uiScripts.uiOnboardingHolder.onboardingTutorial.gameObject.activeSelf);
			Assert.Equal(1, PlayerPrefs.GetInt("onboardingCompleted"));
			lock (Boot.Server.Sync)
				Assert.Contains(Boot.Server.Requests, r => r.Route == "city.trackingHandler.onboarding" && (string)r.Body["skip"] == "True" && (int)r.Body["onboardingType"] == 1);
			// The daily reward follows the onboarding.
			Assert.True(PlayerLoop.RunUntil(() => gm.uiScripts.uiDailyRewardsModal.gameObject.activeInHierarchy, 10));
		}

		[Fact]
		public void AGrownCityIsNotOnboarded()
		{
			GameManager gm = Boot.Start(sideChoice: true);
			// The side choice comes instead of the onboarding.
			Assert.True(PlayerLoop.RunUntil(() => gm.uiWindows.selectPlayerSide.gameObject.activeInHierarchy, 10));
			Assert.True(Game.Instance.User.Power > 37);
			Assert.False(GameManager.isOnboardingActive);
			Assert.False(gm.uiScripts.uiOnboardingHolder.onboardingTutorial.gameObject.activeSelf);
		}

		[Fact]
		public void TheDailyRewardIsCollectedOnceAndItsVideoAdIsNotShown()
		{
			GameManager gm = StartAsANewPlayer();
			UIDailyRewardsModal modal = gm.uiScripts.uiDailyRewardsModal;
			Boot.Shows("uiDailyRewardsModal", "Day: 1/dayLabel: Day 1");
			Click("threeButtons/Video Ad Button");
			Assert.False(PlayerPrefs.HasKey(VideoAdHandler.videoDailyKey));
			lock (Boot.Server.Sync)
				Assert.DoesNotContain(Boot.Server.Requests, r => r.Route == "city.cityHandler.collectDailyBonus");

			long gold;
			lock (Boot.Server.Sync)
				gold = Me.Gold;
			Click("threeButtons/Collect Button");
			Assert.True(PlayerLoop.RunUntil(() => !Game.Instance.isDailyBonusAvailable, 10));
			lock (Boot.Server.Sync)
			{
				Assert.Equal(gold + 5, Me.Gold);
				Assert.Equal(System.DateTime.UtcNow.Date, Me.LastBonus.Date);
			}
			Assert.False(modal.collectButton.isEnabled);
			Assert.True(PlayerLoop.RunUntil(() => !modal.gameObject.activeInHierarchy, 10));
		}

		// The like button opens the game's page; back in the game (a new start), the reward is collected twice over,
		// and the button no longer shows.
		[Fact]
		public void LikingThePageDoublesTheDailyReward()
		{
			StartAsANewPlayer();
			long gold;
			lock (Boot.Server.Sync)
				gold = Me.Gold;
			Click("threeButtons/Like Button");
			Boot.Relaunch();
			Assert.True(PlayerLoop.RunUntil(() => !Game.Instance.isDailyBonusAvailable, 10));
			lock (Boot.Server.Sync)
				Assert.Equal(gold + 10, Me.Gold);
			Boot.Relaunch();
			Assert.False(GameManager.shouldShowFacebookLike);
		}

		[Fact]
		public void TheSecretGiftOpensWhenItsTimeIsUpAndTheNextGiftFollows()
		{
			GameManager gm = Start(0.005);
			UISecretGiftModal modal = gm.uiModals.secretGiftModal;
			// A part of a window that is not shown cannot be tapped.
			Assert.EndsWith(" is not shown", Boot.Run("click secretGiftModal/collectButton"));
			foreach ((string item, string next, int step) in new[] { ("1", "10", 1), ("10", "2", 2) }) {
				Click("uiSecretGift");
				Assert.True(PlayerLoop.RunUntil(() => modal.gameObject.activeSelf, 10));
				// The chest stays shut, its button off, while the gift's time runs.
				Assert.Equal("chest_closed", modal.chestSprite.spriteName);
				Assert.Equal(UIButtonColor.State.Disabled, modal.collectButton.state);
				Boot.Refused("secretGiftModal/collectButton");
				Assert.True(PlayerLoop.RunUntil(() => modal.chestSprite.spriteName == "chest_open", 10));
				Assert.Equal(item, gm.uiScripts.uiSecretGift.RewardItem.Id);
				int items;
				lock (Boot.Server.Sync)
					items = Me.Item(item);
				Click("secretGiftModal/collectButton");
				Assert.True(PlayerLoop.RunUntil(() => gm.uiScripts.uiSecretGift.RewardItem.Id == next && !modal.gameObject.activeSelf, 10));
				lock (Boot.Server.Sync)
				{
					Assert.Equal(items + 1, Me.Item(item));
					Assert.Equal(step, Me.SecretGiftStep);
					// Only the open chest's tap asked for the gift.
					Assert.Equal(step, Boot.Server.Requests.Count(r => r.Route == "city.cityHandler.collectSecretGift"));
				}
			}
		}

		[Fact]
		public void TheQuestDetailsGuideToTheBuildingAndTheGuideCloses()
		{
			GameManager gm = Start();
			UIOnboardingHolder holder = gm.uiScripts.uiOnboardingHolder;
			Click("uiRecommendedQuest");
			Boot.Shows("uiQuestDetails", "shortDescription: QuestShortDescription1");
			Click("uiQuestDetails/helpQuestButton");
			Assert.Same(holder.upgradeGuide, holder.currentGuide);
			Assert.True(holder.upgradeGuide.gameObject.activeSelf);
			Assert.Same(GameManager.cityTiles[0].transform, holder.upgradeGuide.targetTile);
			Click("upgradeGuide/Close Button");
			Assert.False(holder.upgradeGuide.gameObject.activeSelf);
			Assert.False(GameManager.isGuideActive);

			OpenQuests("City Quests");
			Boot.Tap(CityQuestRow(3));
			Boot.Shows("uiQuestDetails", "shortDescription: QuestShortDescription3");
			Click("uiQuestDetails/helpQuestButton");
			Assert.Same(holder.buildGuide, holder.currentGuide);
			Assert.Equal(13, holder.buildGuide.buildingId);
			Assert.Null(GameManager.buildingTiles[System.Array.IndexOf(GameManager.cityTiles, holder.buildGuide.targetTile.gameObject)]);
			Click("buildGuide/Close Button");
			Assert.False(GameManager.isGuideActive);

			// The train quest guides to the barracks with its troop and tier; the join-alliance quest opens the join window.
			OpenQuests("City Quests");
			Boot.Tap(CityQuestRow(5));
			Click("uiQuestDetails/helpQuestButton");
			Assert.Same(holder.trainGuide, holder.currentGuide);
			Assert.Equal((1, 1), (holder.trainGuide.troopType, holder.trainGuide.troopTier));
			Assert.Same(GameManager.cityTiles[4].transform, holder.trainGuide.targetTile);
			Click("trainGuide/Close Button");
			OpenQuests("City Quests");
			Boot.Tap(CityQuestRow(7));
			Click("uiQuestDetails/helpQuestButton");
			Assert.True(PlayerLoop.RunUntil(() => UIWindow.current == gm.uiWindows.joinAlliance, 10));
		}

		// An upgrade quest for a building the city lacks (its type 6 at grid 27 taken out) guides to no other building.
		[Fact]
		public void AnUpgradeQuestForAMissingBuildingGuidesToNoOtherBuilding()
		{
			GameManager gm = Start(setUp: s => ((JsonArray)s.Tables.Start["buildings"]).RemoveAt(6));
			OpenQuests("City Quests");
			Boot.Tap(CityQuestRow(2));
			Click("uiQuestDetails/helpQuestButton");
			Assert.True(PlayerLoop.RunUntil(() => UIWindow.current != gm.uiWindows.questDetails, 10));
			Assert.False(gm.uiScripts.uiOnboardingHolder.upgradeGuide.gameObject.activeSelf);
		}

		// Another player attacks the castle: the kills are the player's KvK points.
		static void FightOffAnAttack(Device enemy)
		{
			enemy.Request("city.cityHandler.startMarch", new JsonObject { ["type"] = 1, ["finishCoordinateX"] = Game.Instance.User.X, ["finishCoordinateY"] = Game.Instance.User.Y, ["troops"] = new JsonObject { ["1"] = new JsonObject { ["1"] = 100 } } });
			Assert.True(PlayerLoop.RunUntil(() => { lock (Boot.Server.Sync) return Me.TroopsKilled > 0; }, 10));
			Boot.Answered();
		}

		[Fact]
		public void TheKvkEventShowsPointsPrizesAndTheAlliancesFighters()
		{
			GameManager gm = Start();
			CreateAllianceOnAnotherDevice();
			using Device ally = new Device(), idle = new Device(), enemy = new Device();
			foreach (Device member in new[] { ally, idle })
				member.Request("city.allianceHandler.join", new JsonObject { ["id"] = Game.Instance.User.AllianceId });
			lock (Boot.Server.Sync)
				ally.Player.TroopsKilled = 7000;
			FightOffAnAttack(enemy);
			long kills;
			lock (Boot.Server.Sync)
				kills = Me.TroopsKilled;

			Click("eventsButton");
			Click("KvK Event");
			Assert.True(PlayerLoop.RunUntil(() => Boot.Parts<UIGameEventAllianceMemberDisplay>(gm.uiScripts.uiGameEvent).Length == 2, 10));
			string screen = Boot.Run("show uiGameEvent");
			Assert.Contains("windowTitle: " + I2.Loc.ScriptLocalization.KvkEventTitle, screen);
			Assert.Contains("eventTimerPrefab(Clone)/eventPoints: " + Utils.FormatNumber(kills), screen);
			Assert.Contains("step1Points: 1,000", screen);
			Assert.Contains("step3Points: 80,000", screen);
			// Only the alliance's members who fought are listed, the most points first.
			UIGameEventAllianceMemberDisplay[] rows = gm.uiScripts.uiGameEvent.GetComponentsInChildren<UIGameEventAllianceMemberDisplay>();
			Assert.Equal(new[] { ally.Player.Name, Game.Instance.User.Name }, rows.Select(r => r.memberName.text));
			Assert.Equal(new[] { "7,000", Utils.FormatNumber(kills) }, rows.Select(r => r.points.text));
		}

		[Fact]
		public void ThePlayerAndAllianceEventsShowPointsPrizesAndTopMembers()
		{
			GameManager gm = Start();
			CreateAllianceOnAnotherDevice();
			using Device ally = new Device(), enemy = new Device();
			ally.Request("city.allianceHandler.join", new JsonObject { ["id"] = Game.Instance.User.AllianceId });
			FightOffAnAttack(enemy);
			long kills;
			lock (Boot.Server.Sync)
				kills = Me.TroopsKilled;

			Click("eventsButton");
			Click("Player Event");
			string screen = Boot.Shows("uiGameEvent", "eventPoints: " + Utils.FormatNumber(kills));
			Assert.Contains("windowTitle: " + I2.Loc.ScriptLocalization.PlayerEventButton, screen);
			Assert.Contains("eventPoints: " + Utils.FormatNumber(kills), screen);
			foreach (string step in new[] { "step1Points: 100", "step2Points: 500", "step3Points: 2,000" })
				Assert.Contains(step, screen);

			Click("uiGameEvent/Back Button");
			Click("eventsButton");
			Click("Alliance Event");
			Assert.True(PlayerLoop.RunUntil(() => Boot.Parts<UIGameEventAllianceMemberDisplay>(gm.uiScripts.uiGameEvent).Length == 2, 10));
			screen = Boot.Run("show uiGameEvent");
			Assert.Contains("windowTitle: " + I2.Loc.ScriptLocalization.AllianceEventTitle, screen);
			Assert.Contains("step3Points: 8,000", screen);
			UIGameEventAllianceMemberDisplay[] rows = gm.uiScripts.uiGameEvent.GetComponentsInChildren<UIGameEventAllianceMemberDisplay>();
			Assert.Equal(new[] { Game.Instance.User.Name, ally.Player.Name }, rows.Select(r => r.memberName.text));
		}
	}
}
