/*
 * Turns one server JSON offer into display rows and metadata for a store entry, all inside the
 * constructor, which resets every field and then reads keys in a fixed order. A "dailyRewards"
 * node marks a subscription and supplies the items array; otherwise a top-level "items" array
 * marks a special pack. Later keys can overwrite earlier results: "gold" replaces the pack name
 * and "downloadPath" replaces the pack type. Items, bonuses and perks each go through a Parse
 * method whose callback appends to the matching lists. The store product id is resolved before
 * items are parsed, because boost registration records it.
 */
using I2.Loc;
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;

public class IAPStoreProductFormatter
{
	private string m_ProductId = string.Empty;

	private string m_ProductBackEndId = string.Empty;

	private string m_Price = string.Empty;

	private string m_PackName = string.Empty;

	private string m_DownloadPath = string.Empty;

	private string m_SpecialTitle = string.Empty;

	private string m_SpecialDescriptionTitle = string.Empty;

	private List<StoreProductDisplay> m_ProductOffering;

	private List<StoreProductDisplay> m_PermanentBonuses;

	private List<StoreProductDisplay> m_Perks;

	/// <summary>
	/// Rows whose amount grows with the subscription streak: the dynamic gold row and any bonus
	/// with a positive increase. The same objects also sit in the offering or bonus lists.
	/// </summary>
	private List<StoreProductDisplay> m_MontlyDynamic;

	private SimpleJson.JSONArray m_ProductItems;

	private SimpleJson.JSONNode m_BonusesItems;

	private SimpleJson.JSONArray m_perksItems;

	protected IAPStoreProduct.PackType m_PackType;

	private bool m_IsUniqueOffer;

	private int m_GoldAmount;

	private int m_GoldIncrease;

	private int m_GoldCap;

	private int m_daysSubscription;

	private bool m_WasSubscribedBefore;

	/// <summary>
	/// Stays -1 when the JSON has no "streak" key. Any "streak" value, even 0, marks the player as
	/// subscribed before.
	/// </summary>
	private int m_Streak;

	private DateTime m_LastSubscriptionDate;

	private int m_StreakExtension;

	private DateTime m_StartDate = default(DateTime);

	private DateTime m_EndDate = default(DateTime);

	private bool m_HasTimer;

	private bool isSubscription;

	private StoreProductDisplay productDisplay;

	private string m_BundleName = string.Empty;

	public string ProductId => m_ProductId;

	public string ProductBackEndId => m_ProductBackEndId;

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

	public string PackName => m_PackName;

	public IAPStoreProduct.PackType PackType => m_PackType;

	public List<StoreProductDisplay> ProductOffering => m_ProductOffering;

	public List<StoreProductDisplay> PermanentBonuses => m_PermanentBonuses;

	public List<StoreProductDisplay> Perks => m_Perks;

	public List<StoreProductDisplay> MontlyDynamicProducts => m_MontlyDynamic;

	public SimpleJson.JSONArray ProductItems => m_ProductItems;

	public SimpleJson.JSONNode BonusesItems => m_BonusesItems;

	public SimpleJson.JSONArray PerksItems => m_perksItems;

	public bool IsUniqueOffer => m_IsUniqueOffer;

	public bool HasTimer => m_HasTimer;

	public int GoldAmount => m_GoldAmount;

	public int GoldIncrease => m_GoldIncrease;

	public int GoldCap => m_GoldCap;

	public int DaysSubscription => m_daysSubscription;

	public bool WasSubscribedBefore => m_WasSubscribedBefore;

	public int Streak => m_Streak;

	public DateTime LastSubscriptionDate => m_LastSubscriptionDate;

	public int StreakExtension => m_StreakExtension;

	public string DownloadPath => m_DownloadPath;

	public string SpecialTitle => m_SpecialTitle;

	public string SpecialTitleDescription => m_SpecialDescriptionTitle;

	public string SpecialTitleDescriptionKey
	{
		get;
		private set;
	}

	public DateTime StartDate => m_StartDate;

	public DateTime EndDate => m_EndDate;

	public DateTime ExpireDate
	{
		get;
		private set;
	}

	public int FakeTimerDuration
	{
		get;
		private set;
	}

	public int Position
	{
		get;
		private set;
	}

	public string BundleName => m_BundleName;

	public IAPStoreProductFormatter()
	{
	}

