/*
 * Shows the black market list. It sorts the cached items, binds normal or exclusive purchase
 * buttons, and displays the refresh price. A once-per-second timer counts down to the next UTC day
 * boundary; at the boundary it records an indicator timestamp and asks for a fresh list. A paid
 * refresh checks the gold first and then calls OnItemListRefresh, which redraws the list and the
 * price.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public class UIBlackMarket : UIScrollableUIItemsList
{
    public UILabel timerLabel;
    public GameObject noItemsContainer;
    public GameObject blackMarketItemPrefab;
    public UILabel refreshCost;
    /// <summary>
    /// Holds the UTC date at midnight when the current period began; the next refresh is due one
    /// day after this value.
    /// </summary>
    private DateTime startTime;

    private void Awake()
    {
        storeItemPrefab = blackMarketItemPrefab;
        startTime = DateTime.UtcNow.Date;
    }

    private void OnEnable()
    {
        RefreshView();

        // The timer runs almost at once and then every second. OnDisable cancels it, so the
        // countdown runs only while the window is active.
        InvokeRepeating("UpdateTimer", 0.001f, 1f);

        if (scrollView != null)
        {
            scrollView.ResetPosition();
            scrollView.SetDragAmount(0f, 0f, true);
        }

        SetRefreshCost();
    }

    private void OnDisable()
    {
        CancelInvoke("UpdateTimer");
    }

    /// <summary>
    /// The price is the refresh count times the step, capped at the maximum. For example, count 3
    /// and step 50 give 150; with a maximum of 500, count 12 gives 600, so 500 is shown. A price of
    /// 0 is displayed as the localised "Free" text.
    /// </summary>
    private void SetRefreshCost()
    {
        uint refreshCostValue = Game.Instance.BlackMarketRefreshesCount * Game.Instance.BlackMarketRefreshesStep;
        refreshCost.text = refreshCostValue < Game.Instance.BlackMarketRefreshesMaxCost ? (refreshCostValue == 0 ? I2.Loc.ScriptLocalization.Free : refreshCostValue.ToString()) : Game.Instance.BlackMarketRefreshesMaxCost.ToString();
    }

    public void OnItemListRefresh()
    {
        RefreshView();
        SetRefreshCost();
    }

    public void RefreshItems()
    {
        // This uses the same cap as the price label, so the gold check covers the amount the
        // player was shown.
        uint verifiedRefreshCost = Game.Instance.BlackMarketRefreshesCount * Game.Instance.BlackMarketRefreshesStep;
        verifiedRefreshCost = verifiedRefreshCost < Game.Instance.BlackMarketRefreshesMaxCost ? verifiedRefreshCost : Game.Instance.BlackMarketRefreshesMaxCost;

        if (!GameManager.Instance.CheckIfEnoughGoldAvailable((int)verifiedRefreshCost))
        {
            return;
        }

        GameManager.Instance.RefreshBlackMarketItem((int)Game.Instance.BlackMarketRefreshesCount, OnItemListRefresh);
    }

    /// <summary>
    /// Waits for the end of the frame, then orders items by black market position and breaks ties
    /// by OrderIndex. An empty list clears the window and shows the no-items container.
    /// </summary>
    public override IEnumerator IRefreshView()
    {
        yield return new WaitForEndOfFrame();

        List<Item> receivedItems = Game.Instance.BlackMarketItem;

        if (receivedItems.Count > 0)
        {
            noItemsContainer.SetActive(false);
            DisplayContent(receivedItems.OrderBy(y => y.blackMarketPosition).ThenBy(x => x.OrderIndex).ToList(), false);
        }
        else
        {
            ClearWindow();
            noItemsContainer.SetActive(true);
        }
    }

    /// <summary>
    /// Only one purchase button is visible per item: exclusive items show the exclusive container
    /// and its button, others show the normal button with the previous and current cost.
    /// </summary>
    protected override void SetStoreItem(Item item, UIItem uiItem)
    {
        item.BasicSetup(uiItem);

        UIItemBlackMarket uiItemBlackMarket = (UIItemBlackMarket)uiItem;

        uiItemBlackMarket.blackMarketItemOrder = item.blackMarketPosition.ToString();

        if (item.blackMarketIsExclussive)
        {
            uiItemBlackMarket.exclussiveContainer.gameObject.SetActive(true);
            uiItemBlackMarket.purchaseButton.gameObject.SetActive(false);

            if (uiItemBlackMarket.exclussivePurchaseButton != null)
            {
                // EventDelegate.Set replaces the existing handlers, so binding again on each
                // refresh doesn't add duplicate BuyItem calls.
                EventDelegate.Set(uiItemBlackMarket.exclussivePurchaseButton.onClick, uiItemBlackMarket.BuyItem);
            }

            uiItemBlackMarket.itemCostExclussive.text = Utils.FormatNumber(item.GoldCost);
        }
        else
        {
            uiItemBlackMarket.purchaseButton.gameObject.SetActive(true);
            uiItemBlackMarket.exclussiveContainer.gameObject.SetActive(false);

            if (uiItemBlackMarket.purchaseButton != null)
            {
                EventDelegate.Set(uiItemBlackMarket.purchaseButton.onClick, uiItemBlackMarket.BuyItem);
            }

            uiItemBlackMarket.previousItemCost.text = Utils.FormatNumber(item.blackMarketPreviousGoldCost);
            uiItemBlackMarket.itemCost.text = Utils.FormatNumber(item.GoldCost);
        }
    }

    private void UpdateTimer()
    {
        // The current time includes the game's time offset. For example, with startTime at 00:00
        // and now at 18:30 the same day, the label shows 5h30m, which is 19800 seconds.
        DateTime now = DateTime.UtcNow + Game.Instance.TimeOffset;
        DateTime future = startTime.AddDays(1);

        if (now > future)
        {
            // The new period starts from today's date, not from startTime plus one day, so periods
            // missed while the window was closed are skipped.
            startTime = now.Date;

            PlayerPrefs.SetString("showBlackMarketIndicator", DateTime.UtcNow.ToString());

            GameManager.Instance.RequestNewBlackMarketItem(false, OnItemListRefresh);
        }
        else
        {
            TimeSpan remainingTime = future.Subtract(now);
            timerLabel.text = Utils.FormatTime((float)remainingTime.TotalSeconds);
        }
    }
}
