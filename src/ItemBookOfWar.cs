/*
 * Special-category Book of War item. It reads its Quantity from the JSON "amount" key and shows
 * the war scrolls icon with localized text. The display layout adds an info button that opens a
 * general modal. Buy and buy-and-use both produce a buy button that calls BuyItem, with the use
 * button hidden.
 */
using I2.Loc;
using static ItemsHandler;
using SimpleJson;

public class ItemBookOfWar : Item
{
    public ItemBookOfWar(JSONNode itemObject)
    {
        ItemCategory = ItemCategory.Special;
        object property;
        if (itemObject.TryGetValue("amount", out property))
        {
            Quantity = ConvertJson.ToUInt32(property);
        }
    }

    public override string GetIconSpriteName()
    {
        return "war_scrolls";
    }

    public override string GetTitle()
    {
        return ScriptLocalization.Get("BookOfWar");
    }

    public override string GetDescription()
    {
        return ScriptLocalization.Get("WarScrollsToolTip");
    }

    public override void SetItemForDisplay(UIItem uiItem, bool useButtonVisible = false)
    {
        // The use-button flag is not passed on, so the base call hides the use button.
        base.SetItemForDisplay(uiItem);
        uiItem.SetIconSize(92, 92);
        uiItem.SetInfoButtonState(true);
        if (uiItem.infoButton != null)
        {
            // This adds to infoButton's handlers; BasicSetup does not clear infoButton.
            EventDelegate.Add(uiItem.infoButton.onClick, () =>
            {
                GameManager.Instance.ShowGeneralModal(ScriptLocalization.BookOfWar, "", ScriptLocalization.WarScrollsInformation, true);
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
        // Buy-and-use is shown exactly like a plain buy.
        SetItemForBuy(uiItem);
    }
}
