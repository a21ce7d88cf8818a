/*
 * Special-category pack of Books of War, with its Quantity read from JSON "amount". The title puts
 * the count first: a Quantity of 5 gives "5 " plus the localized name. Buy is routed to
 * buy-and-use, so both wire the purchase button to BuyAndUseItem and hide the use button. The
 * display info button logs a city-view metric, then opens the same modal as the single book.
 */
using I2.Loc;
using static ItemsHandler;
using SimpleJson;

public class ItemBookOfWarPack : Item
{
    public ItemBookOfWarPack(JSONNode itemObject)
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
        return Utils.FormatNumber(Quantity) + " " + ScriptLocalization.BookOfWar;
    }

    public override string GetDescription()
    {
        return ScriptLocalization.WarScrollsToolTip;
    }

    public override void SetItemForDisplay(UIItem uiItem, bool useButtonVisible = false)
    {
        // Unlike the single book, the caller's use-button flag is passed through.
        base.SetItemForDisplay(uiItem, useButtonVisible);
        uiItem.SetIconSize(92, 92);
        uiItem.SetInfoButtonState(true);
        if (uiItem.infoButton != null)
        {
            EventDelegate.Add(uiItem.infoButton.onClick, () =>
                {
                    MetricsManagerHandler.Log_ActionCityView(new string[]
                    {
                        "March Recall",
                        " March Recall Information Button"
                    });
                    GameManager.Instance.ShowGeneralModal(ScriptLocalization.BookOfWar, "", ScriptLocalization.WarScrollsInformation, true);
                });
        }
    }

    public override void SetItemForBuy(UIItem uiItem)
    {
        // Both buy layouts share one path, so purchasing here always buys and uses.
        SetItemForBuyAndUse(uiItem);
    }

    public override void SetItemForBuyAndUse(UIItem uiItem)
    {
        base.SetItemForBuyAndUse(uiItem);
        uiItem.SetBuyButtonState(true);
        if (uiItem.purchaseButton != null)
        {
            // Set replaces every existing handler, so the button triggers only BuyAndUseItem.
            EventDelegate.Set(uiItem.purchaseButton.onClick, uiItem.BuyAndUseItem);
        }
        uiItem.SetUseButtonState(false);
    }
}
