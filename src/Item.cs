/*
 * Base item for inventory and shop screens: holds shared item data and fills a UIItem widget for
 * display, buy, buy-and-use, smart-promo and preview layouts. Each SetItemFor method starts with
 * BasicSetup. BasicSetup clears the purchase and use button handlers, then writes the title,
 * description, icon and category background through the virtual getters. Subclasses override the
 * getters and SetItemFor methods, usually calling the base first and then wiring their own
 * buttons. OpenPromoPack finds the store pack tied to this item's Id and opens the store on it.
 */
using System;
using System.Linq;
using static ItemsHandler;
using UnityEngine;

public class Item
{
    public int OrderIndex { get; set; }

    public int GoldCost { get; set; }

    public string Id { get; set; }

    public uint Quantity { get; set; }

    public int Amount { get; set; }

    public ItemCategory ItemCategory { get; protected set; }

    public bool blackMarketIsExclussive { get; set; }

    public int blackMarketPreviousGoldCost { get; set; }

    public BlackMarketPosition blackMarketPosition { get; set; }

    public ItemKind ItemKind;

    public Item()
    {
        ItemCategory = ItemCategory.None;
        OrderIndex = 0;
    }

    /// <summary>
    /// Defaults to allowing several uses at once; subclasses may override it.
    /// </summary>
    public virtual bool CanUseMultiple { get { return true; } }

    public virtual string GetIconSpriteName()
    {
        return String.Empty;
    }

    /// <summary>
    /// Subclasses are expected to override this; the base returns placeholder text.
    /// </summary>
    public virtual string GetTitle()
    {
        return "not SET";
    }

    public virtual string GetDescription()
    {
        return "not SET";
    }

    public virtual void SetItemForDisplay(UIItem uiItem, bool useButtonVisible = false)
    {
        BasicSetup(uiItem);

        if (uiItem.amount != null)
            uiItem.amount.text = I2.Loc.ScriptLocalization.OwnItems + ": " + Amount.ToString();

        uiItem.SetUseButtonState(useButtonVisible);
    }

    public virtual void SetItemForBuy(UIItem uiItem)
    {
        BasicSetup(uiItem);

        if (uiItem.amount != null)
            uiItem.amount.text = I2.Loc.ScriptLocalization.OwnItems + ": " + Amount.ToString();

        uiItem.itemCost.text = this.GoldCost.ToString();
    }

    public virtual void SetItemForBuyAndUse(UIItem uiItem)
    {
        BasicSetup(uiItem);

        uiItem.itemCost.text = this.GoldCost.ToString();
    }

    /// <summary>
    /// Replaces the description set by BasicSetup with a go-to-store message naming the pack.
    /// </summary>
    public virtual void SetItemForSmartPromo(UIItem uiItem)
    {
        BasicSetup(uiItem);

        uiItem.SetGoToStore(true);
        // First throws InvalidOperationException when nothing matches. This layout therefore
        // requires the Id to be in PromoPacksWithTempBoosts and its product to be in the store
        // list.
        var packProductId = ItemsHandler.PromoPacksWithTempBoosts.First(x => x.Key == Id).Value;
        var packPromotionInfo = Game.Instance.InAppPurchaseStoreItems.First(x => x.ProductId == packProductId);
        uiItem.description.text = I2.Loc.ScriptLocalization.BoostersInfoGoToStore.Replace("{PACK_NAME}", packPromotionInfo.PackName);
        // Set replaces any earlier handlers, so repeated setup leaves only one OpenPromoPack
        // binding.
        EventDelegate.Set(uiItem.goToStoreButton.onClick, OpenPromoPack);
    }

    public void OpenPromoPack()
    {
        var pack = ItemsHandler.PromoPacksWithTempBoosts.First(x => x.Key == Id);
        var packInfo = Game.Instance.InAppPurchaseStoreItems.First(x => x.ProductId == pack.Value);
        if (packInfo != null)
        {
            //open StorePage
            GameManager.Instance.uiScripts.store.showProducts = false;
            GameManager.Instance.uiScripts.store.productDetails.SetProduct(packInfo);
            GameManager.Instance.uiScripts.store.title.text = packInfo.PackName;
            UIWindow.Show(GameManager.Instance.uiWindows.store, true);

            //force update promotions list
            GameManager.Instance.uiScripts.uiShowItems.shouldUpdateBoostersLists = true;
        }
    }

    /// <summary>
    /// Shows the chosen quantity as "X " plus the formatted number, for example "X 1,000" depending
    /// on Utils.FormatNumber. The cost row is visible only for purchases, and the use button is
    /// always hidden.
    /// </summary>
    public virtual void SetItemForPreview(UIItem uiItem, uint selectedAmount, bool isBuy = false)
    {
        BasicSetup(uiItem);

        if (uiItem.amount != null)
            uiItem.amount.text = "X " + Utils.FormatNumber(selectedAmount);

        if (!isBuy)
        {
            // This hides the cost label's parent container, not just the text.
            NGUITools.SetActive(uiItem.itemCost.transform.parent.gameObject, false);
        }
        else
        {
            NGUITools.SetActive(uiItem.itemCost.transform.parent.gameObject, true);
            uiItem.itemCost.text = Utils.FormatNumber(GoldCost);
        }

        uiItem.SetUseButtonState(false);
    }

    internal void BasicSetup(UIItem uiItem)
    {
        // Handlers are cleared first, so the ones subclasses add after calling base do not pile up
        // when a UIItem is reused.
        if (uiItem.purchaseButton != null)
            uiItem.purchaseButton.onClick.Clear();

        if (uiItem.useButton != null)
            uiItem.useButton.onClick.Clear();

        uiItem.description.text = GetDescription();

        uiItem.title.text = GetTitle();
        uiItem.Item = this;
        uiItem.icon.spriteName = GetIconSpriteName();

        // Categories not listed, including None, leave iconBackground with whatever sprite it
        // already had.
        switch (uiItem.Item.ItemCategory)
        {
            case ItemCategory.Speedup:
            case ItemCategory.Resource:
                uiItem.iconBackground.spriteName = "icon_background_blue";
                break;
            case ItemCategory.War:
                uiItem.iconBackground.spriteName = "icon_background_orange";
                break;
            case ItemCategory.Special:
            case ItemCategory.Tresure:
                uiItem.iconBackground.spriteName = "icon_background_purple";
                break;
        }
    }

    /// <summary>
    /// An empty hook for subclasses to react after an item is used.
    /// </summary>
    public virtual void AfterUseItem(Item item, uint amount, Response response)
    {
    }
}
