/*
 * A queue timer for a gathering job: the base reads the shared timer fields, then "id" fills the
 * gathering id and the description is the localized gathering label.
 */
using SimpleJson;

public class GatheringTimer : QueueTimer
{
    ulong m_GatheringId = 0;
    string m_Description = string.Empty;

    public GatheringTimer(JSONNode gatheringTimer)
        : base(gatheringTimer)
    {
        object obj;
        // A missing "id" leaves the id at 0.
        if (gatheringTimer.TryGetValue("id", out obj))
        {
            m_GatheringId = ConvertJson.To_UInt64(obj);
        }

        m_Description = I2.Loc.ScriptLocalization.Gathering;
    }

    public ulong GahteringId { get { return m_GatheringId; } }
    public override string Description { get { return m_Description; } }
}
