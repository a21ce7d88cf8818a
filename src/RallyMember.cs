/*
 * Reads one rally member from JSON: player ID, name and map coordinates, the raw troops node and
 * an optional march. GetTotalTroops sums that troops node against the game's troop list.
 */
using System;
using SimpleJson;
using UnityEngine;

public class RallyMember
{
	public uint ID { get; private set; }
	public string Name { get; private set; }    
	public RallyMemberMarch March { get; private set; }
	public JSONNode Troops { get; private set; }    
	public Vector2 Coordinates { get; private set; }
	public bool IsRemoved { get; set; }

	public RallyMember(JSONNode data)
	{
		JSONNode playerData = data.GetValue("player") as JSONNode;
		if(playerData != null)
		{
			ID = ConvertJson.ToUInt32(playerData.GetValue("id"));
			Name = ConvertJson.ToString(playerData.GetValue("name"));
			int x = ConvertJson.ToInt32(playerData.GetValue("x"));
			int y = ConvertJson.ToInt32(playerData.GetValue("y"));            
			Coordinates = new Vector2(x, y);
		}

		JSONNode troopsData = data.GetValue("troops") as JSONNode;
		if(troopsData != null)
		{
			Troops = troopsData;
		}

		JSONNode marchData = data.GetValue("march") as JSONNode;
		if (marchData != null)
		{
			March = new RallyMemberMarch(marchData);
		}
	}

	/// <summary>
	/// Walks GameManager's troop list and, for each troop, looks up Troops[tier][type]. A missing
	/// type adds 0, and an absent or empty Troops node gives 0 overall. With two troop kinds
	/// present at 30 and 20, the total is 50.
	/// </summary>
	public uint GetTotalTroops()
    {
        uint totalTroops = 0;
		uint troops = 0;

		foreach (Troop troop in GameManager.Instance.troops)
		{
			if (Troops != null && Troops.Count > 0)
			{
				JSONNode troopTierNode = Troops[troop.Tier.ToString()];
				object troopCountObj;
				if (troopTierNode.TryGetValue(troop.Type.ToString(), out troopCountObj))
				{
					troops = ConvertJson.ToUInt32(troopCountObj);
				}
				else
				{
					troops = 0;
				}               
			}
			totalTroops += troops;
		}
		return totalTroops;
	}

}
