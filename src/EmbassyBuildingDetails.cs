/// <summary>
/// Describes an embassy's level, its troop capacity and the reinforcements it has sent and
/// received. One constructor parses server JSON. The other derives the capacity from the level and
/// copies reinforcement data from Game.Instance.EmbassyDetails. ReleaseTroops also reads that
/// shared instance, so both of them need it to exist.
/// </summary>
public class EmbassyBuildingDetails
{
    public byte Level { get; private set; }

    public uint TroopCapacity { get; private set; }

    public SimpleJson.JSONNode ReinforcementsReceived { get; set; }

    public SimpleJson.JSONNode ReinforcementsSent { get; set; }

    public uint TotalReinforcementsReceived { get; set; }

    public uint TotalReinforcementsSent { get; set; }

    public bool AreReinforcementsPresent
    {
        // Checks only the received total; sent reinforcements do not count.
        get { return (TotalReinforcementsReceived != 0); }
    }

    public EmbassyBuildingDetails(SimpleJson.JSONNode data)
    {
        Level = ConvertJson.ToByte(DictionaryExtensions.GetValue(data, "level"));
        object troopCapacityValue;
        // When the server omits troopCapacity, it comes from the construction requirements table
        // for this level.
        if (data.TryGetValue("troopCapacity", out troopCapacityValue))
        {
            TroopCapacity = ConvertJson.ToUInt32(troopCapacityValue);
        }
        else
        {
            TroopCapacity = Game.Instance.Requirements.ConstructionRequirements.GetEmbassyReinforceCapacity(Level);
        }

        // If the value is not a JSONNode, the as cast gives null and both reinforcement nodes stay
        // null.
        SimpleJson.JSONNode reinforcements = DictionaryExtensions.GetValue(data, "reinforcements") as SimpleJson.JSONNode;
        if (reinforcements != null)
        {
            ReinforcementsReceived = DictionaryExtensions.GetValue(reinforcements, "received") as SimpleJson.JSONNode;
            ReinforcementsSent = DictionaryExtensions.GetValue(reinforcements, "sent") as SimpleJson.JSONNode;
        }

        SimpleJson.JSONNode totalReinforcements = DictionaryExtensions.GetValue(data, "totalReinforcements") as SimpleJson.JSONNode;
        if (totalReinforcements != null)
        {
            TotalReinforcementsReceived = ConvertJson.ToUInt32(DictionaryExtensions.GetValue(totalReinforcements, "received"));
            TotalReinforcementsSent = ConvertJson.ToUInt32(DictionaryExtensions.GetValue(totalReinforcements, "sent"));
        }
    }

    /// <summary>
    /// Looks up the capacity for the given level and copies every reinforcement field from the
    /// shared Game.Instance.EmbassyDetails.
    /// </summary>
    public EmbassyBuildingDetails(byte level)
    {
        Level = level;
        TroopCapacity = Game.Instance.Requirements.ConstructionRequirements.GetEmbassyReinforceCapacity(level);
        ReinforcementsSent = Game.Instance.EmbassyDetails.ReinforcementsSent;
        ReinforcementsReceived = Game.Instance.EmbassyDetails.ReinforcementsReceived;
        TotalReinforcementsReceived = Game.Instance.EmbassyDetails.TotalReinforcementsReceived;
        TotalReinforcementsSent = Game.Instance.EmbassyDetails.TotalReinforcementsSent;
    }

    /// <summary>
    /// Clears the received reinforcements, so AreReinforcementsPresent becomes false. Every other
    /// field is refreshed from Game.Instance.EmbassyDetails.
    /// </summary>
    public void ReleaseTroops()
    {
        Level = Game.Instance.EmbassyDetails.Level;
        TroopCapacity = Game.Instance.EmbassyDetails.TroopCapacity;
        ReinforcementsSent = Game.Instance.EmbassyDetails.ReinforcementsSent;
        ReinforcementsReceived = null;
        TotalReinforcementsReceived = 0;
        TotalReinforcementsSent = Game.Instance.EmbassyDetails.TotalReinforcementsSent;
    }

}
