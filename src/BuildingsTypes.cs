/*
 * Holds the central table of building codes. The enum fixes each building's integer, and the int
 * constants expose those integers for switch statements. Parallel arrays map a code to its display
 * name, long description and lower-case string id. The arrays are indexed directly by code, so
 * their order must follow the enum order, with slot 0 standing for NONE. IsUrban has an int
 * overload and a string overload that classify the same eleven buildings; the string form uses the
 * ids held in stringId.
 */
using System;
using System.Collections.Generic;


public class BuildingsTypes
{
    /// <summary>
    /// Declaration order sets the codes: NONE is 0, CASTLE 1, and so on up to HALL_OF_WAR 17.
    /// Inserting or reordering a member shifts every later code, together with the array slots and
    /// the Building subclasses' Type values that must match it.
    /// </summary>
    public enum BuildingsEnum
    {
        NONE,
        CASTLE,
        WALLS,
        GRAVEYARD,
        STOREHOUSE,
        HOUSE,
        FARM,
        LUMBER_CAMP,
        IRON_MINE,
        QUARRY,
        BARRACKS,
        UNIVERSITY,
        HOSPITAL,
        WATCHTOWER,
        MARKETPLACE,
        GOLD_MINE,
        EMBASSY,
        HALL_OF_WAR
    }
    /// <summary>
    /// Int copies of the enum values, so code that stores building types as plain ints can compare
    /// and switch on them without casting.
    /// </summary>
    public const int NONE = (int)BuildingsEnum.NONE;
    public const int CASTLE = (int)BuildingsEnum.CASTLE;
    public const int WALLS = (int)BuildingsEnum.WALLS;
    public const int GRAVEYARD = (int)BuildingsEnum.GRAVEYARD;
    public const int STOREHOUSE = (int)BuildingsEnum.STOREHOUSE;
    public const int HOUSE = (int)BuildingsEnum.HOUSE;
    public const int FARM = (int)BuildingsEnum.FARM;
    public const int LUMBER_CAMP = (int)BuildingsEnum.LUMBER_CAMP;
    public const int IRON_MINE = (int)BuildingsEnum.IRON_MINE;
    public const int QUARRY = (int)BuildingsEnum.QUARRY;
    public const int BARRACKS = (int)BuildingsEnum.BARRACKS;
    public const int UNIVERSITY = (int)BuildingsEnum.UNIVERSITY;
    public const int HOSPITAL = (int)BuildingsEnum.HOSPITAL;
    public const int WATCHTOWER = (int)BuildingsEnum.WATCHTOWER;
    public const int MARKETPLACE = (int)BuildingsEnum.MARKETPLACE;
    public const int GOLD_MINE = (int)BuildingsEnum.GOLD_MINE;
    public const int EMBASSY = (int)BuildingsEnum.EMBASSY;
    public const int HALL_OF_WAR = (int)BuildingsEnum.HALL_OF_WAR;
    /// <summary>
    /// Lower-case aliases carrying the same values as their upper-case counterparts.
    /// </summary>
    public const int farm = FARM, storehouse = STOREHOUSE, barrack = BARRACKS, university = UNIVERSITY, watchtower = WATCHTOWER, marketplace = MARKETPLACE, goldMine = GOLD_MINE, embassy = EMBASSY, hallOfWar = HALL_OF_WAR;

    private static Dictionary<String, int> bmc;


    /// <summary>
    /// Every building counts as urban except the graveyard, farm, lumber camp, iron mine, quarry
    /// and gold mine. NONE and unknown codes return false.
    /// </summary>
    public static bool IsUrban(int type)
    {
        switch (type)
        {
            case CASTLE:
            case WALLS:
            case STOREHOUSE:
            case HOUSE:
            case BARRACKS:
            case UNIVERSITY:
            case HOSPITAL:
            case WATCHTOWER:
            case MARKETPLACE:
            case EMBASSY:
            case HALL_OF_WAR:
                return true;
            default:
                return false;
        }
    }

