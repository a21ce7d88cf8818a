/*
 * Builds a titled block of push-setting rows. Set stores the items and the title, AddItems makes
 * one row per stored item and records the first and last row, and ClearItems empties the grid.
 */
using System.Collections.Generic;
using UnityEngine;

public class UIPushSettingsCategory : MonoBehaviour
{
    public GameObject itemPrefab;
    public UIGrid grid;
    public UILabel titleLabel;
    public UIWidget scrollView;

    public GameObject FirstRow { get; set; }
    public GameObject LastRow { get; set; }

    private List<PushSettingsItem> pushRowsList = new List<PushSettingsItem>();

    public void Set(PushSettingsItem[] items, string title)
    {
        this.pushRowsList = new List<PushSettingsItem>(items);
        this.titleLabel.text = title;
    }

    public void ClearItems()
    {
        // The loop ends only because each destroyed child leaves the grid at once, which lowers
        // childCount.
        while (grid.transform.childCount > 0)
        {
            NGUITools.Destroy(grid.transform.GetChild(0).gameObject);
        }

        grid.Reposition();
    }

    public void AddItems()
    {
        GameObject newRow = null;
        var itemNumber = 0;

        foreach (PushSettingsItem row in pushRowsList)
        {
            newRow = AddRow(row);

            if (itemNumber == 0)
            {
                itemNumber++;
                FirstRow = newRow;
            }
        }

        grid.Reposition();
        // With no items, LastRow becomes null while FirstRow keeps its earlier value.
        LastRow = newRow;
    }


    public GameObject AddRow(PushSettingsItem item)
    {
        GameObject categoryRow = NGUITools.AddChild(grid.gameObject, itemPrefab);
        UIPushSettingsItem pushItem = categoryRow.GetComponent<UIPushSettingsItem>();
        // The row title is a localization key built from the id, so id 3 reads "PushTitle3".
        var title = I2.Loc.ScriptLocalization.Get("PushTitle" + item.ItemId);

        pushItem.Set(item, title, string.Empty);

        UIWidget tr = categoryRow.GetComponent<UIWidget>();
        tr.leftAnchor.target = scrollView.transform;
        tr.rightAnchor.target = scrollView.transform;
        tr.ResetAndUpdateAnchors();

        return categoryRow;
    }
}
