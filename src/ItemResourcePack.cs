/*
 * Builds a chest or pack item from a JSON node by collecting its contained items with their
 * amounts and mapping its "type" string to a chest kind and a sort index. Equipment and supplies
 * chests also store a count. The icon, title and description overrides switch on that kind, and
 * for those two chest kinds they also use the raw type string. The three UI setup methods attach
 * button handlers, and two of them call AddRows to list the contained items. After an equipment or
 * supplies chest is used, AfterUseItem passes an array from the server response to the game
 * manager.
 */
using System.Collections.Generic;
using SimpleJson;

public class ItemResourcePack : Item
{
	public enum Type
	{
		None = 0,
		ResourcesChest = 1,
		HolidayChest = 2,
		EasterChest = 3,
		ResourcesPack1 = 4,
		ResourcesPack2 = 5,
		ResourcesPack3 = 6,
		SpeedUpPack1 = 7,
		SpeedUpPack2 = 8,
		SpeedUpPack3 = 9,
		HeroEquipment = 10,
		HeroSupplies = 11
	}

	/// <summary>
	/// Filled only by the constructor from "gameItems". AddRows creates one UI row per entry.
	/// </summary>
	public List<Item> m_Items;

	/// <summary>
	/// Stays None when "type" is missing or matches no branch, and None falls through to the
	/// default case in every switch.
	/// </summary>
	private Type m_chestType;

	/// <summary>
	/// The raw type string is kept because the icon, title and description of equipment and
	/// supplies chests depend on its exact value, not only on the enum.
	/// </summary>
	private string chestType;

	/// <summary>
	/// Read from the top-level "amount" only for equipment chests and substituted into their
	/// description.
	/// </summary>
	private int heroItemsAmmount;

	/// <summary>
	/// Read from the top-level "amount" only for supplies chests and substituted into their
	/// description.
	/// </summary>
	private int heroSuppliesAmmount;

	public List<Item> Items
	{
		get
		{
			return m_Items;
		}
	}

	public Type ChestType
	{
		get
		{
			return m_chestType;
		}
	}

	public ItemResourcePack(JSONNode itemObject)
	{
		m_Items = new List<Item>();
		ItemCategory = ItemsHandler.ItemCategory.Tresure;
		object value;
		if (itemObject.TryGetValue("gameItems", out value))
		{
			JSONArray gameItems = value as JSONArray;
			if (gameItems != null)
			{
				gameItems.ForEach(delegate(JSONNode x)
				{
					object id;
					object amount;
					// An entry lacking either "id" or "amount" is skipped without notice, and so
					// is an id that GetItem cannot resolve.
					if (x.TryGetValue("id", out id) && x.TryGetValue("amount", out amount))
					{
						Item item = Game.Instance.Items.GetItem(ConvertJson.ToString(id));
						if (item != null)
						{
							// The amount is written onto the object GetItem returned before that
							// object is added to the list.
							item.Amount = ConvertJson.ToInt32(amount);
							m_Items.Add(item);
						}
					}
				});
			}
		}
		// Without "type" the constructor returns early, so chestType stays null and OrderIndex is
		// never assigned here.
		if (!itemObject.TryGetValue("type", out value))
		{
			return;
		}
		chestType = ConvertJson.ToString(value);
		// Exact names are tested first and substring tests last. For "equipmentChestSmall" every
		// Equals fails and Contains("equipment") gives HeroEquipment with OrderIndex 9. A string
		// containing both "equipment" and "supplies" becomes HeroEquipment because that test comes
		// first. In each branch OrderIndex equals the enum value minus one.
		if (chestType.Equals("resourcesPack"))
		{
			m_chestType = Type.ResourcesChest;
			OrderIndex = 0;
		}
		else if (chestType.Equals("holidayPack"))
		{
			m_chestType = Type.HolidayChest;
			OrderIndex = 1;
		}
		else if (chestType.Equals("easterChest"))
		{
			m_chestType = Type.EasterChest;
			OrderIndex = 2;
		}
		else if (chestType.Equals("resourcesPack1"))
		{
			m_chestType = Type.ResourcesPack1;
			OrderIndex = 3;
		}
		else if (chestType.Equals("resourcesPack2"))
		{
			m_chestType = Type.ResourcesPack2;
			OrderIndex = 4;
		}
		else if (chestType.Equals("resourcesPack3"))
		{
			m_chestType = Type.ResourcesPack3;
			OrderIndex = 5;
		}
		else if (chestType.Equals("speedUpPack1"))
		{
			m_chestType = Type.SpeedUpPack1;
			OrderIndex = 6;
		}
		else if (chestType.Equals("speedUpPack2"))
		{
			m_chestType = Type.SpeedUpPack2;
			OrderIndex = 7;
		}
		else if (chestType.Equals("speedUpPack3"))
		{
			m_chestType = Type.SpeedUpPack3;
			OrderIndex = 8;
		}
		else if (chestType.Contains("equipment"))
		{
			m_chestType = Type.HeroEquipment;
			OrderIndex = 9;
			heroItemsAmmount = ConvertJson.ToInt32(itemObject.GetValue("amount"));
		}
		else if (chestType.Contains("supplies"))
		{
			m_chestType = Type.HeroSupplies;
			OrderIndex = 10;
			heroSuppliesAmmount = ConvertJson.ToInt32(itemObject.GetValue("amount"));
		}
	}

