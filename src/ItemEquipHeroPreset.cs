/*
 * Describes a special item with Quantity 1, a fixed icon and localized title and description. In
 * display mode it shows an info button and keeps the use button hidden. The buy layout wires
 * BuyItem and the buy-and-use layout wires BuyAndUseItem, and both hide the separate use button. A
 * private helper can wrap UseItem in a confirmation modal.
 */
using I2.Loc;
using SimpleJson;

public class ItemEquipHeroPreset : Item
{
    /// <summary>
    /// The JSON record is not read; the category and Quantity are fixed.
    /// </summary>
    public ItemEquipHeroPreset(JSONNode itemObject)
    {
        ItemCategory = ItemsHandler.ItemCategory.Special;

        Quantity = 1;
    }

    public override bool CanUseMultiple { get { return false; } }

    public override string GetIconSpriteName()
    {
        return "useHeroPreset";
    }

    public override string GetTitle()
    {
        return ScriptLocalization.EquipHeroPresetItem;
    }

    public override string GetDescription()
    {
        return ScriptLocalization.Get("EquipHeroPresetItemDescription", true, 50);
    }

    /// <summary>
    /// Confirming runs uiItem.UseItem and then closes the modal; cancelling only closes it. The
    /// modal's title and text come from the ResetHeroSkillTreeConfirmation entries.
    /// </summary>
    private void CheckForConfirmationBeforeUse(UIItem uiItem)
    {
        GameManager.Instance.uiModals.generalModalWithConfirmation.SetValues(() =>
        {
            uiItem.UseItem();
            GameManager.Instance.uiModals.generalModalWithConfirmation.CloseModal();
        }, GameManager.Instance.uiModals.generalModalWithConfirmation.CloseModal, ScriptLocalization.ResetHeroSkillTreeConfirmationTitle, ScriptLocalization.ResetHeroSkillTreeConfirmationDescription);
        UIModal.Instance.Show(GameManager.Instance.uiModals.generalModalWithConfirmation.gameObject, 0f);
    }

    public override void SetItemForDisplay(UIItem uiItem, bool useButtonVisible = false)
    {
        // useButtonVisible is ignored and false is passed, so the use button stays hidden.
        base.SetItemForDisplay(uiItem, false);

        uiItem.SetIconSize(92, 92);

        uiItem.SetInfoButtonState(true);

        if (uiItem.infoButton != null)
        {
            EventDelegate.Add(uiItem.infoButton.onClick, () =>
            {
                GameManager.Instance.ShowGeneralModal(ScriptLocalization.EquipHeroPresetItem, string.Empty, ScriptLocalization.EquipHeroPresetItemDescription, true);
            });
        }
    }

    public override void SetItemForBuy(UIItem uiItem)
    {
        base.SetItemForBuy(uiItem);

        if (uiItem.purchaseButton != null)
        {
            EventDelegate.Add(uiItem.purchaseButton.onClick, uiItem.BuyItem);
        }

        uiItem.SetUseButtonState(false);
    }

    public override void SetItemForBuyAndUse(UIItem uiItem)
    {
        base.SetItemForBuyAndUse(uiItem);

        if (uiItem.purchaseButton != null)
        {
            // Unlike the buy layout, the purchase button here calls BuyAndUseItem, so paying also
            // applies the item.
            EventDelegate.Add(uiItem.purchaseButton.onClick, uiItem.BuyAndUseItem);
        }

        uiItem.SetUseButtonState(false);
    }
}
