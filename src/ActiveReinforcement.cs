/*
 * Turns one reinforcement entry from JSON into a read-only record with a tag-prefixed player name,
 * display kingdom and coordinates, and a troop count.
 */
using SimpleJson;
using UnityEngine;

public class ActiveReinforcement
{
    public ActiveReinforcement(JSONNode data)
    {
        // The acronym is wrapped in angle brackets and put first, so acronym ABC and player Bob
        // give "<ABC>Bob".
        string title = "<" + ConvertJson.ToString(data.GetValue("allianceAcronym")) + ">";
        PlayerName = title + ConvertJson.ToString(data.GetValue("player"));

        var k = ConvertJson.ToInt32(data.GetValue("k"));
        // The kingdom id from JSON is stored as its display id, not as received.
        DisplayK = (uint)Game.Instance.Kingdoms.GetDisplayKingdomId(k);
        DisplayX = ConvertJson.ToUInt32(data.GetValue("x"));
        DisplayY = ConvertJson.ToUInt32(data.GetValue("y"));

        PlayerID = ConvertJson.ToInt32(data.GetValue("playerId"));

        Troops = ConvertJson.ToUInt32(data.GetValue("troopCount"));

        // An entry placed exactly at the war zone's center gets its id negated, e.g. 42 becomes
        // -42, so such entries differ by sign.
        var center = WarZone.GetCenterDisplayCoordinates();
        if (DisplayX == center.x && DisplayY == center.y)
            PlayerID *= -1;

    }

    public string PlayerName { get; private set; }

    public int PlayerID { get; private set; }

    public uint DisplayK { get; private set; }

    public uint DisplayX { get; private set; }

    public uint DisplayY { get; private set; }

    public uint Troops { get; private set; }
}
