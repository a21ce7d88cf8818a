/*
 * Applies the same end-of-frame height fitting as UIGridWrappingHeight, but uses maxPerLine and
 * cellHeight exactly as set on the grid instead of measuring the first child.
 */
using UnityEngine;
using System.Collections;

/// <summary>
/// this script changes the widget size.height to the number of rows in the grid times the cell's height.
/// </summary>
[RequireComponent(typeof(UIWidget))]
public class UIGridWrappingHeightNoUpdate : UIGrid {

    void Start()
    {
        UpdateWidgetHeight();
        base.Start();
    }

    [ContextMenu("Execute")]
    public override void Reposition()
    {
        UpdateWidgetHeight();
        base.Reposition();
    }

    private void UpdateWidgetHeight()
    {
        // The coroutine is started by name and resumes at the frame's end, so the resize happens
        // after base.Reposition in the same frame.
        StartCoroutine("IUpdateHeight");
    }

    IEnumerator IUpdateHeight()
    {
        yield return new WaitForEndOfFrame();
        if (GetChildList().Count > maxPerLine)
        {
            GetComponent<UIWidget>().SetDimensions(GetComponent<UIWidget>().width, (int)(((GetChildList().Count + maxPerLine - 1) / maxPerLine) * cellHeight));
        }
        else
        {
            GetComponent<UIWidget>().SetDimensions(GetComponent<UIWidget>().width, (int)(cellHeight));
        }
    }

}
