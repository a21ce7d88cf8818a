/*
 * Reads a supply id and level from the report's "details" object, after the Report base
 * constructor has handled the same JSON.
 */
using SimpleJson;

public class SupplyExpirationReport : Report
{
    public SupplyExpirationReport(JSONNode report) : base(report)
    {
        JSONNode details = (JSONNode)report.GetValue("details");

        SupplyId = ConvertJson.ToInt32(details.GetValue("id"));
        Level = ConvertJson.ToInt32(details.GetValue("level"));
    }

    public int SupplyId { get; private set; }
    public int Level { get; private set; }
}
