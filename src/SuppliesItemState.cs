/*
 * Holds one supply stack: its id, level, unit count, slot and timer end, with small mutators that
 * HeroSuppliesState calls. SlotId 0 means not equipped. The definition is looked up again on each
 * call from Game.Instance.AvailableSuppliesItems.
 */
using System.Linq;

public class SuppliesItemState
{
	public int SuppliesId { get; private set; }

	public int CurrentLevel { get; private set; }

	public int ItemsOwned { get; private set; }

	public int SlotId { get; set; }

	public int FinishAt { get; private set; }

	public bool IsEquipped
	{
		get
		{
			return this.SlotId != 0;
		}
	}

	public SuppliesItemState Init(int _suppliesId, int _currentLevel, int _itemsOwned, int _slotId, int _finishAt)
	{
		this.SuppliesId = _suppliesId;
		this.CurrentLevel = _currentLevel;
		this.ItemsOwned = _itemsOwned;
		this.SlotId = _slotId;
		this.FinishAt = _finishAt;
		return this;
	}

	public void UpdateOwnedItems(int _ownedItems)
	{
		this.ItemsOwned = _ownedItems;
	}

	public bool IsUpgradeAvailable
	{
		get
		{
			int requiredQuantity = this.GetItemDefinition().GetRequiredQuantity(this.CurrentLevel);
			// Needs strictly more units than required; a requirement of 5 needs 6 owned. A
			// requirement of 0 means the maximum level.
			return requiredQuantity > 0 && this.ItemsOwned > requiredQuantity;
		}
	}

	public SuppliesItemDefinition GetItemDefinition()
	{
		// First throws when no definition has this id.
		return (from x in Game.Instance.AvailableSuppliesItems
		where x.SuppliesId == this.SuppliesId
		select x).First<SuppliesItemDefinition>();
	}

	public void Upgrade()
	{
		this.CurrentLevel++;
	}

	public void SetUpgradeStart()
	{
		// Spends the quantity needed to reach the next level.
		this.ItemsOwned -= this.GetItemDefinition().GetRequiredQuantity(this.CurrentLevel);
	}

	public void AddCounterTime(int _time)
	{
		this.FinishAt += _time;
	}

	public void SetCounterTime(int _finishAt)
	{
		this.FinishAt = _finishAt;
	}

	public void DecreaseOwnedItemsBy(int _amount)
	{
		this.ItemsOwned -= _amount;
	}

	public void IncreaseOwnedItemsBy(int _amount)
	{
		this.ItemsOwned += _amount;
	}

	public override string ToString()
	{
		return string.Format("[SuppliesItemState: SuppliesId={0}, CurrentLevel={1}, ItemsOwned={2}, IsEquipped={3}, SlotId={4}, IsUpgradeAvailable={5}]", new object[]
		{
			this.SuppliesId,
			this.CurrentLevel,
			this.ItemsOwned,
			this.IsEquipped,
			this.SlotId,
			this.IsUpgradeAvailable
		});
	}
}
