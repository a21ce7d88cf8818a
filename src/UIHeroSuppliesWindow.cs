/*
 * Lists the unequipped supplies of one type for a slot, one listing row each, with the upgrading
 * entry first, then optionally shows the window. The item and slot are stored so ReloadWindow
 * rebuilds with the same arguments.
 */
using UnityEngine;
using System.Linq;
using System.Collections.Generic;

public class UIHeroSuppliesWindow : MonoBehaviour
{
	public GameObject suppliesListingPrefab;

	public UIGrid itemsGrid; 
	public UILabel titleLabel;
	public UISprite headerIcon;
	public UIScrollView scrollView;
	public GameObject noItemsPrefab;

	private SuppliesItemState currentItemState;

	private int slotId;

	public void ReloadWindow()
	{
		ShowAvailableSupplies(currentItemState, slotId);
	}

	public void ShowAvailableSupplies (SuppliesItemState _itemState, int _slotId = 1, bool _checkInitialState = true, bool _showWindow = true) 
	{
		Utils.ClearChildren (itemsGrid.transform);

		slotId = _slotId;
		currentItemState = _itemState;
		titleLabel.text = I2.Loc.ScriptLocalization.Get (string.Format ("SupplyItem{0}", _itemState.SuppliesId));

		// Expired entries are dropped before filtering so they are not listed.
		Game.Instance.ClearExpiredSupplies ();

		//	gets items of the same type of the current one and NOT equipped
		List<SuppliesItemState> filteredItems = Game.Instance.HeroCurrentSupplies.CurrentSuppliesItems.FindAll (
			x =>  x.SuppliesId == _itemState.SuppliesId && !x.IsEquipped
		);

		//	sorts them by CurrentLevel and FinishAt descending
		List<SuppliesItemState> sortedItems = filteredItems.OrderByDescending (x => x.CurrentLevel).ThenByDescending (x => x.FinishAt).ToList ();

		// Only counts the filtered items; the upgrading entry added next does not hide this
		// marker.
		NGUITools.SetActive (noItemsPrefab, sortedItems.Count () <= 0);

		int i = 0;
		SuppliesItemState prevItemState = null;

		//	at least one item is in queue, start by that
		if (Game.Instance.HeroCurrentSupplies.UpgradingItem != null && Game.Instance.HeroCurrentSupplies.UpgradingItem.SuppliesId == _itemState.SuppliesId) {
			addSupplyItem (Game.Instance.HeroCurrentSupplies.UpgradingItem, slotId, -1, true);
		}

		while(i < sortedItems.Count()) {
			SuppliesItemState itemState = sortedItems[i];
			// A timed item followed by one of the same level is skipped, and the next item shows
			// its end time. Since the sort puts the larger end time first, e.g. [level 3 ending at
			// 500, level 3 with 0, level 2] gives two rows: the second with 500, then the level 2.
			if (itemState.FinishAt > 0 && i < sortedItems.Count () - 1 && itemState.CurrentLevel == sortedItems [i + 1].CurrentLevel) {
				prevItemState = itemState;
				i++;
			}else if (prevItemState != null) {
				addSupplyItem (itemState, slotId, prevItemState.FinishAt);
				prevItemState = null;
				i++;
			}else {
				addSupplyItem (itemState, slotId);
				i++;
			}

		}

		itemsGrid.Reposition ();

		
		// Reset after repositioning so the scroll view sees the new content size.
		scrollView.ResetPosition ();
		scrollView.UpdatePosition ();

		if (_showWindow) {
			UIWindow.Show (GetComponent<UIPanel> (), true);
		}
	}

	private void addSupplyItem (SuppliesItemState _itemState, int slotId, int _finishAt = -1, bool _isUpgrading = false)
	{
		GameObject newItem = NGUITools.AddChild (itemsGrid.gameObject, suppliesListingPrefab);
		UIHeroSuppliesListing uiListing = newItem.GetComponent<UIHeroSuppliesListing> ();
		uiListing.SetItem(_itemState, slotId, _finishAt, _isUpgrading);
		// Stretched to the scroll view width, inset 10 on each side.
		Utils.StretchWidget (newItem.GetComponent<UIWidget> (), scrollView.transform, 10, -10);
	}

	void OnDisable ()
	{

	}
}
