/*
 * Turns a server gift JSON object into an AllianceGift with status flags, display reward text and
 * expiry, and maps a gift type number to a localized pack name and icon in AllianceGiftItem. The
 * status string sets one of three flags. The reward is resolved only for gifts that are not
 * available or are of type 100. A parsed expiry date then decides the expired flag using the
 * game's adjusted time.
 */
using System;
using System.Globalization;
using SimpleJson;
using I2.Loc;

public class AllianceGift
{
    public AllianceGift(JSONNode obj)
    {
        ID = ConvertJson.ToUInt32(obj.GetValue("id"));
        Type = ConvertJson.ToUInt32(obj.GetValue("giftType"));

        var status = ConvertJson.ToString(obj.GetValue("status"));

        // Any status other than the three listed leaves all three flags false.
        switch(status)
        {
            case "collected":
                IsCollected = true;
                IsExpired = false;
                IsAvailable = false;
                break;

            case "available":
                IsCollected = false;
                IsExpired = false;
                IsAvailable = true;
                break;

            case "expired":
                IsExpired = true;
                IsAvailable = false;
                IsCollected = false;
                break;
        }

        var reward = obj.GetValue("reward") as JSONNode;
        // An available gift shows no reward text; type 100 is the exception and shows it even
        // while available.
        if (reward != null && (!IsAvailable || Type == 100))
        {
            Reward = string.Empty;

            // Keys are checked in order and each match overwrites Reward, so when several are
            // present the last wins: gold over points over item.
            object val;
            if (reward.TryGetValue("itemId", out val))
            {
                var itemId = ConvertJson.ToString(val);

                // Looks the item up twice, once for its title text and once to keep the Item
                // itself.
                Reward = Game.Instance.Items.GetItem(itemId).GetTitle();

                RewardItem = Game.Instance.Items.GetItem(itemId);
            }

            if (reward.TryGetValue("loyaltyPoints", out val))
            {
                ulong points = ConvertJson.ToUInt32(val);
                // Example: 1500 points gives FormatNumber(1500), a space, then the localized
                // alliance points label.
                Reward = Utils.FormatNumber(points) + " " + ScriptLocalization.AlliancePoints;
            }

            if (reward.TryGetValue("gold", out val))
            {
                ulong goldCoins = ConvertJson.ToUInt32(val);
                // Gold shows the bare formatted number with no unit text.
                Reward = Utils.FormatNumber(goldCoins);
            }
        }
        else
        {
            Reward = string.Empty;
        }

        var expiringDate = ConvertJson.ToString(obj.GetValue("expireAt"));
        DateTime newDate;

        // Collected gifts skip this and keep ExpireDate at DateTime's default; the string must
        // match this exact UTC format with milliseconds, or the date is ignored and the status
        // flag stands.
        if (!IsCollected && DateTime.TryParseExact(expiringDate,
                "yyyy-MM-dd'T'HH:mm:ss.fff'Z'",
                CultureInfo.InvariantCulture,
                DateTimeStyles.AssumeUniversal | DateTimeStyles.AdjustToUniversal,
                out newDate))
        {
            // Adds the game's time offset to device UTC, e.g. offset +5 minutes, device 11:56 and
            // expiry 12:00 give 12:01, so the gift counts as expired.
            var currentTime = DateTime.UtcNow + Game.Instance.TimeOffset;

            // This replaces whatever the status string set, in either direction.
            IsExpired = currentTime > newDate;
            ExpireDate = newDate;
        }
    }
    public uint ID { get; private set; }

    public uint Type { get; private set; }

    public DateTime ExpireDate { get; private set; }

    public bool IsExpired { get; set; }

    public bool IsCollected { get; set; }

    public bool IsAvailable { get; set; }

    public string Reward { get; set; }

    public Item RewardItem { get; private set; }

    string SetReward(JSONNode reward)
    {
        var val = string.Empty;       
        
        object value;
        if (reward.TryGetValue("itemId", out value))
        {
            var itemId = ConvertJson.ToString(value);
            
            Reward = Game.Instance.Items.GetItem(itemId).GetTitle();
        }

        if (reward.TryGetValue("loyaltyPoints", out value))
        {
            ulong points = ConvertJson.ToUInt32(value);
            Reward = Utils.FormatNumber(points) + " " + ScriptLocalization.AlliancePoints;
        }

        return val;
    }
}


/// <summary>
/// Describes one gift tier: types 1 to 10 and 100 select a localized name and icon, and any other
/// type keeps the JSON name with an empty icon.
/// </summary>
public class AllianceGiftItem
{

    public AllianceGiftItem(SimpleJson.JSONNode obj, uint type)
    {
        var name = ConvertJson.ToString(obj.GetValue("name"));
        var icon = string.Empty;

        switch(type)
        {
            case 1:
                name = ScriptLocalization.IronPack;
                icon = "iron_gift";
                break;

            case 2:
                name = ScriptLocalization.BronzePack;
                icon = "bronze_gift";
                break;

            case 3:
                name = ScriptLocalization.SilverPack;
                icon = "silver_gift";
                break;

            case 4:
                name = ScriptLocalization.GoldPack;
                icon = "gold_gift";
                break;

            case 5:
                name = ScriptLocalization.PlatinumPack;
                icon = "platinum_gift";
                break;

            case 6:
                name = ScriptLocalization.StarterPack;
                icon = "starter_pack_gift";
                break;
                                
            case 7:
                name = ScriptLocalization.SpecialPack1;
                icon = "special_pack_1_gift";
                break;

            case 8:
                name = ScriptLocalization.SpecialPack2;
                icon = "special_pack_2_gift";
                break;

            case 9:
                name = ScriptLocalization.SpecialPack3Gift;
                icon = "special_pack_3_gift";
                break;

            case 10:
                name = ScriptLocalization.EasterGift;
                icon = "gift_easter";
                break;

            case 100:
                name = ScriptLocalization.GoldGiftAllianceEventPrize;
                icon = "gold_coins";
                break;
        }

        Icon = icon;
        Name = name;

        Points = ConvertJson.ToUInt32(obj.GetValue("points"));
        Level = ConvertJson.ToUInt32(obj.GetValue("level"));
        Type = type;
    }

    public string Name { get; private set; }

    public uint Points { get; private set; }

    public uint Level { get; private set; }

    public uint Type { get; set; }

    public string Icon { get; set; }
}
