// Jobs C1–C13: the kingdom map, marches (attack, gather, monster, scout, reinforce, trade, rally), recall, teleport, bookmarks.
using System.Linq;
using UnityEngine;
using Xunit;

namespace ClientTests
{
	public class MapTests
	{
		static GameServer.Player Me => Boot.Server.State.Players.First();

		// A second player's first login, with the castle placed dx/dy tiles from the player's.
		static GameServer.Player Neighbour(int dx, int dy)
		{
			lock (Boot.Server.Sync)
			{
				GameServer.Player other = Boot.Server.State.NewPlayer("second-device");
				other.X = Me.X + dx;
				other.Y = Me.Y + dy;
				return other;
			}
		}

		// The switch-view button's tap, then frames until the kingdom view has subscribed to its cells.
		internal static void OpenKingdom()
		{
			GameManager.Instance.uiComponents.switchViewButton.GetComponent<UISwitchViewButton>().SwitchGameView();
			Assert.True(PlayerLoop.RunUntil(() => !GameManager.inCityView && CellSubscriptionManager.GetSubscribedCellsCount() > 0, 10));
			PlayerLoop.Run(0.3f);
		}

		// A player's tap on the map at a tile: TouchHandler finds the tile under the finger, makes it the active tile and opens its window.
		internal static WorldTile Tap(int x, int y)
		{
			Assert.StartsWith("tapped", Boot.Run("tap " + x + " " + y));
			PlayerLoop.Run(0.8f);
			WorldTile tile = GameManager.Instance.activeKingdomTile;
			Assert.Equal(new Vector2(x, y), tile.GetGridPosition());
			return tile;
		}

		// The last march of that type the server was asked to start (at time scale 0.001 it ends at once).
		static System.Text.Json.Nodes.JsonObject Sent(int type)
		{
			lock (Boot.Server.Sync)
				return Boot.Server.Requests.Last(r => r.Route == "city.cityHandler.startMarch" && (int)r.Body["type"] == type).Body;
		}

		// The troop selector's "max" then start-march buttons.
		internal static UISelectMarchTroops SendMaxTroops()
		{
			UISelectMarchTroops selector = GameManager.Instance.uiScripts.uiSelectMarchTroops;
			Assert.True(selector.gameObject.activeInHierarchy);
			selector.QueueMax();
			PlayerLoop.RunFrame();
			selector.BeginMarch();
			PlayerLoop.Run(0.5f);
			return selector;
		}

		[Fact]
		public void KingdomViewSubscribesToTheCellsAroundTheCastle()
		{
			Boot.Start();
			GameServer.Player other = Neighbour(2, 0);
			OpenKingdom();
			Assert.Contains(Boot.Server.Requests, r => r.Route == "map.mapHandler.subscribe");
			Assert.True(KingdomGridHandler.Instance.GetWorldTile(new Vector2(Me.X, Me.Y)).IsKingdom());
			WorldTile tile = Tap(other.X, other.Y);
			Assert.Equal(other.Name, tile.cacheResource.OwnerName);
			Assert.True(GameManager.Instance.uiModals.kingdomTileDetails.gameObject.activeSelf);
		}

		[Fact]
		public void AttackAPlayerMarchesTroopsToTheirCastle()
		{
			Boot.Start();
			GameServer.Player other = Neighbour(2, 0);
			OpenKingdom();
			Tap(other.X, other.Y);
			GameManager.Instance.uiModals.kingdomTileDetails.GetComponent<KingdomTileDetailsWindow>().ShowAttackSelectTroops();
			PlayerLoop.Run(0.2f);
			SendMaxTroops();
			Assert.Equal(other.X, Sent((int)March.Type.Attack)["finishCoordinateX"].GetValue<int>());
			lock (Boot.Server.Sync)
				Assert.NotEmpty(other.Reports);
		}

		[Fact]
		public void ScoutAPlayerSendsAScoutMarch()
		{
			Boot.Start();
			GameServer.Player other = Neighbour(0, 2);
			lock (Boot.Server.Sync)
				Me.Researches[10] = 1;
			GameManager.Instance.InitGame(null, true);
			Assert.True(Boot.InCity());
			OpenKingdom();
			Tap(other.X, other.Y);
			GameManager.Instance.uiModals.kingdomTileDetails.GetComponent<KingdomTileDetailsWindow>().StartScout();
			PlayerLoop.Run(0.8f);
			Assert.True(GameManager.Instance.uiModals.scoutModal.gameObject.activeSelf);
			GameManager.Instance.uiModals.scoutModal.StartScout();
			PlayerLoop.Run(0.5f);
			Assert.Equal(other.Y, Sent((int)March.Type.Scout)["finishCoordinateY"].GetValue<int>());
			lock (Boot.Server.Sync)
				Assert.NotEmpty(Me.Reports);
		}

