/*
 * Iron mine building with a localized name, description and help tip. Its Type of 8 matches
 * BuildingsTypes.IRON_MINE, and its resource code is 3.
 */
using I2.Loc;

public class IronMine : Building
{
    public IronMine(int tile) : base(tile)
    {
    }
		
    public override string Name
    {
        get { return ScriptLocalization.IronMineBuildingName ; }
    }
		
    public override string LongDescription
    {
        get { return ScriptLocalization.IronMineBuildingLongDescription ; }
    }
    public override string HelpTip
    {
        get { return ScriptLocalization.Get("IronMineBuildingTip"); }
    }

    public override string StringId
    {
        get { return "iron_mine"; }
    }	

    public override int Type 
    {
        // Must stay equal to IRON_MINE, because BuildingFactory builds this class for that code
        // and stringId[8] is "iron_mine".
        get { return 8; }
    }

    public override bool IsResourceType
    {
        get { return true; }
    }

    public override int ResourceType
    {
        get { return 3; }
    }
}
