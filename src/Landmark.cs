/*
 * Describes one landmark of a kingdom, named by its id, keeping the received x/y for display and a
 * grid position converted through the kingdom lookup.
 */
using UnityEngine;
using I2.Loc;

public struct Landmark
{
    /// <summary>
    /// Chaining to this() zero-initializes the struct so its auto-properties may be assigned inside
    /// the constructor.
    /// </summary>
    public Landmark(uint kingdom, uint id, SimpleJson.JSONNode coordinates)
        : this()
    {
        Kingdom = kingdom;
        ID = id;
        Name = GetLandmarkName(id);

        int x = ConvertJson.ToInt32(coordinates.GetValue("x"));
        int y = ConvertJson.ToInt32(coordinates.GetValue("y"));

        DisplayCoordinates = new Vector2(x, y);
        Coordinates = Game.Instance.Kingdoms.GetGridPositionFromRealKingdom(x, y, (int)kingdom);
    }

    public uint Kingdom { get; private set; }

    public uint ID { get; private set; }

    public Vector2 DisplayCoordinates { get; private set; }

    public Vector2 Coordinates { get; private set; }

    public string Name { get; private set; }

    private string GetLandmarkName(uint id)
    {
        switch (id)
        {
            case 1:
                return ScriptLocalization.SherwoodForest;

            case 2:
                return ScriptLocalization.Camelot;

            case 3:
                return ScriptLocalization.Excalibur;

            case 4:
                return ScriptLocalization.Stonehenge;

            // Ids outside 1 to 4 get an empty name.
            default:
                return string.Empty;
        }
    }
}
