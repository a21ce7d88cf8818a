/// <summary>
/// Defines a single-use special item for resetting hero presets, with its quantity and category
/// fixed whatever JSON is passed in. Display shows an info button that opens a general modal with
/// the item's title and description. Buy wires the purchase button to UIItem.BuyItem and hides the
/// use button, and buy-and-use wires UIItem.BuyAndUseItem instead. CheckForConfirmationBeforeUse
/// fills the shared confirmation modal so that confirming uses the item and closes the modal, while
/// cancelling only closes it.
/// </summary>
public class ItemResetHeroPreset : Item
{
    public ItemResetHeroPreset(SimpleJson.JSONNode itemObject)
    {
        this.ItemCategory = ItemsHandler.ItemCategory.Special;
        this.Quantity = 1;
    }

    public override bool CanUseMultiple
    {
        get
        {
            // Returns false, so the reset is applied one copy at a time.
            return false;
        }
    }

    public override string GetIconSpriteName()
    {
        return "resetHeroPreset";
    }

    public override string GetTitle()
    {
        return I2.Loc.ScriptLocalization.ResetHeroPresetItem;
    }

    public override string GetDescription()
    {
        return I2.Loc.ScriptLocalization.Get("ResetHeroPresetItemDescription", true, 50);
    }

    private void CheckForConfirmationBeforeUse(UIItem uiItem)
    {
        // The confirm delegate captures uiItem, so it acts on the row that opened the modal; the
        // modal's own CloseModal serves as the cancel action.
        GameManager.Instance.uiModals.generalModalWithConfirmation.SetValues(delegate ()
        {
            uiItem.UseItem();

            GameManager.Instance.uiModals.generalModalWithConfirmation.CloseModal();

        }, GameManager.Instance.uiModals.generalModalWithConfirmation.CloseModal, I2.Loc.ScriptLocalization.ResetHeroSkillTreeConfirmationTitle, I2.Loc.ScriptLocalization.ResetHeroSkillTreeConfirmationDescription);
        // The values are set before the modal is shown, so it opens with this item's callbacks and
        // text instead of those from an earlier use.
        UIModal.Instance.Show(GameManager.Instance.uiModals.generalModalWithConfirmation.gameObject);
    }

    public override void SetItemForDisplay(UIItem uiItem, bool useButtonVisible = false)
    {
        // Passes false whatever the caller asked; the info button below is the interaction in this
        // view.
        base.SetItemForDisplay(uiItem, false);

        uiItem.SetIconSize(92, 92);

        uiItem.SetInfoButtonState(true);
        if (uiItem.infoButton != null)
        {
            EventDelegate.Add(uiItem.infoButton.onClick, delegate ()
            {
                GameManager.Instance.ShowGeneralModal(I2.Loc.ScriptLocalization.ResetHeroPresetItem, string.Empty, I2.Loc.ScriptLocalization.ResetHeroPresetItemDescription, true);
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
        // In the buy view the item can only be purchased here, not used.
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
