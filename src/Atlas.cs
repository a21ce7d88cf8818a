/*
 * Wraps the Resources paths of the SD and HD versions of an NGUI atlas and picks one by screen
 * size, with static flags that force either choice. Subclasses set the paths in their
 * constructors. Reference is a reference atlas whose replacement is pointed at the loaded atlas,
 * so widgets using Reference switch when a new one loads. UpdateReferenceAtlas loads from
 * Resources, while UpdateReferenceAtlasRemote takes the atlas from an asset bundle through
 * BundleManager.
 */
using System;
using UnityEngine;

public class Atlas {
	
	//! Helper for force SD atlases
	public static bool forceSD = false;
	
	//! Helper for force HD atlases
	public static bool forceHD = false;
	
	//! Helper flag for atlas of type HD or SD
	public enum AtlasType {
		SD,
		HD
	}
	
	//! Reference to the atlas
	[NonSerialized]
	public UIAtlas Reference;
	
	//! HD path
	protected string HD = string.Empty;
	
	//! SD path
	protected string SD = string.Empty;

	//! Get the appropriate AtlasType based on the devices screen size they are playing on
	public static AtlasType GetAtlasType() {
		// forceHD is checked first, so it wins when both flags are set; otherwise a screen at most
		// 500 wide and 850 high gets SD, for example 480x800 gives SD and 540x960 gives HD.
		if (forceHD) {
			return AtlasType.HD;
		}
		
		if (forceSD) {
			return AtlasType.SD;
		}
		
		if (Screen.height <= 850 && Screen.width <= 500) {
			return AtlasType.SD;
		}
		else {
			return AtlasType.HD;
		}
	}
	
	//! Retrieve the resource atlas path by type
	public string GetAccordingQualityAtlas() {
		AtlasType type = GetAtlasType();
		// The subclasses shown set SD and HD to the same path, so for them both atlas types give
		// the same result.
		if (type == AtlasType.SD && SD != null) {
			return SD;
		}
		
		return HD;
	}
	
	public void UpdateReferenceAtlasRemote(string bundleName, string assetName)
	{ 
			// Loads only while the reference has no replacement, so a later call with another
			// bundle asset leaves the first replacement in place.
			if(Reference.replacement == null){
				GameObject go = BundleManager.Instance.GetAssetFromBundle(bundleName, assetName, typeof(GameObject)) as GameObject;
				UIAtlas atl = go != null ? go.GetComponent<UIAtlas>() : null;
				if (atl != null)
				{
					Material mat = atl.spriteMaterial;
					if (mat.mainTexture == null)
					{
						TextAsset ta = BundleManager.Instance.GetAssetFromBundle(bundleName, assetName) as TextAsset;
						Texture2D t = new Texture2D(1, 1, TextureFormat.RGBA32, false);
						if (ta != null)
						{
							t.LoadImage(ta.bytes);
							mat.mainTexture = t;
						}
					}
                    Reference.replacement = atl;
                    atl = null;
				}
				else
				{
					Debug.LogError ("Asset not found: " + bundleName + " | " + assetName);
				}
			}
	}
	
	//! Update reference to the currect loaded atlas and make it's name consistent with the accompanying sprite visuals from SD to HD upscale
	public void UpdateReferenceAtlas() {
		string assetPath = GetAccordingQualityAtlas ();
        Debug.Log("------------ updating atlas " + assetPath);
        // Reloads only when a replacement exists and its name does not equal the path for the
        // current quality; a reference with no replacement is left as it is.
        if (Reference.replacement != null && !Reference.replacement.name.Equals(assetPath) )
		{
			UIAtlas atl = (UIAtlas) Resources.Load(assetPath, typeof(UIAtlas));
			if (atl != null)
			{
				Material mat = atl.spriteMaterial;
				if (mat.mainTexture == null)
				{
					TextAsset ta = (TextAsset)Resources.Load(assetPath, typeof(TextAsset));
					Texture2D t = new Texture2D(1, 1, TextureFormat.RGBA32, false);
					if (ta != null)
					{
						t.LoadImage(ta.bytes);
						mat.mainTexture = t;
					}
				}

                Reference.replacement = atl;
                atl = null;
            }

            else
            {
                Debug.LogError("XXXXX ---------- Atlas not found:" + assetPath);
            }
			
			
		}
	}

	
}

public class Hero1Atlas : Atlas {
    public Hero1Atlas()
    {
        this.SD = this.HD = "Atlases/Dynamic Atlases/Heros/Hero 1/HD/Hero1-HD";
    }
}

public class HeroLevelUpAtlas : Atlas {
    public HeroLevelUpAtlas()
    {
        this.SD = this.HD = "Atlases/Dynamic Atlases/Heros/Hero Level Up/HD/HeroLevelUpAtlas-HD";
    }
}

public class BuildingScaffoldAtlas : Atlas {
    public BuildingScaffoldAtlas()
    {
        this.SD = this.HD = "Atlases/Dynamic Atlases/Building Scaffold/HD/BuildingScaffold-HD";
    }
}

public class ReportCardsAtlas : Atlas {
    public ReportCardsAtlas()
    {
        this.SD = this.HD = "Atlases/Dynamic Atlases/ReportCards/HD/ReportCards-HD";
    }
}
