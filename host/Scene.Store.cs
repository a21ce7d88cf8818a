// The start: the item, store, VIP and hero windows of the scene.
using System;
using System.Collections.Generic;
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
			overlay.moreItemsSlider.getItemButton.gameObject.SetActive(true);
			overlay.moreItemsSlider.valueInput.gameObject.SetActive(true);
			CostHolders(overlay.moreItemsSlider);
			GameObject prefabs = Root("Prefabs", false);
			GameObject marketItem = Child(prefabs.transform, "Black Market Item");
			marketItem.AddComponent<UIWidget>();
			UIItemBlackMarket marketRow = marketItem.AddComponent<UIItemBlackMarket>();
			marketRow.exclussivePurchaseButton.transform.SetParent(marketRow.exclussiveContainer.transform, false);
			marketRow.exclussivePurchaseButton.gameObject.SetActive(true);
			gm.uiScripts.uiBlackMarket.blackMarketItemPrefab = marketItem;
			gm.uiScripts.uiBlackMarket.grid = Child(gm.uiScripts.uiBlackMarket.transform, "Grid").AddComponent<UIGrid>();
			// The black market's building in the city opens it; its refresh button asks for new offers.
			UIBlackMarketBuilding marketBuilding = gm.uiScripts.uiBlackMarketBuilding;
			marketBuilding.gameObject.SetActive(true);
			Wire(marketBuilding.gameObject, marketBuilding, "ShowBlackMarketWindow");
			Wire(Child(gm.uiScripts.uiBlackMarket.transform, "Refresh Button"), gm.uiScripts.uiBlackMarket, "RefreshItems");
			Opens(Child(gm.uiScripts.uiBlackMarket.transform, "Back Button"), null, UIWindowButton.Action.GoBack);
			// The items-for-a-need window is the showItems panel itself; its rows use and buy-and-use.
			UIShowItems showItems = gm.uiWindows.showItems.gameObject.AddComponent<UIShowItems>();
			gm.uiScripts.uiShowItems = showItems;
			// The list's description sits in its large description, the VIP points' description and progress in the progress bar's holder.
			showItems.totalItems.transform.SetParent(showItems.largeDescriptionParent.transform, false);
			foreach (Component part in new Component[] { showItems.smallDescriptionLabel, showItems.leftLabel, showItems.rightLabel, showItems.progressBar })
				part.transform.SetParent(showItems.progressBarParent.transform, false);
			Child(showItems.transform, "Grid").AddComponent<UIGrid>();
			GameObject itemRow = Child(prefabs.transform, "Item");
			itemRow.AddComponent<UIWidget>();
			UIItem row = itemRow.AddComponent<UIItem>();
			row.purchaseButton.gameObject.SetActive(true);
			row.itemCost.transform.SetParent(Child(itemRow.transform, "Cost").transform, false);
			showItems.itemPrefabGetAndUse = showItems.itemPrefabUse = showItems.itemPrefabGetLarge = itemRow;
			// The items window (its button in the HUD): my items and the store, a tab of rows a category; the sub-tab
			// buttons and the two toggles show their tab as the prefab's toggled objects do.
			UIItems items = gm.uiScripts.uiItems = gm.uiWindows.items.GetComponent<UIItems>();
			Opens(Child(gm.transform, "Items Button"), gm.uiWindows.items);
			Opens(Child(items.transform, "Back Button"), null, UIWindowButton.Action.GoBack);
			items.itemPrefab = items.itemStorePrefab = itemRow;
			// A chest's row lists its contents, a row each.
			GameObject chestRow = items.resourcePackRowPrefab;
			chestRow.AddComponent<UIWidget>();
			Child(chestRow.transform, "Amount").AddComponent<UILabel>();
			Child(chestRow.transform, "Label").AddComponent<UILabel>();
			Child(chestRow.transform, "Icon").AddComponent<UISprite>();
			ItemTabs(items.transform, "My Items - Tab Content", items.myItemsToggle, items.myItems);
			ItemTabs(items.transform, "Store - Tab Content", items.storeToggle, items.storeItems);
			items.myItemsToggle.group = items.storeToggle.group = 1;
			items.myItemsToggle.startsActive = true;
			// The boosts button in the HUD opens the boost menu; a boost's row opens the items for that boost.
			UIBoostMenu boosts = gm.uiWindows.boostsWindow.GetComponent<UIBoostMenu>();
			boosts.table.gameObject.SetActive(true);
			foreach (GameObject prefab in new[] { boosts.prefab, boosts.categoryPrefab })
				prefab.AddComponent<UIWidget>();
			UIBoostMenuItem boost = boosts.prefab.AddComponent<UIBoostMenuItem>();
			Wire(boost.getItemsButton.gameObject, boost, "OpenGetItemsWindow");
			boosts.categoryPrefab.AddComponent<UIBoostCategory>();
			gm.uiScripts.boostsButton.gameObject.SetActive(true);
			Opens(gm.uiScripts.boostsButton.gameObject, gm.uiWindows.boostsWindow);
			Opens(Child(boosts.transform, "Back Button"), null, UIWindowButton.Action.GoBack);
			Opens(Child(showItems.transform, "Back Button"), null, UIWindowButton.Action.GoBack);
			// The gold button in the HUD opens the store, a row a pack with its buy button and its more button, which opens
			// the pack's details: a row a reward and the details' own buy button. Promo packs are rows of their own script.
			UIStore store = gm.uiScripts.store = gm.uiWindows.store.GetComponent<UIStore>();
			gm.uiComponents.mainGoldButton.SetActive(true);
			gm.uiComponents.mainGoldButton.AddComponent<UIGoldButton>();
			Opens(Child(store.transform, "Back Button"), null, UIWindowButton.Action.GoBack);
			store.products.grid.gameObject.SetActive(true);
			foreach (FieldInfo field in typeof(UIStoreProducts).GetFields(BindingFlags.Instance | BindingFlags.NonPublic))
				if (field.Name.StartsWith("storePack") && field.GetValue(store.products) is GameObject pack) {
					pack.AddComponent<UIWidget>();
					UIStoreIAPProduct product = pack.AddComponent<UIStoreIAPProduct>();
					product.buyButton.gameObject.SetActive(true);
					product.timerLabel.transform.SetParent(Child(pack.transform, "Timer").transform, false);
					product.moreButtonScript.gameObject.SetActive(true);
					RewardRow(product.addedRewardRow);
				}
			UIIAPDetails details = store.productDetails;
			details.grid.gameObject.SetActive(true);
			RewardRow(details.rowPrefab);
			Wire(details.buyButton, details, "BuyProduct");
			// A promo pack is a row of the store and, after login, the promo display's window over the city; its script
			// wires its own more and buy buttons (the row has no store-pack script).
			GameObject promo = Child(prefabs.transform, "Promo Pack");
			typeof(UIStoreProducts).GetField("promoPackPrefab", BindingFlags.Instance | BindingFlags.NonPublic).SetValue(store.products, promo);
			PromoPack(promo);
			UIPromoDisplay promoDisplay = gm.uiScripts.uiPromoDisplay;
			promoDisplay.gameObject.SetActive(true);
			promoDisplay.gameObject.AddComponent<UIPanel>();
			promoDisplay.overlayCollider.enabled = false;
			promoDisplay.uiPromoPack = PromoPack(Child(promoDisplay.transform, "Promo Pack"));
			promoDisplay.uiPromoPack.gameObject.SetActive(false);
			// The More menu's coupons button opens the coupon window, one of the menu's sub-windows.
			UIMoreMenu more = gm.uiScripts.uiMoreMenu;
			UIMoreWindows moreWindows = gm.uiScripts.uiMoreWindows;
			gm.uiWindows.moreWindows = moreWindows.GetComponent<UIPanel>();
			more.moreMenuListing.transform.SetParent(moreWindows.transform, false);
			more.moreMenuListing.SetActive(true);
			GameObject coupons = Child(more.moreMenuListing.transform, "Coupons");
			coupons.SetActive(false);
			UICoupon coupon = coupons.AddComponent<UICoupon>();
			coupon.couponInput.gameObject.SetActive(true);
			coupon.verifyButton.gameObject.SetActive(true);
			coupon.verifyCouponCodeStatus.gameObject.AddComponent<UIButton>();
			coupon.rewardDisplay.transform.SetParent(coupons.transform, false);
			coupon.rewardPrefab.AddComponent<UIWidget>();
			coupon.rewardPrefab.AddComponent<UIGameEventPrizeListing>();
			more.couponsButton.SetActive(true);
			EventDelegate link = new EventDelegate(more, "OpenWindow");
			link.parameters[0].value = coupons;
			EventDelegate.Add(more.couponsButton.AddComponent<UIButton>().onClick, link);
			// The VIP indicator in the HUD opens the VIP view (the activate-VIP modal): its levels, the centred level's
			// benefits, and its buttons for VIP time (activate) and points, which list the VIP items.
			UIVIPView vip = gm.uiModals.activateVIPModal.GetComponent<UIVIPView>();
			vip.levelsGrid.gameObject.SetActive(true);
			vip.benefitsGrid.gameObject.SetActive(true);
			vip.levelButtonPrefab.AddComponent<UIWidget>();
			vip.levelButtonPrefab.AddComponent<UIVIPLevelBullet>();
			vip.levelButtonPrefab.AddComponent<TweenScale>();
			vip.levelButtonPrefab.AddComponent<UICenterOnClick>();
			vip.benefitListingPrefab.AddComponent<UIWidget>();
			vip.benefitListingPrefab.AddComponent<UIBenefitListing>();
			GameObject activate = Child(vip.transform, "Activate Button");
			vip.activateVIPButtonLabel.transform.SetParent(activate.transform, false);
			Wire(activate, vip, "OpenGetTimeWindow");
			Wire(Child(vip.transform, "Points Button"), vip, "OpenGetPointsWindow");
			GameObject indicator = gm.uiScripts.uiVipIndicator.gameObject;
			indicator.SetActive(true);
			UIModalButton openVip = indicator.AddComponent<UIModalButton>();
			openVip.view = vip.gameObject;
			openVip.delayModal = 0;
			// The VIP quests tab: a row's start and collect buttons act on its own quest; a tap on the row lists its rewards.
			UIVipQuests vipQuests = gm.uiWindows.vipQuests.GetComponent<UIVipQuests>();
			vipQuests.grid.gameObject.SetActive(true);
			UIVipQuestItem vipQuest = vipQuests.vipQuestPrefab.GetComponent<UIVipQuestItem>();
			Wire(vipQuest.startQuestButton.gameObject, vipQuest, "StartVipQuest");
			Wire(vipQuest.collectQuestButton.gameObject, vipQuest, "CollectVipQuest");
			vipQuest.collectQuestButton.gameObject.SetActive(false);
			RewardsPreview(vipQuest, vipQuest.rewardsGrid, vipQuest.rewardsItemPrefab);
			Wire(vipQuests.collectAll.gameObject, vipQuests, "OnCollectAllPressed");
			UIResourcesItemsAmountSpecific topUp = gm.uiScripts.uiResourcesItemsAmountSpecific;
			topUp.moreItemsSlider = Child(topUp.transform, "More Items Slider").AddComponent<UIMoreItemsSlider>();
			topUp.moreItemsSlider.slider.gameObject.SetActive(true);
			topUp.moreItemsSlider.getItemButton.gameObject.SetActive(true);
			topUp.moreItemsSlider.valueInput.gameObject.SetActive(true);
			CostHolders(topUp.moreItemsSlider);
			topUp.myItemPrefab = itemRow;
			topUp.grid.gameObject.SetActive(true);
		}

		// The hero windows: the skill tree holds one item per skill; equipment and supplies detail rows carry their value label.
		static void Hero(GameManager gm)
		{
			// The avatar at the top left opens the profile; its skill points button opens the skill tree.
			UIUserProfile profile = gm.uiWindows.userProfile.GetComponent<UIUserProfile>();
			profile.name = "User Profile";
			GameObject avatarButton = Child(gm.transform, "Profile Button");
			gm.uiComponents.userAvatar.transform.SetParent(avatarButton.transform, false);
			Opens(avatarButton, gm.uiWindows.userProfile);
			Opens(profile.heroSkillPointsButton.gameObject, gm.uiWindows.uiHeroSkillTree);
			Opens(Child(profile.transform, "Back Button"), null, UIWindowButton.Action.GoBack);
			UIHeroSkillTree tree = gm.uiWindows.uiHeroSkillTree.GetComponent<UIHeroSkillTree>();
			foreach (HeroSkillTypes.Type skill in HeroSkillTypes.HeroSkillDetails.Keys)
				Child(tree.container.transform, skill.ToString()).AddComponent<UIHeroSkillItem>().skillType = skill;
			tree.container.SetActive(true);
			Opens(Child(tree.transform, "Back Button"), null, UIWindowButton.Action.GoBack);
			tree.skillDetailedView = Child(tree.transform, "Skill Details").AddComponent<UIHeroSkillDetailView>();
			tree.skillDetailedView.gameObject.SetActive(false);
			Wire(tree.skillDetailedView.spendPointsButton.gameObject, tree.skillDetailedView, "SpendPoint");
			// The profile shows the hero's equipment slots and supply slots; a tap on one opens its window.
			UIHeroItems heroItems = gm.uiScripts.uiHeroItems = Child(profile.transform, "Hero Items").AddComponent<UIHeroItems>();
			EquipmentSlots(heroItems.iconsVisualParent);
			UIHeroSupplies heroSupplies = Child(profile.transform, "Hero Supplies").AddComponent<UIHeroSupplies>();
			for (int slot = 1; slot <= 2; slot++) {
				GameObject icon = Child(heroSupplies.suppliesVisualParent.transform, "Supply " + slot);
				UIHeroSupply supply = icon.AddComponent<UIHeroSupply>();
				supply.levelLabel.transform.SetParent(Child(icon.transform, "Level").transform, false);
				supply.timerLabel.transform.SetParent(Child(icon.transform, "Timer").transform, false);
				supply.slotIndex = slot;
				supply.button = icon.AddComponent<UIButton>();
				Wire(icon, supply, "OnOpenEquipClick");
			}
			heroSupplies.suppliesVisualParent.SetActive(true);
			// The equipment window's rows equip, remove and upgrade their own piece; its back button commits the changes.
			UIHeroEquipmentWindow equipment = gm.uiScripts.uiHeroEquipmentWindow;
			Opens(Child(equipment.transform, "Back Button"), null, UIWindowButton.Action.GoBack);
			foreach (UIGrid grid in new[] { equipment.itemsGrid, gm.uiScripts.uiUpgradeEquipmentOverlay.itemsGrid, gm.uiScripts.uiHeroCategorySuppliesWindow.itemsGrid,
				gm.uiScripts.uiHeroSuppliesWindow.itemsGrid, gm.uiScripts.uiUpgradeSuppliesOverlay.itemsGrid })
				grid.gameObject.SetActive(true);
			UIHeroEquipmentListing listing = equipment.equipmentListingPrefab.GetComponent<UIHeroEquipmentListing>();
			Wire(listing.equipButton, listing, "OnEquipClick");
			Wire(listing.removeButton, listing, "OnRemoveClick");
			Wire(listing.upgradeButton.gameObject, listing, "OnUpgradeClick");
			UIUpgradeEquipmentOverlay upgradeEquipment = gm.uiScripts.uiUpgradeEquipmentOverlay;
			Wire(upgradeEquipment.upgradeButton.gameObject, upgradeEquipment, "OnUpgradeClick");
			Opens(Child(upgradeEquipment.transform, "Back Button"), null, UIWindowButton.Action.GoBack);
			// The supplies windows: a slot's categories, a supply's levels, the equip confirmation and the upgrade overlay.
			foreach (GameObject prefab in new[] { gm.uiScripts.uiHeroCategorySuppliesWindow.suppliesListingPrefab, gm.uiScripts.uiHeroSuppliesWindow.suppliesListingPrefab }) {
				UIHeroSuppliesListing supplies = prefab.GetComponent<UIHeroSuppliesListing>();
				Wire(supplies.equipButton, supplies, "OnEquipClick");
				Wire(supplies.quickEquipButton, supplies, "OnQuickEquipClick");
				Wire(supplies.removeButton, supplies, "OnRemoveClick");
				Wire(supplies.categoryRemoveButton, supplies, "OnRemoveClick");
				Wire(supplies.detailsButton, supplies, "OnShowDetailsClick");
				Wire(supplies.upgradeButton.gameObject, supplies, "OnUpgradeClick");
			}
			Opens(Child(gm.uiScripts.uiHeroCategorySuppliesWindow.transform, "Back Button"), null, UIWindowButton.Action.GoBack);
			Opens(Child(gm.uiScripts.uiHeroSuppliesWindow.transform, "Back Button"), null, UIWindowButton.Action.GoBack);
			UIEquipSuppliesConfirmationWindow confirm = gm.uiScripts.uiEquipSuppliesConfirmation;
			Wire(Child(confirm.transform, "Continue Button"), confirm, "OnContinuePressed");
			UIUpgradeSuppliesOverlay upgradeSupplies = gm.uiScripts.uiUpgradeSuppliesOverlay;
			Wire(upgradeSupplies.upgradeButton.gameObject, upgradeSupplies, "OnUpgradeClick");
			// The supplies an opened chest gave: a row a supply, with its name, amount and icons.
			SuppliesItemsReceivedModal received = gm.uiModals.suppliesItemsReceivedModal;
			received.itemsGrid.gameObject.SetActive(true);
			received.listItemPrefab.AddComponent<UIWidget>();
			received.listItemPrefab.AddComponent<UIDisplayAmountItem>();
			ModalButton(received.transform, "Close Button", received.gameObject, UIModalButton.ModalAction.Hide);
			// The equipment an opened chest gave, as the supplies.
			EquipmentItemsReceivedModal pieces = gm.uiModals.equipmentItemsReceivedModal;
			pieces.itemsGrid.gameObject.SetActive(true);
			pieces.listItemPrefab.AddComponent<UIWidget>();
			pieces.listItemPrefab.AddComponent<UIDisplayAmountItem>();
			ModalButton(pieces.transform, "Close Button", pieces.gameObject, UIModalButton.ModalAction.Hide);
			// The profile's preset shortcuts, and its presets button opening the presets window: a row a hero preset
			// (its own equipment slots, skills, save, equip and reset buttons), then the march presets.
			UIPresetsHolder shortcuts = Child(profile.transform, "Presets").AddComponent<UIPresetsHolder>();
			shortcuts.grid = Child(shortcuts.transform, "Grid").AddComponent<UIGrid>();
			Transform prefabs = Root("Hero Prefabs", false).transform;
			shortcuts.presetButtonPrefab = PresetButton(prefabs);
			Opens(Child(profile.transform, "Presets Button"), gm.uiWindows.uiHeroPresetsWindow);
			UIHeroPresetsWindow presets = gm.uiWindows.uiHeroPresetsWindow.GetComponent<UIHeroPresetsWindow>();
			presets.presetsTable.gameObject.SetActive(true);
			Opens(Child(presets.transform, "Back Button"), null, UIWindowButton.Action.GoBack);
			UIHeroPresetItem preset = presets.presetPrefab.AddComponent<UIHeroPresetItem>();
			presets.presetPrefab.AddComponent<UIWidget>();
			EquipmentSlots(preset.equipmentGrid.gameObject);
			Wire(preset.saveButton.gameObject, preset, "OnSaveClick");
			Wire(preset.equipButton.gameObject, preset, "OnEquipClick");
			Wire(preset.resetButton.gameObject, preset, "OnResetClick");
			Wire(preset.skillPointsButton.gameObject, preset, "OnSkillsButtonClick");
			presets.lockedPresetPrefab.AddComponent<UIWidget>();
			presets.lockedPresetPrefab.AddComponent<UIHeroPresetItem>();
			Child(presets.lockedPresetPrefab.transform, "Unlock Button").AddComponent<UIButton>();
			UIMarchPresetsList marchPresets = Child(presets.transform, "March Presets").AddComponent<UIMarchPresetsList>();
			marchPresets.grid = Child(marchPresets.transform, "Grid").AddComponent<UIGrid>();
			marchPresets.marchPresetPrefab = Child(prefabs, "marchPreset");
			marchPresets.marchPresetPrefab.AddComponent<UIWidget>();
			Wire(marchPresets.marchPresetPrefab, marchPresets.marchPresetPrefab.AddComponent<UIMarchPresetItem>(), "OnOpenPresetClick");
			// Equipment and supplies detail rows carry their value label.
			foreach (GameObject row in new[] { gm.uiScripts.uiUpgradeEquipmentOverlay.detailPrefab, gm.uiScripts.uiUpgradeSuppliesOverlay.detailPrefab,
				gm.uiScripts.uiHeroEquipmentWindow.equipmentListingPrefab.GetComponent<UIHeroEquipmentListing>().detailItemPrefab,
				gm.uiScripts.uiHeroSuppliesWindow.suppliesListingPrefab.GetComponent<UIHeroSuppliesListing>().detailItemPrefab,
				gm.uiScripts.uiHeroCategorySuppliesWindow.suppliesListingPrefab.GetComponent<UIHeroSuppliesListing>().detailItemPrefab })
				row.GetComponent<UIDetailRow>().rightValues = new[] { Child(row.transform, "Value").AddComponent<UILabel>() };
		}

		// A tab of the items window: a list a category (named as the list expects), the first one shown.
		static void ItemTabs(Transform window, string name, UIToggle toggle, object group)
		{
			GameObject tab = Child(window, name);
			string[] kinds = { "special", "resource", "speedUp", "war", "treasure" }, names = { "1. Special", "2. Resources", "3. Speed Ups", "4. War", "5. Treasures" };
			GameObject[] lists = new GameObject[5];
			for (int i = 0; i < 5; i++) {
				GameObject list = lists[i] = Child(tab.transform, names[i]);
				list.SetActive(false);
				list.AddComponent<UIPanel>();
				list.AddComponent<UIScrollView>();
				GameObject grid = Child(list.transform, "Grid");
				grid.AddComponent<UIGrid>();
				// The treasures' chest rows lay their list out as the custom grid list their code expects.
				if (i == 4)
					grid.AddComponent<UICustomGridList>();
				list.AddComponent<UIItemsTabContent>();
				group.GetType().GetField(kinds[i] + "Items").SetValue(group, list);
				UIButton button = Child(tab.transform, names[i].Substring(3) + " Button").AddComponent<UIButton>();
				group.GetType().GetField(kinds[i] + "ItemsButton").SetValue(group, button);
				EventDelegate.Add(button.onClick, () => {
					foreach (GameObject other in lists)
						other.SetActive(other == list);
				});
			}
			lists[0].SetActive(true);
			toggle.gameObject.SetActive(true);
			EventDelegate.Add(toggle.onChange, () => tab.SetActive(toggle.value));
		}

		// The hero's seven equipment slots under the parent, each opening the pieces for its slot.
		static void EquipmentSlots(GameObject parent)
		{
			foreach (HeroEquipmentState.EquipmentItemSprite slot in HeroEquipmentState.EquipmentConfigurationSettings) {
				GameObject icon = Child(parent.transform, UIHeroItems.GetIconGameObjectName(slot.Item_key, slot.SlotId));
				icon.AddComponent<BoxCollider>();
				UIHeroItem item = icon.AddComponent<UIHeroItem>();
				item.levelLabel.transform.SetParent(Child(icon.transform, "Level").transform, false);
				item.button = icon.AddComponent<UIButton>();
				Wire(icon, item, "OnOpenEquipClick");
			}
			parent.SetActive(true);
		}

		// A preset shortcut button, as the presets holders lay them out.
		static GameObject PresetButton(Transform prefabs)
		{
			GameObject button = Child(prefabs, "presetButton");
			button.AddComponent<UIWidget>();
			button.AddComponent<UIButton>();
			button.AddComponent<BoxCollider>();
			button.AddComponent<UIPresetButton>();
			return button;
		}

		// A promo pack's window: the title lists of its config (its bundle's config loads blank, so the prefab's stands), a
		// listing a reward, the timer and bonus labels in the displays the client hides, and its more and buy buttons.
		static UIPromoPack PromoPack(GameObject promo)
		{
			promo.AddComponent<UIWidget>();
			UIPromoPack pack = promo.AddComponent<UIPromoPack>();
			pack.config.specialTitle = new List<LocalDictionary>();
			pack.config.specialTitleDescription = new List<LocalDictionary>();
			pack.itemListingGrid.gameObject.SetActive(true);
			pack.itemListingPrefab.AddComponent<UIWidget>();
			pack.itemListingPrefab.AddComponent<UIPromoPackItemListing>();
			pack.timerText.transform.SetParent(pack.timerDisplay.transform, false);
			pack.bonusText.transform.SetParent(pack.bonusDisplay.transform, false);
			pack.showMoreButton.gameObject.SetActive(true);
			pack.buyPackButton.gameObject.SetActive(true);
			return pack;
		}

		// A store reward row: the reward's name, amount and icon.
		static void RewardRow(GameObject row)
		{
			row.AddComponent<UIWidget>();
			Child(row.transform, "Name").AddComponent<UILabel>();
			Child(row.transform, "Value").AddComponent<UILabel>();
			Child(row.transform, "Icon").AddComponent<UISprite>();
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
		static void Wire(GameObject button, MonoBehaviour script, string handler)
		{
			button.SetActive(true);
			EventDelegate.Add((button.GetComponent<UIButton>() ?? button.AddComponent<UIButton>()).onClick, new EventDelegate(script, handler));
		}
	}
}
