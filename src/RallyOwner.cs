/*
 * Holds the identity, alliance, position and kingdom of a rally's owner, built from a flat JSON
 * object. One constructor reads every field from a full payload, while the other merges a partial
 * update over an existing instance, keeping each old value whose new one reports IsDefault. Both
 * map the raw kingdom number through Game.Instance.Kingdoms.GetDisplayKingdomId, so KingdomId
 * stores the mapped id, not the value received. All properties have private setters, so an update
 * produces a new object and leaves the old one as it was.
 */
using SimpleJson;
using UnityEngine;

public class RallyOwner
{
    public RallyOwner(JSONNode data)
    {
        ID = ConvertJson.ToUInt32(data.GetValue("id"));
        Name = ConvertJson.ToString(data.GetValue("name"));
        AllianceName = ConvertJson.ToString(data.GetValue("allianceName"));
        AllianceAcronym = ConvertJson.ToString(data.GetValue("allianceAcronym"));
        AllianceId = ConvertJson.ToUInt32(data.GetValue("allianceId"));
        AllianceRank = ConvertJson.ToUInt32(data.GetValue("allianceRank"));
        AvatarId = ConvertJson.ToUInt32(data.GetValue("avatarId"));
        // The raw "x" and "y" are kept as _x and _y so the update constructor can merge each one
        // on its own before rebuilding Coordinates.
        _x = ConvertJson.ToInt32(data.GetValue("x"));
        _y = ConvertJson.ToInt32(data.GetValue("y"));
        Coordinates = new Vector2(_x, _y);

        // The nested "coordinates" object is optional; without it, DisplayCoordinates stays at
        // Vector2's default of (0, 0).
        var coordinates = data.GetValue("coordinates") as JSONNode;
        if (coordinates != null)
        {
            var x = ConvertJson.ToInt32(coordinates.GetValue("x"));
            var y = ConvertJson.ToInt32(coordinates.GetValue("y"));
            DisplayCoordinates = new Vector2(x, y);
        }
        int kingdom = ConvertJson.ToInt32(data.GetValue("k"));
        KingdomId = (uint)Game.Instance.Kingdoms.GetDisplayKingdomId(kingdom);
    }

    public RallyOwner(RallyOwner existingRallyOwner, JSONNode updatedData)
    {
        // Each field is merged on its own, so an update that carries only "name" keeps the old ID,
        // alliance fields and position.
        ID = updatedData.GetValue("id").IsDefault() ? existingRallyOwner.ID : ConvertJson.ToUInt32(updatedData.GetValue("id"));
        Name = updatedData.GetValue("name").IsDefault() ? existingRallyOwner.Name : ConvertJson.ToString(updatedData.GetValue("name"));
        AllianceName = updatedData.GetValue("allianceName").IsDefault() ? existingRallyOwner.AllianceName : ConvertJson.ToString(updatedData.GetValue("allianceName"));
        AllianceAcronym = updatedData.GetValue("allianceAcronym").IsDefault() ? existingRallyOwner.AllianceAcronym : ConvertJson.ToString(updatedData.GetValue("allianceAcronym"));
        AllianceId = updatedData.GetValue("allianceId").IsDefault() ? existingRallyOwner.AllianceId : ConvertJson.ToUInt32(updatedData.GetValue("allianceId"));
        AllianceRank = updatedData.GetValue("allianceRank").IsDefault() ? existingRallyOwner.AllianceRank : ConvertJson.ToUInt32(updatedData.GetValue("allianceRank"));
        AvatarId = updatedData.GetValue("avatarId").IsDefault() ? existingRallyOwner.AvatarId : ConvertJson.ToUInt32(updatedData.GetValue("avatarId"));
        _x = updatedData.GetValue("x").IsDefault() ? existingRallyOwner._x : ConvertJson.ToInt32(updatedData.GetValue("x"));
        _y = updatedData.GetValue("y").IsDefault() ? existingRallyOwner._y : ConvertJson.ToInt32(updatedData.GetValue("y"));
        // Coordinates is rebuilt from the merged _x and _y, so an update with only "x" keeps the
        // old y. Example: old (10, 20) plus {"x": 15} gives (15, 20).
        Coordinates = new Vector2(_x, _y);

        // DisplayCoordinates is replaced as a pair when "coordinates" is present, with both x and
        // y taken from the update and no per-axis fallback to the old values.
        var coordinates = updatedData.GetValue("coordinates") as JSONNode;
        if (coordinates != null)
        {
            var x = ConvertJson.ToInt32(coordinates.GetValue("x"));
            var y = ConvertJson.ToInt32(coordinates.GetValue("y"));
            DisplayCoordinates = new Vector2(x, y);
        }
        else
        {
            DisplayCoordinates = existingRallyOwner.DisplayCoordinates;
        }
        // The old KingdomId is kept as already mapped, while a new "k" goes through
        // GetDisplayKingdomId again, so the stored value is always the mapped form.
        KingdomId = updatedData.GetValue("k").IsDefault() ? existingRallyOwner.KingdomId : (uint)Game.Instance.Kingdoms.GetDisplayKingdomId(ConvertJson.ToInt32(updatedData.GetValue("k")));
    }

    public uint ID
    {
        get; private set;
    }

    public string Name
    {
        get; private set;
    }

    public string AllianceName
    {
        get; private set;
    }

    public string AllianceAcronym
    {
        get; private set;
    }

    public uint AllianceId
    {
        get; private set;
    }

    public Vector2 Coordinates
    {
        get; private set;
    }
    public Vector2 DisplayCoordinates
    {
        get; private set;
    }

    public uint AllianceRank
    {
        get; private set;
    }

    public uint AvatarId
    {
        get; private set;
    }

    public uint KingdomId
    {
        get; private set;
    }

    public int _x
    {
        get; private set;
    }

    public int _y
    {
        get; private set;
    }
}
