/*
 * Gold mine variant of Building with localized texts, string id "gold_mine" and type code 15.
 * Despite its name, IsResourceType is false and ResourceType is 0, so it is not a resource
 * building in Building's terms.
 */
using UnityEngine;

public class GoldMine : Building
{
	public GoldMine(int tile) : base(tile)
	{
	}
	
	public override string Name
	{
		get
		{
			return I2.Loc.ScriptLocalization.GoldMineBuildingName;
		}
	}
	
	public override string LongDescription
	{
		get
		{
			return I2.Loc.ScriptLocalization.GoldMineBuildingLongDescription;
		}
	}
	
	public override string HelpTip
	{
		get
		{
			return I2.Loc.ScriptLocalization.Get("GoldMineBuildingTip");
		}
	}
	
	public override string StringId
	{
		get
		{
			return "gold_mine";
		}
	}
	
	public override int Type
	{
		get
		{
			return 15;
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