		[Fact]
		public void BookmarkATileThenDeleteIt()
		{
			Boot.Start();
			OpenKingdom();
			Tap(Me.X + 2, Me.Y);
			GameManager.Instance.uiModals.terrainTileDetails.GetComponent<TerrainTileDetailsWindow>().OpenBookmarkModal();
			PlayerLoop.Run(0.8f);
			UIBookmarksModal modal = GameManager.Instance.uiModals.bookmarksModal;
			modal.nameInput.value = "Camp";
			modal.SaveBookmark();
			Assert.True(PlayerLoop.RunUntil(() => Game.Instance.Bookmarks.Count == 1, 5));
			lock (Boot.Server.Sync)
				Assert.Equal("Camp", (string)Me.Bookmarks.Single()["name"]);
			GameManager.Instance.DeleteBookmark(Game.Instance.Bookmarks[0].Slot);
			Assert.True(PlayerLoop.RunUntil(() => Game.Instance.Bookmarks.Count == 0, 5));
			lock (Boot.Server.Sync)
				Assert.Empty(Me.Bookmarks);
		}

		// A resource field or monster placed dx tiles east of the player's castle.
		static System.Text.Json.Nodes.JsonObject AddTile(string kind, int dx)
		{
			lock (Boot.Server.Sync)
			{
				var tile = new System.Text.Json.Nodes.JsonObject { ["id"] = 100 + dx, ["kind"] = kind, ["x"] = Me.X + dx, ["y"] = Me.Y, ["k"] = Me.K, ["type"] = 1, ["level"] = 1, ["quantity"] = 50000, ["name"] = "Monster" };
				Boot.Server.State.Tiles.Add(tile);
				return tile;
			}
		}

		[Fact]
		public void GatherAFieldThenRecallTheGatherers()
		{
			Boot.Start(0.1);
			AddTile("resource", 2);
			OpenKingdom();
			Tap(Me.X + 2, Me.Y);
			KingdomTileGatheringWindow window = GameManager.Instance.uiModals.resourceGatherTileDetails.GetComponent<KingdomTileGatheringWindow>();
			Assert.True(window.gameObject.activeSelf);
			UICamera.Notify(window.occupyButton, "OnClick", null);
			PlayerLoop.Run(0.2f);
			SendMaxTroops();
			Assert.True(PlayerLoop.RunUntil(() => GameManager.Instance.PlayerGatheringsInfo.Count == 1, 5));
			Tap(Me.X + 2, Me.Y);
			window.RecallGatheringTroops();
			Assert.True(PlayerLoop.RunUntil(() => GameManager.Instance.PlayerGatheringsInfo.Count == 0, 5));
			lock (Boot.Server.Sync)
				Assert.Equal("gather", (string)Me.Reports.First()["type"]);
		}

		[Fact]
		public void AttackAMonsterKillsIt()
		{
			Boot.Start();
			AddTile("monster", 2);
			OpenKingdom();
			Tap(Me.X + 2, Me.Y);
			GameManager.Instance.uiModals.monsterTileDetails.GetComponent<MonsterTileDetailsWindow>().ShowAttackSelectTroops();
			PlayerLoop.Run(0.2f);
			SendMaxTroops();
			Assert.Equal(Me.X + 2, Sent((int)March.Type.AttackMonster)["finishCoordinateX"].GetValue<int>());
			Assert.True(PlayerLoop.RunUntil(() => Game.Instance.Monsters.LastKilledMonsterLevel == 1, 5));
			Assert.Equal(8000, Game.Instance.HeroHandler.Stamina.Amount);
			lock (Boot.Server.Sync)
				Assert.Equal("monsterAttack", (string)Me.Reports.First()["type"]);
		}

		// The player owns one of each item, given before a fresh start.
		static void Own(params string[] items)
		{
			lock (Boot.Server.Sync)
				foreach (string item in items)
					Me.Items[item] = 1;
			GameManager.Instance.InitGame(null, true);
			Assert.True(Boot.InCity());
		}

