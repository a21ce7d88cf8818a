/*
 * Extends the building parser with wonder data: protection status, expiry time, and the current
 * king's id, name, avatar and coordinates. UpdateCacheResource simply re-runs ConstructResource,
 * so an update re-parses the base building fields as well. Fields whose key is missing keep their
 * previous values, except ExpireAt, which resets to DateTime.MinValue.
 */
using SimpleJson;
using System;

public class WonderCacheResource : BuildingCacheResource
{
    protected const string sstring_status = "status";
    protected const string sstring_expireAt = "expireAt";
    protected const string sstring_kingId = "kingId";
    protected const string sstring_name = "name";
    protected const string sstring_avatarId = "avatarId";
    protected const string sstring_kingX = "kingX";
    protected const string sstring_kingY = "kingY";
    protected const string sstring_kingK = "kingK";

    public enum WonderStatus
    {
        Protected,
        Contested,
        /// <summary>
        /// NotActive has the same value as Protected, so the two cannot be told apart once stored
        /// and either name compares equal to the other.
        /// </summary>
        NotActive = Protected
    }

    public WonderStatus Status
    {
        get;
        private set;
    }

    public DateTime ExpireAt
    {
        get;
        private set;
    }

    public int KingId
    {
        get;
        private set;
    }

    public string KingName
    {
        get;
        private set;
    }

    public int AvatarId
    {
        get;
        private set;
    }

    public int KingX
    {
        get;
        private set;
    }

    public int KingY
    {
        get;
        private set;
    }

    public int KingK
    {
        get;
        private set;
    }

    public WonderCacheResource(JSONNode details) : base(details)
    {
    }

    public override void UpdateCacheResource(JSONNode details)
    {
        ConstructResource(details);
    }

    public override void ConstructResource(JSONNode details)
    {
        base.ConstructResource(details);

        object valueObject;
        if (details.TryGetValue(sstring_status, out valueObject))
        {
            var status = ConvertJson.ToString(valueObject);

            // Only the exact string "protected" maps to Protected. Any other status, including an
            // unknown one, becomes Contested.
            Status = status == "protected" ? WonderStatus.Protected : WonderStatus.Contested;
        }

        if (details.TryGetValue(sstring_expireAt, out valueObject))
        {
            var expireDate = Utils.GetDateValue(valueObject);
            // If the key is present but the date does not parse, ExpireAt keeps its previous
            // value. It is reset to MinValue only when the key is absent.
            if (expireDate.HasValue) ExpireAt = expireDate.Value;
        }
        else
        {
            ExpireAt = DateTime.MinValue;
        }

        if (details.TryGetValue(sstring_kingId, out valueObject))
        {
            KingId = ConvertJson.ToInt32(valueObject);
        }

        if (details.TryGetValue(sstring_name, out valueObject))
        {
            KingName = ConvertJson.ToString(valueObject);
        }

        if (details.TryGetValue(sstring_avatarId, out valueObject))
        {
            AvatarId = ConvertJson.ToInt32(valueObject);
        }

        // KingX, KingY and KingK are read independently, so a partial update can change one
        // coordinate and leave the others as they were.
        if (details.TryGetValue(sstring_kingX, out valueObject))
        {
            KingX = ConvertJson.ToInt32(valueObject);
        }

        if (details.TryGetValue(sstring_kingY, out valueObject))
        {
            KingY = ConvertJson.ToInt32(valueObject);
        }

        if (details.TryGetValue(sstring_kingK, out valueObject))
        {
            KingK = ConvertJson.ToInt32(valueObject);
        }
    }
}
