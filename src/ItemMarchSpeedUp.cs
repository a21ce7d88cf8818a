/// <summary>
/// Builds a march speed-up item whose Quantity holds a whole percentage taken from the JSON
/// multiplier. That number drives the icon choice, fills the title and description, and appears as
/// a special label in every UI setup. Display wires the use button to UIItem.UseItem, and buy wires
/// the purchase button and disables use when none are owned. AfterUseItem closes the current window
/// once a use completes.
/// </summary>
public class ItemMarchSpeedUp : Item
{
    public ItemMarchSpeedUp(SimpleJson.JSONNode itemObject)
    {
        this.ItemCategory = ItemsHandler.ItemCategory.Speedup;

        object value;

        if (itemObject.TryGetValue("multiplier", out value))
        {
            // Scales the multiplier to a rounded percent, e.g. 0.7 * 100 = 70 and 0.25 becomes 25;
            // without the key, Quantity keeps the value the base class gives it.
            this.Quantity = (uint)System.Math.Round(ConvertJson.ToDouble(value) * 100);
        }
    }

    public override bool CanUseMultiple
    {
        get
        {
            // Returns false, so copies of this item are not applied several at once.
            return false;
        }
    }

    public override string GetIconSpriteName()
    {
        // Only the 70 percent item gets the special boots sprite; every other percentage shares
        // the plain one.
        if (Quantity == 70)
        {
            return "march_boots_special";
        }
        else
        {
            return "march_boots";
        }
        
    }

    public override string GetTitle()
    {
        // Substitutes Quantity for the {PERCENT} token, so a 25 item shows 25 there; right-to-left
        // languages are then reshaped with a line length of 40.
        string title = I2.Loc.ScriptLocalization.Get("SpeedUpMarchTitleMin").Replace("{PERCENT}", Quantity.ToString());

        if (I2.Loc.LocalizationManager.IsRight2Left)
            title = I2.Loc.LocalizationManager.ApplyRTLfix(title, 40, false);

        return title;
    }

    public override string GetDescription()
    {
        string description = I2.Loc.ScriptLocalization.Get("SpeedUpMarchDescriptionMin").Replace("{PERCENT}", Quantity.ToString());

        if (I2.Loc.LocalizationManager.IsRight2Left)
            description = I2.Loc.LocalizationManager.ApplyRTLfix(description, 40, false);

        return description;
    }

    public override void SetItemForDisplay(UIItem uiItem, bool useButtonVisible = false)
    {
        base.SetItemForDisplay(uiItem, useButtonVisible);

        uiItem.SetSpecialLabel(Quantity.ToString());

        if (uiItem.useButton != null)
        {
            EventDelegate.Add(uiItem.useButton.onClick, new EventDelegate.Callback(uiItem.UseItem));
        }
    }

    public override void SetItemForBuy(UIItem uiItem)
    {
        base.SetItemForBuy(uiItem);

        uiItem.SetSpecialLabel(Quantity.ToString());

        if (uiItem.purchaseButton != null)
        {
            EventDelegate.Add(uiItem.purchaseButton.onClick, new EventDelegate.Callback(uiItem.BuyItem));
        }

        uiItem.SetUseButtonState(false);
        // Amount is the owned count, so at zero the use button stays shown but cannot be clicked.
        uiItem.useButton.isEnabled = Amount <= 0 ? false : true;
    }

    public override void SetItemForBuyAndUse(UIItem uiItem)
    {
        base.SetItemForBuyAndUse(uiItem);

        uiItem.SetSpecialLabel(Quantity.ToString());

        if (uiItem.purchaseButton != null)
        {
            EventDelegate.Add(uiItem.purchaseButton.onClick, new EventDelegate.Callback(uiItem.BuyAndUseItem));
        }
    }

    public override void AfterUseItem(Item item, uint amount, Response response)
    {
        // Runs after a completed use and steps the UI back one window.
        UIWindow.GoBack();
    }
}
