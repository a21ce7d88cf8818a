/*
 * Farm variant of Building with localized texts, string id "farm" and type code 6, and it is
 * flagged as a resource building.
 */
using UnityEngine;

public class Farm : Building
{
	public Farm(int tile) : base(tile)
	{
	}

	public override string Name
	{
		get
		{
			return I2.Loc.ScriptLocalization.FarmBuildingName;
		}
	}

	public override string LongDescription
	{
		get
		{
			return I2.Loc.ScriptLocalization.FarmBuildingLongDescription;
		}
	}

	public override string HelpTip
	{
		get
		{
			return I2.Loc.ScriptLocalization.Get("FarmBuildingTip");
		}
	}

	public override string StringId
	{
		get
		{
			return "farm";
		}
	}

	public override int Type
	{
		get
		{
			return 6;
		}
	}

	public override bool IsResourceType
	{
		get
		{
			return true;
		}
	}

	public override int ResourceType
	{
		get
		{
			// Resource id 4 is the same id that Castle.GetDetails reports under its food labels.
			return 4;
		}
	}
}
