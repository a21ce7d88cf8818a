/*
 * University building that supplies localized texts read on each access. It is a non-resource type
 * whose Type of 11 matches BuildingsTypes.UNIVERSITY.
 */
using I2.Loc;

public class University : Building
{
    public University(int tile) : base(tile)
    {
    }
		
    public override string Name
    {
        get { return ScriptLocalization.UniversityBuildingName ; }
    }
		
    public override string LongDescription
    {
        get { return ScriptLocalization.UniversityBuildingLongDescription ; }
    }
    public override string HelpTip
    {
        get { return ScriptLocalization.Get("UniversityBuildingTip"); }
    }

    public override string StringId
    {
        get { return "university"; }
    }

    public override int Type
    {
        // Must equal UNIVERSITY, the index under which stringId holds "university" and
        // BuildingFactory creates this class.
        get { return 11; }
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
