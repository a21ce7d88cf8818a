// Jobs B6–B8, E3 and L5 from the player's taps: train troops in the barracks, heal them in the hospital, research in the
// university, top up a short resource with items, read a troop's stats, the power and the buffs.
using System.Linq;
using UnityEngine;
using Xunit;

namespace ClientTests
{
	public class TroopsTests
	{
		static GameServer.Player Me => CityTests.Me();

		static void Tap(string path) => CityTests.Tap(path);

		// The university's category button, then the tree's item of the research: its requirements.
		static void OpenResearch(ResearchTypes.Type type)
		{
			string category = ResearchTypes.categories[(int)type].ToString();
			Tap("Tile 5/Collider");
			Tap("University/" + category);
			Tap("Research Trees/content/" + category + "/" + type);
		}

		// A research's requirements, then Research or Instant Research.
		static void Research(ResearchTypes.Type type, bool instant)
		{
			OpenResearch(type);
			Tap(instant ? "Building Requirements/instantBuildButton" : "Building Requirements/buildButton");
		}

		static long Ordered()
		{
			lock (Boot.Server.Sync)
				return Me.TrainJob == null ? 0 : GameServer.Server.TimerNode(Me.TrainJob)["amount"].GetValue<long>();
		}

		// The barracks' row of a troop opens its train menu; the amount is typed into the menu's input. The menu is a
		// toggle that stays open from the last training, so then the first tap on a row closes it.
		static void TrainMenu(int type, string amount, bool menuLeftOpen = false)
		{
			Tap("Tile 4/Collider");
			if (menuLeftOpen)
				Tap("Barracks/Troops/Tier: 1 Type: " + type);
			Tap("Barracks/Troops/Tier: 1 Type: " + type);
			Assert.Contains("name: " + GameManager.Instance.troops.First(t => t.Tier == 1 && t.Type == type).Name, Boot.Run("show Train Troops Menu"));
			Assert.StartsWith("typed", Boot.Run("input Train Troops Menu/amount " + amount));
		}

		[Fact]
		public void TrainRangedAndCavalryInTheBarracks()
		{
			Boot.Start();
			long[] before = { Me.Count(1, 2), Me.Count(1, 3) };
			TrainMenu(2, "20");
			Assert.Contains("amount/label: 20", Boot.Run("show Train Troops Menu"));
			Tap("Train Troops Menu/trainButton");
			Assert.True(PlayerLoop.RunUntil(() => Me.Count(1, 2) == before[0] + 20 && !GameManager.isTrainingTroopsInProgress, 10));
			TrainMenu(3, "10", true);
			Tap("Train Troops Menu/trainButton");
			Assert.True(PlayerLoop.RunUntil(() => Me.Count(1, 3) == before[1] + 10 && !GameManager.isTrainingTroopsInProgress, 10));
			Boot.Answered();
			Tap("Tile 4/Collider");
			Assert.Contains("Tier: 1 Type: 3/troopAmount: " + Utils.FormatNumber(before[1] + 10), Boot.Run("show Barracks/Troops"));
		}

		// An empty amount trains the most the menu allows, a zero amount one troop.
		[Fact]
		public void AnEmptyAmountTrainsTheMostAndZeroTrainsOne()
		{
			Boot.Start();
			TrainMenu(1, "5");
			Assert.StartsWith("typed", Boot.Run("input Train Troops Menu/amount"));
			Assert.Contains("amount/label: " + Utils.FormatNumber(Game.Instance.TrainCapacity), Boot.Run("show Train Troops Menu"));
			Assert.StartsWith("typed", Boot.Run("input Train Troops Menu/amount 0"));
			Assert.Contains("amount/label: 1", Boot.Run("show Train Troops Menu"));
			Tap("Train Troops Menu/trainButton");
			Assert.True(PlayerLoop.RunUntil(() => Boot.Server.Requests.Any(r => r.Route == "city.cityHandler.startTrain"), 10));
			Assert.Equal(1, (long)Boot.Server.Requests.Single(r => r.Route == "city.cityHandler.startTrain").Body["amount"]);
		}

