using SimpleJson;
using UnityEngine;

public class AllianceEventPrizeReport : Report
{
    /// <summary>
    /// Initializes a new instance of the <see cref="AllianceEventPrizeReport"/> class.
    /// </summary>
    /// <param name="report">Report.</param>
    public AllianceEventPrizeReport(JSONNode report) : base(report)
    {
        JSONNode details = (JSONNode)report.GetValue("details");

        Rewards = details.GetValue("items") as JSONArray;
        Rank = ConvertJson.ToUInt32(details.GetValue("rank"));
        IsKvk = details.ContainsKey("scope") && ConvertJson.ToString(details.GetValue("scope")) == "kvk";
        IsTop10Prize = !Rank.IsDefault();
    }

    /// <summary>
    /// Gets the rewards.
    /// </summary>
    /// <value>The rewards.</value>
    public JSONArray Rewards { get; private set; }

    /// <summary>
    /// Gets the rank.
    /// </summary>
    /// <value>The rank.</value>
    public uint Rank { get; private set; }

    /// <summary>
    /// Gets a value indicating whether the report is top10 prize.
    /// </summary>
    /// <value><c>true</c> if is top10 prize; otherwise, <c>false</c>.</value>
    public bool IsTop10Prize { get; private set; }

    /// <summary>
    /// Gets a value indicating whether this report is KVK Event Prize.
    /// </summary>
    /// <value><c>true</c> if is kvk; otherwise, <c>false</c>.</value>
    public bool IsKvk { get; private set; }
}
