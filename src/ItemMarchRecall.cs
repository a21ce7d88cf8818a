/// <summary>
/// Describes a single-use war item for the item list UI. The constructor ignores the JSON node and
/// fixes the category and quantity, and the three getters supply the sprite name and localized
/// text. Each SetItemFor method runs the base setup first and then attaches click handlers to the
/// given UIItem. Display offers an info button that logs a metric and opens a general modal, while
/// buy and buy-and-use wire the purchase button and hide the use button.
/// </summary>
public class ItemMarchRecall : Item
{
    public ItemMarchRecall(SimpleJson.JSONNode itemObject)
    {
        this.ItemCategory = ItemsHandler.ItemCategory.War;
        this.Quantity = 1;
    }

    public override string GetIconSpriteName()
    {
        return "marchRecall";
    }

    public override string GetTitle()
    {
        return I2.Loc.ScriptLocalization.MarchRecall;
    }

    public override string GetDescription()
    {
        return I2.Loc.ScriptLocalization.MarchRecallDescription;
    }

    public override void SetItemForDisplay(UIItem uiItem, bool useButtonVisible = false)
    {
        // Passes false whatever the caller gave for useButtonVisible; the info button wired below
        // is the action this view offers.
        base.SetItemForDisplay(uiItem, false);

        uiItem.SetIconSize(92, 92);

        uiItem.SetInfoButtonState(true);
        if (uiItem.infoButton != null)
        {
            EventDelegate.Add(uiItem.infoButton.onClick, delegate ()
            {
                // The analytics event is logged before the modal opens, so it is recorded even if
                // the modal is then dismissed.
                MetricsManagerHandler.Log_ActionCityView("March Recall", " March Recall Information Button");

                GameManager.Instance.ShowGeneralModal(I2.Loc.ScriptLocalization.MarchRecallInfo, string.Empty, I2.Loc.ScriptLocalization.MarchRecallInfoDescription, true);
            });
        }
    }

    public override void SetItemForBuy(UIItem uiItem)
    {
        base.SetItemForBuy(uiItem);
        if (uiItem.purchaseButton != null)
        {
            EventDelegate.Add(uiItem.purchaseButton.onClick, new EventDelegate.Callback(uiItem.BuyItem));
        }
        uiItem.SetUseButtonState(false);
    }

    public override void SetItemForBuyAndUse(UIItem uiItem)
    {
        base.SetItemForBuyAndUse(uiItem);

        if (uiItem.purchaseButton != null)
        {
            EventDelegate.Add(uiItem.purchaseButton.onClick, new EventDelegate.Callback(uiItem.BuyAndUseItem));
        }
        uiItem.SetUseButtonState(false);
    }
}
