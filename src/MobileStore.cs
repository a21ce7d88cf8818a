// The billing edge: the wrapper around the device's app store (Google Play, OneStore, Naver).
// This build has no store behind it, so it answers "unpaid": product data lists the configured ids
// with no price, every purchase fails, and no subscription is active.
using System;
using System.Collections.Generic;

public class MobileStore : Singleton<MobileStore>
{
    private readonly Dictionary<string, IAPProduct> m_Products = new Dictionary<string, IAPProduct>();

    public void RequestProductData(string[] productIds, string[] subscriptionIds, Action<List<IAPProduct>> callback)
    {
        List<IAPProduct> products = new List<IAPProduct>();
        foreach (string id in productIds)
        {
            products.Add(AddProduct(id));
        }
        foreach (string id in subscriptionIds)
        {
            products.Add(AddProduct(id));
        }
        callback(products);
    }

    public void PurchaseProduct(string productId, Action<bool, string, bool> callback)
    {
        callback(false, "Billing is not available", false);
    }

    public string GetProductPrice(string productId)
    {
        IAPProduct product;
        return m_Products.TryGetValue(productId, out product) ? product.price : string.Empty;
    }

    public void PreviouslyPurchasedAutoRenewableSubscription(string productId, Action<bool, bool, bool> callback)
    {
        callback(true, false, false);
    }

    private IAPProduct AddProduct(string productId)
    {
        IAPProduct product = new IAPProduct { productId = productId, price = string.Empty, currencyCode = string.Empty };
        m_Products[productId] = product;
        return product;
    }
}
