/*
 * Builds a report from a JSON node, reading details.coordinates x, y and k into TilePosition. When
 * the coordinates node is absent, the position stays at Vector3.zero.
 */
using SimpleJson;
using UnityEngine;

public class KingdomPassExpiredRaport : Report
{
    public Vector3 TilePosition { get; private set; }

    public KingdomPassExpiredRaport (JSONNode report) : base (report)
    {
        JSONNode details = (JSONNode)report.GetValue("details");
        JSONNode coordinates = (JSONNode)details.GetValue("coordinates");

        TilePosition = Vector3.zero;

        if (coordinates != null)
        {
            TilePosition = new Vector3(ConvertJson.ToFloat(coordinates.GetValue("x")), ConvertJson.ToFloat(coordinates.GetValue("y")), ConvertJson.ToFloat(coordinates.GetValue("k")));
        }
    }
}
