// Replacement for NGUI's sprites, textures, atlases and fonts: keeps the values and does the work without drawing.
using System.Collections.Generic;
using UnityEngine;

/// <summary>Base of the image widgets: how the image fills the rectangle.</summary>
public abstract class UIBasicSprite : UIWidget
{
	public enum Type { Simple, Sliced, Tiled, Filled, Advanced }

	[SerializeField] Type mType = Type.Simple;
	[SerializeField] float mFillAmount = 1f;

	public Type type { get { return mType; } set { mType = value; } }

	/// <summary>Filled part, 0..1.</summary>
	public float fillAmount { get { return mFillAmount; } set { mFillAmount = Mathf.Clamp01(value); } }
}

/// <summary>An image taken by name from an atlas.</summary>
public class UISprite : UIBasicSprite
{
	UIAtlas mAtlas;
	[SerializeField] string mSpriteName = "";

	public UIAtlas atlas { get { return mAtlas; } set { mAtlas = value; } }

	public string spriteName { get { return mSpriteName; } set { mSpriteName = value ?? ""; } }

	/// <summary>Sizes the widget to the sprite's size in the atlas (when the atlas has it).</summary>
	public override void MakePixelPerfect ()
	{
		base.MakePixelPerfect();
		UISpriteData sp = atlas != null ? atlas.GetSprite(mSpriteName) : null;
		if (sp != null && (type == Type.Simple || type == Type.Filled)) SetDimensions(sp.width, sp.height);
	}
}

/// <summary>A widget showing a whole texture.</summary>
public class UITexture : UIBasicSprite
{
	Texture mTexture;

	public Texture mainTexture { get { return mTexture; } set { mTexture = value; } }

	public override void MakePixelPerfect ()
	{
		base.MakePixelPerfect();
		if (mTexture != null && (type == Type.Simple || type == Type.Filled)) SetDimensions(mTexture.width, mTexture.height);
	}
}

/// <summary>A widget showing a Unity sprite.</summary>
public class UI2DSprite : UIBasicSprite
{
	Sprite mSprite;

	public Sprite sprite2D { get { return mSprite; } set { mSprite = value; } }
}

/// <summary>A named rectangle of an atlas texture.</summary>
public class UISpriteData
{
	public string name = "Sprite";
	public int x, y, width, height;
}

/// <summary>A set of named sprites on one material; a replacement atlas answers for it when set.</summary>
public class UIAtlas : MonoBehaviour
{
	public Material material;
	public List<UISpriteData> spriteList = new List<UISpriteData>();
	UIAtlas mReplacement;

	public UIAtlas replacement { get { return mReplacement; } set { mReplacement = value != this ? value : null; } }

	public Material spriteMaterial
	{
		get { return mReplacement != null ? mReplacement.spriteMaterial : material; }
		set { if (mReplacement != null) mReplacement.spriteMaterial = value; else material = value; }
	}

	/// <summary>The sprite of that name, or null when the atlas has none.</summary>
	public UISpriteData GetSprite (string name)
	{
		if (mReplacement != null) return mReplacement.GetSprite(name);
		if (string.IsNullOrEmpty(name)) return null;
		foreach (UISpriteData sp in spriteList)
			if (sp.name == name) return sp;
		return null;
	}
}

/// <summary>A bitmap font (labels only keep a reference to it).</summary>
public class UIFont : MonoBehaviour
{
}

/// <summary>Cycles the sprite on this object through the atlas sprites whose names start with namePrefix.</summary>
public class UISpriteAnimation : MonoBehaviour
{
	public int framesPerSecond = 30;
	public bool loop = true;
	string mPrefix = "";
	UISprite mSprite;
	readonly List<string> mNames = new List<string>();
	float mDelta;
	int mIndex;

	public string namePrefix { get { return mPrefix; } set { if (mPrefix != value) { mPrefix = value; RebuildSpriteList(); } } }

	void Start () { RebuildSpriteList(); }

	void Update ()
	{
		if (mNames.Count < 2 || framesPerSecond <= 0) return;
		mDelta += Time.unscaledDeltaTime;
		float rate = 1f / framesPerSecond;
		while (rate < mDelta)
		{
			mDelta -= rate;
			if (++mIndex >= mNames.Count) { mIndex = 0; if (!loop) { enabled = false; return; } }
			mSprite.spriteName = mNames[mIndex];
		}
	}

	void RebuildSpriteList ()
	{
		if (mSprite == null) mSprite = GetComponent<UISprite>();
		mNames.Clear();
		mIndex = 0;
		if (mSprite == null || mSprite.atlas == null) return;
		UIAtlas atlas = mSprite.atlas;
		while (atlas.replacement != null) atlas = atlas.replacement;
		foreach (UISpriteData sp in atlas.spriteList)
			if (string.IsNullOrEmpty(mPrefix) || sp.name.StartsWith(mPrefix)) mNames.Add(sp.name);
		mNames.Sort(string.CompareOrdinal);
		if (mNames.Count > 0) mSprite.spriteName = mNames[0];
	}
}