	/// <summary>
	/// ResourcesChest, ResourcesPack1 to ResourcesPack3 and None all take the default sprite.
	/// </summary>
	public override string GetIconSpriteName()
	{
		switch (m_chestType)
		{
		case Type.HolidayChest:
			return "resource_pack_special";
		case Type.EasterChest:
			return "chest_easter";
		case Type.SpeedUpPack1:
		case Type.SpeedUpPack2:
		case Type.SpeedUpPack3:
			return "speedup_l";
		case Type.HeroEquipment:
			// Any other equipment string, such as "equipmentChestLarge", gets "equipmentChest3".
			if (chestType == "equipmentChestSmall")
			{
				return "equipmentChest1";
			}
			if (chestType == "equipmentChestMedium")
			{
				return "equipmentChest2";
			}
			if (chestType == "equipmentChestConstruction")
			{
				return "item_construction_chest";
			}
			return "equipmentChest3";
		case Type.HeroSupplies:
			// A supplies string with no exact match gets the "equipmentChest1" sprite.
			if (chestType == "suppliesChestSmall")
			{
				return "supplies_small_chest";
			}
			if (chestType == "suppliesChestMedium")
			{
				return "supplies_medium_chest";
			}
			if (chestType == "suppliesChestLarge")
			{
				return "supplies_large_chest";
			}
			return "equipmentChest1";
		default:
			return "resource_pack_l";
		}
	}

	public override string GetTitle()
	{
		switch (m_chestType)
		{
		case Type.HolidayChest:
			return I2.Loc.ScriptLocalization.HolidayPackTitle;
		case Type.EasterChest:
			return I2.Loc.ScriptLocalization.EasterChestTitle;
		case Type.SpeedUpPack1:
			return I2.Loc.ScriptLocalization.SpeedUpPack1Title;
		case Type.SpeedUpPack2:
			return I2.Loc.ScriptLocalization.SpeedUpPack2Title;
		case Type.SpeedUpPack3:
			return I2.Loc.ScriptLocalization.SpeedUpPack3Title;
		case Type.ResourcesPack1:
			return I2.Loc.ScriptLocalization.ResourcePack1Title;
		case Type.ResourcesPack2:
			return I2.Loc.ScriptLocalization.ResourcePack2Title;
		case Type.ResourcesPack3:
			return I2.Loc.ScriptLocalization.ResourcePack3Title;
		case Type.HeroEquipment:
			// The lookup key is built from the raw string, so "suppliesChestSmall" looks up
			// "suppliesChestSmallTitle".
			return I2.Loc.ScriptLocalization.Get(chestType + "Title");
		case Type.HeroSupplies:
			return I2.Loc.ScriptLocalization.Get(chestType + "Title");
		default:
			return I2.Loc.ScriptLocalization.ResourcesPackItem;
		}
	}

