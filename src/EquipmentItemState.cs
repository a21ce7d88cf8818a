/*
 * Tracks a player's copy of one equipment item: level, owned count, equipped flag and slot. Its
 * definition is looked up by id in Game.Instance.AvailableEquipmentItems on each call, so that
 * list must already contain the id when Init runs.
 */
using System.Linq;

public class EquipmentItemState
{
	public int EquipmentId { get; private set; }

	public int CurrentLevel { get; private set; }

	public int ItemsOwned { get; private set; }

	public bool IsEquipped { get; private set; }

	public string ItemTypeKey { get; private set; }

	public int SlotId { get; set; }

	public EquipmentItemState Init (int equipmentId, int currentLevel, int itemsOwned, bool isEquipped, int slotId)
	{
		EquipmentId = equipmentId;
		CurrentLevel = currentLevel;
		ItemsOwned = itemsOwned;
		IsEquipped = isEquipped;

		ItemTypeKey = GetItemDefinition ().ItemType;
		SlotId = slotId;

		return this;
	}

	public void UpdateOwnedItems (int ownedItems)
	{
		ItemsOwned = ownedItems;
	}

	public bool IsUpgradeAvailable {
		get {
				int requredQuantity = GetItemDefinition ().GetRequiredQuantity(CurrentLevel);
				// The owned count must be strictly greater than the requirement: with 5 required,
				// owning 5 gives false and owning 6 gives true. A requirement of 0 (max level)
				// always gives false.
				return requredQuantity > 0 && ItemsOwned > requredQuantity;

		}
	}

	public EquipmentItemDefinition GetItemDefinition ()
	{
		return Game.Instance.AvailableEquipmentItems.First (x => x.EquipmentId == EquipmentId);
	}

	public void Equip ()
	{
		IsEquipped = true;
	}

	public void Unequip ()
	{
		IsEquipped = false;
	}

	public void Upgrade ()
	{
		CurrentLevel++;
	}

	/// <summary>
	/// Deducts the count for the current level. Calling it after Upgrade would instead deduct the
	/// next level's requirement, since both read CurrentLevel.
	/// </summary>
	public void SendUpgradeStart ()
	{
		ItemsOwned -= GetItemDefinition ().GetRequiredQuantity (CurrentLevel);
	}
}
