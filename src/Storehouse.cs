/*
 * Storehouse building that supplies localized texts read on each access. It is a non-resource type
 * whose Type of 4 matches BuildingsTypes.STOREHOUSE.
 */
using I2.Loc;

public class Storehouse : Building
{
    public Storehouse(int tile) : base(tile)
    {
    }
		
    public override string Name
    {
        get { return ScriptLocalization.StorehouseBuildingName ; }
    }
		
    public override string LongDescription
    {
        get { return ScriptLocalization.StorehouseBuildingLongDescription ; }
    }
    public override string HelpTip
    {
        get { return ScriptLocalization.Get("StorehouseBuildingTip"); }
    }

    public override string StringId
    {
        get { return "storehouse"; }
    }

    public override int Type 
    {
        // Must equal STOREHOUSE, the index under which stringId holds "storehouse" and
        // BuildingFactory creates this class.
        get { return 4; }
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
