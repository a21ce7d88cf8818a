// Replacement for NGUI's UIScrollView, UIDragScrollView, UICenterOnChild, UICenterOnClick, SpringPanel and SpringPosition: keeps the values and does the work without drawing.
using UnityEngine;

/// <summary>
/// Scrolls its content by moving its transform and shifting its panel's clip offset the opposite
/// way; the content's size is the bounds of the widgets under it.
/// </summary>
public class UIScrollView : MonoBehaviour
{
	public enum Movement { Horizontal, Vertical, Unrestricted }
	public enum DragEffect { None, Momentum, MomentumAndSpring }

	/// <summary>The client's scroll views are mostly vertical lists, so that is the default here.</summary>
	public Movement movement = Movement.Vertical;
	public DragEffect dragEffect = DragEffect.MomentumAndSpring;
	const float scrollWheelFactor = 0.25f;

	UIPanel mPanel;

	public UIPanel panel { get { if (mPanel == null) mPanel = GetComponent<UIPanel>(); return mPanel; } }

	public GameObject cachedGameObject { get { return gameObject; } }
	public Transform cachedTransform { get { return transform; } }

	public bool canMoveHorizontally { get { return movement == Movement.Horizontal || movement == Movement.Unrestricted; } }
	public bool canMoveVertically { get { return movement == Movement.Vertical || movement == Movement.Unrestricted; } }

	/// <summary>Bounds of the content's widgets in this object's space.</summary>
	public Bounds bounds { get { return NGUIMath.CalculateRelativeWidgetBounds(transform, transform, false); } }

	/// <summary>Moves the content back to its start (top-left).</summary>
	public void ResetPosition ()
	{
		if (!gameObject.activeInHierarchy) return;
		SetDragAmount(0f, 0f, false);
		SetDragAmount(0f, 0f, true);
	}

	/// <summary>Places the view at x, y (0..1) across the part of the content that does not fit.</summary>
	public void SetDragAmount (float x, float y, bool updateScrollbars)
	{
		UIPanel p = panel;
		if (p == null) return;
		Bounds b = bounds;
		if (b.min.x == b.max.x || b.min.y == b.max.y) return;
		Vector4 clip = p.finalClipRegion;
		float hx = clip.z * 0.5f, hy = clip.w * 0.5f;
		float left = b.min.x + hx, right = b.max.x - hx;
		float bottom = b.min.y + hy, top = b.max.y - hy;
		float ox = Mathf.Lerp(left, right, x);
		float oy = Mathf.Lerp(top, bottom, y);
		if (!updateScrollbars)
		{
			Vector3 pos = transform.localPosition;
			if (canMoveHorizontally) pos.x += clip.x - ox;
			if (canMoveVertically) pos.y += clip.y - oy;
			transform.localPosition = pos;
		}
		Vector2 co = p.clipOffset;
		Vector4 cr = p.baseClipRegion;
		if (canMoveHorizontally) co.x = ox - cr.x;
		if (canMoveVertically) co.y = oy - cr.y;
		p.clipOffset = co;
	}

	/// <summary>In NGUI this syncs the view with its scroll bars; these views have none, so nothing moves.</summary>
	public void UpdatePosition () { }

	/// <summary>In NGUI this sets the scroll bars from the view; these views have none.</summary>
	public void UpdateScrollbars () { }

	public void UpdateScrollbars (bool recalculateBounds) { }

	/// <summary>Moves the content and shifts the clip offset the opposite way.</summary>
	public void MoveRelative (Vector3 relative)
	{
		transform.localPosition += relative;
		UIPanel p = panel;
		if (p == null) return;
		Vector2 co = p.clipOffset;
		co.x -= relative.x;
		co.y -= relative.y;
		p.clipOffset = co;
	}

	/// <summary>A scroll-wheel step: a positive delta scrolls towards the top (or left) at once.</summary>
	public void Scroll (float delta)
	{
		if (!enabled || !gameObject.activeInHierarchy) return;
		float pixels = delta * scrollWheelFactor * 200f;
		if (canMoveVertically) MoveRelative(new Vector3(0f, -pixels, 0f));
		else if (canMoveHorizontally) MoveRelative(new Vector3(pixels, 0f, 0f));
	}

	/// <summary>Moves the content back inside the clip region if it left it; true when it had to.</summary>
	public bool RestrictWithinBounds (bool instant)
	{
		UIPanel p = panel;
		if (p == null) return false;
		Bounds b = bounds;
		Vector4 cr = p.finalClipRegion;
		Vector2 minArea = new Vector2(cr.x - cr.z * 0.5f, cr.y - cr.w * 0.5f);
		Vector2 maxArea = new Vector2(cr.x + cr.z * 0.5f, cr.y + cr.w * 0.5f);
		float dx = (b.max.x - b.min.x) - (maxArea.x - minArea.x);
		float dy = (b.max.y - b.min.y) - (maxArea.y - minArea.y);
		if (dx > 0f) { minArea.x -= dx; maxArea.x += dx; }
		if (dy > 0f) { minArea.y -= dy; maxArea.y += dy; }
		Vector3 c = Vector3.zero;
		if (b.min.x < minArea.x) c.x += minArea.x - b.min.x;
		if (b.max.x > maxArea.x) c.x -= b.max.x - maxArea.x;
		if (b.min.y < minArea.y) c.y += minArea.y - b.min.y;
		if (b.max.y > maxArea.y) c.y -= b.max.y - maxArea.y;
		if (!canMoveHorizontally) c.x = 0f;
		if (!canMoveVertically) c.y = 0f;
		if (c.sqrMagnitude <= 0.1f) return false;
		if (!instant && dragEffect == DragEffect.MomentumAndSpring) SpringPanel.Begin(gameObject, transform.localPosition + c, 8f);
		else MoveRelative(c);
		return true;
	}
}

