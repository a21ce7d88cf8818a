/*
 * Parses one VIP level definition. The points needed come from the top level, and every other
 * value, including a map of bonus ids to strings, comes from the benefits node.
 */
using System.Collections.Generic;
using SimpleJson;

/// <summary>
///     Represents a VIP level, with its benefits and needed points.
/// </summary>
public class VipLevel
{
    public Dictionary<uint, string> Bonuses { get; private set; }

    public uint PointsNedeed { get; private set; }

    public uint FreeSpeedUp { get; private set; }

    public uint DailyQuestsBonus { get; private set; }
    public uint AllianceQuestsBonus { get; private set; }
    public uint VipQuestsBonus { get; private set; }

    public bool AutoCompleteDailyQuests { get; private set; }
    public bool AutoCompleteAllianceQuests { get; private set; }
    public bool AutoCompleteVipQuests { get; private set; }
    public bool CompleteAllQuests { get; private set; }
	public bool CollectAllGifts { get; private set; }

    /// <summary>
    ///     Initializes a new instance of the <see cref="VipLevel"/> class from a <see cref="JSONNode"/>.
    /// </summary>
    /// <param name="obj">
    ///     The obj.
    /// </param>
    public VipLevel(JSONNode obj)
    {
        // CompleteAllQuests and CollectAllGifts are not reset here; as bools they already start
        // false.
        PointsNedeed = 0;
        FreeSpeedUp = 0;
        DailyQuestsBonus = 0;
        AllianceQuestsBonus = 0;
        VipQuestsBonus = 0;
        AutoCompleteDailyQuests = false;
        AutoCompleteAllianceQuests = false;
        AutoCompleteVipQuests = false;

        // benefits must be present: the calls below use it without a null check.
        var benefits = obj.GetValue("benefits") as JSONNode;
        Bonuses = new Dictionary<uint, string>();

        var bonuses = benefits.GetValue("bonuses");

        JSONNode node = bonuses as JSONNode;
        // A missing or non-object bonuses value leaves Bonuses empty.
        if (node != null)
        {
            var bonusEnumerator = node.NodesWithKeys.GetEnumerator();
            while (bonusEnumerator.MoveNext())
            {
                
                // Dictionary.Add throws ArgumentException if two keys convert to the same uint.
                Bonuses.Add(ConvertJson.ToUInt32(bonusEnumerator.Current.Key),
                    ConvertJson.ToString(bonusEnumerator.Current.Value));
            }
        }

        object value;

        if (obj.TryGetValue("pointsNeeded", out value))
            PointsNedeed = ConvertJson.ToUInt32(value);

        if (benefits.TryGetValue("freeSpeedUp", out value))
            FreeSpeedUp = ConvertJson.ToUInt32(value);

        // These three pass the value cast to JSONNode, while freeSpeedUp passes the raw object.
        if (benefits.TryGetValue("dailyQuestsBonus", out value))
            DailyQuestsBonus = ConvertJson.ToUInt32(value as JSONNode);

		if (benefits.TryGetValue("allianceQuestsBonus", out value))
			AllianceQuestsBonus = ConvertJson.ToUInt32(value as JSONNode);

		if (benefits.TryGetValue("vipQuestsBonus", out value))
			VipQuestsBonus = ConvertJson.ToUInt32(value as JSONNode);

        // These flags are set by the key's presence alone; the stored value, even false, is never
        // read.
        if (benefits.TryGetValue("autoCompleteDailyQuests", out value))
            AutoCompleteDailyQuests = true;

        if (benefits.TryGetValue("autoCompleteAllianceQuests", out value))
            AutoCompleteAllianceQuests = true;

        if (benefits.TryGetValue("autoCompleteVipQuests", out value))
            AutoCompleteVipQuests = true;

        // collectAll sets CompleteAllQuests, and collectAllAllianceGifts sets CollectAllGifts.
        if (benefits.TryGetValue("collectAll", out value))
            CompleteAllQuests = true;

        if (benefits.TryGetValue("collectAllAllianceGifts", out value))
            CollectAllGifts = true;
    }
}
