/*
 * Loads an NGUI atlas from Resources when the component is enabled, points the UISprite on the
 * same object at it, and registers it with BufferedAssetManager so that instances sharing the
 * atlas keep a common reference count. OnEnable caches the UISprite and UISpriteAnimation, then
 * Setup asks DynamicAtlases for the Atlas wrapper of selectedAtlas and takes its SD or HD path.
 * Load chooses a blocking load or a coroutine load by loadAsync, and both end in LoadingFinished.
 * OnDisable reverses this by releasing the count and clearing the sprite's atlas.
 */
using UnityEngine;
using System.Collections;

public class MemoryManagedUISprite : MonoBehaviour {

	private UISprite loadedSprite;

	private UISpriteAnimation spriteAnimation;
	
	public DynamicAtlases.Type selectedAtlas;
	public string spriteName;

	public bool loadAsync;
	public bool playUISpriteAnimation;
	public bool callGcOnDisable;
	public bool callUnloadUnusedAssets = true;
 
	private string assetPath;
	
	public void OnEnable()
	{
		loadedSprite = GetComponent<UISprite>();
		spriteAnimation = GetComponent<UISpriteAnimation>();
		Setup();
	}

	//! setups memory managed sprite load
	public void Setup() {
		if (loadedSprite != null) {
			Atlas dynamicAtlas = DynamicAtlases.GetDynamicAtlas(selectedAtlas);
			if (dynamicAtlas != null)
				Load (dynamicAtlas.GetAccordingQualityAtlas ());
			else
				Debug.LogWarning("Atlas empty: " + selectedAtlas.ToString());
		}
		else {
			Debug.LogWarning ("No loaded UITexture");
		}
	}
	
	//! load managment for different kinds of external assets
	private void Load (string path) {
		if (!loadAsync) {
			LoadNormal (path);
		}
		else {
			StartCoroutine (LoadAsync (path));
		}
	}
	
	//! load asset using Resource.Load
	private void LoadNormal (string path) {
		
		UIAtlas atl = (UIAtlas) Resources.Load(path, typeof(UIAtlas));
		
		Material mat = atl != null ? atl.spriteMaterial : null;
		// If the atlas material has no texture, a TextAsset at the same path is read as encoded
		// image bytes and decoded into a new texture; LoadImage resizes the 1x1 texture to the
		// image's size.
		if (mat != null && mat.mainTexture == null)
		{
			TextAsset ta = (TextAsset)Resources.Load(path, typeof(TextAsset));
			if (ta != null)
			{
				Texture2D t = new Texture2D(1, 1, TextureFormat.ARGB32, false);
				t.LoadImage(ta.bytes);
				mat.mainTexture = t;
			}
		}

		if (atl != null) {
			loadedSprite.atlas = atl;
			loadedSprite.spriteName = spriteName;
			
			LoadingFinished (atl);
		}
		else {
			Debug.LogWarning ("atlas null: " + path);
		}
	}
	
	//! load asset using Resource.LoadAsync
	private IEnumerator LoadAsync (string path) {
		ResourceRequest request =  Resources.LoadAsync(path, typeof(UIAtlas));
		
		yield return request;
		UIAtlas atl = request.asset as UIAtlas;
		Material mat = atl != null ? atl.spriteMaterial : null;

		if (mat != null && mat.mainTexture == null)
		{
			TextAsset ta = (TextAsset)Resources.Load(path, typeof(TextAsset));
			if (ta != null)
			{
				Texture2D t = new Texture2D(1, 1, TextureFormat.ARGB32, false);
				t.LoadImage(ta.bytes);
				mat.mainTexture = t;
			}
		}
		if (atl != null)
		{
			loadedSprite.atlas = atl;
			loadedSprite.spriteName = spriteName;
			LoadingFinished (atl);
		}
		else {
			Debug.LogWarning ("atlas null");
		}
	}
	
	/// <summary>
	/// Runs once per successful load, so each enabled instance adds one to the atlas count, which
	/// the Release in OnDisable must balance.
	/// </summary>
	private void LoadingFinished (System.Object atl) {
		if (playUISpriteAnimation) {
			PlayAnimation ();
		}
		
		BufferedAssetManager.Retain(atl, callGcOnDisable, callUnloadUnusedAssets);
	}
	
	private void PlayAnimation () {
		if (spriteAnimation != null) {
			spriteAnimation.enabled = true;
		}
	}
	
	public void OnDisable () {
		StopAllCoroutines ();
		if (spriteAnimation != null) {
			spriteAnimation.enabled = false;
		}
		if (loadedSprite == null) {
			return;
		}
		
		// Release matches entries by reference to the atlas set during loading; the flags passed
		// to Retain decide whether a garbage collection runs when the count reaches zero.
		BufferedAssetManager.Release (loadedSprite.atlas);
		
		// Reset atlas so that any multiple objects referencing the same MemoryManagedSprite script
		// unload their texture reference.
		loadedSprite.atlas = null;
	}
}