    /// <summary>
    /// Matches only the exact lower-case ids found in stringId, so "Castle" returns false.
    /// </summary>
    public static bool IsUrban(String type)
    {
        switch (type)
        {
            case "castle":
            case "walls":
            case "storehouse":
            case "house":
            case "barracks":
            case "university":
            case "hospital":
            case "watchtower":
            case "marketplace":
            case "embassy":
            case "hall_of_war":
                return true;
            default:
                return false;
        }
    }

    /// <summary>
    /// These localized strings are static initializers, so they are read once, when the class is
    /// first used, and keep the language active at that moment. The Building subclasses' Name
    /// getters differ, because they read ScriptLocalization on every call. Index the array by code:
    /// names[BuildingsTypes.HOSPITAL] is names[12].
    /// </summary>
    public static string[] names = { "", I2.Loc.ScriptLocalization.CastleBuildingName, I2.Loc.ScriptLocalization.WallsBuildingName, I2.Loc.ScriptLocalization.GraveyardBuildingName, I2.Loc.ScriptLocalization.StorehouseBuildingName, I2.Loc.ScriptLocalization.HouseBuildingName, I2.Loc.ScriptLocalization.FarmBuildingName, I2.Loc.ScriptLocalization.LumberCampBuildingName, I2.Loc.ScriptLocalization.IronMineBuildingName, I2.Loc.ScriptLocalization.QuarryBuildingName, I2.Loc.ScriptLocalization.BarracksBuildingName, I2.Loc.ScriptLocalization.UniversityBuildingName, I2.Loc.ScriptLocalization.HospitalBuildingName, I2.Loc.ScriptLocalization.WatchtowerBuildingName, I2.Loc.ScriptLocalization.MarketplaceBuildingName, I2.Loc.ScriptLocalization.GoldMineBuildingName, I2.Loc.ScriptLocalization.EmbassyBuildingName, I2.Loc.ScriptLocalization.HallOfWarBuildingName };
    /// <summary>
    /// Indexed by code like names. Slot 3, the graveyard, holds an empty string instead of a
    /// localized description.
    /// </summary>
    public static string[] descriptions = { "", I2.Loc.ScriptLocalization.CastleBuildingLongDescription, I2.Loc.ScriptLocalization.WallsBuildingLongDescription, "", I2.Loc.ScriptLocalization.StorehouseBuildingLongDescription, I2.Loc.ScriptLocalization.HouseBuildingLongDescription, I2.Loc.ScriptLocalization.FarmBuildingLongDescription, I2.Loc.ScriptLocalization.LumberCampBuildingLongDescription, I2.Loc.ScriptLocalization.IronMineBuildingLongDescription, I2.Loc.ScriptLocalization.QuarryBuildingLongDescription, I2.Loc.ScriptLocalization.BarracksBuildingLongDescription, I2.Loc.ScriptLocalization.UniversityBuildingLongDescription, I2.Loc.ScriptLocalization.HospitalBuildingLongDescription, I2.Loc.ScriptLocalization.WatchtowerBuildingLongDescription, I2.Loc.ScriptLocalization.MarketplaceBuildingLongDescription, I2.Loc.ScriptLocalization.GoldMineBuildingLongDescription, I2.Loc.ScriptLocalization.EmbassyBuildingLongDescription, I2.Loc.ScriptLocalization.HallOfWarBuildingLongDescription };
    /// <summary>
    /// Indexed by code, so stringId[12] is "hospital", the same text that Hospital.StringId
    /// returns.
    /// </summary>
    public static string[] stringId = { "", "castle", "walls", "graveyard", "storehouse", "house", "farm", "lumber_camp", "iron_mine", "quarry", "barracks", "university", "hospital", "watchtower", "marketplace", "gold_mine", "embassy", "hall_of_war" };
}
