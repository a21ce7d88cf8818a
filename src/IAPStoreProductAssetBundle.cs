/*
 * Extends a store product with promotion data for asset-bundle packs: a download path, the bundle
 * name that IAPStoreManager loads and shows as a promo, and a settable fake timer duration. The
 * constructor passes every shared value to the IAPStoreProduct constructor and keeps its own
 * copies of the special title and description.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using SimpleJson;

public class IAPStoreProductAssetBundle : IAPStoreProduct
{
    private string m_DownloadPath;
    private string m_SpecialTitle;
    private string m_SpecialDescriptionTitle;
    private string m_BundleName;


#region Public Getters And Setters

    public string DownloadPath
    {
        get{ return m_DownloadPath; }
    }

	/// <summary>
	/// Hides the base SpecialTitle instead of overriding it. Code that holds the item as an
	/// IAPStoreProduct reads the base value, which starts equal to this one but can be changed
	/// through the base setter, while this copy cannot.
	/// </summary>
	public string SpecialTitle{ get { return m_SpecialTitle; } }

    public string SpecialTitleDescription { get { return m_SpecialDescriptionTitle; } }

	/// <summary>
	/// The only member here with a public setter, so it can be changed after construction.
	/// </summary>
	public int FakeTimerDuration { get; set; }

	public string BundleName { get { return m_BundleName; } }

#endregion

    public IAPStoreProductAssetBundle(PackType packType, string productBackendId, string productId, string packName, int goldAmount, int goldIncrease, int goldCap,
        int daysSubscription, List<StoreProductDisplay> productOffering, JSONArray productItems, string specialTitle, string specialDescription, string downloadPath,
        DateTime startDate, DateTime endDate, bool isUniqueOffer, DateTime expireTime, int fakeTimerDuration, int position, string bundleName, JSONNode bonusesItems,
        JSONArray perksItems, List<StoreProductDisplay> perks, List<StoreProductDisplay> permanentBonuses, List<StoreProductDisplay> montlyDynamic,
        bool wasSubscribedBefore, int streak, DateTime lastSubscriptionDate, int streakExtension)
        : base(packType, productBackendId, productId, packName, goldAmount, goldIncrease, goldCap, daysSubscription, productOffering, productItems, isUniqueOffer,
            position, startDate, endDate, specialTitle, specialDescription, expireTime, bonusesItems, perksItems, perks, permanentBonuses, montlyDynamic,
            wasSubscribedBefore, streak, lastSubscriptionDate, streakExtension)
    {
        m_DownloadPath = downloadPath;
        m_SpecialTitle = specialTitle;
        m_SpecialDescriptionTitle = specialDescription;
        m_BundleName = bundleName;
        FakeTimerDuration = fakeTimerDuration;
    }
}
