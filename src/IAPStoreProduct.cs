/*
 * Holds one store item as the game presents it: backend and store ids, a display price, the pack
 * type, offered items as display lists and raw JSON, gold and subscription figures, and an
 * optional start/end window. Most values are fixed by the constructor and exposed read-only;
 * Price, IsUniqueOffer, IsAvailable and the two special texts can be changed afterwards.
 * IAPStoreManager writes Price from store data and changes IsAvailable after purchases, and every
 * IsAvailable assignment raises the static offerStatusChanged event with the product id.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using SimpleJson;

public class IAPStoreProduct
{
    /// <summary>
    /// Static, so one subscription receives changes from every product; handlers get the ProductId
    /// of the item that changed.
    /// </summary>
    public static event Action<string> offerStatusChanged;

    public enum PackType
    {
        None,
        Normal,
        Special,
        SpecialCustom,
        Subscription
    }

    private string m_ProductId = string.Empty;
    private string m_ProductBackEndId = string.Empty;
    private string m_Price = string.Empty;
    private string m_PackName = string.Empty;
    private List<StoreProductDisplay> m_ProductOffering;
    private List<StoreProductDisplay> m_Perks;
    private List<StoreProductDisplay> m_PermanentBonuses;
    private List<StoreProductDisplay> m_MontlyDynamic;

    protected PackType m_PackType = PackType.None;

    /// <summary>
    /// Starts true, so a new product stays available until a purchase result changes it.
    /// </summary>
    private bool m_IsAvailable = true;
    private bool m_IsUniqueOffer = false;
    private DateTime m_StartDate;
    private DateTime m_EndDate;
    
    // NEW SUBSCRIPTION PROPERTIES
    private DateTime m_lastSubscriptionDate;
    private bool m_WasSubscribedBefore;
    private int m_Streak;
    private bool m_HasTimer;


    public IAPStoreProduct()
    {

    }

    /// <summary>
    /// Default DateTime arguments equal DateTime.MinValue, and streak defaults to -1. Only perks,
    /// permanentBonuses and montlyDynamic are replaced by empty lists when null; productOffering
    /// and the JSON values are stored as given.
    /// </summary>
    public IAPStoreProduct(PackType packType,
                           string productBackendId,
                           string productId,
                           string packName,
                           int goldAmount,
                           int goldIncrease,
                           int goldCap,
                           int daysSubscription,
                           List<StoreProductDisplay> productOffering,
                           JSONArray productItems,
                           bool isUniqueOffer,
                           int position,
                           DateTime startDate = new DateTime(),
                           DateTime endDate = new DateTime(),
                           string specialTitle = "",
                           string specialDescription = "",
                           DateTime expireTime = new DateTime(),
                           JSONNode bonusesItems = null,
                           JSONArray perksItems = null,
                           List<StoreProductDisplay> perks = null,
                           List<StoreProductDisplay> permanentBonuses = null,
                           List<StoreProductDisplay> montlyDynamic = null,
                           bool wasSubscribedBefore = false,
                           int streak = -1,
                           DateTime lastSubscriptionDate = new DateTime(),
                           int streakExtension = 0)
    {
        m_IsUniqueOffer = isUniqueOffer;
        m_PackType = packType;

        m_ProductBackEndId = productBackendId;
        m_ProductId = productId;
        m_PackName = packName;

        m_ProductOffering = productOffering;
        this.SpecialTitle = specialTitle;
        this.SpecialDescription = specialDescription;
        this.ProductItems = productItems;
        this.BonusesItems = bonusesItems;
        this.PerksItems = perksItems;

        this.GoldAmount = goldAmount;
        this.GoldIncrease = goldIncrease;
        this.GoldCap = goldCap;
        this.DaysSubscription = daysSubscription;
        this.Position = position;
        
        this.WasSubscribedBefore = wasSubscribedBefore;
        this.Streak = streak;
        this.LastSubscriptionDate = lastSubscriptionDate; 
        this.StreakExtension = streakExtension;

        if (perks != null)
        {
            m_Perks = perks;
        }
        else
        {
            m_Perks = new List<StoreProductDisplay>();
        }

        if (permanentBonuses != null)
        {
            m_PermanentBonuses = permanentBonuses;
        }
        else
        {
            m_PermanentBonuses = new List<StoreProductDisplay>();
        }

        if (montlyDynamic != null)
        {
            m_MontlyDynamic = montlyDynamic;
        }
        else
        {
            m_MontlyDynamic = new List<StoreProductDisplay>();
        }

        // A startDate equal to the default DateTime means no timer: m_HasTimer stays false and the
        // start, end and expire values stay at DateTime.MinValue.
        if (startDate.ToString() != new DateTime().ToString())
        {
            m_HasTimer = true;
            m_StartDate = startDate;
            m_EndDate = endDate;
            this.ExpireTime = expireTime;
        }
    }

    /// <summary>
    /// Seconds until EndDate, clamped to between 0 and 1e9 and then truncated. Example: an end 90.7
    /// seconds away gives 90, while a past end, or no timer at all, gives 0.
    /// </summary>
    public int TimeLeft
    {
        get
        {
            return (int)Mathf.Clamp((float)(m_EndDate - DateTime.Now).TotalSeconds, 0, 1e9f);
        }
    }

    /// <summary>
    /// Uses the same clamp against StartDate, so it is 0 once the start has passed or when no timer
    /// was set.
    /// </summary>
    public int StartsIn
    {
        get
        {
            return (int)Mathf.Clamp((float)(m_StartDate - DateTime.Now).TotalSeconds, 0, 1e9f);
        }
    }

    public string ProductId
    {
        get
        {
            return m_ProductId;
        }
    }

    public string ProductBackEndId
    {
        get
        {
            return m_ProductBackEndId;
        }
    }

    /// <summary>
    /// Empty until ILoadProducts copies a store price in; it holds display text, with the currency
    /// symbol moved in front for right-to-left languages.
    /// </summary>
    public string Price
    {
        get
        {
            return m_Price;
        }
        set
        {
            m_Price = value;
        }
    }

    public string SpecialTitle
    {
        get;
        set;
    }

    public string SpecialDescription
    {
        get;
        set;
    }

    public string PackName
    {
        get
        {
            return m_PackName;
        }
    }

    public PackType Type
    {
        get
        {
            return m_PackType;
        }
    }

    /// <summary>
    /// Returned exactly as passed to the constructor, without the empty-list fallback that the
    /// three lists below get.
    /// </summary>
    public List<StoreProductDisplay> ProductOffering
    {
        get
        {
            return m_ProductOffering;
        }
    }

    /// <summary>
    /// Returns the stored list itself, so changes made by callers are visible through the product.
    /// </summary>
    public List<StoreProductDisplay> PerksOffering
    {
        get
        {
            return m_Perks;
        }
    }

    public List<StoreProductDisplay> PermanentBuffsOffering
    {
        get
        {
            return m_PermanentBonuses;
        }
    }

    public List<StoreProductDisplay> MontlyDynamic
    {
        get
        {
            return m_MontlyDynamic;
        }
    }

    public JSONArray ProductItems
    {
        get;
        private set;
    }

    public JSONNode BonusesItems
    {
        get;
        private set;
    }

    public JSONArray PerksItems
    {
        get;
        private set;
    }

    public bool IsUniqueOffer
    {
        get
        {
            return m_IsUniqueOffer;
        }
        set
        {
            m_IsUniqueOffer = value;
        }
    }

    /// <summary>
    /// The setter raises offerStatusChanged on every assignment, even when the value does not
    /// change.
    /// </summary>
    public bool IsAvailable
    {
        get
        {
            return m_IsAvailable;
        }
        set
        {
            m_IsAvailable = value;
            if (offerStatusChanged != null)
            {
                offerStatusChanged(m_ProductId);
            }
        }
    }

    public DateTime StartDate
    {
        get
        {
            return m_StartDate;
        }
    }

    public DateTime EndDate
    {
        get
        {
            return m_EndDate;
        }
    }

    public DateTime ExpireTime
    {
        get;
        private set;
    }

    public bool HasTimer
    {
        get
        {
            return m_HasTimer;
        }
    }

    public int GoldAmount
    {
        get;
        private set;
    }

    public int GoldIncrease
    {
        get;
        private set;
    }

    public int GoldCap
    {
        get;
        private set;
    }

    public int DaysSubscription
    {
        get;
        private set;
    }

    public int Position
    {
        get;
        private set;
    }
    
    public int Streak
    {
        get;
        private set;
    }
    
    public DateTime LastSubscriptionDate
    {
        get;
        private set;
    }
    
    public int StreakExtension
    {
        get;
        private set;
    }

    public bool WasSubscribedBefore
    {
        get;
        private set;
    }

    /// <summary>
    /// Looked up on every read in Game.Instance.GameStorePacks by matching ExternalId to ProductId;
    /// the first match decides.
    /// </summary>
    public bool IsAutoRenewableSubscription
    {
        get
        {
            return ( Game.Instance.GameStorePacks.Find(x => x.ExternalId == this.ProductId) ).IsAutoRenewableSubscription;
        }
    }
    
    #region Subscription
    public string GetMontlyIncreaseInDescription(int _month)
	{
		string returnString = string.Empty;
		
		return returnString;
	}
    #endregion
}
