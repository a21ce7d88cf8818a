/*
 * Reads one troop definition from a JSON node into read-only properties. Type and tier choose the
 * localized type name and the tier-specific name. Stats are converted one field at a time, and the
 * optional train and heal requirement blocks supply resources and times.
 */
using System;
using I2.Loc;
using SimpleJson;

public class Troop
{
    private uint m_Type;
    private string m_Name;
	private string m_TypeName;
    private uint m_Tier;
    private uint m_Attack;
    private uint m_Defense;
    private uint m_Health;
    private uint m_Speed;
	private float m_RealSpeed;
	private uint m_Upkeep;
    private uint m_Power;
    private uint m_Load;
    /// <summary>
    /// Stored as the raw object from TryGetValue; ResourcesNeededToTrain casts it to JSONNode on
    /// read, so it reads null when nothing was stored.
    /// </summary>
    private object m_ResourcesNeededToTrain;
    private uint m_TimeNeededToTrain;
    private object m_ResourcesNeededToHeal;
    private double m_TimeNeededToHeal;
	
    public Troop(JSONNode troop)
    {				
        m_Type = ConvertJson.ToUInt32(troop["type"]);
        m_Tier = ConvertJson.ToUInt32(troop["tier"]);
		
		// Codes 1 to 4 match the TroopTypes constants; any other type leaves Name and TypeName
		// null. Example: type 2, tier 3 looks up the term RangedTroopsTier3.
		switch(m_Type) {
			case 1:
				m_TypeName = I2.Loc.ScriptLocalization.InfantryTroops;				
                m_Name = I2.Loc.ScriptLocalization.Get("InfantryTroopsTier" + m_Tier);
				break;
			case 2:
				m_TypeName = I2.Loc.ScriptLocalization.RangedTroops;
                m_Name = I2.Loc.ScriptLocalization.Get("RangedTroopsTier" + m_Tier);
				break;
			case 3:
				m_TypeName = I2.Loc.ScriptLocalization.CavalryTroops;
                m_Name = I2.Loc.ScriptLocalization.Get("CavalryTroopsTier" + m_Tier);
				break;
			case 4:
				m_TypeName = I2.Loc.ScriptLocalization.SiegeTroops;
                m_Name = I2.Loc.ScriptLocalization.Get("SiegeTroopsTier" + m_Tier);
				break;
			default:
				break;
		}

        // Unlike the requirement blocks below, these stats are read unconditionally.
        m_Attack = ConvertJson.ToUInt32(troop["attack"]);
        m_Defense = ConvertJson.ToUInt32(troop["defense"]);
        m_Health = ConvertJson.ToUInt32(troop["health"]);
        m_Speed = ConvertJson.ToUInt32(troop["speed"]);
		m_RealSpeed = ConvertJson.ToFloat(troop["realSpeed"]);
		m_Upkeep = ConvertJson.ToUInt32(troop["upkeep"]);
		m_Power = ConvertJson.ToUInt32(troop["power"]);
        m_Load = ConvertJson.ToUInt32(troop["load"]);

        object troopTrainRequirements;
        // Without a trainRequirements block, the train resources stay null and the train time
        // stays 0.
        if (troop.TryGetValue("trainRequirements", out troopTrainRequirements))
        {
            var trainRequirements = (JSONNode)troopTrainRequirements;
            trainRequirements.TryGetValue("resources", out m_ResourcesNeededToTrain);
            object trainTime;
            if (trainRequirements.TryGetValue("time", out trainTime))
            {
                m_TimeNeededToTrain = ConvertJson.ToUInt32(trainTime);
            }
        }

        object troopHealRequirements;
        if (troop.TryGetValue("healRequirements", out troopHealRequirements))
        {
            var healRequirements = (JSONNode)troopHealRequirements; ;
            healRequirements.TryGetValue("resources", out m_ResourcesNeededToHeal);
            object healTime;
            if (healRequirements.TryGetValue("time", out healTime))
            {
                // Heal time is kept as a double, while train time is a uint.
                m_TimeNeededToHeal = ConvertJson.ToDouble(healTime);
            }
        }
    }

    public uint Type { 
		get{ return m_Type;}
	}

    public string Name
    {
        get { return m_Name;}
    }

	public string TypeName {
		get { return m_TypeName;}
	}

    public uint Tier
    {
        get { return m_Tier;}
    }

    public uint Attack
    {
        get { return m_Attack;}
    }

    public uint Defense
    {
        get { return m_Defense;}
    }

    public uint Health
    {
        get { return m_Health;}
    }

    public uint Speed
    {
        get { return m_Speed;}
    }

    public uint Upkeep
    {
        get { return m_Upkeep;}
    }

    public uint Power
    {
        get { return m_Power;}
    }

    public uint Load
    {
        get { return m_Load;}
    }

    public JSONNode ResourcesNeededToTrain
    {
        get { return (JSONNode)m_ResourcesNeededToTrain; }
    }

    public uint TimeNeededToTrain
    {
        get { return m_TimeNeededToTrain; }
    }

    public JSONNode ResourcesNeededToHeal
    {
        get { return (JSONNode)m_ResourcesNeededToHeal; }
    }

    public double TimeNeededToHeal
    {
        get { return m_TimeNeededToHeal; }
    }

	public float RealSpeed {
		get { return m_RealSpeed; }
	}
}
