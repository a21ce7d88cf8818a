// Jobs C1–C5, C11–C13 and L4: the kingdom map and its taps, marches (attack, gather, monster, scout), the march list, teleport, bookmarks, navigating.
using System;
using System.Linq;
using System.Text.Json.Nodes;
using UnityEngine;
using Xunit;

namespace ClientTests
{
	/// <summary>
	/// Every test calls Boot.Start, seeds the in-process server's state while holding
	/// Boot.Server.Sync, drives the client by tapping map tiles and UI paths, and then checks both
	/// the client's objects and the server's Player records. The static helpers below share the
	/// single running Boot instance, so the tests depend on Boot.Start having run first.
	/// </summary>
	public class MapTests
	{
		/// <summary>
		/// Read again on each use, so after a teleport or Restart it gives the server's current
		/// record. The tests treat it as the client's own player and compare it with
		/// Game.Instance.User, for example after a teleport.
		/// </summary>
		static GameServer.Player Me => Boot.Server.State.Players.First();

		// A second player's first login, with the castle placed dx/dy tiles from the player's.
		static GameServer.Player Neighbour(int dx, int dy)
		{
			// The player is created and placed under the same lock, so no other holder of
			// Boot.Server.Sync can see the new player before it is moved.
			lock (Boot.Server.Sync)
			{
				// This player exists only on the server. Unlike Rival, no Device drives it, so it
				// cannot send requests of its own.
				GameServer.Player other = Boot.Server.State.NewPlayer("second-device");
				// Worked example: with Me at (600, 400), Neighbour(3, 1) puts the castle at (603,
				// 401).
				other.X = Me.X + dx;
				other.Y = Me.Y + dy;
				// The player is returned while the lock is still held. Callers read its X, Y and
				// Name later without the lock.
				return other;
			}
		}

		// A second player on its own device, its castle dx/dy tiles from the player's.
		static Device Rival(int dx, int dy)
		{
			// A Device brings its own player and can send server requests. Callers hold it in a
			// using declaration, so it is disposed when the test ends.
			Device rival = new Device();
			lock (Boot.Server.Sync)
			{
				// Only the position is set here, under the lock. The player itself comes from the
				// Device constructor.
				rival.Player.X = Me.X + dx;
				rival.Player.Y = Me.Y + dy;
			}
			// Returned after the lock is released, so rival.Request calls made by the caller do
			// not run inside Sync.
			return rival;
		}

		// The switch-view button's tap, then frames until the kingdom view has subscribed to its cells.
		internal static void OpenKingdom()
		{
			// Calls the switch-view button's handler through Boot.Run. A reply that does not begin
			// with "called" fails the test at once, instead of leaving it to time out later.
			Assert.StartsWith("called", Boot.Run("call UISwitchViewButton SwitchGameView"));
			// Waits, up to the RunUntil limit of 10, until the city view is left and at least one
			// map cell is subscribed. A map tap made before that point would find no tile to hit.
			Assert.True(PlayerLoop.RunUntil(() => !GameManager.inCityView && CellSubscriptionManager.GetSubscribedCellsCount() > 0, 10));
			// Pending replies are waited on before returning, so callers can tap the map straight
			// away.
			Boot.Answered();
		}

		// A player's tap on the map at a tile: TouchHandler finds the tile under the finger, makes it the active tile and opens its window.
		internal static WorldTile Tap(float x, float y)
		{
			// FormattableString.Invariant always writes a '.' as the decimal point. A half-tile
			// position such as 612.5 therefore reaches Boot.Run as "tap 612.5 400" in every
			// culture.
			Assert.StartsWith("tapped", Boot.Run(FormattableString.Invariant($"tap {x} {y}")));
			// The tile's window may need a server reply, so the wait comes before the active tile
			// is read.
			Boot.Answered();
			// Returns whatever the client made the active tile. Callers can then check which grid
			// cell the tap resolved to.
			return GameManager.Instance.activeKingdomTile;
		}

		// A player's tap on a button once it is on the screen.
		internal static void Click(string path) => Boot.Tap(path);

		/// <summary>
		/// Returns the raw text that Boot.Run gives for the object. The tests search it with
		/// Contains, and "show" does not wait for the object to appear, unlike Boot.Shows.
		/// </summary>
		internal static string Show(string what) => Boot.Run("show " + what);

		// The troop selector's "max" then start-march buttons.
		internal static void SendMaxTroops()
		{
			// Max fills the selector with every available troop. Without it, the start button is
			// off and Boot.Refused would record the tap as refused.
			Click("uiSelectMarchTroops/queueMaxButton");
			// The march request is sent here. Sent can then read it back from
			// Boot.Server.Requests.
			Click("uiSelectMarchTroops/startMarchButton");
		}

		// The last march of that type the server was asked to start (at time scale 0.001 it ends at once).
		static JsonObject Sent(int type)
		{
			// Filters every request the server received by the startMarch route and by the body's
			// integer type, then keeps the last match. It returns null when no march of that type
			// was requested, which the shield and no-troops tests assert.
			lock (Boot.Server.Sync)
				return Boot.Server.Requests.Where(r => r.Route == "city.cityHandler.startMarch" && (int)r.Body["type"] == type).Select(r => r.Body).LastOrDefault();
		}

		// A resource field or monster placed dx/dy tiles from the player's castle.
		static void AddTile(string kind, int dx, int dy = 0, int level = 1)
		{
			// The tile id is 100 + dx, so the tiles in one test must differ in dx. The monster at
			// -2 and the field at 1 get ids 98 and 101. Every kind holds 50000, shown as "50,000",
			// and is named "Ogre".
			lock (Boot.Server.Sync)
				Boot.Server.State.Tiles.Add(new JsonObject { ["id"] = 100 + dx, ["kind"] = kind, ["x"] = Me.X + dx, ["y"] = Me.Y + dy, ["k"] = Me.K, ["type"] = 1, ["level"] = level, ["quantity"] = 50000, ["name"] = "Ogre" });
		}

		// What the client's map holds at a tile.
		static MapCacheResource Cached(float x, float y) => CellSubscriptionManager.GetMapCachedResourceForGridPosition(new Vector2(x, y));

