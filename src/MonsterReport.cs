/*
 * A monster battle report read from "details". It covers the monster's level and name, where it
 * was, the outcome, the loot, power and troop losses and the xp gained. The name comes from
 * looking up the level in the game's monster data, and the troops remaining are derived from the
 * sent and lost counts.
 */
using SimpleJson;
using UnityEngine;

public class MonsterReport : Report
{
    public MonsterReport(JSONNode report) : base(report)
    {
        JSONNode details = (JSONNode)report.GetValue("details");
        JSONNode location = details.GetValue("location") as JSONNode;

        MonsterLevel = ConvertJson.ToInt32(details.GetValue("level"));
        MonsterName = Game.Instance.Monsters.GetMonsterName(MonsterLevel);
        // Location stays (0,0) when "location" is missing or not a node.
        Location = Vector2.zero;

        if (location != null)
        {
            Location = new Vector2(ConvertJson.ToFloat(location.GetValue("x")), ConvertJson.ToFloat(location.GetValue("y")));
        }

        HasWon = ConvertJson.ToBoolean(details.GetValue("won"));
        IsFirstKill = ConvertJson.ToBoolean(details.GetValue("firstKill"));
        // LootItems is never null: a missing or non-array "items" becomes an empty array.
        LootItems = details.GetValue("items") as JSONArray ?? new JSONArray();
        PowerLost = ConvertJson.ToInt32(details.GetValue("powerLost"));
        TroopsSent = ConvertJson.ToInt32(details.GetValue("troopsSent"));
        TroopsLost = ConvertJson.ToInt32(details.GetValue("troopsLost"));
        // For example, 100 sent with 30 lost gives 70. If the loss exceeds the sent count, the
        // result is negative.
        TroopsRemaining = TroopsSent - TroopsLost;
        Xp = ConvertJson.ToInt32(details.GetValue("xp"));
    }

    public int MonsterLevel { get; private set; }
    public string MonsterName { get; private set; }

    /// <summary>The monster's tile, in display coordinates of the player's kingdom.</summary>
    public Vector2 Location { get; private set; }
    public bool HasWon { get; private set; }
    public bool IsFirstKill { get; private set; }

    /// <summary>Items looted: [{"id":...}].</summary>
    public JSONArray LootItems { get; private set; }
    public int PowerLost { get; private set; }
    public int TroopsSent { get; private set; }

    /// <summary>Troops wounded in the fight.</summary>
    public int TroopsLost { get; private set; }
    public int TroopsRemaining { get; private set; }

    /// <summary>Lord xp earned.</summary>
    public int Xp { get; private set; }
}
