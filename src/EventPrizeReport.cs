using SimpleJson;


public class EventPrizeReport : Report
{
    private JSONArray m_Prizes;
    private int m_Position;

    public EventPrizeReport(JSONNode report)
		: base(report)
	{
        JSONNode details = (JSONNode)report.GetValue("details");

        m_Prizes = (JSONArray)details.GetValue("items");
        m_Position = ConvertJson.ToInt32(details.GetValue("rank"));
        IsKvk = details.ContainsKey("scope") && ConvertJson.ToString(details.GetValue("scope")) == "kvk";
	}

	/// <summary>
	/// Gets the earned prizes.
	/// </summary>
	/// <value>The earned prizes.</value>
	public JSONArray Prizes
	{
		get
		{
			return m_Prizes;
		}
	}
	
	/// <summary>
	/// Gets the position.
	/// </summary>
	/// <value>The position.</value>
	public int Position
	{
		get
		{
			return m_Position;
		}
	}

    /// <summary>
    /// Gets a value indicating whether this report is KVK Event Prize.
    /// </summary>
    /// <value><c>true</c> if is kvk; otherwise, <c>false</c>.</value>
    public bool IsKvk { get; private set; }
}