		// A second player's device sends its troops (all of tier 1, type 1) to gather at the field.
		static void Gather(Device rival, int x, int y) =>
			rival.Request("city.cityHandler.startMarch", new JsonObject { ["type"] = 3, ["troops"] = new JsonObject { ["1"] = new JsonObject { ["1"] = 500 } }, ["finishCoordinateX"] = x, ["finishCoordinateY"] = y });

		// The top menu's Go To with the tile's coordinates typed in.
		static void GoTo(int x, int y)
		{
			// The field's x is the grid x minus 512, the same shift the map's coordinate labels
			// use. For example, grid (600, 400) is typed as 88 and 400.
			Click("Go To Button");
			Boot.Type("Go To Coordinates/xInput", (x - 512).ToString());
			Boot.Type("Go To Coordinates/yInput", y.ToString());
			// Go moves the map's centre. The tile itself is tapped separately by the caller.
			Click("Go Button");
		}

		// What the server keeps changes, then the client starts again (as after a restart) and shows the kingdom.
		static void Restart(System.Action<GameServer.Player> change)
		{
			// The change is made to the server's Player under the lock and before the relaunch.
			// The client learns of it only through the data it loads on the new start.
			lock (Boot.Server.Sync)
				change(Me);
			Boot.Relaunch();
			// The kingdom is reopened after every Restart, so callers can tap map tiles at once.
			OpenKingdom();
		}

		/// <summary>
		/// One test per kind of tile: a titled castle, a monster, empty terrain, a resource field,
		/// and finally the player's own castle. Each kind opens its own details window.
		/// </summary>
		[Fact]
		public void MapTapsOpenTheWindowOfWhatIsThere()
		{
			Boot.Start();
			GameServer.Player other = Neighbour(2, 0);
			lock (Boot.Server.Sync)
				Boot.Server.Titles[1] = new() { [(int)WonderTitleKind.Queen] = other.Id };
			AddTile("monster", -2);
			AddTile("resource", 1, -1);
			OpenKingdom();
			Tap(other.X, other.Y);
			Boot.Shows("kingdomTileDetails", "wonderTitleLabel: THEQUEEN [1]");
			Boot.Shows("kingdomTileDetails", "Owner: [/b][FFFFAAFF]" + other.Name);
			Tap(Me.X - 2, Me.Y);
			string monster = Boot.Shows("monsterTileDetails", "listOfRewards");
			// The label shifts x by 512. With Me.X = 600, the monster at 598 reads "X:86".
			Assert.Contains("KingdomCoord [S:1  X:" + (Me.X - 2 - 512) + "  Y:" + Me.Y + "]", monster);
			Assert.Contains("listOfRewards 3/label: 1,000 FoodResource", monster);
			// Opening the monster window has closed the castle window left open by the previous
			// tap.
			Assert.False(GameManager.Instance.uiModals.kingdomTileDetails.gameObject.activeSelf);
			Tap(Me.X + 1, Me.Y + 1);
			// The player starts with 2 teleports, as the teleport test below also finds.
			Boot.Shows("terrainTileDetails", "numberOfTeleportsLabel: NumberOfTeleportsAvailable: 2");
			Tap(Me.X + 1, Me.Y - 1);
			Boot.Shows("resourceGatherTileDetails", "resourceQuantity: 50,000");
			Assert.True(GameObject.Find("resourceGatherTileDetails/occupyButton") != null);
			// J1: the player's own castle has no title, and the last castle's does not stay.
			Tap(Me.X, Me.Y);
			Boot.Shows("kingdomTileDetails", "Owner: [/b][FFFFAAFF]" + Me.Name);
			// Show reads the window as it is now. The title label must be gone, even though a
			// titled castle was shown earlier in the same window.
			Assert.DoesNotContain("wonderTitleLabel", Show("kingdomTileDetails"));
		}

		[Fact]
		public void TilesOffTheScreenAreReachedByTheirCoordinates()
		{
			Boot.Start();
			OpenKingdom();
			// Moves 40 tiles to the side that stays under 800. Me.X = 820 gives 780, and Me.X =
			// 600 gives 640. Either way the tile lies off the screen.
			int x = Me.X > 800 ? Me.X - 40 : Me.X + 40;
			// A map tap only reaches tiles drawn on the screen. Boot.Run answers with a message
			// instead of tapping.
			Assert.Contains("is not on the screen", Boot.Run($"tap {x} {Me.Y}"));
			Click("Go To Button");
			Boot.Type("Go To Coordinates/xInput", (x - 512).ToString());
			Boot.Type("Go To Coordinates/yInput", Me.Y.ToString());
			Click("Go Button");
			// The top menu shows the same shifted x that was typed, with y unchanged.
			Boot.Shows("kingdomViewTopMenu", "X: " + (x - 512) + "   Y: " + Me.Y);
			// Once the map has moved, the tile is on the screen and the tap resolves to exactly
			// that grid cell.
			Assert.Equal(new Vector2(x, Me.Y), Tap(x, Me.Y).GetGridPosition());
			Assert.True(PlayerLoop.RunUntil(() => GameManager.Instance.uiModals.terrainTileDetails.gameObject.activeSelf, 10));
			// The home indicator tells how far the castle is; a tap on it takes the map back there, where it hides.
			GameObject home = GameManager.Instance.uiScripts.uiMapHomeIndicator.container;
			Assert.True(PlayerLoop.RunUntil(() => home.activeInHierarchy, 10));
			// 40 Km matches the 40-tile offset chosen above.
			Boot.Shows("Home Indicator", "distance: 40 Km");
			Click("Home Indicator/container");
			// The map is back when its centre equals the castle's grid position. The indicator is
			// hidden there.
			Assert.True(PlayerLoop.RunUntil(() => Centre() == new Vector2(Me.X, Me.Y) && !home.activeSelf, 10));
		}

		// Where the kingdom map is laid out around.
		static Vector2 Centre() => KingdomGridHandler.Instance.currentGridRefferencePoint;

