/*
 * Toggles a settings category open or closed on click. Opening asks the UIPushSettingsCategory on
 * the same object to add its items and anchors this widget's bottom to the last row. Closing
 * clears the items and anchors the bottom to the grid, and the arrow tween plays to match.
 */
using UnityEngine;
using System;
using System.Collections;

public class CollapsableGridHeader : MonoBehaviour
{
    public UIGrid grid;
    public TweenRotation arrowTween;
    public bool defaultIsCollapsed = true;

    public Func<int> OnCollapsedChanged;

    public bool IsCollapsed { get; set; }

    void OnEnable()
    {
        IsCollapsed = true;
    }

    void OnClick()
    {
        IsCollapsed = !IsCollapsed;
        SetCollapsedState();
    }

    public void SetCollapsedState()
    {
        StartCoroutine(SetCollapsedStateCoroutine());
    }

    IEnumerator SetCollapsedStateCoroutine()
    {
        var categoryUi = GetComponent<UIPushSettingsCategory>();
        var thisWidget = GetComponent<UIWidget>();
       
        switch (IsCollapsed) {
            case false:
                categoryUi.AddItems();
                thisWidget.bottomAnchor.target = categoryUi.LastRow.transform;
                arrowTween.PlayReverse();
                break;
            case true :
                categoryUi.ClearItems();
                thisWidget.bottomAnchor.target = categoryUi.grid.transform;
                arrowTween.PlayForward();
                break;
        }
       
        // A relative value of 1 puts the bottom edge on the grid's top when collapsed; 0 puts it
        // on the last row's bottom when open.
        thisWidget.bottomAnchor.Set(IsCollapsed ? 1 : 0f, 0);
        thisWidget.ResetAndUpdateAnchors();

        // Listeners run at the end of the frame, after the anchors have been reset and updated.
        yield return new WaitForEndOfFrame();

        if(OnCollapsedChanged != null)
            OnCollapsedChanged();

        
    }
}
