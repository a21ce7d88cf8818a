/*
 * Describes the barracks building for the Building base: localized name, description and tip, the
 * string id "barracks" and the fixed type code 10. IsResourceType is false and ResourceType is 0,
 * so it produces no resource.
 */
using UnityEngine;

public class Barracks : Building
{
	public Barracks(int tile) : base(tile)
	{
	}

	public override string Name
	{
		get
		{
			return I2.Loc.ScriptLocalization.BarracksBuildingName;
		}
	}

	public override string LongDescription
	{
		get
		{
			return I2.Loc.ScriptLocalization.BarracksBuildingLongDescription;
		}
	}

	public override string HelpTip
	{
		get
		{
			// The tip is looked up by key when the property is read, not through a generated
			// localization property.
			return I2.Loc.ScriptLocalization.Get("BarracksBuildingTip");
		}
	}

	public override string StringId
	{
		get
		{
			return "barracks";
		}
	}

	public override int Type
	{
		get
		{
			return 10;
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
