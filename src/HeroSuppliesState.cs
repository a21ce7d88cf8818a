/*
 * Keeps the hero's supply entries and moves units between idle stock, running timers and equipped
 * slots. Each entry is matched by id and level, and SlotId 0 means unequipped. New stock is
 * created with FinishAt -1, and a positive FinishAt marks a started timer. Equipping splits one
 * unit off stock into a new timed entry, while unequipping merges matching idle timers into one.
 * Upgrades spend stock in UpgradeStarted, and FinishSupplyUpgrade puts the result back, so
 * UpgradingItem must be set before either call.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using SimpleJson;
using UnityEngine;

public class HeroSuppliesState
{
	/// <summary>
	/// Received units merge only into a level-1 entry with FinishAt -1; otherwise a new level-1
	/// entry is added.
	/// </summary>
	public void UpdateSupplyState(SuppliesItemDefinition _itemDefinition, int _ammount, int _slotId = 0)
	{
		SuppliesItemState suppliesItemState = this.CurrentSuppliesItems.FirstOrDefault((SuppliesItemState x) => x.SuppliesId == _itemDefinition.SuppliesId && x.CurrentLevel == 1 && x.FinishAt == -1);
		if (suppliesItemState == null)
		{
			suppliesItemState = new SuppliesItemState().Init(_itemDefinition.SuppliesId, 1, _ammount, _slotId, -1);
			this.CurrentSuppliesItems.Add(suppliesItemState);
		}
		else
		{
			suppliesItemState.UpdateOwnedItems(suppliesItemState.ItemsOwned + _ammount);
		}
	}

	public List<SuppliesItemState> CurrentSuppliesItems { get; private set; }

	public SuppliesItemState UpgradingItem { get; set; }

	public void ReloadEquipment(List<SuppliesItemState> _items)
	{
		this.CurrentSuppliesItems = _items;
	}

	public void UnequipSupply(SuppliesItemState _supply)
	{
		// Finds unequipped, running entries with the same id and level. FindAll returns an empty
		// list when none match.
		List<SuppliesItemState> list = this.CurrentSuppliesItems.FindAll((SuppliesItemState x) => x.SuppliesId == _supply.SuppliesId && x.CurrentLevel == _supply.CurrentLevel && x.SlotId == 0 && x.FinishAt > 0);
		// When nothing matches, the supply simply leaves its slot and keeps its timer.
		if (list == null || list.Count == 0)
		{
			_supply.SlotId = 0;
			return;
		}
		// Every other match and the unequipped supply add their remaining time to the first match
		// and are removed. For example, a first match with 100s left, another with 50s and the
		// supply with 30s leave one entry with 180s.
		int i = 1;
		while (i < list.Count)
		{
			list[0].AddCounterTime(Utils.GetRemainingTime(list[i].FinishAt));
			this.CurrentSuppliesItems.Remove(list[i]);
			i++;
		}
		list[0].AddCounterTime(Utils.GetRemainingTime(_supply.FinishAt));
		this.CurrentSuppliesItems.Remove(_supply);
	}

	public void EquipSupplyOnEmptySlot(SuppliesItemState _supply, int _slotId, int _finishAt)
	{
		// A supply whose timer already runs is only moved into the slot.
		if (_supply.FinishAt > 0)
		{
			_supply.SlotId = _slotId;
		}
		else
		{
			// A stock entry of this id and level must exist, because one unit is taken from it for
			// the new slotted entry.
			SuppliesItemState suppliesItemState = this.CurrentSuppliesItems.Find((SuppliesItemState x) => x.SuppliesId == _supply.SuppliesId && x.CurrentLevel == _supply.CurrentLevel && x.FinishAt < 0);
			this.CurrentSuppliesItems.Add(new SuppliesItemState().Init(_supply.SuppliesId, _supply.CurrentLevel, 1, _slotId, _finishAt));
			suppliesItemState.DecreaseOwnedItemsBy(1);
			// Stock that reaches zero is dropped from the list.
			if (suppliesItemState.ItemsOwned <= 0)
			{
				this.CurrentSuppliesItems.Remove(suppliesItemState);
			}
		}
	}

	public void ReplaceSupplyOnSlot(SuppliesItemState _newSupply, SuppliesItemState _oldSupply, int _slotId, int _finishAt)
	{
		// A different id or a different level means the old item is unequipped and the new one is
		// equipped as on an empty slot.
		if (_newSupply.SuppliesId != _oldSupply.SuppliesId || (_newSupply.SuppliesId == _oldSupply.SuppliesId && _newSupply.CurrentLevel != _oldSupply.CurrentLevel))
		{
			this.UnequipSupply(_oldSupply);
			this.EquipSupplyOnEmptySlot(_newSupply, _slotId, _finishAt);
		}
		else
		{
			// For the same id and level, the slotted entry keeps its place and takes the new
			// finish time, and one unit is spent from the new supply.
			_oldSupply.SetCounterTime(_finishAt);
			_newSupply.DecreaseOwnedItemsBy(1);
			if (_newSupply.ItemsOwned <= 0)
			{
				this.CurrentSuppliesItems.Remove(_newSupply);
			}
		}
	}

	public void FinishSupplyUpgrade()
	{
		if (this.UpgradingItem == null)
		{
			return;
		}
		// The upgraded item joins an idle stock entry of its level if one exists; otherwise it
		// becomes its own entry.
		SuppliesItemState suppliesItemState = this.CurrentSuppliesItems.Find((SuppliesItemState x) => x.SuppliesId == this.UpgradingItem.SuppliesId && x.CurrentLevel == this.UpgradingItem.CurrentLevel && x.SlotId == 0 && x.FinishAt <= 0);
		if (suppliesItemState != null)
		{
			suppliesItemState.IncreaseOwnedItemsBy(1);
		}
		else
		{
			this.CurrentSuppliesItems.Add(this.UpgradingItem);
		}
		this.UpgradingItem = null;
	}

	public void UpgradeStarted()
	{
		try
		{
			// Spends, from idle stock one level below the upgrading item, the quantity that
			// GetRequiredQuantity gives for that lower level. Any exception, such as from a null
			// UpgradingItem, is logged and not rethrown.
			SuppliesItemState suppliesItemState = this.CurrentSuppliesItems.Find((SuppliesItemState x) => x.SuppliesId == this.UpgradingItem.SuppliesId && x.CurrentLevel == this.UpgradingItem.CurrentLevel - 1 && x.SlotId == 0 && x.FinishAt <= 0);
			suppliesItemState?.DecreaseOwnedItemsBy(suppliesItemState.GetItemDefinition().GetRequiredQuantity(suppliesItemState.CurrentLevel));
			// Only a count of exactly zero removes the entry.
			if (suppliesItemState?.ItemsOwned == 0)
			{
				this.CurrentSuppliesItems.Remove(suppliesItemState);
			}
			if (GameManager.Instance.uiScripts.uiHeroSuppliesWindow.gameObject.activeInHierarchy)
			{
				GameManager.Instance.uiScripts.uiHeroSuppliesWindow.ReloadWindow();
			}
		}
		catch (Exception ex)
		{
			Debug.LogException(ex);
		}
	}

	public float GetEquippedBonus(Bonuses.Type bonusType)
	{
		// Sums, over the equipped entries of Game.Instance.HeroCurrentSupplies, the bonus values
		// at each entry's current level whose key equals the bonus type. Levels is 0-based, so
		// level 1 reads Levels[0].
		return Game.Instance.HeroCurrentSupplies.CurrentSuppliesItems.Where((SuppliesItemState q) => q.IsEquipped).Sum((SuppliesItemState x) => x.GetItemDefinition().Levels[x.CurrentLevel - 1].BonusesList.Where((KeyValuePair<Int32, Single> u) => u.Key == (int)bonusType).Sum((KeyValuePair<Int32, Single> i) => i.Value));
	}
}
