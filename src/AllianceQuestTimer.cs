/*
 * Queue timer for alliance quests: the QueueTimer base reads the JSON, and this class supplies a
 * localized description and the "allianceQuest" type string for both type queries.
 */
using SimpleJson;

public class AllianceQuestTimer : QueueTimer
{
    string m_Description = string.Empty;

    public AllianceQuestTimer(JSONNode allianceQuestJson) : base (allianceQuestJson)
    {
        // The localized text is read once here, so a later language change does not update this
        // timer's description.
        m_Description = I2.Loc.ScriptLocalization.AllianceQuest;
    }

    public override string Description { get { return m_Description; } }

    public override string GetStringType()
    {
        return "allianceQuest";
    }

    public override string GetVideAdStringType()
    {
        return "allianceQuest";
    }
}
