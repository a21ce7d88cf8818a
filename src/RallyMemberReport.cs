using SimpleJson;

public class RallyMemberReport
{
    /// <summary>
    /// Initializes a new instance of the <see cref="RallyMemberReport"/> class.
    /// </summary>
    /// <param name="member">One member of a rally side.</param>
    /// <param name="allianceAcronym">The acronym of the side's alliance.</param>
    public RallyMemberReport(JSONNode member, string allianceAcronym)
    {
        ID = ConvertJson.ToUInt32(member.GetValue("id"));
        Name = ConvertJson.ToString(member.GetValue("name"));
        AllianceAcronym = allianceAcronym;
        Troops = member.GetValue("troops") as JSONNode;
        TroopsKilledObject = member.GetValue("troopsKilled") as JSONNode;
        TroopsSurvivedObject = member.GetValue("troopsSurvived") as JSONNode;
        TroopsKilledBy = ConvertJson.ToUInt32(member.GetValue("troopsKilledBy"));
        TroopsInjuredBy = ConvertJson.ToUInt32(member.GetValue("troopsInjuredBy"));

        if (Troops != null)
        {
            foreach (var tier in Troops.NodesWithKeys)
            {
                foreach (var type in tier.Value.NodesWithKeys)
                {
                    TroopsCount += ConvertJson.ToUInt32(type.Value);
                }
            }
        }
    }

    public uint ID { get; private set; }
    public string Name { get; private set; }
    public string AllianceAcronym { get; private set; }

    /// <summary>Troops sent, by tier then type: {"tier":{"type":amount}}.</summary>
    public JSONNode Troops { get; private set; }
    public uint TroopsCount { get; private set; }
    public JSONNode TroopsKilledObject { get; private set; }
    public JSONNode TroopsSurvivedObject { get; private set; }

    /// <summary>Enemy troops this member killed.</summary>
    public uint TroopsKilledBy { get; private set; }

    /// <summary>Enemy troops this member injured.</summary>
    public uint TroopsInjuredBy { get; private set; }
}
