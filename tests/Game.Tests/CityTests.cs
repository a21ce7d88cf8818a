// Jobs B1–B5, B9 and L5: build, upgrade, demolish, speed up, alliance help, knights, and the queue's timer bars.
using System;
using System.Globalization;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

namespace ClientTests
{
	public class CityTests
	{
		// Boot.Start with the server's timers at the given scale (1 = the tables' real durations).
		static void Tap(Component button)
		{
			UICamera.Notify(button.gameObject, "OnClick", null);
			PlayerLoop.Run(0.2f);
		}

		static GameServer.Player Me()
		{
			lock (Boot.Server.Sync)
				return Boot.Server.State.Players.Single();
		}

		static UIBuildingRequirements Requirements => GameManager.Instance.uiWindows.buildingRequirements.GetComponent<UIBuildingRequirements>();

		// The upgrade button of a built tile's window: select the tile, show the next level's requirements, press Build.
		static void Upgrade(int tile)
		{
			Boot.Run("click Tile " + tile + "/Collider");
			Requirements.ShowConstructionRequirements(GameManager.buildingTiles[tile].Level);
			UIWindow.Show(GameManager.Instance.uiWindows.buildingRequirements, true);
			PlayerLoop.Run(0.2f);
			Tap(Requirements.header.buildButton);
		}

		static UIQueueTimer Bar(QueueTimer timer) =>
			GameManager.Instance.uiScripts.uiQueue.GetComponentsInChildren<UIQueueTimer>().FirstOrDefault(b => b.QueueTimer == timer);

		[Fact]
		public void ConstructAStorehouseOnAnEmptyTile()
		{
			GameManager gm = Boot.Start();
			int tile = Enumerable.Range(2, 25).First(i => GameManager.buildingTiles[i] == null);
			Boot.Run("click Tile " + tile + "/Collider");
			Assert.Equal(tile, GameManager.activeTileId);
			Assert.True(gm.uiWindows.constructBuildingList.gameObject.activeInHierarchy);
			Boot.Run("click Construct Building/storehouse");
			PlayerLoop.Run(0.2f);
			Assert.Equal(BuildingsTypes.STOREHOUSE, Requirements.selectedType);
			Tap(Requirements.header.buildButton);
			Assert.True(PlayerLoop.RunUntil(() => GameManager.buildingTiles[tile]?.Level == 1 && !Game.Instance.IsBuilding(), 10));
			Assert.True(Game.Instance.hasStorehouseBuilding);
			Assert.Equal(BuildingsTypes.STOREHOUSE, Me().Buildings[tile].Type);
		}

		[Fact]
		public void UpgradeTheHouse()
		{
			Boot.Start();
			int level = GameManager.buildingTiles[3].Level;
			Upgrade(3);
			Assert.True(PlayerLoop.RunUntil(() => GameManager.buildingTiles[3].Level == level + 1 && !Game.Instance.IsBuilding(), 10));
			Assert.Equal(level + 1, Me().Buildings[3].Level);
			Assert.Contains("Level/Label: " + (level + 1), Boot.Run("show Tile 3"));
		}

		[Fact]
		public void DemolishTheHouseAfterConfirming()
		{
			GameManager gm = Boot.Start();
			long gold = Me().Gold;
			Boot.Run("click Tile 3/Collider");
			gm.uiScripts.uiBuildingDetails.DemolishButton();
			Tap(gm.uiModals.generalModalWithConfirmation.okButton);
			Assert.True(PlayerLoop.RunUntil(() => GameManager.buildingTiles[3] == null, 5));
			Assert.Null(Me().Buildings[3]);
			Assert.Equal(gold - 1, Me().Gold);
		}

		[Fact]
		public void HireAKnightFromTheOverlay()
		{
			Boot.Start();
			UIKnightsSelectionOverlay overlay = (UIKnightsSelectionOverlay)Host.Commands.Live(typeof(UIKnightsSelectionOverlay));
			overlay.gameObject.SetActive(true);
			long gold = Me().Gold;
			Tap(overlay.knight1.hireButton);
			Assert.True(PlayerLoop.RunUntil(() => Game.Instance.Knights[1].IsHired, 5));
			Assert.True(Me().Knights.ContainsKey(1));
			Assert.Equal(gold - Game.Instance.Knights[1].Cost, Me().Gold);
			Assert.False(overlay.knight2.hireButton.isEnabled);
		}

