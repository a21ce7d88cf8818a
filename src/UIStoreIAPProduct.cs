/*
 * Fills one store product card with the price, title, bonus badge, subscription texts and a row
 * per reward, plus an optional timer that hides the buy button once the offer runs out. Set must
 * run before the card works. Cards using rewardsGrid cap rows at five and add a "More" button when
 * more rewards exist, growing the card height when asked. While enabled, a timed product refreshes
 * its countdown every second, and offer-status events toggle the buy button for the matching
 * product id.
 */
using System;
using UnityEngine;

public class UIStoreIAPProduct : MonoBehaviour
{
	public IAPStoreProduct storeProduct;

	public GameObject addedRewardRow;

	public UILabel titleLabel;

	public UILabel priceLabel;

	public UICustomGridList rewardsGrid;

	public UIGrid trueRewardsGrid;

	public UILabel bonusLabel;

	public GameObject bonusDisplay;

	public UIButton buyButton;

	public UIButton moreButtonScript;

	public UILabel timerLabel;

	[Header("Subscription")]
	public UILabel subscriptionTitleLabel;

	public UILabel expirationLabel;

	public UILabel infoLabel;

	public virtual void Set(IAPStoreProduct sp, GameObject moreButton, bool shouldUpdateSize = false)
	{
		storeProduct = sp;
		// num counts the reward rows added; num2 is the row cap for rewardsGrid cards.
		int num = 0;
		int num2 = 5;
		priceLabel.text = storeProduct.Price;
		string text = string.Empty;
		int num3 = Convert.ToInt32(storeProduct.ProductBackEndId);
		bool active;
		// The back-end id decides the bonus badge; ids outside the listed cases show no badge.
		switch (num3)
		{
		default:
			text = storeProduct.PackName;
			active = false;
			break;
		case 2:
			text = "+50% " + I2.Loc.ScriptLocalization.BonusItemsStore;
			active = true;
			break;
		case 3:
			text = "+150% " + I2.Loc.ScriptLocalization.BonusItemsStore;
			active = true;
			break;
		case 10:
			text = "+160% " + I2.Loc.ScriptLocalization.BonusItemsStore;
			active = true;
			break;
		case 8:
			text = "+180% " + I2.Loc.ScriptLocalization.BonusItemsStore;
			active = true;
			break;
		case 6:
			text = "+200% " + I2.Loc.ScriptLocalization.BonusItemsStore;
			active = true;
			break;
		case 12:
			text = "+250% " + I2.Loc.ScriptLocalization.BonusItemsStore;
			active = true;
			break;
		case 13:
			text = "+300% " + I2.Loc.ScriptLocalization.BonusItemsStore;
			active = true;
			break;
		}
		// The title is moved to make room for the badge; these offsets apply only to
		// non-subscription cards with rewardsGrid.
		if (rewardsGrid != null && sp.Type != IAPStoreProduct.PackType.Subscription)
		{
			if (active)
			{
				titleLabel.topAnchor.absolute = -31;
				titleLabel.bottomAnchor.absolute = -83;
				bonusLabel.text = text;
			}
			else
			{
				titleLabel.topAnchor.absolute = -38;
				titleLabel.bottomAnchor.absolute = -90;
			}
		}
		titleLabel.ResetAndUpdateAnchors();
		NGUITools.SetActive(bonusDisplay, active);
		titleLabel.text = storeProduct.PackName;
		if (storeProduct.Type == IAPStoreProduct.PackType.Subscription)
		{
			titleLabel.text = I2.Loc.ScriptLocalization.SubscriptionPackTitle1.Replace("{DAILY_GOLD}", Utils.FormatNumber(storeProduct.GoldAmount));
			subscriptionTitleLabel.text = I2.Loc.ScriptLocalization.Get(storeProduct.SpecialTitle + "Tease");
			expirationLabel.text = I2.Loc.ScriptLocalization.Get(storeProduct.SpecialTitle + "Title");
			// Total gold in the info line is daily gold times days, e.g. 100 a day for 30 days
			// gives 3000.
			infoLabel.text = I2.Loc.ScriptLocalization.SubscriptionPackTitle2.Replace("{DAYS}", storeProduct.DaysSubscription + "").Replace("{TOTAL_GOLD}", Utils.FormatNumber(storeProduct.GoldAmount * storeProduct.DaysSubscription));
		}
		UIWidget component = GetComponent<UIWidget>();
		if (shouldUpdateSize)
		{
			// Adds 60 per reward row up to five, e.g. 8 rewards add 300 and 3 rewards add 180.
			component.height += Mathf.Clamp(storeProduct.ProductOffering.Count, 0, Mathf.Min(storeProduct.ProductOffering.Count, num2)) * 60;
		}
		if (timerLabel != null && !sp.HasTimer)
		{
			// The whole timer holder is hidden for products without a timer.
			timerLabel.transform.parent.gameObject.SetActive(value: false);
		}
		foreach (StoreProductDisplay item in storeProduct.ProductOffering)
		{
			num++;
			GameObject gameObject = null;
			if (rewardsGrid != null)
			{
				gameObject = NGUITools.AddChild(rewardsGrid.gameObject, addedRewardRow);
			}
			else if (trueRewardsGrid != null)
			{
				gameObject = NGUITools.AddChild(trueRewardsGrid.gameObject, addedRewardRow);
			}
			// Requires rewardsGrid or trueRewardsGrid to be assigned.
			UIWidget component2 = gameObject.GetComponent<UIWidget>();
			if (component2 != null)
			{
				Transform transform = ((!(rewardsGrid != null)) ? trueRewardsGrid.transform : rewardsGrid.transform);
				component2.leftAnchor.target = transform;
				component2.leftAnchor.absolute = 15;
				component2.rightAnchor.target = transform;
				component2.rightAnchor.absolute = -15;
				component2.ResetAndUpdateAnchors();
				// The row prefab must have children named Name, Value and Icon.
				component2.transform.Find("Name").GetComponent<UILabel>().text = item.displayText;
				component2.transform.Find("Value").GetComponent<UILabel>().text = item.displayAmount + " x";
				component2.transform.Find("Icon").GetComponent<UISprite>().spriteName = item.displayIcon;
			}
			// Only rewardsGrid cards stop at five rows; trueRewardsGrid gets every reward.
			if (rewardsGrid != null && num == num2)
			{
				break;
			}
		}
		if (rewardsGrid != null)
		{
			// The More button appears only when the cap was hit and rewards remain, e.g. 6 rewards
			// give 5 rows plus More, while exactly 5 give no button.
			if (num == num2 && num < storeProduct.ProductOffering.Count)
			{
				if (shouldUpdateSize)
				{
					// Extra height for the More button row, applied only when sizing was
					// requested.
					component.height += 80;
				}
				GameObject gameObject2 = NGUITools.AddChild(rewardsGrid.gameObject, moreButton);
				gameObject2.name = "ZZZZZZZ";
				UILabel componentInChildren = gameObject2.GetComponentInChildren<UILabel>();
				if (componentInChildren != null)
				{
					gameObject2.GetComponentInChildren<UILabel>().fontSize = 22;
					gameObject2.GetComponentInChildren<UILabel>().text = I2.Loc.ScriptLocalization.More;
				}
				UIWidget component3 = gameObject2.GetComponent<UIWidget>();
				if (component3 != null)
				{
					component3.leftAnchor.target = rewardsGrid.transform;
					component3.leftAnchor.absolute = 15;
					component3.rightAnchor.target = rewardsGrid.transform;
					component3.rightAnchor.absolute = -15;
					component3.height = 60;
					component3.ResetAndUpdateAnchors();
				}
				moreButtonScript = gameObject2.GetComponent<UIButton>();
			}
			// Update repeats this reposition every frame.
			rewardsGrid.Reposition();
		}
		if (storeProduct.HasTimer)
		{
			UpdateTimeLeft();
			StartRepeatingUpdateTimeLeft();
		}
	}

