/*
 * Holds read-only alliance data built either from a server JSON object or from explicit values.
 * The JSON constructor copies only keys that are present, so missing keys leave numbers at 0,
 * strings null and the country code at "XX". GiftLevel and Status are set only from JSON, and
 * CountryCode is the one value with a public setter.
 */
using SimpleJson;

public class Alliance
{
    private readonly int                        m_Id;
    private readonly string                     m_Acronym;
    private readonly string                     m_Name;
    private readonly int                        m_Members;
    private readonly ulong                      m_Power         = 0;
    private readonly string                     m_Leader;
    private readonly int                        m_LeaderId;
    private readonly string                     m_Status;


    /// <summary>
    /// Leaves every field at its default, with CountryCode at "XX".
    /// </summary>
    public Alliance()
    {
    }

    public Alliance(JSONNode allianceJson)
    {
        object value;

        if (allianceJson.TryGetValue("id", out value))
            m_Id = ConvertJson.ToInt32(value);

        if (allianceJson.TryGetValue("members_power", out value))
            m_Power = ConvertJson.To_UInt64(value);

        if (allianceJson.TryGetValue("giftLevel", out value))
            GiftLevel = ConvertJson.ToUInt32(value);

        if (allianceJson.TryGetValue("members_count", out value))
            m_Members = ConvertJson.ToInt32(value);

        if (allianceJson.TryGetValue("acronym", out value))
            m_Acronym = ConvertJson.ToString(value);

        if (allianceJson.TryGetValue("name", out value))
            m_Name = ConvertJson.ToString(value);

        if (allianceJson.TryGetValue("leader_name", out value))
            m_Leader = ConvertJson.ToString(value);

        // A present but null leader_id is skipped, leaving LeaderId at 0; the other keys are
        // passed to ConvertJson whatever their value.
        if (allianceJson.TryGetValue("leader_id", out value) && value != null)
            m_LeaderId = ConvertJson.ToInt32(value);

        if (allianceJson.TryGetValue("status", out value))
            m_Status = ConvertJson.ToString(value);

        
        // Replaces the "XX" default only when the key exists.
        if (allianceJson.TryGetValue("countryCode", out value))
            countryCode = ConvertJson.ToString(value);
    }

    /// <summary>
    /// Status, GiftLevel and the country code are not taken here, so they read as null, 0 and "XX".
    /// </summary>
    public Alliance(int id, string acronym, string name, ulong power, string leader, int members)
    {
        m_Id = id;
        m_Acronym = acronym;
        m_Name = name;
        m_Power = power;
        m_Leader = leader;
        m_Members = members;
        m_LeaderId = 0;//doesn't matter since it won't be shown
    }

    public int ID       { get { return m_Id; }      }
    public string Acronym       { get { return m_Acronym; }    }
    public string Name          { get { return m_Name; }       }
    public string Leader        { get { return m_Leader; }     }
    public int Members          { get { return m_Members; }    }
    public ulong Power          { get { return m_Power; } }
    public int LeaderId         { get { return m_LeaderId; }    }
    public string Status        { get { return m_Status; } }
    public uint GiftLevel { get; private set; }

    /// <summary>
    /// Set in its declaration, so every constructor starts from "XX" before any JSON value applies.
    /// </summary>
    string countryCode = "XX";

    public string CountryCode
    {
        get
        {
            return countryCode;
        }
        set
        {
            countryCode = value;
        }
    }
}
