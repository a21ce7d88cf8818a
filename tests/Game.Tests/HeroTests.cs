// Jobs D1–D4: the hero's skills, equipment, supplies and presets.
using System.Linq;
using UnityEngine;
using Xunit;

namespace ClientTests
{
	public class HeroTests
	{
		static GameServer.Player Me => Boot.Server.State.Find(Game.Instance.User.Id);

		// A player's tap on the object at the path once it shows, then frames until it is answered.
		internal static void Tap(string path) => Boot.Tap(path);

		internal static string Show(string path) => Boot.Run("show " + path);

		// The avatar opens the profile, whose skill points button opens the skill tree.
		static void OpenSkillTree()
		{
			Tap("Profile Button");
			Tap("User Profile/heroSkillPointsButton");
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
			Assert.True(PlayerLoop.RunUntil(() => Boot.Server.Requests.Any(r => r.Route == "city.cityHandler.useHeroSkillPoints"), 10));
			Boot.Shows("User Profile", "heroSkillPointsButtonLabel: 0");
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
			Boot.Refused("Skill Details/spendPointsButton");
			Assert.Contains("levelLabel: 0/5", Show("container/Research_1"));
			Tap("uiHeroSkillTree/Back Button");
			Assert.True(PlayerLoop.RunUntil(() => Boot.Server.Requests.Any(r => r.Route == "city.cityHandler.useHeroSkillPoints"), 10));
			Boot.Answered();
			Assert.Equal(2, Game.Instance.HeroHandler.Hero.AvailableSkillPoints);
			Assert.Equal(0, Game.Instance.HeroHandler.Hero.GetSkillCurrentLevel(3));
			lock (Boot.Server.Sync)
				Assert.Null(Me.HeroSkills["3"]);
		}

		// The server's record of an equipment piece.
		static System.Text.Json.Nodes.JsonObject Piece(int id)
		{
			lock (Boot.Server.Sync)
				return (System.Text.Json.Nodes.JsonObject)Me.Equipment.First(e => (int)e["id"] == id).DeepClone();
		}

		// The profile's equipment slots open the pieces for that slot; a row's buttons act on its own piece.
		[Fact]
		public void EquipRemoveAndUpgradeHeroEquipmentFromTheProfile()
		{
			// An accessory worn in the second accessory slot, which the research opens.
			Boot.Start(setUp: s =>
			{
				var ring = s.Tables.Section("config")["heroEquipment"]["set2"]["6"].DeepClone();
				ring["id"] = 7;
				ring["type"] = "Accessory";
				s.Tables.Section("config")["heroEquipment"]["set2"]["7"] = ring;
				s.Tables.Start["researches"]["36"] = 1;
				((System.Text.Json.Nodes.JsonArray)s.Tables.Start["equipment"]).Add(new System.Text.Json.Nodes.JsonObject { ["id"] = 7, ["level"] = 1, ["items"] = 0, ["equipped"] = true, ["slot"] = 2 });
			});
			Tap("Profile Button");
			Tap("iconsVisualParent/hi_helmet");
			Assert.Contains("titleLabel: Equipment_helmet1", Show("uiHeroEquipmentWindow/itemsGrid"));
			Tap("uiHeroEquipmentWindow/itemsGrid/equipmentListingPrefab(Clone)#1/equipButton");
			Tap("iconsVisualParent/hi_weapon");
			Tap("uiHeroEquipmentWindow/itemsGrid/equipmentListingPrefab(Clone)#1/equipButton");
			Assert.True(PlayerLoop.RunUntil(() => (bool)Piece(3)["equipped"], 10));
			Assert.True((bool)Piece(1)["equipped"]);
			Tap("iconsVisualParent/hi_helmet");
			Tap("uiHeroEquipmentWindow/itemsGrid/equipmentListingPrefab(Clone)#1/removeButton");
			Tap("uiHeroEquipmentWindow/Back Button");
			Assert.True(PlayerLoop.RunUntil(() => !(bool)Piece(1)["equipped"], 10));
			// The accessory, taken off and put on again in the same row, stays in its slot.
			Tap("iconsVisualParent/hi_accessory2");
			Tap("uiHeroEquipmentWindow/itemsGrid/equipmentListingPrefab(Clone)#1/removeButton");
			Tap("uiHeroEquipmentWindow/itemsGrid/equipmentListingPrefab(Clone)#1/equipButton");
			Assert.Equal(2, Game.Instance.HeroCurrentEquipment.CurrentEquipmentItems.First(e => e.EquipmentId == 7).SlotId);
			Tap("iconsVisualParent/hi_helmet");
			Tap("uiHeroEquipmentWindow/itemsGrid/equipmentListingPrefab(Clone)#1/upgradeButton");
			Assert.Contains("ownedLabel: 3 / 2", Show("uiUpgradeEquipmentOverlay"));
			Tap("uiUpgradeEquipmentOverlay/upgradeButton");
			Assert.True(PlayerLoop.RunUntil(() => Game.Instance.HeroCurrentEquipment.CurrentEquipmentItems.First(e => e.EquipmentId == 1).CurrentLevel == 2, 10));
			Assert.Equal(2, (int)Piece(1)["level"]);
		}

