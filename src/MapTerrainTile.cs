/*
 * Picks a terrain sprite type for a grid cell: exact landmark cells first, then war zone areas,
 * then a pseudo-random choice derived from the cell's position within its kingdom. Only the forest
 * variant uses Random, so the same cell may get a different forest sprite on each call, while
 * every other result repeats for the same cell.
 */
using UnityEngine;

public static class MapTerrainTile
{
    public static int GetSpriteTileType(Vector2 gridPosition)
    {
        // Positions are reduced to the offset within a kingdom; C# % keeps the sign, so negative
        // coordinates give negative offsets, which Mathf.Abs folds later.
        float y = gridPosition.y % KingdomsHandler.KingdomHeight;
        float x = gridPosition.x % KingdomsHandler.KingdomWidth;
        Landmark[] landmarks = Game.KingdomLandmarks;
        
        // Reads indices 0 to 3, so the landmark array needs at least four entries.
        if (gridPosition == landmarks[0].Coordinates) return (int)KingdomTileResource.TileSpriteType.Landmark1;
        if (gridPosition == landmarks[1].Coordinates) return (int)KingdomTileResource.TileSpriteType.Landmark2;
        if (gridPosition == landmarks[2].Coordinates) return (int)KingdomTileResource.TileSpriteType.Landmark3;
        if (gridPosition == landmarks[3].Coordinates) return (int)KingdomTileResource.TileSpriteType.Landmark4;

        switch (KingdomGridHandler.IsWarZoneForest(gridPosition))
        {
            case KingdomGridHandler.WarZoneArea.Forest:
                // The int overload excludes its upper bound, hence the +1 to include
                // WonderForest2.
                return Random.Range((int)KingdomTileResource.TileSpriteType.WonderForest1,
                    (int)KingdomTileResource.TileSpriteType.WonderForest2 + 1);

            case KingdomGridHandler.WarZoneArea.Wonder:
                return (int)KingdomTileResource.TileSpriteType.Wonder1;

            case KingdomGridHandler.WarZoneArea.WonderMargin:
                return (int)KingdomTileResource.TileSpriteType.WonderPlateau;
        }

        y = (Mathf.Sin(y)) * y;
        x = (Mathf.Cos(x)) * x;
        // A zero y would divide by zero below, so it is replaced by 1.
        y = y == 0 ? 1 : y;

        // E.g. any column offset 0 gives x = cos(0) * 0 = 0, so rand stays 0 through every step
        // and ends as 0 % 100 + 1 = 1, which is Grass.
        float rand = x / y;
        rand *= 91843.68f;
        rand %= 40;
        rand *= 234.34f;
        rand = Mathf.Abs(rand);
        // The result is a whole number from 1 to 100, so one of the thresholds below always
        // matches.
        rand = (int)rand % 100 + 1;
        
        if (rand < 20f) return (int)KingdomTileResource.TileSpriteType.Grass;
        if (rand < 40f) return (int)KingdomTileResource.TileSpriteType.Mountain1;
        if (rand < 60f) return (int)KingdomTileResource.TileSpriteType.GrassAndStones;
        if (rand < 65f) return (int)KingdomTileResource.TileSpriteType.TreesLeft;
        if (rand < 70f) return (int)KingdomTileResource.TileSpriteType.TreesMiddle;
        if (rand < 75f) return (int)KingdomTileResource.TileSpriteType.TreesWater;
        if (rand < 80f) return (int)KingdomTileResource.TileSpriteType.Water1;
        if (rand < 85f) return (int)KingdomTileResource.TileSpriteType.WateFishes;
        if (rand < 93f) return (int)KingdomTileResource.TileSpriteType.Sand;
        if (rand <= 100f) return (int)KingdomTileResource.TileSpriteType.SandCactus;

        return (int)rand;
        
    }

}
