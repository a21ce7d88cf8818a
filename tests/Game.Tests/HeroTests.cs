// Jobs D1–D4: the hero's skills, equipment, supplies and presets.
using System.Linq;
using UnityEngine;
using Xunit;

namespace ClientTests
{
	public class HeroTests
	{
		static GameServer.Player Me => Boot.Server.State.Find(Game.Instance.User.Id);

		// A player's tap on the object at the path, then the frames that follow it.
		internal static void Tap(string path)
		{
			Assert.StartsWith("clicked", Boot.Run("click " + path));
			PlayerLoop.Run(0.2f);
		}

		internal static string Show(string path) => Boot.Run("show " + path);

		// The avatar opens the profile, whose skill points button opens the skill tree.
		static void OpenSkillTree()
		{
			Tap("userAvatar");
			Tap("userProfile/heroSkillPointsButton");
		}

		[Fact]
		public void SpendHeroSkillPointsFromTheProfile()
		{
			Boot.Start();
			OpenSkillTree();
			Assert.Contains("SkillPointsAvailable: 2", Show("uiHeroSkillTree/skillPointsLeftLabel"));
			Tap("container/Food_Production_1");
			Tap("Skill Details/spendPointsButton");
			Tap("container/Troop_Attack_1");
			Tap("Skill Details/spendPointsButton");
			Assert.Contains("levelLabel: 1/5", Show("container/Troop_Attack_1"));
			Tap("uiHeroSkillTree/Back Button");
			Assert.True(PlayerLoop.RunUntil(() => Boot.Server.Requests.Any(r => r.Route == "city.cityHandler.useHeroSkillPoints"), 5));
			PlayerLoop.Run(0.3f);
			Assert.Contains("heroSkillPointsButtonLabel: 0", Show("userProfile"));
			lock (Boot.Server.Sync)
			{
				Assert.Equal(1, (int)Me.HeroSkills["1"]);
				Assert.Equal(1, (int)Me.HeroSkills["2"]);
				Assert.Equal(0, Me.HeroSp);
			}
		}

		// With no point left the spend button is off; points the server refuses go back to the hero to spend again.
		[Fact]
		public void RefusedSkillPointsAreGivenBack()
		{
			Boot.Start();
			lock (Boot.Server.Sync)
				Me.HeroSp = 1;
			OpenSkillTree();
			Tap("container/Construction_1");
			Tap("Skill Details/spendPointsButton");
			Tap("Skill Details/spendPointsButton");
			Tap("container/Research_1");
			Assert.False(GameManager.Instance.uiWindows.uiHeroSkillTree.GetComponent<UIHeroSkillTree>().skillDetailedView.spendPointsButton.isEnabled);
			Tap("Skill Details/spendPointsButton");
			Assert.Contains("levelLabel: 0/5", Show("container/Research_1"));
			Tap("uiHeroSkillTree/Back Button");
			Assert.True(PlayerLoop.RunUntil(() => Boot.Server.Requests.Any(r => r.Route == "city.cityHandler.useHeroSkillPoints"), 5));
			PlayerLoop.Run(0.3f);
			Assert.Equal(2, Game.Instance.HeroHandler.Hero.AvailableSkillPoints);
			Assert.Equal(0, Game.Instance.HeroHandler.Hero.GetSkillCurrentLevel(3));
			lock (Boot.Server.Sync)
				Assert.Null(Me.HeroSkills["3"]);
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
