/*
 * Embassy variant of Building: localized name, description and tip, string id "embassy" and type
 * code 16. It produces no resource, so IsResourceType is false and ResourceType is 0.
 */
using UnityEngine;

public class Embassy : Building
{
	public Embassy(int tile) : base(tile)
	{
	}

	public override string Name
	{
		get
		{
			return I2.Loc.ScriptLocalization.EmbassyBuildingName;
		}
	}
	
	public override string LongDescription
	{
		get
		{
			return I2.Loc.ScriptLocalization.EmbassyBuildingLongDescription;
		}
	}
	
	public override string HelpTip
	{
		get
		{
			return I2.Loc.ScriptLocalization.Get("EmbassyBuildingTip");
		}
	}
	
	public override string StringId
	{
		get
		{
			return "embassy";
		}
	}
	
	public override int Type
	{
		get
		{
			return 16;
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
