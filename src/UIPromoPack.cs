/*
 * Drives one NGUI panel that shows a store promo or subscription pack. Set stores the pack name
 * and starts ISet, which waits for the pack's asset bundle to load, then loads its config and
 * image, fills the texts, wires the buttons, builds the item rows, applies colors and picks the
 * subscription or promo layout. OnEnable fades the panel in and waits until ISet has assigned
 * storeProduct before starting a once-per-second countdown. The countdown can be a looping fake
 * timer whose start time is saved in PlayerPrefs under "loop_" plus the pack name. Offer status
 * events switch the buy button on or off.
 */
using UnityEngine;
using System.Collections;

public class UIPromoPack : MonoBehaviour {

	public PromoPackConfig config;
	public bool isFullscreen;

	[Header("Components")]
	public UISprite outerBorder;
	public UILabel titleText;
	public UILabel descriptionText;
	public UISprite contentBorder;
	public UILabel contentHeaderText;
	public UISprite contentHeader;
	public UISprite contentBody;
	public UISprite subscriptionHeader;
	public UILabel subscriptionHeaderText;
	public UISprite extraInfo;
	public UILabel extraInfoText;
	public UI2DSprite promoPackImage;
	public UILabel bonusText;
	public UILabel priceText;
	public UILabel timerText;
	public GameObject ribbonDisplay;
	public GameObject bonusDisplay;
	public GameObject timerDisplay;
	public UIGrid itemListingGrid;
	public GameObject itemListingPrefab;
	public Transform anchor;

	public UIButton showMoreButton;
	public UIButton buyPackButton;
	public UIButton closeButton;

	private IAPStoreProductAssetBundle storeProduct;
	/// <summary>
	/// True when the panel is shown as a closable window. This changes what Show More does and
	/// makes expiry hide the whole promo display.
	/// </summary>
	private bool isWindowDisplay = false;

	private UIWidget uiWidget;
	private System.DateTime promoEndTime;

	/// <summary>
	/// Set by Set before ISet runs; used as the suffix of the PlayerPrefs loop key.
	/// </summary>
	private string promoPackNameID;

	void Awake () {
		// OnEnable uses this widget to start the fade, so it must be cached here first.
		uiWidget = GetComponent<UIWidget>();

		EventDelegate.Add(closeButton.onClick, () => {
			GameManager.Instance.uiScripts.uiPromoDisplay.Hide();
		});
	}

