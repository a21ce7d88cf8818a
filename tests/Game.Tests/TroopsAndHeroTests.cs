// Jobs B6–B8 and D1–D4: train and heal troops, research, and the hero's skills, equipment, supplies and presets.
using System.Linq;
using UnityEngine;
using Xunit;

namespace ClientTests
{
	public class TroopsAndHeroTests
	{
		static GameServer.Player Me => Boot.Server.State.Find(Game.Instance.User.Id);

		static long Count(SimpleJson.JSONNode troops, int tier, int type) =>
			troops?[tier.ToString()] != null && troops[tier.ToString()].TryGetValue(type.ToString(), out object n) ? ConvertJson.ToUInt32(n) : 0;

		[Fact]
		public void TrainTroopsFromTheBarracks()
		{
			GameManager gm = Boot.Start();
			long before = Count(Game.Instance.UserTroops, 1, 1);
			gm.uiScripts.uiBarracks.SetBarracks();
			GameObject button = UIBarracksWindow.troopMenuEntries.First(e => e.Value.Tier == 1 && e.Value.Type == 1).Key;
			UITrainTroopsMenu menu = gm.uiScripts.uiTrainTroopsMenu;
			UICamera.Notify(button, "OnClick", null);
			Assert.True(menu.gameObject.activeSelf);
			menu.StartTrain();
			Assert.True(PlayerLoop.RunUntil(() => GameManager.isTrainingTroopsInProgress, 5));
			long ordered;
			lock (Boot.Server.Sync)
				ordered = GameServer.Server.TimerNode(Me.TrainJob)["amount"].GetValue<long>();
			Assert.True(ordered > 0);
			Assert.True(PlayerLoop.RunUntil(() => !GameManager.isTrainingTroopsInProgress, 10));
			PlayerLoop.Run(0.3f);
			Assert.Equal(before + ordered, Count(Game.Instance.UserTroops, 1, 1));
			lock (Boot.Server.Sync)
				Assert.Equal(before + ordered, Me.Count(1, 1));
		}

		[Fact]
		public void HealInjuredTroopsInTheHospital()
		{
			GameManager gm = Boot.Start();
			UIHospital hospital = gm.uiScripts.uiHospital;
			hospital.gameObject.SetActive(true);
			Assert.Equal(2, UIHospital.troopMenuEntries.Count);
			hospital.QueueAll();
			hospital.Heal();
			Assert.True(PlayerLoop.RunUntil(() => Game.Instance.HealTimer != null, 5));
			Assert.True(PlayerLoop.RunUntil(() => !GameManager.isHealingTroopsInProgress && Game.Instance.UserInjuredTroops.Count == 0, 10));
			PlayerLoop.Run(0.3f);
			Assert.Equal(0, Game.Instance.UserInjuredTroops.Count);
			lock (Boot.Server.Sync)
			{
				Assert.DoesNotContain(Me.Injured, t => t.Value > 0);
				Assert.Equal(540, Me.Count(1, 1));
			}
		}

		static UIBuildingRequirements Requirements => GameManager.Instance.uiWindows.buildingRequirements.GetComponent<UIBuildingRequirements>();

		static void Tap(Component button)
		{
			UICamera.Notify(button.gameObject, "OnClick", null);
			PlayerLoop.Run(0.2f);
		}

		// The research tree's item opens its requirements window; the header's buttons start it (timed or for gold).
		static void Research(ResearchTypes.Type type, bool instant)
		{
			Requirements.ShowResearchRequirements(type);
			UIWindow.Show(GameManager.Instance.uiWindows.buildingRequirements, true);
			PlayerLoop.Run(0.2f);
			Tap(instant ? Requirements.header.instantBuildButton : Requirements.header.buildButton);
		}

		[Fact]
		public void ResearchTimedAndForGold()
		{
			Boot.Start();
			long gold = Game.Instance.GoldAmount;
			Research(ResearchTypes.Type.Economy_Construction, false);
			Assert.Contains(Boot.Server.Requests, r => r.Route == "city.researchHandler.start");
			Assert.True(PlayerLoop.RunUntil(() => Game.Instance.Researches[(int)ResearchTypes.Type.Economy_Construction].CurrentLevel == 1 && !GameManager.isResearchInProgress, 10));
			Research(ResearchTypes.Type.Economy_FoodProduction, true);
			Assert.True(PlayerLoop.RunUntil(() => Game.Instance.Researches[(int)ResearchTypes.Type.Economy_FoodProduction].CurrentLevel == 1, 5));
			Assert.True(Game.Instance.GoldAmount < gold);
			lock (Boot.Server.Sync)
			{
				Assert.Equal(1, Me.Research(1));
				Assert.Equal(1, Me.Research(2));
				Assert.Equal(Me.Gold, Game.Instance.GoldAmount);
			}
		}

		[Fact]
		public void SpendAHeroSkillPoint()
		{
			GameManager gm = Boot.Start();
			UIHeroSkillTree tree = gm.uiWindows.uiHeroSkillTree.GetComponent<UIHeroSkillTree>();
			tree.gameObject.SetActive(true);
			UIHeroSkillItem item = tree.container.GetComponentsInChildren<UIHeroSkillItem>(true).First(i => i.skillType == HeroSkillTypes.Type.Food_Production_1);
			UICamera.Notify(item.gameObject, "OnClick", null);
			Assert.True(tree.skillDetailedView.spendPointsButton.isEnabled);
			tree.skillDetailedView.SpendPoint();
			Assert.Equal(0, Game.Instance.HeroHandler.Hero.AvailableSkillPoints);
			Assert.False(tree.skillDetailedView.spendPointsButton.isEnabled);
			tree.gameObject.SetActive(false);
			Assert.True(PlayerLoop.RunUntil(() => Boot.Server.Requests.Any(r => r.Route == "city.cityHandler.useHeroSkillPoints"), 5));
			PlayerLoop.Run(0.3f);
			lock (Boot.Server.Sync)
			{
				Assert.Equal(1, (int)Me.HeroSkills["1"]);
				Assert.Equal(0, Me.HeroSp);
			}
			Assert.Equal(1, Game.Instance.HeroHandler.Hero.GetSkillCurrentLevel(1, false, 0));
		}

