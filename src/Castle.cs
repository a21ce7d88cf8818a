/*
 * Castle variant of Building with localized texts, string id "castle", type code 1 and no resource
 * output. It also offers a plain-text summary of resource production and capacity.
 */
using UnityEngine;

public class Castle : Building {
	public Castle(int tile) : base(tile)
	{
	}

	public override string Name
	{
		get
		{
			return I2.Loc.ScriptLocalization.CastleBuildingName;
		}
	}
	
	public override string LongDescription
	{
		get
		{
			return I2.Loc.ScriptLocalization.CastleBuildingLongDescription;
		}
	}
	
	public override string HelpTip
	{
		get
		{
			return I2.Loc.ScriptLocalization.Get("CastleBuildingTip");
		}
	}
	
	public override string StringId
	{
		get
		{
			return "castle";
		}
	}
	
	public override int Type
	{
		get
		{
			return 1;
		}
	}
	
	public override bool IsResourceType
	{
		get
		{
			return false;
		}
	}

	public override int ResourceType
	{
		get
		{
			return 0;
		}
	}

	public string GetDetails()
	{
		// Resource ids 2, 1, 3, 4 and 5 are labelled wood, stone, ore, food and silver. The labels
		// are fixed English text rather than localized strings, and each resource is fetched
		// twice, once per figure.
		return "Wood Production: " + Game.Instance.getResource(2).OverallHourlyIncome
			+ "\nWood Capacity: " + Game.Instance.getResource(2).Capacity
			+ "\nStone Production: " + Game.Instance.getResource(1).OverallHourlyIncome
			+ "\nStone Capacity: " + Game.Instance.getResource(1).Capacity
			+ "\nOre Production: " + Game.Instance.getResource(3).OverallHourlyIncome
			+ "\nOre Capacity: " + Game.Instance.getResource(3).Capacity
			+ "\nFood Production: " + Game.Instance.getResource(4).OverallHourlyIncome
			+ "\nFood Capacity: " + Game.Instance.getResource(4).Capacity
			+ "\nSilver Production: " + Game.Instance.getResource(5).OverallHourlyIncome
			+ "\nSilver Capacity: " + Game.Instance.getResource(5).Capacity;
	}
}
