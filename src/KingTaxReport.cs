using SimpleJson;

public class KingTaxReport : Report
{
    public KingTaxReport(JSONNode report) : base(report)
    {
        JSONNode reportDetails = (JSONNode)report.GetValue("details");

        TradedResources = (JSONNode)reportDetails.GetValue("resources");
    }

    /// <summary>The resources taken as tax, keyed by resource type: {"1":amount, ...}.</summary>
    public JSONNode TradedResources { get; private set; }
}