		// A piece without the pieces its next level needs cannot be upgraded: the overlay's button is off.
		[Fact]
		public void EquipmentWithoutEnoughPiecesIsNotUpgraded()
		{
			Boot.Start();
			Tap("Profile Button");
			Tap("iconsVisualParent/hi_weapon");
			Tap("uiHeroEquipmentWindow/itemsGrid/equipmentListingPrefab(Clone)#1/upgradeButton");
			Assert.Contains("ownedLabel: 0 / 2", Show("uiUpgradeEquipmentOverlay"));
			Assert.False(GameManager.Instance.uiScripts.uiUpgradeEquipmentOverlay.upgradeButton.isEnabled);
			Boot.Refused("uiUpgradeEquipmentOverlay/upgradeButton");
			Assert.DoesNotContain(Boot.Server.Requests, r => r.Route == "city.heroHandler.upgradeEquipment");
		}

		// An equipment chest used from my items lists the pieces it gave, until its close button.
		[Fact]
		public void AnEquipmentChestListsThePiecesItGave()
		{
			GameManager gm = Boot.Start(setUp: s => s.Tables.Start["items"]["81"] = 1);
			Tap("Items Button");
			Tap("My Items - Tab Content/Treasures Button");
			Tap("My Items - Tab Content/5. Treasures/Grid/Item(Clone)#1/useButton");
			Boot.Shows("equipmentItemsReceivedModal/itemsGrid", "label: Equipment_boots1");
			Assert.Equal(4, Game.Instance.HeroCurrentEquipment.CurrentEquipmentItems.Count);
			Tap("equipmentItemsReceivedModal/Close Button");
			Assert.True(PlayerLoop.RunUntil(() => !gm.uiModals.equipmentItemsReceivedModal.gameObject.activeInHierarchy, 10));
		}

		// The profile's supply slot opens its supplies: equip one, upgrade the stock from its details, then take it off.
		[Fact]
		public void EquipUpgradeAndRemoveHeroSuppliesFromTheProfile()
		{
			Boot.Start(0.01);
			Tap("Profile Button");
			Tap("suppliesVisualParent/Supply 1");
			Tap("uiHeroCategorySuppliesWindow/itemsGrid/suppliesListingPrefab(Clone)#1/quickEquipButton");
			Assert.Contains("titleLabel: SupplyItem1", Show("uiEquipSuppliesConfirmation"));
			Tap("uiEquipSuppliesConfirmation/Continue Button");
			Assert.True(PlayerLoop.RunUntil(() => Game.Instance.HeroCurrentSupplies.CurrentSuppliesItems.Any(x => x.SlotId == 1), 10));
			lock (Boot.Server.Sync)
				Assert.Contains(Me.Supplies, x => (int)x["slot"] == 1);
			Tap("uiHeroCategorySuppliesWindow/Back Button");
			Tap("suppliesVisualParent/Supply 1");
			Tap("uiHeroCategorySuppliesWindow/itemsGrid/suppliesListingPrefab(Clone)#2/detailsButton");
			Tap("uiHeroSuppliesWindow/itemsGrid/suppliesListingPrefab(Clone)#1/upgradeButton");
			Assert.Contains("ownedLabel: 4 / 4", Show("uiUpgradeSuppliesOverlay"));
			Tap("uiUpgradeSuppliesOverlay/upgradeButton");
			Assert.True(PlayerLoop.RunUntil(() => Game.Instance.HeroCurrentSupplies.CurrentSuppliesItems.Any(x => x.CurrentLevel == 2 && x.SlotId == 0), 10));
			// The upgrade took the player back to the city.
			Tap("Profile Button");
			Tap("suppliesVisualParent/Supply 1");
			Assert.Contains("levelLabel: Level 2", Show("uiHeroCategorySuppliesWindow/itemsGrid"));
			Tap("uiHeroCategorySuppliesWindow/itemsGrid/suppliesListingPrefab(Clone)#1/categoryRemoveButton");
			Assert.True(PlayerLoop.RunUntil(() => !Game.Instance.HeroCurrentSupplies.CurrentSuppliesItems.Any(x => x.SlotId == 1), 10));
			lock (Boot.Server.Sync)
			{
				Assert.DoesNotContain(Me.Supplies, x => (int)x["slot"] == 1);
				Assert.Contains(Me.Supplies, x => (int)x["level"] == 2);
			}
		}

