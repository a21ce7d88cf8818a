/*
 * Lumber camp building with localized texts. Its Type of 7 matches BuildingsTypes.LUMBER_CAMP, and
 * it reports resource code 2.
 */
using I2.Loc;

public class LumberCamp : Building
{
    public LumberCamp(int tile) : base(tile)
    {
    }
		
    public override string Name
    {
        get { return ScriptLocalization.LumberCampBuildingName ; }
    }
		
    public override string LongDescription
    {
        get { return ScriptLocalization.LumberCampBuildingLongDescription ; }
    }
    public override string HelpTip
    {
        // Looks up the help tip by key on every call, so it follows the current language.
        get { return ScriptLocalization.Get("LumberCampBuildingTip"); }
    }

    public override string StringId
    {
        get { return "lumber_camp"; }
    }	

    public override int Type 
    {
        // Must stay equal to LUMBER_CAMP; stringId[7] is "lumber_camp".
        get { return 7; }
    }

    public override bool IsResourceType
    {
        get { return true; }
    }

    public override int ResourceType
    {
        get { return 2; }
    }
}
