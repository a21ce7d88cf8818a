/*
 * Maps the integer resource codes 1 to 6 to localized display names, lowercase string ids, kingdom
 * tile names and map cache resource types. The three static arrays are indexed by code, with index
 * 0 left empty so that code n sits at index n. They are filled once, when the class is first used,
 * so their text follows the language active at that moment. The two GetLocalizedResourceName
 * overloads instead read the localization on every call.
 */
using UnityEngine;
using I2.Loc;

public class ResourcesTypes {

	public const int STONE = 1;
	public const int WOOD = 2;
	public const int IRON = 3;
	public const int FOOD = 4;
	public const int SILVER = 5;
	public const int GOLDKVK = 6;

	/// <summary>
	/// Index 6 (GOLDKVK) uses the generic "Gold" term rather than a resource-specific one.
	/// </summary>
	public static string[] names = new string[] {string.Empty, ScriptLocalization.Get("StoneResource"),
		ScriptLocalization.Get("WoodResource"),
		ScriptLocalization.Get("IronResource"),
		ScriptLocalization.Get("FoodResource"),
		ScriptLocalization.Get("SilverResource"),
        ScriptLocalization.Get("Gold")
	};

	public static string[] stringId = new string[] {	string.Empty,
		"stone",
		"wood",
		"iron",
		"food",
		"silver",
        "gold"
		};

	/// <summary>
	/// Holds the names of the map buildings or tiles that yield each resource, in the same code
	/// order as names.
	/// </summary>
	public static string[] kingdomTileNames = new string[] {string.Empty,
		ScriptLocalization.QuarryBuildingName,
		ScriptLocalization.LumberCampBuildingName,
		ScriptLocalization.IronMineBuildingName,
		ScriptLocalization.FarmBuildingName,
		ScriptLocalization.SilverResourceTile,
        ScriptLocalization.GoldMineBuildingName
		};

    /// <summary>
    /// Unknown codes, including 0, fall through to ResourceType.Empty.
    /// </summary>
    public static MapCacheResource.ResourceType GetMapGatherResourceType(int type)
    {
        var r = MapCacheResource.ResourceType.Empty;

        switch (type)
        {
            case STONE: r = MapCacheResource.ResourceType.Stone; break;
            case FOOD: r = MapCacheResource.ResourceType.Food; break;
            case IRON: r = MapCacheResource.ResourceType.Iron; break;
            case SILVER: r = MapCacheResource.ResourceType.Silver; break;
            case WOOD: r = MapCacheResource.ResourceType.Wood; break;
            case GOLDKVK: r = MapCacheResource.ResourceType.GoldKvK; break;
        }

        return r;
    }

    /// <summary>
    /// Accepts the same ids as stringId; any other string, including null, returns the fixed
    /// English fallback text below.
    /// </summary>
    public static string GetLocalizedResourceName(string resourceType)
    {
        switch (resourceType)
        {
            case "stone":
                return ScriptLocalization.StoneResource;
            case "food":
                return ScriptLocalization.FoodResource;
            case "iron":
                return ScriptLocalization.IronResource;
            case "silver":
                return ScriptLocalization.SilverResource;
            case "gold":
                return ScriptLocalization.Get("Gold");
            case "wood":
                return ScriptLocalization.WoodResource;                                      
        }

        return "Not Localized Resource";
    }

    /// <summary>
    /// Integer twin of the string overload; GOLDKVK resolves to the same "Gold" term as the "gold"
    /// id.
    /// </summary>
    public static string GetLocalizedResourceName(int resourceType)
    {
        switch (resourceType)
        {
            case STONE:
                return ScriptLocalization.StoneResource;
            case FOOD:
                return ScriptLocalization.FoodResource;
            case IRON:
                return ScriptLocalization.IronResource;
            case SILVER:
                return ScriptLocalization.SilverResource;
            case WOOD:
                return ScriptLocalization.WoodResource;
            case GOLDKVK:
                return ScriptLocalization.Get("Gold");
        }

        return "Not Localized Resource";
    }	
}