	/// <summary>
	/// Each "if" below leaves its field at the reset value when its key is absent. Dates that fail
	/// to parse also keep their default.
	/// </summary>
	public IAPStoreProductFormatter(SimpleJson.JSONNode json)
	{
		m_ProductId = string.Empty;
		m_ProductBackEndId = string.Empty;
		m_Price = string.Empty;
		m_PackName = string.Empty;
		m_DownloadPath = string.Empty;
		m_SpecialTitle = string.Empty;
		m_SpecialDescriptionTitle = string.Empty;
		m_StartDate = default(DateTime);
		m_EndDate = default(DateTime);
		m_BundleName = string.Empty;
		m_ProductOffering = new List<StoreProductDisplay>();
		m_PermanentBonuses = new List<StoreProductDisplay>();
		m_Perks = new List<StoreProductDisplay>();
		m_MontlyDynamic = new List<StoreProductDisplay>();
		m_ProductItems = new SimpleJson.JSONArray();
		m_BonusesItems = new SimpleJson.JSONNode();
		m_perksItems = new SimpleJson.JSONArray();
		m_PackType = IAPStoreProduct.PackType.Normal;
		m_WasSubscribedBefore = false;
		m_Streak = -1;
		m_LastSubscriptionDate = default(DateTime);
		m_StreakExtension = 0;
        
        if (json.TryGetValue("internalId", out var value)) {
			m_ProductBackEndId = ConvertJson.ToString(value);
		}
		if (json.TryGetValue("streak", out value)) {
			m_Streak = ConvertJson.ToInt32(value);
			m_WasSubscribedBefore = true;
		}
		if (json.TryGetValue("streakExtension", out value)) {
			m_StreakExtension = ConvertJson.ToInt32(value);
		}
		if (json.TryGetValue("lastSubscriptionDate", out value)) {
			string text = ConvertJson.ToString(value);
			// Only an exact UTC timestamp with milliseconds, such as "2020-01-31T08:00:00.000Z",
			// is accepted. Any other form fails the parse and leaves the default date.
			if (DateTime.TryParseExact(text, "yyyy-MM-dd'T'HH:mm:ss.fff'Z'", (IFormatProvider)CultureInfo.InvariantCulture, DateTimeStyles.AssumeUniversal | DateTimeStyles.AdjustToUniversal, out var result)) {
				m_LastSubscriptionDate = result;
			}
        }
		int num = 0;
		int num2 = 0;
		object value2;
		// num holds the day count and num2 the daily gold. Both stay 0 for non-subscriptions, so
		// later rows use "1" as their amount.
		if (json.TryGetValue("dailyRewards", out value) && value != null) {
			SimpleJson.JSONNode jSONNode = (SimpleJson.JSONNode)value;
			isSubscription = true;
			num2 = ConvertJson.ToInt32(jSONNode.GetValue("gold"));
			num = ConvertJson.ToInt32(jSONNode.GetValue("days"));
			int num3 = -1;
			int num4 = -1;
			if (jSONNode.TryGetValue("increase", out var value3)) {
				num3 = ConvertJson.ToInt32(value3);
			}
			if (jSONNode.TryGetValue("cap", out var value4)) {
				num4 = ConvertJson.ToInt32(value4);
			}
			m_daysSubscription = num;
			m_GoldAmount = num2;
			m_GoldIncrease = num3;
			m_GoldCap = num4;
			// The pack is named after the whole term's gold. For example, 100 gold a day for 30
			// days gives "3,000 Gold" if FormatNumber groups digits.
			m_PackName = Utils.FormatNumber(num2 * num) + " " + ScriptLocalization.Gold;
			// Without "increase", gold is a flat daily row. With it, the row also goes to the
			// dynamic list.
			if (num3 == -1) {
				m_ProductOffering.Add(new StoreProductDisplay(Utils.FormatNumber(num2) + " " + ScriptLocalization.Gold, isSubscription ? num.ToString() : "1", "gold_s", string.Empty, isPerk: false, -1));
			} else {
				// Today's gold is base plus increase per streak day, held to the cap. Base 100,
				// increase 10 and streak 5 give min(150, cap 130) = 130. A streak of -1 counts as
				// 0.
				int num5 = ((m_Streak > 0) ? m_Streak : 0);
				int num6 = Math.Min(num2 + num3 * num5, num4);
				productDisplay = new StoreProductDisplay(Utils.FormatNumber(num6) + " " + ScriptLocalization.Gold, isSubscription ? num.ToString() : "1", "gold_s", string.Empty, isPerk: false, -1, num2, num3, num4, ScriptLocalization.autoRenewableSubscriptionAdditionalGold.Replace("{GOLD_VALUE}", Utils.FormatNumber(num3)).Replace("{GOLD_CAP}", Utils.FormatNumber(num4)));
				m_ProductOffering.Add(productDisplay);
				m_MontlyDynamic.Add(productDisplay);
			}
			// The subscription description is built here from localized text. A later
			// "specialTitleDescription" therefore does not replace it.
			m_SpecialDescriptionTitle = ScriptLocalization.SubscriptionPackInfo.Replace("{TOTAL_GOLD_AMOUNT}", Utils.FormatNumber(num2 * num) + " " + ScriptLocalization.Gold).Replace("{NUMBER}", num.ToString());
			m_PackType = IAPStoreProduct.PackType.Subscription;
			m_DownloadPath = null;
			// A subscription takes its items from inside "dailyRewards". Top-level "items" is then
			// never read, so the pack type stays Subscription.
			jSONNode.TryGetValue("items", out value2);
		} else if (json.TryGetValue("items", out value2) && value2 != null) {
			m_PackType = IAPStoreProduct.PackType.Special;
		}
		// A top-level "gold" key adds another gold row and overwrites any pack name set above.
		if (json.TryGetValue("gold", out value) && value != null) {
			num2 = ConvertJson.ToInt32(value);
			m_ProductOffering.Add(new StoreProductDisplay(Utils.FormatNumber(num2) + " " + ScriptLocalization.Gold, isSubscription ? num.ToString() : "1", "gold_s", string.Empty, isPerk: false, -1));
			m_PackName = Utils.FormatNumber(num2) + " " + ScriptLocalization.Gold;
		}
		// The deploy store picks which external id to use. Naver and OneStore have their own keys,
		// and every other store reads "android". A missing key leaves ProductId empty.
		if (json.TryGetValue("externalId", out value)) {
			SimpleJson.JSONNode jSONNode2 = (SimpleJson.JSONNode)value;
			switch (IAPSettings.Instance.DeployStore) {
			case IAPStoreManager.Stores.NAVER:
				if (jSONNode2.TryGetValue("naver", out value)) {
					m_ProductId = ConvertJson.ToString(value);
				}
				break;
			case IAPStoreManager.Stores.OneStore:
				if (jSONNode2.TryGetValue("onestore", out value)) {
					m_ProductId = ConvertJson.ToString(value);
				}
				break;
			default:
				if (jSONNode2.TryGetValue("android", out value)) {
					m_ProductId = ConvertJson.ToString(value);
				}
				break;
			}
		}
		// The " Bonus" suffix is a literal and is not localized.
		if (json.TryGetValue("goldBonus", out value) && value != null) {
			m_ProductOffering.Add(new StoreProductDisplay(Utils.FormatNumber(ConvertJson.ToInt32(value)) + " " + ScriptLocalization.Gold + " Bonus", isSubscription ? num.ToString() : "1", "gold_s", string.Empty, isPerk: false, -1));
		}
		// This runs after ProductId is known, because ParseItems stores ProductId for packs
		// holding temporary boosts.
		if (value2 != null) {
			SimpleJson.JSONArray jSONArray = (SimpleJson.JSONArray)value2;
			m_ProductItems = jSONArray;
			ParseItems(jSONArray, num, _activateBoosters: true, delegate(List<StoreProductDisplay> _productOffering) {
				m_ProductOffering.AddRange(_productOffering);
			});
		}
		if (json.TryGetValue("bonuses", out value2) && value2 != null) {
			SimpleJson.JSONNode jSONNode3 = value2 as SimpleJson.JSONNode;
			m_BonusesItems = jSONNode3;
			ParseBonuses(jSONNode3, delegate(List<StoreProductDisplay> _permanentBonuses, List<StoreProductDisplay> _montlyDynamic) {
				m_PermanentBonuses.AddRange(_permanentBonuses);
				m_MontlyDynamic.AddRange(_montlyDynamic);
			});
		} else {
			// Absent bonuses and perks leave these properties null rather than empty. Readers must
			// check for null.
			m_BonusesItems = null;
		}
		if (json.TryGetValue("perks", out value2) && value2 != null) {
			SimpleJson.JSONArray jSONArray2 = value2 as SimpleJson.JSONArray;
			m_perksItems = jSONArray2;
			ParsePerks(jSONArray2, delegate(List<StoreProductDisplay> _perks) {
				m_Perks.AddRange(_perks);
			});
		} else {
			m_perksItems = null;
		}
		if (json.TryGetValue("giftType", out value) && value != null && Game.AllianceGifts.TryGetValue(ConvertJson.ToUInt32(value), out var value5)) {
			m_ProductOffering.Add(new StoreProductDisplay(value5.Name, "1", value5.Icon, string.Empty, isPerk: false, -1));
		}
		if (json.TryGetValue("specialTitle", out value)) {
			m_SpecialTitle = ConvertJson.ToString(value);
		}
		if (json.TryGetValue("specialTitleDescription", out value)) {
			SpecialTitleDescriptionKey = ConvertJson.ToString(value);
			// The raw key is always kept in SpecialTitleDescriptionKey. It becomes the display
			// description only for non-subscription packs.
			if (m_PackType != IAPStoreProduct.PackType.Subscription) {
				m_SpecialDescriptionTitle = ConvertJson.ToString(value);
			}
		}
		if (json.TryGetValue("downloadPath", out value)) {
			// This overrides whatever pack type was chosen earlier, including Subscription.
			m_PackType = IAPStoreProduct.PackType.SpecialCustom;
			m_DownloadPath = ConvertJson.ToString(value);
		}
		if (json.TryGetValue("timeLeft", out value)) {
            m_HasTimer = true;
			int num7 = ConvertJson.ToInt32(value);
			// Both timer dates use local DateTime.Now: the end date is now plus "timeLeft"
			// seconds, and the start date is now minus "duration" seconds.
			m_EndDate = DateTime.Now.AddSeconds(num7);
		}
		if (json.TryGetValue("duration", out value)) {
			int num8 = ConvertJson.ToInt32(value);
			m_StartDate = DateTime.Now.AddSeconds(-num8);
		}
		if (json.TryGetValue("position", out value)) {
			Position = ConvertJson.ToInt32(value);
		}
		if (json.TryGetValue("fakeTimer", out value)) {
			SimpleJson.JSONNode jSONNode4 = (SimpleJson.JSONNode)value;
			if (jSONNode4.TryGetValue("default", out value)) {
				FakeTimerDuration = ConvertJson.ToInt32(value);
			}
			// The store-group entry is read after "default", so it wins when both exist.
			if (jSONNode4.TryGetValue(Game.Instance.StoreGroup, out value)) {
				FakeTimerDuration = ConvertJson.ToInt32(value);
			}
		}
		if (json.TryGetValue("endAt", out value)) {
			string text2 = ConvertJson.ToString(value);
			if (DateTime.TryParseExact(text2, "yyyy-MM-dd'T'HH:mm:ss.fff'Z'", (IFormatProvider)CultureInfo.InvariantCulture, DateTimeStyles.AssumeUniversal | DateTimeStyles.AdjustToUniversal, out var result2)) {
				ExpireDate = result2;
			}
		}
		// Any offer with a countdown is treated as unique.
		if (m_HasTimer) {
			m_IsUniqueOffer = true;
		}
		if (json.TryGetValue("bundleName", out value)) {
			m_BundleName = ConvertJson.ToString(value);
		}
	}

