/*
 * Store window controller that shows either the product list or a single detail view. Callers set
 * the flags and call SetProduct or SetSubscription before enabling; OnEnable reads them to pick
 * the visible panel, title and subscription text, and OnDisable resets them so the next opening
 * defaults to the product list.
 */
using UnityEngine;

public class UIStore : MonoBehaviour
{
	public UIStoreProducts products;

	public UIIAPDetails productDetails;

	public UIAutoRenewableSubscriptionDetails autoRenewableSubscriptionDetails;

	public UILabel title;

	public UILabel subscriptionDetail;

	public UIPanel contentPanel;

	public bool showOnlySubscriptions;

	public bool showAutoRenewableSubscription;

	public bool showProducts = true;

	public void OnEnable()
	{
		// Side and top insets are zeroed on each enable; only the bottom inset varies below.
		subscriptionDetail.leftAnchor.absolute = 0;
		subscriptionDetail.rightAnchor.absolute = 0;
		subscriptionDetail.topAnchor.absolute = 0;
		if (showProducts)
		{
			products.gameObject.SetActive(value: true);
			productDetails.gameObject.SetActive(value: false);
			autoRenewableSubscriptionDetails.gameObject.SetActive(value: false);
			if (showOnlySubscriptions)
			{
				title.text = I2.Loc.ScriptLocalization.SubscriptionModalTitle;
				subscriptionDetail.text = I2.Loc.ScriptLocalization.SubscriptionModalInfo;
				// Leaves 50 units under the subscription text in subscription-only mode.
				subscriptionDetail.bottomAnchor.absolute = -50;
			}
			else
			{
				title.text = I2.Loc.ScriptLocalization.Store;
				subscriptionDetail.text = string.Empty;
				subscriptionDetail.bottomAnchor.absolute = 0;
			}
		}
		else
		{
			products.gameObject.SetActive(value: false);
			// This branch only switches a detail view on and leaves the other one's state as it
			// was.
			if (!showAutoRenewableSubscription)
			{
				productDetails.gameObject.SetActive(value: true);
			}
			else
			{
				autoRenewableSubscriptionDetails.gameObject.SetActive(value: true);
			}
			title.text = I2.Loc.ScriptLocalization.Store;
			subscriptionDetail.text = string.Empty;
			subscriptionDetail.bottomAnchor.absolute = 0;
		}
		subscriptionDetail.ResetAndUpdateAnchors();
	}

	public void OnDisable()
	{
		title.text = I2.Loc.ScriptLocalization.Store;
		// showOnlySubscriptions is not reset here, so it carries over into the next opening.
		showProducts = true;
		showAutoRenewableSubscription = false;
	}

	public void SetProduct(IAPStoreProduct _product, bool _isAutoRenewableSubscription = false)
	{
		if (_isAutoRenewableSubscription)
		{
			autoRenewableSubscriptionDetails.SetProduct(_product, AutoRenewableSubscriptionShowType.MoreDetails);
		}
		else
		{
			productDetails.SetProduct(_product);
		}
		// Recorded so ShowDetailsWindow and UpdateTitle target the matching detail view.
		showAutoRenewableSubscription = _isAutoRenewableSubscription;
	}

	public void SetSubscription(Subscription _subscription, AutoRenewableSubscriptionShowType _showType)
	{
		showAutoRenewableSubscription = true;
		autoRenewableSubscriptionDetails.SetSubscription(_subscription, _showType);
	}

	public void ShowDetailsWindow()
	{
		if (showAutoRenewableSubscription)
		{
			UIWindow.Show(autoRenewableSubscriptionDetails.gameObject.GetComponent<UIPanel>(), false);
		}
		else
		{
			UIWindow.Show(productDetails.gameObject.GetComponent<UIPanel>(), false);
		}
	}

	public void UpdateTitle(string _newTitle)
	{
		// Plain products ignore the call; only the subscription view is retitled.
		if (showAutoRenewableSubscription)
		{
			autoRenewableSubscriptionDetails.UpdateTitle(_newTitle);
		}
	}
}
