/// <summary>
/// Each class derives from Atlas and, in its constructor, assigns one resource path to both SD and
/// HD, so both quality levels point at the same HD asset. The chained assignment sets HD first and
/// then copies that string into SD. TextureHandler holds one instance of each of these classes
/// except BannersAtlas, and calls UpdateReferenceAtlas on each of them in Awake. BannersAtlas is
/// the only class here not marked Serializable.
/// </summary>
public class BannersAtlas : Atlas
{
    public BannersAtlas()
    {
        SD = HD = "Atlases/Dynamic Atlases/Banners/HD/Banners-HD";
    }
}

[System.Serializable]
public class GameAtlas : Atlas
{
    public GameAtlas()
    {
        SD = HD = "Atlases/Game/HD/GameAtlas-HD";
    }
}

[System.Serializable]
public class UIGameAtlas : Atlas
{
    public UIGameAtlas()
    {
        SD = HD = "Atlases/UI/HD/UIAtlas-HD";
    }
}

[System.Serializable]
public class UIGameAnimations : Atlas
{
    public UIGameAnimations()
    {
        SD = HD = "Atlases/UIAnimations/HD/UIAnimationsAtlas-HD";
    }
}

[System.Serializable]
public class KingdomMapAtlas : Atlas
{
    public KingdomMapAtlas()
    {
        SD = HD = "Atlases/KingdomMapAtlas/HD/KingdomMapAtlas-HD";
    }
}

[System.Serializable]
public class KingdomMapAtlas2 : Atlas
{
    public KingdomMapAtlas2()
    {
        SD = HD = "Atlases/KingdomMapAtlas2/HD/KingdomMapAtlas2-HD";
    }
}

[System.Serializable]
public class ResearchAtlas : Atlas
{
    public ResearchAtlas()
    {
        SD = HD = "Atlases/Research/HD/ResearchAtlas-HD";
    }
}

[System.Serializable]
public class RuralBuildingsAtlas : Atlas
{
    public RuralBuildingsAtlas()
    {
        SD = HD = "Atlases/RuralBuildings/HD/RuralBuildingsAtlas-HD";
    }
}

[System.Serializable]
public class UrbanBuildingsAtlas : Atlas
{
    public UrbanBuildingsAtlas()
    {
        SD = HD = "Atlases/UrbanBuildings/HD/UrbanBuildingsAtlas-HD";
    }
}

[System.Serializable]
public class HeroEquipmentAtlas : Atlas
{
    public HeroEquipmentAtlas()
    {
        SD = HD = "Atlases/HeroEquipment/HD/HeroEquipmentAtlas2-HD";
    }
}