	/// <summary>
	/// Turns the items array into display rows and passes them to the callback in array order. For
	/// subscriptions each amount is multiplied by the day count: 2 items over 30 days shows 60.
	/// </summary>
	public void ParseItems(SimpleJson.JSONArray _items, int _days, bool _activateBoosters, Action<List<StoreProductDisplay>> _onCompletion)
	{
		List<StoreProductDisplay> itemsResult = new List<StoreProductDisplay>();
		// These are declared outside the loop, so an entry missing "id" or "amount" reuses the
		// previous entry's value.
		string id = string.Empty;
		int amount = 0;
		_items.ForEach(delegate(SimpleJson.JSONNode dataObject) {
            if (dataObject.TryGetValue("id", out var value)) {
				id = ConvertJson.ToString(value);
			}
			if (dataObject.TryGetValue("amount", out value)) {
				amount = ConvertJson.ToInt32(value);
			}
			Item item = Game.Instance.Items.GetItem(id);
			if (item is ItemBoost) {
				ItemBoost itemBoost = item as ItemBoost;
				// A temporary boost is registered only when activation is requested. Keyed by item
				// id, a later pack with the same boost overwrites the earlier entry.
				if (ItemsHandler.TemporaryBoosts.Contains(itemBoost.BoostName) && _activateBoosters) {
					ItemsHandler.BoostsInActiveStorePacks[itemBoost.Id] = itemBoost.BoostName;
					ItemsHandler.PromoPacksWithTempBoosts[itemBoost.Id] = ProductId;
				}
			}
			if (item != null) {
				// Items for which GetItem returns null are skipped and produce no row.
				itemsResult.Add(new StoreProductDisplay(item.GetTitle(), isSubscription ? Utils.FormatNumber(_days * amount) : Utils.FormatNumber(amount), item.GetIconSpriteName(), string.Empty, isPerk: false, -1));
			}
		});
		_onCompletion.Fire(itemsResult);
	}