		// Training while a training runs offers its speed-up; an owned item from the speed-up window takes time off it.
		[Fact]
		public void TrainingWhileTrainingOffersTheSpeedUpAndAnItemTakesTimeOff()
		{
			Boot.Start(1);
			TrainMenu(1, "20");
			Tap("Train Troops Menu/trainButton");
			Assert.True(PlayerLoop.RunUntil(() => GameManager.isTrainingTroopsInProgress, 10));
			TrainMenu(2, "20", true);
			Tap("Train Troops Menu/trainButton");
			Assert.True(PlayerLoop.RunUntil(() => Boot.Run("show generalModalWithConfirmation").Contains("headerLabel: " + I2.Loc.ScriptLocalization.TrainingInProgress), 10));
			Tap("generalModalWithConfirmation/okButton");
			Assert.True(PlayerLoop.RunUntil(() => Boot.Run("show Speed Up Items").Contains("My Item(Clone)/amount: "), 10));
			Assert.Same(Game.Instance.TrainTimer, UISpeedUpItems.timerPressed);
			long left = Game.Instance.TrainTimer.TimeLeft;
			int owned = Me.Items["1"];
			Tap("Speed Up Items/Grid/My Item(Clone)#1/useButton");
			Assert.True(PlayerLoop.RunUntil(() => Game.Instance.TrainTimer.TimeLeft < left - 50, 10));
			Assert.Equal(owned - 1, Me.Items["1"]);
			Assert.Equal(20, Ordered());
			Assert.Single(Boot.Server.Requests, r => r.Route == "city.cityHandler.startTrain");
		}

		// Too little wood: Train sends nothing, the menu's wood row opens the resources top-up, where the owned wood item
		// and a bought one raise the wood; the castle upgrade's wood row, still short, opens it for the shortfall.
		[Fact]
		public void TooLittleWoodOpensTheTopUpThatUsesAndBuysWoodItems()
		{
			Boot.Start();
			long gold = Me.Gold;
			lock (Boot.Server.Sync) {
				Me.Res[ResourcesTypes.WOOD] = 0;
				Me.Items["11"] = 1;
				Boot.Server.Refresh(Me, "resources", "items");
			}
			Assert.True(PlayerLoop.RunUntil(() => Game.Instance.getResource(ResourcesTypes.WOOD).Amount == 0 && Game.Instance.Items.GetMyItems(ItemsHandler.ItemCategory.Resource).Any(i => i.Id == "11"), 10));
			Tap("Tile 4/Collider");
			Tap("Barracks/Troops/Tier: 1 Type: 1");
			Assert.Contains("woodButton/woodResourceAmount: 25/0", Boot.Run("show Train Troops Menu"));
			Boot.Refused("Train Troops Menu/trainButton");
			Tap("Train Troops Menu/resourceGrid/woodButton");
			Assert.DoesNotContain("totalCostLabel", Boot.Shows("Resources Top Up", "presetLabelValue: 25"));
			Boot.Type("Resources Top Up/More Items Slider/valueInput", "1500");
			Boot.Shows("Resources Top Up", "Resource Item(Clone)/Cost/itemCost: 30");
			Tap("Resources Top Up/More Items Slider/getItemButton");
			Assert.True(PlayerLoop.RunUntil(() => Game.Instance.getResource(ResourcesTypes.WOOD).Amount >= 2000, 10));
			Assert.Equal(0, Me.Item("11"));
			Assert.Equal(gold - 30, Me.Gold);
			Assert.DoesNotContain(Boot.Server.Requests, r => r.Route == "city.cityHandler.startTrain");
			Tap("Tile 0/Collider");
			Tap("Building Details/upgradeButton");
			Boot.Shows("Building Requirements/Requirements", " / 6,038");
			Tap("Building Requirements/Requirements/grid/0004#2");
			Boot.Shows("Resources Top Up", "presetLabelValue: 4,03");
		}

