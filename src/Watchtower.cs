/*
 * Watchtower building that supplies localized texts read on each access. It is a non-resource type
 * whose Type of 13 matches BuildingsTypes.WATCHTOWER.
 */
using I2.Loc;

public class Watchtower : Building
{
    public Watchtower(int tile) : base(tile)
    {
    }
		
    public override string Name
    {
        get { return ScriptLocalization.WatchtowerBuildingName ; }
    }
		
    public override string LongDescription
    {
        get { return ScriptLocalization.WatchtowerBuildingLongDescription ; }
    }
    public override string HelpTip
    {
        get { return ScriptLocalization.Get("WatchtowerBuildingTip"); }
    }

    public override string StringId
    {
        get { return "watchtower"; }
    }

    public override int Type
    {
        // Must equal WATCHTOWER, the index under which stringId holds "watchtower" and
        // BuildingFactory creates this class.
        get { return 13; }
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
