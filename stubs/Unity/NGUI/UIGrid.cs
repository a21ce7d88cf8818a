// Replacement for NGUI's UIGrid and UITable: keeps the values and does the work without drawing.
using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Lays its active children out in cells of cellWidth × cellHeight (maxPerLine per row or column),
/// once at start and on the frame after <see cref="repositionNow"/>, then fires onReposition.
/// </summary>
public class UIGrid : UIWidgetContainer
{
	public delegate void OnReposition();

	public enum Arrangement { Horizontal, Vertical }
	public enum Sorting { None, Alphabetic, Custom }

	/// <summary>The client's grids are mostly vertical lists, so that is the default here.</summary>
	public Arrangement arrangement = Arrangement.Vertical;
	public Sorting sorting = Sorting.None;
	public int maxPerLine = 0;
	public float cellWidth = 200f;
	public float cellHeight = 200f;
	public bool hideInactive = true;
	public OnReposition onReposition;
	public Comparison<Transform> onCustomSort;

	protected bool mReposition = false;

	/// <summary>Lays the children out on the next frame.</summary>
	public bool repositionNow { set { if (value) { mReposition = true; enabled = true; } } }

	/// <summary>
	/// Active children in layout order. A custom sort applies when sorting is Custom, and also when
	/// sorting is None but a sort was set (no scene sets the Custom flag here).
	/// </summary>
	public List<Transform> GetChildList ()
	{
		Transform myTrans = transform;
		List<Transform> list = new List<Transform>();
		for (int i = 0; i < myTrans.childCount; ++i)
		{
			Transform t = myTrans.GetChild(i);
			if (!hideInactive || t.gameObject.activeSelf) list.Add(t);
		}
		if (sorting == Sorting.Alphabetic) Sort(list, SortByName);
		else if (onCustomSort != null) Sort(list, onCustomSort);
		return list;
	}

	/// <summary>Stable sort, so equal children keep their sibling order.</summary>
	internal static void Sort (List<Transform> list, Comparison<Transform> cmp)
	{
		for (int i = 1; i < list.Count; ++i)
		{
			Transform item = list[i];
			int j = i - 1;
			for (; j >= 0 && cmp(list[j], item) > 0; --j) list[j + 1] = list[j];
			list[j + 1] = item;
		}
	}

	public Transform GetChild (int index)
	{
		List<Transform> list = GetChildList();
		return index < list.Count ? list[index] : null;
	}

	public bool RemoveChild (Transform t)
	{
		List<Transform> list = GetChildList();
		if (!list.Remove(t)) return false;
		ResetPosition(list);
		return true;
	}

	public static int SortByName (Transform a, Transform b) { return string.Compare(a.name, b.name); }

	protected virtual void Start ()
	{
		Reposition();
		enabled = false;
	}

	protected virtual void Update ()
	{
		Reposition();
		enabled = false;
	}

	public virtual void Reposition ()
	{
		ResetPosition(GetChildList());
		if (onReposition != null) onReposition();
	}

	protected void ResetPosition (List<Transform> list)
	{
		mReposition = false;
		int x = 0, y = 0;
		foreach (Transform t in list)
		{
			float depth = t.localPosition.z;
			t.localPosition = arrangement == Arrangement.Horizontal
				? new Vector3(cellWidth * x, -cellHeight * y, depth)
				: new Vector3(cellWidth * y, -cellHeight * x, depth);
			if (++x >= maxPerLine && maxPerLine > 0) { x = 0; ++y; }
		}
	}
}

/// <summary>
/// Lays its active children out in columns (or one column), each cell as large as the widgets in
/// it, top to bottom, once at start and on the frame after <see cref="repositionNow"/>.
/// </summary>
public class UITable : UIWidgetContainer
{
	public delegate void OnReposition();

	/// <summary>Cells per row before wrapping; 0 puts all in one row. 1 (a vertical list) is what the client's tables are.</summary>
	public int columns = 1;
	public bool hideInactive = true;
	public OnReposition onReposition;
	public Comparison<Transform> onCustomSort;

	protected bool mReposition = false;

	public bool repositionNow { set { if (value) { mReposition = true; enabled = true; } } }

	/// <summary>Active children in sibling order, or sorted by onCustomSort when set.</summary>
	public List<Transform> GetChildList ()
	{
		Transform myTrans = transform;
		List<Transform> list = new List<Transform>();
		for (int i = 0; i < myTrans.childCount; ++i)
		{
			Transform t = myTrans.GetChild(i);
			if (!hideInactive || t.gameObject.activeSelf) list.Add(t);
		}
		if (onCustomSort != null) UIGrid.Sort(list, onCustomSort);
		return list;
	}

	protected virtual void Start ()
	{
		Reposition();
		enabled = false;
	}

	protected virtual void Update ()
	{
		Reposition();
		enabled = false;
	}

	public virtual void Reposition ()
	{
		mReposition = false;
		List<Transform> ch = GetChildList();
		if (ch.Count > 0) RepositionVariableSize(ch);
		if (onReposition != null) onReposition();
	}

	/// <summary>Column widths and row heights are the largest child bounds in them; cells are top-left aligned.</summary>
	void RepositionVariableSize (List<Transform> children)
	{
		int cols = columns > 0 ? columns : children.Count;
		int rows = (children.Count + cols - 1) / cols;
		Bounds[] b = new Bounds[children.Count];
		float[] colWidth = new float[cols];
		float[] rowHeight = new float[rows];
		for (int i = 0; i < children.Count; ++i)
		{
			Transform t = children[i];
			Bounds cb = NGUIMath.CalculateRelativeWidgetBounds(t, t, !hideInactive);
			Vector3 s = t.localScale;
			cb = new Bounds(new Vector3(cb.center.x * s.x, cb.center.y * s.y, cb.center.z * s.z), new Vector3(cb.size.x * s.x, cb.size.y * s.y, cb.size.z * s.z));
			b[i] = cb;
			colWidth[i % cols] = Mathf.Max(colWidth[i % cols], cb.size.x);
			rowHeight[i / cols] = Mathf.Max(rowHeight[i / cols], cb.size.y);
		}
		float xOffset = 0f, yOffset = 0f;
		for (int i = 0; i < children.Count; ++i)
		{
			Transform t = children[i];
			int x = i % cols, y = i / cols;
			Vector3 pos = t.localPosition;
			pos.x = xOffset - b[i].min.x;
			pos.y = -yOffset - b[i].max.y;
			t.localPosition = pos;
			xOffset += colWidth[x];
			if (x == cols - 1) { xOffset = 0f; yOffset += rowHeight[y]; }
		}
	}
}
