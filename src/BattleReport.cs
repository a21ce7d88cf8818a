using System.Collections.Generic;
using SimpleJson;

using System;
using I2.Loc;
using UnityEngine;

public class BattleReport : Report
{
    private JSONNode m_BattleCoordinates;
    private string m_Winner;
    private BattleResult m_IsWinner;
    private int m_AttackerId;
    private string m_AttackerName;
    private string m_AttackerAllianceAcronym;
    private JSONNode m_AttackerCoordinates;
    private int m_AttackerPowerLost;
    private JSONNode m_AttackerTroopsLost;
    private int m_AttackerInitialTroopsAmount;
    private int m_AttackerTroopsLostAmount;
    private readonly Dictionary<uint, RallyMemberReport> m_AttackerMembers = new Dictionary<uint, RallyMemberReport>();
    private int m_DefenderId;
    private string m_DefenderName;
    private string m_DefenderAllianceAcronym;
    private JSONNode m_DefenderCoordinates;
    private int m_DefenderPowerLost;
    private JSONNode m_DefenderTroopsLost;
    private int m_DefenderInitialTroopsAmount;
    private int m_DefenderTroopsLostAmount;
    private readonly Dictionary<uint, RallyMemberReport> m_DefenderMembers = new Dictionary<uint, RallyMemberReport>();
    private int m_DefenderTroopsWoundedAmount;
    private int m_DefenderTroopsKilledAmount;
    private JSONNode m_ResourcesResult;