		// A supply equipped from its details is taken off the count the details show.
		[Fact]
		public void ASupplyEquippedFromItsDetailsLeavesTheirCount()
		{
			Boot.Start();
			Tap("Profile Button");
			Tap("suppliesVisualParent/Supply 1");
			Tap("uiHeroCategorySuppliesWindow/itemsGrid/suppliesListingPrefab(Clone)#1/detailsButton");
			Assert.Contains("ownedLabel: 5 / 4", Show("uiHeroSuppliesWindow/itemsGrid"));
			Tap("uiHeroSuppliesWindow/itemsGrid/suppliesListingPrefab(Clone)#1/equipButton");
			Tap("uiEquipSuppliesConfirmation/Continue Button");
			Assert.True(PlayerLoop.RunUntil(() => Game.Instance.HeroCurrentSupplies.CurrentSuppliesItems.Any(x => x.SlotId == 1), 10));
			Assert.Contains("ownedLabel: 4 / 4", Show("uiHeroSuppliesWindow/itemsGrid"));
		}

		const string PresetRow = "presetsTable/presetPrefab(Clone)#1/";

		// A hero preset from the profile's presets window: two pieces and two skill points, saved, equipped from the
		// profile's shortcut (with the equip item), then reset from its row (with the reset item).
		[Fact]
		public void SaveEquipAndResetAHeroPreset()
		{
			Boot.Start();
			Tap("Profile Button");
			Tap("User Profile/Presets Button");
			Tap(PresetRow + "equipmentGrid/hi_helmet");
			Tap("uiHeroEquipmentWindow/itemsGrid/equipmentListingPrefab(Clone)#1/equipButton");
			Tap(PresetRow + "equipmentGrid/hi_weapon");
			Tap("uiHeroEquipmentWindow/itemsGrid/equipmentListingPrefab(Clone)#1/equipButton");
			Tap(PresetRow + "skillPointsButton");
			Tap("container/Food_Production_1");
			Tap("Skill Details/spendPointsButton");
			Tap("Skill Details/spendPointsButton");
			Tap("uiHeroSkillTree/Back Button");
			Assert.Contains("hi_weapon/Level/levelLabel: LEVEL 1", Show("uiHeroPresetsWindow/presetsTable"));
			Tap(PresetRow + "saveButton");
			Assert.Contains("EquipmentOrSkillsMissingNotification", Show("generalModalWithConfirmation"));
			Tap("generalModalWithConfirmation/okButton");
			Assert.True(PlayerLoop.RunUntil(() => Boot.Server.Requests.Any(r => r.Route == "city.presetsHandler.save"), 10));
			Boot.Answered();
			lock (Boot.Server.Sync)
			{
				Assert.Equal("2", (string)Me.Presets["skills"]["1"]["preset"]["1"]);
				Assert.Equal(2, ((System.Text.Json.Nodes.JsonObject)Me.Presets["equipment"]["1"]["preset"]).Count);
			}
			Tap("User Profile/Presets/Grid/presetButton(Clone)#1");
			Tap("generalModalWithConfirmation/okButton");
			Assert.True(PlayerLoop.RunUntil(() => Game.Instance.HeroHandler.Hero.GetSkillCurrentLevel(1) == 2, 10));
			Assert.Contains(Game.Instance.HeroCurrentEquipment.CurrentEquipmentItems, e => e.EquipmentId == 3 && e.IsEquipped);
			// The preset's two points are spent from the two the hero had.
			Assert.True(PlayerLoop.RunUntil(() => { lock (Boot.Server.Sync) return Me.HeroSp == 0 && (int)Me.HeroSkills["1"] == 2; }, 10));
			Assert.True(PlayerLoop.RunUntil(() => Game.Instance.HeroHandler.Hero.AvailableSkillPoints == 0, 10));
			// At the next start the pieces are still on and the saved preset shows its pieces.
			Boot.Relaunch();
			Assert.Contains(Game.Instance.HeroCurrentEquipment.CurrentEquipmentItems, e => e.EquipmentId == 3 && e.IsEquipped);
			Tap("Profile Button");
			Tap("User Profile/Presets Button");
			Assert.Contains("hi_weapon/Level/levelLabel: LEVEL 1", Show("uiHeroPresetsWindow/presetsTable"));
			Tap(PresetRow + "resetButton");
			Tap("generalModalWithConfirmation/okButton");
			lock (Boot.Server.Sync)
			{
				Assert.Null(Me.Presets["skills"]["1"]);
				Assert.Equal(0, Me.Item("92"));
				Assert.Equal(0, Me.Item("94"));
			}
		}

