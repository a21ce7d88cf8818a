/*
 * Filters special-category store items to match the kind of item the window was opened for, and
 * shows owned-versus-required counts in the title label. InitAndGetTitle must run first: it stores
 * the item in WindowData and the required count, which GetItems and UpdateItemsStatus both read.
 * While enabled, UpdateItemsStatus is subscribed to the gold-update event, so the title is
 * recoloured and recounted each time that event fires.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public class UIShowItemsHandlerSpecial : UIShowItemsHandler
{
	/// <summary>
	/// Count set by InitAndGetTitle and compared with the owned quantity to pick the title colour
	/// and fill the "owned/required" text.
	/// </summary>
	private uint itemsRequired;

	private Color validColor = new Color(0.81960785f, 0.99215686f, 0.32941177f);

	private Color errorColor = new Color(1f, 0.2784314f, 0.2784314f);

	public UIShowItemsHandlerSpecial(UILabel titleLable)
		: base(titleLable)
	{
	}

	public override void GetItems()
	{
		List<Item> storeItems = Game.Instance.Items.GetStoreItems(ItemsHandler.ItemCategory.Special);
		// A Book of War request lists both single books and packs, while the other two kinds list
		// only exact matches. If the current item matches none of the three, DisplayItems is left
		// unchanged.
		if (WindowData.CurrentItem is ItemBookOfWar)
		{
			WindowData.DisplayItems = storeItems.Where((Item i) => i is ItemBookOfWarPack || i is ItemBookOfWar).ToList();
		}
		else if (WindowData.CurrentItem is ItemGoldenScroll)
		{
			WindowData.DisplayItems = storeItems.Where((Item i) => i is ItemGoldenScroll).ToList();
		}
		else if (WindowData.CurrentItem is ItemUpgradeScroll)
		{
			WindowData.DisplayItems = storeItems.Where((Item i) => i is ItemUpgradeScroll).ToList();
		}
	}

	public override string InitAndGetTitle(uint itemsNeeded = 0u, Item item = null, string itemType = "")
	{
		WindowData.CurrentItem = item;
		itemsRequired = itemsNeeded;
		// Dereferences item, so callers must pass a non-null item despite the default.
		return item.GetTitle();
	}

	public override void UpdateItemsStatus(uint goldAmount = 0u)
	{
		int num = Game.Instance.Items.GetItemsNoOwned(WindowData.CurrentItem.Id);
		// Example: owning 2 with 3 required gives the error colour and text ending "2/3"; owning
		// exactly the required count is valid.
		if (num < itemsRequired)
		{
			titleLabel.color = errorColor;
		}
		else
		{
			titleLabel.color = validColor;
		}
		// Stays empty for an item of none of the three kinds, which blanks the label.
		string text = string.Empty;
		if (WindowData.CurrentItem is ItemBookOfWar)
		{
			text = I2.Loc.ScriptLocalization.WarScrollsRequired + " " + num + "/" + itemsRequired;
		}
		else if (WindowData.CurrentItem is ItemGoldenScroll)
		{
			text = I2.Loc.ScriptLocalization.GoldenScrollRequired + " " + num + "/" + itemsRequired;
		}
		else if (WindowData.CurrentItem is ItemUpgradeScroll)
		{
			text = I2.Loc.ScriptLocalization.UpgradeScrollsRequired + " " + num + "/" + itemsRequired;
		}
		titleLabel.text = text;
	}

	public override void ExecuteOnEnable()
	{
		GameManager.UpdateGoldAmount += UpdateItemsStatus;
	}

	public override void ExecuteOnDisable()
	{
		GameManager.UpdateGoldAmount -= UpdateItemsStatus;
	}
}
