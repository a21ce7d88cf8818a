/*
 * Defines an inventory item that adds bookmark slots. It sets up the use, buy and buy-and-use
 * buttons, and after a use it raises the player's bookmark capacity by the item's Quantity and
 * shows a notification.
 */
using SimpleJson;
using UnityEngine;

public class ItemBookmark : Item
{
    public ItemBookmark(JSONNode itemObject)
    {
        ItemCategory = ItemsHandler.ItemCategory.Special;

        ItemName = ConvertJson.ToString(itemObject);

        object jsonValue;
        // Quantity stays at its default when the JSON has no "amount" key.
        if (itemObject.TryGetValue("amount", out jsonValue))
        {
            Quantity = ConvertJson.ToUInt32(jsonValue);
        }
    }

    public string ItemName { get; private set; }

    /// <summary>
    /// Returning false limits each use to a single item.
    /// </summary>
    public override bool CanUseMultiple
    {
        get { return false; }
    }

    public override string GetIconSpriteName()
    {
        return "bookmarkItem";
    }

    public override string GetTitle()
    {
        return I2.Loc.ScriptLocalization.BookmarkSlotsItemTitle;
    }

    public override string GetDescription()
    {
        return I2.Loc.ScriptLocalization.Get("BookmarkSlotsItemDescription", true, 50);
    }

    public override void SetItemForDisplay(UIItem uiItem, bool useButtonVisible = false)
    {
        base.SetItemForDisplay(uiItem, useButtonVisible);
        uiItem.SetIconSize(92, 92);
        uiItem.SetInfoButtonState(false);

        uiItem.useButton.onClick.Clear();
        if (uiItem.useButton != null)
        {
            EventDelegate.Add(uiItem.useButton.onClick, () => HandleItemIfPossible(uiItem, uiItem.UseItem));
        }
    }

    /// <summary>
    /// Runs the given action directly; the wrapper places no condition on it.
    /// </summary>
    private void HandleItemIfPossible(UIItem uiItem, System.Action action)
    {
        action.Invoke();
    }

    public override void SetItemForBuy(UIItem uiItem)
    {
        base.SetItemForBuy(uiItem);

        uiItem.purchaseButton.onClick.Clear();
        if (uiItem.purchaseButton != null)
        {
            EventDelegate.Add(uiItem.purchaseButton.onClick, uiItem.BuyItem);
        }
        // The use button is enabled only while Amount is greater than zero, so a slot item the
        // player doesn't own can't be used from the shop view.
        if (uiItem.useButton != null)
        {
            EventDelegate.Add(uiItem.useButton.onClick, () => HandleItemIfPossible(uiItem, uiItem.UseItem));
            uiItem.SetUseButtonState(true);
            uiItem.useButton.isEnabled = !(Amount <= 0);
        }
    }

    public override void SetItemForBuyAndUse(UIItem uiItem)
    {
        base.SetItemForBuyAndUse(uiItem);

        uiItem.purchaseButton.onClick.Clear();
        if (uiItem.purchaseButton != null)
        {
            EventDelegate.Add(uiItem.purchaseButton.onClick, () => HandleItemIfPossible(uiItem, uiItem.BuyAndUseItem));
        }
    }

    /// <summary>
    /// Capacity grows by Quantity rather than by the amount argument. For example, Quantity 5
    /// raises a capacity of 20 to 25.
    /// </summary>
    public override void AfterUseItem(Item item, uint amount, Response response)
    {
        Game.Instance.BookmarksCapacity += Quantity;

        UINotification.Instance.Show(I2.Loc.ScriptLocalization.ConfirmationGetItemTitle, I2.Loc.ScriptLocalization.BookmarkSlotsAddedNotification, "bookmarkItem");
    }
}
