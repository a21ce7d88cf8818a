/*
 * Builds a popup listing what the active auto-renewable subscription gives: perks, percent bonuses
 * that grow with the streak, and daily gold and items, as grid rows in a scroll view that Update
 * scrolls down and back on its own. Each OnEnable clears the grid, rebuilds it from the
 * subscription indicator's active subscription and sizes the autoscroll from the row count. It
 * then asks the mobile store whether the subscription still renews, to choose the status texts.
 * Collecting blocks the UI during the request, closes the popup a frame later and marks the local
 * subscription collected on a 2xx reply.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using I2.Loc;
using SimpleJson;
using UnityEngine;

public class UIAutoRenewableSubscriptionChestDetails : MonoBehaviour {
	[SerializeField]
	protected UILabel titleLabel;

	[SerializeField]
	protected UILabel subTitleLabel;

	[SerializeField]
	protected UILabel statusLabel;

	[SerializeField]
	protected UILabel infoLabel;

	[SerializeField]
	protected UIScrollView scrollView;

	[SerializeField]
	protected GameObject resourceItemGo;

	[SerializeField]
	protected GameObject gridSubtitlePrefab;

	[SerializeField]
	protected UIButton collectButton;

	[SerializeField]
	protected UIButton resubscribeButton;

	[SerializeField]
	protected UIButton infoButton;

	[SerializeField]
	protected UIGrid itemsGrid;

	[SerializeField]
	protected UITable buttonsTableContainer;

	/// <summary>
	/// Direction of Update's back-and-forth autoscroll: false scrolls down, true scrolls back up.
	/// </summary>
	bool reverseScroll;

	/// <summary>
	/// Total content height, set by showItemsIEnum as row count times cell height, for example 10
	/// rows of 80 give 800; Update uses it for the downward stop.
	/// </summary>
	float autoscrollOffset;

	Subscription currentSubscription;

	void Awake() {
		// Listeners are added in Awake, which runs once per instance, so enabling the popup again
		// does not add the handlers a second time.
		EventDelegate.Add(collectButton.onClick, OnCollectSubscriptionButtonPressed);
		EventDelegate.Add(resubscribeButton.onClick, OnResubscribeButtonPressed);
		EventDelegate.Add(infoButton.onClick, OnInfoButtonPressed);
	}

	void OnEnable() {
		StartCoroutine(showItemsIEnum());
	}

	/// <summary>
	/// Speed is scaled by Time.deltaTime, so it does not depend on frame rate. With 800 of content
	/// and a 400-high panel, it turns around once clipOffset.y drops below -280, and it heads down
	/// again once clipOffset.y goes above 120.
	/// </summary>
	void Update() {
		if (!reverseScroll) {
			scrollView.Scroll(Time.deltaTime * -0.35f);

			//set stop position
			if (scrollView.panel.clipOffset.y < -(autoscrollOffset - scrollView.panel.height - 120f))
				reverseScroll = true;
		}
		else {
			scrollView.Scroll(Time.deltaTime * 0.35f);

			if (scrollView.panel.clipOffset.y - 120f > 0)
				reverseScroll = false;
		}
	}

	public void OnCollectSubscriptionButtonPressed() {
		StartCoroutine(collectSubscriptionIEnum());
	}

	public void OnResubscribeButtonPressed() {
		// Opens a fixed external subscription-management page outside the game.
		Application.OpenURL("https://play.google.com/store/account/subscriptions");
	}

	public void OnInfoButtonPressed() {
		GameManager.Instance.uiScripts.store.showProducts = false;
		GameManager.Instance.uiScripts.store.showAutoRenewableSubscription = true;
		// currentSubscription is only set by showItemsIEnum, so this relies on the popup having
		// been enabled first.
		GameManager.Instance.uiScripts.store.SetSubscription(currentSubscription, currentSubscription.ShowType);
		UIWindow.Show(GameManager.Instance.uiWindows.store, true);
		GameManager.Instance.uiScripts.store.UpdateTitle(
			ScriptLocalization.Get(currentSubscription.SpecialTitle));
	}

	void clear() {
		// Always removes child 0. NGUITools.Destroy detaches the child, so childCount drops on
		// each pass and the loop ends.
		while (itemsGrid.transform.childCount > 0) {
			NGUITools.Destroy(itemsGrid.transform.GetChild(0).gameObject);
		}

		// Shows both labels again, because setSubscriptionStatus or the zero-days check may have
		// hidden them on a previous opening.
		NGUITools.SetActive(infoLabel.gameObject, true);
		NGUITools.SetActive(statusLabel.gameObject, true);
	}

	/// <summary>
	/// Stretches a row to the scroll view's width with 40 units of inset on each side, and
	/// re-applies the anchors on every update.
	/// </summary>
	private void setAnchorsItems(GameObject _go) {
		var widget = _go.GetComponent<UIWidget>();
		widget.leftAnchor.target = scrollView.transform;
		widget.leftAnchor.Set(0f, 40f);
		widget.rightAnchor.target = scrollView.transform;
		widget.rightAnchor.Set(1f, -40f);
		widget.updateAnchors = UIRect.AnchorUpdate.OnUpdate;
		widget.ResetAndUpdateAnchors();
	}

	void addItem(string _quantity, string _title, string _spriteName, UIAtlas _atlas = null) {
		// The row prefab must have children named Amount, Label and Icon. When no atlas is passed,
		// the prefab's atlas is kept and only the sprite name changes.
		var go = NGUITools.AddChild(itemsGrid.gameObject, resourceItemGo);
		go.transform.Find("Amount").GetComponent<UILabel>().text = _quantity;
		go.transform.Find("Label").GetComponent<UILabel>().text = _title;
		var icon = go.transform.Find("Icon").GetComponent<UISprite>();
		if (_atlas != null)
			icon.atlas = _atlas;
		icon.spriteName = _spriteName;
		setAnchorsItems(go);
	}

	void addSubtitle(string _name) {
		var go = NGUITools.AddChild(itemsGrid.gameObject, gridSubtitlePrefab);
		go.transform.Find("Label").GetComponent<UILabel>().text = _name;
		setAnchorsItems(go);
	}

	/// <summary>
	/// true hides the cancellation notice and the resubscribe button; false shows them with the
	/// days left rounded up, for example 1.2 days shows 2. The table is repositioned because the
	/// buttons' visibility changed.
	/// </summary>
	void setSubscriptionStatus(bool _stillSubscribed) {
		if (_stillSubscribed) {
			NGUITools.SetActive(infoLabel.gameObject, false);
			NGUITools.SetActive(resubscribeButton.gameObject, false);
			statusLabel.text = ScriptLocalization.SubscriptionPackCollectPopupInfo;
			buttonsTableContainer.Reposition();
		}
		else {
			NGUITools.SetActive(infoLabel.gameObject, true);
			NGUITools.SetActive(resubscribeButton.gameObject, true);

			var days = (int) Math.Ceiling(TimeSpan.FromSeconds(Utils.GetTimeLeft(currentSubscription.ExpireDate))
				.TotalDays);
			infoLabel.text =
				ScriptLocalization.autoRenewableSubscriptionCollectCancellationNotice_1.Replace("{DAYS}",
					days.ToString());
			statusLabel.text = ScriptLocalization.autoRenewableSubscriptionCollectCancellationNotice_2;
			buttonsTableContainer.Reposition();
		}
	}

	IEnumerator showItemsIEnum() {
		clear();

		currentSubscription = GameManager.Instance.uiScripts.uiSubscriptionIndicator.CurrentActiveSubscription;
		//perks section
		//perks: json array
		addSubtitle(ScriptLocalization.autoRenewableSubscriptionBaseBonuses);
		// Perks are listed under the base-bonuses subtitle. A perk with no image details falls
		// back to its raw value as the title and an empty sprite.
		if (currentSubscription.PerksJsonArray != null) {
			currentSubscription.PerksJsonArray.ForEach((item) => {
				var imageDetails = Game.Instance.Perks.GetPerkImageDetails(item.ToString());
				if (imageDetails != null) {
					addItem(string.Empty, Game.Instance.Perks.GetPerkLocalizedName(item.ToString()),
						imageDetails.imageName, imageDetails.atlas.Reference);
				}
				else {
					addItem(string.Empty, item.ToString(), string.Empty, null);
				}
			});
		}

		//bonuses collection
		if (currentSubscription.BonusesNode != null) {
			var tEnumerator = currentSubscription.BonusesNode.NodesWithKeys.GetEnumerator();
			while (tEnumerator.MoveNext()) {
				var id = ConvertJson.ToInt32(tEnumerator.Current.Key);
				var value = ConvertJson.ToFloat(tEnumerator.Current.Value.GetValue("value"));
				var increase = ConvertJson.ToFloat(tEnumerator.Current.Value.GetValue("increase"));
				var cap = ConvertJson.ToFloat(tEnumerator.Current.Value.GetValue("cap"));

				// The bonus grows by increase per streak step and is clamped to cap. For example,
				// value 5, increase 1 and cap 10 give 8 at streak 3 and 10 at streak 7.
				var bonusValueFinal = Mathf.Min(value + currentSubscription.Streak * increase, cap);

				//try to load the bonus image details
				var imageDetails = Game.Instance.Bonuses.GetBonusImageDetails(id);
				if (imageDetails == null) {
					addItem(
						string.Format("{0} %", bonusValueFinal),
						Game.Instance.Bonuses.GetBonusLocalizedName(id),
						string.Empty,
						null
					);
				}
				else {
					addItem(
						string.Format("{0} %", bonusValueFinal),
						Game.Instance.Bonuses.GetBonusLocalizedName(id),
						imageDetails.imageName,
						imageDetails.atlas.Reference
					);
				}
			}
		}

		//LOOT SECTION
		addSubtitle(ScriptLocalization.autoRenewableSubscriptionDailyLoot);
		// Gold grows with the streak only when an increase is set, and is capped by GoldCap; for
		// example amount 100, increase 50, streak 2 and cap 300 give 200. Otherwise the flat
		// amount is shown.
		if (currentSubscription.GoldIncrease > 0) {
			var goldQuantity = Mathf.Min(
			                       currentSubscription.GoldAmount
			                       + currentSubscription.GoldIncrease * currentSubscription.Streak,
			                       currentSubscription.GoldCap);
			addItem(string.Empty, goldQuantity + " " + ScriptLocalization.Gold, "gold_l");
		}
		else {
			addItem(string.Empty, currentSubscription.GoldAmount + " " + ScriptLocalization.Gold, "gold_l");
		}

		// Each entry's id must name an item known to Game.Instance.Items, which supplies the row's
		// title and icon.
		foreach (JSONNode item in currentSubscription.ItemsJsonArray) {
			var itemId = ConvertJson.ToString(item.GetValue("id"));
			var itemQuantity = ConvertJson.ToInt32(item.GetValue("amount"));

			//items
			var tempItem = Game.Instance.Items.GetItem(itemId);

			//ITEMS:
			addItem(
				Utils.FormatNumber(itemQuantity),
				tempItem.GetTitle(),
				tempItem.GetIconSpriteName()
			);
		}

		//Calculate how much the scroller should autoscroll
		var itemNo = itemsGrid.GetChildList().Count;
		// The count covers every grid child, subtitle rows included, so each row is assumed to be
		// one cellHeight tall.
		var itemHeight = itemsGrid.cellHeight;

		autoscrollOffset = itemNo * itemHeight;

		// Waits one frame after adding the rows before resetting the clip offset and laying out
		// the grid.
		yield return null;
		scrollView.panel.clipOffset = new Vector2(scrollView.panel.clipOffset.x, 0);
		itemsGrid.Reposition();

		//fix grid position
		scrollView.ResetPosition();
		// Sets the vertical drag to 0 so the autoscroll starts from the first row.
		scrollView.SetDragAmount(0.5f, 0, false);

		// Days left, rounded up. Only a result of exactly 0 hides both labels, and clear shows
		// them again on the next opening.
		var daysRemaining = (int) Math.Ceiling(TimeSpan.FromSeconds(Utils.GetTimeLeft(currentSubscription.ExpireDate))
			.TotalDays);
		//hide the status and info messages when no days remain
		if (daysRemaining == 0) {
			NGUITools.SetActive(statusLabel.gameObject, false);
			NGUITools.SetActive(infoLabel.gameObject, false);
		}

		// The store check that follows may replace this text through setSubscriptionStatus(false).
		infoLabel.text = ScriptLocalization.SubscriptionPackCollectPopupInfo;

		// SpecialTitle is used as a localization key as it stands when it already contains
		// "Title"; otherwise "Title" is appended, so "X" becomes "XTitle".
		if (currentSubscription.SpecialTitle.Contains("Title")) {
			titleLabel.text = ScriptLocalization.Get(currentSubscription.SpecialTitle);
		}
		else {
			titleLabel.text = ScriptLocalization.Get(currentSubscription.SpecialTitle + "Title");
		}

		// {MONTH} gets streak + 1, so streak 0 shows 1.
		subTitleLabel.text = ScriptLocalization.autoRenewableSubscriptionMoreTitle.Replace(
			"{MONTH}", (currentSubscription.Streak + 1).ToString());

		//verify the subscription state with the mobile store
		checkSubscriptionStatus();
	}

	void checkSubscriptionStatus() {
		// With no subscription, the status is shown as still subscribed and the store is not
		// asked.
		if (currentSubscription == null) {
			setSubscriptionStatus(true);
			return;
		}

		//try to get external id from active subscription
		var internalId = currentSubscription.PackId;
		// The first store pack with the subscription's internal pack id supplies the external id
		// that the mobile store is queried with.
		var xternalId = Game.Instance.GameStorePacks.Find(x => x.InternalId == internalId).ExternalId;
		MobileStore.Instance.PreviouslyPurchasedAutoRenewableSubscription(xternalId, (isStoreReady,
			subscriptionStillActive, isAutoRenewing) => {
				// When the store is not ready, the labels keep whatever they already show. Active
				// and renewing maps to true, active but not renewing maps to false (cancellation
				// notice), and inactive maps to true.
				if (!isStoreReady)
					return;

				if (subscriptionStillActive) {
					if (isAutoRenewing)
						setSubscriptionStatus(true);
					else
						setSubscriptionStatus(false);
				}
				else
					setSubscriptionStatus(true);
			});
	}

	//Send request to mark the subscription chest as collected
	IEnumerator collectSubscriptionIEnum() {
		// Reads the pack id from the indicator again, not from currentSubscription, then blocks
		// the UI until the request finishes.
		var response = new Response();

		GameManager.Instance.BlockUI();
		var packId = GameManager.Instance.uiScripts.uiSubscriptionIndicator.CurrentActiveSubscription.PackId;
		yield return StartCoroutine(RequestManager.Instance.CollectDailySubscription(response, packId.ToString()));
		GameManager.Instance.UnBlockUI();

		// The popup closes whatever the result; the notification that follows is shown after it.
		StartCoroutine(closeWindowIEnum());

		// Any code outside 200–299 counts as a failure, for example 0 or 500.
		if (response.Code < 200 || response.Code >= 300) {
			//show failure notification
			UINotification.Instance.Show(ScriptLocalization.ActionNotCompleted,
				ScriptLocalization.PleaseTryAgainLater, "error_icon");
		}
		else {
			//response is good.
			//flag it like it is collected
			var localSubscription = Game.Instance.PlayerSubscriptions.First(x => x.Key == packId).Value;
			// Expects a player subscription keyed by this pack id; First throws if there is none.
			localSubscription.IsCollected = true;
			UINotification.Instance.Show("Success!", ScriptLocalization.SubscriptionPackCollectedNotification,
				"monthly_chest");
		}
	}

	IEnumerator closeWindowIEnum() {
		// Waits one frame, then hides the popup's panel.
		yield return null;
		UIWindow.Hide(GameManager.Instance.uiModals.autoRenewableSubscriptionChestDetails.GetComponent<UIPanel>());
	}
}
