// Jobs B1–B5, B9 and L5 from the player's taps: the building window of a tile, build, upgrade, demolish, speed up, alliance
// help, knights, the information overlay and the queue's timer bars.
using System;
using System.Linq;
using System.Text.Json.Nodes;
using UnityEngine;
using Xunit;

namespace ClientTests
{
	public class CityTests
	{
		// A tap on the scene's object at that path once it shows, as the host's click does, and frames until it is answered.
		internal static void Tap(string path) => Boot.Tap(path);

		internal static GameServer.Player Me()
		{
			lock (Boot.Server.Sync)
				return Boot.Server.State.Players.Single();
		}

		// The building window of a tile, then its upgrade button: the requirements of the next level.
		static void OpenUpgrade(int tile)
		{
			Tap("Tile " + tile + "/Collider");
			Tap("Building Details/upgradeButton");
		}

		static UpgradeBuildingTimer BuildTimer()
		{
			UpgradeBuildingTimer timer = null;
			Assert.True(PlayerLoop.RunUntil(() => (timer = Game.Instance.BuildingTimers.Values.FirstOrDefault(t => t != null)) != null, 10));
			return timer;
		}

		static UIQueueTimer Bar(QueueTimer timer) =>
			GameManager.Instance.uiScripts.uiQueue.GetComponentsInChildren<UIQueueTimer>().FirstOrDefault(b => b.QueueTimer == timer);

		[Fact]
		public void TappingABuiltTileOpensItsBuildingWindow()
		{
			Boot.Start();
			foreach (int tile in new[] { 3, 4 }) {
				Tap("Tile " + tile + "/Collider");
				Building building = GameManager.buildingTiles[tile];
				string window = Boot.Run("show Building Details");
				Assert.Contains("windowTitle: " + building.Name, window);
				Assert.Contains("buildingLevel: " + I2.Loc.ScriptLocalization.Level + " " + building.Level + "/" + Game.constructionMaxLevel, window);
				Tap("Building Details/Back");
			}
		}

		[Fact]
		public void ConstructAStorehouseOnAnEmptyTile()
		{
			GameManager gm = Boot.Start();
			int tile = Enumerable.Range(2, 25).First(i => GameManager.buildingTiles[i] == null);
			Tap("Tile " + tile + "/Collider");
			Assert.True(gm.uiWindows.constructBuildingList.gameObject.activeInHierarchy);
			// The menu goes back to the city; the tile opens it again.
			Tap("Construct Building/Back");
			Assert.True(PlayerLoop.RunUntil(() => !gm.uiWindows.constructBuildingList.gameObject.activeSelf, 10));
			Tap("Tile " + tile + "/Collider");
			Tap("Construct Building/storehouse");
			Assert.Contains("windowTitle: " + BuildingsTypes.names[BuildingsTypes.STOREHOUSE], Boot.Run("show Building Requirements"));
			Tap("Building Requirements/buildButton");
			Assert.True(PlayerLoop.RunUntil(() => !Game.Instance.IsBuilding() && Boot.Run("show Tile " + tile).Contains("Level/Label: 1"), 10));
			Assert.Equal(BuildingsTypes.STOREHOUSE, Me().Buildings[tile].Type);
		}

		[Fact]
		public void UpgradeTheHouseAndInstantlyTheCastle()
		{
			Boot.Start();
			OpenUpgrade(3);
			Assert.Contains("buildButtonLabel: " + I2.Loc.ScriptLocalization.Upgrade, Boot.Run("show Building Requirements"));
			Tap("Building Requirements/buildButton");
			Assert.True(PlayerLoop.RunUntil(() => GameManager.buildingTiles[3].Level == 4 && !Game.Instance.IsBuilding(), 10));
			Assert.Contains("Level/Label: 4", Boot.Run("show Tile 3"));
			long gold = Me().Gold;
			OpenUpgrade(0);
			// The window shows the instant price and the level's reward of 60 gold.
			string window = Boot.Run("show Building Requirements");
			Assert.Contains("Gold: 60", window);
			long price = long.Parse(window.Split('\n').Single(l => l.StartsWith("/instantBuildCostButtonLabel: ")).Split(": ")[1]);
			Tap("Building Requirements/instantBuildButton");
			Assert.True(PlayerLoop.RunUntil(() => Boot.Run("show Tile 0").Contains("Level/Label: 6"), 10));
			Assert.Equal(4, Me().Buildings[3].Level);
			Assert.Equal(6, Me().Buildings[0].Level);
			Assert.Equal(gold - price + 60, Me().Gold);
		}

