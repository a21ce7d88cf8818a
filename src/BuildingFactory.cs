/*
 * Turns a numeric building code from BuildingsTypes into the matching Building subclass placed on
 * the given tile. Each of the seventeen codes other than NONE has its own case. NONE or any other
 * number logs an error and still returns a Castle, so the caller never receives null.
 */
using UnityEngine;

public static class BuildingFactory
{
    public static Building make(int type, int tile)
    {
        switch (type)
        {
            case BuildingsTypes.STOREHOUSE: return new Storehouse(tile);
            case BuildingsTypes.FARM: return new Farm(tile);
            case BuildingsTypes.HOUSE: return new House(tile);
            case BuildingsTypes.GRAVEYARD: return new Graveyard(tile);
            case BuildingsTypes.WALLS: return new Walls(tile);
            case BuildingsTypes.LUMBER_CAMP: return new LumberCamp(tile);
            case BuildingsTypes.IRON_MINE: return new IronMine(tile);
            case BuildingsTypes.QUARRY: return new Quarry(tile);
            case BuildingsTypes.BARRACKS: return new Barracks(tile);
            case BuildingsTypes.UNIVERSITY: return new University(tile);
            case BuildingsTypes.HOSPITAL: return new Hospital(tile);
            case BuildingsTypes.WATCHTOWER: return new Watchtower(tile);
            case BuildingsTypes.MARKETPLACE: return new Marketplace(tile);
            case BuildingsTypes.GOLD_MINE: return new GoldMine(tile);
            case BuildingsTypes.EMBASSY: return new Embassy(tile);
            case BuildingsTypes.HALL_OF_WAR: return new HallOfWar(tile);
            case BuildingsTypes.CASTLE: return new Castle(tile);
        }

        // Reached for NONE (0) or for numbers outside 1 to 17. A newly added building code needs a
        // case above, or it will be built as a Castle.
        Debug.LogError("Building type does not exist.");
        return new Castle(tile);
    }
}
