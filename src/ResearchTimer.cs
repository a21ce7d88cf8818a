/*
 * Builds a research queue timer from a server JSON node. The node first goes to the QueueTimer
 * base constructor; this constructor then reads the research id, level and help counters and
 * composes the display text once. The help counter drives isHelpRequested.
 */
using SimpleJson;

public class ResearchTimer : QueueTimer
{
    int m_TypeId = 0;
    int m_Level = 0;
    ushort m_HelpsRequested = 0;
    ushort m_HelpsReceived = 0;
    string m_Description = string.Empty;

    /// <summary>
    /// Each key is optional, and a missing one leaves its field at 0.
    /// </summary>
    public ResearchTimer(JSONNode researchTimer)
        : base(researchTimer)
    {
        object obj;
        if (researchTimer.TryGetValue("type_id", out obj))
        {
            m_TypeId = ConvertJson.ToInt32(obj);
        }
        if (researchTimer.TryGetValue("level", out obj))
        {
            m_Level = ConvertJson.ToInt32(obj);
        }
        if (researchTimer.TryGetValue("helps_requested", out obj))
        {
            m_HelpsRequested = ConvertJson.ToUInt16(obj);
        }
        if (researchTimer.TryGetValue("helps_received", out obj))
        {
            m_HelpsReceived = ConvertJson.ToUInt16(obj);
        }

        // type_id must index ResearchTypes.names; a missing type_id gives index 0, whose name is
        // empty. For example, research 11 at level 3 joins the localized Research word, the name
        // at index 11, the lowercased Level word and 3 with single spaces.
        m_Description = I2.Loc.ScriptLocalization.Research + " " + ResearchTypes.names[m_TypeId] + " " + I2.Loc.ScriptLocalization.Level.ToLower() + " " + m_Level;
    }

    public int TypeId { get { return m_TypeId; } }
    public int Level { get { return m_Level; } }
    /// <summary>
    /// This is the only writable counter, and isHelpRequested follows it, so setting it to 0
    /// reports no help requested.
    /// </summary>
    public ushort HelpsRequested { get { return m_HelpsRequested; } set { m_HelpsRequested = value; } }
    public ushort HelpReceived { get { return m_HelpsReceived; } }
    public override string Description { get { return m_Description; } }

    public override bool isHelpRequested()
    {
        return m_HelpsRequested > 0;
    }

    public override string GetStringType()
    {
        return "research";
    }

    public override string GetVideAdStringType()
    {
        return "research";
    }

    public override void Log()
    {
        MetricsManagerHandler.Log_ActionCityView("Request Help", "Request Help Research");
    }
}
