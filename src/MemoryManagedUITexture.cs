/*
 * Fills an NGUI UITexture from TextureHandler when the object is enabled, choosing the getter by
 * the selectedTexture enum, and can clear the texture again on disable. A texture is only fetched
 * while the widget has none, so a texture set in the inspector or kept from an earlier enable
 * stays in place. When a getter returns null, a warning is logged and the widget stays empty.
 */
using UnityEngine;

public class MemoryManagedUITexture : MonoBehaviour {

	private UITexture loadedUITexture;
	public TextureLoaded selectedTexture;
	public bool callResourcesUnloadOnDisable = true;
	public bool callGcOnDisable;
	public bool clearMainTextureOnDisable = true;

	public static int collectGeneration = -1;
	
	public enum TextureLoaded {
		None,
		Onboarding_Chick,
		CityBackgroundUrban,
		CityBackgroundRural,
		LanravexLogo,
		InviteFriends,
		GiftFriends
	}
	
	public void OnEnable()
	{
		loadedUITexture = GetComponent<UITexture>();
		
		if (loadedUITexture != null && loadedUITexture.mainTexture == null) {
			
			if(selectedTexture == TextureLoaded.Onboarding_Chick)
			{
				Texture2D tex  = TextureHandler.GetOnboardingChick();
				if(tex != null)
				{
					loadedUITexture.mainTexture = tex;
					// Only the onboarding chick is resized to its native pixel size; the aspect
					// source is set to Free first so MakePixelPerfect can set width and height
					// independently.
					loadedUITexture.keepAspectRatio = UIWidget.AspectRatioSource.Free;
					loadedUITexture.MakePixelPerfect();
				}
				else
				{
					Debug.LogWarning("texture null");
				}
			}
			if(selectedTexture == TextureLoaded.CityBackgroundUrban)
			{
				Texture2D tex  = TextureHandler.GetBackgroundUrbanZone();
				if(tex != null)
				{
					loadedUITexture.mainTexture = tex;
				}
				else
				{
					Debug.LogWarning("texture null");
				}
			}

			if(selectedTexture == TextureLoaded.CityBackgroundRural)
			{
				Texture2D tex  = TextureHandler.GetBackgroundRuralZone();
				if(tex != null)
				{
					loadedUITexture.mainTexture = tex;
				}
				else
				{
					Debug.LogWarning("texture null");
				}
			}

			if(selectedTexture == TextureLoaded.LanravexLogo)
			{
				Texture2D tex  = TextureHandler.GetLanravexLogo();
				if(tex != null)
				{
					loadedUITexture.mainTexture = tex;
				}
				else
				{
					Debug.LogWarning("texture null");
				}
			}
			if(selectedTexture == TextureLoaded.InviteFriends)
			{
				Texture2D tex  = TextureHandler.GetInviteFriends();
				if(tex != null)
				{
					loadedUITexture.mainTexture = tex;
				}
				else
				{
					Debug.LogWarning("texture null");
				}
			}
			if(selectedTexture == TextureLoaded.GiftFriends)
			{
				Texture2D tex  = TextureHandler.GetGiftFriends();
				if(tex != null)
				{
					loadedUITexture.mainTexture = tex;
				}
				else
				{
					Debug.LogWarning("texture null");
				}
			}
		}
	}

	
	//! Release textures based on flags
	public void OnDisable () {

		if (loadedUITexture != null && loadedUITexture.mainTexture != null) {
			// With clearMainTextureOnDisable off, the texture stays assigned, and the next
			// OnEnable then skips loading because mainTexture is not null.
			if (clearMainTextureOnDisable) {
				loadedUITexture.mainTexture = null;	
			}
		}

		if (callGcOnDisable) {
			// GetTotalMemory(true) forces a collection before it reports, so with callGcOnDisable
			// set each of these lines runs a collection as well as logging.
			Debug.Log ("Memory used before: " + System.GC.GetTotalMemory (true));
			if (callResourcesUnloadOnDisable) {
				Resources.UnloadUnusedAssets ();
			}
			Debug.Log ("Memory used after: " + System.GC.GetTotalMemory (true));
		} else if (callResourcesUnloadOnDisable) {
			Resources.UnloadUnusedAssets ();
		}
	}
}
