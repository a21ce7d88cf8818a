/*
 * Holds one alliance member's name, power, rank, avatar, position and affiliation, built from
 * server JSON or from explicit values. The JSON constructor copies only present keys, defaults
 * Side to PlayerSide.None, turns an empty country code into "XX", and derives grid Coordinates
 * from the display position and real kingdom. The other constructors set only their parameters,
 * leaving Coordinates at zero and IsHighlighted, the only field with a public setter, false.
 */
using SimpleJson;
using UnityEngine;

public class AllianceMember
{
    public AllianceMember()
    {
    }

    public AllianceMember(JSONNode json)
    {
        object value;

        if (json.TryGetValue("name", out value))
            m_Name = ConvertJson.ToString(value);

        // Power is read as a 32-bit unsigned value and widened into the long Value field.
        if (json.TryGetValue("power", out value))
            m_Value = ConvertJson.ToUInt32(value);

        if (json.TryGetValue("rank", out value))
        {
            m_Rank = ConvertJson.ToUInt32(value);
        }
        
        if (json.TryGetValue("user_id", out value))
            m_UserId = ConvertJson.ToInt32(value);

        if (json.TryGetValue("avatarId", out value))
            m_AvatarId = ConvertJson.ToInt32(value);

        if (json.TryGetValue("displayedX", out value))
            m_DisplayX = ConvertJson.ToInt32(value);

        if (json.TryGetValue("displayedY", out value))
            m_DisplayY = ConvertJson.ToInt32(value);

        if (json.TryGetValue("realK", out value))
            m_RealK = ConvertJson.ToInt32(value);

        if (json.TryGetValue("last_seen", out value))
            m_LastSeen = ConvertJson.ToInt32(value);

        if (json.TryGetValue("countryCode", out value))
        {
            var code = ConvertJson.ToString(value);
            // Empty or null codes become "XX"; a missing key leaves CountryCode null.
            if (string.IsNullOrEmpty(code))
            {
                CountryCode = "XX";
            }
            else
            {
                CountryCode = code;
            }
        }

        if (json.TryGetValue("allianceStatus", out value))
            AllianceStatus = ConvertJson.ToString(value);

        if (json.TryGetValue("allianceId", out value))
            AllianceId = ConvertJson.ToInt32(value);

        // Without a side key the member gets the int value of PlayerSide.None.
        if (json.TryGetValue("side", out value))
            Side = ConvertJson.ToInt32(value);
        else
            Side = (int)PlayerSide.None;


        // Runs even when position keys are absent, in which case 0, 0 and kingdom 0 are passed.
        Coordinates = Game.Instance.Kingdoms.GetGridPositionFromRealKingdom(m_DisplayX, m_DisplayY, m_RealK);
    }

    /// <summary>
    /// Sets only value and name; every other member keeps its default, including null CountryCode
    /// and zero Coordinates.
    /// </summary>
    public AllianceMember(long value, string name)
    {
        m_Value = value;
        m_Name = name;
    }

    /// <summary>
    /// Takes profile and affiliation but no position, so DisplayX, DisplayY, RealK and Coordinates
    /// stay 0.
    /// </summary>
    public AllianceMember(long value, string name, int avatarId, int userId, uint rank, string countryCode, string allianceStatus, int allianceId, int side)
    {
        m_Value = value;
        m_Name = name;
        m_AvatarId = avatarId;
        m_UserId = userId;
        m_Rank = rank;
        CountryCode = countryCode;
        AllianceStatus = allianceStatus;
        AllianceId = allianceId;
        Side = side;
    }

    /// <summary>
    /// Takes position but no profile; Coordinates are not derived from these values here.
    /// </summary>
    public AllianceMember(long value, string name, int realK, int displayX, int displayY, string allianceStatus, int allianceId, int side)
    {
        m_Value = value;
        m_Name = name;
        m_RealK = realK;
        m_DisplayX = displayX;
        m_DisplayY = displayY;
        AllianceStatus = allianceStatus;
        AllianceId = allianceId;
        Side = side;
    }
    
    public long Value { get { return m_Value; } }

    public string Name { get { return m_Name; } }

    /// <summary>
    /// Not set by any constructor, so it starts false.
    /// </summary>
    public bool IsHighlighted { get { return m_IsHighlighted; } set { m_IsHighlighted = value; } }

    public uint Rank { get { return m_Rank; } }

    public int UserId { get { return m_UserId; } }

    public int AvatarId { get { return m_AvatarId; } }

    public int RealK { get { return m_RealK; } }

    public int DisplayX { get { return m_DisplayX; } }

    public int DisplayY { get { return m_DisplayY; } }

    public int LastSeen { get { return m_LastSeen; } }
    
    public Vector2 Coordinates { get; private set; }

    public string CountryCode { get; private set; }

    public string AllianceStatus { get; private set; }

    public int AllianceId { get; private set; }

    public int Side { get; private set; }

	long 	m_Value 							= 0;
    string 	m_Name;
    bool 	m_IsHighlighted 					= false;
    uint 	m_Rank 								= 0;
    int 	m_UserId 							= 0;
    int 	m_AvatarId 							= 0;
    int 	m_DisplayX = 0, m_DisplayY = 0, m_RealK = 0;
    int 	m_LastSeen 							= 0;
}
