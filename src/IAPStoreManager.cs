/*
 * Fetches store product data, copies display prices onto the game's store items, picks and loads
 * promotional asset bundles, and wraps purchases behind a single-transaction lock. Awake sets the
 * static Instance and advances a launch counter in PlayerPrefs. GetGameProducts asks MobileStore
 * for the ids in Game.Instance.GameStorePacks, split into products and subscriptions, and sets a
 * completion flag that ILoadProducts polls before copying prices. ILoadProducts then starts
 * ILoadAssetBundles once onboarding is complete; that coroutine reads the counter and the active
 * pack index to choose the popup bundle. PurchaseProduct and PurchaseProductWithId share one
 * in-progress flag, so only one purchase of either kind runs at a time.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Text.RegularExpressions;
using UnityEngine;
using SimpleJson;

public class IAPStoreManager : MonoBehaviour
{
    /// <summary>
    /// Assigned in Awake by the component that woke last; it is null before any Awake.
    /// </summary>
    public static IAPStoreManager Instance = null;

    /// <summary>
    /// Set to false when ILoadProducts starts copying prices and to true once the copy is done and
    /// bundle loading has been started.
    /// </summary>
    private bool m_ProductsLoadedFromStore = false;
    /// <summary>
    /// Cleared by GetGameProducts and set by the MobileStore callback whether or not a list came
    /// back, so ILoadProducts stops waiting even when the request yields null.
    /// </summary>
    private bool m_ProductsRequestCompleted = false;
    /// <summary>
    /// Filled by ILoadIndividualAsset as each bundle finishes loading; ILoadAssetBundles replaces
    /// it with a new empty list at the start of each run.
    /// </summary>
    public List<IAPStoreProductAssetBundle> assetBundlePacks = new List<IAPStoreProductAssetBundle>();
    /// <summary>
    /// Taken from the first product the store returns; it stays empty if the list is null or empty.
    /// </summary>
    public string currencyCode = string.Empty;
    /// <summary>
    /// Classified by the StoresExtensions methods at the end of this file: GoogleIOS and
    /// GoogleKoreea count as Google Play, GoogleKoreea and NAVER count as Koreea, and OneStore
    /// counts as neither.
    /// </summary>
    public enum Stores
    {
        GoogleIOS,
        OneStore,
        NAVER,
		GoogleKoreea
    }

    // HANDLING OF ASSET BUNDLES
    private void HandleAssetBundles()
    {
        // On the first run both PlayerPrefs keys are created at 0, and every run then adds one to
        // showAssetBundlePack. Example: the first launch stores 1 and the second stores 2, and
        // ILoadAssetBundles treats even counts as show time.
        bool hasKey = PlayerPrefs.HasKey("showAssetBundlePack");

        if(!hasKey)
        {
            PlayerPrefs.SetInt("showAssetBundlePack",0);
            PlayerPrefs.Save();
        }

        // Uses the same hasKey check, so activePackId is seeded only when showAssetBundlePack was
        // missing.
        if(!hasKey)
        {
            PlayerPrefs.SetInt("activePackId",0);
            PlayerPrefs.Save();
        }

        int showAssetBundleID = PlayerPrefs.GetInt("showAssetBundlePack");
        PlayerPrefs.SetInt("showAssetBundlePack", ++showAssetBundleID);
        PlayerPrefs.Save();
    }

    public void GetGameProducts()
    {
        // Both arrays hold ExternalId values, and each pack goes into exactly one of them
        // according to its IsAutoRenewableSubscription flag.
        string[] productsList = Game.Instance.GameStorePacks.FindAll(x => !x.IsAutoRenewableSubscription).Select(y => y.ExternalId).ToArray();
        string[] subscriptionsLists = Game.Instance.GameStorePacks.FindAll(x => x.IsAutoRenewableSubscription).Select(y => y.ExternalId).ToArray();

        Debug.Log("[IAP] Product list received from our backend count: "+ productsList.Length);
        Debug.Log("[IAP] Subscriptions list received from our backend count: " + subscriptionsLists.Length);

        // Cleared before the request so that, while GameProducts is still empty, ILoadProducts
        // waits for this request's callback.
        m_ProductsRequestCompleted = false;
        Singleton<MobileStore>.Instance.RequestProductData(productsList, subscriptionsLists, productList =>
        {
            // A null list leaves GameProducts and currencyCode unchanged, but the completion flag
            // below is still set.
            if (productList != null)
            {
                Debug.Log("iap --> Product list received: " + productList.Count);

                if (productList.Count > 0)
                {
                    Debug.Log("iap --> Currency code: " + productList[0].currencyCode);
                    // Only the first product's currency code is kept.
                    currencyCode = productList[0].currencyCode;
                    // TRACKING currencyCode
                    MobileAppTrackerHandler.TrackCurrencyCode(currencyCode);
                }

                // Replaces the whole list, even with an empty one.
                Game.Instance.GameProducts = productList;
            }

            m_ProductsRequestCompleted = true;
        });
    }
    
	/// <summary>
	/// Starts ILoadProducts on this component, so the coroutine stops if this GameObject is
	/// deactivated or destroyed.
	/// </summary>
	public void LoadProducts(Action callback, bool shouldValidateTransaction = true)
	{
        StartCoroutine(ILoadProducts(callback, shouldValidateTransaction));
	}

    public IEnumerator ILoadProducts(Action callback, bool shouldValidateTransaction = true)
    {
		
		// WAITING PRODUCTS TO BE FETCHED FROM GOOGLE STORE
		// unity is too slow to fetch product info, we need to wait
        while (Game.Instance.GameProducts.Count == 0 && !m_ProductsRequestCompleted)
        {
            // Polls once per frame and exits as soon as products exist or the request has
            // answered, even with nothing.
            yield return null;
        }

        m_ProductsLoadedFromStore = false;

        string[] storeProductIds = new string[Game.Instance.InAppPurchaseStoreItems.Count];

        int i = 0;
        string localBackendIds = string.Empty;
        // Builds the space-separated id list that is logged below.
        foreach(IAPStoreProduct iap in Game.Instance.InAppPurchaseStoreItems)
        {
            storeProductIds[i++] = iap.ProductId;
            localBackendIds += iap.ProductId + " ";
        }

        Debug.Log("[IAP] List of products backend ids: " + localBackendIds);

        bool to_set_currency = false;

		// UPDATE PRODUCT PRICE
        foreach (IAPProduct iap in Game.Instance.GameProducts)
        {
            // The nested loop gives the price to every store item whose ProductId matches,
            // including duplicates; items with no match keep their previous Price.
            foreach (IAPStoreProduct storeProduct in Game.Instance.InAppPurchaseStoreItems)
            {
                if (storeProduct.ProductId == iap.productId)

                {
                    // Check if it's/always TAIL
                    if (to_set_currency)
                    {
                        storeProduct.Price = iap.price;
                        storeProduct.Price = storeProduct.Price + " " + iap.currencyCode;
                    }
                    // Check if it's an R2L language
                    else if (I2.Loc.LocalizationManager.IsRight2Left)
                    {
                        // Example: a price of "$4.99" gives price_value_init "4.99" and
                        // currency_symbol "$", so Price becomes the RTL-fixed symbol, a space,
                        // then "4.99".
                        string price_value_init = Regex.Replace(iap.price, "[^0-9.]", string.Empty).Trim();
                        string currency_symbol = Regex.Replace(iap.price, "[0-9.]", string.Empty).Trim();
                        currency_symbol = I2.Loc.LocalizationManager.ApplyRTLfix(currency_symbol);
                        // Note: regular expression can be adapted depending on how the price values is coming from the backend
                        // if the language supports decimals, comas or what not, adjust the value on the string

                        storeProduct.Price = currency_symbol

                            + " "
                            + price_value_init
                            ;
                    }
                    // Any other Language
                    else
                    {
                        storeProduct.Price = iap.price;
                    }
                }
            }
        }

        // Bundles are loaded only after onboarding; before that, assetBundlePacks keeps its
        // current contents.
        if (UIOnboarding.IsOnboardCompleted())
        {
            LoadAssetBundles();
        }

        // Set before the bundles have loaded, because LoadAssetBundles only starts its coroutine.
        m_ProductsLoadedFromStore = true;

        if (callback != null)
        {
            callback();
        }

        // The store product view is refreshed after the caller's callback has run.
        StartCoroutine(GameManager.Instance.uiScripts.store.products.IUpdateView());
    }

    public void LoadAssetBundles()
    {
        try
        {
            StartCoroutine(ILoadAssetBundles());
        }
        catch
        {
            Debug.LogError("problem --- loading asset bundle");
        }
    }

    public IEnumerator ILoadAssetBundles()
    {
        // CUSTOM WAIT
        yield return new WaitForSeconds(2f);
        
        
        //DEFINE WHICH ASSET BUNDLE TO SHOW
        
        int show = PlayerPrefs.GetInt("showAssetBundlePack");
        // activePackId indexes the filtered bundle list below and picks which bundle is shown as
        // the popup.
        int activePack = PlayerPrefs.GetInt("activePackId");
        
        bool isShowTime;
        
        // When PromosDisplayMode equals 2, a popup is shown on every run; otherwise it is shown
        // only when the launch counter is even, e.g. counts 2 and 4 show and 1 and 3 do not.
        if(Game.Instance.PromosDisplayMode == 2)
        {
            isShowTime = true;
        }
        else
        {
           isShowTime = (show % 2) == 0;
        }

        // Waits one frame at a time until BundleManager is ready, before any bundle is touched.
        while (!BundleManager.Instance.isReady)
        {
            yield return null;
        }

        assetBundlePacks = new List<IAPStoreProductAssetBundle>();

        // Keeps only the store items that are IAPStoreProductAssetBundle instances, in catalogue
        // order; activePackId refers to their index in this list.
        var bundles = Game.Instance.InAppPurchaseStoreItems.FindAll(x => (x as IAPStoreProductAssetBundle) != null);
        for (int i = 0; i < bundles.Count; i++)
        {
            // Bundles load one after another with a one-second pause before each, and only the
            // bundle at index activePack, at show time, is displayed as a popup.
            yield return new WaitForSeconds(1f);
            yield return StartCoroutine(ILoadIndividualAsset(bundles[i] as IAPStoreProductAssetBundle, (i == activePack) && isShowTime));
        }

        // MAIN COROUTINE WAITING ACTION END
        int nextPack = bundles.Count > 0 ? ++activePack % bundles.Count : 0;
        
        // nextPack rotates the index: with 3 bundles and activePack 2, ++activePack gives 3 and 3
        // % 3 gives 0; with no bundles it is 0. It is saved only at show time, so the same pack
        // stays next until a show run.
        if(isShowTime)
        {
            PlayerPrefs.SetInt("activePackId", nextPack);
            PlayerPrefs.Save();
        }
        
        yield return new WaitForEndOfFrame();
    }
    
    private IEnumerator HideDailyRewardsWindow()
    {
        yield return new WaitForEndOfFrame();

        NGUITools.SetActive(GameManager.Instance.uiWindows.dailyRewardsModal.cachedGameObject, false);
    }
    
    /// <summary>
    /// Skips items with no BundleName; otherwise it asks BundleManager to load the bundle and polls
    /// every frame, with no time limit, until it is loaded.
    /// </summary>
    public IEnumerator ILoadIndividualAsset(IAPStoreProductAssetBundle sp, bool willDisplayAsPopup)
    {
        if (string.IsNullOrEmpty(sp.BundleName))
        {
            Debug.LogError("No asset bunde name defined");
            yield break;
        }

        BundleManager.Instance.LoadBundle(sp.BundleName);

        while (!BundleManager.Instance.IsBundleLoaded(sp.BundleName))
        {
            yield return null;
        }

        if (willDisplayAsPopup)
        {
            //SHOW PROMO PACK
            GameManager.Instance.uiScripts.uiPromoDisplay.ShowPromoPack(sp.BundleName, sp);
        }

        // IAPStoreProduct does not override Equals, so this compares references and stops the same
        // item from being added twice.
        if (!assetBundlePacks.Contains(sp))
        {
            assetBundlePacks.Add(sp);
        }
    }

    public bool ProductsLoadedFromStore
    {
        get
        {
            return m_ProductsLoadedFromStore;
        }
    }


    #region Wrapping Purchase

    /// <summary>
    /// Set when a purchase starts and cleared only in the four result handlers, so it stays set
    /// until MobileStore calls back.
    /// </summary>
    private bool m_IsTransactionInProgress;
    /// <summary>
    /// Both callbacks receive (success, failure, product): (true, false, ...) after a valid
    /// purchase and (false, true, ...) otherwise.
    /// </summary>
    private Action<bool, bool, string> m_PurchaseProductWithIdCallback;
    private Action<bool, bool, IAPStoreProduct> m_PurchaseCallback;
    /// <summary>
    /// Kept so the result handlers can update IsAvailable on the product that was bought.
    /// </summary>
    private IAPStoreProduct m_ProductAwaitingPurchase;
    private string m_ProductIdAwaitingPurchase = string.Empty;

    public bool IsTransactionInProgress
    {
        get
        {
            return m_IsTransactionInProgress;
        }
    }
    #endregion

    /// <summary>
    /// Registers the instance and advances the launch counter before any ILoadAssetBundles run
    /// reads it.
    /// </summary>
    public void Awake()
    {
        Instance = this;

        HandleAssetBundles();

    }

    public static void SetUpDeployStore()
    {
        //not used for Google
    }

    public static void Init()
    {
        //not needed to initialize since google play is the only platform for deploy
    }

    

    public void PurchaseProductWithId(string _productId, Action<bool, bool, string> _callback)
    {
        // A call made while any purchase is running returns at once, and its callback is never
        // invoked.
        if (m_IsTransactionInProgress)
        {
            return;
        }
        m_IsTransactionInProgress = true;
        m_PurchaseProductWithIdCallback = _callback;
        m_ProductIdAwaitingPurchase = _productId;

        // The store result maps to the handlers as follows: success with a valid result goes to
        // the success handler, and a cancel, an error or an invalid result goes to the failure
        // handler.
        Singleton<MobileStore>.Instance.PurchaseProduct(_productId, (_purchaseSuccess, _errorMessage, _isValid) =>
        {
            //if user did not close window manually
            if (_purchaseSuccess)
            {

                // A purchase the store reports as successful but that fails validation is treated
                // as a failure.
                if (!_isValid)
                {
                    purchaseProductWithIdFailed();
                }
                else
                {
                    purchaseProductWithIdSuccess();
                }
            }
            else
            {
                purchaseProductWithIdFailed();
            }
        });
    }

    public void PurchaseProduct(IAPStoreProduct _prod, Action<bool, bool, IAPStoreProduct> _callback)
    {
        if (m_IsTransactionInProgress)
        {
            return;
        }
        m_IsTransactionInProgress = true;
        m_PurchaseCallback = _callback;
        m_ProductAwaitingPurchase = _prod;

        // _prod must be non-null, because its ProductId is read here and the handlers read its
        // other fields.
        Singleton<MobileStore>.Instance.PurchaseProduct(_prod.ProductId, (_purchaseSuccess, _errorMessage, _isValid) =>
        {
            //If Real money purchase call back from store is succesful -> we are call our server to give items to player
            if (_purchaseSuccess)
            {

                if (!_isValid)
                {
                    purchaseFailed();
                }
                else {
                    purchaseSuccess();
                }
            }
            else
            {
                purchaseFailed();
            }

        });

    }

    /// <summary>
    /// Invokes the callback with failure flags and then releases the lock; the callback and product
    /// id stay stored until the next purchase overwrites them.
    /// </summary>
    private void purchaseProductWithIdFailed()
    {
        if (m_PurchaseProductWithIdCallback != null)
        {
            m_PurchaseProductWithIdCallback(false, true, m_ProductIdAwaitingPurchase);
        }

        m_IsTransactionInProgress = false;
    }

    /// <summary>
    /// Invokes the callback, clears the lock and the callback, and then closes the product details
    /// window with UIWindow.GoBack if it is showing.
    /// </summary>
    private void purchaseProductWithIdSuccess()
    {
        if (m_PurchaseProductWithIdCallback != null)
        {
            m_PurchaseProductWithIdCallback(true, false, m_ProductIdAwaitingPurchase);
        }
        m_IsTransactionInProgress = false;
        m_PurchaseProductWithIdCallback = null;

        if (GameManager.Instance.uiScripts.store.productDetails.gameObject.activeSelf)
        {
            UIWindow.GoBack();
        }
    }

    private void purchaseFailed()
    {
        // The callback runs before the lock is released, so a purchase started from inside it is
        // rejected.
        if (m_PurchaseCallback != null)
        {
            m_PurchaseCallback(false, true, m_ProductAwaitingPurchase);
        }

        // Unique offers and subscriptions become available again after a failure; setting
        // IsAvailable raises offerStatusChanged with the product id.
        if (m_ProductAwaitingPurchase.IsUniqueOffer || m_ProductAwaitingPurchase.Type == IAPStoreProduct.PackType.Subscription)
        {
            m_ProductAwaitingPurchase.IsAvailable = true;
        }

        m_IsTransactionInProgress = false;
    }

    private void purchaseSuccess()
	{	
        if (m_PurchaseCallback != null)
        {
            m_PurchaseCallback(true, false, m_ProductAwaitingPurchase);
        }

        // Unique offers and subscriptions are marked unavailable after a successful purchase,
        // which also raises offerStatusChanged.
        if (m_ProductAwaitingPurchase.IsUniqueOffer || m_ProductAwaitingPurchase.Type == IAPStoreProduct.PackType.Subscription)
        {
            m_ProductAwaitingPurchase.IsAvailable = false;
        }

        m_IsTransactionInProgress = false;
        m_PurchaseCallback = null;
        m_ProductAwaitingPurchase = null;

        if (GameManager.Instance.uiScripts.store.productDetails.gameObject.activeSelf)
        {
            UIWindow.GoBack();
        }
    }

    private System.Collections.IEnumerator validateFBPurchaseIenum(string _paymentId, Action<bool> _onCompletion)
    {
        Response response = new Response();
        yield return StartCoroutine(RequestManager.Instance.ValidateFacebookTransaction(_paymentId, string.Empty, response));
        // Reports true only when the validation response code is 200 OK, and false for any other
        // code.
        if (response.Code == (int)System.Net.HttpStatusCode.OK)
        {
            if (_onCompletion != null)
            {
                _onCompletion(true);
            }
        }
        else
        {
            if (_onCompletion != null)
            {
                _onCompletion(false);
            }
        }
    }
}

/// <summary>
/// Extension methods on IAPStoreManager.Stores; any store not listed in a switch falls through to
/// false.
/// </summary>
internal static class StoresExtensions
{
    public static bool IsGooglePlay(this IAPStoreManager.Stores store)
    {
		switch(store)
		{
			case IAPStoreManager.Stores.GoogleKoreea:
			case IAPStoreManager.Stores.GoogleIOS:
				return true;
		}
		return false;
    }

    public static bool IsKoreea(this IAPStoreManager.Stores store)
    {
		switch(store)
		{
			case IAPStoreManager.Stores.GoogleKoreea:
			case IAPStoreManager.Stores.NAVER:
				return true;
		}
		return false;
    }
}
