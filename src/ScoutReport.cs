/*
 * Turns a scout report's JSON into typed properties. The constructor reads details and its
 * scouter, scouted and location sub-objects, keeps the troop groups as raw JSON nodes, and
 * precomputes a total for each group with CountTroops. The two GetTroopsTypes methods later turn
 * any troop group into display rows keyed by troop name, with amounts formatted by
 * Utils.FormatNumber, either per tier and type or summed per type. Injured and healing troops stay
 * private and are reached only through their breakdown methods and totals.
 */
using System.Collections.Generic;
using SimpleJson;
using UnityEngine;

public class ScoutReport : Report
{
    public ScoutReport(JSONNode report) : base(report)
    {
        // details, scouter, scouted and location are cast and used without any presence check,
        // unlike the optional fields read with TryGetValue or as.
        JSONNode details = (JSONNode)report.GetValue("details");
        JSONNode scouter = (JSONNode)details.GetValue("scouter");
        JSONNode scouted = (JSONNode)details.GetValue("scouted");
        JSONNode location = (JSONNode)details.GetValue("location");

        ScoutCoordinates = new Vector2(ConvertJson.ToFloat(location.GetValue("x")), ConvertJson.ToFloat(location.GetValue("y")));
        IsAntiscout = ConvertJson.ToBoolean(details.GetValue("isAntiscout"));
        // Player is the default. targetType changes it only when its text equals the Gathering or
        // Wonder member name exactly, so "Wonder" selects Wonder while any other text, or no key,
        // keeps Player.
        TargetType = ReportTargetType.Player;

        object obj;
        if (details.TryGetValue("targetType", out obj))
        {
            string targetType = ConvertJson.ToString(obj);

            if (targetType == ReportTargetType.Gathering.ToString())
            {
                TargetType = ReportTargetType.Gathering;
            }
            else if (targetType == ReportTargetType.Wonder.ToString())
            {
                TargetType = ReportTargetType.Wonder;
            }
        }

        ScouterUserId = ConvertJson.ToInt32(scouter.GetValue("id"));
        ScouterUserName = ConvertJson.ToString(scouter.GetValue("name"));
        ScouterAllianceAcronym = ConvertJson.ToString(scouter.GetValue("allianceAcronym"));

        ScoutedUserId = ConvertJson.ToInt32(scouted.GetValue("id"));
        ScoutedUserName = ConvertJson.ToString(scouted.GetValue("name"));
        ScoutedAllianceAcronym = ConvertJson.ToString(scouted.GetValue("allianceAcronym"));
        DefenderAvatarId = ConvertJson.ToInt32(scouted.GetValue("avatarId"));
        HeroLevel = ConvertJson.ToInt32(scouted.GetValue("heroLevel"));
        // These groups are read with as, so the property is null when the value is null or not a
        // JSONNode. CountTroops and the breakdown methods treat null as empty.
        ScoutedResources = scouted.GetValue("resources") as JSONNode;
        Troops = scouted.GetValue("troops") as JSONNode;
        m_InjuredTroops = scouted.GetValue("troopsInjured") as JSONNode;
        m_HealingTroops = scouted.GetValue("troopsHealing") as JSONNode;
        ScoutedReinforcedTroops = scouted.GetValue("reinforcedTroops") as JSONNode;
        ScoutedRalliedTroops = scouted.GetValue("ralliedTroops") as JSONNode;
        Buildings = scouted.GetValue("buildings") as JSONArray;

        // The list is always created, so ScoutedReinforcingPlayersCount is 0 rather than failing
        // when the array is absent.
        ScoutedReinforcingPlayers = new List<string>();
        JSONArray reinforcingPlayers = scouted.GetValue("reinforcingPlayers") as JSONArray;
        if (reinforcingPlayers != null)
        {
            reinforcingPlayers.ForEach(player => ScoutedReinforcingPlayers.Add(ConvertJson.ToString(player)));
        }

        // The totals are fixed at construction. For example, troops
        // {"1":{"2":100,"3":50},"2":{"2":25}} count 175.
        ScoutedEstimatedTroopsNumber = CountTroops(Troops);
        ScoutedEstimatedInjuredTroopsNumber = CountTroops(m_InjuredTroops);
        ScoutedEstimatedHealingTroopsNumber = CountTroops(m_HealingTroops);
        ScoutedEstimatedReinforcedTroopsNumber = CountTroops(ScoutedReinforcedTroops);
        ScoutedEstimatedRalliedTroopsNumber = CountTroops(ScoutedRalliedTroops);
    }

    /// <summary>
    /// These are kept private; callers reach them only through GetTroopsInjuredTypes,
    /// GetTroopsHealingTypes and the two matching totals.
    /// </summary>
    private JSONNode m_InjuredTroops;
    private JSONNode m_HealingTroops;

