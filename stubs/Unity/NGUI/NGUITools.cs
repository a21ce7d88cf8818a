// Replacement for NGUI's NGUITools and NGUIText: keeps the values and does the work without drawing.
using System;
using System.Text;
using UnityEngine;

/// <summary>Helpers for the object hierarchy: adding, activating and destroying children.</summary>
public static class NGUITools
{
	/// <summary>Instantiates the prefab under the parent with a reset local position, rotation and scale.</summary>
	public static GameObject AddChild (GameObject parent, GameObject prefab)
	{
		GameObject go = UnityEngine.Object.Instantiate(prefab);
		if (go != null && parent != null)
		{
			Transform t = go.transform;
			t.SetParent(parent.transform, false);
			t.localPosition = Vector3.zero;
			t.localRotation = Quaternion.identity;
			t.localScale = Vector3.one;
			go.layer = parent.layer;
		}
		return go;
	}

	/// <summary>Activates the object; when all its children are inactive they are activated too (NGUI's compatibility mode).</summary>
	public static void SetActive (GameObject go, bool state)
	{
		if (go == null) return;
		if (state) Activate(go.transform);
		else go.SetActive(false);
	}

	static void Activate (Transform t)
	{
		t.gameObject.SetActive(true);
		for (int i = 0; i < t.childCount; ++i)
			if (t.GetChild(i).gameObject.activeSelf) return;
		for (int i = 0; i < t.childCount; ++i)
			Activate(t.GetChild(i));
	}

	public static void SetActiveChildren (GameObject go, bool state)
	{
		Transform t = go.transform;
		for (int i = 0; i < t.childCount; ++i)
		{
			if (state) Activate(t.GetChild(i));
			else t.GetChild(i).gameObject.SetActive(false);
		}
	}

	public static bool GetActive (GameObject go) { return go != null && go.activeInHierarchy; }

	/// <summary>Deactivates and detaches a game object at once, then destroys it at the end of the frame.</summary>
	public static void Destroy (UnityEngine.Object obj)
	{
		if (obj == null) return;
		GameObject go = obj is Transform ? ((Transform)obj).gameObject : obj as GameObject;
		if (go != null)
		{
			go.transform.SetParent(null);
			UnityEngine.Object.Destroy(go);
		}
		else UnityEngine.Object.Destroy(obj);
	}

	public static void DestroyImmediate (UnityEngine.Object obj)
	{
		if (obj != null) UnityEngine.Object.DestroyImmediate(obj);
	}

	/// <summary>The T on the object or its nearest ancestor that has one.</summary>
	public static T FindInParents<T> (GameObject go) where T : Component
	{
		if (go == null) return null;
		for (Transform t = go.transform; t != null; t = t.parent)
		{
			T[] comps = t.GetComponents<T>();
			if (comps.Length > 0) return comps[0];
		}
		// None in the chain: ask the object itself, as the engine answers for a scene placeholder.
		return go.GetComponent<T>();
	}

	/// <summary>Nothing is cached from the parent chain here (no panels or draw calls), so there is nothing to refresh.</summary>
	public static void MarkParentAsChanged (GameObject go) { }

	/// <summary>No draw calls exist without drawing; the widgets' values are already current.</summary>
	public static void ImmediatelyCreateDrawCalls (GameObject root) { }

	/// <summary>Sizes the object's box collider to its widget.</summary>
	public static void UpdateWidgetCollider (GameObject go)
	{
		if (go == null) return;
		BoxCollider box = go.GetComponent<BoxCollider>();
		UIWidget w = go.GetComponent<UIWidget>();
		if (box == null || w == null) return;
		Vector3[] c = w.localCorners;
		box.center = (c[0] + c[2]) * 0.5f;
		box.size = new Vector3(w.width, w.height, 0f);
	}
}

/// <summary>Text helpers: alignment values and the stripping of NGUI's [..] markup.</summary>
public static class NGUIText
{
	public enum Alignment { Automatic, Left, Center, Right, Justified }

