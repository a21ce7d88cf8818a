/*
 * Represents an amount of gold as a resource item. Quantity is read from the record's "amount"
 * field and shown in the title.
 */
using I2.Loc;
using SimpleJson;

public class ItemGold : Item
{
    public ItemGold(JSONNode itemObject)
    {        
        ItemCategory = ItemsHandler.ItemCategory.Resource;

        object obj;

        // No default Quantity is set here when "amount" is missing.
        if (itemObject.TryGetValue("amount", out obj)) 
        {
            Quantity = ConvertJson.ToUInt32(obj);
        }
    }

    public override string GetIconSpriteName()
    {
        return "gold_l";
    }

    public override string GetTitle()
    {
        // The title is the formatted number, a space, then the localized gold word; for
        // right-to-left languages it is reordered afterwards.
        string title = Utils.FormatNumber(Quantity) + " " + ScriptLocalization.Gold;
        if (LocalizationManager.IsRight2Left)
        {
            title = LocalizationManager.ApplyRTLfix(title, 30, false);
        }
        return title;
    }

    public override string GetDescription()
    {
        return string.Empty;
    }

    public override void SetItemForDisplay(UIItem uiItem, bool useButtonVisible = false)
    {
        base.SetItemForDisplay(uiItem, useButtonVisible);

        if (uiItem.useButton != null)
        {
            // The use button runs UseItem directly, with no prompt.
            EventDelegate.Add(uiItem.useButton.onClick, uiItem.UseItem);
        }
    }

    public override void SetItemForBuyAndUse(UIItem uiItem)
    {
        base.SetItemForBuyAndUse(uiItem);

        if (uiItem.purchaseButton != null)
        {
            EventDelegate.Add(uiItem.purchaseButton.onClick, uiItem.BuyAndUseItem);
        }

        // The purchase both buys and uses, so the separate use button is hidden.
        uiItem.SetUseButtonState(false);    
    }
}