    /// <summary>
    /// Initializes a new instance of the <see cref="BattleReport"/> class.
    /// </summary>
    /// <param name="report">Report.</param>
    public BattleReport(JSONNode report)
		: base(report)
	{
	    ReportType = ConvertJson.ToString(report.GetValue("type"));

	    if (ReportType == "attack")
	    {
	        IsRallyReport = false;

	        if (Debug.isDebugBuild)
	        {
                Console.WriteLine(Environment.NewLine + "•••••• ATTACK REPORT: " + report);
	        }
	    }
	    else
	    {
	        IsRallyReport = true;

	        if (Debug.isDebugBuild)
	        {
                Console.WriteLine(Environment.NewLine + "•••••• RALLY REPORT: " + report);
	        }
	    }

		var attackDetails = (JSONNode)report.GetValue("details");
		var attacker = (JSONNode)attackDetails.GetValue("attacker");
		var defender = (JSONNode)attackDetails.GetValue("defender");
	    var attackerMembers = attacker.GetValue("members") as JSONArray;
	    var defenderMembers = defender.GetValue("members") as JSONArray;

        m_BattleCoordinates = (JSONNode)attackDetails.GetValue("battleAt");
		m_Winner = ConvertJson.ToString(attackDetails.GetValue("winner"));

		m_AttackerId = ConvertJson.ToInt32(attacker.GetValue("id"));
		m_AttackerName = ConvertJson.ToString(attacker.GetValue("name"));
        m_AttackerAllianceAcronym = attacker.GetValue("allianceAcronym") != null ? "<" + ConvertJson.ToString(attacker.GetValue("allianceAcronym")) + ">" : string.Empty;
		m_AttackerCoordinates = (JSONNode)attacker.GetValue("location");
		m_AttackerPowerLost = ConvertJson.ToInt32(attacker.GetValue("powerLost"));
		m_AttackerTroopsLost = (JSONNode)attacker.GetValue("troopsLost");
		m_AttackerInitialTroopsAmount = ConvertJson.ToInt32(attacker.GetValue("initialTroopsAmount"));
		m_AttackerTroopsLostAmount = ConvertJson.ToInt32(attacker.GetValue("troopsLostAmount"));

		AttackerHasHero = attacker.ContainsKey("hero");

		if (AttackerHasHero)
		{
			var hero = attacker.GetValue("hero") as JSONNode;

			AttackerHeroLevel = ConvertJson.ToInt32(hero.GetValue("level"));
			AttackerHeroXpEarned = ConvertJson.ToInt32(hero.GetValue("xpEarned"));
		}

        m_DefenderId = ConvertJson.ToInt32(defender.GetValue("id"));
		m_DefenderName = ConvertJson.ToString(defender.GetValue("name"));
        m_DefenderAllianceAcronym = defender.GetValue("allianceAcronym") != null ? "<" + ConvertJson.ToString(defender.GetValue("allianceAcronym")) + ">" : string.Empty;
		m_DefenderCoordinates = (JSONNode)defender.GetValue("location");
		m_DefenderPowerLost = ConvertJson.ToInt32(defender.GetValue("powerLost"));
		m_DefenderTroopsLost = (JSONNode)defender.GetValue("troopsLost");
		m_DefenderInitialTroopsAmount = ConvertJson.ToInt32(defender.GetValue("initialTroopsAmount"));
        m_DefenderTroopsWoundedAmount = ConvertJson.ToInt32(defender.GetValue("troopsInjuredAmount"));
        m_DefenderTroopsKilledAmount = ConvertJson.ToInt32(defender.GetValue("troopsKilledAmount"));
        m_DefenderTroopsLostAmount = m_DefenderTroopsWoundedAmount + m_DefenderTroopsKilledAmount;

		DefenderHasHero = defender.ContainsKey("hero");

		if (DefenderHasHero)
		{
			var hero = defender.GetValue("hero") as JSONNode;

			DefenderHeroLevel = ConvertJson.ToInt32(hero.GetValue("level"));
			DefenderHeroXpEarned = ConvertJson.ToInt32(hero.GetValue("xpEarned"));
		}

        JSONNode attackerResources = null;
        JSONNode defenderResources = null;
	    object obj;

        if (attacker.TryGetValue("resourcesGained", out obj))
		{
            attackerResources = (JSONNode)obj;
		}

        if (attacker.TryGetValue("itemsGained", out obj))
        {
            AttackerItemsGained = (JSONNode)obj;
        }

        if (defender.TryGetValue("itemsGained", out obj))
        {
            DefenderItemsGained = (JSONNode)obj;
        }

		if (defender.TryGetValue("resourcesLost", out obj))
		{
            defenderResources = (JSONNode)obj;
		}

        if (attackDetails.TryGetValue("targetType", out obj))
        {
            var targetType = ConvertJson.ToString(obj);

            if (targetType == ReportTargetType.Gathering.ToString())
            {
                TargetType = ReportTargetType.Gathering;   
            }
            else if (targetType == ReportTargetType.Player.ToString())
            {
                TargetType = ReportTargetType.Player;  
            }
            else if (targetType == ReportTargetType.Wonder.ToString())
            {
                TargetType = ReportTargetType.Wonder;  
            }
        }

	    if (attackerMembers != null)
	    {
            attackerMembers.ForEach(member =>
            {
                var attackerMember = new RallyMemberReport(member, m_AttackerAllianceAcronym);
                m_AttackerMembers.Add(attackerMember.ID, attackerMember);
            });
	    }

	    if (defenderMembers != null)
	    {
            defenderMembers.ForEach(member =>
            {
                var defenderMember = new RallyMemberReport(member, m_DefenderAllianceAcronym);
                m_DefenderMembers.Add(defenderMember.ID, defenderMember);
            });
	    }
        
	    if (m_DefenderMembers.ContainsKey((uint) Game.Instance.User.Id))

	    {
	        RallySide = "defender";
	    }

	    if (m_AttackerMembers.ContainsKey((uint) Game.Instance.User.Id))

	    {
	        RallySide = "attacker";
	    }

        m_IsWinner = RallySide == m_Winner ? BattleResult.Win : (m_Winner == "none" ? BattleResult.None : BattleResult.Defeat);
	    m_ResourcesResult = RallySide == "attacker" ? attackerResources : defenderResources;
	}

