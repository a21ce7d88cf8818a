/*
 * Hall of war variant of Building: localized name, description and tip, string id "hall_of_war",
 * type code 17, and not a resource building.
 */
using UnityEngine;

public class HallOfWar : Building
{
	public HallOfWar(int tile) : base(tile)
	{
	}

	public override string Name
	{
		get
		{
			return I2.Loc.ScriptLocalization.HallOfWarBuildingName;
		}
	}
	
	public override string LongDescription
	{
		get
		{
			return I2.Loc.ScriptLocalization.HallOfWarBuildingLongDescription;
		}
	}
	
	public override string HelpTip
	{
		get
		{
			// The tip is resolved by key when the property is read, not through a generated
			// localization property.
			return I2.Loc.ScriptLocalization.Get("HallOfWarBuildingTip");
		}
	}
	
	public override string StringId
	{
		get
		{
			return "hall_of_war";
		}
	}
	
	public override int Type
	{
		get
		{
			return 17;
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
}
