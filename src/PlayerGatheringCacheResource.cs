/*
 * Holds one of the player's own gathering jobs. It is not derived from MapCacheResource, though it
 * mirrors that class's position, cell, level and resource type fields. The constructor reads every
 * value once from server JSON, and the getters only expose them.
 */
using System;
using SimpleJson;
using UnityEngine;

public class PlayerGatheringCacheResource
{
	#region MapCacheResource variables
	protected MapCacheResource.ResourceType m_ResourceType;
	protected Vector2 m_Cell;
	private int m_UserAllianceId;
	private ulong m_Id;
	protected Vector2 m_GridPosition;
	private float m_Speed;
	private JSONNode m_Troops;
	private int m_CurrentAmount;
	private int m_TotalAmount;
	/// <summary>
	/// Level defaults to -1 when absent, while the amounts, speed, kingdom id and alliance id
	/// default to 0.
	/// </summary>
	protected int m_Level = -1;
	private int m_KingdomId;

	// Keys for the old version
	protected const string sstring_speed = "speed";
	protected const string sstring_k = "k";
	protected const string sstring_id = "id";
	protected const string sstring_x = "x";
	protected const string sstring_y = "y";
	/// <summary>
	/// Keys here are snake_case, such as "resource_type" and "current_amount", unlike the camelCase
	/// keys GatheringCacheResource reads.
	/// </summary>
	protected const string sstring_resource_type = "resource_type";
	protected const string sstring_resourceLevel = "resourceLevel";
	protected const string sstring_current_amount = "current_amount";
	protected const string sstring_userAllianceId = "userAllianceId";
	protected const string sstring_total_amount = "total_amount";
	protected const string sstring_troops = "troops";
	protected const string sstring_hero = "hero";
	#endregion

	#region MapCacheResource constructor
	public PlayerGatheringCacheResource(JSONNode details)
	{
		int x = -1, y = -1;
		object ob;

		if(details.TryGetValue(sstring_speed, out ob))
			m_Speed = ConvertJson.ToFloat(ob);

		if(details.TryGetValue(sstring_k, out ob))
			m_KingdomId = ConvertJson.ToInt32(ob);
        
		if(details.TryGetValue(sstring_id, out ob))
			m_Id = ConvertJson.To_UInt64(ob);

		//Grid Position Update
		if(details.TryGetValue(sstring_x, out ob))
			x = ConvertJson.ToInt32(ob);
		if(details.TryGetValue(sstring_y, out ob))
			y = ConvertJson.ToInt32(ob);

		if (details.TryGetValue (sstring_resource_type, out ob))
			m_ResourceType = ResourcesTypes.GetMapGatherResourceType (ConvertJson.ToInt32 (ob));

		if (details.TryGetValue (sstring_resourceLevel, out ob))
			m_Level = ConvertJson.ToInt32 (ob);

		if (details.TryGetValue (sstring_current_amount, out ob))
			m_CurrentAmount = ConvertJson.ToInt32 (ob);
		if (details.TryGetValue (sstring_total_amount, out ob))
			m_TotalAmount = ConvertJson.ToInt32 (ob);

		if (details.TryGetValue (sstring_userAllianceId, out ob))
			m_UserAllianceId = ConvertJson.ToInt32 (ob);

		// The troops value must already be a JSONNode, or the cast throws.
		if (details.TryGetValue (sstring_troops, out ob))
			m_Troops =(JSONNode)ob;

        // Only the key's presence counts; a hero key with any value, even null, sets HasHero.
        HasHero = details.ContainsKey(sstring_hero);

        // Start time is the moment this record was built, not a time from the server.
        StartTime = DateTime.UtcNow;

		m_GridPosition = new Vector2 ((float)x, (float)y);
		// Missing coordinates place the record at grid (-1, -1) and cell (-1, -1).
		m_Cell = CellSubscriptionManager.GridToCell (m_GridPosition);
	}
	#endregion

	#region MapCacheResource getters
    public bool HasHero { get; private set; }

	public int UserAllianceId
	{
		get { return m_UserAllianceId; }
	}
	
	public ulong gatheringId
	{
		get { return m_Id; }
	}

    public DateTime StartTime { get; private set; }

	public float Speed
	{
		get { return m_Speed; }
	}

	public JSONNode Troops
	{
		get { return m_Troops; }
	}

	public int TotalAmount
	{
		get { return m_TotalAmount; }
	}

	public int CurrentAmount
	{
		get{ return m_CurrentAmount; }
	}

	public MapCacheResource.ResourceType MapResourceType
	{
		get { return m_ResourceType; }
	}

	public Vector2 GridPosition
	{
		get { return m_GridPosition; }
	}
	
	public Vector2 Cell
	{
		get { return m_Cell; }
	}

	public int KingdomId
	{
		get { return m_KingdomId; }
	}

	public int Level
	{
		get { return m_Level; }
	}
	#endregion
}
