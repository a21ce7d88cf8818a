/*
 * Builds a player record from a server JSON node, with position, power, kingdom, alliance, avatar
 * and title data. It exposes kingdom ids both as stored and as shown to the player. The
 * two-argument constructor runs the one-argument one first and then replaces its new
 * KingdomPassData with a passed-in one, so pass state can carry over. SetKingdomPass later updates
 * that pass object in place, and the MyOrOriginal properties use its original kingdom while it is
 * active. Display ids and coordinates are computed through Game.Instance.Kingdoms on every read.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using SimpleJson;

public class User 
{
    public enum AvatarType
    {
        None = 0,
        Type1 = 1,
        Type2 = 2,
        Type3 = 3,
        Type4 = 4,
        Type5 = 5,
        Type6 = 6,
        Type7 = 7,
    }

    /// <summary>
    /// Nothing in this class changes it from -1, so DisplayKingdomId always computes from
    /// KingdomId.
    /// </summary>
    int displayKingdomId = -1;

    public PlayerSide PlayerSide;
    public List<KeyValuePair<int, int>> MyWonderTitles { get; set; }
    public bool Initialized;

	/// <summary>
	/// Runs after the other constructor, discarding the empty pass it created.
	/// </summary>
	public User(JSONNode JSONNode, KingdomPassData existingKingdomPass) : this(JSONNode) { 
		this.KingdomPass = existingKingdomPass;
	}
	public User (JSONNode JSONNode)
	{
		KingdomPass = new KingdomPassData();
        Id = ConvertJson.ToInt32(JSONNode["id"]);
        X = ConvertJson.ToInt32(JSONNode["x"]);
        Y = ConvertJson.ToInt32(JSONNode["y"]);
        Power = ConvertJson.ToUInt32(JSONNode["power"]);
        KingdomId = ConvertJson.ToInt32(JSONNode["k"]);
        CountryCode = ConvertJson.ToString(JSONNode.GetValue("countryCode"));
        AllianceAcronym = ConvertJson.ToString(JSONNode["allianceAcronym"]);

        AllianceRank = 0;//default to no rank

        Initialized = true;

        object value;

        if (JSONNode.TryGetValue("allianceRank", out value))
            AllianceRank = ConvertJson.ToInt32(value);

        if (JSONNode.TryGetValue("name", out value))
            Name = ConvertJson.ToString(value);

        // Missing side gives PlayerSide.None; the integer is cast without a range check, so
        // unknown codes become unnamed enum values. Avatar follows the same rule.
        if (JSONNode.TryGetValue("side", out value))
            PlayerSide = (PlayerSide)ConvertJson.ToInt32(value);
        else
            PlayerSide = PlayerSide.None;

        if (JSONNode.TryGetValue("avatarId", out value))
            Avatar = (AvatarType)ConvertJson.ToInt32(value);
        else
            Avatar = AvatarType.None;
        
        // A present but null allianceId counts as missing: AllianceId 0, NeverBeenInAlliance true,
        // and IsInAlliance then reads false.
        if (JSONNode.TryGetValue("allianceId", out value) && value != null)
        {
            AllianceId = ConvertJson.ToInt32(value);
            NeverBeenInAlliance = false;
        }
        else
        {
            AllianceId = 0;
            NeverBeenInAlliance = true;
        }
            
        if (JSONNode.TryGetValue("source", out value))
            Source = ConvertJson.ToString(value);

        if (JSONNode.TryGetValue("createdAt", out value))
            CreatedAt = Utils.GetDateValue(value).Value;

        MyWonderTitles = new List<KeyValuePair<int, int>>();
        // Each key of the titles object and its value are converted to ints and stored as a pair;
        // without the key, the list stays empty.
        if (JSONNode.TryGetValue("titles", out value))
        {
            MyWonderTitles = new List<KeyValuePair<int, int>>();
            var titles = (JSONNode)value;
            var titleEnumerator = titles.NodesWithKeys.GetEnumerator();
            while (titleEnumerator.MoveNext())
            {
                var titleKey = ConvertJson.ToInt32(titleEnumerator.Current.Key);
                var titleValue = ConvertJson.ToInt32(titleEnumerator.Current.Value);
                MyWonderTitles.Add(new KeyValuePair<int, int>(titleKey, titleValue));
            }
        }
	}

	public int X { get; set; }
	public int Y { get; set; }
	public Vector2 DisplayCoordinates
	{
		get
		{
			return Game.Instance.Kingdoms.GetKingdomDisplayGridPosition(new Vector2(X, Y));
		}
	}
	public uint Power { get; set; }
    public string Source { get; set; }
    public AvatarType Avatar { get; set; }
    public bool NeverBeenInAlliance { get; private set; }
	public int KingdomId { get; private set; }
	
	public int AllianceRank { get; private set; }
	public string AllianceAcronym { get; private set; }
	public string Name { get; private set; }
	public int Id { get; private set; }
	public int AllianceId { get; private set; }
	public KingdomPassData KingdomPass {get; set;}
	public string CountryCode { get; set; }
	public int DisplayKingdomId { 
		get {
			return displayKingdomId == -1 ? Game.Instance.Kingdoms.GetDisplayKingdomId(this.KingdomId) : displayKingdomId; 
		}
	}
	public System.DateTime CreatedAt {get;set;}
	public int MyOrOriginalDisplayKingdom {
		get {
			// Example: with an active pass from kingdom 12 while KingdomId is 30, the display id
			// is derived from 12.
			return Game.Instance.Kingdoms.GetDisplayKingdomId(this.KingdomPass.IsActive ? this.KingdomPass.OriginalKingdomId : this.KingdomId);
		}
	}
    public int MyOrOriginalRealKingdom
    {
        get
        {
            return this.KingdomPass.IsActive ? this.KingdomPass.OriginalKingdomId : this.KingdomId;
        }
    }
	public bool IsInAlliance
	{
		get
		{
			return AllianceId == 0 ? false : true;
        }
    }

    /// <summary>
    /// The presence of fromKingdomId alone activates the pass. When expireAt yields no date,
    /// ExpireAt keeps its earlier value, which may come from a carried-over pass. Without the key,
    /// only IsActive is cleared, and OriginalKingdomId and ExpireAt stay as they were.
    /// </summary>
    public void SetKingdomPass(JSONNode data)
    {
        if (data.ContainsKey("fromKingdomId"))
        {
            KingdomPass.IsActive = true;
            KingdomPass.OriginalKingdomId = ConvertJson.ToInt32(data.GetValue("fromKingdomId"));
            var possibleDate = Utils.GetDateValue(data.GetValue("expireAt"));
            if (possibleDate.HasValue)
                KingdomPass.ExpireAt = possibleDate.Value;
        }
        else
        {
            KingdomPass.IsActive = false;
        }
    }
}
