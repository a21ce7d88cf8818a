using SimpleJson;

public class ShieldExpirationReport : Report
{
    public ShieldExpirationReport(JSONNode report) : base(report)
    {
        JSONNode details = (JSONNode)report.GetValue("details");

        ShieldDuration = ConvertJson.ToFloat(details.GetValue("shieldDuration"));
        ReasonType = ConvertJson.ToString(details.GetValue("reason"));
        HasAttacked = details.ContainsKey("defenderName");
        DefenderName = ConvertJson.ToString(details.GetValue("defenderName"));
        NewShield = details.ContainsKey("newShieldDuration");
        NewShieldDuration = ConvertJson.ToFloat(details.GetValue("newShieldDuration"));
    }

    /// <summary>Seconds the lost shield had been set for; 0 when its kind is unknown.</summary>
    public float ShieldDuration { get; private set; }

    /// <summary>Why the shield ended: attack, scout, rally, joinRally, reinforcements, replaced, ...</summary>
    public string ReasonType { get; private set; }

    /// <summary>Whether the shield ended because the player attacked someone (DefenderName).</summary>
    public bool HasAttacked { get; private set; }
    public string DefenderName { get; private set; }

    /// <summary>Whether a new shield replaced it (NewShieldDuration).</summary>
    public bool NewShield { get; private set; }
    public float NewShieldDuration { get; private set; }
}
