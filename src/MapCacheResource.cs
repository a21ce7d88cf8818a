/*
 * Serves as the base class for cached map objects. It stores type, level, owner, grid position and
 * cell, and exposes ConstructResource and UpdateCacheResource for subclasses to override with
 * their own JSON parsing.
 */
using SimpleJson;
using UnityEngine;

public class MapCacheResource
{
    #region MapCacheResource variables
    public enum ResourceType
	{
		Empty = 0,
		Stone = 1,
		Wood = 2,
		Iron = 3,
		Food = 4,
		Silver = 5,
		GoldKvK = 6
	}
	
	protected ResourceType m_ResourceType;
	protected Vector2 m_Cell;
	protected int m_OwnerID = -1;
	protected string m_OwnerName = string.Empty;
	protected int m_Level;
	protected Vector2 m_GridPosition;
	
	// Keys for the old version
	protected const string sstring_id = "id";
	protected const string sstring_x = "x";
	protected const string sstring_y = "y";
	protected const string sstring_Empty = "";

	/// <summary>
	/// Calls the virtual ConstructResource, so a subclass override runs before that subclass's
	/// constructor body.
	/// </summary>
	public MapCacheResource(JSONNode details)
    {
		ConstructResource(details);
    }

	/// <summary>
	/// Sets position and cell directly, without parsing any JSON.
	/// </summary>
	public MapCacheResource(Vector2 gridPosition, Vector2 cell)
    {
		m_GridPosition = gridPosition;
		m_Cell = cell;
    }
	#endregion

	#region MapCacheResource getters
	public ResourceType MapResourceType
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
	
	public int OwnerID
	{
		get { return m_OwnerID; }
	}

	public string OwnerName
	{
		get { return m_OwnerName; }
	}

	public int Level
	{
		get { return m_Level; }
	}
	#endregion

	#region Virtual JSON methods interface
	public virtual void ConstructResource(JSONNode details)
	{
		int x = -1, y = -1;
		object ob;

		//Grid Position Update
		if(details.TryGetValue(sstring_x, out ob))
			x = ConvertJson.ToInt32(ob);
		if(details.TryGetValue(sstring_y, out ob))
			y = ConvertJson.ToInt32(ob);

		// A missing coordinate stays -1, so an entry without x and y sits at grid (-1, -1) in cell
		// (-1, -1).
		m_GridPosition = new Vector2 ((float)x, (float)y);
		m_Cell = CellSubscriptionManager.GridToCell (x, y);
	}

	/// <summary>
	/// By default, an update is a full re-parse using the same method.
	/// </summary>
	public virtual void UpdateCacheResource(JSONNode details)
	{
		ConstructResource (details);
	}
	#endregion
}
