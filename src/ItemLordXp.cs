/*
 * Turns an experience-points item from its JSON record into a special item. Its category string
 * selects the localized texts and icon, and its Quantity is the number of points. The SetItemFor
 * methods show the points as a big label and route use and buy-and-use through
 * HandleItemIfPossible, which runs the action at once. After a use, AfterUseItem shows a
 * notification with the points added.
 */
using I2.Loc;
using SimpleJson;
using UnityEngine;

public class ItemLordXp : Item
{
    public ItemLordXp(JSONNode itemObject)
    {
        object obj;

        // The category string is stored in ItemName without a check. It becomes the prefix of the
        // "ItemTitle", "ItemDescription" and "Item" keys.
        itemObject.TryGetValue("category", out obj);
        ItemName = ConvertJson.ToString(obj);        

        ItemCategory = ItemsHandler.ItemCategory.Special;
       
        // Defaults to 1 point; the "amount" field overrides it.
        Quantity = 1;

       if (itemObject.TryGetValue("amount", out obj))
       {
           Quantity = ConvertJson.ToUInt32(obj);
       }
    }

    public string ItemName { get; private set; }

    public override string GetTitle()
    {
        // {POINTS} gets the full number from FormatNumber, while the big label in SetUpSprites
        // uses FormatNumberKilo instead.
        string title = ScriptLocalization.Get(ItemName + "ItemTitle", false).Replace("{POINTS}", Utils.FormatNumber(Quantity));
        if (LocalizationManager.IsRight2Left)
        {
            title = LocalizationManager.ApplyRTLfix(title, 40, false);
        }
        return title;
    }

    public override string GetDescription()
    {
        string description = ScriptLocalization.Get(ItemName + "ItemDescription", false).Replace("{POINTS}", Utils.FormatNumber(Quantity));
        if (LocalizationManager.IsRight2Left)
        {
            description = LocalizationManager.ApplyRTLfix(description, 20, false);
        }
        return description;
    }

    public override void SetItemForDisplay(UIItem uiItem, bool useButtonVisible = false)
    {
        base.SetItemForDisplay(uiItem, useButtonVisible);

        SetUpSprites(uiItem);

        uiItem.SetIconSize(92, 92);

        uiItem.SetInfoButtonState(false);
        // Old use handlers are cleared, so a reused UIItem fires only this item's handler.
        uiItem.useButton.onClick.Clear();

        if (uiItem.useButton != null)
        {
            EventDelegate.Add(uiItem.useButton.onClick, delegate ()
            {
                HandleItemIfPossible(uiItem, uiItem.UseItem);
            });
        }
    }

    public override void SetItemForBuy(UIItem uiItem)
    {
        base.SetItemForBuy(uiItem);

        SetUpSprites(uiItem);

        uiItem.purchaseButton.onClick.Clear();

        if (uiItem.purchaseButton != null)
        {
            EventDelegate.Add(uiItem.purchaseButton.onClick, uiItem.BuyItem);
        }

        if (uiItem.useButton != null)
        {
            EventDelegate.Add(uiItem.useButton.onClick, delegate ()
            {
                HandleItemIfPossible(uiItem, uiItem.UseItem);
            });

            uiItem.SetUseButtonState(true);
            // Use is enabled only while Amount is above 0.
            uiItem.useButton.isEnabled = (Amount > 0);
        }
    }

    public override void SetItemForBuyAndUse(UIItem uiItem)
    {
        base.SetItemForBuyAndUse(uiItem);

        SetUpSprites(uiItem);

        uiItem.purchaseButton.onClick.Clear();

        if (uiItem.purchaseButton != null)
        {
            EventDelegate.Add(uiItem.purchaseButton.onClick, delegate ()
            {
                HandleItemIfPossible(uiItem, uiItem.BuyAndUseItem);
            });
        }
    }

    /// <summary>
    /// Runs action unconditionally. It is the single place where use and buy-and-use both pass
    /// before acting.
    /// </summary>
    private void HandleItemIfPossible(UIItem uiItem, System.Action action)
    {
        action.Invoke();
    }

    public override string GetIconSpriteName()
    {
        return ItemName + "Item";
    }

    private void SetUpSprites(UIItem uiItem)
    {
        // The big label shows Quantity in the kilo format; every SetItemFor method calls this
        // after the base layout.
        uiItem.SetSpecialLabelBig(Utils.FormatNumberKilo(Quantity));
    }

    public override void AfterUseItem(Item item, uint amount, Response response)
    {
        // Reads Quantity from the item argument, so the notification shows the points of one item
        // and does not multiply them by amount.
        UINotification.Instance.Show(ScriptLocalization.ConfirmationGetItemTitle, ScriptLocalization.XpPointsAddedNotification.Replace("{AMOUNT_XP_POINTS}", Utils.FormatNumber(item.Quantity)), "lordXpItem");
    }
}
