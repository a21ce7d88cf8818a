/*
 * A UIGrid that recomputes its column count and cell width from its widget's width and the first
 * child's width before each layout.
 */
using UnityEngine;

[RequireComponent(typeof(UIWidget))]
public class UIGridWrapping : UIGrid
{
    void Start()
    {
        UpdateMaxPerLine();
        base.Start();
    }

    [ContextMenu("Execute")]
    public override void Reposition()
    {
        UpdateMaxPerLine();
        base.Reposition();
    }

    private void UpdateMaxPerLine()
    {
        if(GetChild(0) != null)
        {
            int childrenWidth = GetChild(0).GetComponent<UIWidget>().width;
            // A 600-wide widget with 100-wide children gives 600 / 115 = 5 per line, and 600 / 5 -
            // 5 = 115 for cellWidth.
            maxPerLine = GetComponent<UIWidget>().width / (childrenWidth + 15);
            cellWidth = GetComponent<UIWidget>().width / maxPerLine - 5;
        }
    }

}
