// Jobs C6, C9, C10: reinforcing an ally, starting, cancelling and joining rallies.
using System.Linq;
using System.Text.Json.Nodes;
using UnityEngine;
using Xunit;

namespace ClientTests
{
	public class RallyTests
	{
		static GameServer.Player Me => Boot.Server.State.Find(Game.Instance.User.Id);

		// A second player's device in the player's alliance, its castle placed two tiles east, with an embassy;
		// the client then reloads its state as on a new start.
		static Device Ally()
		{
			Device bob = new Device();
			lock (Boot.Server.Sync)
			{
				GameServer.Player me = Me, other = bob.Player;
				GameServer.Alliance a = Boot.Server.State.NewAlliance("Wolves", "WLF", me);
				a.Members.Add(me.Id);
				a.Members.Add(other.Id);
				me.AllianceId = other.AllianceId = a.Id;
				me.AllianceRank = 5;
				other.AllianceRank = 1;
				other.X = me.X + 2;
				other.Y = me.Y;
				other.Buildings[40] = me.Buildings[40] = new GameServer.Bld { Type = 16, Level = 1 };
				me.Buildings[41] = new GameServer.Bld { Type = 17, Level = 1 };
			}
			GameManager.Instance.InitGame(null, true);
			Assert.True(Boot.InCity());
			return bob;
		}

		// A player of another alliance, its castle placed two tiles north.
		static GameServer.Player Enemy()
		{
			lock (Boot.Server.Sync)
			{
				GameServer.Player enemy = Boot.Server.State.NewPlayer("enemy-device");
				GameServer.Alliance a = Boot.Server.State.NewAlliance("Bears", "BRS", enemy);
				a.Members.Add(enemy.Id);
				enemy.AllianceId = a.Id;
				enemy.X = Me.X;
				enemy.Y = Me.Y + 2;
				return enemy;
			}
		}

		// The march list opened: one item per march, gathering, rally and reinforcement.
		static UIMarchMenuItem[] MarchMenuItems()
		{
			UIMarchMenu menu = GameManager.Instance.uiWindows.marchMenu.GetComponent<UIMarchMenu>();
			menu.gameObject.SetActive(true);
			PlayerLoop.Run(0.2f);
			return menu.grid.GetComponentsInChildren<UIMarchMenuItem>();
		}

		// C6: the ally's tile → reinforce → the embassy check → the troop selector → troops stationed at the ally.
		static GameServer.Player Reinforce(Device bob)
		{
			GameServer.Player other = bob.Player;
			MapTests.OpenKingdom();
			MapTests.Tap(other.X, other.Y);
			GameManager.Instance.uiModals.kingdomTileDetails.GetComponent<KingdomTileDetailsWindow>().SendReinforcements();
			PlayerLoop.Run(0.5f);
			UIReinforceStatusModal modal = GameManager.Instance.uiModals.reinforceStatusModal;
			Assert.True(modal.sendReinforcementsButton.isEnabled);
			modal.ShowSendReinforcementsWindow();
			PlayerLoop.Run(0.2f);
			MapTests.SendMaxTroops();
			Assert.True(PlayerLoop.RunUntil(() => Game.Instance.ActiveReinforcements.ContainsKey(other.Id), 5));
			return other;
		}

		[Fact]
		public void ReinforceAnAllyStationsTroopsInTheirEmbassy()
		{
			Boot.Start();
			using Device bob = Ally();
			GameServer.Player other = Reinforce(bob);
			lock (Boot.Server.Sync)
				Assert.Single(Me.Marches, m => m.Type == 11 && m.Phase == "stationed" && m.ToX == other.X);
		}

		// C7: the march list's reinforcement item → recall: the troops leave the ally's embassy.
		[Fact]
		public void RecallReinforcementsSentToAnAlly()
		{
			Boot.Start();
			using Device bob = Ally();
			GameServer.Player other = Reinforce(bob);
			MarchMenuItems().Last().RecallMarch();
			PlayerLoop.Run(0.5f);
			Assert.False(Game.Instance.ActiveReinforcements.ContainsKey(other.Id));
			lock (Boot.Server.Sync)
				Assert.DoesNotContain(Me.Marches, m => m.Type == 11 && m.Phase == "stationed");
		}

		[Fact]
		public void StartARallyThenCancelIt()
		{
			Boot.Start();
			using Device bob = Ally();
			GameServer.Player enemy = Enemy();
			MapTests.OpenKingdom();
			MapTests.Tap(enemy.X, enemy.Y);
			GameManager.Instance.uiModals.kingdomTileDetails.GetComponent<KingdomTileDetailsWindow>().OpenRally();
			PlayerLoop.Run(0.2f);
			GameManager.Instance.uiScripts.uiSelectMarchTroops.rallyTimeSelector.SetTime(480);    // 8 hours: about 29 s at the test's time scale
			MapTests.SendMaxTroops();
			uint id = (uint)Game.Instance.User.Id;
			Assert.True(PlayerLoop.RunUntil(() => Game.Instance.Rallies.ContainsKey(id), 5));
			Assert.Equal(enemy.Y, (int)Game.Instance.Rallies[id].Target.Coordinates.y);
			// The march list's rally item → cancel → confirm: the troops come home.
			UIMarchMenuItem item = MarchMenuItems().Single();
			item.CancelMarch();
			PlayerLoop.Run(0.3f);
			UICamera.Notify(GameManager.Instance.uiModals.generalModalWithConfirmation.okButton.gameObject, "OnClick", null);
			Assert.True(PlayerLoop.RunUntil(() => !item.gameObject.activeSelf, 5));
			Assert.True(PlayerLoop.RunUntil(() => !Game.Instance.Rallies.ContainsKey(id), 5));
			lock (Boot.Server.Sync)
			{
				Assert.Contains(Boot.Server.Requests, r => r.Route == "city.cityHandler.cancelRally");
				Assert.Empty(Me.Marches);
			}
		}

		[Fact]
		public void JoinAnAllysRallyWithTroops()
		{
			Boot.Start();
			using Device bob = Ally();
			GameServer.Player enemy = Enemy();
			JsonObject troops = new JsonObject { ["1"] = new JsonObject { ["1"] = 10 } };
			lock (Boot.Server.Sync)
				bob.Player.Troops[(1, 1)] = 100;
			Assert.Equal(200, (int)bob.Request("city.cityHandler.startRally", new JsonObject { ["minutes"] = 480, ["troops"] = troops, ["x"] = enemy.X, ["y"] = enemy.Y })["code"]);
			uint id = (uint)bob.Id;
			Assert.True(PlayerLoop.RunUntil(() => Game.Instance.Rallies.ContainsKey(id), 5));
			// The rally slot's "join" confirmed: the troop selector for a rally march to the owner.
			Game.Instance.SelectedRally = Game.Instance.Rallies[id];
			GameManager.Instance.ShowSelectMarchTroopsWindow(March.Type.RallyJoin);
			PlayerLoop.Run(0.2f);
			MapTests.SendMaxTroops();
			Assert.True(PlayerLoop.RunUntil(() => Game.Instance.Rallies[id].Members.ContainsKey((uint)Game.Instance.User.Id), 5));
			lock (Boot.Server.Sync)
				Assert.Equal(bob.Player.X, (int)Boot.Server.Requests.Last(r => r.Route == "city.cityHandler.startMarch").Body["finishCoordinateX"]);
		}
	}
}
