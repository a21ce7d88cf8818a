/*
 * Builds the store's detail view for an auto-renewing subscription pack, fed either by a store
 * product or by a subscription the player already owns. Callers pass the item through SetProduct
 * or SetSubscription before enabling the object. OnEnable then clears the table, hooks up the
 * action buttons, starts a status coroutine, picks a button layout and appends text and bonus
 * blocks made from prefabs, then repositions the table once. For owned subscriptions the button
 * layout comes from a store callback reporting whether the subscription is still active and
 * auto-renewing. OnDisable stops coroutines, clears the table and drops the selection, so every
 * showing needs a fresh Set call.
 */
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using I2.Loc;

public class UIAutoRenewableSubscriptionDetails : MonoBehaviour
{
    /// <summary>
    /// Prefabs instantiated under the table: the block grid for each titled bonus section, the grid
    /// row for each entry inside it, plain text for the streak, info and notice lines, and the tip
    /// for the header.
    /// </summary>
    [SerializeField]
    protected GameObject blockGridPrefab;
    [SerializeField]
    protected GameObject gridRowPrefab;
    [SerializeField]
    protected GameObject textPrefab;
    [SerializeField]
    protected GameObject tipPrefab;

    /// <summary>
    /// Parent of all generated content; its children are destroyed on both enable and disable.
    /// </summary>
    [SerializeField]
    protected UITable table;
    [SerializeField]
    protected UILabel priceLabel;
    [SerializeField]
    protected GameObject buyButton;
    [SerializeField]
    protected UILabel titleLabel;

    /// <summary>
    /// Button group shown when the store reports the subscription as auto-renewing, and also when
    /// it reports it as no longer active.
    /// </summary>
    [SerializeField]
    protected UITable subscribedButtonsTable;
    [SerializeField]
    protected UIButton unsubscribeButton;
    [SerializeField]
    protected UIButton subscribedCollectButton;

    /// <summary>
    /// Button group shown when the subscription is still active but no longer auto-renewing.
    /// </summary>
    [SerializeField]
    protected UITable cancelledAndActiveButtonsTable;
    [SerializeField]
    protected UIButton resubscribeButton;
    [SerializeField]
    protected UIButton cancelledCollectButton;

    /// <summary>
    /// OnEnable builds sections for each of these that is non-null, so if both are set both sets of
    /// blocks are appended; OnDisable nulls both.
    /// </summary>
    private IAPStoreProduct selectedProduct;
    private Subscription selectedSubscription;
    /// <summary>
    /// Streak count of the selected item; the heading shows it plus one, and it is passed to
    /// GetDisplayAmountForMonth for the permanent buff percentages.
    /// </summary>
    private int month;

    /// <summary>
    /// Set by SetProduct or SetSubscription, defaulting to MoreDetails.
    /// </summary>
    private AutoRenewableSubscriptionShowType showType;

    private void OnEnable()
    {
        // Moves the store content panel's top anchor while this view is open; OnDisable sets both
        // values back to 0.
        GameManager.Instance.uiScripts.store.contentPanel.topAnchor.relative = 1f;
        GameManager.Instance.uiScripts.store.contentPanel.topAnchor.absolute = 1;

        // Clearing before the early return means a view opened with nothing selected is left empty
        // rather than showing old content.
        clear();

        // With nothing selected no button handlers are attached and nothing is built.
        if (selectedProduct == null && selectedSubscription == null)
        {
            return;
        }

        // Both collect buttons share one handler, which does nothing unless a subscription is
        // selected.
        EventDelegate.Add(subscribedCollectButton.onClick, OnCollectButtonPressed);
        EventDelegate.Add(unsubscribeButton.onClick, OnUnsubscribeButtonPressed);

        EventDelegate.Add(cancelledCollectButton.onClick, OnCollectButtonPressed);
        EventDelegate.Add(resubscribeButton.onClick, OnResubscribeButtonPressed);

        if (selectedProduct != null)
        {
            GameManager.Instance.LogEnterMoreDetailsStorePack(selectedProduct.ProductBackEndId);
            // For a product, month is only taken from Streak when the product was subscribed
            // before.
            if (selectedProduct.WasSubscribedBefore)
            {
                month = selectedProduct.Streak;
            }

            titleLabel.text = selectedProduct.PackName;
            StartCoroutine(checkProductStatusIEnum());
        }

        if (selectedSubscription != null)
        {
            GameManager.Instance.LogEnterMoreDetailsStorePack(selectedSubscription.PackId.ToString());
            month = selectedSubscription.Streak;
            titleLabel.text = selectedSubscription.SpecialTitle;
            StartCoroutine(checkSubscriptionStatusIEnum());
        }

        // Children are added in this order: tip, streak heading, base bonuses, daily loot, monthly
        // awards, info text; the cancellation notice is added inside the store callback, so its
        // place depends on when that callback runs.
        addTip();
        switch (showType)
        {
            case AutoRenewableSubscriptionShowType.MoreDetails:
                setForMoreDetails();
                break;
            case AutoRenewableSubscriptionShowType.Subscribed:
            case AutoRenewableSubscriptionShowType.CancelledAndActive:
                // Subscribed and CancelledAndActive take the same path; the store's answer, not
                // showType, decides which button group appears.
                checkSubscriptionStatus();
                break;
        }
        addStreak();

        if (selectedProduct != null)
        {
            addBaseBonuses(selectedProduct.PerksOffering, selectedProduct.PermanentBuffsOffering);
            addDailyLoot(selectedProduct.ProductOffering);
            addAdditionalMonthAwards(selectedProduct.MontlyDynamic);
        }

        if (selectedSubscription != null)
        {
            addBaseBonuses(selectedSubscription.PerksOffering, selectedSubscription.PermanentOffering);
            addDailyLoot(selectedSubscription.ProductOffering);
            addAdditionalMonthAwards(selectedSubscription.MontlyDynamic);
        }

        addInfo();
        // A single Reposition after every child is added lays out the whole table.
        table.Reposition();
    }

