/*
 * Fills a scrolling grid with one row per received equipment item and amount, then opens the panel
 * as a modal. ShowItems clears old rows and calls AddItem for each pair. Only after every row
 * exists does it reposition the grid and reset the scroll view, so the layout covers the whole
 * list.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using I2.Loc;
using UnityEngine;

public class EquipmentItemsReceivedModal : MonoBehaviour
{
	public void ShowItems(KeyValuePair<EquipmentItemDefinition, int>[] equipmentItems)
	{
		Utils.ClearChildren(this.itemsGrid.transform);
		foreach (KeyValuePair<EquipmentItemDefinition, int> equipmentItem in equipmentItems)
		{
			this.AddItem(equipmentItem.Key, equipmentItem.Value);
		}
		this.itemsGrid.Reposition();
		this.scrollView.ResetPosition();
		UIModal.Instance.Show(base.gameObject, 0f, true);
	}

	private void AddItem(EquipmentItemDefinition equipmentDefinition, int amount)
	{
		GameObject gameObject = NGUITools.AddChild(this.itemsGrid.gameObject, this.listItemPrefab);
		UIDisplayAmountItem component = gameObject.GetComponent<UIDisplayAmountItem>();
		// The group id is the key of the first EquipmentGroups entry whose value equals the item's
		// group. With no match, FirstOrDefault yields a default pair and the id becomes 0.
		Int32 grupoID = (from x in HeroEquipmentState.EquipmentGroups
		where x.Value == equipmentDefinition.ItemGroup
		select x).FirstOrDefault<KeyValuePair<Int32, String>>().Key;
		// First throws if no sprite setting matches the item type.
		String spriteName = (from x in HeroEquipmentState.EquipmentConfigurationSettings
		where x.Item_key == equipmentDefinition.ItemType
		select x).First<HeroEquipmentState.EquipmentItemSprite>().Sprite_key;

		// The localization key is "Equipment_" followed by the type and then the group id.
		component.SetItem((ScriptLocalization.Get("Equipment_" + equipmentDefinition.ItemType + grupoID)), Utils.FormatNumber((long)amount), UIHeroItems.GetIconEquipmentSprite( spriteName, equipmentDefinition, true), UIHeroItems.GetIconBackgroundSprite(equipmentDefinition, true), String.Empty);

		Utils.StretchWidget(gameObject.GetComponent<UIWidget>(), this.scrollView.transform, 24, -24);
	}

	public UILabel titleLabel;

	public UILabel descriptionLabel;

	public UIScrollView scrollView;

	public GameObject listItemPrefab;

	public UIGrid itemsGrid;
}
