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
			// The avatar at the top left opens the profile; its skill points button opens the skill tree.
			UIUserProfile profile = gm.uiWindows.userProfile.GetComponent<UIUserProfile>();
			Opens(gm.uiComponents.userAvatar.gameObject, gm.uiWindows.userProfile);
			Opens(profile.heroSkillPointsButton.gameObject, gm.uiWindows.uiHeroSkillTree);
			UIHeroSkillTree tree = gm.uiWindows.uiHeroSkillTree.GetComponent<UIHeroSkillTree>();
			foreach (HeroSkillTypes.Type skill in HeroSkillTypes.HeroSkillDetails.Keys)
				Child(tree.container.transform, skill.ToString()).AddComponent<UIHeroSkillItem>().skillType = skill;
			tree.container.SetActive(true);
			Opens(Child(tree.transform, "Back Button"), null, UIWindowButton.Action.GoBack);
			tree.skillDetailedView = Child(tree.transform, "Skill Details").AddComponent<UIHeroSkillDetailView>();
			tree.skillDetailedView.gameObject.SetActive(false);
			Wire(tree.skillDetailedView.spendPointsButton, tree.skillDetailedView, "SpendPoint");
			// Equipment and supplies detail rows carry their value label.
			foreach (GameObject row in new[] { gm.uiScripts.uiUpgradeEquipmentOverlay.detailPrefab, gm.uiScripts.uiUpgradeSuppliesOverlay.detailPrefab,
				gm.uiScripts.uiHeroEquipmentWindow.equipmentListingPrefab.GetComponent<UIHeroEquipmentListing>().detailItemPrefab,
				gm.uiScripts.uiHeroSuppliesWindow.suppliesListingPrefab.GetComponent<UIHeroSuppliesListing>().detailItemPrefab })
				row.GetComponent<UIDetailRow>().rightValues = new[] { Child(row.transform, "Value").AddComponent<UILabel>() };
		}

		// A button that shows a window (or goes back), as the prefabs' window buttons do.
		static void Opens(GameObject button, UIPanel window, UIWindowButton.Action action = UIWindowButton.Action.Show)
		{
			button.SetActive(true);
			UIWindowButton open = button.AddComponent<UIWindowButton>();
			open.window = window;
			open.action = action;
		}

		// A button whose tap calls the script's handler, as the prefab wires it.
		static void Wire(UIButton button, MonoBehaviour script, string handler)
		{
			button.gameObject.SetActive(true);
			EventDelegate.Add(button.onClick, new EventDelegate(script, handler));
		}
	}
}
