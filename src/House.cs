/*
 * House building whose localized texts are read on each access. Unlike the other urban buildings
 * shown, it reports itself as a resource building with ResourceType 5.
 */
using I2.Loc;

public class House : Building
{
    public House(int tile) : base(tile)
    {
    }
		
    public override string Name
    {
        get { return ScriptLocalization.HouseBuildingName ; }
    }
		
    public override string LongDescription
    {
        get { return ScriptLocalization.HouseBuildingLongDescription ; }
    }

    public override string HelpTip
    {
        get { return ScriptLocalization.Get("HouseBuildingTip"); }
    }

    public override string StringId
    {
        get { return "house"; }
    }

    public override int Type 
    {
        // Matches BuildingsTypes.HOUSE (5), and stringId[5] is "house".
        get { return 5; }
    }

    public override bool IsResourceType
    {
        get { return true; }
    }

    public override int ResourceType
    {
        get { return 5; }
    }
}