	/// <summary>Length of the markup symbol at index (a color, [-], [b], [url=..], ...), or 0 when there is none.</summary>
	internal static int ParseSymbol (string text, int index)
	{
		if (index >= text.Length || text[index] != '[') return 0;
		int close = text.IndexOf(']', index);
		if (close < 0) return 0;
		string s = text.Substring(index + 1, close - index - 1);
		switch (s)
		{
			case "-": case "b": case "/b": case "i": case "/i": case "u": case "/u": case "s": case "/s":
			case "c": case "/c": case "sub": case "/sub": case "sup": case "/sup": case "/url":
				return s.Length + 2;
		}
		if (s.StartsWith("url=")) return s.Length + 2;
		if (s.Length == 6 || s.Length == 8)
		{
			foreach (char ch in s) if (!Uri.IsHexDigit(ch)) return 0;
			return s.Length + 2;
		}
		return 0;
	}

	public static string StripSymbols (string text)
	{
		if (text == null) return null;
		StringBuilder sb = new StringBuilder(text.Length);
		for (int i = 0; i < text.Length; )
		{
			int n = ParseSymbol(text, i);
			if (n > 0) { i += n; continue; }
			sb.Append(text[i++]);
		}
		return sb.ToString();
	}
}

/// <summary>Geometry helpers used by layouts and springs (positions as plain values, no rotation).</summary>
internal static class NGUIMath
{
	/// <summary>Pivot as a 0..1 offset: x from the left, y from the bottom.</summary>
	public static Vector2 GetPivotOffset (UIWidget.Pivot pv)
	{
		Vector2 v = Vector2.zero;
		if (pv == UIWidget.Pivot.Top || pv == UIWidget.Pivot.Center || pv == UIWidget.Pivot.Bottom) v.x = 0.5f;
		else if (pv == UIWidget.Pivot.TopRight || pv == UIWidget.Pivot.Right || pv == UIWidget.Pivot.BottomRight) v.x = 1f;
		if (pv == UIWidget.Pivot.Left || pv == UIWidget.Pivot.Center || pv == UIWidget.Pivot.Right) v.y = 0.5f;
		else if (pv == UIWidget.Pivot.TopLeft || pv == UIWidget.Pivot.Top || pv == UIWidget.Pivot.TopRight) v.y = 1f;
		return v;
	}

	/// <summary>A point given in t's space, expressed in root's space (walks the local positions and scales up to root).</summary>
	public static Vector3 ToSpace (Transform t, Transform root, Vector3 p)
	{
		for (; t != null && t != root; t = t.parent)
		{
			Vector3 s = t.localScale;
			p = new Vector3(p.x * s.x, p.y * s.y, p.z * s.z) + t.localPosition;
		}
		return p;
	}

	/// <summary>A world point expressed in t's space (inverse of ToSpace with a null root).</summary>
	public static Vector3 FromWorld (Transform t, Vector3 w)
	{
		if (t == null) return w;
		Vector3 o = ToSpace(t, null, Vector3.zero);
		Vector3 s = ToSpace(t, null, Vector3.one) - o;
		return new Vector3(s.x != 0f ? (w.x - o.x) / s.x : 0f, s.y != 0f ? (w.y - o.y) / s.y : 0f, s.z != 0f ? (w.z - o.z) / s.z : 0f);
	}

	/// <summary>Bounds of the widgets under content, in relativeTo's space; zero-sized at the origin when there are none.</summary>
	public static Bounds CalculateRelativeWidgetBounds (Transform relativeTo, Transform content, bool considerInactive)
	{
		UIWidget[] widgets = content.GetComponentsInChildren<UIWidget>(considerInactive);
		bool any = false;
		Vector3 min = Vector3.zero, max = Vector3.zero;
		foreach (UIWidget w in widgets)
		{
			if (!considerInactive && !w.gameObject.activeInHierarchy) continue;
			foreach (Vector3 c in w.localCorners)
			{
				Vector3 p = ToSpace(w.transform, relativeTo, c);
				if (!any) { min = max = p; any = true; continue; }
				min = new Vector3(Mathf.Min(min.x, p.x), Mathf.Min(min.y, p.y), Mathf.Min(min.z, p.z));
				max = new Vector3(Mathf.Max(max.x, p.x), Mathf.Max(max.y, p.y), Mathf.Max(max.z, p.z));
			}
		}
		return new Bounds((min + max) * 0.5f, max - min);
	}

	/// <summary>Frame-rate independent approach of from towards to with the given strength.</summary>
	public static float SpringFactor (float strength, float deltaTime)
	{
		if (deltaTime > 1f) deltaTime = 1f;
		int ms = Mathf.RoundToInt(deltaTime * 1000f);
		return 1f - Mathf.Pow(1f - Mathf.Clamp01(0.001f * strength), ms);
	}
}