		// The train menu's info button shows the stats of the menu's troop, one troop then another.
		[Fact]
		public void TheTrainMenusInfoButtonShowsTheTroopsStats()
		{
			Boot.Start();
			Tap("Tile 4/Collider");
			foreach (int type in new[] { 1, 3 }) {
				Tap("Barracks/Troops/Tier: 1 Type: " + type);
				Tap("Train Troops Menu/Info Button");
				Boot.Shows("Troop Stats", "troopNameLabel: " + I2.Loc.ScriptLocalization.TroopsType + ": " + GameManager.Instance.troops.First(t => t.Tier == 1 && t.Type == type).Name);
				Boot.Shows("Troop Stats", "bonusRowPrefab(Clone)/Name: [121212]" + I2.Loc.ScriptLocalization.TroopResearchBonuses);
				Tap("Troop Stats/Close Button");
				Assert.True(PlayerLoop.RunUntil(() => !GameManager.Instance.uiModals.troopStats.gameObject.activeSelf, 10));
				Tap("Barracks/Troops/Tier: 1 Type: " + type);
			}
		}

		// Ten infantry healed at once for gold from the infantry's heal menu, then the rest queued and healed over time.
		[Fact]
		public void HealInstantlyAndQueuedInTheHospital()
		{
			Boot.Start();
			long gold = Me.Gold, infantry = Me.Count(1, 1), ranged = Me.Count(1, 2);
			Tap("Tile 6/Collider");
			Tap("Hospital/Injured/Tier: 1 Type: 1");
			Assert.StartsWith("typed", Boot.Run("input Heal Troops Menu/amount 10"));
			Tap("Heal Troops Menu/queueHealButton");
			Assert.Contains("selectedHealLabel: 10", Boot.Run("show detailsHolder/Hospital"));
			Tap("Hospital/instantHealButton");
			Assert.True(PlayerLoop.RunUntil(() => Me.Count(1, 1) == infantry + 10, 10));
			Assert.True(Me.Gold < gold);
			// Short of food for the other 30 infantry (upkeep eats into it), the menu's food row opens the top-up for the 200 or so
			// lacking; the owned food item makes it up.
			lock (Boot.Server.Sync) {
				Me.Res[ResourcesTypes.FOOD] = 100;
				Boot.Server.Refresh(Me, "resources");
			}
			Assert.True(PlayerLoop.RunUntil(() => Game.Instance.getResource(ResourcesTypes.FOOD).Amount <= 100, 10));
			Tap("Tile 6/Collider");
			Assert.True(PlayerLoop.RunUntil(() => Boot.Run("show detailsHolder/Hospital").Contains("progressBarLabel: 50/"), 10));
			Tap("Hospital/Injured/Tier: 1 Type: 1");
			Tap("Heal Troops Menu/resourceGrid/Food Button");
			Assert.Contains("itemNameQ: FoodResource", Boot.Shows("Resources Top Up", "presetLabelValue: 20"));
			Tap("Resources Top Up/More Items Slider/getItemButton");
			Assert.True(PlayerLoop.RunUntil(() => Game.Instance.getResource(ResourcesTypes.FOOD).Amount > 1000, 10));
			Tap("Tile 6/Collider");
			Tap("Hospital/queueAllButton");
			Assert.Contains("selectedHealLabel: 50", Boot.Run("show detailsHolder/Hospital"));
			Tap("Hospital/healButton");
			Assert.True(PlayerLoop.RunUntil(() => !GameManager.isHealingTroopsInProgress && Game.Instance.UserInjuredTroops.Count == 0, 10));
			lock (Boot.Server.Sync) {
				Assert.DoesNotContain(Me.Injured, t => t.Value > 0);
				Assert.Equal(infantry + 40, Me.Count(1, 1));
				Assert.Equal(ranged + 20, Me.Count(1, 2));
			}
		}

		// With more injured infantry than beds, the typed amount is the amount queued.
		[Fact]
		public void TheTypedHealAmountIsQueuedWhenBedsAreShort()
		{
			Boot.Start();
			lock (Boot.Server.Sync) {
				Me.Injured[(1, 1)] = 2 * Game.Instance.BuildingCapacities.GetHospitalBeds();
				Boot.Server.Refresh(Me, "injured");
			}
			Tap("Tile 6/Collider");
			Assert.True(PlayerLoop.RunUntil(() => Boot.Run("show detailsHolder/Hospital").Contains("progressBarLabel: " + Utils.FormatNumber(2 * Game.Instance.BuildingCapacities.GetHospitalBeds() + 20)), 10));
			Tap("Hospital/Injured/Tier: 1 Type: 1");
			Assert.StartsWith("typed", Boot.Run("input Heal Troops Menu/amount 10"));
			Tap("Heal Troops Menu/queueHealButton");
			Boot.Shows("detailsHolder/Hospital", "selectedHealLabel: 10\n");
		}

