/*
 * Holds a cached record of a player gathering on a map tile: speed, remaining amount, owner,
 * alliance, troops and watchtower level, all read from server JSON. Construction and every update
 * run the same ConstructResource, which changes only the fields whose keys are present, apart from
 * start time and position.
 */
using System;
using SimpleJson;
using UnityEngine;

public class GatheringCacheResource : MapCacheResource
{
	private int m_UserAllianceId;
	private string m_UserAllianceAcronym;
	private float m_Speed;
	private JSONNode m_Troops;
	private int m_AmountLeft;
	/// <summary>
	/// Reset to the current UTC time on every construct or update, so it marks when the latest data
	/// arrived rather than when gathering began.
	/// </summary>
	private DateTime m_TimeStarted = DateTime.UtcNow;

	protected const string sstring_gatheringSpeed = "gatheringSpeed";
	protected const string sstring_resourceType = "resourceType";
	protected const string sstring_resourceLevel = "resourceLevel";
	protected const string sstring_userId = "userId";
	protected const string sstring_amountLeft = "amountLeft";
	protected const string sstring_userName = "userName";
	protected const string sstring_userAllianceId = "userAllianceId";
	protected const string sstring_userAllianceAcronym = "userAllianceAcronym";
	protected const string sstring_troops = "troops";
	protected const string sstring_watchtowerLevel = "watchtowerLevel";

	public GatheringCacheResource(JSONNode details) : base (details) { }

	public int UserAllianceId
	{
		get { return m_UserAllianceId; }
	}

	public string UserAllianceAcronym
	{
		get { return m_UserAllianceAcronym; }
	}

	public float Speed
	{
		get { return m_Speed; }
	}

	public JSONNode Troops
	{
		get { return m_Troops; }
	}

	public int AmountLeft
	{
		get { return m_AmountLeft; }
	}

	public DateTime StartTime
	{
		get { return m_TimeStarted; }
	}

	public int WatchtowerLevel { get; private set; }

	public override void UpdateCacheResource (JSONNode details)
	{
		ConstructResource (details);
	}

	public override void ConstructResource (JSONNode details)
	{
		// The base parse also sets position and cell; they are recomputed below from the same
		// keys.
		base.ConstructResource (details);

		int x = -1, y = -1;

		object ob;
		if(details.TryGetValue(sstring_gatheringSpeed, out ob))
			m_Speed = (float)ConvertJson.ToInt32(ob);
		if (details.TryGetValue ("x", out ob))
			x = ConvertJson.ToInt32 (ob);
		if (details.TryGetValue("y", out ob))
			y = ConvertJson.ToInt32 (ob);
		if (details.TryGetValue (sstring_resourceType, out ob))
			m_ResourceType = ResourcesTypes.GetMapGatherResourceType (ConvertJson.ToInt32 (ob));
		if (details.TryGetValue (sstring_resourceLevel, out ob))
			m_Level = ConvertJson.ToInt32 (ob);
		// The owner id comes from the userId key, and the owner name below from userName.
		if (details.TryGetValue (sstring_userId, out ob))
			m_OwnerID = ConvertJson.ToInt32 (ob);

		if(details.TryGetValue(sstring_amountLeft, out ob))
			m_AmountLeft = ConvertJson.ToInt32(ob);

		if(details.TryGetValue(sstring_userName, out ob))
			m_OwnerName = ConvertJson.ToString(ob);	
		
		if(details.TryGetValue(sstring_userAllianceId, out ob))
			m_UserAllianceId = ConvertJson.ToInt32(ob);
		
		if(details.TryGetValue(sstring_userAllianceAcronym, out ob))
			m_UserAllianceAcronym = ConvertJson.ToString(ob);

		if(details.TryGetValue(sstring_troops, out ob))
			m_Troops =(JSONNode)ob;

		if(details.TryGetValue (sstring_watchtowerLevel, out ob))
			WatchtowerLevel = ConvertJson.ToInt32(ob);

		// Time and position are always rewritten, so a message without x and y moves the entry to
		// grid (-1, -1).
		m_TimeStarted = DateTime.UtcNow;
		m_GridPosition = new Vector2 ((float)x, (float)y);
		m_Cell = CellSubscriptionManager.GridToCell (m_GridPosition);
	}
}