    /// <summary>
    /// Gets a value indicating whether the attacker has hero.
    /// </summary>
    /// <value><c>true</c> if attacker has hero; otherwise, <c>false</c>.</value>
    public bool AttackerHasHero { get; private set; }

    /// <summary>
    /// Gets the attacker hero level.
    /// </summary>
    /// <value>The attacker hero level.</value>
    public int AttackerHeroLevel { get; private set; }

    /// <summary>
    /// Gets the attacker hero xp earned.
    /// </summary>
    /// <value>The attacker hero xp earned.</value>
    public int AttackerHeroXpEarned { get; private set; }

    /// <summary>
    /// Gets a value indicating whether the defender has hero.
    /// </summary>
    /// <value><c>true</c> if defender has hero; otherwise, <c>false</c>.</value>
    public bool DefenderHasHero { get; private set; }

    /// <summary>
    /// Gets the defender hero level.
    /// </summary>
    /// <value>The defender hero level.</value>
    public int DefenderHeroLevel { get; private set; }

    /// <summary>
    /// Gets the defender hero xp earned.
    /// </summary>
    /// <value>The defender hero xp earned.</value>
    public int DefenderHeroXpEarned { get; private set; }

    /// <summary>
    /// Gets the type of the target.
    /// </summary>
    /// <value>The type of the target.</value>
    public ReportTargetType TargetType { get; private set; }

    public string ReportType { get; private set; }

	/// <summary>
	/// Gets the battle coordinates.
	/// </summary>
	/// <value>The battle coordinates.</value>
	public JSONNode BattleCoordinates
	{
		get
		{
			return m_BattleCoordinates;
		}
	}

	/// <summary>
	/// Gets the resources result.
	/// </summary>
	/// <value>The resources result.</value>
	public JSONNode ResourcesResult
	{
		get
		{
			return m_ResourcesResult;
		}
    }

    /// <summary>
    /// Gets the attacker items gained.
    /// </summary>
    /// <value>The attacker items gained.</value>
    public JSONNode AttackerItemsGained { get; private set; }

    /// <summary>
    /// Gets the defender items gained.
    /// </summary>
    /// <value>The defender items gained.</value>
    public JSONNode DefenderItemsGained { get; private set; }

	/// <summary>
	/// Gets the winner.
	/// </summary>
	/// <value>The winner.</value>
	public string Winner
	{
		get
		{
			return m_Winner;
		}
	}

    /// <summary>
    /// Gets a value indicating whether the report's winner is the active player .
    /// </summary>
    /// <value><c>true</c> if report's winner is the active player; otherwise, <c>false</c>.</value>
    public BattleResult IsWinner
	{
		get
		{
			return m_IsWinner;
		}
	}

	/// <summary>
	/// Gets the attacker identifier.
	/// </summary>
	/// <value>The attacker identifier.</value>
	public int AttackerId
	{
		get
		{
			return m_AttackerId;
		}
	}

	/// <summary>
	/// Gets the name of the attacker.
	/// </summary>
	/// <value>The name of the attacker.</value>
	public string AttackerName
	{
		get
		{
			return m_AttackerName;
		}
	}

    /// <summary>
    /// Gets the attacker alliance acronym.
    /// </summary>
    /// <value>The attacker alliance acronym.</value>
    public string AttackerAllianceAcronym
    {
        get
        {
            return m_AttackerAllianceAcronym;
        }
    }

	/// <summary>
	/// Gets the attacker coordinates.
	/// </summary>
	/// <value>The attacker coordinates.</value>
	public JSONNode AttackerCoordinates
	{
		get
		{
			return m_AttackerCoordinates;
		}
	}

	/// <summary>
	/// Gets the attacker power lost.
	/// </summary>
	/// <value>The attacker power lost.</value>
	public int AttackerPowerLost
	{
		get
		{
			return m_AttackerPowerLost;
		}
	}