		// L4: a battle report's coordinates open their options; Go To Map shows the kingdom there.
		[Fact]
		public void AReportsCoordinatesTakeTheMapThere()
		{
			Boot.Start();
			using Device rival = Rival(Me.X > 800 ? -40 : 40, 0);
			// Ten troops under key 1 within key 1, the same shape of troop map that Gather sends.
			JsonObject troops = new JsonObject { ["1"] = new JsonObject { ["1"] = 10 } };
			// The rival's attack on the player's castle is what produces the report opened below.
			rival.Request("city.cityHandler.startMarch", new JsonObject { ["type"] = 1, ["troops"] = troops, ["finishCoordinateX"] = Me.X, ["finishCoordinateY"] = Me.Y });
			// Only one report is expected, so the report row is "*#1", the grid's first child.
			Assert.True(PlayerLoop.RunUntil(() => Game.Instance.UnreadReports == 1, 10));
			Click("Mail Button");
			Click("uiMail/reportsTab");
			Assert.True(PlayerLoop.RunUntil(() => GameManager.Instance.uiScripts.uiMail.reportMessages.Count == 1, 10));
			Click("Reports/grid/*#1");
			// The attacker's coordinates label inside the opened battle report. It must be active
			// before it can be tapped.
			UILabel coordinates = GameManager.Instance.uiScripts.uiMail.mailView.reportDetails.GetComponent<UIReportDetails>().battleReport.attackerDetails.coordinates;
			Assert.True(PlayerLoop.RunUntil(() => coordinates.gameObject.activeInHierarchy, 10));
			// RallyTests.Tap taps a UILabel directly, not a path.
			RallyTests.Tap(coordinates);
			Assert.True(PlayerLoop.RunUntil(() => GameManager.Instance.uiModals.coordinatesOptionModal.gameObject.activeInHierarchy, 10));
			Click("coordinatesOptionModal/Go To Map");
			// The map must both have left the city view and be centred on the rival's castle.
			Assert.True(PlayerLoop.RunUntil(() => !GameManager.inCityView && Centre() == new Vector2(rival.Player.X, rival.Player.Y), 10));
		}

		// L4, F7: the top menu's KvK button (a KvK event runs) shows the other kingdom's wonder; full screen hides the
		// main UI until it is tapped again.
		[Fact]
		public void TheTopMenuJumpsToTheKvkWonderAndGoesFullScreen()
		{
			Boot.Start();
			OpenKingdom();
			// Waits for the KvK jump button, which needs a KvK event in the state Boot.Start sets
			// up.
			Assert.True(PlayerLoop.RunUntil(() => GameManager.Instance.uiComponents.jumpToKvKButton.activeInHierarchy, 10));
			Click("KvK Button");
			// The jump centres the map on (1280, 512), the grid tile tapped next.
			Assert.True(PlayerLoop.RunUntil(() => Centre() == new Vector2(1280, 512), 10));
			// J1: the other kingdom's wonder tapped: its window fills and the full-screen loader goes.
			Tap(1280, 512);
			Boot.Shows("Wonder Tile Details", "kingdomLabel: Kingdom: Kingdom 2");
			// The full-screen preloader has to go away for the window to be usable.
			Assert.True(PlayerLoop.RunUntil(() => !GameManager.Instance.uiComponents.fullScreenPreloader.activeSelf, 10));
			GameObject hud = GameManager.Instance.uiComponents.mainUi;
			Click("Full Screen Button");
			// The first tap hides the main UI, and the second tap shows it again.
			Assert.True(PlayerLoop.RunUntil(() => !hud.activeSelf, 10));
			Click("Full Screen Button");
			// Checks that the resources bar is drawn again, not only that the main UI is active.
			Assert.True(PlayerLoop.RunUntil(() => hud.activeSelf && Show("Resources Bar").Contains("m_WoodLabel"), 10));
		}

		[Fact]
		public void TheWatchtowerShowsWhoIsMarchingOnTheCastle()
		{
			// Boot.Start's argument is the time scale. At 1 the attack takes long enough to be
			// seen while it is still coming.
			Boot.Start(1);
			using Device rival = Rival(3, 1);
			// The watchtower goes on building slot 7 on the server. Restart makes the client load
			// it.
			Restart(me => me.Buildings[7] = new GameServer.Bld { Type = BuildingsTypes.WATCHTOWER, Level = 5 });
			JsonObject troops = new JsonObject { ["1"] = new JsonObject { ["1"] = 100 } };
			// 200 is the code the request must return for the march to have started.
			Assert.Equal(200, (int)rival.Request("city.cityHandler.startMarch", new JsonObject { ["type"] = 1, ["troops"] = troops, ["finishCoordinateX"] = Me.X, ["finishCoordinateY"] = Me.Y })["code"]);
			Assert.True(PlayerLoop.RunUntil(() => GameObject.Find("Incoming Marches") != null, 10));
			Click("Incoming Marches");
			// The watchtower row names the attacked city with the client's own user name.
			Boot.Shows("UIWatchtower", "Incoming March(Clone)/description: A march is coming to " + Game.Instance.User.Name);
			Click("Incoming March(Clone)");
			string details = Boot.Shows("incomingMarchDetails", "playerName: ");
			Assert.Contains("playerName: UserName: " + rival.Player.Name, details);
			Assert.Contains("marchType: MarchType: MarchTypeAttack", details);
			// The attack lands: the city's background flashes red.
			UI2DSprite background = Utils.GetTransform("City View Background", GameManager.Instance.uiComponents.cityScrollView.transform).GetComponent<UI2DSprite>();
			// The flash is seen as the background's green channel dropping below 0.5. This wait
			// allows 15, not 10.
			Assert.True(PlayerLoop.RunUntil(() => background.color.g < 0.5f, 15));
		}

