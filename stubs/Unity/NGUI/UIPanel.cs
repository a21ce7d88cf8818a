// Replacement for NGUI's UIPanel, UIRoot and UIAnchor: keeps the values and does the work without drawing.
using UnityEngine;

/// <summary>
/// A group of widgets with an alpha, a depth and a clip region (center and size in the panel's own
/// space, moved by clipOffset when its content scrolls).
/// </summary>
public class UIPanel : UIRect
{
	[SerializeField] float mAlpha = 1f;
	[SerializeField] int mDepth = 0;
	[SerializeField] Vector4 mClipRange = new Vector4(0f, 0f, 300f, 200f);
	[SerializeField] Vector2 mClipOffset = Vector2.zero;

	public override float alpha { get { return mAlpha; } set { mAlpha = Mathf.Clamp01(value); } }

	public int depth { get { return mDepth; } set { mDepth = value; } }

	public Vector4 baseClipRegion { get { return mClipRange; } set { mClipRange = value; } }

	public Vector2 clipOffset { get { return mClipOffset; } set { mClipOffset = value; } }

	/// <summary>The clip region after the clip offset: center x, y and size z, w.</summary>
	public Vector4 finalClipRegion { get { return new Vector4(mClipRange.x + mClipOffset.x, mClipRange.y + mClipOffset.y, mClipRange.z, mClipRange.w); } }

	public float width { get { return mClipRange.z; } }

	public float height { get { return mClipRange.w; } }

	public override Vector3[] localCorners
	{
		get
		{
			Vector4 cr = finalClipRegion;
			float x0 = cr.x - 0.5f * cr.z, y0 = cr.y - 0.5f * cr.w, x1 = x0 + cr.z, y1 = y0 + cr.w;
			return new[] { new Vector3(x0, y0), new Vector3(x0, y1), new Vector3(x1, y1), new Vector3(x1, y0) };
		}
	}

	protected override Transform anchorSpace { get { return transform; } }

	protected override void OnAnchor (float left, float bottom, float right, float top)
	{
		mClipRange = new Vector4(Mathf.Lerp(left, right, 0.5f) - mClipOffset.x, Mathf.Lerp(bottom, top, 0.5f) - mClipOffset.y, right - left, top - bottom);
	}
}

/// <summary>The UI's root: the virtual screen height the UI is laid out for.</summary>
public class UIRoot : MonoBehaviour
{
	public int manualHeight = 720;

	public int activeHeight { get { return manualHeight; } }
}

/// <summary>Keeps an object at a side of the screen or of a widget (nothing is drawn, so only enabling it is used).</summary>
public class UIAnchor : MonoBehaviour
{
}
