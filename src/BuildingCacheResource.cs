/*
 * Reads the alliance, watchtower and country fields shared by map buildings out of a JSON node, on
 * top of the fields its base class reads. ConstructResource runs the base parsing first and then
 * fills each property only when its key is present, so a key missing from the node leaves the
 * earlier value in place. Both country codes start at "XX" until a node supplies them.
 */
using SimpleJson;

public class BuildingCacheResource : MapCacheResource
{
    protected const string sstring_watchtowerLevel = "watchtowerLevel";

    protected const string sstring_allianceId = "allianceId";
    protected const string sstring_allianceAcronym = "allianceAcronym";
    protected const string sstring_allianceName = "allianceName";

    public int AllianceID
    {
        get;
        private set;
    }

    public string AllianceAcronym
    {
        get;
        private set;
    }

    public string AllianceName
    {
        get;
        private set;
    }

    public int WatchtowerLevel
    {
        get;
        private set;
    }

    public string AllianceStatus
    {
        get;
        private set;
    }

    private string allianceCountryCode = "XX";
    public string AllianceCountryCode
    {
        get
        {
            return allianceCountryCode;
        }

        set
        {
            allianceCountryCode = value;
        }
    }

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

    public BuildingCacheResource(JSONNode details) : base(details)
    {

    }

    public override void ConstructResource(JSONNode details)
    {
        base.ConstructResource(details);

        // One out variable is reused for every lookup, and each value is only read inside its own
        // successful TryGetValue branch.
        object valueObject;
        if (details.TryGetValue(sstring_allianceId, out valueObject))
        {
            AllianceID = ConvertJson.ToInt32(valueObject);
        }

        if (details.TryGetValue(sstring_allianceAcronym, out valueObject))
        {
            // The acronym is stored already wrapped for display: "ABC" becomes "<ABC>". A present
            // key with a null value yields an empty string instead of "<>".
            AllianceAcronym = valueObject != null ? "<" + ConvertJson.ToString(valueObject) + ">" : string.Empty;
        }

        if (details.TryGetValue(sstring_allianceName, out valueObject))
        {
            AllianceName = ConvertJson.ToString(valueObject);
        }

        if (details.TryGetValue(sstring_watchtowerLevel, out valueObject))
        {
            WatchtowerLevel = ConvertJson.ToInt32(valueObject);
        }

        if (details.TryGetValue("countryCode", out valueObject))
        {
            // Writes the backing fields directly rather than going through the public setters; the
            // effect is the same because the setters only assign.
            countryCode = ConvertJson.ToString(valueObject);
        }

        if (details.TryGetValue("allianceCountryCode", out valueObject))
        {
            allianceCountryCode = ConvertJson.ToString(valueObject);
        }

    }


}