		[Fact]
		public void AttackAPlayerFromTheirCastleWindow()
		{
			// Time scale 0.02, so marches end quickly while the rival's gatherers are still set
			// up.
			Boot.Start(0.02);
			GameServer.Player other = Neighbour(2, 0);
			using Device rival = Rival(0, 2);
			AddTile("resource", 2, 2);
			// The rival's troops gather on the field two tiles right and two tiles down. The
			// second half of the test attacks them there.
			Gather(rival, Me.X + 2, Me.Y + 2);
			OpenKingdom();
			Tap(other.X, other.Y);
			Click("kingdomTileDetails/buttonsForOtherCities/enemy/Attack");
			Boot.Shows("uiSelectMarchTroops", "startMarchButton/Label: StartMarchAttack");
			SendMaxTroops();
			// The attack request targets the neighbour's castle x.
			Assert.Equal(other.X, Sent((int)March.Type.Attack)["finishCoordinateX"].GetValue<int>());
			Assert.True(PlayerLoop.RunUntil(() => Game.Instance.UnreadReports == 1, 10));
			JsonObject report;
			lock (Boot.Server.Sync)
				report = Me.Reports.Single();
			Assert.Equal(other.Name, (string)report["details"]["defender"]["name"]);
			// Parses the server's report with SimpleJson into the client's BattleReport. This
			// checks that the client reads the target type and the winner from that same JSON.
			BattleReport read = new BattleReport(SimpleJson.JSON.Parse(report.ToJsonString()));
			Assert.Equal(ReportTargetType.Player, read.TargetType);
			// The winner string "attacker" maps to Win, and anything else maps to Defeat.
			Assert.Equal((string)report["details"]["winner"] == "attacker" ? BattleResult.Win : BattleResult.Defeat, read.IsWinner);
			// On a field the attack fights the troops gathering there: both sides have the report, the beaten gatherers go home.
			Assert.True(PlayerLoop.RunUntil(() => Cached(Me.X + 2, Me.Y + 2) is GatheringCacheResource && GameManager.Instance.PlayerMarchesInfo.Count == 0, 10));
			Tap(Me.X + 2, Me.Y + 2);
			Click("resourceGatherTileDetails/attackGatheringTroopsButton");
			SendMaxTroops();
			// A second report, and the field is cached again as a plain gather point once the
			// beaten gatherers leave.
			Assert.True(PlayerLoop.RunUntil(() => Game.Instance.UnreadReports == 2 && Cached(Me.X + 2, Me.Y + 2) is GatherPointCacheResource, 10));
			lock (Boot.Server.Sync)
				foreach (GameServer.Player side in new[] { Me, rival.Player })
					Assert.Equal("Gathering", (string)side.Reports.First(r => (string)r["type"] == "attack")["details"]["targetType"]);
		}

		[Fact]
		public void AShieldedCastleCannotBeAttackedNorScouted()
		{
			Boot.Start();
			GameServer.Player other = Neighbour(2, 0);
			lock (Boot.Server.Sync)
				other.Boosts["peaceShield"] = new JsonObject { ["finishAt"] = GameServer.J.Date(System.DateTime.UtcNow.AddHours(1)) };
			OpenKingdom();
			Tap(other.X, other.Y);
			Click("kingdomTileDetails/buttonsForOtherCities/enemy/Attack");
			// The attack is stopped before the troop selector opens. The selector must stay
			// closed.
			Boot.Shows("_UINotification", "CantAttackUserHasShieldTitle");
			Assert.False(GameManager.Instance.uiWindows.marchTroopSelector.gameObject.activeSelf);
			// Scouting needs its research too; the shield is checked first (no window opens in the modals' delay).
			Click("kingdomTileDetails/buttonsForOtherCities/enemy/Scout");
			// Boot.Span(0.8f) lets the modals' delay pass, so a scout window or a ConditionsNotMet
			// modal would have had time to open.
			Boot.Span(0.8f);
			Assert.False(GameManager.Instance.uiModals.scoutModal.gameObject.activeSelf);
			Assert.DoesNotContain("ConditionsNotMet", Show("generalModal"));
			// No attack request reached the server.
			Assert.Null(Sent((int)March.Type.Attack));
		}

		// An attack out of a shielded castle ends the shield (after the player's OK); the report tells why.
		[Fact]
		public void AnAttackEndsThePlayersShieldWithAReport()
		{
			Boot.Start(0.02);
			GameServer.Player other = Neighbour(2, 0);
			// 28800 seconds is 8 hours, and the report shows it as "8h".
			Restart(me => me.Boosts["peaceShield"] = new JsonObject { ["finishAt"] = GameServer.J.Date(System.DateTime.UtcNow.AddHours(1)), ["seconds"] = 28800 });
			Tap(other.X, other.Y);
			Click("kingdomTileDetails/buttonsForOtherCities/enemy/Attack");
			SendMaxTroops();
			// The confirmation asks before the shield is dropped. The march is sent only after OK.
			Click("generalModalWithConfirmation/okButton");
			// Two unread reports: the attack's and the shield's. The shield report, which tells
			// why it ended, is the second row in the list.
			Assert.True(PlayerLoop.RunUntil(() => Game.Instance.UnreadReports == 2, 10));
			lock (Boot.Server.Sync)
				Assert.False(Me.Boosts.ContainsKey("peaceShield"));
			Click("Mail Button");
			Click("uiMail/reportsTab");
			Click("Reports/grid/*#2");
			Boot.Shows("Report Details", "reasonLabel: You attacked " + other.Name);
			Assert.Contains("infoLabel: Your 8h shield ended", Show("Report Details"));
		}

		[Fact]
		public void NoMarchStartsWithoutTroopsOrAFreeMarchSlot()
		{
			Boot.Start(1);
			GameServer.Player other = Neighbour(3, 1);
			// Castle level 2 is set on the server and loaded by the restart. It gives one march
			// slot.
			Restart(me => me.Castle.Level = 2);
			Tap(other.X, other.Y);
			Click("kingdomTileDetails/buttonsForOtherCities/enemy/Attack");
			// With no troops selected, the start button is off, and tapping it sends nothing.
			Assert.False(GameManager.Instance.uiScripts.uiSelectMarchTroops.startMarchButton.isEnabled);
			Boot.Refused("uiSelectMarchTroops/startMarchButton");
			Assert.Null(Sent((int)March.Type.Attack));
			SendMaxTroops();
			// Max troops enable the start button, and the attack is requested.
			Assert.NotNull(Sent((int)March.Type.Attack));
			// A castle of level 2 has one march slot, taken while the march is out.
			Tap(other.X, other.Y);
			Click("kingdomTileDetails/buttonsForOtherCities/enemy/Attack");
			// At time scale 1 the first march is still out, so the only slot is taken and the
			// selector stays closed.
			Boot.Shows("generalModal", "MaxMarchCapacityReached");
			Assert.False(GameManager.Instance.uiWindows.marchTroopSelector.gameObject.activeSelf);
		}