		[Fact]
		public void DemolishTheHouseAfterConfirming()
		{
			Boot.Start();
			long gold = Me().Gold;
			Tap("Tile 3/Collider");
			Tap("Building Details/demolishButton");
			Assert.True(PlayerLoop.RunUntil(() => Boot.Run("show generalModalWithConfirmation").Contains("headerLabel: " + I2.Loc.ScriptLocalization.Demolish), 10));
			Tap("generalModalWithConfirmation/okButton");
			Assert.True(PlayerLoop.RunUntil(() => GameManager.buildingTiles[3] == null, 10));
			Assert.Null(Me().Buildings[3]);
			Assert.Equal(gold - 1, Me().Gold);
		}

		[Fact]
		public void TheInformationOverlayListsTheLevelsOfTheHouseAndTheFarm()
		{
			Boot.Start();
			foreach (int tile in new[] { 3, 27 }) {
				Tap("Tile " + tile + "/Collider");
				Tap("Building Details/defaultMoreInfoButton");
				string overlay = Boot.Run("show Building Information");
				Assert.Contains(tile == 3 ? "Heading 1: " + I2.Loc.ScriptLocalization.HourlyIncome : "singleColumnHeading: " + I2.Loc.ScriptLocalization.FoodCapacity, overlay);
				Assert.Equal(Game.constructionMaxLevel, overlay.Split('\n').Count(l => l.Contains("/Levels/Rows/") && l.Contains("/leftValue: ")));
				Tap("Building Information/Back");
				Tap("Building Details/Back");
			}
		}

		[Fact]
		public void HireAKnightFromTheCastle()
		{
			Boot.Start();
			long gold = Me().Gold;
			Tap("Tile 0/Collider");
			Tap("Castle/Knights");
			Assert.True(PlayerLoop.RunUntil(() => Boot.Run("show Knights Overlay").Contains("Knight 2/name: "), 10));
			string overlay = Boot.Run("show Knights Overlay");
			Assert.Contains("Knight 1/duration: 24 " + I2.Loc.ScriptLocalization.Hour, overlay);
			Assert.Contains("Knight 2/cost: " + Game.Instance.Knights[2].Cost + " " + I2.Loc.ScriptLocalization.Gold, overlay);
			Tap("Knights Overlay/Knight 1/hireButton");
			Assert.True(PlayerLoop.RunUntil(() => Game.Instance.Knights[1].IsHired, 10));
			Assert.True(Me().Knights.ContainsKey(1));
			Assert.Equal(gold - Game.Instance.Knights[1].Cost, Me().Gold);
			UIKnightsSelectionOverlay knights = GameManager.Instance.GetComponentsInChildren<UIKnightsSelectionOverlay>(true).Single();
			Assert.False(knights.knight2.hireButton.isEnabled);
			Tap("Knights Overlay/Close Button");
			Assert.True(PlayerLoop.RunUntil(() => !knights.gameObject.activeSelf, 10));
			// The knight's bonus counts among the castle's buffs while he serves.
			Tap("Castle/Buffs");
			Boot.Shows("Buffs Window", "bonusValueLabel: " + Game.Instance.Knights[1].BonusValue + "%");
			Assert.Equal(Game.Instance.Knights[1].BonusValue, (int)Game.Instance.Bonuses.GetBonusValue((Bonuses.Type)Game.Instance.Knights[1].BonusType));
		}