    private void OnDisable()
    {
        // Stops the availability poll and any pending collect request before the selection they
        // read is set to null.
        StopAllCoroutines();

        clear();

        selectedProduct = null;
        selectedSubscription = null;

        GameManager.Instance.uiScripts.store.contentPanel.topAnchor.relative = 0f;
        GameManager.Instance.uiScripts.store.contentPanel.topAnchor.absolute = 0;
    }

    /// <summary>
    /// Must be called before the object is enabled, because OnEnable reads the selection; the price
    /// label takes the product's price text directly.
    /// </summary>
    public void SetProduct(IAPStoreProduct _storeProduct, AutoRenewableSubscriptionShowType _showType = AutoRenewableSubscriptionShowType.MoreDetails)
    {
        selectedProduct = _storeProduct;
        priceLabel.text = _storeProduct.Price;
        showType = _showType;
    }

    public void SetSubscription(Subscription _subscription, AutoRenewableSubscriptionShowType _showType = AutoRenewableSubscriptionShowType.MoreDetails)
    {
        // The price is looked up through the external id of the pack whose InternalId matches; if
        // no pack matches, the label keeps its previous text.
        var gsp = Game.Instance.GameStorePacks.Find(x => x.InternalId == _subscription.PackId);
        if (gsp != null)
        {
            priceLabel.text = Singleton<MobileStore>.Instance.GetProductPrice(gsp.ExternalId);
        }
        selectedSubscription = _subscription;
        showType = _showType;
    }

    public void UpdateTitle(string _newTitle)
    {
        titleLabel.text = _newTitle;
    }

    /// <summary>
    /// The product path buys through BuyPackage, while the subscription path buys by the matching
    /// pack's external id.
    /// </summary>
    public void BuyProduct()
    {
        if (selectedProduct != null)
        {
            GameManager.Instance.BuyPackage(selectedProduct);
        }

        if (selectedSubscription != null)
        {
            var product = Game.Instance.GameStorePacks.Find(x => x.InternalId == selectedSubscription.PackId);
            GameManager.Instance.BuyProductWithId(product.ExternalId);
        }
    }

    public void OnUnsubscribeButtonPressed()
    {
        GameManager.Instance.uiModals.uIAutoRenewableSubscriptionUnsubscribeModal.Show();
    }

    /// <summary>
    /// The button press starts the collect request as a coroutine so the UI can wait for the server
    /// response.
    /// </summary>
    public void OnCollectButtonPressed()
    {
        if (selectedSubscription == null)
        {
            return;
        }
        StartCoroutine(collectIEnum());
    }

    public void OnResubscribeButtonPressed()
    {
        if (selectedSubscription != null)
        {
            Application.OpenURL("https://play.google.com/store/account/subscriptions");
        }
    }

