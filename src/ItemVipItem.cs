/*
 * Represents a VIP reward item that grants either VIP points or VIP time, depending on its
 * "category" string. The constructor stores that category as ItemName and reads the quantity from
 * "amount" for points or "seconds" for time. Titles, descriptions, icons, big labels and the
 * post-use notification all branch on whether ItemName equals the vipPoints category name. Each UI
 * setup clears the relevant button's click handlers before adding its own, so only this item's
 * action runs on click.
 */
using SimpleJson;
using System;

public class ItemVipItem : Item
{
    public string ItemName { get; private set; }

    public ItemVipItem(JSONNode itemObject)
    {
        object valueObject;
        // The result of TryGetValue is not checked, so a missing "category" leaves ItemName as
        // whatever ConvertJson.ToString returns for a null input.
        itemObject.TryGetValue("category", out valueObject);
        ItemName = ConvertJson.ToString(valueObject);

        ItemCategory = ItemsHandler.ItemCategory.Special;
        // Defaults to 1, so an item whose amount or seconds key is missing still counts as one
        // unit.
        Quantity = 1;
        if (ItemName == ItemsHandler.ItemCategoryTypeNames.vipPoints.ToString())
        {
            if (itemObject.TryGetValue("amount", out valueObject))
            {
                Quantity = ConvertJson.ToUInt32(valueObject);
            }
        }
        else
        {
            if (itemObject.TryGetValue("seconds", out valueObject))
            {
                Quantity = ConvertJson.ToUInt32(valueObject);
            }
        }
    }

    public override string GetTitle()
    {
        if (ItemName == ItemsHandler.ItemCategoryTypeNames.vipPoints.ToString())
        {
            // Looks up the localization key built from the category name, for example the
            // vipPoints category gives the key formed by appending "ItemTitle". It then fills
            // {POINTS} with the formatted number, or {TIME} in the other branch.
            string titleString = I2.Loc.ScriptLocalization.Get(ItemName + "ItemTitle").Replace("{POINTS}", Utils.FormatNumber(Quantity));

            if (I2.Loc.LocalizationManager.IsRight2Left)
            {
                titleString = I2.Loc.LocalizationManager.ApplyRTLfix(titleString);
            }

            return titleString;
        }
        else
        {
            string titleString = I2.Loc.ScriptLocalization.Get(ItemName + "ItemTitle").Replace("{TIME}", Utils.FormatTimeFriendly(Quantity));

            if (I2.Loc.LocalizationManager.IsRight2Left)
            {
                titleString = I2.Loc.LocalizationManager.ApplyRTLfix(titleString);
            }

            return titleString;
        }
    }

    public override string GetDescription()
    {
        if (ItemName == ItemsHandler.ItemCategoryTypeNames.vipPoints.ToString())
        {
            string descriptionString = I2.Loc.ScriptLocalization.Get(ItemName + "ItemDescription").Replace("{POINTS}", Utils.FormatNumber(Quantity));

            if (I2.Loc.LocalizationManager.IsRight2Left)
            {
                descriptionString = I2.Loc.LocalizationManager.ApplyRTLfix(descriptionString);
            }

            return descriptionString;
        }
        else
        {
            string descriptionString = I2.Loc.ScriptLocalization.Get(ItemName + "ItemDescription").Replace("{TIME}", Utils.FormatTimeFriendly(Quantity));

            if (I2.Loc.LocalizationManager.IsRight2Left)
            {
                descriptionString = I2.Loc.LocalizationManager.ApplyRTLfix(descriptionString);
            }

            return descriptionString;
        }
    }

    public override void SetItemForDisplay(UIItem uiItem, bool useButtonVisible = false)
    {
        base.SetItemForDisplay(uiItem, useButtonVisible);

        // Sets the large label to a compact count for points or a time indicator for time items.
        SetUpSprites(uiItem);

        uiItem.SetIconSize(92, 92);
        uiItem.SetInfoButtonState(false);

        // Clearing first drops handlers left by any earlier setup of the same UIItem, so a click
        // triggers only the handler added below.
        uiItem.useButton.onClick.Clear();
        if (uiItem.useButton != null)
        {
            // Every click handler goes through HandleItemIfPossible, which currently just invokes
            // the given action.
            EventDelegate.Add(uiItem.useButton.onClick, () => HandleItemIfPossible(uiItem, uiItem.UseItem));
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
            EventDelegate.Add(uiItem.useButton.onClick, () => HandleItemIfPossible(uiItem, uiItem.UseItem));
            uiItem.SetUseButtonState(true);
            // The use button is enabled only while the player owns at least one of the item.
            uiItem.useButton.isEnabled = Amount > 0;
        }
    }

    public override void SetItemForBuyAndUse(UIItem uiItem)
    {
        base.SetItemForBuyAndUse(uiItem);

        SetUpSprites(uiItem);

        uiItem.purchaseButton.onClick.Clear();
        if (uiItem.purchaseButton != null)
        {
            EventDelegate.Add(uiItem.purchaseButton.onClick, () => HandleItemIfPossible(uiItem, uiItem.BuyAndUseItem));
        }
    }

    private void HandleItemIfPossible(UIItem uiItem, System.Action action)
    {
        action();
    }

    public override string GetIconSpriteName()
    {
        if (ItemName == ItemsHandler.ItemCategoryTypeNames.vipPoints.ToString())
        {
            // Points tiers: up to 1000 points use sprite 1, up to 50000 use sprite 2, and anything
            // larger uses sprite 3. For example, 5000 points gives the category name followed by
            // "2".
            if (Quantity <= 1000)
            {
                return ItemName + "1";
            }
            else if (Quantity <= 50000)
            {
                return ItemName + "2";
            }
            else
            {
                return ItemName + "3";
            }
        }
        else
        {
            // Time tiers in seconds: up to 86400 (one day) uses sprite 1, up to 604800 (one week)
            // uses sprite 2, and longer uses sprite 3. For example, three days is 259200 seconds,
            // which gives sprite 2.
            if (Quantity <= 86400)
            {
                return ItemName + "1";
            }
            else if (Quantity <= 604800)
            {
                return ItemName + "2";
            }
            else
            {
                return ItemName + "3";
            }
        }
    }

    private void SetUpSprites(UIItem uiItem)
    {
        if (ItemName == ItemsHandler.ItemCategoryTypeNames.vipPoints.ToString())
        {
            uiItem.SetSpecialLabelBig(Utils.FormatNumberKilo(Quantity));
        }
        else
        {
            uiItem.SetSpecialLabelBig(Utils.FormatTimeIndicator((int)Quantity));
        }
    }

    public override void AfterUseItem(Item item, uint amount, Response response)
    {
        // The branch is chosen by this instance's ItemName, but the amount shown comes from the
        // passed item's Quantity.
        ItemVipItem vipItem = (ItemVipItem)item;
        if (ItemName == ItemsHandler.ItemCategoryTypeNames.vipPoints.ToString())
        {
            UINotification.Instance.Show(I2.Loc.ScriptLocalization.ConfirmationGetItemTitle, I2.Loc.ScriptLocalization.VipPointsAddedNotification.Replace("{POINTS}", Utils.FormatNumber(vipItem.Quantity)), "vip_quests");
        }
        else
        {
            UINotification.Instance.Show(I2.Loc.ScriptLocalization.ConfirmationGetItemTitle, I2.Loc.ScriptLocalization.VipTimeAddedNotification.Replace("{TIME}", Utils.FormatTimeFriendly(vipItem.Quantity)), "vip_quests");
        }
    }
}
