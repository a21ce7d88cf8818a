using System.Collections.Generic;
using SimpleJson;
using UnityEngine;


public class GatherReport : Report
{
    /// <summary>
    /// Initializes a new instance of the <see cref="GatherReport"/> class.
    /// </summary>
    /// <param name="report">Report.</param>
    public GatherReport(JSONNode report) : base(report)
    {
        JSONNode details = (JSONNode)report.GetValue("details");
        JSONNode fromTile = (JSONNode)details.GetValue("fromTile");

        ResourcesObject = (JSONClass)details.GetValue("resources");
        ItemsObject = (JSONNode)details.GetValue("items");
        TileType = ConvertJson.ToByte(fromTile.GetValue("resourceType"));
        TileLevel = ConvertJson.ToByte(fromTile.GetValue("resourceLevel"));

        JSONNode tilePositionObject = (JSONNode)fromTile.GetValue("location");

        TilePosition = Vector3.zero;

        if (tilePositionObject != null)
        {
            TilePosition = new UnityEngine.Vector3(ConvertJson.ToFloat(tilePositionObject.GetValue("x")),
                ConvertJson.ToFloat(tilePositionObject.GetValue("y")),
                ConvertJson.ToFloat(tilePositionObject.GetValue("k")));
        }

        foreach (KeyValuePair<string, JSONNode> kvp in ResourcesObject)
        {
            ResourceName = ResourcesTypes.names[(int)ConvertJson.ToByte(kvp.Key)];
            ResourceAmount = ConvertJson.ToInt32(kvp.Value);
        }
    }

    /// <summary>
    /// Gets the name of the resource.
    /// </summary>
    /// <value>The name of the resource.</value>
    public string ResourceName { get; private set; }

    /// <summary>
    /// Gets the amount of the resource.
    /// </summary>
    /// <value>The amount of the resource.</value>
    public int ResourceAmount { get; private set; }

    /// <summary>
    /// Gets the resources object.
    /// </summary>
    /// <value>The resources object.</value>
    public JSONClass ResourcesObject { get; private set; }

    /// <summary>
    /// Gets the items object.
    /// </summary>
    /// <value>The items object.</value>
    public JSONNode ItemsObject { get; private set; }

    /// <summary>
    /// Gets the type of the resource tile.
    /// </summary>
    /// <value>The type of the resource tile.</value>
    public byte TileType { get; private set; }

    /// <summary>
    /// Gets the "gather point" level
    /// </summary>
    /// <value>The level </value>
    public byte TileLevel { get; private set; }

    /// <summary>
    /// Gets the tile position.
    /// </summary>
    /// <value>The tile position.</value>
    public Vector3 TilePosition { get; private set; }
}
