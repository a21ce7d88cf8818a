/*
 * Holds a snapshot of a march seen on the map, parsed once from server JSON in the constructor:
 * ids, type, user and alliance names, start and finish coordinates, speed and timing. It also
 * classifies the march as the user's, their alliance's or an enemy's by comparing ids with the
 * current user in Game.Instance. Every field is set only in the constructor.
 */
using System;
using SimpleJson;
using UnityEngine;

public class MarchCacheResource
{
	#region MarchCacheResource variables
	/// <summary>
	/// Stays empty when the message has no updatedAt key.
	/// </summary>
	private string m_TimeStamp = string.Empty;
	private Vector2 m_CoordInitMarch;
	private Vector2 m_CoordFinish;
	private March.Type m_Type;
	private string m_UserName;
	private ulong m_MarchId;
	private March.MarchOwner m_MarchOwner;
	
	private int m_UserId;
	private int m_AllianceId;
	private string m_AllianceAcronym;
	private float m_TimeLeft;
	private float m_RealTime;
	private float m_Speed;

	// Keys for the old version
    protected const string sstring_updatedAt = "updatedAt";
    protected const string sstring_userName = "userName";
    protected const string sstring_id = "id";
    protected const string sstring_type = "type";
    protected const string sstring_userId = "userId";
    protected const string sstring_userAllianceId = "userAllianceId";
    protected const string sstring_userAllianceAcronym = "userAllianceAcronym";
    protected const string sstring_xFinish = "xFinish";
    protected const string sstring_yFinish = "yFinish";
    protected const string sstring_xStart = "xStart";
    protected const string sstring_yStart = "yStart";
    protected const string sstring_speed = "speed";
    protected const string sstring_real_time = "real_time";
    protected const string sstring_time_left = "time_left";
	#endregion

	#region MarchCacheResource constructor
	public MarchCacheResource(JSONNode dataObjectJson)
	{
		// March update variables
		object ob;
		// Coordinates default to -1, so a missing start or finish value yields -1 on that axis.
		int cXF = -1, cYF = -1, cXS = -1, cYS = -1;
        
		if (dataObjectJson.TryGetValue (sstring_updatedAt, out ob))
			m_TimeStamp = ConvertJson.ToString (ob);
		
		if(dataObjectJson.TryGetValue(sstring_userName, out ob))
			m_UserName = ConvertJson.ToString(ob);

		if(dataObjectJson.TryGetValue(sstring_id, out ob))
			m_MarchId = ConvertJson.To_UInt64(ob);

		// The integer is cast straight to March.Type without a range check.
		if(dataObjectJson.TryGetValue(sstring_type, out ob))
			m_Type = (March.Type) ConvertJson.ToInt32(ob);

		if (dataObjectJson.TryGetValue (sstring_userId, out ob))
			m_UserId = ConvertJson.ToInt32 (ob);

		if (dataObjectJson.TryGetValue (sstring_userAllianceId, out ob))
			m_AllianceId = ConvertJson.ToInt32 (ob);

		if (dataObjectJson.TryGetValue (sstring_userAllianceAcronym, out ob))
			m_AllianceAcronym = ConvertJson.ToString (ob);

		if (dataObjectJson.TryGetValue (sstring_xFinish, out ob))
			cXF = ConvertJson.ToInt32 (ob);

		if (dataObjectJson.TryGetValue (sstring_yFinish, out ob))
			cYF = ConvertJson.ToInt32 (ob);

		if (dataObjectJson.TryGetValue (sstring_xStart, out ob))
			cXS = ConvertJson.ToInt32 (ob);

		if (dataObjectJson.TryGetValue (sstring_yStart, out ob))
			cYS = ConvertJson.ToInt32 (ob);

		// Speed and both timings are read as floats, and they stay 0 when their keys are absent.
		if (dataObjectJson.TryGetValue (sstring_speed, out ob))
			m_Speed = ConvertJson.ToFloat(ob);

		if(dataObjectJson.TryGetValue(sstring_real_time, out ob))
			m_RealTime = ConvertJson.ToFloat(ob);

		if (dataObjectJson.TryGetValue (sstring_time_left, out ob))
			m_TimeLeft = ConvertJson.ToFloat (ob);
		
		// The user id is checked first, so the user's own march counts as User even though it
		// shares their alliance id. A march matching neither id is Enemy.
		m_MarchOwner = m_UserId == Game.Instance.User.Id ? March.MarchOwner.User : (m_AllianceId == Game.Instance.User.AllianceId ? March.MarchOwner.Alliance : March.MarchOwner.Enemy);

		m_CoordInitMarch = new Vector2 ((float)cXS, (float)cYS);
		m_CoordFinish = new Vector2 ((float)cXF, (float)cYF);
    }
	#endregion

	#region MarchCacheResource getters
	public March.Type MarchType
	{
		get { return m_Type; }
	}

	public March.MarchOwner Owner
	{
		get { return m_MarchOwner; }
	}

	public ulong MarchID
    {
    	get { return m_MarchId; }
    }

	public string UserName
	{
		get { return m_UserName; }
	}

	public int UserId
	{
		get { return m_UserId; }
	}

	/// <summary>
	/// Returns the same field as CoordFinish.
	/// </summary>
	public Vector2 DestinationCoord
	{
		get { return m_CoordFinish; }
	}

	public Vector2 CoordInitMarch
    {
    	get { return m_CoordInitMarch; }
    }

	public Vector2 CoordFinish
	{
		get { return m_CoordFinish; }
	}

	public float Speed
	{
		get{return m_Speed;}
	}

	public int AllianceId
	{
		get { return m_AllianceId; }
	}

	public string AllianceAcronym
	{
		get { return m_AllianceAcronym; }
	}

	/// <summary>
	/// The time left as received at construction; nothing here counts it down.
	/// </summary>
	public float InitialTimeLeft
	{
		get { return m_TimeLeft; }
	}
	
	public float RealTime
	{
		get{ return m_RealTime;}
	}

	public string TimeStamp
	{
		get { return m_TimeStamp; }
	}
	#endregion
}