	IEnumerator ISet (string promoPackName, IAPStoreProduct sp, bool showCloseButton = false) {
		// Polls once per frame; if the bundle never loads, the coroutine keeps waiting and the
		// panel is never filled.
		while (!BundleManager.Instance.IsBundleLoaded(promoPackName)) {
			yield return null;
		}

		PromoPackConfig promoConfig = BundleManager.Instance.GetAssetFromBundle(promoPackName, "config") as PromoPackConfig;
		Texture2D promoTexture = BundleManager.Instance.GetAssetFromBundle(promoPackName, "image") as Texture2D;

		if (promoTexture != null) {
			// The sprite covers the whole texture, with its pivot at the bottom-left corner
			// (Vector2.zero) and 100 pixels per unit.
			Sprite bannerImage = Sprite.Create(promoTexture, new Rect(0, 0, promoTexture.width, promoTexture.height), Vector2.zero, 100.0f);
			promoPackImage.sprite2D = bannerImage;
		}

		// When the bundle has no config, the config already assigned in the inspector is kept.
		if (promoConfig != null) {
			config = promoConfig;
		}

		isWindowDisplay = showCloseButton;

		// The "as" cast yields null for other product types; WaitForStoreProduct keeps waiting as
		// long as this stays null.
		storeProduct = sp as IAPStoreProductAssetBundle;

		// Falls back to an empty title when the config has no entry for the current language.
		LocalDictionary title = config.specialTitle.Find(x => x.key == I2.Loc.LocalizationManager.CurrentLanguage);
		titleText.text = title != null ? title.value : string.Empty;

		LocalDictionary description = config.specialTitleDescription.Find(x => x.key == I2.Loc.LocalizationManager.CurrentLanguage);
		descriptionText.text = description != null ? description.value : string.Empty;

		if (storeProduct.DaysSubscription > 0) {
			// Example: GoldAmount 100 and DaysSubscription 30 fill {DAILY_GOLD} with 100, {DAYS}
			// with 30 and {TOTAL_GOLD} with FormatNumber(3000).
			contentHeaderText.text = I2.Loc.ScriptLocalization.SubscriptionPackTitle1.Replace("{DAILY_GOLD}", storeProduct.GoldAmount.ToString()) +
				"\n" +
                I2.Loc.ScriptLocalization.SubscriptionPackTitle2.Replace("{DAYS}", storeProduct.DaysSubscription.ToString()).Replace("{TOTAL_GOLD}", Utils.FormatNumber(storeProduct.DaysSubscription * storeProduct.GoldAmount));

		} else {

			contentHeaderText.text = storeProduct.PackName;

		}

		priceText.text = storeProduct.Price;

		// EventDelegate.Set replaces the earlier handlers, so calling Set more than once does not
		// stack click actions.
		EventDelegate.Set(showMoreButton.onClick, () => {
			if (isWindowDisplay) {
				GameManager.Instance.uiScripts.uiPromoDisplay.Hide();
				// The daily rewards modal is switched off at the end of the frame, through the
				// coroutine.
				StartCoroutine(HideDailyRewardsWindow());
				GameManager.Instance.uiScripts.store.showProducts = false;
				GameManager.Instance.uiScripts.store.SetProduct(storeProduct, false);
				UIWindow.Show(GameManager.Instance.uiWindows.store, true);
			} else {
				GameManager.Instance.uiScripts.store.SetProduct(sp, false);
				GameManager.Instance.uiScripts.store.ShowDetailsWindow();
			}
		});

		EventDelegate.Set(buyPackButton.onClick, () => {
			GameManager.Instance.BuyPackage(storeProduct);
		});

		closeButton.gameObject.SetActive(showCloseButton);

		// Old rows are cleared first so that a reused panel does not pile up listings.
		ClearItemListings();

		AddItemListings(storeProduct.ProductOffering);

		// Runs after config may have been replaced from the bundle, so the colors come from the
		// loaded config.
		ApplyConfig();

		// Uses the subscription layout whenever DaysSubscription is nonzero; otherwise the
		// subscription strips are collapsed.
		if (storeProduct.DaysSubscription != 0) {
			SetSubscriptionMode();

			subscriptionHeaderText.text = storeProduct.SpecialTitle;
			extraInfoText.text = I2.Loc.ScriptLocalization.SubscriptionPackInfo.Replace("{TOTAL_GOLD_AMOUNT}", Utils.FormatNumber(storeProduct.GoldAmount * storeProduct.DaysSubscription) + " " + I2.Loc.ScriptLocalization.Gold).Replace("{NUMBER}", storeProduct.DaysSubscription.ToString());
		} else {
			SetPromoMode();
		}

		gameObject.name = "Promo pack: " + promoPackName;
	}

	public void Set (string promoPackName, IAPStoreProduct sp, bool showCloseButton = false) {
		// Stored before the coroutine starts, because the loop-timer code reads it to build its
		// PlayerPrefs key.
		promoPackNameID = promoPackName;
		StartCoroutine(ISet(promoPackName, sp, showCloseButton));
	}

	private IEnumerator HideDailyRewardsWindow() {
        yield return new WaitForEndOfFrame();
        NGUITools.SetActive(GameManager.Instance.uiWindows.dailyRewardsModal.cachedGameObject, false);
    }

	/// <summary>
	/// Shows the subscription header and extra-info strips at a height of 35 and full opacity.
	/// </summary>
	private void SetSubscriptionMode () {
		extraInfo.height = 35;
		extraInfo.alpha = 1f;
		extraInfo.leftAnchor.absolute = 0;
		extraInfo.rightAnchor.absolute = 0;
		extraInfo.ResetAndUpdateAnchors();

		subscriptionHeader.height = 35;
		subscriptionHeader.alpha = 1f;
		subscriptionHeader.leftAnchor.absolute = 0;
		subscriptionHeader.rightAnchor.absolute = 0;
		subscriptionHeader.ResetAndUpdateAnchors();
	}

	/// <summary>
	/// Collapses both strips to a height of 2 and alpha 0 instead of deactivating them, so the
	/// anchored layout stays the same.
	/// </summary>
	private void SetPromoMode () {
		extraInfo.height = 2;
		extraInfo.alpha = 0f;
		extraInfo.leftAnchor.absolute = 0;
		extraInfo.rightAnchor.absolute = 0;
		extraInfo.ResetAndUpdateAnchors();

		subscriptionHeader.height = 2;
		subscriptionHeader.alpha = 0f;
		subscriptionHeader.leftAnchor.absolute = 0;
		subscriptionHeader.rightAnchor.absolute = 0;
		subscriptionHeader.ResetAndUpdateAnchors();
	}

	private void ClearItemListings () {
		// The loop depends on each NGUITools.Destroy call removing child 0 from the grid at once,
		// so that childCount goes down.
		while (itemListingGrid.transform.childCount > 0) {
			NGUITools.Destroy(itemListingGrid.transform.GetChild(0).gameObject);
		}
	}