	/// <summary>
	/// Each key of the bonuses node is parsed as an integer bonus id. Every bonus goes into the
	/// first list; those with a positive increase also go into the second, as the same object.
	/// </summary>
	public void ParseBonuses(SimpleJson.JSONNode _bonuses, Action<List<StoreProductDisplay>, List<StoreProductDisplay>> _onCompletion)
	{
		List<StoreProductDisplay> list = new List<StoreProductDisplay>();
		List<StoreProductDisplay> list2 = new List<StoreProductDisplay>();
		float cur, exclude_gold, cap;

		foreach (KeyValuePair<string, SimpleJson.JSONNode> nodesWithKey in _bonuses.NodesWithKeys)
		{
			int id = ConvertJson.ToInt32(nodesWithKey.Key);
			// Missing "value", "increase" or "cap" fields stay -1.
			exclude_gold = cap = cur = -1f;
			if (nodesWithKey.Value.ContainsKey("value")) {
				cur = ConvertJson.ToFloat(nodesWithKey.Value.GetValue("value"));
			}
			if (nodesWithKey.Value.ContainsKey("increase")) {
				exclude_gold = ConvertJson.ToFloat(nodesWithKey.Value.GetValue("increase"));
			}
			if (nodesWithKey.Value.ContainsKey("cap")) {
				cap = ConvertJson.ToFloat(nodesWithKey.Value.GetValue("cap"));
			}
			string bonusLocalizedName = Game.Instance.Bonuses.GetBonusLocalizedName(id);
			// The percentages are cut to whole numbers for the text, so an increase of 2.5 shows
			// as "2%". A missing field shows as "-1%".
			string lstr = I2.Loc.ScriptLocalization.autoRenewableSubscriptionAdditionalBuffs.Replace("{BUFF_PERCENT}", Utils.FormatNumber((long)(int)exclude_gold) + "%").Replace("{BUFF_NAME}", bonusLocalizedName).Replace("{BUFF_CAP_PERCENT}", Utils.FormatNumber((long)(int)cap) + "%");
			productDisplay = new StoreProductDisplay(bonusLocalizedName, string.Empty, string.Empty, "%", false, id, cur, exclude_gold, cap, lstr);
			list.Add(productDisplay);
			// Only bonuses that grow with the streak join the dynamic list.
			if (exclude_gold > 0f)
			{
				list2.Add(productDisplay);
			}
		}
		_onCompletion.Fire(list, list2);
	}