	public override string GetDescription()
	{
		switch (m_chestType)
		{
		case Type.HolidayChest:
			return I2.Loc.ScriptLocalization.Get("HolidayPackDescription", true, 50);
		case Type.EasterChest:
			return I2.Loc.ScriptLocalization.Get("EasterChestkDescription", true, 50);
		case Type.SpeedUpPack1:
			return I2.Loc.ScriptLocalization.Get("SpeedUpPack1Description", true, 50);
		case Type.SpeedUpPack2:
			return I2.Loc.ScriptLocalization.Get("SpeedUpPack2Description", true, 50);
		case Type.SpeedUpPack3:
			return I2.Loc.ScriptLocalization.Get("SpeedUpPack3Description", true, 50);
		case Type.ResourcesPack1:
			return I2.Loc.ScriptLocalization.Get("ResourcePack1Description", true, 50);
		case Type.ResourcesPack2:
			return I2.Loc.ScriptLocalization.Get("ResourcePack2Description", true, 50);
		case Type.ResourcesPack3:
			return I2.Loc.ScriptLocalization.Get("ResourcePack3Description", true, 50);
		case Type.HeroEquipment:
			// The construction chest uses a fixed key, so its text has no amount substituted.
			if (chestType == "equipmentChestConstruction")
			{
				return I2.Loc.ScriptLocalization.Get("equipmentChestConstructionDescription", true, 50);
			}
			// The placeholder is replaced before the right-to-left fix is applied, so the
			// formatted number becomes part of the text being fixed. For heroItemsAmmount 3,
			// "{EQUIPMENT_AMOUNT}" becomes Utils.FormatNumber(3).
			string equipmentDescription = I2.Loc.ScriptLocalization.Get("EquipmentChestDescription", false).Replace("{EQUIPMENT_AMOUNT}", Utils.FormatNumber(heroItemsAmmount));
			if (I2.Loc.LocalizationManager.IsRight2Left)
			{
				equipmentDescription = I2.Loc.LocalizationManager.ApplyRTLfix(equipmentDescription, 50, false);
			}
			return equipmentDescription;
		case Type.HeroSupplies:
			// Same substitution as for equipment, with heroSuppliesAmmount in place of
			// "{SUPPLIES_AMOUNT}".
			string suppliesDescription = I2.Loc.ScriptLocalization.Get("SuppliesChestDescription", false).Replace("{SUPPLIES_AMOUNT}", Utils.FormatNumber(heroSuppliesAmmount));
			if (I2.Loc.LocalizationManager.IsRight2Left)
			{
				suppliesDescription = I2.Loc.LocalizationManager.ApplyRTLfix(suppliesDescription, 50, false);
			}
			return suppliesDescription;
		default:
			return I2.Loc.ScriptLocalization.Get("ResourcesPackItemDetails", true, 50);
		}
	}

