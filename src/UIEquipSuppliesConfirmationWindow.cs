/*
 * Confirms equipping a supply into a slot. ShowConfirmationForItem picks the entry to equip and
 * the entry already in the slot, then fills the labels for one of three cases: an empty slot, the
 * same item and level, or a different item. OnContinuePressed passes the stored pair and slot to
 * GameManager.EquipSupply, so it relies on ShowConfirmationForItem having run first.
 */
using System;
using System.Linq;
using I2.Loc;
using UnityEngine;

public class UIEquipSuppliesConfirmationWindow : MonoBehaviour
{
	public void ShowConfirmationForItem(SuppliesItemState _supply, int _slotId, bool _showWindow = true)
	{
		// An unequipped, running timer of the same id and level is preferred. If one exists, the
		// dialog is skipped and the equip proceeds at once.
		this.newSupply = (from x in Game.Instance.HeroCurrentSupplies.CurrentSuppliesItems
		where x.SuppliesId == _supply.SuppliesId && x.CurrentLevel == _supply.CurrentLevel && x.SlotId == 0 && x.FinishAt > 0
		select x).FirstOrDefault<SuppliesItemState>();
		this.slotId = _slotId;
		// oldSupplyOnSlot stays null when the slot is empty.
		this.oldSupplyOnSlot = Game.Instance.HeroCurrentSupplies.CurrentSuppliesItems.FirstOrDefault((SuppliesItemState x) => x.SlotId == _slotId);
		if (this.newSupply == null)
		{
			// Otherwise any unequipped entry of that id and level is used.
			this.newSupply = (from x in Game.Instance.HeroCurrentSupplies.CurrentSuppliesItems
			where x.SuppliesId == _supply.SuppliesId && x.CurrentLevel == _supply.CurrentLevel && x.SlotId == 0
			select x).FirstOrDefault<SuppliesItemState>();
		}
		else
		{
			this.OnContinuePressed();
			return;
		}
		this.levelLabel.text = string.Format("{0} {1}", ScriptLocalization.Level, _supply.CurrentLevel);
		this.titleLabel.text = ScriptLocalization.Get("SupplyItem" + _supply.SuppliesId);
		this.itemIcon.spriteName = UIHeroSupplies.GetIconSupplySprite(_supply.SuppliesId);
		if (this.oldSupplyOnSlot == null)
		{
			// The level index is CurrentLevel - 1 because Levels is 0-based.
			string realTime = Utils.FormatTime(this.newSupply.GetItemDefinition().GetRealTimeForLevel(this.newSupply.CurrentLevel - 1));
			this.description_1_Label.text = ScriptLocalization.EquipSupplyPopupNormalText1.Replace("{REAL_TIME}", realTime);
			this.description_2_Label.text = ScriptLocalization.EquipSupplyPopupNormalText2;
		}
		else if (this.oldSupplyOnSlot.SuppliesId == _supply.SuppliesId && this.oldSupplyOnSlot.CurrentLevel == _supply.CurrentLevel)
		{
			this.description_1_Label.text = ScriptLocalization.EquipSupplyPopupIdenticalText1;
			// For an identical item, the new duration is added to the slotted item's remaining
			// time; for example, 3600s plus 1200s shows 4800s.
			string sumRealTime = Utils.FormatTime(this.newSupply.GetItemDefinition().GetRealTimeForLevel(this.newSupply.CurrentLevel - 1) + Utils.GetRemainingTime(this.oldSupplyOnSlot.FinishAt));
			this.description_2_Label.text = ScriptLocalization.EquipSupplyPopupIdenticalText2.Replace("{SUM_REAL_TIME}", sumRealTime);
		}
		else
		{
			string oldItemName = ScriptLocalization.Get("SupplyItem" + this.oldSupplyOnSlot.SuppliesId);
			string oldItemLevel = this.oldSupplyOnSlot.CurrentLevel.ToString();
			string remainingTime = Utils.FormatTime(Utils.GetRemainingTime(this.oldSupplyOnSlot.FinishAt));
			string newRealTime = string.Empty;
			if (this.newSupply.FinishAt > 0)
			{
				newRealTime = Utils.FormatTime(Utils.GetRemainingTime(this.newSupply.FinishAt));
			}
			else
			{
				newRealTime = Utils.FormatTime(this.newSupply.GetItemDefinition().GetRealTimeForLevel(this.newSupply.CurrentLevel - 1));
			}
			// The placeholders in the localized texts are replaced with the old item's name, level
			// and remaining time.
			this.description_1_Label.text = ScriptLocalization.EquipSupplyPopupOtherItemText1.Replace("{ITEM_NAME}", oldItemName).Replace("{ITEM_LEVEL}", oldItemLevel).Replace("{REMAINING_TIME}", remainingTime);
			this.description_2_Label.text = ScriptLocalization.EquipSupplyPopupOtherItemText2.Replace("{REAL_TIME}", newRealTime);
		}
		// With _showWindow false, the labels are filled but the panel stays hidden.
		if (_showWindow)
		{
			UIWindow.Show(base.GetComponent<UIPanel>(), false);
		}
	}

	public void OnContinuePressed()
	{
		GameManager.Instance.EquipSupply(this.oldSupplyOnSlot, this.newSupply, this.slotId);
	}

	public UISprite itemIcon;

	public UILabel titleLabel;

	public UILabel levelLabel;

	public UILabel description_1_Label;

	public UILabel description_2_Label;

	private SuppliesItemState oldSupplyOnSlot;

	private SuppliesItemState newSupply;

	private int slotId;
}