    /// <summary>
    /// The UI is blocked only for the request and unblocked before the result is handled. Any
    /// response code outside 200 to 299 counts as failure: 204 succeeds and shows the success
    /// notice, while 302 shows the error notice.
    /// </summary>
    private IEnumerator collectIEnum()
    {
        Response response = new Response();
        GameManager.Instance.BlockUI();
        // The pack id is read once before the request so the same key is used to send the request
        // and to mark the stored subscription afterwards.
        var currentPackId = selectedSubscription.PackId;
        yield return StartCoroutine(RequestManager.Instance.CollectDailySubscription(response, currentPackId.ToString()));
        GameManager.Instance.UnBlockUI();

        if (response.Code < 200 || response.Code >= 300)
        {
            UINotification.Instance.Show(ScriptLocalization.ActionNotCompleted, ScriptLocalization.PleaseTryAgainLater, "error_icon");
        }
        else
        {
            // Marks the game's stored subscription entry for this pack as collected.
            Game.Instance.PlayerSubscriptions.First(x => x.Key == currentPackId).Value.IsCollected = true;
            UINotification.Instance.Show("Success!", ScriptLocalization.SubscriptionPackCollectedNotification, "monthly_chest");

            // Only a collect button that is currently visible is hidden, and its own button table
            // is repositioned without it.
            if (subscribedCollectButton.gameObject.activeInHierarchy)
            {
                NGUITools.SetActive(subscribedCollectButton.gameObject, false);
                subscribedButtonsTable.Reposition();
            }

            if (cancelledCollectButton.gameObject.activeInHierarchy)
            {
                NGUITools.SetActive(cancelledCollectButton.gameObject, false);
                cancelledAndActiveButtonsTable.Reposition();
            }
        }
    }

    /// <summary>
    /// Runs until StopAllCoroutines in OnDisable; each pass re-reads IsAvailable, so the buy button
    /// follows availability while the view is open and can override what setForMoreDetails set.
    /// </summary>
    private IEnumerator checkProductStatusIEnum()
    {
        while (true)
        {
            yield return Yielders.Get(1f);

            buyButton.SetActive(selectedProduct.IsAvailable);
        }
    }

    private IEnumerator checkSubscriptionStatusIEnum()
    {
        while (true)
        {
            yield return Yielders.Get(1f);
        }
    }

    /// <summary>
    /// Children are copied to a list first so the loop does not walk the transform while it
    /// changes; Unity's Destroy takes effect at the end of the frame.
    /// </summary>
    private void clear()
    {
        List<GameObject> children = new List<GameObject>();
        foreach (Transform child in table.transform) children.Add(child.gameObject);
        foreach (GameObject child in children) Destroy(child);
    }

    private void addTip()
    {
        GameObject tip = NGUITools.AddChild(table.gameObject, tipPrefab);
        var label = tip.transform.Find("Label").gameObject.GetComponent<UILabel>();
        label.text = I2.Loc.ScriptLocalization.autoRenewableSubscriptionMoreDetails;

        // Stretches the tip across the table with 40 units of inset on each side.
        setTextWidget(tip, table.transform, 40, -40);
    }

    private void addResubscribeInfo()
    {
        // The notice is only built for an owned subscription.
        if (selectedSubscription == null)
        {
            return;
        }

        GameObject text = NGUITools.AddChild(table.gameObject, textPrefab);
        var label = text.GetComponent<UILabel>();
        label.fontSize = 22;
        label.color = Color.red;
        // Seconds left become whole days rounded up: 90000 seconds is about 1.04 days and shows as
        // 2, while exactly 86400 seconds shows as 1.
        var daysTillLeft = (int)System.Math.Ceiling(System.TimeSpan.FromSeconds(Utils.GetTimeLeft(selectedSubscription.ExpireDate)).TotalDays);
        label.text = I2.Loc.ScriptLocalization.autoRenewableSubscriptionCollectCancellationNotice_1.Replace("{DAYS}", daysTillLeft.ToString());

        setTextWidget(text, table.transform, 40, -40);
    }

    private void addStreak()
    {
        GameObject text = NGUITools.AddChild(table.gameObject, textPrefab);
        var label = text.GetComponent<UILabel>();
        label.fontSize = 26;
        // The heading shows the upcoming month: a streak of 0 fills {MONTH} with 1, and a streak
        // of 2 fills it with 3.
        var text1 = I2.Loc.ScriptLocalization.autoRenewableSubscriptionMoreTitle.Replace("{MONTH}", (month + 1).ToString());
        label.text = text1.ToUpper();

        setTextWidget(text, table.transform, 40, -40);
    }

