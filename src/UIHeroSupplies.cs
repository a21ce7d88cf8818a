/*
 * Fills each supply slot widget under a parent with its current state whenever this component is
 * enabled, and maps supply ids to sprite names. SetupItemsPlaceholders first clears expired
 * supplies through Game. It then checks each UIHeroSupply child, including inactive ones, for its
 * slot research. Locked slots show an unlock prompt, and unlocked ones show the item whose SlotId
 * matches the widget's slotIndex, or an empty placeholder.
 */
using UnityEngine;

public class UIHeroSupplies : MonoBehaviour
{
	public GameObject suppliesVisualParent;

	private void OnEnable()
	{
		SetupItemsPlaceholders (suppliesVisualParent);
	}

	public void SetupItemsPlaceholders(GameObject _parent)
	{
		UIHeroSupply[] heroSupplies = _parent.GetComponentsInChildren<UIHeroSupply>(true);

		if (heroSupplies == null || heroSupplies.Length == 0)
		{
			return;
		}

		Game.Instance.ClearExpiredSupplies ();

		ResearchTypes.Type research = ResearchTypes.Type.Supply_UnlockSupplySlot;

		for (int i = 0; i < heroSupplies.Length; ++i)
		{
			// Child order picks the research: the first widget uses Supply_UnlockSupplySlot and
			// the second Supply_UnlockSupplySlot2. Any later widget keeps the second value.
			switch (i)
			{
			case 0: 
				research = ResearchTypes.Type.Supply_UnlockSupplySlot;
				break;
			case 1:
				research = ResearchTypes.Type.Supply_UnlockSupplySlot2;
				break;
			}

			if (!Game.Instance.Requirements.ResearchRequirements.SuppliesSlotUnlocked(research))
			{
				heroSupplies[i].SetItemAvailableForUnlock ();
				continue;
			}

			SuppliesItemState civilianItem = Game.Instance.HeroCurrentSupplies.CurrentSuppliesItems.Find (x => x.SlotId == heroSupplies [i].slotIndex);
			if (civilianItem == null)
			{
				heroSupplies [i].SetEmpltyItem ();
			}
			else
			{
				heroSupplies [i].SetSupplyItem (civilianItem);
			}
		}
	}

	/// <summary>
	/// Returns the empty background when no definition is given, otherwise the supplies frame;
	/// cannotBeDefault is not read.
	/// </summary>
	public static string GetIconBackgroundSprite(SuppliesItemDefinition _supplyDefinition, bool cannotBeDefault = true)
	{
		if (_supplyDefinition == null)
		{
			return "item_bkg_default_empty";
		}

		return "supplies_frame";
	}

	public static string GetIconSupplySprite(int _supplyId)
	{
		string spriteName = string.Empty;
		switch (_supplyId)
		{
		case 1:
			spriteName = "bandages";
			break;
		case 2:
			spriteName = "superior_gunpowder";
			break;
		case 3:
			spriteName = "sharp_flint";
			break;
		case 4:
			spriteName = "tea_ration";
			break;
		case 5:
			spriteName = "salt_pork";
			break;
		case 6:
			spriteName = "cofee";
			break;
		case 7:
			spriteName = "gun_grease";
			break;
		case 8:
			spriteName = "weapon_cleaning_kit";
			break;
		case 9:
			spriteName = "extra_ammo";
			break;
		case 10:
			spriteName = "hardtack";
			break;
		case 11:
			spriteName = "tooth_powder";
			break;
		case 12:
			spriteName = "soap";
			break;
		case 13:
			spriteName = "tobacco";
			break;
		case 14:
			spriteName = "flour_bag";
			break;

		default:
			spriteName = "bandages";
			break;
		}

		// Ids outside 1 to 14 fall back to bandages. For example, id 4 yields
		// "supplies_tea_ration" and id 20 yields "supplies_bandages".
		return string.Format("supplies_{0}", spriteName);
	}
}
