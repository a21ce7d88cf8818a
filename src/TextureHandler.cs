/*
 * Sets up atlas quality at startup and loads single textures from Resources by path. Awake copies
 * the inspector's force-HD and force-SD switches into Atlas's static fields and then asks each
 * assigned atlas to update its reference. The static getters build Resources paths, with the walls
 * texture choosing an SD or HD folder through Atlas.GetAtlasType, and pass them to LoadTexture.
 */
using System.IO;
using UnityEngine;

public class TextureHandler : MonoBehaviour
{
    public GameAtlas gameAtlas;
    public UIGameAtlas uiAtlas;
    public UIGameAnimations uiAnimations;
    public KingdomMapAtlas kingdomMapAtlas;
    public KingdomMapAtlas2 kingdomMapAtlas2;
    public ResearchAtlas researchAtlas;
    public UrbanBuildingsAtlas urbanBuildingsAtlas;
    public RuralBuildingsAtlas ruralBuildingsAtlas;
    public HeroEquipmentAtlas heroEquipmentAtlas;
    public bool forceHdAtStart;
    public bool forceSdAtStart;

    public static TextureHandler Instance;

    private void Awake()
    {
        
        Application.targetFrameRate = 60;
        Instance = this;

        // The flags are copied before UpdateAtlases runs, so any use of them during those updates
        // sees the inspector values.
        Atlas.forceHD = this.forceHdAtStart;
        Atlas.forceSD = this.forceSdAtStart;

        this.UpdateAtlases();
    }

    /// <summary>
    /// Every atlas field must be assigned, because a null one throws and the atlases after it are
    /// not updated.
    /// </summary>
    private void UpdateAtlases()
    {
        this.gameAtlas.UpdateReferenceAtlas();
        this.uiAtlas.UpdateReferenceAtlas();
        this.uiAnimations.UpdateReferenceAtlas();
        this.kingdomMapAtlas.UpdateReferenceAtlas();
        this.kingdomMapAtlas2.UpdateReferenceAtlas();
        this.researchAtlas.UpdateReferenceAtlas();
        this.urbanBuildingsAtlas.UpdateReferenceAtlas();
        this.ruralBuildingsAtlas.UpdateReferenceAtlas();
        this.heroEquipmentAtlas.UpdateReferenceAtlas();
    }

    public static Texture2D GetWallsTexture(int level)
    {
        // Only an SD atlas type selects the SD folder; any other type uses HD.
        Atlas.AtlasType atlasType = Atlas.GetAtlasType();

        string path = "Textures/Compressable Textures/Walls/{Res}/walls_";

        if (atlasType == Atlas.AtlasType.SD)
        {
            path = path.Replace("{Res}", "SD");
        }
        else {
            path = path.Replace("{Res}", "HD");
        }

        // Levels map to texture numbers in bands of five: level 3 gives walls_1, 12 gives walls_3,
        // exactly 20 gives walls_5, and 21 or higher gives walls_6. Negative levels fall into the
        // first band.
        if (level < 5)
        {
            path += "1";
        }
        else if (level >= 5 && level < 10)
        {
            path += "2";
        }
        else if (level >= 10 && level < 15)
        {
            path += "3";
        }
        else if (level >= 15 && level < 20)
        {
            path += "4";
        }
        else if (level == 20)
        {
            path += "5";
        }
        else {
            path += "6";
        }
        
        return LoadTexture(path);
    }

    public static Texture2D GetBackgroundUrbanZone()
    {
        string path = "Textures/Compressable Textures/City Background/city_bg_urban";

        return LoadTexture(path);
    }

    public static Texture2D GetBackgroundRuralZone()
    {
        string path = "Textures/Compressable Textures/City Background/city_bg_rural";

        return LoadTexture(path);
    }

    public static Texture2D GetOnboardingChick()
    {
        // The path uses the numeric value of PlayerSide; for example, a side with value 1 loads
        // "1_adviser".
        string path = "Textures/Compressable Textures/Onboarding/Adviser/" + (int)Game.Instance.User.PlayerSide + "_adviser";

        return LoadTexture(path);
    }
    
    public static Texture2D GetLanravexLogo()
    {
        string path = "Textures/Compressable Textures/LanravexLogo/HD/lanravex_logo";

        return LoadTexture(path);
    }
    
    public static Texture2D GetInviteFriends()
	{
        return LoadTexture("Textures/Compressable Textures/Collect Gold/invite_friends");
    }

    public static Texture2D GetGiftFriends()
	{
        return LoadTexture("Textures/Compressable Textures/Collect Gold/gift_friends");
    }
	
	public static Texture2D GetSplashScreen()
	{
        return LoadTexture("Textures/Splash Screen/splash_screen_mobile");
    }
    
    public static Texture2D GetSplashScreenKorea()
	{
        return LoadTexture("Textures/Splash Screen/Korea/splash_screen_korea");
    }

    /// <summary>
    /// Tries an imported Texture2D at the path first. Failing that, it decodes the raw bytes of a
    /// TextAsset with LoadImage, which resizes the 1x1 placeholder to the image. Returns null when
    /// neither asset exists, and a decoded texture is a new object on every call.
    /// </summary>
    public static Texture2D LoadTexture(string path)
    {
        Texture2D tex2d = Resources.Load(path, typeof(Texture2D)) as Texture2D;

        if (tex2d != null)
        {
            return tex2d;
        }

        TextAsset texAsset = Resources.Load(path, typeof(TextAsset)) as TextAsset;
        if (texAsset != null)
        {
            bool isJpg = File.Exists("Assets/Resources/" + path + "IsJpg.txt");
			
            Texture2D tex;
            if (isJpg)
            {
                tex = new Texture2D(1, 1, TextureFormat.RGB24, false);
            }
            else
            {
                tex = new Texture2D(1, 1, TextureFormat.RGB24, false);
            }
            tex.LoadImage(texAsset.bytes);
            return tex;
        }


        return null;
    }
}
