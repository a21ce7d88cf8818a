/*
 * Represents a stack of golden scrolls as a special item whose Quantity comes from the record's
 * "amount" field. It can be bought from these layouts but not used.
 */
using I2.Loc;
using SimpleJson;
using UnityEngine;

public class ItemGoldenScroll : Item
{
    public ItemGoldenScroll(JSONNode itemObject) 
    {
        ItemCategory = ItemsHandler.ItemCategory.Special;

        object obj;

        if (itemObject.TryGetValue("amount", out obj))
        {
            Quantity = ConvertJson.ToUInt32(obj);
        }
    }

    public override string GetIconSpriteName()
    {
        return "golden_scrolls";
    }

    public override string GetTitle()
    {
        return ScriptLocalization.GoldenScroll;
    }

    public override string GetDescription()
    {
        return ScriptLocalization.GoldenScrollToolTip;
    }

    public override void SetItemForDisplay(UIItem uiItem, bool useButtonVisible = false)
    {
        // The use button stays hidden whatever useButtonVisible says. The info button opens a
        // modal with the longer information text.
        base.SetItemForDisplay(uiItem, false);

        uiItem.SetIconSize(92, 92);

        uiItem.SetInfoButtonState(true);

        if (uiItem.infoButton != null)
        {
            EventDelegate.Add(uiItem.infoButton.onClick, () => 
            {
                GameManager.Instance.ShowGeneralModal(ScriptLocalization.GoldenScroll, string.Empty, ScriptLocalization.GoldenScrollInformation, true);
            });
        }
    }

    public override void SetItemForBuy(UIItem uiItem)
    {
        base.SetItemForBuy(uiItem);

        // The buy button is forced on and the use button off.
        uiItem.SetBuyButtonState(true);

        if (uiItem.purchaseButton != null)
        {
            EventDelegate.Add(uiItem.purchaseButton.onClick, uiItem.BuyItem);
        }

        uiItem.SetUseButtonState(false);
    }

    public override void SetItemForBuyAndUse(UIItem uiItem)
    {
        // Buy-and-use reuses the buy layout, so a purchase here only buys.
        SetItemForBuy(uiItem);
    }
}
