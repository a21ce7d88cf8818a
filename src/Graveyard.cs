/*
 * Graveyard variant of Building with a localized name, string id "graveyard", type code 3 and no
 * resource output.
 */
using UnityEngine;

public class Graveyard : Building
{
	public Graveyard(int tile) : base(tile)
	{
	}

	public override string Name
	{
		get
		{
			return I2.Loc.ScriptLocalization.GraveyardBuildingName;
		}
	}
	
	public override string LongDescription
	{
		get
		{
			// Unlike the other buildings shown, it has no description or tip; both return empty
			// strings.
			return string.Empty;
		}
	}
	
	public override string HelpTip
	{
		get
		{
			return string.Empty;
		}
	}
	
	public override string StringId
	{
		get
		{
			return "graveyard";
		}
	}
	
	public override int Type
	{
		get
		{
			return 3;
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
