/*
 * A black market entry whose purchase first checks the player's gold. It asks for confirmation
 * when the price is large, either in absolute terms or compared with the gold the player holds.
 */
using UnityEngine;

public class UIItemBlackMarket : UIItem
{
    public UILabel previousItemCost;
    public UILabel itemCostExclussive;
    public UIWidget exclussiveContainer;
    public UIButton exclussivePurchaseButton;
    public string blackMarketItemOrder;

    public override void BuyItem()
    {
        if (!GameManager.Instance.CheckIfEnoughGoldAvailable((int)Item.GoldCost))
        {
            return;
        }

        // The multiplication happens before the division, so the truncation stays small. For
        // example, 4000 gold gives a threshold of 3600.
        uint maximumGoldPercentToSpend = Game.Instance.GoldAmount * 90 / 100;

        // Confirmation is asked for at or above 90% of the current gold, or at or above 5000 gold.
        // For example, with 4000 gold, a cost of 3700 needs confirmation and a cost of 3000
        // doesn't.
        if (Item.GoldCost >= maximumGoldPercentToSpend || Item.GoldCost >= 5000)
        {
            GameManager.Instance.uiModals.generalModalWithConfirmation.SetValues(delegate
            {
                GameManager.Instance.BuyBlackMarketItem(Item, Item.GoldCost, blackMarketItemOrder);
                UIModal.Instance.HideAll();
            }, delegate
            {
                UIModal.Instance.HideAll();
            }, I2.Loc.ScriptLocalization.Notice, I2.Loc.ScriptLocalization.GoldSpendConfirmationPopupText, false);

            UIModal.Instance.Show(GameManager.Instance.uiModals.generalModalWithConfirmation.gameObject, 0f, true);
        }
        else
        {
            GameManager.Instance.BuyBlackMarketItem(Item, Item.GoldCost, blackMarketItemOrder);
        }
    }
}