	/// <summary>
	/// Known perk ids get a localized name, an icon and their type number. Any other string is
	/// shown through FormatString with no icon and type -1.
	/// </summary>
	public void ParsePerks(SimpleJson.JSONArray _perks, Action<List<StoreProductDisplay>> _onCompletion)
	{
		List<StoreProductDisplay> perksResult = new List<StoreProductDisplay>();
		_perks.ForEach(delegate(SimpleJson.JSONNode dataObject) {
			// The node's string form is used as the perk id for every lookup.
			if (Game.Instance.Perks.IsPerk(dataObject.ToString())) {
                string perkLocalizedName = Game.Instance.Perks.GetPerkLocalizedName(dataObject.ToString());
				BonusImageDetails perkImageDetails = Game.Instance.Perks.GetPerkImageDetails(dataObject.ToString());
				int type = (int)Game.Instance.Perks.GetType(dataObject.ToString());
				perksResult.Add(new StoreProductDisplay(perkLocalizedName, string.Empty, perkImageDetails.imageName, string.Empty, isPerk: true, type));
			} else {
				perksResult.Add(new StoreProductDisplay(Game.Instance.Perks.FormatString(dataObject.ToString()), string.Empty, string.Empty, string.Empty, isPerk: true, -1));
			}
		});
		_onCompletion.Fire(perksResult);
	}
}