		[Fact]
		public void GatherAFieldThenRecallTheGatherers()
		{
			// Time scale 0.1 keeps the gatherers on the field long enough to be recalled.
			Boot.Start(0.1);
			AddTile("resource", 2);
			OpenKingdom();
			Tap(Me.X + 2, Me.Y);
			Click("resourceGatherTileDetails/occupyButton");
			Boot.Shows("uiSelectMarchTroops", "startMarchButton/Label: StartMarchGather");
			SendMaxTroops();
			// Exactly one gathering is listed on the client once the march arrives.
			Assert.True(PlayerLoop.RunUntil(() => GameManager.Instance.PlayerGatheringsInfo.Count == 1, 10));
			Tap(Me.X + 2, Me.Y);
			// A gathered field's window shows a progress bar.
			Boot.Shows("resourceGatherTileDetails", "progressBarLabel: ");
			Click("resourceGatherTileDetails/recallGatheringTroopsButton");
			// The recall empties the gathering list.
			Assert.True(PlayerLoop.RunUntil(() => GameManager.Instance.PlayerGatheringsInfo.Count == 0, 10));
			// The field nobody gathers shows no gathering progress.
			Tap(Me.X + 2, Me.Y);
			// The same field now shows no owner and no progress bar.
			Assert.DoesNotContain("progressBarLabel", Boot.Shows("resourceGatherTileDetails", "owner: Unoccupied"));
			lock (Boot.Server.Sync)
				Assert.Equal("gather", (string)Me.Reports.First()["type"]);
		}

		[Fact]
		public void AttackAMonsterKillsIt()
		{
			Boot.Start();
			AddTile("monster", 2);
			GameServer.Player other = Neighbour(0, 2);
			OpenKingdom();
			Tap(Me.X + 2, Me.Y);
			Click("monsterTileDetails/attackButton");
			// The monster selector shows its stamina cost.
			Boot.Shows("uiSelectMarchTroops", "staminaLabel: StaminaCost: 2,000");
			SendMaxTroops();
			Assert.Equal(Me.X + 2, Sent((int)March.Type.AttackMonster)["finishCoordinateX"].GetValue<int>());
			Assert.True(PlayerLoop.RunUntil(() => Game.Instance.Monsters.LastKilledMonsterLevel == 1, 10));
			// After the attack, stamina stands at 8000.
			Assert.Equal(8000, Game.Instance.HeroHandler.Stamina.Amount);
			lock (Boot.Server.Sync)
				Assert.Equal("monsterAttack", (string)Me.Reports.First()["type"]);
			// The next selector, an attack on a castle, shows no stamina cost; its back button closes it.
			Tap(other.X, other.Y);
			Click("kingdomTileDetails/buttonsForOtherCities/enemy/Attack");
			// A castle attack's selector has no stamina line.
			Assert.DoesNotContain("StaminaCost", Boot.Shows("uiSelectMarchTroops", "StartMarchAttack"));
			Click("uiSelectMarchTroops/Back");
			// The Back button closes the selector without sending a march.
			Assert.True(PlayerLoop.RunUntil(() => !GameManager.Instance.uiWindows.marchTroopSelector.gameObject.activeSelf, 10));
			// The monster's report names where it stood, in the kingdom's coordinates.
			Click("Mail Button");
			Assert.True(PlayerLoop.RunUntil(() => GameManager.Instance.uiScripts.uiMail.reportMessages.Count == 1, 10));
			Click("Reports/grid/*#1");
			// The report uses the same 512-shifted x as the map labels.
			Boot.Shows("Report Details", "monsterLocation: X: " + (Me.X + 2 - 512) + "  Y: " + Me.Y);
		}

		[Fact]
		public void AMonsterAboveTheNextLevelCannotBeAttacked()
		{
			Boot.Start();
			// A level 3 monster, while no monster has been killed yet.
			AddTile("monster", 2, 0, 3);
			OpenKingdom();
			Tap(Me.X + 2, Me.Y);
			Boot.Shows("monsterTileDetails", "Defeat level 1 first");
			// No attack button is created for a monster above the next level.
			Assert.Null(GameObject.Find("monsterTileDetails/attackButton"));
		}

		// The scout costs what the watchtower (raised to level 3 while the player watches) of the castle, or of the field's
		// gatherer, asks: the price shown is the price paid; at the field it finds the gatherers.
		[Fact]
		public void ScoutAPlayerForSilver()
		{
			// At 0.02 the rival's gatherers reach the field before the scouts are sent.
			Boot.Start(0.02);
			using Device rival = Rival(0, 2);
			GameServer.Player other = rival.Player;
			AddTile("resource", 2);
			Gather(rival, Me.X + 2, Me.Y);
			// Research 10 is raised on the server before the kingdom reopens, so the client loads
			// it at the restart.
			Restart(me => me.Researches[10] = 1);
			// Three instantBuild requests on tile 7, one level each. The wait below then checks
			// that the map cache shows watchtower level 3.
			for (int level = 1; level <= 3; level++)
				rival.Request("city.cityHandler.instantBuild", new JsonObject { ["tile_id"] = 7, ["type_id"] = BuildingsTypes.WATCHTOWER });
			// Both the castle's watchtower level and the field's gathering must be in the client's
			// cache before the scout windows read their price.
			Assert.True(PlayerLoop.RunUntil(() => (Cached(other.X, other.Y) as CastleCacheResource)?.WatchtowerLevel == 3 && Cached(Me.X + 2, Me.Y) is GatheringCacheResource, 10));
			// The castle first, then the field. The same checks run for each scout button.
			foreach ((int x, int y, string scout) in new[] { (other.X, other.Y, "kingdomTileDetails/buttonsForOtherCities/enemy/Scout"), (Me.X + 2, Me.Y, "resourceGatherTileDetails/scoutGatheringTroopsButton") })
			{
				Tap(x, y);
				Click(scout);
				// Both targets show a price of 600, because the field's gatherer is the same
				// rival.
				Boot.Shows("scoutModal", "scoutCostValueLabel: [B5E121FF]600 ");
				double silver;
				int reports;
				lock (Boot.Server.Sync)
					(silver, reports) = (Me.Res[5], Me.Reports.Count);
				Click("scoutModal/scoutButton");
				Assert.Equal(y, Sent((int)March.Type.Scout)["finishCoordinateY"].GetValue<int>());
				// A new report marks the scout's return.
				Assert.True(PlayerLoop.RunUntil(() => { lock (Boot.Server.Sync) return Me.Reports.Count > reports; }, 10));
				lock (Boot.Server.Sync)
				{
					// The silver taken must be between 599 and 600, matching the price shown.
					Assert.InRange(silver - Me.Res[5], 599, 600);
					Assert.Equal("scout", (string)Me.Reports.First()["type"]);
					// The field's scout also names the rival, since the rival's troops are what it
					// finds there.
					Assert.Equal(other.Name, (string)Me.Reports.First()["details"]["scouted"]["name"]);
				}
			}
			lock (Boot.Server.Sync)
				Assert.Equal(500, GameServer.J.L(Me.Reports.First()["details"]["scouted"]["troops"]["1"]["1"]));
		}