    private void addInfo()
    {
        GameObject text = NGUITools.AddChild(table.gameObject, textPrefab);
        var label = text.GetComponent<UILabel>();
        label.fontSize = 22;
        label.text = I2.Loc.ScriptLocalization.autoRenewableSubscriptionInfoText;

        setTextWidget(text, table.transform, 40, -40);
    }

    private void addBaseBonuses(List<StoreProductDisplay> _perks, List<StoreProductDisplay> _permanentBuffs)
    {
        // The block is skipped only when both lists are empty; otherwise at least one row is
        // created, so row is set before SetBottomAnchor.
        if (_perks.Count == 0 && _permanentBuffs.Count == 0)
        {
            return;
        }

        GameObject block = NGUITools.AddChild(table.gameObject, blockGridPrefab);
        var blockScript = block.GetComponent<UIAutoRenewableSubscriptionMoreDetailsBlock>();
        blockScript.SetName(I2.Loc.ScriptLocalization.autoRenewableSubscriptionBaseBonuses);
        blockScript.SetHorizontalAnchors(table.transform);

        GameObject row = null;
        UiAutoRenewableSubscriptionMoreDetailsRowItem script;

        for (int i = 0; i < _perks.Count; i++)
        {
            row = NGUITools.AddChild(blockScript.grid.gameObject, gridRowPrefab);
            script = row.GetComponent<UiAutoRenewableSubscriptionMoreDetailsRowItem>();
            script.SetPerkItem(false, string.Empty, _perks[i].displayText, _perks[i].id, true);
            script.SetAbsolutePosition(blockScript.grid.transform);
        }

        for (int i = 0; i < _permanentBuffs.Count; i++)
        {
            row = NGUITools.AddChild(blockScript.grid.gameObject, gridRowPrefab);
            script = row.GetComponent<UiAutoRenewableSubscriptionMoreDetailsRowItem>();
            // Each buff row shows the amount for the current month followed by a percent sign and
            // the text, e.g. an amount of 15 gives "15% " and then the displayText.
            script.SetBonuseItem(false, string.Empty, string.Format("{0}% {1}", _permanentBuffs[i].GetDisplayAmountForMonth(month), _permanentBuffs[i].displayText), _permanentBuffs[i].id, true);
            script.SetAbsolutePosition(blockScript.grid.transform);
        }

        // The block's bottom is anchored to the last row created, so the block's height follows
        // its rows.
        blockScript.SetBottomAnchor(row.transform);
        blockScript.grid.Reposition();
    }

    private void addDailyLoot(List<StoreProductDisplay> _items)
    {
        // An empty list adds no block, which also keeps row from staying null.
        if (_items.Count == 0)
        {
            return;
        }

        GameObject block = NGUITools.AddChild(table.gameObject, blockGridPrefab);
        var blockScript = block.GetComponent<UIAutoRenewableSubscriptionMoreDetailsBlock>();
        blockScript.SetName(I2.Loc.ScriptLocalization.autoRenewableSubscriptionDailyLoot);
        blockScript.SetHorizontalAnchors(table.transform);

        GameObject row = null;
        UiAutoRenewableSubscriptionMoreDetailsRowItem script;
        for (int i = 0; i < _items.Count; i++)
        {
            row = NGUITools.AddChild(blockScript.grid.gameObject, gridRowPrefab);
            script = row.GetComponent<UiAutoRenewableSubscriptionMoreDetailsRowItem>();
            // Daily loot rows carry a fixed "30x" label and the item's own display icon.
            script.SetDailyItem(true, "30x", _items[i].displayText, true, _items[i].displayIcon);
            script.SetAbsolutePosition(blockScript.grid.transform);
        }

        blockScript.SetBottomAnchor(row.transform);
        blockScript.grid.Reposition();
    }

    private void addAdditionalMonthAwards(List<StoreProductDisplay> _montly)
    {
        // An empty list adds no block.
        if (_montly.Count == 0)
        {
            return;
        }

        GameObject block = NGUITools.AddChild(table.gameObject, blockGridPrefab);
        var blockScript = block.GetComponent<UIAutoRenewableSubscriptionMoreDetailsBlock>();
        blockScript.SetName(I2.Loc.ScriptLocalization.autoRenewableSubscriptionAdditionalBuffsTitle);
        blockScript.SetHorizontalAnchors(table.transform);

        GameObject row = null;
        UiAutoRenewableSubscriptionMoreDetailsRowItem script;
        for (int i = 0; i < _montly.Count; i++)
        {
            row = NGUITools.AddChild(blockScript.grid.gameObject, gridRowPrefab);
            script = row.GetComponent<UiAutoRenewableSubscriptionMoreDetailsRowItem>();
            // Monthly award rows show montlyIncreaseText with the same fixed "30x" label.
            script.SetBonuseItem(true, "30x", _montly[i].montlyIncreaseText, _montly[i].id, true);
            script.SetAbsolutePosition(blockScript.grid.transform);
        }
        blockScript.SetBottomAnchor(row.transform);

        blockScript.grid.Reposition();
    }

