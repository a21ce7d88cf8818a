// Jobs D1–D4: the hero's skills, equipment, supplies and presets.
using System.Linq;
using UnityEngine;
using Xunit;

namespace ClientTests
{
	public class HeroTests
	{
		static GameServer.Player Me => Boot.Server.State.Find(Game.Instance.User.Id);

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
			TroopsTests.Research(ResearchTypes.Type.HERO_PRESET_SET, true);
			Assert.True(PlayerLoop.RunUntil(() => Game.Instance.Researches[(int)ResearchTypes.Type.HERO_PRESET_SET].CurrentLevel == 1, 5));
			UIHeroPresetsWindow window = gm.uiWindows.uiHeroPresetsWindow.GetComponent<UIHeroPresetsWindow>();
			window.gameObject.SetActive(true);
			UIHeroPresetItem preset = window.presetsTable.GetComponentsInChildren<UIHeroPresetItem>(true).First();
			preset.OnSaveClick();
			TroopsTests.Tap(gm.uiModals.generalModalWithConfirmation.okButton);
			Assert.True(PlayerLoop.RunUntil(() => Boot.Server.Requests.Any(r => r.Route == "city.presetsHandler.save"), 5));
			lock (Boot.Server.Sync)
				Assert.NotNull(Me.Presets["skills"]["1"]);
		}
	}
}