		// A scout report opened from the Reports list shows the castle's resources and troops, a gather report the amount brought home.
		[Fact]
		public void ScoutAndGatherReportsShowWhatTheMarchesFound()
		{
			Boot.Start();
			GameServer.Player other = Neighbour(0, 2);
			AddTile("resource", 2);
			// Research 10 at level 3 this time, loaded by the restart.
			Restart(me => me.Researches[10] = 3);
			Tap(other.X, other.Y);
			Click("kingdomTileDetails/buttonsForOtherCities/enemy/Scout");
			Click("scoutModal/scoutButton");
			Tap(Me.X + 2, Me.Y);
			Click("resourceGatherTileDetails/occupyButton");
			SendMaxTroops();
			// One scout report and one gather report.
			Assert.True(PlayerLoop.RunUntil(() => Game.Instance.UnreadReports == 2, 10));
			Click("Mail Button");
			// Collects the right-hand labels of both reports into one text, so the checks below do
			// not depend on the order of the reports.
			string shown = "";
			for (int i = 1; i <= 2; i++)
			{
				// The list is waited on again after each Back, before the next row is tapped.
				Assert.True(PlayerLoop.RunUntil(() => GameManager.Instance.uiScripts.uiMail.reportMessages.Count == 2, 10));
				Click("Reports/grid/*#" + i);
				shown += Boot.Shows("Report Details", "/rightLabel: ");
				Click("Report Details/Back Button");
			}
			JsonNode scouted, gathered;
			lock (Boot.Server.Sync)
			{
				scouted = Me.Reports.Single(r => (string)r["type"] == "scout")["details"]["scouted"];
				gathered = Me.Reports.Single(r => (string)r["type"] == "gather")["details"]["resources"];
			}
			// The scout report shows the castle's silver, formatted the same way as the client
			// formats numbers.
			Assert.Contains("resourceGrid/Report Row(Clone)/rightLabel: " + Utils.FormatNumber(GameServer.J.L(scouted["resources"]["5"])), shown);
			// The estimated troops equal the neighbour's count of tier 1, type 1.
			Assert.Contains("estimatedTroopsGrid/Report Row(Clone)/rightLabel: " + Utils.FormatNumber(other.Count(1, 1)), shown);
			// The gather report holds one resource, and its amount is the one brought home.
			Assert.Contains("resourceRow/rightLabel: " + Utils.FormatNumber(GameServer.J.L(gathered.AsObject().Single().Value)), shown);
			// The gather report names the field with the kingdom-prefixed coordinates the client
			// itself builds.
			Assert.Contains("Gathering at [-][2DA3DA]" + Game.Instance.Kingdoms.GetDisplayCoordinatesWithKingdomString(new Vector2(Me.X + 2, Me.Y)), shown);
		}

		[Fact]
		public void ScoutingNeedsItsResearch()
		{
			Boot.Start();
			GameServer.Player other = Neighbour(0, 2);
			OpenKingdom();
			Tap(other.X, other.Y);
			Click("kingdomTileDetails/buttonsForOtherCities/enemy/Scout");
			// Without the research, scouting shows ConditionsNotMet and no scout modal opens.
			Boot.Shows("generalModal", "ConditionsNotMet");
			Assert.False(GameManager.Instance.uiModals.scoutModal.gameObject.activeSelf);
		}

		// A neighbour's castle tapped, its attack button, all troops: the march is on its way (at the real time scale).
		static GameServer.Player AttackANeighbour()
		{
			// Time scale 1 keeps the attack out long enough for the callers to tap and recall it.
			Boot.Start(1);
			GameServer.Player other = Neighbour(3, 1);
			OpenKingdom();
			Tap(other.X, other.Y);
			Click("kingdomTileDetails/buttonsForOtherCities/enemy/Attack");
			SendMaxTroops();
			return other;
		}

		[Fact]
		public void TapAMarchInFlightThenRecallIt()
		{
			AttackANeighbour();
			Click("Castle Button");
			// Switches back to the castle view and waits there until the march exists and is
			// active.
			Assert.True(PlayerLoop.RunUntil(() => MarchManager.Instance.Marches.Count == 1 && MarchManager.Instance.Marches[0].IsActive, 10));
			March march = MarchManager.Instance.Marches.Single();
			// Converts the march's drawn position to grid coordinates, so the tap lands where the
			// march is, not where it started.
			Vector2 drawn = GridHelperClass.Instance.WorldToGrid(march.animator.transform.localPosition);
			Tap(drawn.x, drawn.y);
			// The tap selects this exact march object.
			Assert.Same(march, GameManager.Instance.lastSelectedMarch);
			Boot.Shows("marchDetails", "userNameLabel: March: " + Game.Instance.User.Name);
			Click("marchDetails/myUserButtonsContainer/marchRecallButton");
			Click("generalModalWithConfirmation/okButton");
			lock (Boot.Server.Sync)
			{
				// The recall turns the march around on the server.
				Assert.Equal("returning", Me.Marches.Single().Phase);
				// The recall used up item 31.
				Assert.Equal(0, Me.Item("31"));
			}
		}