	/// <summary>
	/// Gets the attacker troops lost.
	/// </summary>
	/// <value>The attacker troops lost.</value>
	public JSONNode AttackerTroopsLost
	{
		get
		{
			return m_AttackerTroopsLost;
		}
	}

	/// <summary>
	/// Gets the initial amount of the attacker troops.
	/// </summary>
	/// <value>The initial amount of the attacker troops.</value>
	public int AttackerInitialTroopsAmount
	{
		get
		{
			return m_AttackerInitialTroopsAmount;
		}
	}

	/// <summary>
	/// Gets the attacker troops lost amount.
	/// </summary>
	/// <value>The attacker troops lost amount.</value>
	public int AttackerTroopsLostAmount
	{
		get
		{
			return m_AttackerTroopsLostAmount;
		}
	}

    /// <summary>
    /// Gets the attacker members.
    /// </summary>
    /// <value>The attacker members.</value>
    public Dictionary<uint, RallyMemberReport> AttackerMembers
    {
        get
        {
            return m_AttackerMembers;
        }
    }

	/// <summary>
	/// Gets the defender identifier.
	/// </summary>
	/// <value>The defender identifier.</value>
	public int DefenderId
	{
		get
		{
			return m_DefenderId;
		}
	}

	/// <summary>
	/// Gets the name of the defender.
	/// </summary>
	/// <value>The name of the defender.</value>
	public string DefenderName
	{
		get
		{
			return m_DefenderName;
		}
	}

    /// <summary>
    /// Gets the defender alliance acronym.
    /// </summary>
    /// <value>The defender alliance acronym.</value>
    public string DefenderAllianceAcronym
    {
        get
        {
            return m_DefenderAllianceAcronym;
        }
    }

	/// <summary>
	/// Gets the defender coordinates.
	/// </summary>
	/// <value>The defender coordinates.</value>
	public JSONNode DefenderCoordinates
	{
		get
		{
			return m_DefenderCoordinates;
		}
	}

	/// <summary>
	/// Gets the defender power lost.
	/// </summary>
	/// <value>The defender power lost.</value>
	public int DefenderPowerLost
	{
		get
		{
			return m_DefenderPowerLost;
		}
	}

	/// <summary>
	/// Gets the defender troops lost.
	/// </summary>
	/// <value>The defender troops lost.</value>
	public JSONNode DefenderTroopsLost
	{
		get
		{
			return m_DefenderTroopsLost;
		}
	}

	/// <summary>
	/// Gets the initial amount of the defender troops.
	/// </summary>
	/// <value>The initial amount of the defender troops.</value>
	public int DefenderInitialTroopsAmount
	{
		get
		{
			return m_DefenderInitialTroopsAmount;
		}
	}

	/// <summary>
	/// Gets the defender troops lost amount.
	/// It calculates defender killed + wounded troops amount.
	/// </summary>
	/// <value>The defender troops lost amount.</value>
	public int DefenderTroopsLostAmount
	{
		get
		{
			return m_DefenderTroopsLostAmount;
		}
	}

    /// <summary>
    /// Gets the defender members.
    /// </summary>
    /// <value>The defender members.</value>
    public Dictionary<uint, RallyMemberReport> DefenderMembers
    {
        get
        {
            return m_DefenderMembers;
        }
    }

    public int DefenderTroopsWoundedAmount
    {
        get
        {
            return m_DefenderTroopsWoundedAmount;
        }
    }

    public int DefenderTroopsKilledAmount
    {
        get
        {
            return m_DefenderTroopsKilledAmount;
        }
    }

    /// <summary>
    /// Gets a value indicating whether this instance is a rally report.
    /// </summary>
    /// <value><c>true</c> if this instance is rally report; otherwise, <c>false</c>.</value>
    public bool IsRallyReport { get; private set; }

    /// <summary>
    /// Gets the rally members side.
    /// </summary>
    /// <value>The rally side.</value>
    public string RallySide { get; private set; }
}
