/*
 * Holds the player or object a rally is aimed at, read from a JSON object split into three
 * optional groups. "item" carries identity and alliance data, "coordinates2D" feeds Coordinates,
 * and "coordinates3D" feeds DisplayCoordinates together with the kingdom. The first constructor
 * fills only the groups that are present and leaves the rest at their defaults. The second builds
 * a new instance from an existing one plus a partial update: fields inside "item" merge one by
 * one, while each coordinate group replaces the old values only as a whole. The raw kingdom number
 * is mapped through Game.Instance.Kingdoms.GetDisplayKingdomId before it is stored.
 */
using SimpleJson;
using UnityEngine;

public class RallyTarget
{
    public RallyTarget(JSONNode data)
    {
        // Without an "item" group, ID and the alliance fields stay at 0 or null.
        var item = data.GetValue("item") as JSONNode;
        if (item != null)
        {
            ID = ConvertJson.ToUInt32(item.GetValue("id"));
            Name = ConvertJson.ToString(item.GetValue("name"));
            AllianceName = ConvertJson.ToString(item.GetValue("allianceName"));
            AllianceAcronym = ConvertJson.ToString(item.GetValue("allianceAcronym"));
            AllianceId = ConvertJson.ToUInt32(item.GetValue("allianceId"));
            AllianceRank = ConvertJson.ToUInt32(item.GetValue("allianceRank"));
            AvatarId = ConvertJson.ToUInt32(item.GetValue("avatarId"));
        }

        var coordinates2D = data.GetValue("coordinates2D") as JSONNode;
        if (coordinates2D != null)
        {
            var x = ConvertJson.ToInt32(coordinates2D.GetValue("x"));
            var y = ConvertJson.ToInt32(coordinates2D.GetValue("y"));
            Coordinates = new Vector2(x, y);
        }

        // KingdomId is read only from the 3D group, so a payload without "coordinates3D" leaves it
        // at 0 even when "coordinates2D" is present.
        var coordinates3D = data.GetValue("coordinates3D") as JSONNode;
        if (coordinates3D != null)
        {
            var x = ConvertJson.ToInt32(coordinates3D.GetValue("x"));
            var y = ConvertJson.ToInt32(coordinates3D.GetValue("y"));
            DisplayCoordinates = new Vector2(x, y);

            int kingdom = ConvertJson.ToInt32(coordinates3D.GetValue("k"));
            KingdomId = (uint)Game.Instance.Kingdoms.GetDisplayKingdomId(kingdom);
        }
    }

    public RallyTarget(RallyTarget existingRallyTarget, JSONNode updatedData)
    {
        // Inside a present "item", any key whose value reports IsDefault keeps the old value, so
        // an item holding only "name" changes only Name.
        var item = updatedData.GetValue("item") as JSONNode;
        if (item != null)
        {
            ID = item.GetValue("id").IsDefault() ? existingRallyTarget.ID : ConvertJson.ToUInt32(item.GetValue("id"));
            Name = item.GetValue("name").IsDefault() ? existingRallyTarget.Name : ConvertJson.ToString(item.GetValue("name"));
            AllianceName = item.GetValue("allianceName").IsDefault() ? existingRallyTarget.AllianceName : ConvertJson.ToString(item.GetValue("allianceName"));
            AllianceAcronym = item.GetValue("allianceAcronym").IsDefault() ? existingRallyTarget.AllianceAcronym : ConvertJson.ToString(item.GetValue("allianceAcronym"));
            AllianceId = item.GetValue("allianceId").IsDefault() ? existingRallyTarget.AllianceId : ConvertJson.ToUInt32(item.GetValue("allianceId"));
            AllianceRank = item.GetValue("allianceRank").IsDefault() ? existingRallyTarget.AllianceRank : ConvertJson.ToUInt32(item.GetValue("allianceRank"));
            AvatarId = item.GetValue("avatarId").IsDefault() ? existingRallyTarget.AvatarId : ConvertJson.ToUInt32(item.GetValue("avatarId"));
        }
        else
        {
            // With no "item" group at all, every identity and alliance field is copied from the
            // existing target.
            ID = existingRallyTarget.ID;
            Name = existingRallyTarget.Name;
            AllianceName = existingRallyTarget.AllianceName;
            AllianceAcronym = existingRallyTarget.AllianceAcronym;
            AllianceId = existingRallyTarget.AllianceId;
            AllianceRank = existingRallyTarget.AllianceRank;
            AvatarId = existingRallyTarget.AvatarId;
        }

        // A present "coordinates2D" replaces both axes; an axis missing inside it is converted as
        // it stands and is not taken from the old Coordinates.
        var coordinates2D = updatedData.GetValue("coordinates2D") as JSONNode;
        if (coordinates2D != null)
        {
            var x = ConvertJson.ToInt32(coordinates2D.GetValue("x"));
            var y = ConvertJson.ToInt32(coordinates2D.GetValue("y"));
            Coordinates = new Vector2(x, y);
        }
        else
        {
            Coordinates = existingRallyTarget.Coordinates;
        }

        // DisplayCoordinates and KingdomId move together: both come from the update when
        // "coordinates3D" exists, and otherwise both are copied, so they never come from different
        // payloads.
        var coordinates3D = updatedData.GetValue("coordinates3D") as JSONNode;
        if (coordinates3D != null)
        {
            var x = ConvertJson.ToInt32(coordinates3D.GetValue("x"));
            var y = ConvertJson.ToInt32(coordinates3D.GetValue("y"));
            DisplayCoordinates = new Vector2(x, y);

            int kingdom = ConvertJson.ToInt32(coordinates3D.GetValue("k"));
            KingdomId = (uint)Game.Instance.Kingdoms.GetDisplayKingdomId(kingdom);
        }
        else
        {
            DisplayCoordinates = existingRallyTarget.DisplayCoordinates;
            KingdomId = existingRallyTarget.KingdomId;
        }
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
}
