/*
 * Extends the building parser with castle data: owner id, name and level, power, kills, side,
 * origin kingdom, visual state flags and titles. ConstructResource lets BuildingCacheResource
 * parse first and then overrides or adds fields from the same node. Most fields keep their
 * previous value when their key is absent. FromKingdomId and TitleIds are exceptions: they are
 * reset on every call.
 */
using SimpleJson;
using System.Collections.Generic;
using System.Linq;

public class CastleCacheResource : BuildingCacheResource
{
    protected const string sstring_power = "power";
    protected const string sstring_level = "level";
    protected const string sstring_name = "name";
    protected const string sstring_castleState = "castleState";
    protected const string sstring_kills = "kills";
    protected const string sstring_titles = "titles";
    protected const string sstring_fromKingdomId = "fromKingdomId";

    protected const string sstring_fire = "fire";
    protected const string sstring_smoke = "smoke";
    protected const string sstring_shield = "shield";
    protected const string sstring_1 = "1";
    public int CastleID
    {
        get;
        private set;
    }

    public string CastleName
    {
        get;
        private set;
    }

    public bool HasShield
    {
        get;
        private set;
    }

    public bool HasFire
    {
        get;
        private set;
    }

    public bool HasSmoke
    {
        get;
        private set;
    }

    /// <summary>
    /// This class keeps its own countryCode field, separate from the one in BuildingCacheResource,
    /// and both are filled from the same "countryCode" key. A caller holding the object as a
    /// BuildingCacheResource reads the base field.
    /// </summary>
    private string countryCode = "XX";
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

    public int Kills
    {
        get;
        private set;
    }

    public uint Power
    {
        get;
        private set;
    }

    public List<KeyValuePair<int, int>> TitleIds
    {
        get;
        private set;
    }

    public int FromKingdomId { get; private set; }

    /// <summary>
    /// Filled from the "side" key by casting the integer straight to the enum, so the numeric
    /// values must match PlayerSide's members.
    /// </summary>
    public PlayerSide PlayerSide;

    public CastleCacheResource(JSONNode details) : base(details)
    {

    }

    public override void ConstructResource(JSONNode details)
    {
        base.ConstructResource(details);

        object valueObject;
        // The id, name and level keys feed the owner and level fields of an ancestor class.
        if (details.TryGetValue(sstring_id, out valueObject))
        {
            m_OwnerID = ConvertJson.ToInt32(valueObject);
        }

        if (details.TryGetValue(sstring_name, out valueObject))
        {
            m_OwnerName = ConvertJson.ToString(valueObject);
        }

        if (details.TryGetValue(sstring_level, out valueObject))
        {
            m_Level = ConvertJson.ToInt32(valueObject);
        }

        #region king kingdom
        // Unlike the other fields, a missing "fromKingdomId" resets the value to 0 instead of
        // keeping the previous one.
        if (details.TryGetValue(sstring_fromKingdomId, out valueObject))
        {
            FromKingdomId = ConvertJson.ToInt32(valueObject);
        }
        else
        {
            FromKingdomId = 0;
        }
        #endregion

        if (details.TryGetValue(sstring_power, out valueObject))
        {
            // Read as unsigned, so the power value must be a non-negative 32-bit number.
            Power = ConvertJson.ToUInt32(valueObject);
        }

        if (details.TryGetValue("countryCode", out valueObject))
        {
            countryCode = ConvertJson.ToString(valueObject);
        }

        if (details.TryGetValue("side", out valueObject))
        {
            PlayerSide = (PlayerSide)ConvertJson.ToInt32(valueObject);
        }

        if (details.TryGetValue(sstring_castleState, out valueObject))
        {
            // The three flags are mutually exclusive. A known state sets exactly one flag, and any
            // other string clears all three.
            switch (ConvertJson.ToString(valueObject))
            {
                case sstring_shield:
                    HasShield = true;
                    HasSmoke = false;
                    HasFire = false;
                    break;
                case sstring_fire:
                    HasShield = false;
                    HasSmoke = false;
                    HasFire = true;
                    break;
                case sstring_smoke:
                    HasShield = false;
                    HasSmoke = true;
                    HasFire = false;
                    break;
                default:
                    HasShield = false;
                    HasSmoke = false;
                    HasFire = false;
                    break;
            }
        }
        else if (details.NodesWithKeys.Any(x => x.Key == sstring_castleState))
        {
            HasShield = false;
            HasSmoke = false;
            HasFire = false;
        }

        if (details.TryGetValue(sstring_kills, out valueObject))
        {
            Kills = ConvertJson.ToInt32(valueObject);
        }

        // Rebuilt on every call, so titles from an earlier node never carry over. A node without
        // "titles" leaves an empty list.
        TitleIds = new List<KeyValuePair<int, int>>();
        if (details.TryGetValue(sstring_titles, out valueObject))
        {
            using (IEnumerator<KeyValuePair<string, JSONNode>> enumerator = ((JSONNode)valueObject).NodesWithKeys.GetEnumerator())
            {
                while (enumerator.MoveNext())
                {
                    // Title keys arrive as strings and are parsed to integers. For example, {"3":
                    // 1, "7": 2} becomes the pairs (3,1) and (7,2), in enumeration order.
                    var key = ConvertJson.ToInt32(enumerator.Current.Key);
                    var value = ConvertJson.ToInt32(enumerator.Current.Value);
                    TitleIds.Add(new KeyValuePair<int, int>(key, value));
                }
            }
        }
    }

}