	IEnumerator StartDisplay () {
		yield return new WaitForEndOfFrame();
		// Fades the panel's alpha to 1 over 0.3 seconds with no delay, one frame after it was set
		// to 0.
		TweenAlpha.Begin(gameObject, 0.3f, 1f, 0f);
	}

	void OnEnable () {
		// The panel starts out invisible so that StartDisplay can fade it in.
		uiWidget.alpha = 0f;

		StartCoroutine(StartDisplay());
		StartCoroutine(WaitForStoreProduct());

		// This subscription is paired with the removal in OnDisable, so each enable adds exactly
		// one handler.
		IAPStoreProduct.offerStatusChanged += CheckPromoStatus;
	}

	IEnumerator WaitForStoreProduct () {
		// OnEnable can run before Set, so the timer setup waits until ISet has assigned the
		// product.
		while (storeProduct == null) {
			yield return null;
		}

		timerDisplay.SetActive(storeProduct.HasTimer);
		if (storeProduct.HasTimer) {
			uiWidget.ResetAndUpdateAnchors();
			StartRepeatingUpdateTimeLeft();
		}

	}

	void OnDisable () {
		// Stops the countdown while the panel is hidden; StartRepeatingUpdateTimeLeft restarts it
		// after the next enable.
		CancelInvoke("UpdateTimer");
		IAPStoreProduct.offerStatusChanged -= CheckPromoStatus;
	}

	void StartRepeatingUpdateTimeLeft () {
		// The real expiry time is the default; a nonzero FakeTimerDuration overrides it with the
		// looping timer.
		promoEndTime = storeProduct.ExpireTime;
		if (storeProduct.FakeTimerDuration != 0) {
			SetLoopTimer();
		}

		// Cancelling first keeps a re-enabled panel from running two repeating timers.
		CancelInvoke("UpdateTimer");

		// The first tick comes almost at once, then one tick every second.
		InvokeRepeating("UpdateTimer", 0.001f, 1f);
	}

	void AddItemListings (System.Collections.Generic.List<StoreProductDisplay> items) {
		int portraitVisibleListingsCount = 2; // visible listings in UI
		int landscapeVisibleListingsCount = 7; // visible listings in UI

		int visibleListings = isFullscreen ? landscapeVisibleListingsCount : portraitVisibleListingsCount;
		// Example: in portrait mode with 5 items, visibleListings stays 2 and the loop builds 3
		// rows; with 2 items it becomes 1 and builds 2 rows; with no items it is -1 and builds
		// none.
		visibleListings = visibleListings < items.Count ? visibleListings : items.Count - 1;

		for (int i = 0; i <= visibleListings; i++) {
			StoreProductDisplay item = items[i];
			GameObject itemListingObj = NGUITools.AddChild(itemListingGrid.gameObject, itemListingPrefab);
			UIPromoPackItemListing itemListing = itemListingObj.GetComponent<UIPromoPackItemListing>();
			UIWidget widget = itemListingObj.GetComponent<UIWidget>();
			itemListing.Set(item.displayIcon, item.displayText, item.displayAmount, config.itemListingTextColor);

			if (i == visibleListings) {
				// The last row built hides its separator line.
				itemListing.separator.SetActive(false);
			}

			// Stretches each row across the anchor with an inset of 20 on each side.
			widget.leftAnchor.target = anchor;
			widget.leftAnchor.absolute = 20;
			widget.rightAnchor.target = anchor;
			widget.rightAnchor.absolute = -20;
			widget.ResetAndUpdateAnchors();
		}

		itemListingGrid.Reposition();
	}

	bool isLoopActive () {
		// The loop is active when the saved start time parses and the adjusted time is before
		// start plus FakeTimerDuration minutes; a start of 12:00 with a duration of 60 stays
		// active until 13:00.
		if (PlayerPrefs.HasKey("loop_" + promoPackNameID)) {
			string lastResetPrefs = PlayerPrefs.GetString("loop_" + promoPackNameID);

			// Both the loop check and the countdown use UTC plus Game.Instance.TimeOffset.
			System.DateTime timeNow = System.DateTime.UtcNow + Game.Instance.TimeOffset;
			System.DateTime lastResetDate;

			// The format matches the one SetLoopTimer writes. A value that fails to parse counts
			// as inactive, so SetLoopTimer then saves a new start time.
			if (System.DateTime.TryParseExact(lastResetPrefs, "yyyy-MM-dd'T'HH:mm:ss.fff'Z'", System.Globalization.CultureInfo.InvariantCulture, System.Globalization.DateTimeStyles.AssumeUniversal | System.Globalization.DateTimeStyles.AdjustToUniversal, out lastResetDate)) {
			} else {
				Debug.LogError("Date is in wrong format.");
				return false;
			}

			if (timeNow >= lastResetDate.AddMinutes(storeProduct.FakeTimerDuration)) {
				return false;
			}

			return true;
		} else {
			return false;
		}
	}

