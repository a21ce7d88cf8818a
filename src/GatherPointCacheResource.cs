/*
 * Represents a cached gather point on the map, built from server JSON with a level, a resource
 * type and a remaining quantity. The base constructor calls the overridden ConstructResource, so
 * parsing happens during construction and again on every update.
 */
using SimpleJson;
using UnityEngine;

public class GatherPointCacheResource : MapCacheResource
{
	protected const string sstring_level = "level";
	protected const string sstring_type = "type";
	protected const string sstring_quantity = "quantity";

	public GatherPointCacheResource(JSONNode details) : base (details) { }

	public int ResourceQuantity
	{
		get { return m_ResourceQuantity; }
	}

	/// <summary>
	/// The -1 initializer runs before the base constructor, so the quantity parsed during
	/// construction is not overwritten.
	/// </summary>
	private int m_ResourceQuantity = -1;

	public override void UpdateCacheResource (JSONNode details)
	{
		ConstructResource (details);
	}

	public override void ConstructResource (JSONNode details)
	{
		base.ConstructResource (details);
		// Absent keys stay -1, and a missing type passes -1 to the resource type lookup.
		int x = -1, y = -1, level = -1, quantity = -1, type = -1;

		object ob;
		if (details.TryGetValue ("x", out ob))
			x = ConvertJson.ToInt32 (ob);
		if (details.TryGetValue ("y", out ob))
			y = ConvertJson.ToInt32 (ob);
		if (details.TryGetValue (sstring_level, out ob))
			level = ConvertJson.ToInt32 (ob);
		if (details.TryGetValue (sstring_type, out ob))
			type = ConvertJson.ToInt32 (ob);
		if (details.TryGetValue (sstring_quantity, out ob))
			quantity = ConvertJson.ToInt32 (ob);

		ResourceType resourceType = ResourcesTypes.GetMapGatherResourceType( type );
		// Position and cell are set again here, after the base parse, from the same x and y.
		this.SetGatherPointCacheResource (level, new Vector2 (x, y), CellSubscriptionManager.GridToCell(x, y), quantity, resourceType);
	}

	private void SetGatherPointCacheResource (int level, Vector2 gridPosition, Vector2 cell, int quantity, ResourceType resourceType)
	{
		m_Level = level;
		m_GridPosition = gridPosition;
		m_Cell = cell;
		m_ResourceQuantity = quantity;
		m_ResourceType = resourceType;
	}
}
