/// <summary>
/// Wraps a resource bundle: a resource type byte and an amount read from JSON. The type sets a sort
/// position, picks the large sprite and indexes ResourcesTypes.names for the title and description,
/// and the amount is formatted into both texts. Display and buy wire the use button to
/// UIItem.UseItem; buy also wires the purchase button and disables use while none are owned.
/// Buy-and-use wires the purchase button to UIItem.BuyAndUseItem.
/// </summary>
public class ItemResource : Item
{
    public ItemResource(SimpleJson.JSONNode itemObject)
    {
        this.ItemCategory = ItemsHandler.ItemCategory.Resource;

        object value;

        if (itemObject.TryGetValue("resourceType", out value))
        {
            // A type absent from the switch below leaves OrderIndex at its inherited value and the
            // sprite name empty.
            this.Type = ConvertJson.ToByte(value);
        }

        if (itemObject.TryGetValue("quantity", out value))
        {
            this.Quantity = ConvertJson.ToUInt32(value);
        }

        // Sets OrderIndex so that resource items sort food, iron, silver, stone, wood; e.g. type 3
        // gets 2.
        switch (Type)
        {
            case 4: // food
                OrderIndex = 1;
                break;
            case 3: // iron
                OrderIndex = 2;
                break;
            case 5: // silver
                OrderIndex = 3;
                break;
            case 1: // stone
                OrderIndex = 4;
                break;
            case 2: // wood
                OrderIndex = 5;
                break;
        }
    }

    public byte Type { get; private set; }

    public override string GetIconSpriteName()
    {
        // Starts empty, so a type with no case below returns an empty sprite name.
        string spriteName = string.Empty;
        switch (Type)
        {
            case 4:
                spriteName = "food_l";
                break;

            case 3:
                spriteName = "iron_l";
                break;

            case 5:
                spriteName = "silver_l";
                break;

            case 1:
                spriteName = "stone_l";
                break;

            case 2:
                spriteName = "wood_l";
                break;
        }

        return spriteName;
    }

    public override string GetTitle()
    {
        // Type is used directly as an index into ResourcesTypes.names, so it has to be within that
        // array; right-to-left languages use a shorter line length of 30.
        string title = Utils.FormatNumber(Quantity) + " " + ResourcesTypes.names[Type];

        if (I2.Loc.LocalizationManager.IsRight2Left)
            title = I2.Loc.LocalizationManager.ApplyRTLfix(title, 30, false);

        return title;
    }

    public override string GetDescription()
    {
        // Fills two placeholders, {AMOUNT} with the formatted Quantity and {RESOURCE} with the
        // resource name.
        string description = I2.Loc.ScriptLocalization.Get("ItemsResourceDescription").Replace("{AMOUNT}", Utils.FormatNumber(Quantity)).Replace("{RESOURCE}", ResourcesTypes.names[Type]);

        if (I2.Loc.LocalizationManager.IsRight2Left)
            description = I2.Loc.LocalizationManager.ApplyRTLfix(description, 30, false);

        return description;
    }

    public override void SetItemForDisplay(UIItem uiItem, bool useButtonVisible = false)
    {
        base.SetItemForDisplay(uiItem, useButtonVisible);

        if (uiItem.useButton != null)
        {
            EventDelegate.Add(uiItem.useButton.onClick, new EventDelegate.Callback(uiItem.UseItem));
        }
    }

    public override void SetItemForBuy(UIItem uiItem)
    {
        base.SetItemForBuy(uiItem);
        if (uiItem.purchaseButton != null)
        {
            EventDelegate.Add(uiItem.purchaseButton.onClick, new EventDelegate.Callback(uiItem.BuyItem));
        }

        if (uiItem.useButton != null)
        {
            EventDelegate.Add(uiItem.useButton.onClick, new EventDelegate.Callback(uiItem.UseItem));
            uiItem.SetUseButtonState(true);
            // At zero owned, the use button stays shown but is disabled.
            uiItem.useButton.isEnabled = Amount <= 0 ? false : true;
        }
    }

    public override void SetItemForBuyAndUse(UIItem uiItem)
    {
        base.SetItemForBuyAndUse(uiItem);

        if (uiItem.purchaseButton != null)
        {
            EventDelegate.Add(uiItem.purchaseButton.onClick, new EventDelegate.Callback(uiItem.BuyAndUseItem));
        }
        // The purchase and use buttons can be the same object; turning the use button off would
        // then also affect the purchase button just wired, so it is switched off only when they
        // differ.
        if (uiItem.purchaseButton != uiItem.useButton)
        {
            uiItem.SetUseButtonState(false);
        }
    }
}
