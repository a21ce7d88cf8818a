// Replacement for NGUI's UIRect and UIWidget: keeps the values and does the work without drawing.
using UnityEngine;

/// <summary>
/// Base of widgets and panels: four anchors that tie the rectangle's sides to other objects, updated
/// on enable or every frame; positions are plain local values (no rotation).
/// </summary>
public abstract class UIRect : MonoBehaviour
{
	public enum AnchorUpdate { OnEnable, OnUpdate, OnStart }

	[System.Serializable]
	public class AnchorPoint
	{
		public Transform target;
		public float relative = 0f;
		public int absolute = 0;
		internal UIRect rect;
		internal Transform cachedFor;

		public AnchorPoint () { }
		public AnchorPoint (float relative) { this.relative = relative; }

		public void Set (float relative, float absolute)
		{
			this.relative = relative;
			this.absolute = Mathf.FloorToInt(absolute + 0.5f);
		}

		public void Set (Transform target, float relative, float absolute)
		{
			this.target = target;
			Set(relative, absolute);
		}
	}

	public AnchorPoint leftAnchor = new AnchorPoint();
	public AnchorPoint rightAnchor = new AnchorPoint(1f);
	public AnchorPoint bottomAnchor = new AnchorPoint();
	public AnchorPoint topAnchor = new AnchorPoint(1f);
	public AnchorUpdate updateAnchors = AnchorUpdate.OnUpdate;

	public GameObject cachedGameObject { get { return gameObject; } }
	public Transform cachedTransform { get { return transform; } }

	public abstract float alpha { get; set; }

	/// <summary>Corners in the rect's own space: bottom-left, top-left, top-right, bottom-right.</summary>
	public abstract Vector3[] localCorners { get; }

	public bool isAnchored { get { return leftAnchor.target || rightAnchor.target || bottomAnchor.target || topAnchor.target; } }

	/// <summary>The space the anchored sides are computed in (the parent for widgets).</summary>
	protected virtual Transform anchorSpace { get { return transform.parent; } }

	/// <summary>Applies the sides computed from the anchors (in <see cref="anchorSpace"/>).</summary>
	protected abstract void OnAnchor (float left, float bottom, float right, float top);

	protected virtual void OnEnable ()
	{
		if (updateAnchors == AnchorUpdate.OnEnable) UpdateAnchors();
	}

	protected virtual void Start ()
	{
		if (updateAnchors != AnchorUpdate.OnUpdate) UpdateAnchors();
	}

	protected virtual void Update ()
	{
		if (updateAnchors == AnchorUpdate.OnUpdate) UpdateAnchors();
	}

	/// <summary>Forgets the rects looked up on the anchor targets.</summary>
	public void ResetAnchors ()
	{
		leftAnchor.cachedFor = rightAnchor.cachedFor = bottomAnchor.cachedFor = topAnchor.cachedFor = null;
		leftAnchor.rect = rightAnchor.rect = bottomAnchor.rect = topAnchor.rect = null;
	}

	public void ResetAndUpdateAnchors ()
	{
		ResetAnchors();
		UpdateAnchors();
	}

	/// <summary>Moves and sizes the rect so its anchored sides sit where their targets say.</summary>
	public void UpdateAnchors ()
	{
		if (!isAnchored) return;
		Transform space = anchorSpace;
		Vector3[] c = localCorners;
		Vector3 bl = NGUIMath.ToSpace(transform, space, c[0]);
		Vector3 tr = NGUIMath.ToSpace(transform, space, c[2]);
		float lt = Side(leftAnchor, space, true, bl.x);
		float rt = Side(rightAnchor, space, true, tr.x);
		float bt = Side(bottomAnchor, space, false, bl.y);
		float tt = Side(topAnchor, space, false, tr.y);
		OnAnchor(lt, bt, rt, tt);
	}

