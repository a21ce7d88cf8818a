/*
 * Hospital building whose localized name, description and help tip are read on each access. It is
 * not a resource building, so its ResourceType is 0.
 */
using I2.Loc;

public class Hospital : Building
{
    public Hospital(int tile) : base(tile)
    {
    }

    public override string Name
    {
        get { return ScriptLocalization.HospitalBuildingName; }
    }

    public override string LongDescription
    {
        get { return ScriptLocalization.HospitalBuildingLongDescription; }
    }

    public override string HelpTip
    {
        get { return ScriptLocalization.Get("HospitalBuildingTip"); }
    }

    public override string StringId
    {
        get { return "hospital"; }
    }

    public override int Type
    {
        // Must equal BuildingsTypes.HOSPITAL (12), the code BuildingFactory switches on and the
        // index the BuildingsTypes arrays use.
        get { return 12; }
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
