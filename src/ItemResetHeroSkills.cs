/// <summary>
/// Handles a special item that resets the hero's skill tree, and every use path goes through a
/// confirmation modal first. Display and buy wire the use button to CheckForConfirmationBeforeUse,
/// and buy-and-use wires the purchase button to CheckForConfirmationBeforeBuyAndUse. Each of these
/// fills the shared general confirmation modal with callbacks and text and then shows it;
/// confirming calls UIItem.UseItem or UIItem.BuyAndUseItem. After a completed use, AfterUseItem
/// resets the skill tree on the local hero and shows a success modal.
/// </summary>
public class ItemResetHeroSkills : Item
{
    public ItemResetHeroSkills(SimpleJson.JSONNode itemObject)
    {
        this.ItemCategory = ItemsHandler.ItemCategory.Special;
        this.Quantity = 1;
    }

    public override bool CanUseMultiple
    {
        get
        {
            // Returns false, so only one reset is applied per action.
            return false;
        }
    }

    public override string GetIconSpriteName()
    {
        return "resetHeroSkillTree";
    }

    public override string GetTitle()
    {
        // Right-to-left languages are reshaped with a line length of 40, as is the description
        // below.
        string title = I2.Loc.ScriptLocalization.Get("ResetHeroSkillTreeItem");

        if (I2.Loc.LocalizationManager.IsRight2Left)
            title = I2.Loc.LocalizationManager.ApplyRTLfix(title, 40, false);

        return title;
    }

    public override string GetDescription()
    {
        string description = I2.Loc.ScriptLocalization.Get("ResetHeroSkillTreeItemDescription");

        if (I2.Loc.LocalizationManager.IsRight2Left)
            description = I2.Loc.LocalizationManager.ApplyRTLfix(description, 40, false);

        return description;
    }

    private void CheckForConfirmationBeforeUse(UIItem uiItem)
    {
        // The confirm delegate captures uiItem, so the use goes to the row that opened the modal,
        // and then the modal closes; cancel only closes it.
        GameManager.Instance.uiModals.generalModalWithConfirmation.SetValues(delegate ()
        {
            uiItem.UseItem();

            GameManager.Instance.uiModals.generalModalWithConfirmation.CloseModal();

        }, GameManager.Instance.uiModals.generalModalWithConfirmation.CloseModal, I2.Loc.ScriptLocalization.ResetHeroSkillTreeConfirmationTitle, I2.Loc.ScriptLocalization.ResetHeroSkillTreeConfirmationDescription);
        // The modal is filled before it is shown, so it opens with this item's callbacks instead
        // of leftovers from another caller.
        UIModal.Instance.Show(GameManager.Instance.uiModals.generalModalWithConfirmation.gameObject);
    }

    private void CheckForConfirmationBeforeBuyAndUse(UIItem uiItem)
    {
        // Uses the same title and text as the use path; only the confirm action differs, buying
        // and using in one step.
        GameManager.Instance.uiModals.generalModalWithConfirmation.SetValues(delegate ()
        {
            uiItem.BuyAndUseItem();

            GameManager.Instance.uiModals.generalModalWithConfirmation.CloseModal();

        }, GameManager.Instance.uiModals.generalModalWithConfirmation.CloseModal, I2.Loc.ScriptLocalization.ResetHeroSkillTreeConfirmationTitle, I2.Loc.ScriptLocalization.ResetHeroSkillTreeConfirmationDescription);
        UIModal.Instance.Show(GameManager.Instance.uiModals.generalModalWithConfirmation.gameObject);
    }

    public override void SetItemForDisplay(UIItem uiItem, bool useButtonVisible = false)
    {
        base.SetItemForDisplay(uiItem, useButtonVisible);

        uiItem.SetIconSize(92, 92);

        // Hides the info button; the use button, through confirmation, is the action in this view.
        uiItem.SetInfoButtonState(false);

        if (uiItem.useButton != null)
        {
            EventDelegate.Add(uiItem.useButton.onClick, delegate ()
            {
                CheckForConfirmationBeforeUse(uiItem);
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

        if (uiItem.useButton != null)
        {
            EventDelegate.Add(uiItem.useButton.onClick, delegate ()
            {
                CheckForConfirmationBeforeUse(uiItem);
            });
            uiItem.SetUseButtonState(true);
            // The use button stays visible but is disabled while Amount is zero.
            uiItem.useButton.isEnabled = Amount <= 0 ? false : true;
        }
    }

    public override void SetItemForBuyAndUse(UIItem uiItem)
    {
        base.SetItemForBuyAndUse(uiItem);

        if (uiItem.purchaseButton != null)
        {
            EventDelegate.Add(uiItem.purchaseButton.onClick, delegate ()
            {
                CheckForConfirmationBeforeBuyAndUse(uiItem);
            });
        }
        uiItem.SetUseButtonState(false);
    }

    public override void AfterUseItem(Item item, uint amount, Response response)
    {
        // Updates the local hero's skill tree first and then shows the success modal; this runs
        // once for each completed use.
        Game.Instance.HeroHandler.Hero.ResetHeroSkillTree();
        GameManager.Instance.ShowGeneralModal(I2.Loc.ScriptLocalization.ResetHeroSkillTreeModalTitle, string.Empty, I2.Loc.ScriptLocalization.ResetHeroSkillTreeModalDescriptionSuccesful, true);
    }
}