	static float Side (AnchorPoint a, Transform space, bool horizontal, float current)
	{
		if (a.target == null) return current;
		if (a.cachedFor != a.target) { a.rect = a.target.GetComponent<UIRect>(); a.cachedFor = a.target; }
		Vector3 lo = Vector3.zero, hi = Vector3.zero;
		if (a.rect != null) { Vector3[] tc = a.rect.localCorners; lo = tc[0]; hi = tc[2]; }
		lo = NGUIMath.FromWorld(space, NGUIMath.ToSpace(a.target, null, lo));
		hi = NGUIMath.FromWorld(space, NGUIMath.ToSpace(a.target, null, hi));
		return (horizontal ? Mathf.Lerp(lo.x, hi.x, a.relative) : Mathf.Lerp(lo.y, hi.y, a.relative)) + a.absolute;
	}

	/// <summary>Anchors all four sides to go's rect with the given pixel offsets.</summary>
	public void SetAnchor (GameObject go, int left, int bottom, int right, int top)
	{
		Transform t = go != null ? go.transform : null;
		leftAnchor.Set(t, 0f, left);
		rightAnchor.Set(t, 1f, right);
		bottomAnchor.Set(t, 0f, bottom);
		topAnchor.Set(t, 1f, top);
		ResetAndUpdateAnchors();
	}
}

/// <summary>A rectangle of width × height around its pivot, with a color and a depth.</summary>
public class UIWidget : UIRect
{
	public enum Pivot { TopLeft, Top, TopRight, Left, Center, Right, BottomLeft, Bottom, BottomRight }
	public enum AspectRatioSource { Free, BasedOnWidth, BasedOnHeight }

	[SerializeField] Color mColor = Color.white;
	[SerializeField] Pivot mPivot = Pivot.Center;
	[SerializeField] int mWidth = 100;
	[SerializeField] int mHeight = 100;
	[SerializeField] int mDepth = 0;

	public AspectRatioSource keepAspectRatio = AspectRatioSource.Free;

	public Color color { get { return mColor; } set { mColor = value; } }

	public override float alpha { get { return mColor.a; } set { Color c = mColor; c.a = value; mColor = c; } }

	public Pivot pivot { get { return mPivot; } set { mPivot = value; } }

	public int depth { get { return mDepth; } set { mDepth = value; } }

	public int width { get { return mWidth; } set { mWidth = Mathf.Max(value, 2); } }

	public int height { get { return mHeight; } set { mHeight = Mathf.Max(value, 2); } }

	/// <summary>Shown: enabled, active in the hierarchy and not fully transparent.</summary>
	public bool isVisible { get { return enabled && gameObject.activeInHierarchy && mColor.a > 0.001f; } }

	public override Vector3[] localCorners
	{
		get
		{
			Vector2 po = NGUIMath.GetPivotOffset(mPivot);
			float x0 = -po.x * mWidth, y0 = -po.y * mHeight, x1 = x0 + mWidth, y1 = y0 + mHeight;
			return new[] { new Vector3(x0, y0), new Vector3(x0, y1), new Vector3(x1, y1), new Vector3(x1, y0) };
		}
	}

	public Vector3[] worldCorners
	{
		get
		{
			Vector3[] c = localCorners;
			for (int i = 0; i < 4; ++i) c[i] = NGUIMath.ToSpace(transform, null, c[i]);
			return c;
		}
	}

	public void SetDimensions (int w, int h)
	{
		width = w;
		height = h;
	}

	/// <summary>Sizes the widget to its content's native size (sprites and textures override this).</summary>
	public virtual void MakePixelPerfect ()
	{
		Vector3 pos = transform.localPosition;
		transform.localPosition = new Vector3(Mathf.Round(pos.x), Mathf.Round(pos.y), Mathf.Round(pos.z));
	}

	protected override void OnAnchor (float left, float bottom, float right, float top)
	{
		Vector2 po = NGUIMath.GetPivotOffset(mPivot);
		Vector3 pos = transform.localPosition;
		transform.localPosition = new Vector3(Mathf.Lerp(left, right, po.x), Mathf.Lerp(bottom, top, po.y), pos.z);
		width = Mathf.FloorToInt(right - left + 0.5f);
		height = Mathf.FloorToInt(top - bottom + 0.5f);
	}
}
