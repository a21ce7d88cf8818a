/*
 * Lays out the active children of this transform in cells of cellWidth by cellHeight, placed
 * relative to one of nine pivots so the block grows from a corner, an edge or the middle.
 * Reposition does all the work. Start runs it once without animation, and Update runs it again
 * only when a reposition was requested. Each of them then disables the component, so nothing runs
 * per frame. After placing the children, any UIScrollView above the grid refreshes its scrollbars.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

/// <summary>
/// Grid-type table that uses pivot points to anchor its elements.
/// </summary>

[AddComponentMenu("Tools/NGUI/Interaction/Grid (Pivot)")]
public class UIGridPivot : UIWidgetContainer
{
    public enum Arrangement
    {
        Horizontal,
        Vertical,
    }

    public enum Pivot
    {
        TopLeft,
        TopCenter,
        TopRight,
        MiddleLeft,
        MiddleCenter,
        MiddleRight,
        BottomLeft,
        BottomCenter,
        BottomRight,
    }

    public Pivot pivot = Pivot.TopLeft;
    public Arrangement arrangement = Arrangement.Horizontal;
    public float cellWidth = 200f;
    public float cellHeight = 200f;
    /// <summary>
    /// Zero keeps every cell on one line; a positive value starts a new row after that many cells.
    /// </summary>
    public int maxPerLine = 0;
    public bool animateSmoothly = false;
    public bool hideInactive = true;
    public bool sorted = false;

    // Whether the grid has already been started
    bool mStarted = false;
    // Whether the grid should be repositioned
    bool mReposition = false;

    /// <summary>
    /// Whether the grid will be repositioned on the next update.
    /// </summary>

    public bool repositionNow { set { if (value) { mReposition = true; enabled = true; } } }

    /// <summary>
    /// Initialize the grid upon start.
    /// </summary>

    void Start ()
	{
        mStarted = true;
        // The saved flag is restored after the first layout, so children snap into place at start
        // and only later layouts animate.
        bool instant = animateSmoothly;
        animateSmoothly = false;
        Reposition();
        animateSmoothly = instant;
        enabled = false;
	}

    /// <summary>
    /// Update, if the grid should be repositioned on the next frame.
    /// </summary>

    void Update ()
    {
        if (mReposition) Reposition();
        enabled = false;
    }

    /// <summary>
    /// Sort the list.
    /// </summary>

    static public int SortByName (Transform a, Transform b) { return string.Compare(a.name, b.name); }

    /// <summary>
    /// Reposition all of the children via a clean sweep.
    /// </summary>
	[ContextMenu("Execute")]
    public void Reposition ()
	{
        // A call made in play mode before Start only sets the flag; the layout Start runs covers
        // it.
        if (Application.isPlaying && !mStarted)
        {
            mReposition = true;
            return;
        }
        mReposition = false;
        Transform t = transform;
        int x = 0, y = 0;
        List<Transform> children = new List<Transform>();
        for (int i = 0; i < t.childCount; i++)
        {
            Transform child = t.GetChild(i);
            if (child)
            {
                if (!hideInactive || NGUITools.GetActive(child.gameObject))
                {
                    children.Add(child);
                }
            }
        }
        if (sorted)
        {
            children.Sort(SortByName);
        }
        // limit drives the centre and right alignment. Without wrapping it is the last index, so 3
        // children give 2.
        int limit = children.Count - 1;
        if (maxPerLine > 0)
        {
            limit = (children.Count > maxPerLine) ? maxPerLine - 1 : children.Count - 1;
        }
        int linesNum = 1;
        if (maxPerLine > 0)
        {
            // The row count rounds up, so 5 children at 3 per line give 2 rows.
            linesNum = (int)Math.Ceiling(children.Count / (double)maxPerLine);
        }

        for (int i = 0, imax = children.Count; i < imax; ++i)
        {
            Transform child = children[i];
            if (!NGUITools.GetActive(child.gameObject) && hideInactive) continue;

            // Only x and y are set; each child keeps its own z depth.
            float depth = child.localPosition.z;
            Vector3 pos = new Vector3(0f, 0f, depth);

            switch (pivot)
            {
                case Pivot.TopLeft:
                case Pivot.TopCenter:
                case Pivot.TopRight:
                    pos.y = -cellHeight * y;
                    break;

                case Pivot.MiddleLeft:
                case Pivot.MiddleCenter:
                case Pivot.MiddleRight:
                    // With 2 rows, row 0 lands half a cellHeight above the origin and row 1 half a
                    // cellHeight below it.
                    pos.y = -cellHeight * (-(linesNum / 2f) + y + 0.5f);
                    break;

                case Pivot.BottomLeft:
                case Pivot.BottomCenter:
                case Pivot.BottomRight:
                    // The last row sits at the origin and earlier rows stack above it, so with 2
                    // rows, row 0 is one cellHeight up.
                    pos.y = -cellHeight * (y + 1 - linesNum);
                    break;

            }

            switch (pivot)
            {
                case Pivot.TopLeft:
                case Pivot.MiddleLeft:
                case Pivot.BottomLeft:
                    pos.x = cellWidth * x;
                    break;
                case Pivot.TopCenter:
                case Pivot.MiddleCenter:
                case Pivot.BottomCenter:
                    // With 3 unwrapped children and a limit of 2, the cells fall at -1, 0 and 1
                    // cellWidth.
                    pos.x = cellWidth * (-(limit / 2f) + x);
                    break;
                case Pivot.TopRight:
                case Pivot.MiddleRight:
                case Pivot.BottomRight:
                    pos.x = cellWidth * (x - limit);
                    break;
            }

            if (animateSmoothly && Application.isPlaying)
            {
                // SpringPosition moves the child toward pos with strength 15 instead of jumping.
                SpringPosition.Begin(child.gameObject, pos, 15f);
            }
            else
            {
                child.localPosition = pos;
            }

            // The column counter wraps only when maxPerLine is positive; otherwise every child
            // stays in row 0.
            if (++x >= maxPerLine && maxPerLine > 0)
            {
                x = 0;
                ++y;
            }
        }

        UIScrollView scrollView = NGUITools.FindInParents<UIScrollView>(gameObject);
        if (scrollView != null) scrollView.UpdateScrollbars(true);
    }
}
