using SimpleJson;

public abstract class Report
{
    /// <summary>
    /// Initializes a new instance of the <see cref="Report"/> class from the fields every report shares.
    /// </summary>
    /// <param name="report">Report.</param>
    protected Report(JSONNode report)
    {
        Id = ConvertJson.ToInt32(report.GetValue("id"));
        Type = ConvertJson.ToString(report.GetValue("type"));
        IsRead = ConvertJson.ToBoolean(report.GetValue("read"));
        Timestamp = ConvertJson.ToString(report.GetValue("timestamp"));
    }

    public int Id { get; private set; }

    public string Type { get; private set; }

    public bool IsRead { get; set; }

    public string Timestamp { get; private set; }
}
