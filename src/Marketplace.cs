/*
 * Marketplace building, a non-resource type with ResourceType 0. Its Type of 14 matches
 * BuildingsTypes.MARKETPLACE.
 */
using I2.Loc;

public class Marketplace : Building
{
    public Marketplace(int tile) : base(tile)
    {
    }

    public override string Name
    {
        get { return ScriptLocalization.MarketplaceBuildingName ; }
    }
		
    public override string LongDescription
    {
        get { return ScriptLocalization.MarketplaceBuildingLongDescription ; }
    }
    public override string HelpTip
    {
        get { return ScriptLocalization.Get("MarketplaceBuildingTip"); }
    }

    public override string StringId
    {
        get { return "marketplace"; }
    }

    public override int Type 
    {
        // Changing this breaks the link to the BuildingsTypes arrays indexed by code; for example,
        // stringId[14] is "marketplace".
        get { return 14; }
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
