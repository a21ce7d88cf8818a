using SimpleJson;

public class AllianceGiftLevelReport : Report
{
    /// <summary>
    /// Initializes a new instance of the <see cref="AllianceGiftLevelReport"/> class.
    /// </summary>
    /// <param name="report">Report.</param>
    public AllianceGiftLevelReport(JSONNode report) : base(report)
    {
        JSONNode details = (JSONNode)report.GetValue("details");

        GiftLevel = ConvertJson.ToUInt32(details.GetValue("level"));
    }

    /// <summary>
    /// Gets the gift level.
    /// </summary>
    /// <value>The gift level.</value>
    public uint GiftLevel { get; private set; }
}