		[Fact]
		public void EquipUnequipAndUpgradeHeroEquipment()
		{
			GameManager gm = Boot.Start();
			UIHeroEquipmentWindow window = gm.uiScripts.uiHeroEquipmentWindow;
			window.ShowAvailableEquipment("helmet");
			UIHeroEquipmentListing listing = window.itemsGrid.GetComponentsInChildren<UIHeroEquipmentListing>(true).Single();
			listing.OnEquipClick();
			window.gameObject.SetActive(false);
			PlayerLoop.Run(0.3f);
			lock (Boot.Server.Sync)
				Assert.True((bool)Me.Equipment.First(e => (int)e["id"] == 1)["equipped"]);
			Assert.True(Game.Instance.HeroCurrentEquipment.CurrentEquipmentItems.First(e => e.EquipmentId == 1).IsEquipped);

			window.ShowAvailableEquipment("helmet");
			listing = window.itemsGrid.GetComponentsInChildren<UIHeroEquipmentListing>(true).Single();
			listing.OnRemoveClick();
			window.gameObject.SetActive(false);
			PlayerLoop.Run(0.3f);
			lock (Boot.Server.Sync)
				Assert.False((bool)Me.Equipment.First(e => (int)e["id"] == 1)["equipped"]);

			UIUpgradeEquipmentOverlay upgrade = gm.uiScripts.uiUpgradeEquipmentOverlay;
			upgrade.ShowUpgradeOverlay(Game.Instance.HeroCurrentEquipment.CurrentEquipmentItems.First(e => e.EquipmentId == 1));
			upgrade.OnUpgradeClick();
			Assert.True(PlayerLoop.RunUntil(() => Game.Instance.HeroCurrentEquipment.CurrentEquipmentItems.First(e => e.EquipmentId == 1).CurrentLevel == 2, 10));
			lock (Boot.Server.Sync)
				Assert.Equal(2, (int)Me.Equipment.First(e => (int)e["id"] == 1)["level"]);
		}

		[Fact]
		public void EquipUpgradeAndRemoveHeroSupplies()
		{
			GameManager gm = Boot.Start();
			SuppliesItemState stock = Game.Instance.HeroCurrentSupplies.CurrentSuppliesItems.Single();
			UIEquipSuppliesConfirmationWindow confirm = gm.uiScripts.uiEquipSuppliesConfirmation;
			confirm.ShowConfirmationForItem(stock, 1);
			confirm.OnContinuePressed();
			Assert.True(PlayerLoop.RunUntil(() => Game.Instance.HeroCurrentSupplies.CurrentSuppliesItems.Any(x => x.SlotId == 1), 5));
			lock (Boot.Server.Sync)
				Assert.Contains(Me.Supplies, x => (int)x["slot"] == 1);

			gm.uiScripts.uiHeroSuppliesWindow.ShowAvailableSupplies(Game.Instance.HeroCurrentSupplies.CurrentSuppliesItems.First(x => x.SlotId == 0), 1);
			gm.uiScripts.uiHeroSuppliesWindow.itemsGrid.GetComponentsInChildren<UIHeroSuppliesListing>(true).First().OnUpgradeClick();
			gm.uiScripts.uiUpgradeSuppliesOverlay.OnUpgradeClick();
			Assert.True(PlayerLoop.RunUntil(() => Game.Instance.HeroCurrentSupplies.CurrentSuppliesItems.Any(x => x.CurrentLevel == 2 && x.SlotId == 0), 10));

			GameManager.Instance.UnequipSupply(Game.Instance.HeroCurrentSupplies.CurrentSuppliesItems.First(x => x.SlotId == 1), 1, true);
			Assert.True(PlayerLoop.RunUntil(() => !Game.Instance.HeroCurrentSupplies.CurrentSuppliesItems.Any(x => x.SlotId == 1), 5));
			lock (Boot.Server.Sync)
			{
				Assert.DoesNotContain(Me.Supplies, x => (int)x["slot"] == 1);
				Assert.Contains(Me.Supplies, x => (int)x["level"] == 2);
			}
		}

		[Fact]
		public void SaveAHeroPresetOnceTheResearchUnlocksIt()
		{
			GameManager gm = Boot.Start();
			Research(ResearchTypes.Type.HERO_PRESET_SET, true);
			Assert.True(PlayerLoop.RunUntil(() => Game.Instance.Researches[(int)ResearchTypes.Type.HERO_PRESET_SET].CurrentLevel == 1, 5));
			UIHeroPresetsWindow window = gm.uiWindows.uiHeroPresetsWindow.GetComponent<UIHeroPresetsWindow>();
			window.gameObject.SetActive(true);
			UIHeroPresetItem preset = window.presetsTable.GetComponentsInChildren<UIHeroPresetItem>(true).First();
			preset.OnSaveClick();
			Tap(gm.uiModals.generalModalWithConfirmation.okButton);
			Assert.True(PlayerLoop.RunUntil(() => Boot.Server.Requests.Any(r => r.Route == "city.presetsHandler.save"), 5));
			lock (Boot.Server.Sync)
				Assert.NotNull(Me.Presets["skills"]["1"]);
		}
	}
}