		[Fact]
		public void SpeedUpThenRecallAMarchInFlight()
		{
			Boot.Start(1);
			GameServer.Player other = Neighbour(3, 1);
			Own("31", "32");
			OpenKingdom();
			Tap(other.X, other.Y);
			GameManager.Instance.uiModals.kingdomTileDetails.GetComponent<KingdomTileDetailsWindow>().ShowAttackSelectTroops();
			PlayerLoop.Run(0.2f);
			SendMaxTroops();
			UIMarchMenu menu = GameManager.Instance.uiWindows.marchMenu.GetComponent<UIMarchMenu>();
			menu.gameObject.SetActive(true);
			PlayerLoop.Run(0.2f);
			menu.grid.GetComponentsInChildren<UIMarchMenuItem>().Single().SpeedUpMarch();
			Assert.True(PlayerLoop.RunUntil(() => GameManager.Instance.uiWindows.speedUpItems.gameObject.activeInHierarchy, 2));
			Assert.IsType<MarchTimer>(UISpeedUpItems.timerPressed);
			// The window's item rows need their prefabs; use the item as its row's UIItem.UseItem does.
			Item speedUp = Game.Instance.Items.GetMyAndStoreItems(ItemsHandler.ItemCategory.Speedup).First(i => i is ItemMarchSpeedUp && i.ItemKind == ItemKind.MyItem);
			double left;
			lock (Boot.Server.Sync)
				left = Me.Marches.Single().Job.TimeLeft;
			GameManager.Instance.UseItem(speedUp, 1, UISpeedUpItems.timerPressed);
			PlayerLoop.Run(0.5f);
			lock (Boot.Server.Sync)
				Assert.True(Me.Marches.Single().Job.TimeLeft < left / 1.5);
			menu.grid.GetComponentsInChildren<UIMarchMenuItem>().Single().RecallMarch();
			PlayerLoop.Run(0.2f);
			UICamera.Notify(GameManager.Instance.uiModals.generalModalWithConfirmation.okButton.gameObject, "OnClick", null);
			PlayerLoop.Run(0.5f);
			lock (Boot.Server.Sync)
			{
				Assert.Equal("returning", Me.Marches.Single().Phase);
				Assert.Equal(0, Me.Item("31") + Me.Item("32"));
				Assert.Empty(other.Reports);
			}
		}

		[Fact]
		public void TeleportTheCastleToAnEmptyTile()
		{
			Boot.Start();
			Own("30");
			OpenKingdom();
			int x = Me.X + 3, y = Me.Y + 1;
			Tap(x, y);
			GameManager.Instance.uiModals.terrainTileDetails.GetComponent<TerrainTileDetailsWindow>().StartTeleport();
			PlayerLoop.Run(0.3f);
			UICamera.Notify(GameManager.Instance.uiModals.generalModalWithConfirmation.okButton.gameObject, "OnClick", null);
			Assert.True(PlayerLoop.RunUntil(() => Game.Instance.User.X == x, 5));
			lock (Boot.Server.Sync)
				Assert.Equal(x, Me.X);
		}

		[Fact]
		public void TradeSendsResourcesToAnAlly()
		{
			Boot.Start();
			Boot.Run("click Tile 2/Collider");
			Boot.Run("click Construct Building/marketplace");
			PlayerLoop.Run(0.2f);
			UICamera.Notify(GameManager.Instance.uiWindows.buildingRequirements.GetComponent<UIBuildingRequirements>().header.buildButton.gameObject, "OnClick", null);
			Assert.True(PlayerLoop.RunUntil(() => Game.Instance.hasMarketplaceBuilding, 5));
			GameServer.Alliance a = AllianceTests.Create("Wolves", "WLF");
			using Device ally = new Device();
			ally.Request("city.allianceHandler.join", new System.Text.Json.Nodes.JsonObject { ["id"] = a.Id });
			GameServer.Player other = ally.Player;
			lock (Boot.Server.Sync)
				(other.X, other.Y) = (Me.X + 2, Me.Y);
			Boot.Run("click Alliance Button");
			PlayerLoop.Run(0.5f);
			Boot.Run("click menuHolderGrid/Trade");
			PlayerLoop.Run(0.5f);
			Assert.Contains("nameLabel: " + other.Name, Boot.Run("show marketplace/grid"));
			Boot.Run("click marketplace/grid/" + other.Name + "/button");
			PlayerLoop.Run(0.3f);
			UISendResources window = GameManager.Instance.uiScripts.uiSendResources;
			Assert.Contains("destinationInfo: " + I2.Loc.ScriptLocalization.SendingResourceTo + ": [fff4b8]" + other.Name, Boot.Run("show uiSendResources"));
			window.resourceSelectors[0].slider.value = 1;
			PlayerLoop.RunFrame();
			Boot.Run("click uiSendResources/startMarchButton");
			PlayerLoop.Run(0.5f);
			System.Text.Json.Nodes.JsonObject march = Sent((int)March.Type.Trade);
			Assert.True(march["resources"]["1"].GetValue<int>() > 0);
			Assert.Equal(new[] { other.X, other.Y }, new[] { (int)march["finishCoordinateX"].GetValue<double>(), (int)march["finishCoordinateY"].GetValue<double>() });
			lock (Boot.Server.Sync)
				Assert.Equal("trade", (string)other.Reports.First()["type"]);
		}

	}
}
