/*
 * Describes a special item with Quantity 1 whose icon, title and descriptions are fixed localized
 * entries. It is offered for purchase only and is never used from these layouts; its info button
 * opens a modal with a longer description.
 */
using I2.Loc;
using SimpleJson;

public class ItemChangePlayerSide : Item
{
    /// <summary>
    /// The JSON record is not read; the category and Quantity are fixed.
    /// </summary>
    public ItemChangePlayerSide(JSONNode itemObject) 
    {
        ItemCategory = ItemsHandler.ItemCategory.Special;

        Quantity = 1;
    }

    public override bool CanUseMultiple { get { return false; } }

    public override string GetIconSpriteName()
    {
        return "change_player_side";
    }

    public override string GetTitle()
    {
        return ScriptLocalization.ChangePlayerSideItemName;
    }

    public override string GetDescription()
    {
        return ScriptLocalization.ChangePlayerSideItemDescription;
    }

    public override void SetItemForDisplay(UIItem uiItem, bool useButtonVisible = false)
    {
        // The caller's useButtonVisible is ignored and false is passed, so the use button never
        // shows in display mode.
        base.SetItemForDisplay(uiItem, false);

        uiItem.SetIconSize(92, 92);

        uiItem.SetInfoButtonState(true);

        if (uiItem.infoButton != null)
        {
            EventDelegate.Add(uiItem.infoButton.onClick, () => 
            {
                GameManager.Instance.ShowGeneralModal(ScriptLocalization.ChangePlayerSideItemName, string.Empty, ScriptLocalization.ChangePlayerSideItemModalDescription, true);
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

        // The use button is switched off after the purchase handler is added.
        uiItem.SetUseButtonState(false);
    }

    public override void SetItemForBuyAndUse(UIItem uiItem)
    {
        // Buy-and-use falls back to the plain buy layout, so a purchase here never uses the item.
        SetItemForBuy(uiItem);
    }
}