    public Vector2 ScoutCoordinates { get; private set; }
    public ReportTargetType TargetType { get; private set; }
    public bool IsAntiscout { get; private set; }

    public int ScouterUserId { get; private set; }
    public string ScouterUserName { get; private set; }
    public string ScouterAllianceAcronym { get; private set; }

    public int ScoutedUserId { get; private set; }
    public string ScoutedUserName { get; private set; }
    public string ScoutedAllianceAcronym { get; private set; }
    public int DefenderAvatarId { get; private set; }

    /// <summary>Level of the scouted player's lord; 0 when the lord is away.</summary>
    public int HeroLevel { get; private set; }

    /// <summary>Resources keyed by resource type: {"1":amount, ...}.</summary>
    public JSONNode ScoutedResources { get; private set; }

    /// <summary>Troop groups, each by tier then type: {"tier":{"type":amount}}.</summary>
    public JSONNode Troops { get; private set; }
    public JSONNode ScoutedReinforcedTroops { get; private set; }
    public JSONNode ScoutedRalliedTroops { get; private set; }

    /// <summary>Buildings: [{"type":..., "level":...}].</summary>
    public JSONArray Buildings { get; private set; }
    public List<string> ScoutedReinforcingPlayers { get; private set; }
    public int ScoutedReinforcingPlayersCount { get { return ScoutedReinforcingPlayers.Count; } }

    public int ScoutedEstimatedTroopsNumber { get; private set; }
    public int ScoutedEstimatedInjuredTroopsNumber { get; private set; }
    public int ScoutedEstimatedHealingTroopsNumber { get; private set; }
    public int ScoutedEstimatedReinforcedTroopsNumber { get; private set; }
    public int ScoutedEstimatedRalliedTroopsNumber { get; private set; }

    /// <summary>Troops by troop name (type and tier).</summary>
    public Dictionary<string, string> GetTroopsTypesAdvanced(JSONNode troops)
    {
        var result = new Dictionary<string, string>();
        if (troops == null)
        {
            return result;
        }

        // The walk goes tier, then type. A JSONArray or JSONData node inherits the empty
        // NodesWithKeys, so it produces an empty result.
        foreach (KeyValuePair<string, JSONNode> tier in troops.NodesWithKeys)
        {
            foreach (KeyValuePair<string, JSONNode> type in tier.Value.NodesWithKeys)
            {
                // Each tier and type key pair is converted to bytes and named by
                // TroopTypes.GetNameFromTierAndType, and a name seen again overwrites the earlier
                // row.
                result[TroopTypes.GetNameFromTierAndType(ConvertJson.ToByte(tier.Key), ConvertJson.ToByte(type.Key))] = Utils.FormatNumber(ConvertJson.ToInt32(type.Value));
            }
        }
        return result;
    }

    /// <summary>Troops by troop type, all tiers added up.</summary>
    public Dictionary<string, string> GetTroopsTypesBasic(JSONNode troops)
    {
        var amounts = new Dictionary<string, int>();
        if (troops != null)
        {
            foreach (KeyValuePair<string, JSONNode> tier in troops.NodesWithKeys)
            {
                foreach (KeyValuePair<string, JSONNode> type in tier.Value.NodesWithKeys)
                {
                    // Only the type key picks the name, so amounts from different tiers of the
                    // same type are added. For example, tier 1 type 2 with 100 and tier 2 type 2
                    // with 25 give one row of 125.
                    string name = TroopTypes.names[ConvertJson.ToInt32(type.Key)];
                    amounts[name] = (amounts.ContainsKey(name) ? amounts[name] : 0) + ConvertJson.ToInt32(type.Value);
                }
            }
        }

        // Formatting waits until every tier has been summed, because the formatted strings can't
        // be added.
        var result = new Dictionary<string, string>();
        foreach (KeyValuePair<string, int> amount in amounts)
        {
            result[amount.Key] = Utils.FormatNumber(amount.Value);
        }
        return result;
    }

    public Dictionary<string, string> GetTroopsInjuredTypes()
    {
        return GetTroopsTypesAdvanced(m_InjuredTroops);
    }

    public Dictionary<string, string> GetTroopsHealingTypes()
    {
        return GetTroopsTypesAdvanced(m_HealingTroops);
    }

    /// <summary>
    /// Adds every amount across all tiers and types; null, or a node without keyed children, gives
    /// 0.
    /// </summary>
    private static int CountTroops(JSONNode troops)
    {
        int count = 0;
        if (troops != null)
        {
            foreach (KeyValuePair<string, JSONNode> tier in troops.NodesWithKeys)
            {
                foreach (KeyValuePair<string, JSONNode> type in tier.Value.NodesWithKeys)
                {
                    count += ConvertJson.ToInt32(type.Value);
                }
            }
        }
        return count;
    }
}