		// Queued troops leave the hospital while they heal, so they cannot be healed twice.
		[Fact]
		public void HealingTroopsLeaveTheHospital()
		{
			Boot.Start(1);
			Tap("Tile 6/Collider");
			Tap("Hospital/queueAllButton");
			Tap("Hospital/healButton");
			Assert.True(PlayerLoop.RunUntil(() => GameManager.isHealingTroopsInProgress && Game.Instance.UserInjuredTroops.Count == 0, 10));
			Tap("Tile 6/Collider");
			Assert.DoesNotContain("Injured/Tier", Boot.Run("show detailsHolder/Hospital"));
			lock (Boot.Server.Sync)
				Assert.Empty(Me.Injured);
		}

		// A research tree's item opens the research's requirements; Research starts it, Instant Research buys it.
		[Fact]
		public void ResearchTimedAndForGold()
		{
			Boot.Start();
			long gold = Me.Gold;
			OpenResearch(ResearchTypes.Type.Economy_Construction);
			Assert.Contains("windowTitle: " + ResearchTypes.names[1], Boot.Run("show Building Requirements"));
			Tap("Building Requirements/buildButton");
			Assert.True(PlayerLoop.RunUntil(() => Me.Research(1) == 1 && !GameManager.isResearchInProgress, 10));
			Research(ResearchTypes.Type.Military_SiegeDefense, true);
			Assert.True(PlayerLoop.RunUntil(() => Game.Instance.Researches[(int)ResearchTypes.Type.Military_SiegeDefense].CurrentLevel == 1, 10));
			Assert.Equal(1, Me.Research(28));
			Assert.True(Me.Gold < gold);
			Tap("Tile 5/Collider");
			Tap("University/Military");
			Assert.Contains("Military_SiegeDefense/levelLabel: " + I2.Loc.ScriptLocalization.Level + " 1/3", Boot.Run("show Research Trees"));
			// A research at its top level opens nothing.
			Tap("Research Trees/Back");
			Tap("University/Supply");
			Tap("Research Trees/content/Supply/" + ResearchTypes.Type.HERO_PRESET_SET);
			Assert.False(GameManager.Instance.uiWindows.buildingRequirements.gameObject.activeSelf);
		}

		// A research shows in the HUD's power and in the castle's buffs window.
		[Fact]
		public void AResearchRaisesThePowerAndItsBuff()
		{
			Boot.Start();
			uint power = Game.Instance.User.Power;
			Boot.Shows("_Game Manager/Power", "powerAmountLabel: " + Utils.FormatNumber(power));
			Research(ResearchTypes.Type.Economy_Construction, true);
			Boot.Shows("_Game Manager/Power", "powerAmountLabel: " + Utils.FormatNumber(power + 4));
			Tap("Tile 0/Collider");
			Tap("Castle/Buffs");
			Assert.True(PlayerLoop.RunUntil(() => Boot.Parts<UIBuffBonus>(GameManager.Instance).Any(b => b.bonusId == (int)Bonuses.Type.Construction && b.bonusValueLabel.text == "5%"), 10));
		}

		// A research whose tree asks for another research first is not started.
		[Fact]
		public void AResearchWaitsForTheResearchItNeeds()
		{
			Boot.Start();
			OpenResearch(ResearchTypes.Type.Supply_SuppliesActiveTime2);
			Boot.Shows("Building Requirements", "label: [FFFFAAFF][D8004CFF]" + ResearchTypes.names[31] + " " + I2.Loc.ScriptLocalization.Level + " 1");
			Boot.Refused("Building Requirements/buildButton");
			lock (Boot.Server.Sync)
				Assert.DoesNotContain(Boot.Server.Requests, r => r.Route == "city.researchHandler.start");
			Assert.Equal(0, Me.Research(32));
		}
	}
}