		// The march goes 80 tiles; its owner watches it half-way, where the map holds neither end's zone.
		[Fact]
		public void MarchListSpeedsUpThenRecallsAMarch()
		{
			Boot.Start(1);
			// Eighty tiles to the side that stays under 780, so the march is long enough to watch
			// on the way.
			GameServer.Player other = Neighbour(Me.X > 780 ? -80 : 80, 0);
			OpenKingdom();
			GoTo(other.X, other.Y);
			Tap(other.X, other.Y);
			Click("kingdomTileDetails/buttonsForOtherCities/enemy/Attack");
			SendMaxTroops();
			// Halfway between the two castles: with 600 and 680 the map goes to 640, where neither
			// castle's zone is loaded.
			GoTo((Me.X + other.X) / 2, Me.Y);
			Click("March List");
			Boot.Shows("marchMenu", "marchCoordinates: MarchingTo [S:1  X:" + (other.X - 512));
			Click("March(Clone)/button3");
			// Waits until the speed-up window lists an owned item.
			Assert.True(PlayerLoop.RunUntil(() => Show("Speed Up Items").Contains("My Item(Clone)/amount: "), 10));
			double left;
			// The time left before the speed-up, used to measure its effect.
			lock (Boot.Server.Sync)
				left = Me.Marches.Single().Job.TimeLeft;
			Click("Speed Up Items/Grid/My Item(Clone)/useButton");
			lock (Boot.Server.Sync)
			{
				// The remaining time must drop below two thirds of what it was.
				Assert.True(Me.Marches.Single().Job.TimeLeft < left / 1.5);
				Assert.Equal(0, Me.Item("32"));
				// The variable now holds the march's new real time, which the client's total time
				// must come to equal.
				left = Me.Marches.Single().Job.RealTime;
			}
			// The client's march picks up the new total time from the server.
			Assert.True(PlayerLoop.RunUntil(() => MarchManager.Instance.Marches.Single().TotalTime == left, 10));
			Click("March(Clone)/button1");
			Click("generalModalWithConfirmation/okButton");
			lock (Boot.Server.Sync)
			{
				Assert.Equal("returning", Me.Marches.Single().Phase);
				Assert.Equal(0, Me.Item("31"));
				// Recalled in time, the march leaves the neighbour without a report.
				Assert.Empty(other.Reports);
			}
		}

		// A grown city starts with two advanced teleports.
		[Fact]
		public void TeleportTheCastleToATappedEmptyTile()
		{
			Boot.Start();
			// The shield is set now, so it is active for the teleports below.
			Restart(me => me.Boosts["peaceShield"] = new JsonObject { ["finishAt"] = GameServer.J.Date(System.DateTime.UtcNow.AddHours(1)) });
			// An empty tile three tiles right and one tile down.
			int x = Me.X + 3, y = Me.Y + 1;
			Tap(x, y);
			Boot.Shows("terrainTileDetails", "NumberOfTeleportsAvailable: 2");
			Click("terrainTileDetails/teleportButton");
			Boot.Shows("generalModalWithConfirmation", "AreYouSureTeleportPopUp");
			Click("generalModalWithConfirmation/okButton");
			// The client's own user moves first, and then the server record is checked.
			Assert.True(PlayerLoop.RunUntil(() => Game.Instance.User.X == x, 10));
			lock (Boot.Server.Sync)
			{
				Assert.Equal((x, y), (Me.X, Me.Y));
				// The count of item 30 goes from 2 to 1.
				Assert.Equal(1, Me.Item("30"));
			}
			// The map shows the castle, as its owner's castle, at its new place only.
			Tap(x, y);
			Boot.Shows("kingdomTileDetails", "Owner: [/b][FFFFAAFF]" + Me.Name);
			// The old place now opens the terrain window, so the castle is no longer shown there.
			Tap(x - 3, y - 1);
			Assert.True(PlayerLoop.RunUntil(() => GameManager.Instance.uiModals.terrainTileDetails.gameObject.activeSelf, 10));
			// The second one, from a tile of the wonder's forest.
			Click("Go To Button");
			// 266 is typed, which is grid x 778 after adding 512 back.
			Boot.Type("Go To Coordinates/xInput", "266");
			Boot.Type("Go To Coordinates/yInput", "512");
			Click("Go Button");
			Tap(778, 512);
			// One teleport is left, and the window warns about the active shield.
			Boot.Shows("wonderForestTileDetails", "NumberOfTeleportsAvailable: [/b][FFFFAAFF]1");
			Boot.Shows("wonderForestTileDetails", "activeShieldWarning");
			Click("wonderForestTileDetails/teleportButton");
			Click("generalModalWithConfirmation/okButton");
			Assert.True(PlayerLoop.RunUntil(() => Game.Instance.User.X == 778, 10));
			lock (Boot.Server.Sync)
				Assert.Equal((778, 512, 0, false), (Me.X, Me.Y, Me.Item("30"), Me.Boosts.ContainsKey("peaceShield")));
		}

		[Fact]
		public void NoTeleportWithoutItsItem()
		{
			Boot.Start();
			// Item 30 is removed before the client starts again, so the teleport window loads
			// without it.
			Restart(me => me.Items.Remove("30"));
			int x = Me.X + 3, y = Me.Y + 1;
			Tap(x, y);
			Click("terrainTileDetails/teleportButton");
			Click("generalModalWithConfirmation/okButton");
			// The server is not asked; the client explains why.
			Boot.Shows("generalModal", "YouDoNotHaveATeleportItem");
			lock (Boot.Server.Sync)
				Assert.NotEqual(x, Me.X);
		}