    /// <summary>
    /// Anchors the widget's left and right edges to the target, offset by the given absolute
    /// values; 40 and -40 place both edges 40 units inside the target.
    /// </summary>
    private void setTextWidget(GameObject _go, Transform _target, int _absoluteLeft, int _absoluteRight)
    {
        var widget = _go.GetComponent<UIWidget>();

        widget.leftAnchor.target = _target;
        widget.leftAnchor.absolute = _absoluteLeft;

        widget.rightAnchor.target = _target;
        widget.rightAnchor.absolute = _absoluteRight;

        // Applies the new anchor targets right away instead of waiting for the next anchor update.
        widget.ResetAndUpdateAnchors();
    }

    /// <summary>
    /// Product layout: only the buy button is visible.
    /// </summary>
    private void setForMoreDetails()
    {
        buyButton.gameObject.SetActive(true);
        subscribedButtonsTable.gameObject.SetActive(false);
        cancelledAndActiveButtonsTable.gameObject.SetActive(false);
    }

    private void setForSubscribed()
    {
        buyButton.gameObject.SetActive(false);
        subscribedButtonsTable.gameObject.SetActive(true);
        cancelledAndActiveButtonsTable.gameObject.SetActive(false);

        // The collect button is shown only while the subscription has not been collected.
        NGUITools.SetActive(subscribedCollectButton.gameObject, !isCollected());

        // Draw calls for the button table are built immediately before the table is repositioned.
        NGUITools.ImmediatelyCreateDrawCalls(subscribedButtonsTable.gameObject);
        subscribedButtonsTable.Reposition();
    }

    private void setForCancelledAndStillActive()
    {
        // The cancelled layout also adds the red days-left notice to the content table.
        addResubscribeInfo();

        buyButton.gameObject.SetActive(false);
        subscribedButtonsTable.gameObject.SetActive(false);
        cancelledAndActiveButtonsTable.gameObject.SetActive(true);

        NGUITools.SetActive(cancelledCollectButton.gameObject, !isCollected());

        NGUITools.ImmediatelyCreateDrawCalls(cancelledAndActiveButtonsTable.gameObject);
        cancelledAndActiveButtonsTable.Reposition();
    }

    /// <summary>
    /// With no subscription selected this reports not collected.
    /// </summary>
    private bool isCollected()
    {
        if (selectedSubscription == null)
        {
            return false;
        }
        return selectedSubscription.IsCollected;
    }

    private void checkSubscriptionStatus()
    {
        if (selectedSubscription == null)
        {
            return;
        }

        // The store is queried by the external id of the pack matching the subscription's PackId.
        string product = Game.Instance.GameStorePacks.Find(x => x.InternalId == selectedSubscription.PackId).ExternalId;

        Singleton<MobileStore>.Instance.PreviouslyPurchasedAutoRenewableSubscription(product, (bool isStoreReady, bool subscriptionStillActive, bool isAutoRenewing) =>
                                                                                              {
                                                                                                  // When the store is not ready nothing changes, so
                                                                                                  // the button groups keep whatever state they had
                                                                                                  // before.
                                                                                                  if (!isStoreReady)
                                                                                                  {
                                                                                                      return;
                                                                                                  }

                                                                                                  if (subscriptionStillActive)
                                                                                                  {
                                                                                                      if (isAutoRenewing)
                                                                                                      {
                                                                                                          setForSubscribed();
                                                                                                      }
                                                                                                      else
                                                                                                      {
                                                                                                          setForCancelledAndStillActive();
                                                                                                      }
                                                                                                  }
                                                                                                  else
                                                                                                  {
                                                                                                      // A subscription the store reports as no longer
                                                                                                      // active gets the same layout as an active
                                                                                                      // auto-renewing one.
                                                                                                      setForSubscribed();
                                                                                                  }
                                                                                              });
    }
}
