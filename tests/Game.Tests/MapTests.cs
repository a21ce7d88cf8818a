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
		static void OpenKingdom()
		{
			GameManager.Instance.uiComponents.switchViewButton.GetComponent<UISwitchViewButton>().SwitchGameView();
			Assert.True(PlayerLoop.RunUntil(() => !GameManager.inCityView && CellSubscriptionManager.GetSubscribedCellsCount() > 0, 10));
			PlayerLoop.Run(0.3f);
		}

		// A tap on a map tile, as TouchHandler delivers it: the tile becomes active and its modal opens.
		static WorldTile Tap(int x, int y)
		{
			WorldTile tile = KingdomGridHandler.Instance.GetWorldTile(new Vector2(x, y));
			GameManager.Instance.activeKingdomTile = tile;
			tile.GetComponent<UIModalButton>().OnClick();
			PlayerLoop.Run(0.8f);
			return tile;
		}

		// The last march of that type the server was asked to start (at time scale 0.001 it ends at once).
		static System.Text.Json.Nodes.JsonObject Sent(int type)
		{
			lock (Boot.Server.Sync)
				return Boot.Server.Requests.Last(r => r.Route == "city.cityHandler.startMarch" && (int)r.Body["type"] == type).Body;
		}

		// The troop selector's "max" then start-march buttons.
		static UISelectMarchTroops SendMaxTroops()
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
	}
}
