/*
 * A queue timer for a march. It reads the march id from "id" and its type from "type" on top of
 * the shared timer fields, and its description is the localized marching label.
 */
using SimpleJson;

public class MarchTimer : QueueTimer
{
    ulong m_MarchId = 0;
    int m_MarchType = 0;
    string m_Description = string.Empty;

    public MarchTimer(JSONNode marchTimer)
        : base(marchTimer)
    {
        object obj;
        // Each missing key leaves its value at 0.
        if (marchTimer.TryGetValue("id", out obj))
        {
            m_MarchId = ConvertJson.To_UInt64(obj);
        }
        if (marchTimer.TryGetValue("type", out obj))
        {
            m_MarchType = ConvertJson.ToInt32(obj);
        }

        m_Description = I2.Loc.ScriptLocalization.Marching;
    }

    public ulong MarchID { get { return m_MarchId; } }
    public int MarchType { get { return m_MarchType; } }
    public override string Description { get { return m_Description; } }
}