		[Fact]
		public void NoTeleportWhileAMarchIsOut()
		{
			// Time scale 1 keeps the monster march out while the teleport is tried.
			Boot.Start(1);
			AddTile("monster", 2);
			OpenKingdom();
			Tap(Me.X + 2, Me.Y);
			Click("monsterTileDetails/attackButton");
			SendMaxTroops();
			int x = Me.X + 3;
			Tap(x, Me.Y + 1);
			Click("terrainTileDetails/teleportButton");
			Click("generalModalWithConfirmation/okButton");
			// An active march blocks the teleport.
			Boot.Shows("generalModal", "ActiveMarchesTeleportPopUp");
			lock (Boot.Server.Sync)
				Assert.NotEqual(x, Me.X);
		}

		[Fact]
		public void BookmarkATileThenEditAndDeleteIt()
		{
			Boot.Start();
			OpenKingdom();
			Tap(Me.X + 2, Me.Y);
			Click("terrainTileDetails/bookmarkButton");
			Boot.Type("bookmarksModal/nameInput", "Camp");
			// Picks the bookmark's category before confirming.
			Click("bookmarksModal/grid/Enemy");
			Click("bookmarksModal/confirmButton");
			lock (Boot.Server.Sync)
				Assert.Equal("Camp", (string)Me.Bookmarks.Single()["name"]);
			Click("Bookmarks Button");
			Boot.Shows("uiBookmarksWindow", "nameLabel: Camp");
			Click("Bookmark(Clone)/Edit");
			// Editing renames the same bookmark.
			Boot.Type("bookmarksModal/nameInput", "Old camp");
			Click("bookmarksModal/confirmButton");
			Boot.Shows("uiBookmarksWindow", "nameLabel: Old camp");
			Click("Bookmark(Clone)/Delete");
			// Deleting asks for confirmation first.
			Click("generalModalWithConfirmation/okButton");
			// The list is empty once no name label is left.
			Assert.True(PlayerLoop.RunUntil(() => !Show("uiBookmarksWindow").Contains("nameLabel"), 10));
			lock (Boot.Server.Sync)
				Assert.Empty(Me.Bookmarks);
		}

		[Fact]
		public void ABookmarkNeedsANameOfThreeLetters()
		{
			Boot.Start();
			OpenKingdom();
			Tap(Me.X + 2, Me.Y);
			Click("terrainTileDetails/bookmarkButton");
			// Two letters are one short, so confirm stays off.
			Boot.Type("bookmarksModal/nameInput", "Ca");
			Assert.False(GameManager.Instance.uiModals.bookmarksModal.confirmButton.isEnabled);
			// The refused tap adds no bookmark on the server.
			Boot.Refused("bookmarksModal/confirmButton");
			lock (Boot.Server.Sync)
				Assert.Empty(Me.Bookmarks);
		}

		[Fact]
		public void BookmarkAFieldAnotherPlayerGathers()
		{
			Boot.Start(0.02);
			using Device rival = Rival(0, 2);
			AddTile("resource", 2, 2);
			Gather(rival, Me.X + 2, Me.Y + 2);
			OpenKingdom();
			// The tap must wait until the field is cached as gathered, so that the gathered
			// field's window opens.
			Assert.True(PlayerLoop.RunUntil(() => Cached(Me.X + 2, Me.Y + 2) is GatheringCacheResource, 10));
			Tap(Me.X + 2, Me.Y + 2);
			Click("resourceGatherTileDetails/bookmarkButton");
			Boot.Type("bookmarksModal/nameInput", "Field");
			Click("bookmarksModal/confirmButton");
			lock (Boot.Server.Sync)
				Assert.Equal(Game.Instance.Kingdoms.GetGridPositionAsInt(new Vector2(Me.X + 2, Me.Y + 2)), (long)Me.Bookmarks.Single()["coordinate"]);
		}

		[Fact]
		public void TradeSendsResourcesToAnAlly()
		{
			Boot.Start();
			// Tile 2 of the city gets a marketplace, which trading needs.
			Boot.Tap("Tile 2/Collider");
			Boot.Tap("Construct Building/marketplace");
			Boot.Tap("Building Requirements/buildButton");
			Assert.True(PlayerLoop.RunUntil(() => Game.Instance.hasMarketplaceBuilding, 10));
			// The ally's device joins this alliance. Its player is then moved next to the player's
			// castle.
			GameServer.Alliance a = AllianceTests.Create("Wolves", "WLF");
			using Device ally = new Device();
			ally.Request("city.allianceHandler.join", new System.Text.Json.Nodes.JsonObject { ["id"] = a.Id });
			GameServer.Player other = ally.Player;
			lock (Boot.Server.Sync)
				(other.X, other.Y) = (Me.X + 2, Me.Y);
			Boot.Tap("Alliance Button");
			Boot.Tap("menuHolderGrid/Trade");
			Boot.Shows("marketplace/grid", "nameLabel: " + other.Name);
			Boot.Tap("marketplace/grid/" + other.Name + "/button");
			UISendResources window = GameManager.Instance.uiScripts.uiSendResources;
			Boot.Shows("uiSendResources", "destinationInfo: " + I2.Loc.ScriptLocalization.SendingResourceTo + ": [fff4b8]" + other.Name);
			// Sets the first resource slider to its end. A frame runs so the selector reads the
			// new value before the start button.
			window.resourceSelectors[0].slider.value = 1;
			PlayerLoop.RunFrame();
			Boot.Tap("uiSendResources/startMarchButton");
			System.Text.Json.Nodes.JsonObject march = Sent((int)March.Type.Trade);
			// The trade carries some of resource 1.
			Assert.True(march["resources"]["1"].GetValue<int>() > 0);
			// The march's end coordinates, read as doubles and cast, must be the ally's castle.
			Assert.Equal(new[] { other.X, other.Y }, new[] { (int)march["finishCoordinateX"].GetValue<double>(), (int)march["finishCoordinateY"].GetValue<double>() });
			// The trade report reaches the ally when the march ends.
			Assert.True(PlayerLoop.RunUntil(() => { lock (Boot.Server.Sync) return other.Reports.Count > 0; }, 10));
			lock (Boot.Server.Sync)
				Assert.Equal("trade", (string)other.Reports.First()["type"]);
		}

	}
}
