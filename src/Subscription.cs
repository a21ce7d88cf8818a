/*
 * Models a store subscription pack and turns its reward data into lists of StoreProductDisplay
 * entries for display. Three constructors fill the same properties: two take already-parsed values
 * and one reads a server JSON node. Each constructor ends by calling populateStoreProducts, which
 * rebuilds the four offering lists from the items, perks and bonuses JSON plus a gold entry. A
 * negative GoldIncrease marks the older fixed-gold format; otherwise the shown gold grows with
 * Streak up to GoldCap. IsActive compares ExpireDate with the server-adjusted clock on every read.
 */
using System;
using System.Globalization;
using System.Collections.Generic;
using SimpleJson;

public class Subscription {
	public JSONArray ItemsJsonArray { get; private set; }
	public JSONNode BonusesNode { get; private set; }
	public JSONArray PerksJsonArray { get; private set; }
	public int PackId { get; private set; }
	public bool IsCollected { get; set; }
	public int GoldAmount { get; private set; }
	public int GoldIncrease { get; private set; }
	public int GoldCap { get; private set; }
	public DateTime ExpireDate { get; private set; }
	public string SpecialTitle { get; private set; }
	public int Streak { get; private set; }
	public List<StoreProductDisplay> ProductOffering { get; private set; }
	public List<StoreProductDisplay> PerksOffering { get; private set; }
	public List<StoreProductDisplay> PermanentOffering { get; private set; }
	public List<StoreProductDisplay> MontlyDynamic { get; private set; }


	/// <summary>
	/// Returns Subscribed whatever the expiry or collection state.
	/// </summary>
	public AutoRenewableSubscriptionShowType ShowType {
		get {
			return AutoRenewableSubscriptionShowType.Subscribed;
		}
	}

	/// <summary>
	/// Perks or bonuses data makes it auto-renewable; items or gold alone do not.
	/// </summary>
	public bool IsAutoRenewableSubscription {
		get {
			return PerksJsonArray != null || BonusesNode != null;
		}
	}

	public bool IsActive {
		get {
			// TimeOffset shifts device UTC to server time; an ExpireDate never set stays
			// DateTime.MinValue, so IsActive is then false.
			DateTime nowServer = DateTime.UtcNow + Game.Instance.TimeOffset;
			return nowServer < ExpireDate;
		}
	}

	/// <summary>
	/// expiresAt may be any value Utils.GetDateValue accepts; when that yields no date, ExpireDate
	/// keeps its default.
	/// </summary>
	public Subscription(int packId, JSONArray itemsArray, JSONNode bonusesNode, JSONArray perksArray, int gold, int _goldIncrease, int _goldCap, object expiresAt, string specialTitle, int _streak, bool isCollected = true) {
		PackId = packId;
		ItemsJsonArray = itemsArray;
		BonusesNode = bonusesNode;
		PerksJsonArray = perksArray;
		IsCollected = isCollected;

		GoldAmount = gold;
		GoldIncrease = _goldIncrease;
		GoldCap = _goldCap;
		SpecialTitle = specialTitle;
		Streak = _streak;

		DateTime? _expireDate = Utils.GetDateValue(expiresAt);
		if (_expireDate.HasValue) {
			ExpireDate = _expireDate.Value;
		}

		populateStoreProducts();
	}

    /// <summary>
    /// Same as the object overload, but the expiry arrives as a ready DateTime.
    /// </summary>
    public Subscription(int packId, JSONArray itemsArray, JSONNode bonusesNode, JSONArray perksArray, int gold, int _goldIncrease, int _goldCap, DateTime expiresAt, string specialTitle, int _streak, bool isCollected = true)
    {
        PackId = packId;
		ItemsJsonArray = itemsArray;
		BonusesNode = bonusesNode;
		PerksJsonArray = perksArray;
        IsCollected = isCollected;

		GoldAmount = gold;
		GoldIncrease = _goldIncrease;
		GoldCap = _goldCap;
		SpecialTitle = specialTitle;

		ExpireDate = expiresAt;
		Streak = _streak;

        populateStoreProducts();
    }

