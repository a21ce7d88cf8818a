// Jobs C6, C7, C9, C10: reinforcing an ally, sending reinforcements home, starting, cancelling and joining rallies.
using System.Linq;
using System.Text.Json.Nodes;
using UnityEngine;
using Xunit;

namespace ClientTests
{
	public class RallyTests
	{
		static GameServer.Player Me => Boot.Server.State.Find(Game.Instance.User.Id);

		// A second player's device in the player's alliance, its castle two tiles east, with an embassy of the given level;
		// the player has a hall of war. The player then starts the client again, which shows that world.
		internal static Device Ally(int embassy = 1)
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
				if (embassy > 0)
					other.Buildings[40] = new GameServer.Bld { Type = 16, Level = embassy };
				me.Buildings[40] = new GameServer.Bld { Type = 16, Level = 1 };
				me.Buildings[41] = new GameServer.Bld { Type = 17, Level = 1 };
			}
			Boot.Relaunch();
			return bob;
		}

		// A player of another alliance, its castle two tiles north.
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

		internal static void Click(string path) => Boot.Tap(path);

		// The ally's castle tapped (its alliance named, no invite), its reinforce button: the status modal shows the ally's embassy.
		static string ReinforceStatus(GameServer.Player other, string shows = "")
		{
			if (GameManager.inCityView)
				MapTests.OpenKingdom();
			MapTests.Tap(other.X, other.Y);
			Assert.DoesNotContain("Invite", Boot.Shows("kingdomTileDetails", "Alliance: [/b][FFFFAAFF]<WLF>Wolves"));
			Click("kingdomTileDetails/buttonsForOtherCities/ally/Reinforce");
			return Boot.Shows("reinforceStatusModal", shows);
		}

		// C6: the ally's castle tapped, reinforce, the status modal's send button, the troops: they are stationed there.
		static void Reinforce(GameServer.Player other)
		{
			ReinforceStatus(other, "0 / 1,000");
			Click("reinforceStatusModal/Send Reinforcements");
			MapTests.SendMaxTroops();
			Assert.True(PlayerLoop.RunUntil(() => Game.Instance.ActiveReinforcements.ContainsKey(other.Id), 10));
			lock (Boot.Server.Sync)
				Assert.Single(Me.Marches, m => m.Type == 11 && m.Phase == "stationed" && m.ToX == other.X);
		}

		[Fact]
		public void ReinforceAnAllyStationsTroopsInTheirEmbassy()
		{
			Boot.Start();
			using Device bob = Ally();
			Reinforce(bob.Player);
			Assert.True(PlayerLoop.RunUntil(() => Boot.Run("show _UINotification").Contains(I2.Loc.ScriptLocalization.ReinforcementSentMessageTitle), 10));
		}

		// C7: the march list's reinforcement row, recall: the troops leave the ally's embassy and come home.
		[Fact]
		public void RecallTheReinforcementsSentToAnAlly()
		{
			Boot.Start();
			using Device bob = Ally();
			Reinforce(bob.Player);
			UIMarchMenuItem row = MarchList().Single();
			Assert.Contains(bob.Player.Name, row.marchType.text);
			Tap(row.button1);
			Assert.True(PlayerLoop.RunUntil(() => { lock (Boot.Server.Sync) return Me.Marches.Count == 0 && Me.Count(1, 1) == 500; }, 10));
			Assert.Empty(Game.Instance.ActiveReinforcements);
		}

		// The ally has no embassy: the modal shows so and its button stays off.
		[Fact]
		public void AnAllyWithoutAnEmbassyCannotBeReinforced()
		{
			Boot.Start();
			using Device bob = Ally(embassy: 0);
			ReinforceStatus(bob.Player, "The target has no embassy");
			Assert.False(GameManager.Instance.uiModals.reinforceStatusModal.sendReinforcementsButton.isEnabled);
		}

		// A second march to the same ally joins the troops already there: one entry, on the client and at the next start.
		[Fact]
		public void ASecondReinforcementJoinsTheFirst()
		{
			Boot.Start();
			lock (Boot.Server.Sync)
				Me.Troops[(1, 1)] += 2000;
			using Device bob = Ally(embassy: 3);
			GameServer.Player other = bob.Player;
			foreach (uint total in new uint[] { 2500, 2950 }) {
				ReinforceStatus(other);
				Click("reinforceStatusModal/Send Reinforcements");
				MapTests.SendMaxTroops();
				Assert.True(PlayerLoop.RunUntil(() => Game.Instance.ActiveReinforcements.TryGetValue(other.Id, out ActiveReinforcement r) && r.Troops == total, 10));
			}
			Boot.Relaunch();
			Assert.Equal(2950u, Game.Instance.ActiveReinforcements.Single().Value.Troops);
		}

		// Another ally's troops fill the embassy: the status shows it full, and the march is refused.
		[Fact]
		public void AFullEmbassyTakesNoMoreTroops()
		{
			Boot.Start();
			using Device bob = Ally();
			using Device carol = new Device();
			GameServer.Player other = bob.Player;
			lock (Boot.Server.Sync)
			{
				Boot.Server.State.Alliance(other.AllianceId).Members.Add(carol.Id);
				carol.Player.AllianceId = other.AllianceId;
			}
			Assert.Equal(200, (int)carol.Request("city.cityHandler.startMarch", new JsonObject { ["troops"] = new JsonObject { ["1"] = new JsonObject { ["1"] = 500 } }, ["finishCoordinateX"] = other.X, ["finishCoordinateY"] = other.Y, ["type"] = 11 })["code"]);
			Assert.True(PlayerLoop.RunUntil(() => { lock (Boot.Server.Sync) return carol.Player.Marches.Any(m => m.Phase == "stationed"); }, 10));
			ReinforceStatus(other, "500 / 1,000");
			Click("reinforceStatusModal/Send Reinforcements");
			MapTests.SendMaxTroops();
			Assert.True(PlayerLoop.RunUntil(() => Boot.Run("show _UINotification").Contains(I2.Loc.ScriptLocalization.MarchSizeBiggerThanCapacityTitle), 10));
			lock (Boot.Server.Sync)
				Assert.Empty(Me.Marches);
		}

		// A tap on that object, as the host's click does on its path.
		internal static void Tap(Component target) => Boot.Tap(target);

		// The HUD's march list: a row a march, gathering, rally and reinforcement.
		static UIMarchMenuItem[] MarchList()
		{
			Click("March List");
			UIMarchMenuItem[] rows = null;
			Assert.True(PlayerLoop.RunUntil(() => (rows = Boot.Parts<UIMarchMenuItem>(GameManager.Instance.uiWindows.marchMenu.GetComponent<UIMarchMenu>().grid)).Length > 0, 10));
			return rows;
		}

		// C9: a castle of another alliance tapped, its rally button, eight hours, the troops: the rally waits for its members.
		// Then the march list's rally row, cancel, confirm: the troops come home.
		[Fact]
		public void StartARallyOnAnEnemyThenCancelIt()
		{
			Boot.Start();
			using Device bob = Ally();
			GameServer.Player enemy = Enemy();
			MapTests.OpenKingdom();
			MapTests.Tap(enemy.X, enemy.Y);
			Click("kingdomTileDetails/buttonsForOtherCities/enemy/Rally");
			Boot.Shows("rallyTimeSelector", "8 Hours/hours8Button: 8 " + I2.Loc.ScriptLocalization.Hours);
			Click("rallyTimeSelector/8 Hours");
			Boot.Shows("uiSelectMarchTroops/rallyTimeHolder", Utils.FormatTimeFriendly(480 * 60f));
			MapTests.SendMaxTroops();
			uint id = (uint)Game.Instance.User.Id;
			Assert.True(PlayerLoop.RunUntil(() => Game.Instance.Rallies.ContainsKey(id), 10));
			lock (Boot.Server.Sync)
				Assert.Equal(480, (int)Boot.Server.Requests.Last(r => r.Route == "city.cityHandler.startRally").Body["minutes"]);
			UIMarchMenuItem row = MarchList().Single();
			Tap(row.button1);
			Tap(GameManager.Instance.uiModals.generalModalWithConfirmation.okButton);
			Assert.True(PlayerLoop.RunUntil(() => !Game.Instance.Rallies.ContainsKey(id), 10));
			lock (Boot.Server.Sync)
			{
				Assert.Contains(Boot.Server.Requests, r => r.Route == "city.cityHandler.cancelRally");
				Assert.Empty(Me.Marches);
				Assert.Equal(500, Me.Count(1, 1));
			}
		}

		// The ally's device starts a rally on the enemy: the player hears of it.
		static uint AllyRally(Device bob, GameServer.Player enemy, int minutes = 480)
		{
			JsonObject troops = new JsonObject { ["1"] = new JsonObject { ["1"] = 100 } };
			Assert.Equal(200, (int)bob.Request("city.cityHandler.startRally", new JsonObject { ["minutes"] = minutes, ["troops"] = troops, ["x"] = enemy.X, ["y"] = enemy.Y })["code"]);
			Assert.True(PlayerLoop.RunUntil(() => Game.Instance.Rallies.ContainsKey((uint)bob.Id), 10));
			return (uint)bob.Id;
		}

		// One rally a target for an alliance: the rally button of a castle the alliance already rallies on only says so.
		[Fact]
		public void ARallyAlreadyRunningOnTheTargetBlocksAnother()
		{
			Boot.Start();
			using Device bob = Ally();
			GameServer.Player enemy = Enemy();
			AllyRally(bob, enemy);
			MapTests.OpenKingdom();
			MapTests.Tap(enemy.X, enemy.Y);
			Click("kingdomTileDetails/buttonsForOtherCities/enemy/Rally");
			Assert.True(PlayerLoop.RunUntil(() => Boot.Run("show _UINotification").Contains(I2.Loc.ScriptLocalization.OneRallyPerPlayerPerAllianceTitle), 10));
			Assert.False(GameManager.Instance.uiScripts.uiSelectMarchTroops.gameObject.activeInHierarchy);
		}

		// C10: the alliance's rallies (alliance profile → war rallies), the ally's rally, its free slot's join, confirm, the
		// troops: they march to the rally's owner and join it; when the rally has fought, the player has its report too.
		[Fact]
		public void JoinAnAllysRally()
		{
			Boot.Start(0.002);
			using Device bob = Ally();
			uint id = AllyRally(bob, Enemy(), 60);
			Click("Alliance Button");
			Click("Offensive Rallies");
			Boot.Shows("War Rallies", "<WLF>" + bob.Player.Name);
			UIRallyListing row = GameManager.Instance.uiScripts.uiHallOfWarWindow.GetComponentInChildren<UIRallyListing>();
			Tap(row);
			Boot.Shows("Rally Details", "Rally Owner: <WLF>" + bob.Player.Name);
			UIRallySlot free = GameManager.Instance.uiScripts.uiRally.table.GetComponentsInChildren<UIRallySlot>().First(s => s.free.activeSelf);
			Tap(free.joinSlotButton);
			Tap(GameManager.Instance.uiModals.generalModalWithConfirmation.okButton);
			MapTests.SendMaxTroops();
			Assert.True(PlayerLoop.RunUntil(() => Game.Instance.Rallies[id].Members.ContainsKey((uint)Game.Instance.User.Id), 10));
			lock (Boot.Server.Sync)
				Assert.Equal(bob.Player.X, (int)Boot.Server.Requests.Last(r => r.Route == "city.cityHandler.startMarch").Body["finishCoordinateX"]);
			Assert.True(PlayerLoop.RunUntil(() => Game.Instance.UnreadReports == 1, 15));
		}

		// J1, C9 on the wonder: the kingdom map's go-to window at the wonder's coordinates, the wonder tapped, its rally button, five minutes, the
		// troops: when the rally's time is up it marches, takes the wonder and makes the player king.
		internal static void TakeTheWonder()
		{
			MapTests.OpenKingdom();
			MapTests.Click("Go To Button");
			Boot.Type("Go To Coordinates/xInput", "256");
			Boot.Type("Go To Coordinates/yInput", "512");
			Click("Go Button");
			MapTests.Tap(768, 512);
			Boot.Shows("Wonder Tile Details", I2.Loc.ScriptLocalization.WonderStatusContestedNoTimer);
			Click("Wonder Tile Details/notOwnedButtonsHolder/Rally");
			Click("rallyTimeSelector/5 Minutes");
			MapTests.SendMaxTroops();
			Assert.True(PlayerLoop.RunUntil(() => Game.Instance.User.MyWonderTitles.Any(t => t.Value == 1), 10));
			Assert.Empty(Game.Instance.Rallies);
			lock (Boot.Server.Sync)
				Assert.Equal(Me, Boot.Server.Kings[1]);
		}

		// J1, C6 on the wonder: the king's alliance holds it; its window's reinforce button, the garrison window, reinforce,
		// the troops: they are stationed in the wonder, and a tap on the march list's row brings them home.
		[Fact]
		public void ReinforceTheWonderThenRecallTheTroops()
		{
			Boot.Start();
			using Device bob = Ally();
			TakeTheWonder();
			Boot.Shows("_UINotification", "<WLF> " + Game.Instance.User.Name + " protects the wonder");
			Assert.True(PlayerLoop.RunUntil(() => { lock (Boot.Server.Sync) return Me.Marches.Count == 0; }, 10));
			MapTests.Tap(768, 512);
			Boot.Shows("Wonder Tile Details", "kingLabel: King: " + Game.Instance.User.Name);
			Boot.Shows("Wonder Tile Details", "allianceLabel: Alliance: <WLF>Wolves");
			Click("Wonder Tile Details/ownedButtonsHolder/Reinforce");
			Boot.Shows("Wonder Reinforcements", "No reinforcements");
			Click("Wonder Reinforcements/Reinforce");
			Boot.Shows("reinforceStatusModal", "0 / 20,000");
			Click("reinforceStatusModal/Send Reinforcements");
			MapTests.SendMaxTroops();
			Assert.True(PlayerLoop.RunUntil(() => Game.Instance.ActiveReinforcements.ContainsKey(-1), 10));
			lock (Boot.Server.Sync)
				Assert.Single(Me.Marches, m => m.Type == 11 && m.Phase == "stationed" && m.ToX == 768);
			UIMarchMenuItem row = MarchList().Single();
			Assert.Contains(I2.Loc.ScriptLocalization.WonderName, row.marchType.text);
			Tap(row.button1);
			Assert.True(PlayerLoop.RunUntil(() => { lock (Boot.Server.Sync) return Me.Marches.Count == 0; }, 10));
			Assert.Empty(Game.Instance.ActiveReinforcements);
		}

		// J1: the wonder's protection ends: the kingdom is told, and its window shows it contested again; another player takes it.
		[Fact]
		public void TheWonderIsContestedAgainWhenItsProtectionEnds()
		{
			Boot.Start(setUp: s => s.Tables.Section("economy")["wonderProtectionSeconds"] = 3000);
			using Device bob = Ally();
			TakeTheWonder();
			Boot.Shows("_UINotification", I2.Loc.ScriptLocalization.NotificationWonderContestedTitle);
			MapTests.Tap(768, 512);
			Boot.Shows("Wonder Tile Details", "statusLabel: " + I2.Loc.ScriptLocalization.WonderStatusContestedNoTimer);
			// Another alliance's march takes it: the player is king no more.
			using Device rival = new Device();
			Assert.Equal(200, (int)rival.Request("city.cityHandler.startMarch", new JsonObject { ["type"] = 1, ["troops"] = new JsonObject { ["1"] = new JsonObject { ["1"] = 100 } }, ["finishCoordinateX"] = 768, ["finishCoordinateY"] = 512 })["code"]);
			Assert.True(PlayerLoop.RunUntil(() => Game.Instance.User.MyWonderTitles.Count == 0, 10));
		}

		// C7: an ally stations troops with the player; the embassy's window lists them, send home, confirm: they go home.
		[Fact]
		public void SendHomeTheReinforcementsAnAllyStationedHere()
		{
			Boot.Start();
			using Device bob = Ally();
			Assert.Equal(200, (int)bob.Request("city.cityHandler.startMarch", new JsonObject { ["troops"] = new JsonObject { ["1"] = new JsonObject { ["1"] = 300, ["2"] = 200 } }, ["finishCoordinateX"] = Me.X, ["finishCoordinateY"] = Me.Y, ["type"] = 11 })["code"]);
			Assert.True(PlayerLoop.RunUntil(() => Game.Instance.EmbassyDetails.TotalReinforcementsReceived == 500, 10));
			Click("Tile 40/Collider");
			string window = Boot.Shows("Embassy Window", "500 / 1,000");
			Assert.Contains("troopAmount: 300", window);
			Click("Embassy Window/Send Home");
			Tap(GameManager.Instance.uiModals.generalModalWithConfirmation.okButton);
			Assert.True(PlayerLoop.RunUntil(() => Boot.Run("show Embassy Window").Contains("No reinforcements"), 10));
			Assert.True(PlayerLoop.RunUntil(() => { lock (Boot.Server.Sync) return bob.Player.Marches.Count == 0 && bob.Player.Count(1, 1) == 500; }, 10));
		}

		// C10 defensive: another alliance's device rallies on the ally; the player's defense rallies (alliance profile →
		// defense rallies), that rally, its free slot's reinforce: the ally's embassy check, the troops go to the ally.
		[Fact]
		public void ReinforceAnAllyARallyIsAimedAt()
		{
			Boot.Start();
			using Device bob = Ally();
			using Device enemy = new Device();
			lock (Boot.Server.Sync)
			{
				GameServer.Alliance bears = Boot.Server.State.NewAlliance("Bears", "BRS", enemy.Player);
				bears.Members.Add(enemy.Id);
				enemy.Player.AllianceId = bears.Id;
			}
			JsonObject troops = new JsonObject { ["1"] = new JsonObject { ["1"] = 100 } };
			Assert.Equal(200, (int)enemy.Request("city.cityHandler.startRally", new JsonObject { ["minutes"] = 480, ["troops"] = troops, ["x"] = bob.Player.X, ["y"] = bob.Player.Y })["code"]);
			Assert.True(PlayerLoop.RunUntil(() => Game.Instance.DefensiveRallies.ContainsKey((uint)enemy.Id), 10));
			Click("Alliance Button");
			Click("Defensive Rallies");
			Boot.Shows("Defense Rallies", "Rallied Troops: 0 / 1,000");
			Tap(GameManager.Instance.uiScripts.uiHallOfWarWindow.GetComponentInChildren<UIRallyListing>());
			UIRallySlot free = GameManager.Instance.uiScripts.uiRally.table.GetComponentsInChildren<UIRallySlot>().First(s => s.free.activeSelf);
			Assert.Equal("Reinforce", free.joinSlotButtonLabel.text);
			Tap(free.joinSlotButton);
			Boot.Shows("reinforceStatusModal", "0 / 1,000");
			Click("reinforceStatusModal/Send Reinforcements");
			MapTests.SendMaxTroops();
			Assert.True(PlayerLoop.RunUntil(() => Game.Instance.ActiveReinforcements.ContainsKey(bob.Id), 10));
			Rally rally = Game.Instance.DefensiveRallies[(uint)enemy.Id];
			Assert.True(PlayerLoop.RunUntil(() => (rally = Game.Instance.DefensiveRallies[(uint)enemy.Id]).Members.ContainsKey((uint)Game.Instance.User.Id), 10));
			Assert.Equal(950u, rally.TroopsRallied);
		}

		// B1, C7: the first embassy built on an empty tile (the build menu, its requirements' build button); its window then
		// shows its capacity and, to a player without an alliance, that one is needed.
		[Fact]
		public void TheFirstEmbassyOpensItsWindow()
		{
			Boot.Start();
			int tile = Enumerable.Range(2, 25).First(i => GameManager.buildingTiles[i] == null);
			Click("Tile " + tile + "/Collider");
			Click("Construct Building/embassy");
			Click("Building Requirements/buildButton");
			Assert.True(PlayerLoop.RunUntil(() => GameManager.buildingTiles[tile]?.Level == 1 && !Game.Instance.IsBuilding(), 10));
			Assert.Equal(1, Game.Instance.EmbassyDetails.Level);
			Click("Tile " + tile + "/Collider");
			Boot.Shows("Embassy Window", "Join an alliance to receive reinforcements");
		}
	}
}
