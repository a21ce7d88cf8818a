/*
 * Defines the player-rename item. It always has a quantity of 1, and it shows an info button that
 * opens a modal with its title and description. In the buy and buy-and-use views the use button is
 * hidden, and only purchase handlers are attached.
 */
using SimpleJson;
using UnityEngine;

public class ItemChangeName : Item
{
    /// <summary>
    /// The JSON node isn't read, so every instance starts with the same fixed values.
    /// </summary>
    public ItemChangeName(JSONNode itemObject)
    {
        ItemCategory = ItemsHandler.ItemCategory.Special;
        Quantity = 1;
    }

    public override bool CanUseMultiple
    {
        get { return false; }
    }

    public override string GetIconSpriteName()
    {
        return "playerRenameItem";
    }

    public override string GetTitle()
    {
        return I2.Loc.ScriptLocalization.playerRenameItemName;
    }

    public override string GetDescription()
    {
        return I2.Loc.ScriptLocalization.Get("playerRenameItemDescription", true, 50);
    }

    /// <summary>
    /// Builds a confirmation modal: confirming uses the item and closes the modal, cancelling only
    /// closes it.
    /// </summary>
    private void CheckForConfirmationBeforeUse(UIItem uiItem)
    {
        GameManager.Instance.uiModals.generalModalWithConfirmation.SetValues(delegate
        {
            uiItem.UseItem();
            GameManager.Instance.uiModals.generalModalWithConfirmation.CloseModal();
        },
        delegate
        {
            GameManager.Instance.uiModals.generalModalWithConfirmation.CloseModal();
        }, I2.Loc.ScriptLocalization.ResetHeroSkillTreeConfirmationTitle, I2.Loc.ScriptLocalization.ResetHeroSkillTreeConfirmationDescription, false);

        UIModal.Instance.Show(GameManager.Instance.uiModals.generalModalWithConfirmation.gameObject, 0f, true);
    }

    public override void SetItemForDisplay(UIItem uiItem, bool useButtonVisible = false)
    {
        // False is always passed down, whatever useButtonVisible the caller supplied.
        base.SetItemForDisplay(uiItem, false);
        uiItem.SetIconSize(92, 92);
        uiItem.SetInfoButtonState(true);

        if (uiItem.infoButton != null)
        {
            // EventDelegate.Add appends, so the info handler is added to any that are already on
            // the button.
            EventDelegate.Add(uiItem.infoButton.onClick, () => GameManager.Instance.ShowGeneralModal(GetTitle(), string.Empty, GetDescription(), true));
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

    /// <summary>
    /// The purchase button performs buy and use in one step, so the use button is switched off.
    /// </summary>
    public override void SetItemForBuyAndUse(UIItem uiItem)
    {
        base.SetItemForBuyAndUse(uiItem);

        if (uiItem.purchaseButton != null)
        {
            EventDelegate.Add(uiItem.purchaseButton.onClick, uiItem.BuyAndUseItem);
        }

        uiItem.SetUseButtonState(false);
    }
}
