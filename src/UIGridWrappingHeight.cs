/*
 * A UIGrid that takes its column count, cell width and cell height from the first child's size
 * before each layout. At the end of the frame it resizes its own widget to fit the rows.
 */
using UnityEngine;
using System.Collections;

/// <summary>
/// this script changes the widget size.height to the number of rows in the grid times the cell's height.
/// </summary>
[RequireComponent(typeof(UIWidget))]
public class UIGridWrappingHeight : UIGrid {

    void Start()
    {
        UpdateMaxPerLine();
        UpdateWidgetHeight();
        base.Start();
    }

    [ContextMenu("Execute")]
    public override void Reposition()
    {
        UpdateMaxPerLine();
        UpdateWidgetHeight();
        base.Reposition();
    }

    private void UpdateMaxPerLine()
    {
        // Without children the current values are kept; the first child must carry a UIWidget and its size stands for every cell.
        if (GetChild(0) == null) return;
        int childrenWidth = GetChild(0).GetComponent<UIWidget>().width;
        int childrenHeight = GetChild(0).GetComponent<UIWidget>().height;
        maxPerLine = GetComponent<UIWidget>().width / (childrenWidth + 20);
        cellWidth = GetComponent<UIWidget>().width / maxPerLine;
        cellHeight = childrenHeight;
    }

    private void UpdateWidgetHeight()
    {
        // The coroutine is started by name, so renaming IUpdateHeight breaks this call.
        StartCoroutine("IUpdateHeight");
    }

    IEnumerator IUpdateHeight()
    {
        yield return new WaitForEndOfFrame();
        if (GetChildList().Count > maxPerLine)
        {
            // Rows come from integer division, so 6 children at 3 per line give 2 rows of
            // cellHeight. A single row, or no children, uses one cellHeight.
            GetComponent<UIWidget>().SetDimensions(GetComponent<UIWidget>().width, (int)(((GetChildList().Count + maxPerLine - 1) / maxPerLine) * cellHeight));
        }
        else
        {
            GetComponent<UIWidget>().SetDimensions(GetComponent<UIWidget>().width, (int)(cellHeight));
        }
    }

}
