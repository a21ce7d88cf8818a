/*
 * Walls building with localized texts. It is a non-resource type whose Type of 2 matches
 * BuildingsTypes.WALLS.
 */
using I2.Loc;

public class Walls : Building
{
    public Walls(int tile) : base(tile)
    {
    }
		
    public override string Name
    {
        get { return ScriptLocalization.WallsBuildingName ; }
    }
		
    public override string LongDescription
    {
        get { return ScriptLocalization.WallsBuildingLongDescription ; }
    }
    public override string HelpTip
    {
        get { return ScriptLocalization.Get("WallsBuildingTip"); }
    }

    public override string StringId
    {
        get { return "walls"; }
    }	

    public override int Type
    {
        // Must equal WALLS, the index under which stringId holds "walls" and BuildingFactory
        // creates this class.
        get { return 2; }
    }

    public override bool IsResourceType
    {
        get { return false; }
    }

    public override int ResourceType
    {
        get { return 0; }
    }
}
