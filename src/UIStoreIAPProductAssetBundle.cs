/*
 * Fills a store entry for a time-limited bundle pack. On top of the base product setup, it writes
 * the pack name, a fixed bonus text for four product ids, and the remaining time. When
 * isWinterPromo is set, it also scrolls the reward list down and back in an endless loop. The
 * scroll distance is measured once in Start from the grid's child count.
 */
using UnityEngine;

public class UIStoreIAPProductAssetBundle : UIStoreIAPProduct
{
	public GameObject closeButton;
	public UILabel specialTitle;
	public UILabel specialTitleDescription;
	[Header("Winter Holiday Promo")]
	public bool isWinterPromo;
	public UILabel secondTitle;
	public UIScrollView scrollView;
	public UIGrid grid;
	public BoxCollider innerScrollViewCollider;
	/// <summary>
	/// Height of the whole reward list, set in Start. For example, 5 children with cellHeight 100
	/// give 500, so the downward pass turns back once clipOffset.y drops below -364.
	/// </summary>
	float rewardsOffset;
	bool reverseScroll;

	public override void Set(IAPStoreProduct sp, GameObject moreButton, bool shouldUpdateSize = false)
	{
		base.Set(sp, moreButton, shouldUpdateSize);
		IAPStoreProductAssetBundle ispa = sp as IAPStoreProductAssetBundle;
		if (isWinterPromo)
		{
			secondTitle.text = sp.PackName;
		}

		if (sp.ProductId == "waw_promopack10000" || sp.ProductId == "promopack10000")
		{
			if (bonusLabel != null)
			{
				this.bonusLabel.text = "+350% " + I2.Loc.ScriptLocalization.BonusItemsStore;
			}

		}

		if (sp.ProductId  == "waw_promopack5000" || sp.ProductId == "promopack5000")
		{
			if (bonusLabel != null)
			{
				this.bonusLabel.text = "+370% " + I2.Loc.ScriptLocalization.BonusItemsStore;
			}
		}
		timerLabel.text = ispa.TimeLeft.ToString();
		
	}

	public void SetCloseButtonState(bool isOn)
	{
		this.closeButton.SetActive(isOn);
	}

	public void CloseWindow()
	{
		if (closeButton != null)
		{
			closeButton.BroadcastMessage("OnClick");
		}
	}

	void Start()
	{
		if (isWinterPromo)
		{
			int childItems = grid.GetChildList().Count;
			float itemSize = grid.cellHeight;
			rewardsOffset = childItems * itemSize;
		}
	}

	void Update()
	{
		if (isWinterPromo)
		{
			if (!reverseScroll)
			{
				scrollView.Scroll(Time.deltaTime * -0.35f);
				if (scrollView.panel.clipOffset.y < -((rewardsOffset - 120) - 20 + 4))
				{
					reverseScroll = true;
				}
			}
			else
			{
				scrollView.Scroll(Time.deltaTime * 0.35f);
				if (scrollView.panel.clipOffset.y > -120)
				{
					reverseScroll = false;
				}
			}
		}
	}
}
