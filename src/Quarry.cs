/*
 * Quarry building with localized texts. Its Type of 9 matches BuildingsTypes.QUARRY, and it
 * reports itself as a resource building.
 */
using I2.Loc;

public class Quarry : Building
{
    public Quarry(int tile) : base(tile)
    {
    }
		
    public override string Name
    {
        get { return ScriptLocalization.QuarryBuildingName ; }
    }
		
    public override string LongDescription
    {
        get { return ScriptLocalization.QuarryBuildingLongDescription ; }
    }
    public override string HelpTip
    {
        get { return ScriptLocalization.Get("QuarryBuildingTip"); }
    }

    public override string StringId
    {
        get { return "quarry"; }
    }	

    public override int Type 
    {
        get { return 9; }
    }

    public override bool IsResourceType
    {
        get { return true; }
    }

    public override int ResourceType
    {
        // Resource code 1. House, LumberCamp and IronMine use 5, 2 and 3.
        get { return 1; }
    }
}
