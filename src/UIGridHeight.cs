/*
 * A UIGrid that sets its own widget's height to child count times cellHeight before each layout,
 * so four children at a cellHeight of 50 give 200.
 */
using UnityEngine;

/// <summary>
/// this script changes the widget size.height to the number of cells in a grid times the cell's height.
/// </summary>
[RequireComponent(typeof(UIWidget))]
public class UIGridHeight : UIGrid {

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

    /// <summary>
    /// The width is passed back unchanged, so only the height changes.
    /// </summary>
    private void UpdateWidgetHeight()
    {
        //at this point the list of cells is not yet updated, so we use the child list count to determine how many cells exist.
        GetComponent<UIWidget>().SetDimensions(GetComponent<UIWidget>().width, (int)(cellHeight * GetChildList().Count));
    }

}