	private void UpdateTimeLeft()
	{
		float timeLeft = storeProduct.TimeLeft;
		if (timerLabel != null)
		{
			if (rewardsGrid != null)
			{
				timerLabel.text = Utils.FormatTime(timeLeft);
			}
			else
			{
				timerLabel.text = Utils.FormatTime(timeLeft);
			}
		}
		// At or past zero the offer is marked unavailable, and an asset-bundle card also closes
		// its window.
		if (timeLeft <= 0f)
		{
			UIStoreIAPProductAssetBundle uIStoreIAPProductAssetBundle = this as UIStoreIAPProductAssetBundle;
			if (uIStoreIAPProductAssetBundle != null)
			{
				uIStoreIAPProductAssetBundle.CloseWindow();
			}
			storeProduct.IsAvailable = false;
		}
		// The buy button and countdown are shown only while the product is available.
		if (!storeProduct.IsAvailable)
		{
			buyButton.gameObject.SetActive(value: false);
			if (timerLabel != null)
			{
				timerLabel.enabled = false;
			}
		}
		else
		{
			buyButton.gameObject.SetActive(value: true);
			if (timerLabel != null)
			{
				timerLabel.enabled = true;
			}
		}
	}

	public void Update()
	{
		if (rewardsGrid != null)
		{
			rewardsGrid.Reposition();
		}
	}

	private void OnEnable()
	{
		// Restarts the per-second countdown after re-enabling, since OnDisable cancels it.
		if (storeProduct != null && storeProduct.HasTimer)
		{
			StartRepeatingUpdateTimeLeft();
		}
		IAPStoreProduct.offerStatusChanged += CheckSubscriptionStatus;
	}

	private void OnDisable()
	{
		CancelInvoke("UpdateTimeLeft");
		CancelInvoke("CheckSubscriptionStatus");
		IAPStoreProduct.offerStatusChanged -= CheckSubscriptionStatus;
	}

	private void StartRepeatingUpdateTimeLeft()
	{
		// Cancelling first keeps a single repeating invoke even if this is called twice.
		CancelInvoke("UpdateTimeLeft");
		// First run is almost immediate, then once a second.
		InvokeRepeating("UpdateTimeLeft", 0.001f, 1f);
	}

	private void CheckSubscriptionStatus(string id)
	{
		// Events for other product ids are ignored.
		if (storeProduct != null && storeProduct.ProductId == id)
		{
			if (storeProduct.IsAvailable)
			{
				buyButton.gameObject.SetActive(value: true);
			}
			else
			{
				buyButton.gameObject.SetActive(value: false);
			}
		}
	}

	private void RepeatCheckSubscriptionStatus()
	{
		CancelInvoke("CheckSubscriptionStatus");
		InvokeRepeating("CheckSubscriptionStatus", 0.001f, 1f);
	}
}