/// <summary>Lets drags on this object scroll a scroll view.</summary>
public class UIDragScrollView : MonoBehaviour
{
	public UIScrollView scrollView;
}

/// <summary>Springs the scroll view above it so a child sits at the view's center.</summary>
public class UICenterOnChild : MonoBehaviour
{
	public delegate void OnCenterCallback(GameObject centeredObject);

	public float springStrength = 8f;
	public SpringPanel.OnFinished onFinished;
	public OnCenterCallback onCenter;

	UIScrollView mScrollView;
	GameObject mCenteredObject;

	void Start () { Recenter(); }

	void OnEnable () { if (mScrollView != null) Recenter(); }

	UIPanel FindPanel ()
	{
		if (mScrollView == null) mScrollView = NGUITools.FindInParents<UIScrollView>(gameObject);
		return mScrollView != null ? mScrollView.panel : null;
	}

	/// <summary>Centers on the active child nearest to the view's center.</summary>
	public void Recenter ()
	{
		UIPanel p = FindPanel();
		if (p == null) return;
		Vector4 cr = p.finalClipRegion;
		Vector3 center = new Vector3(cr.x, cr.y, 0f);
		float min = float.MaxValue;
		Transform closest = null;
		for (int i = 0; i < transform.childCount; ++i)
		{
			Transform t = transform.GetChild(i);
			if (!t.gameObject.activeInHierarchy) continue;
			Vector3 d = NGUIMath.ToSpace(t, p.transform, Vector3.zero) - center;
			d.z = 0f;
			if (d.sqrMagnitude < min) { min = d.sqrMagnitude; closest = t; }
		}
		CenterOn(closest);
	}

	/// <summary>Springs the view so target is centered, then reports it through onCenter.</summary>
	public void CenterOn (Transform target)
	{
		UIPanel p = FindPanel();
		if (target != null && p != null)
		{
			mCenteredObject = target.gameObject;
			Vector4 cr = p.finalClipRegion;
			Vector3 offset = NGUIMath.ToSpace(target, p.transform, Vector3.zero) - new Vector3(cr.x, cr.y, 0f);
			if (!mScrollView.canMoveHorizontally) offset.x = 0f;
			if (!mScrollView.canMoveVertically) offset.y = 0f;
			offset.z = 0f;
			SpringPanel.Begin(p.gameObject, p.transform.localPosition - offset, springStrength).onFinished = onFinished;
		}
		else mCenteredObject = null;
		if (onCenter != null) onCenter(mCenteredObject);
	}
}

/// <summary>A click centers this object in the scroll view above it.</summary>
public class UICenterOnClick : MonoBehaviour
{
	public void OnClick ()
	{
		UICenterOnChild center = NGUITools.FindInParents<UICenterOnChild>(gameObject);
		if (center != null && center.enabled) center.CenterOn(transform);
	}
}

/// <summary>Moves a panel towards a target local position over frames, shifting its clip offset with it.</summary>
public class SpringPanel : MonoBehaviour
{
	public delegate void OnFinished();

	public static SpringPanel current;

	public Vector3 target = Vector3.zero;
	public float strength = 10f;
	public OnFinished onFinished;

	void Update ()
	{
		Vector3 before = transform.localPosition;
		Vector3 after = Vector3.Lerp(before, target, NGUIMath.SpringFactor(strength, Time.unscaledDeltaTime));
		bool done = (after - target).sqrMagnitude < 0.01f;
		if (done) { after = target; enabled = false; }
		transform.localPosition = after;
		UIPanel[] ps = GetComponents<UIPanel>();
		UIPanel p = ps.Length > 0 ? ps[0] : null;
		if (p != null)
		{
			Vector2 co = p.clipOffset;
			co.x -= after.x - before.x;
			co.y -= after.y - before.y;
			p.clipOffset = co;
		}
		if (done && onFinished != null)
		{
			current = this;
			try { onFinished(); }
			finally { current = null; }
		}
	}

	public static SpringPanel Begin (GameObject go, Vector3 pos, float strength)
	{
		SpringPanel sp = go.GetComponent<SpringPanel>();
		if (sp == null) sp = go.AddComponent<SpringPanel>();
		sp.target = pos;
		sp.strength = strength;
		sp.onFinished = null;
		sp.enabled = true;
		return sp;
	}
}

/// <summary>Moves an object towards a target local position over frames.</summary>
public class SpringPosition : MonoBehaviour
{
	public delegate void OnFinished();

	public Vector3 target = Vector3.zero;
	public float strength = 10f;
	public OnFinished onFinished;

	void Update ()
	{
		Vector3 after = Vector3.Lerp(transform.localPosition, target, NGUIMath.SpringFactor(strength, Time.unscaledDeltaTime));
		bool done = (after - target).sqrMagnitude < 0.01f;
		if (done) { after = target; enabled = false; }
		transform.localPosition = after;
		if (done && onFinished != null) onFinished();
	}

	public static SpringPosition Begin (GameObject go, Vector3 pos, float strength)
	{
		SpringPosition sp = go.GetComponent<SpringPosition>();
		if (sp == null) sp = go.AddComponent<SpringPosition>();
		sp.target = pos;
		sp.strength = strength;
		sp.onFinished = null;
		sp.enabled = true;
		return sp;
	}
}
