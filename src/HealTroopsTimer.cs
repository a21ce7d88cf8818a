/*
 * A queue timer for healing troops that also tracks alliance help. It reads the requested and
 * received help counts on top of the shared timer fields. It reports "healTroops" as its type.
 */
using SimpleJson;

public class HealTroopsTimer : QueueTimer
{
    ushort m_HelpsRequested = 0;
    ushort m_HelpsReceived = 0;
    string m_Description = string.Empty;

    public HealTroopsTimer(JSONNode healTroopsTimer)
        : base(healTroopsTimer)
    {
        object obj;
        // Either count stays 0 when its key is missing.
        if (healTroopsTimer.TryGetValue("helps_requested", out obj))
        {
            m_HelpsRequested = ConvertJson.ToUInt16(obj);
        }
        if (healTroopsTimer.TryGetValue("helps_received", out obj))
        {
            m_HelpsReceived = ConvertJson.ToUInt16(obj);
        }

        m_Description = I2.Loc.ScriptLocalization.HealProgressBar;
    }

    /// <summary>
    /// Only the requested count has a setter, so it can change after parsing while the received
    /// count cannot.
    /// </summary>
    public ushort HelpsRequested { get { return m_HelpsRequested; } set { m_HelpsRequested = value; } }
    public ushort HelpReceived { get { return m_HelpsReceived; } }
    public override string Description { get { return m_Description; } }

    public override bool isHelpRequested()
    {
        // Any positive request count counts as asked, for example 1 → true and 0 → false.
        return m_HelpsRequested > 0;
    }

    public override string GetStringType()
    {
        return "healTroops";
    }

    public override string GetVideAdStringType()
    {
        return "healTroops";
    }

    public override void Log()
    {
        MetricsManagerHandler.Log_ActionCityView("Request Help", "Request Help Heal");
    }
}
