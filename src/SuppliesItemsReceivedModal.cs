/*
 * Shows received supplies the same way as received equipment. It clears the grid, adds one row per
 * definition and amount, lays out the grid, resets scrolling and opens the panel as a modal.
 */
using System;
using System.Collections.Generic;
using I2.Loc;
using UnityEngine;

public class SuppliesItemsReceivedModal : MonoBehaviour
{
	public void ShowItems(KeyValuePair<SuppliesItemDefinition, int>[] _suppliesItems)
	{
		Utils.ClearChildren(this.itemsGrid.transform);
		foreach (KeyValuePair<SuppliesItemDefinition, int> keyValuePair in _suppliesItems)
		{
			this.addItem(keyValuePair.Key, keyValuePair.Value);
		}
		this.itemsGrid.Reposition();
		this.scrollView.ResetPosition();
		UIModal.Instance.Show(base.gameObject, 0f, true);
	}

	private void addItem(SuppliesItemDefinition _suppliesDefinition, int _amount)
	{
		GameObject gameObject = NGUITools.AddChild(this.itemsGrid.gameObject, this.listItemPrefab);
		UIDisplayAmountItem component = gameObject.GetComponent<UIDisplayAmountItem>();
		// The name comes from the localization key "SupplyItem" followed by the id; for example,
		// id 4 gives "SupplyItem4".
		component.SetItem((ScriptLocalization.Get("SupplyItem" + _suppliesDefinition.SuppliesId)), Utils.FormatNumber((long)_amount), UIHeroSupplies.GetIconSupplySprite(_suppliesDefinition.SuppliesId), UIHeroSupplies.GetIconBackgroundSprite(_suppliesDefinition, true), String.Empty);
		Utils.StretchWidget(gameObject.GetComponent<UIWidget>(), this.scrollView.transform, 24, -24);
	}

	public UILabel titleLabel;

	public UILabel descriptionLabel;

	public UIScrollView scrollView;

	public GameObject listItemPrefab;

	public UIGrid itemsGrid;
}
