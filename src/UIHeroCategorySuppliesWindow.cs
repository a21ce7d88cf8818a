/*
 * Lists the supplies that can go into one slot. The item already in the slot comes first, followed
 * by the top-level unequipped entry of each supply id, sorted by name. Expired supplies are
 * cleared before anything is read. When nothing qualifies, a placeholder is shown instead.
 * ReloadCategories redraws the list for the last slot id.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public class UIHeroCategorySuppliesWindow : MonoBehaviour
{
	public void ReloadCategories()
	{
		Utils.ClearChildren(this.itemsGrid.transform);
		this.ShowCategories(this.slotId, true, true, null);
	}

	public void ShowCategories(int _slotID = 1, bool _checkInitialState = true, bool _showWindow = true, UIPanel _customBack = null)
	{
		Utils.ClearChildren(this.itemsGrid.transform);
		this.slotId = _slotID;
		Game.Instance.ClearExpiredSupplies();
		List<SuppliesItemState> list = Game.Instance.HeroCurrentSupplies.CurrentSuppliesItems.FindAll((SuppliesItemState x) => x.SlotId == 0);
		// Groups unequipped entries by id and keeps the first entry at each group's highest level.
		// For example, id 2 at levels 1, 3 and 3 yields the first level-3 entry.
		List<SuppliesItemState> highestLevelSupplies = list.GroupBy((SuppliesItemState x) => x.SuppliesId).Select(delegate(IGrouping<int, SuppliesItemState> group)
		{
			int maxLevel = group.Max((SuppliesItemState x) => x.CurrentLevel);
			return group.Where((SuppliesItemState x) => x.CurrentLevel == maxLevel).First<SuppliesItemState>();
		}).ToList<SuppliesItemState>().OrderBy((SuppliesItemState x) => x.GetItemDefinition().Name).ToList<SuppliesItemState>();
		// The slotted entry is found separately, since the earlier filter keeps only unequipped
		// entries.
		SuppliesItemState suppliesItemState = Game.Instance.HeroCurrentSupplies.CurrentSuppliesItems.Find((SuppliesItemState x) => x.SlotId == _slotID);
		// The placeholder appears only when the slot is empty and no unequipped entries exist.
		if (suppliesItemState == null && (highestLevelSupplies == null || highestLevelSupplies.Count == 0))
		{
			NGUITools.SetActive(this.noItemsPrefab, true);
		}
		else
		{
			NGUITools.SetActive(this.noItemsPrefab, false);
			if (suppliesItemState != null)
			{
				this.addSupplyItem(suppliesItemState, _slotID);
			}
			for (int i = 0; i < highestLevelSupplies.Count; i++)
			{
				this.addSupplyItem(highestLevelSupplies[i], _slotID);
			}
		}
		// Layout and scroll reset run after every row is added.
		this.itemsGrid.Reposition();
		this.scrollView.ResetPosition();
		this.scrollView.UpdatePosition();
		if (_showWindow)
		{
			// Without a custom back panel, the window opens with the default back handling.
			if (_customBack == null)
			{
				UIWindow.Show(base.GetComponent<UIPanel>(), true);
			}
			else
			{
				UIWindow.ShowWithCustomBack(base.GetComponent<UIPanel>(), _customBack, true);
			}
		}
	}

	private void addSupplyItem(SuppliesItemState _itemState, int _slotId)
	{
		GameObject gameObject = NGUITools.AddChild(this.itemsGrid.gameObject, this.suppliesListingPrefab);
		UIHeroSuppliesListing component = gameObject.GetComponent<UIHeroSuppliesListing>();
		component.SetCategoryItem(_itemState, _slotId, null);
		gameObject.SetActive(false);
		Utils.StretchWidget(gameObject.GetComponent<UIWidget>(), this.scrollView.transform, 10, -10);
		gameObject.SetActive(true);
	}

	public GameObject suppliesListingPrefab;

	public UIGrid itemsGrid;

	public UILabel titleLabel;

	public UISprite hearderIcon;

	public UIScrollView scrollView;

	public GameObject noItemsPrefab;

	private int slotId;
}
