/*
 * Holds a snapshot of one of the player's own marches, parsed once from server JSON: id, type,
 * start and finish coordinates, troops, timings and whether a hero is present. UpdatedAt records
 * the local UTC time at which the snapshot was built.
 */
using System;
using SimpleJson;
using UnityEngine;

public class PlayerMarchCacheResource
{
	#region PlayerMarchCacheResource variables
	private Vector2 m_CoordInitMarch;
	private Vector2 m_CoordFinish;
	private March.Type m_Type;
	private ulong m_MarchId;
	/// <summary>
	/// The initializer is overwritten at the end of the constructor with the construction time.
	/// </summary>
	private DateTime m_UpdatedAt = DateTime.UtcNow;
	private float m_TimeLeft;
	private float m_RealTime;
	private JSONNode m_Troops;

	// Keys for the old version
	protected const string sstring_id = "id";
	protected const string sstring_type = "type";
	protected const string sstring_xFinish = "xFinish";
	protected const string sstring_yFinish = "yFinish";
	protected const string sstring_xStart = "xStart";
	protected const string sstring_yStart = "yStart";
	protected const string sstring_troops = "troops";
	protected const string sstring_real_time = "real_time";
	protected const string sstring_time_left = "time_left";
    protected const string sstring_hero = "hero";
    #endregion

    #region PlayerMarchCacheResource constructor
    public PlayerMarchCacheResource(JSONNode dataObjectJson)
	{
		object ob;
		// Coordinates missing from the message stay -1.
		int xF = -1, yF = -1, xS = -1, yS = -1;
        
		if (dataObjectJson.TryGetValue (sstring_id, out ob))
			m_MarchId = ConvertJson.To_UInt64 (ob);

		// The integer is cast to March.Type without a range check.
		if (dataObjectJson.TryGetValue (sstring_type, out ob))
			m_Type = (March.Type)ConvertJson.ToInt32 (ob);

		if (dataObjectJson.TryGetValue (sstring_xFinish, out ob))
			xF = ConvertJson.ToInt32 (ob);

		if (dataObjectJson.TryGetValue (sstring_yFinish, out ob))
			yF = ConvertJson.ToInt32 (ob);

		if (dataObjectJson.TryGetValue (sstring_xStart, out ob))
			xS = ConvertJson.ToInt32 (ob);

		if (dataObjectJson.TryGetValue (sstring_yStart, out ob))
			yS = ConvertJson.ToInt32 (ob);

		// The troops value must be a JSONNode, or the cast throws.
		if(dataObjectJson.TryGetValue(sstring_troops, out ob))
			m_Troops = (JSONNode) ob;

		if(dataObjectJson.TryGetValue(sstring_real_time, out ob))
            m_RealTime = ConvertJson.ToFloat (ob);

		if (dataObjectJson.TryGetValue (sstring_time_left, out ob))
			m_TimeLeft = ConvertJson.ToFloat (ob);

        // The presence of the key alone sets HasHero, whatever its value.
        HasHero = dataObjectJson.ContainsKey(sstring_hero);

		m_CoordInitMarch = new Vector2 ((float)xS, (float)yS);
		m_CoordFinish = new Vector2 ((float)xF, (float)yF);

		m_UpdatedAt = DateTime.UtcNow;
    }
	#endregion

	#region PlayerMarchCacheResource getters
	public bool HasHero { get; private set; }

	public March.Type MarchType
	{
		get { return m_Type; }
	}

	public ulong MarchID
    {
    	get { return m_MarchId; }
    }

	public JSONNode Troops
	{
		get { return m_Troops; }
	}

	public Vector2 CoordInitMarch
    {
    	get { return m_CoordInitMarch; }
    }

	public Vector2 CoordFinish
	{
		get { return m_CoordFinish; }
	}

	/// <summary>
	/// The time left as received; nothing here counts it down.
	/// </summary>
	public float InitialTimeLeft
	{
		get{ return m_TimeLeft;}
	}

	public float RealTime
	{
		get{ return m_RealTime;}
	}

	public DateTime UpdatedAt
	{
		get { return m_UpdatedAt; }
	}
	#endregion

}
