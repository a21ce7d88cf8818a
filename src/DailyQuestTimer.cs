/*
 * A queue timer for daily quests: the base class reads the JSON, and both type queries return
 * "dailyQuest".
 */
using SimpleJson;

public class DailyQuestTimer : QueueTimer
{
    string m_Description = string.Empty;

    public DailyQuestTimer(JSONNode dailyQuestJson) : base (dailyQuestJson)
    {
        // The localized text is read once here, not on each Description access.
        m_Description = I2.Loc.ScriptLocalization.DailyQuest;
    }

    public override string Description { get { return m_Description; } }

    public override string GetStringType()
    {
        return "dailyQuest";
    }

    public override string GetVideAdStringType()
    {
        return "dailyQuest";
    }
}
