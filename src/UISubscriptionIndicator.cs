/*
 * Shows or hides a button that points the player to subscriptions. After
 * CheckForActiveSubscriptions starts it, the check repeats once a second. With an uncollected
 * subscription, the button opens the chest modal or the pack modal, depending on whether the
 * subscription auto-renews. Otherwise, during the account's first two days and while a
 * subscription pack is on sale, it opens the store filtered to subscriptions.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public class UISubscriptionIndicator : MonoBehaviour {

    public Subscription CurrentActiveSubscription { get; private set; }
    /// <summary>
    /// True while the collect handler is bound, so the repeating check does not rebind the button
    /// every second. It resets only when no uncollected subscription is found.
    /// </summary>
    bool shouldCollectSubscription;

    public void CheckForActiveSubscriptions()
    {
        InvokeRepeating("SetActiveSubscription", 0, 1);
    }

    public void SetActiveSubscription()
    {
        CurrentActiveSubscription = null;
        if (Game.Instance.PlayerSubscriptions == null)
        {
            return;
        }
        // FirstOrDefault on a dictionary yields a pair with a null Value when nothing matches,
        // which is why the result is compared with the default pair.
        KeyValuePair<int, Subscription> subscription = Game.Instance.PlayerSubscriptions.FirstOrDefault(x => !x.Value.IsCollected && !isSubscriptionExpired(x.Value));
        if (!subscription.Equals(default(KeyValuePair<int, Subscription>)))
        {
            CurrentActiveSubscription = subscription.Value;
        }
        if (CurrentActiveSubscription != null)
        {
            if (!shouldCollectSubscription)
            {
                NGUITools.SetActive(this.gameObject, true);
                UIButton btn = this.gameObject.GetComponent<UIButton>();
                EventDelegate.Set(btn.onClick, delegate ()
                {
                    if (CurrentActiveSubscription.IsAutoRenewableSubscription)
                    {
                        UIModal.Instance.HideExistingAndShow(GameManager.Instance.uiModals.autoRenewableSubscriptionChestDetails.gameObject);
                    }
                    else 
                    {
                        UIModal.Instance.HideExistingAndShow(GameManager.Instance.uiModals.subscriptionPackModal.gameObject);
                    }
                });
                shouldCollectSubscription = true;
            }
        }
        else
        {
            shouldCollectSubscription = false;
            IncetiveSubscriptions();
        }
    }

    public void IncetiveSubscriptions()
    {
        // TimeSpan.Days counts whole days, so an account 1 day 23 hours old still qualifies and
        // one exactly 2 days old does not.
        bool shouldIncetivise = ((DateTime.Now - Game.Instance.User.CreatedAt).Days < 2) &&
            Game.Instance.InAppPurchaseStoreItems.Exists(x => x.IsAvailable && x.Type == IAPStoreProduct.PackType.Subscription);
        if (shouldIncetivise && !shouldCollectSubscription)
        {
            NGUITools.SetActive(this.gameObject, shouldIncetivise);
            UIButton btn = this.gameObject.GetComponent<UIButton>();
            EventDelegate.Set(btn.onClick, delegate ()
            {
                GameManager.Instance.uiScripts.store.showOnlySubscriptions = true;
                UIWindow.Show(GameManager.Instance.uiWindows.store);

            });
        }
        else
        {
            // Without an incentive, the button stays visible only while a subscription is waiting
            // to be collected.
            NGUITools.SetActive(this.gameObject, shouldCollectSubscription);
        }
    }

    
    /// <summary>
    /// Hiding this button from SetActiveSubscription also lands here, so the once-a-second check
    /// stops until CheckForActiveSubscriptions is called again.
    /// </summary>
    void OnDisable()
    {
        CancelInvoke("SetActiveSubscription");
        GameManager.Instance.uiScripts.uiConnectivityButton.HandleConnectivity();
    }

    bool isSubscriptionExpired(Subscription s)
    {
        return false;
    }
}
