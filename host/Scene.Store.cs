// The start: the item, store and hero windows of the scene.
using System;
using System.Reflection;
using UnityEngine;

namespace Host
{
	public static partial class Scene
	{
		// The item windows: their quantity sliders, the grids rows are added to, and the row prefabs (inactive assets).
		static void Store(GameManager gm)
		{
			// Purchases log to analytics once the server has answered.
			Root("_Metrics").AddComponent<MetricsManager>();
			UIBuyUseItemOverlay overlay = gm.uiScripts.uiBuyUserItemOverlay;
			overlay.moreItemsSlider = Child(overlay.transform, "More Items Slider").AddComponent<UIMoreItemsSlider>();
			overlay.moreItemsSlider.slider.gameObject.SetActive(true);
			GameObject prefabs = Root("Prefabs", false);
			GameObject marketItem = Child(prefabs.transform, "Black Market Item");
			marketItem.AddComponent<UIWidget>();
			marketItem.AddComponent<UIItemBlackMarket>();
			gm.uiScripts.uiBlackMarket.blackMarketItemPrefab = marketItem;
			gm.uiScripts.uiBlackMarket.grid = Child(gm.uiScripts.uiBlackMarket.transform, "Grid").AddComponent<UIGrid>();
			// The items-for-a-need window is the showItems panel itself; its rows use and buy-and-use.
			UIShowItems showItems = gm.uiWindows.showItems.gameObject.AddComponent<UIShowItems>();
			gm.uiScripts.uiShowItems = showItems;
			Child(showItems.transform, "Grid").AddComponent<UIGrid>();
			GameObject itemRow = Child(prefabs.transform, "Item");
			itemRow.AddComponent<UIWidget>();
			itemRow.AddComponent<UIItem>();
			showItems.itemPrefabGetAndUse = showItems.itemPrefabUse = showItems.itemPrefabGetLarge = itemRow;
			UIResourcesItemsAmountSpecific topUp = gm.uiScripts.uiResourcesItemsAmountSpecific;
			topUp.moreItemsSlider = Child(topUp.transform, "More Items Slider").AddComponent<UIMoreItemsSlider>();
			topUp.moreItemsSlider.slider.gameObject.SetActive(true);
			topUp.myItemPrefab = itemRow;
		}

		// The hero windows: the skill tree holds one item per skill; equipment and supplies detail rows carry their value label.
		static void Hero(GameManager gm)
		{
			UIHeroSkillTree tree = gm.uiWindows.uiHeroSkillTree.GetComponent<UIHeroSkillTree>();
			foreach (HeroSkillTypes.Type skill in HeroSkillTypes.HeroSkillDetails.Keys)
				Child(tree.container.transform, skill.ToString()).AddComponent<UIHeroSkillItem>().skillType = skill;
			tree.skillDetailedView = Child(tree.transform, "Skill Details").AddComponent<UIHeroSkillDetailView>();
			tree.skillDetailedView.gameObject.SetActive(false);
			// Equipment and supplies detail rows carry their value label.
			foreach (GameObject row in new[] { gm.uiScripts.uiUpgradeEquipmentOverlay.detailPrefab, gm.uiScripts.uiUpgradeSuppliesOverlay.detailPrefab,
				gm.uiScripts.uiHeroEquipmentWindow.equipmentListingPrefab.GetComponent<UIHeroEquipmentListing>().detailItemPrefab,
				gm.uiScripts.uiHeroSuppliesWindow.suppliesListingPrefab.GetComponent<UIHeroSuppliesListing>().detailItemPrefab })
				row.GetComponent<UIDetailRow>().rightValues = new[] { Child(row.transform, "Value").AddComponent<UILabel>() };
		}
	}
}
