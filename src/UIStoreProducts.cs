/*
 * Builds the store list each time the window is enabled. It empties the table and adds one row per
 * active auto-renewable subscription. It then adds one row per available in-app product in
 * Position order: all of them, or only subscriptions when the store flag asks for that. Each row
 * comes from a prefab chosen by pack type and is stretched to the scroll view's width. Its more
 * button opens the product details window with a title, and its buy button starts the purchase. A
 * preloader covers the list during the rebuild and for one second after it.
 */
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public class UIStoreProducts : MonoBehaviour
{
    public UITable grid;
    [SerializeField] protected UIScrollView scrollView;
    [SerializeField] public GameObject moreButton;
    [SerializeField] public GameObject storePreLoader;
    [SerializeField] protected GameObject storePackNormalPrefab;
    [SerializeField] protected GameObject storePackSpecialPrefab;
    [SerializeField] protected GameObject storePackSubscription;
    [SerializeField] protected GameObject promoPackPrefab;
    [SerializeField] protected GameObject autoRenewableSubscriptionPromoPackPrefab;
    [SerializeField] protected GameObject activeAutoRenewableSubscriptionPrefab;
    public string currentWindowTitle;

    [ContextMenu("UpdateView")]
    public void UpdateView()
    {
        StartCoroutine(IUpdateView());
    }

    /// <summary>
    /// Subscription rows are added before the product rows, so they stay at the top once the table
    /// is repositioned.
    /// </summary>
    public IEnumerator IUpdateView()
    {
        storePreLoader.SetActive(true);
        Clear();
        yield return new WaitForEndOfFrame();
        showActiveAutoRenewableSubscriptions();
        if (GameManager.Instance.uiScripts.store.showOnlySubscriptions)
        {
            ShowOnlySubscriptionProducts(); 
        }
        else 
        {
            ShowAllProducts();
        }
        yield return new WaitForSeconds(1);
        storePreLoader.SetActive(false);
    }

    /// <summary>
    /// Rebuilds on every enable and keeps the store title shown at that moment in
    /// currentWindowTitle.
    /// </summary>
    public void OnEnable()
    {
        UpdateView();
        currentWindowTitle = GameManager.Instance.uiScripts.store.title.text;
    }


    private void Clear()
    {
        // The loop ends because NGUITools.Destroy detaches each child from the grid before
        // destroying it, so childCount drops on every pass.
        while (grid.transform.childCount > 0)
        {
            NGUITools.Destroy(grid.transform.GetChild(0).gameObject);
        }
    }


    public void OnDisable()
    {
        Clear();
    }

    void ShowOnlySubscriptionProducts()
    {
       
        int ct = (int)'A';
        foreach (IAPStoreProduct sp in Game.Instance.InAppPurchaseStoreItems.OrderBy(x => x.Position).ToList())
        {
            Debug.Log("Product type+++++" + sp.Type);
            // Here a subscription is any available product with a positive DaysSubscription,
            // whatever its pack type.
            if (sp.IsAvailable && sp.DaysSubscription > 0)
            {
                CreateStoreProduct(sp, ct++);
            }
        }
        grid.Reposition();
        scrollView.ResetPosition();
        // The flag is reset after one use, so the next time the store opens it lists every product
        // again.
        GameManager.Instance.uiScripts.store.showOnlySubscriptions = false;
    }
    
    void showActiveAutoRenewableSubscriptions()
    {
        if (Game.Instance.PlayerSubscriptions.Count == 0)
        {
            return;
        }
        List<Subscription> activeSubscriptions = new List<Subscription>();
        foreach (KeyValuePair<int,Subscription> ps in Game.Instance.PlayerSubscriptions)
        {
            // Only subscriptions that are both auto-renewable and active get a row. These rows are
            // set from Subscription objects and get no buy handler.
            if (ps.Value.IsAutoRenewableSubscription && ps.Value.IsActive)
            {
                activeSubscriptions.Add(ps.Value); 
            }
        }

        for (int i = 0; i < activeSubscriptions.Count; i++)
        {
            GameObject go = NGUITools.AddChild(grid.gameObject, activeAutoRenewableSubscriptionPrefab);
            UIActiveAutoRenewableSubscription uiS = go.GetComponent<UIActiveAutoRenewableSubscription>();
            uiS.Set(activeSubscriptions[i]);
            UIWidget go_wid = go.GetComponent<UIWidget>();
            go_wid.leftAnchor.target = scrollView.transform;
            go_wid.leftAnchor.absolute = 0;
            go_wid.rightAnchor.target = scrollView.transform;
            go_wid.rightAnchor.absolute = 0;
        }

       grid.Reposition();
       scrollView.ResetPosition();
    }

    void ShowAllProducts()
    {
        int ct = (int)'A';

        foreach (IAPStoreProduct sp in Game.Instance.InAppPurchaseStoreItems.OrderBy(x=>x.Position).ToList())
        {
            if (sp.IsAvailable)
            {
                CreateStoreProduct(sp, ct++);
            }
        }
        grid.Reposition();
        scrollView.ResetPosition();
    }

    /// <summary>
    /// Normal, Special and Subscription types are checked before the bundle case. A bundle pack
    /// with one of those types therefore gets the plain prefab and skips the expiry and asset
    /// checks.
    /// </summary>
    void CreateStoreProduct(IAPStoreProduct sp, int a)
    {

        bool shouldUpdateSize = true;
        GameObject go = null; 
        if (sp.Type == IAPStoreProduct.PackType.Normal)
        {
            go = NGUITools.AddChild(this.grid.gameObject, this.storePackNormalPrefab);
        }
        else if (sp.Type == IAPStoreProduct.PackType.Special)
        {
            go = NGUITools.AddChild(this.grid.gameObject, this.storePackSpecialPrefab);
        }
        else if (sp.Type == IAPStoreProduct.PackType.Subscription) 
        {
            go = NGUITools.AddChild(this.grid.gameObject, this.storePackSubscription);
        }
        else if (sp is IAPStoreProductAssetBundle)
        {
            // check if has expired
            if ((sp as IAPStoreProductAssetBundle).TimeLeft <= 0)
            {
                return;
            }

            if (IAPStoreManager.Instance.assetBundlePacks.Count > 0)
            {
                if (sp.IsAutoRenewableSubscription)
                {
                    go = NGUITools.AddChild(this.grid.gameObject, autoRenewableSubscriptionPromoPackPrefab);
                    UIAutoRenewableSubscriptionPromoPack apss = go.GetComponent<UIAutoRenewableSubscriptionPromoPack>();
                    apss.Set((sp as IAPStoreProductAssetBundle).BundleName, sp, false);
                } 
                else 
                {
                    go = NGUITools.AddChild(this.grid.gameObject, this.promoPackPrefab);
                    UIPromoPack pss = go.GetComponent<UIPromoPack>();
                    pss.Set((sp as IAPStoreProductAssetBundle).BundleName, sp, false);
                }
               
            }
            else
            {
                // if there is no asset availble.... return an not create this item
                return;
            }
        }

        // go stays null when the pack type matches none of the branches.
        if (go == null)
        {
            UnityEngine.Debug.LogError("Error: No pack type type. Returning... ");
            return;
        }
        // Anchoring both edges to the scroll view with zero offset makes the row exactly as wide
        // as the scroll view.
        UIWidget go_wid = go.GetComponent<UIWidget>();
        go_wid.leftAnchor.target = scrollView.transform;
        go_wid.leftAnchor.absolute = 0;
        go_wid.rightAnchor.target = scrollView.transform;
        go_wid.rightAnchor.absolute = 0;

        UIStoreIAPProduct uiStore = go.GetComponent<UIStoreIAPProduct>();

        // Rows whose prefab has no UIStoreIAPProduct are still shown but get no click handlers.
        if (uiStore != null)
        {
            uiStore.Set(sp, this.moreButton, shouldUpdateSize);     
            
            UIButton moreButtonScript = go.GetComponent<UIStoreIAPProduct>().moreButtonScript;
            string windowTitle = "";
            // The title is resolved when the row is built and captured by the handler. For
            // example, a SpecialTitle of Promo is looked up as the key PromoTitle.
            if (string.IsNullOrEmpty(sp.SpecialTitle))
            {
                windowTitle = I2.Loc.ScriptLocalization.Store;
            }
            else
            {
                windowTitle = I2.Loc.ScriptLocalization.Get(sp.SpecialTitle + "Title");
            }
            if (moreButtonScript != null)
             {
                 EventDelegate.Add(moreButtonScript.onClick, delegate ()
                 {
                    GameManager.Instance.uiScripts.store.productDetails.SetProduct(sp);
                     GameManager.Instance.uiScripts.store.title.text = windowTitle;
                     UIWindow.Show(GameManager.Instance.uiScripts.store.productDetails.transform.GetComponent<UIPanel>());
                 });
             }

            // Each row is a new instance, so this handler is attached exactly once per row.
            EventDelegate.Add(go.GetComponent<UIStoreIAPProduct>().buyButton.onClick, delegate ()
            {
                GameManager.Instance.BuyPackage(sp);
            });
        }
    }
}