    /// <summary>
    /// The -1 defaults for GoldIncrease and GoldCap select the old fixed-gold display in
    /// addGoldAmount unless the rewards block supplies "increase".
    /// </summary>
    public Subscription(JSONNode _subscriptionNode)
    {
        PackId = ConvertJson.ToInt32(_subscriptionNode.GetValue("storePackId"));
		ItemsJsonArray = null;
		BonusesNode = null;
		PerksJsonArray = null;
		ProductOffering = new List<StoreProductDisplay>();
        PerksOffering = new List<StoreProductDisplay>();
        PermanentOffering = new List<StoreProductDisplay>();
        MontlyDynamic = new List<StoreProductDisplay>();
        GoldAmount = 0;
        GoldIncrease = -1;
        GoldCap = -1;
		Streak = 0;
		IsCollected = false;

		object value;
        JSONNode rewards;
        // Every key is optional, and a key present with a null value keeps its default; the as
        // casts give null for a mismatched type, and populateStoreProducts skips null blocks.
        if (_subscriptionNode.TryGetValue("rewards", out value))
        {
            if (value != null) {
                rewards = value as JSONNode;
                if (rewards.TryGetValue("items", out value))
                {
                    if (value != null) {
                        ItemsJsonArray = value as JSONArray;
                    }
                }
                if (rewards.TryGetValue("bonuses", out value))
                {
                    if (value != null) {
                        BonusesNode = value as JSONNode;
                    }
                }
                if (rewards.TryGetValue("perks", out value))
                {
                    if (value != null) {
                        PerksJsonArray = value as JSONArray;
                    }
                }
                if (rewards.TryGetValue("gold", out value))
                {
                    if (value != null) {
                        GoldAmount = ConvertJson.ToInt32(value);
                    }
                }
                if (rewards.TryGetValue("increase", out value))
                {
                    if (value != null) {
                        GoldIncrease = ConvertJson.ToInt32(value);
                    }
                }
                if (rewards.TryGetValue("cap", out value))
                {
                    if (value != null) {
                        GoldCap = ConvertJson.ToInt32(value);
                    }
                }				
            }
        }


		if (_subscriptionNode.TryGetValue("streak", out value))
		{
			if (value != null)
			{
				Streak = ConvertJson.ToInt32(value);
			}
		}

        if (_subscriptionNode.TryGetValue("expirationDate", out value))
        {
            if (value != null)
            {
                DateTime date;
				string converted = ConvertJson.ToString(value);
                // Only this exact pattern, three fraction digits and a trailing Z, parses; any
                // other shape leaves ExpireDate at default, so IsActive reports false.
                if (DateTime.TryParseExact(converted, "yyyy-MM-dd'T'HH:mm:ss.fff'Z'",
                    CultureInfo.InvariantCulture, DateTimeStyles.AdjustToUniversal, out date))
                {
                    ExpireDate = date;
                }
            }
        }

		if (_subscriptionNode.TryGetValue("specialTitle", out value))
		{
			if (value != null)
			{
				SpecialTitle = ConvertJson.ToString(value);
			}
		}

        if (_subscriptionNode.TryGetValue("isCollected", out value))
        {
            if (value != null)
            {
                IsCollected = ConvertJson.ToBoolean(value);
            }
        }

        populateStoreProducts();
    }


    /// <summary>
    /// Assigning new lists rather than clearing them means a list a caller fetched earlier keeps
    /// its old contents.
    /// </summary>
    private void populateStoreProducts()
    {
		//Reset
		ProductOffering = new List<StoreProductDisplay>();
		PerksOffering = new List<StoreProductDisplay>();
		PermanentOffering = new List<StoreProductDisplay>();
        MontlyDynamic = new List<StoreProductDisplay>();

		IAPStoreProductFormatter _formatter = new IAPStoreProductFormatter();
		// Called before any parsing, so the gold entry is always first in ProductOffering.
		addGoldAmount();

		if (ItemsJsonArray != null) {
			_formatter.ParseItems(ItemsJsonArray, 
				30, 
				false,
				delegate(List<StoreProductDisplay> _items) {
					ProductOffering.AddRange(_items);
				});
		}
		if (PerksJsonArray != null) {		
			_formatter.ParsePerks(PerksJsonArray, 
				delegate(List<StoreProductDisplay> _perks) {
					PerksOffering.AddRange(_perks);
				});
		}
		if (BonusesNode != null) {
			_formatter.ParseBonuses(BonusesNode, 
				delegate(List<StoreProductDisplay> _bonuses, List<StoreProductDisplay> _montly) {
					PermanentOffering.AddRange(_bonuses);
                    MontlyDynamic.AddRange(_montly);
				});
		}        
    }

    private void addGoldAmount() {
		// Old-format gold shows GoldAmount as is, with no streak or cap applied and no
		// MontlyDynamic copy.
		if (GoldIncrease < 0) {
			// Old Subscriptions JSON
			ProductOffering.Add(
				new StoreProductDisplay(
					Utils.FormatNumber(GoldAmount) + " " + I2.Loc.ScriptLocalization.Gold, 
					string.Empty, 
					"gold_s",
					string.Empty,
					false,
					-1)
			);
		} else  {
			// A negative streak counts as zero. Example: GoldAmount 100, GoldIncrease 20, Streak
			// 3, GoldCap 150 gives Min(160, 150) = 150.
			int streak = (Streak > 0) ? Streak : 0;
			int goldAmount = UnityEngine.Mathf.Min(GoldAmount + (GoldIncrease * streak), GoldCap);

			// Carries base, increase and cap next to the shown amount, plus a text whose
			// {GOLD_VALUE} and {GOLD_CAP} placeholders take the formatted increase and cap.
			StoreProductDisplay goldAmountDisplay = new StoreProductDisplay(
					Utils.FormatNumber(goldAmount) + " " + I2.Loc.ScriptLocalization.Gold, 
					string.Empty, 
					"gold_s",
					string.Empty,
					false,
					-1,
					GoldAmount, 
					GoldIncrease, 
					GoldCap,
					I2.Loc.ScriptLocalization.autoRenewableSubscriptionAdditionalGold.Replace("{GOLD_VALUE}", Utils.FormatNumber(GoldIncrease)).Replace("{GOLD_CAP}", Utils.FormatNumber(GoldCap)));        

			// The same instance goes into both lists, so a change to it shows in both.
			ProductOffering.Add(
				goldAmountDisplay
			);
			MontlyDynamic.Add(
				goldAmountDisplay
			);
		}
    }

    public override string ToString()
    {
        return string.Format("[Subscription]: packId: {0}, isCollected: {1}, specialTitle: {2}, expireDate: {3}", PackId, IsCollected, SpecialTitle, ExpireDate);
    }
}