		// Too little gold: the client offers the store and sends nothing, for an instant upgrade and for a knight.
		[Fact]
		public void TooLittleGoldOffersTheStoreAndSendsNothing()
		{
			Boot.Start();
			lock (Boot.Server.Sync) {
				Me().Gold = 3;
				Boot.Server.Refresh(Me(), "gold");
			}
			Assert.True(PlayerLoop.RunUntil(() => Game.Instance.GoldAmount == 3, 10));
			OpenUpgrade(0);
			Tap("Building Requirements/instantBuildButton");
			Assert.True(PlayerLoop.RunUntil(() => Boot.Run("show generalModalWithConfirmation").Contains("headerLabel: " + I2.Loc.ScriptLocalization.NotEnoughGold), 10));
			Tap("Building Requirements/Back");
			Tap("Building Details/Back");
			Tap("Tile 0/Collider");
			Tap("Castle/Knights");
			Assert.True(PlayerLoop.RunUntil(() => Boot.Run("show Knights Overlay").Contains("Knight 1/name: "), 10));
			Tap("Knights Overlay/Knight 1/hireButton");
			Assert.DoesNotContain(Boot.Server.Requests, r => r.Route == "city.cityHandler.instantBuild" || r.Route == "city.cityHandler.hireKnight");
			Assert.Equal(5, Me().Buildings[0].Level);
			Assert.Equal(3, Me().Gold);
		}

		[Fact]
		public void QueueBarFollowsTheCastleUpgrade()
		{
			Boot.Start(1);
			OpenUpgrade(0);
			Tap("Building Requirements/buildButton");
			UpgradeBuildingTimer timer = BuildTimer();
			UIQueueTimer bar = Bar(timer);
			Assert.NotNull(bar);
			Assert.Equal(timer.Description, bar.timerNameLabel.text);
			string before = bar.progressBarLabel.text;
			Assert.True(PlayerLoop.RunUntil(() => bar.progressBarLabel.text != before, 10));
			// The bar's label is refreshed once a second, so it may still show the second before.
			Assert.Contains(bar.progressBarLabel.text, new[] { Utils.FormatTime(timer.TimeLeft), Utils.FormatTime(timer.TimeLeft + 1) });
			Assert.True(bar.progressBar.value > 0);
			Assert.True(bar.speedUpButton.gameObject.activeSelf);
			// Three bars: the queue shows two and a button for the others, which shows them all.
			Boot.Shows("progressBarGroupButton", "buttonLabel: 1 ");
			Tap("progressBarGroupButton");
			Assert.Contains("buttonLabel: " + I2.Loc.ScriptLocalization.Close, Boot.Run("show progressBarGroupButton"));
			// The game started again (a new language) shows the upgrade's bar once.
			Tap("More Button");
			Tap("Options Button");
			Tap("Options/Language Button");
			Tap("Language/Grid/English");
			Assert.True(Boot.InCity());
			Assert.True(PlayerLoop.RunUntil(() => Bar(BuildTimer()) != null, 10));
			Assert.Single(GameManager.Instance.uiScripts.uiQueue.GetComponentsInChildren<UIQueueTimer>(), b => b.QueueTimer is UpgradeBuildingTimer);
		}

		[Fact]
		public void FreeSpeedUpFinishesAShortUpgrade()
		{
			Boot.Start(1);
			OpenUpgrade(3);
			Tap("Building Requirements/buildButton");
			UIQueueTimer bar = Bar(BuildTimer());
			Assert.True(PlayerLoop.RunUntil(() => bar.freeSpeedUpButton.gameObject.activeSelf, 10));
			Boot.Tap(bar.freeSpeedUpButton);
			Assert.True(PlayerLoop.RunUntil(() => GameManager.buildingTiles[3].Level == 4 && !Game.Instance.IsBuilding(), 10));
			Assert.Equal(4, Me().Buildings[3].Level);
		}

