/*
 * Defines the upgrade scroll item, whose quantity comes from the JSON "amount" key. Its icon,
 * title and description are fixed and do not depend on that quantity. In every setup, the item is
 * only ever offered for purchase, never for direct use.
 */
using SimpleJson;
using UnityEngine;


public class ItemUpgradeScroll : Item
{
    public ItemUpgradeScroll(JSONNode itemObject)
    {
        ItemCategory = ItemsHandler.ItemCategory.Special;

        object valueObject;
        if (itemObject.TryGetValue("amount", out valueObject))
        {
            // Without an "amount" key, Quantity keeps whatever the base class initialised.
            Quantity = ConvertJson.ToUInt32(valueObject);
        }
    }

    public override string GetIconSpriteName()
    {
        return "upgrade_scrolls";
    }

    public override string GetTitle()
    {
        return I2.Loc.ScriptLocalization.UpgradeScroll;
    }

    public override string GetDescription()
    {
        return I2.Loc.ScriptLocalization.UpgradeScrollsToolTip;
    }

    public override void SetItemForDisplay(UIItem uiItem, bool useButtonVisible = false)
    {
        // Passes false whatever the caller asked, so display mode never shows a use button for
        // scrolls.
        base.SetItemForDisplay(uiItem, false);

        uiItem.SetIconSize(92, 92);

        uiItem.SetInfoButtonState(true);

        if (uiItem.infoButton != null)
        {
            EventDelegate.Add(uiItem.infoButton.onClick, delegate ()
            {
                GameManager.Instance.ShowGeneralModal(I2.Loc.ScriptLocalization.UpgradeScroll, string.Empty, I2.Loc.ScriptLocalization.UpgradeScrollInformation);
            });
        }
    }

    public override void SetItemForBuy(UIItem uiItem)
    {
        base.SetItemForBuy(uiItem);

        uiItem.SetBuyButtonState(true);

        if (uiItem.purchaseButton != null)
        {
            EventDelegate.Add(uiItem.purchaseButton.onClick, uiItem.BuyItem);
        }

        uiItem.SetUseButtonState(false);
    }

    public override void SetItemForBuyAndUse(UIItem uiItem)
    {
        // Buy-and-use is routed to the plain buy setup, so the purchase button calls BuyItem
        // rather than a buy-and-use action.
        SetItemForBuy(uiItem);
    }

    private static EventDelegate.Callback _buyAndUseCallback;
}