		[Fact]
		public void QueueBarFollowsTheCastleUpgrade()
		{
			GameManager gm = Boot.Start(1);
			Upgrade(0);
			UpgradeBuildingTimer timer = null;
			Assert.True(PlayerLoop.RunUntil(() => (timer = Game.Instance.BuildingTimers.Values.FirstOrDefault(t => t != null)) != null, 5));
			UIQueueTimer bar = Bar(timer);
			Assert.NotNull(bar);
			Assert.Equal(timer.Description, bar.timerNameLabel.text);
			string before = bar.progressBarLabel.text;
			PlayerLoop.Run(2.2f);
			Assert.NotEqual(before, bar.progressBarLabel.text);
			// The bar's label is refreshed once a second, so it may still show the second before.
			Assert.Contains(bar.progressBarLabel.text, new[] { Utils.FormatTime(timer.TimeLeft), Utils.FormatTime(timer.TimeLeft + 1) });
			Assert.True(bar.progressBar.value > 0);
			Assert.True(bar.speedUpButton.gameObject.activeSelf);
		}

		[Fact]
		public void FreeSpeedUpFinishesAShortUpgrade()
		{
			Boot.Start(1);
			Upgrade(3);
			UpgradeBuildingTimer timer = null;
			Assert.True(PlayerLoop.RunUntil(() => (timer = Game.Instance.BuildingTimers.Values.FirstOrDefault(t => t != null)) != null, 5));
			UIQueueTimer bar = Bar(timer);
			PlayerLoop.Run(1.2f);
			Assert.True(bar.freeSpeedUpButton.gameObject.activeSelf);
			Tap(bar.freeSpeedUpButton);
			Assert.True(PlayerLoop.RunUntil(() => GameManager.buildingTiles[3].Level == 4 && !Game.Instance.IsBuilding(), 5));
			Assert.Equal(4, Me().Buildings[3].Level);
		}

		[Fact]
		public void SpeedUpItemsTakeTimeOffAndTheVideoAdFails()
		{
			GameManager gm = Boot.Start(1);
			Upgrade(0);
			UpgradeBuildingTimer timer = null;
			Assert.True(PlayerLoop.RunUntil(() => (timer = Game.Instance.BuildingTimers.Values.FirstOrDefault(t => t != null)) != null, 5));
			UIQueueTimer bar = Bar(timer);
			Tap(bar.speedUpButton);
			Assert.Same(timer, UISpeedUpItems.timerPressed);
			Assert.True(PlayerLoop.RunUntil(() => gm.uiWindows.speedUpItems.gameObject.activeInHierarchy, 2));
			PlayerLoop.Run(0.2f);
			// The window's item rows need their prefabs; use the item as its row's UIItem.UseItem does.
			Item item = Game.Instance.Items.GetMyAndStoreItems(ItemsHandler.ItemCategory.Speedup).First(i => i.Id == "2" && i.ItemKind == ItemKind.MyItem);
			long left = timer.TimeLeft;
			int owned = Me().Items["2"];
			gm.UseItem(item, 1, UISpeedUpItems.timerPressed);
			Assert.True(PlayerLoop.RunUntil(() => Game.Instance.BuildingTimers.Values.First(t => t != null).TimeLeft < left - 250, 5));
			Assert.Equal(owned - 1, Me().Items["2"]);

			VideoAdHandler.ShowSpeedUpVideoAd(timer);
			PlayerLoop.Run(0.5f);
			Assert.False(PlayerPrefs.HasKey(VideoAdHandler.videoAdSpeedupKey));
			Assert.DoesNotContain(Boot.Server.Requests, r => r.Route == "city.cityHandler.rewardVideoAdd");
		}

		[Fact]
		public void AskTheAllianceForHelpOnTheCastleUpgrade()
		{
			GameManager gm = Boot.Start(1);
			gm.CreateAlliance("Builders", "BLD", (error, first) => Assert.Null(error));
			Assert.True(PlayerLoop.RunUntil(() => Game.Instance.User.IsInAlliance, 5));
			Upgrade(0);
			UpgradeBuildingTimer timer = null;
			Assert.True(PlayerLoop.RunUntil(() => (timer = Game.Instance.BuildingTimers.Values.FirstOrDefault(t => t != null)) != null, 5));
			UIQueueTimer bar = Bar(timer);
			PlayerLoop.Run(1.2f);
			Assert.True(bar.requestHelpButton.gameObject.activeSelf);
			Tap(bar.requestHelpButton);
			Assert.True(PlayerLoop.RunUntil(() => timer.isHelpRequested(), 5));
			lock (Boot.Server.Sync)
				Assert.Equal((int)timer.HelpsRequested, (int)Me().Builders[1].Info["helps_requested"]);
		}
	}
}