		// The queue bar's speed-up button opens the speed-up items: two owned items take their time off; the video row
		// gets no ad (the ads stand-in has none), so no reward is asked for.
		[Fact]
		public void SpeedUpTheCastleUpgradeWithOwnedItems()
		{
			Boot.Start(1);
			OpenUpgrade(0);
			Tap("Building Requirements/buildButton");
			UpgradeBuildingTimer timer = BuildTimer();
			Boot.Tap(Bar(timer).speedUpButton);
			Assert.True(PlayerLoop.RunUntil(() => Boot.Run("show Speed Up Items").Contains("My Item(Clone)/amount: "), 10));
			long left = timer.TimeLeft;
			int[] owned = { Me().Items["1"], Me().Items["2"] };
			Tap("Speed Up Items/Grid/My Item(Clone)#1/useButton");
			Assert.True(PlayerLoop.RunUntil(() => Game.Instance.BuildingTimers.Values.First(t => t != null).TimeLeft < left - 50, 10));
			Tap("Speed Up Items/Grid/My Item(Clone)#2/useButton");
			Assert.True(PlayerLoop.RunUntil(() => Game.Instance.BuildingTimers.Values.First(t => t != null).TimeLeft < left - 350, 10));
			Assert.Equal(owned[0] - 1, Me().Items["1"]);
			Assert.Equal(owned[1] - 1, Me().Items["2"]);
			Tap("Speed Up Items/Grid/_item_video/normalButton");
			Assert.DoesNotContain(Boot.Server.Requests, r => r.Route == "city.cityHandler.rewardVideoAdd");
		}

		// A busy builder: Build offers the speed-up of the running upgrade instead of a second one.
		[Fact]
		public void ABusyBuilderOffersTheSpeedUp()
		{
			Boot.Start(1);
			OpenUpgrade(3);
			Tap("Building Requirements/buildButton");
			UpgradeBuildingTimer timer = BuildTimer();
			OpenUpgrade(4);
			Tap("Building Requirements/buildButton");
			Assert.True(PlayerLoop.RunUntil(() => Boot.Run("show generalModalWithConfirmation").Contains("headerLabel: " + I2.Loc.ScriptLocalization.BuildingInProgress), 10));
			Tap("generalModalWithConfirmation/okButton");
			Assert.True(PlayerLoop.RunUntil(() => Boot.Run("show Speed Up Items").Contains("timerNameLabel: " + timer.Description), 10));
			Assert.Same(timer, UISpeedUpItems.timerPressed);
			Assert.Single(Boot.Server.Requests, r => r.Route == "city.cityHandler.startUpgrade");
		}

		// The player made an alliance on another device of theirs and starts the game again; the castle's window asks
		// the alliance for help on its upgrade.
		[Fact]
		public void AskTheAllianceForHelpOnTheCastleUpgrade()
		{
			Boot.Start(1);
			string uid;
			lock (Boot.Server.Sync)
				uid = Me().Uids.First();
			using (Device other = new Device(uid))
				Assert.Equal(200, (int)other.Request("city.allianceHandler.createAlliance", new JsonObject { ["name"] = "Builders", ["acronym"] = "BLD" })["code"]);
			Boot.Relaunch();
			Assert.True(Game.Instance.User.IsInAlliance);
			OpenUpgrade(0);
			Tap("Building Requirements/buildButton");
			UpgradeBuildingTimer timer = BuildTimer();
			Tap("Tile 0/Collider");
			Assert.True(PlayerLoop.RunUntil(() => GameManager.Instance.uiScripts.uiBuildingDetails.header.requestHelpButton.gameObject.activeInHierarchy, 10));
			Tap("Building Details/requestHelpButton");
			Assert.True(PlayerLoop.RunUntil(() => timer.isHelpRequested(), 10));
			lock (Boot.Server.Sync)
				Assert.Equal((int)timer.HelpsRequested, (int)Me().Builders[1].Info["helps_requested"]);
		}
	}
}