	private void AddRows(UIItem uiItem)
	{
		// The widget height is InitialHeight plus 55 per contained item plus 30. With 3 items that
		// is InitialHeight + 195. It is set even when there is no container to fill.
		int rowHeight = 55;
		UIWidget widget = uiItem.GetComponent<UIWidget>();
		widget.height = uiItem.InitialHeight + rowHeight * m_Items.Count;
		widget.height += 30;
		UnityEngine.GameObject resourcePackRowPrefab = GameManager.Instance.uiScripts.uiItems.resourcePackRowPrefab;
		if (uiItem.extraItemsContainer != null)
		{
			// Existing rows are removed first so that repeated setup calls do not stack duplicate
			// rows.
			while (uiItem.extraItemsContainer.transform.childCount > 0)
			{
				NGUITools.Destroy(uiItem.extraItemsContainer.transform.GetChild(0).gameObject);
			}
			foreach (Item mItem in m_Items)
			{
				UnityEngine.GameObject gameObject = NGUITools.AddChild(uiItem.extraItemsContainer.gameObject, resourcePackRowPrefab);
				gameObject.transform.Find("Amount").GetComponent<UILabel>().text = mItem.Amount.ToString();
				gameObject.transform.Find("Label").GetComponent<UILabel>().text = mItem.GetTitle();
				gameObject.transform.Find("Icon").GetComponent<UISprite>().spriteName = mItem.GetIconSpriteName();
				UIWidget rowWidget = gameObject.GetComponent<UIWidget>();
				// Each row is anchored to the container with a 20-unit inset on the left and the
				// right.
				rowWidget.leftAnchor.target = uiItem.extraItemsContainer.transform;
				rowWidget.leftAnchor.absolute = 20;
				rowWidget.rightAnchor.target = uiItem.extraItemsContainer.transform;
				rowWidget.rightAnchor.absolute = -20;
				rowWidget.ResetAnchors();
				rowWidget.UpdateAnchors();
			}
			UIGrid grid;
			if ((grid = uiItem.extraItemsContainer.GetComponent<UIGrid>()) != null)
			{
				// The grid lays out the newly added rows, and only containers that have a UIGrid
				// are repositioned.
				grid.Reposition();
			}
			// Started after all rows have been added and laid out.
			new WidgetAnchorsCoroutine().Start(widget);
		}
	}

	public override void SetItemForDisplay(UIItem uiItem, bool useButtonVisible = false)
	{
		base.SetItemForDisplay(uiItem, useButtonVisible);
		if (uiItem.useButton != null)
		{
			// Display mode wires only the use button, then builds the rows.
			EventDelegate.Add(uiItem.useButton.onClick, uiItem.UseItem);
		}
		AddRows(uiItem);
	}

	public override void SetItemForBuy(UIItem uiItem)
	{
		base.SetItemForBuy(uiItem);
		if (uiItem.purchaseButton != null)
		{
			EventDelegate.Add(uiItem.purchaseButton.onClick, uiItem.BuyItem);
		}
		if (uiItem.useButton != null)
		{
			EventDelegate.Add(uiItem.useButton.onClick, uiItem.UseItem);
			uiItem.SetUseButtonState(true);
			// The use button is enabled only while this pack's Amount is above zero.
			uiItem.useButton.isEnabled = Amount > 0;
		}
		AddRows(uiItem);
	}

	public override void SetItemForBuyAndUse(UIItem uiItem)
	{
		base.SetItemForBuyAndUse(uiItem);
		if (uiItem.purchaseButton != null)
		{
			EventDelegate.Add(uiItem.purchaseButton.onClick, uiItem.BuyAndUseItem);
		}
		// Unlike display and buy mode, buy-and-use mode builds no item rows.
		uiItem.SetUseButtonState(false);
	}

	public override void AfterUseItem(Item item, uint amount, Response response)
	{
		ItemResourcePack itemResourcePack = item as ItemResourcePack;
		// Checks the kind of the item passed in, not of this instance. Kinds other than
		// HeroEquipment and HeroSupplies trigger nothing.
		if (itemResourcePack.ChestType == Type.HeroEquipment)
		{
			// The opened equipment comes from the "chestEquipment" array in the response message.
			GameManager.Instance.EquipmentChestOpened(response.Message.GetValue("chestEquipment") as JSONArray);
		}
		if (itemResourcePack.ChestType == Type.HeroSupplies)
		{
			// The opened supplies come from the "supplies" array in the response message.
			GameManager.Instance.SuppliesChestOpened(response.Message.GetValue("supplies") as JSONArray);
		}
	}
}
