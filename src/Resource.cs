/*
 * Tracks one resource stock from a server snapshot and estimates its current amount from hourly
 * production and upkeep. The constructor reads the snapshot, applies percentage bonuses to
 * production and capacity, and, for type 4 only, sets upkeep reduced by any upkeep bonus. Amount
 * then extrapolates from the moment the object was constructed, capping growth at capacity and
 * flooring any decline at 0. LabelText formats that live estimate for display.
 */
using SimpleJson;
using System;
using System.Xml.Serialization;

public class Resource
{
    /// <summary>
    /// These numbers match the names assigned in the constructor's switch, although the class
    /// stores the type as a plain int.
    /// </summary>
    public enum TypeResource { Stone = 1, Wood = 2, Iron = 3, Food = 4, Silver = 5 }

    private string m_Name;
    private ulong m_Amount;

    /// <summary>
    /// Stamped with the local UTC clock during construction; Amount measures elapsed time from this
    /// moment.
    /// </summary>
    private DateTime m_UpdatedAt;

    private uint m_Capacity;

    private uint m_Production;

    private int m_Type;

    private uint m_Upkeep;

    public Resource(JSONNode resourceJSONNode)
    {
        object type;
        object amount;
        object updatedAt;
        object production;
        object capacity;
        object productionBonus;
        object capacityBonus;

        // All seven keys must be present. If any is missing, type, name, amount, production and
        // capacity stay at their defaults (0 or null, and DateTime's default for the timestamp),
        // and the upkeep block below then sees type 0.
        if (
            resourceJSONNode.TryGetValue("type", out type) &&
            resourceJSONNode.TryGetValue("amount", out amount) &&
            resourceJSONNode.TryGetValue("updated_at", out updatedAt) &&
            resourceJSONNode.TryGetValue("production", out production) &&
            resourceJSONNode.TryGetValue("productionBonus", out productionBonus) &&
            resourceJSONNode.TryGetValue("capacityBonus", out capacityBonus) &&
            resourceJSONNode.TryGetValue("capacity", out capacity)
            )
        {
            m_Type = ConvertJson.ToInt32(type);
            // Type values outside 1 to 5 match no case and leave Name null.
            switch(m_Type)
            {
                case 2:
                    m_Name = "Wood";
                    break;
                case 1:
                    m_Name = "Stone";
                    break;
                case 3:
                    m_Name = "Iron";
                    break;
                case 4:
                    m_Name = "Food";
                    break;
                case 5:
                    m_Name = "Silver";
                    break;
            }
            m_Amount = ConvertJson.To_UInt64(amount);
            m_UpdatedAt = DateTime.UtcNow;
            // Bonuses are percentages added to 100: production 1000 with productionBonus 20 gives
            // 1000 × 1.2 = 1200, and the float result is truncated back to uint.
            m_Production = (uint)(ConvertJson.ToUInt32(production) * ((100 + ConvertJson.ToUInt32(productionBonus))/100f));
            m_Capacity = (uint)(ConvertJson.ToUInt32(capacity) * ((100+ConvertJson.ToUInt32(capacityBonus))/100f));
        }
        m_Upkeep = 0;
        // Only type 4 (Food in TypeResource) carries upkeep. Example: upkeep 500 with
        // upkeepReductionBonus 10 becomes 500 × 0.9 = 450.
        if(m_Type == 4)
        {
            object upkeep;
            if (resourceJSONNode.TryGetValue("upkeep", out upkeep))
            {
                m_Upkeep = ConvertJson.ToUInt32(upkeep);
            }
            object upkeepReductionBonus;
            if (resourceJSONNode.TryGetValue("upkeepReductionBonus", out upkeepReductionBonus))
            {
                m_Upkeep = (uint)(m_Upkeep * ((100 - ConvertJson.ToUInt32(upkeepReductionBonus)) / 100f));
            }
        }
    }

    public string Name
    {
        get
        {
            return m_Name;
        }
    }
    
    public ulong Amount
    {
        get
        {
            // When production equals upkeep the amount does not change, so the stored value is
            // returned without reading the clock.
            if (m_Production == m_Upkeep)
            {
                return m_Amount;
            }
            else
            {
                TimeSpan timeElapsed = new TimeSpan(DateTime.UtcNow.Ticks - m_UpdatedAt.Ticks);
                if (m_Production > m_Upkeep)
                {
                    // A stock already at or above capacity is returned unchanged, not cut down to
                    // capacity.
                    if (m_Amount < m_Capacity)
                    {
                        // The net hourly rate is scaled by elapsed seconds: a net 1200 per hour
                        // over 1800 seconds adds 600. With an amount of 9800 and a capacity of
                        // 10000, the sum 10400 is capped at 10000.
                        uint amountDif = ConvertJson.ToUInt32(timeElapsed.TotalSeconds * (m_Production - m_Upkeep) / 3600);
                        if (m_Amount + amountDif < m_Capacity)
                        {
                            return m_Amount + amountDif;
                        }
                        return m_Capacity;
                    }
                    else
                    {
                        return m_Amount;
                    }
                }
                else
                {
                    // The deficit branch ignores capacity. Example: production 300 and upkeep 450
                    // over 7200 seconds remove 300, and a loss larger than the stock returns 0
                    // rather than wrapping below zero.
                    uint amountDif = ConvertJson.ToUInt32(timeElapsed.TotalSeconds * (m_Upkeep - m_Production) / 3600);
                    if (m_Amount > amountDif)
                    {
                        return m_Amount - amountDif;
                    }
                    return 0;
                }
            }
        }
    }

    public uint Capacity
    {
        get
        {
            return m_Capacity;
        }
        set
        {
            m_Capacity = value;
        }
    }

    public uint OverallHourlyIncome
    {
        get
        {
            return m_Production;
        }
        // Setting production or capacity does not reset the snapshot, so the next read of Amount
        // applies the new value to the whole time since construction.
        set
        {
            m_Production = value;
        }
    }

    public int Type
    {
        get
        {
            return m_Type;
        }
    }

    public uint Upkeep
    {
        get
        {
            return m_Upkeep;
        }
    }

    public string LabelText
    {
        get
        {
            return Utils.FormatNumberKilo(Amount).ToString();
        }
    }
}