		// A march preset: amounts typed into the troop selector's rows and the lord, saved, read back after a new start,
		// then loaded into a march by the selector's preset button.
		[Fact]
		public void SaveAMarchPresetAndLoadItIntoAMarch()
		{
			Boot.Start(0.1);
			Tap("Profile Button");
			Tap("User Profile/Presets Button");
			Tap("March Presets/Grid/marchPreset(Clone)#1");
			Boot.Type("uiSelectMarchTroops/grid/8_1/selectedNrOfSoldiersLabel", "120");
			Boot.Type("uiSelectMarchTroops/grid/8_2/selectedNrOfSoldiersLabel", "30");
			Assert.Contains("marchSizeLabel: 150 / 2,500", Show("uiSelectMarchTroops"));
			Tap("uiSelectMarchTroops/lordSelectorHolder");
			Tap("uiSelectMarchTroops/savePresetButton");
			Assert.True(PlayerLoop.RunUntil(() => Boot.Server.Requests.Any(r => r.Route == "city.presetsHandler.save"), 10));
			Boot.Answered();
			Boot.Relaunch();
			Tap("Profile Button");
			Tap("User Profile/Presets Button");
			Assert.Contains("presetName: MarchPreset 1", Show("uiHeroPresetsWindow/March Presets"));

			GameServer.Player other;
			lock (Boot.Server.Sync)
			{
				other = Boot.Server.State.NewPlayer("second-device");
				other.X = Me.X + 2;
				other.Y = Me.Y;
			}
			Tap("uiHeroPresetsWindow/Back Button");
			Tap("User Profile/Back Button");
			MapTests.OpenKingdom();
			MapTests.Tap(other.X, other.Y);
			Tap("kingdomTileDetails/buttonsForOtherCities/enemy/Attack");
			Boot.Shows("uiSelectMarchTroops/grid/8_1", "availableNrOfSoldiersLabel: 500");
			Tap("marchPresetHolder/Grid/presetButton(Clone)#1");
			Assert.Contains("availableNrOfSoldiersLabel: 380", Show("uiSelectMarchTroops/grid/8_1"));
			Assert.Contains("marchSizeLabel: 150", Show("uiSelectMarchTroops"));
			// The preset takes the lord along: he marches.
			Tap("uiSelectMarchTroops/startMarchButton");
			Assert.True(PlayerLoop.RunUntil(() => Game.Instance.HeroHandler.Hero.Status == Hero.HeroStatus.InMarch, 10));
		}

		// A saved march preset is reset from its selector with the reset item, which frees the slot; one reset elsewhere
		// is gone at the next start.
		[Fact]
		public void AMarchPresetIsResetWithTheResetItem()
		{
			Boot.Start();
			Tap("Profile Button");
			Tap("User Profile/Presets Button");
			Tap("March Presets/Grid/marchPreset(Clone)#1");
			Boot.Type("uiSelectMarchTroops/grid/8_1/selectedNrOfSoldiersLabel", "100");
			Tap("uiSelectMarchTroops/savePresetButton");
			Boot.Answered();
			Tap("March Presets/Grid/marchPreset(Clone)#1");
			Tap("uiSelectMarchTroops/resetPresetButton");
			Tap("generalModalWithConfirmation/okButton");
			Assert.True(PlayerLoop.RunUntil(() => Game.Instance.MarchPresets.Count == 0, 10));
			lock (Boot.Server.Sync)
			{
				Assert.Null(Me.Presets["march"]["1"]);
				Assert.Equal(0, Me.Item("93"));
			}
			// Saved again, then reset on another device of the account: the next start has the slot free.
			Tap("March Presets/Grid/marchPreset(Clone)#1");
			Boot.Type("uiSelectMarchTroops/grid/8_1/selectedNrOfSoldiersLabel", "100");
			Tap("uiSelectMarchTroops/savePresetButton");
			Boot.Answered();
			lock (Boot.Server.Sync)
				((System.Text.Json.Nodes.JsonObject)Me.Presets["march"]).Remove("1");
			Boot.Relaunch();
			Assert.Empty(Game.Instance.MarchPresets);
		}

		// With no troops chosen the selector's save button stays off, so no empty preset is sent.
		[Fact]
		public void AMarchPresetWithoutTroopsCannotBeSaved()
		{
			Boot.Start();
			Tap("Profile Button");
			Tap("User Profile/Presets Button");
			Tap("March Presets/Grid/marchPreset(Clone)#1");
			Assert.False(GameManager.Instance.uiScripts.uiSelectMarchTroops.savePresetButton.isEnabled);
			Boot.Refused("uiSelectMarchTroops/savePresetButton");
			// A cleared amount chooses none of that troop.
			Boot.Type("uiSelectMarchTroops/grid/8_1/selectedNrOfSoldiersLabel", "");
			Boot.Refused("uiSelectMarchTroops/savePresetButton");
			Assert.DoesNotContain(Boot.Server.Requests, r => r.Route == "city.presetsHandler.save");
		}
	}
}
