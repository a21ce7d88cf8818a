/*
 * Maps a Type value to a new instance of the matching atlas class, returned as Atlas.
 */
using UnityEngine;

public class DynamicAtlases : MonoBehaviour
{
    public enum Type {
        None,
        Hero1,
        HeroLevelUp,
        BuildingScaffold,
        ReportCards,
        Banners
    }


    public static Atlas GetDynamicAtlas(Type type) {

        // Every call creates a fresh object, so two calls never return the same instance. None,
        // and any value not listed, falls through to null.
        switch (type)
        {
            case DynamicAtlases.Type.Hero1:
                Hero1Atlas hero1Atlas = new Hero1Atlas();
                return hero1Atlas;

            case DynamicAtlases.Type.HeroLevelUp:
                HeroLevelUpAtlas heroLevelUpAtlas = new HeroLevelUpAtlas();
                return heroLevelUpAtlas;

            case DynamicAtlases.Type.BuildingScaffold:
                BuildingScaffoldAtlas buildingScaffoldAtlas = new BuildingScaffoldAtlas();
                return buildingScaffoldAtlas;

            case DynamicAtlases.Type.ReportCards:
                ReportCardsAtlas reportCardsAtlas = new ReportCardsAtlas();
                return reportCardsAtlas;

            case DynamicAtlases.Type.Banners:
                BannersAtlas bannersAtlas = new BannersAtlas();
                return bannersAtlas;
        }

        return null;
    }
}