	void SetLoopTimer () {
		System.DateTime timeNow = System.DateTime.UtcNow + Game.Instance.TimeOffset;

		// An active loop keeps its saved end time; otherwise a new loop starts now and is saved.
		// Each time a loop runs out, the next SetLoopTimer call begins a new countdown.
		if (isLoopActive()) {
			string lastResetPrefs = PlayerPrefs.GetString("loop_" + promoPackNameID);
			System.DateTime lastResetDate;

			if (System.DateTime.TryParseExact(lastResetPrefs, "yyyy-MM-dd'T'HH:mm:ss.fff'Z'", System.Globalization.CultureInfo.InvariantCulture, System.Globalization.DateTimeStyles.AssumeUniversal | System.Globalization.DateTimeStyles.AdjustToUniversal, out lastResetDate)) {
			} else {
				Debug.LogError("Date is in wrong format.");
				return;
			}

			promoEndTime = lastResetDate.AddMinutes(storeProduct.FakeTimerDuration);
		} else {
			PlayerPrefs.SetString("loop_" + promoPackNameID, timeNow.ToString("yyyy-MM-dd'T'HH:mm:ss.fff'Z'"));
			PlayerPrefs.Save();

			promoEndTime = timeNow.AddMinutes(storeProduct.FakeTimerDuration);
		}
	}

	void UpdateTimer () {
		System.DateTime timeNow = System.DateTime.UtcNow + Game.Instance.TimeOffset;
		// The result goes negative once the end time has passed, which is what triggers the expiry
		// branch below.
		System.TimeSpan timeLeft = promoEndTime- timeNow;

		timerText.text = Utils.FormatTime((float)timeLeft.TotalSeconds);

		// On expiry, a windowed panel hides the promo display, ticking stops and the product is
		// marked unavailable.
		if (timeLeft.TotalSeconds <= 0) { // expired
			if (isWindowDisplay) {
				GameManager.Instance.uiScripts.uiPromoDisplay.Hide();
			}

			CancelInvoke("UpdateTimer");
            storeProduct.IsAvailable = false;
        }

        // Each tick copies availability to the buy button and the timer, so an offer marked
        // unavailable elsewhere also hides them.
        if (!storeProduct.IsAvailable)
        {
            buyPackButton.gameObject.SetActive(false);
            timerDisplay.SetActive(false);
        }
        else
        {
            buyPackButton.gameObject.SetActive(true);
            timerDisplay.SetActive(true);
        }
    }

	void CheckPromoStatus (string id) {
		// Events can arrive before ISet has assigned the product, and events for other product ids
		// are ignored.
		if (storeProduct == null) {
			return;
		}

		if (storeProduct.ProductId == id) {
			if (storeProduct.IsAvailable) {
		        buyPackButton.gameObject.SetActive(true);
		    } else {
		        buyPackButton.gameObject.SetActive(false);
		    }
		}
	}

	public void ApplyConfig () {
		// Without a config, nothing is colored and the bonus display keeps its current state.
		if (config == null) {
			Debug.LogError("Promo pack config not loaded.");
			return;
		}

        if (!string.IsNullOrEmpty(config.bonusAmount) && config.showBonus)
        {
            // A bonusAmount of "20" shows "20% " followed by the localized bonus label.
            bonusText.text = config.bonusAmount + "% " + I2.Loc.ScriptLocalization.BonusItemsStore;
        }
        else
        {
            Debug.LogWarning("Bonus amount not set. Hiding bonus display");
            bonusDisplay.SetActive(false);
        }

        // The outer border is optional; the other widgets are assigned without a null check.
        if (outerBorder != null) {
			outerBorder.color = config.outerBorderColor;
		}
		titleText.color = config.titleTextColor;
		descriptionText.color = config.descriptionTextColor;
		contentBorder.color = config.contentBorderColor;
		contentHeaderText.color = config.contentHeaderTextColor;
		contentHeader.color = config.contentHeaderBackgroundColor;
		contentBody.color = config.contentBodyBackgroundColor;
		subscriptionHeader.color = config.subscriptionHeaderBackgroundColor;
		subscriptionHeaderText.color = config.subscriptionTextColor;
		extraInfo.color = config.extraInfoBackgroundColor;
		extraInfoText.color = config.extraInfoTextColor;

		// The ribbon is shown only when the config marks the pack as one-time-only.
		ribbonDisplay.SetActive(config.showOneTimeOnly);
	}
}
