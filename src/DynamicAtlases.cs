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
                return new Hero1Atlas();

            case DynamicAtlases.Type.HeroLevelUp:
                return new HeroLevelUpAtlas();

            case DynamicAtlases.Type.BuildingScaffold:
                return new BuildingScaffoldAtlas();

            case DynamicAtlases.Type.ReportCards:
                return new ReportCardsAtlas();

            case DynamicAtlases.Type.Banners:
                return new BannersAtlas();
        }

        return null;
    }
}
