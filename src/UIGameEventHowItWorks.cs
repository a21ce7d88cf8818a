/*
 * Lists the point rules of a chosen game event. PickEvent must have stored a non-null event before
 * the panel is enabled, because OnEnable rebuilds the rows from that event's requirements straight
 * away. Each requirement becomes a row anchored to the scroll view with 50-unit insets. The row is
 * given KvK-kill wording when the event is a KvK kill event. Rows are cleared before each rebuild
 * and destroyed again when the panel is disabled.
 */
using System.Collections.Generic;
using UnityEngine;
using SimpleJson;


public class UIGameEventHowItWorks : MonoBehaviour
{
    #region Public Fields
    public UIGridHeight table;
    public GameObject rowPrefab;
    public UIScrollView scrollView;
    #endregion

    #region Private Fields
    private GameEvent activeEvent;
    #endregion

    #region Unity Lifecycle
    void Awake()
    {
    }

    public void PickEvent(GameEvent gameEvent)
    {
        // A null argument is ignored, and the previously picked event stays active.
        if (gameEvent == null) return;

        activeEvent = gameEvent;
    }

    void OnEnable()
    {
        DisplayPrizes();
        
        scrollView.SetDragAmount(0f, 0f, false);
        scrollView.ResetPosition();
        scrollView.UpdatePosition();
        if (GetComponent<SpringPanel>() != null)
        {
            GetComponent<SpringPanel>().enabled = true;
        }
    }

    void ClearList(GameObject holder)
    {
        // NGUITools.Destroy detaches the child at once, so child 0 is always the next one and
        // childCount falls on each pass.
        while (holder.transform.childCount > 0)
        {
            NGUITools.Destroy(holder.transform.GetChild(0).gameObject);
        }
    }

    /// <summary>
    /// With the default of 50, the left offset is +50 and the right offset is -50. OnUpdate makes
    /// the anchors recompute every frame.
    /// </summary>
    GameObject AddRow(GameObject parent, GameObject prefab, int anchorsValue = 50)
    {
        GameObject entry = NGUITools.AddChild(parent, prefab);
        UIWidget widget = entry.GetComponent<UIWidget>();
        
        widget.updateAnchors = UIWidget.AnchorUpdate.OnUpdate;
        widget.leftAnchor.target = scrollView.transform;
        widget.rightAnchor.target = scrollView.transform;
        widget.leftAnchor.absolute = anchorsValue;
        widget.rightAnchor.absolute = -anchorsValue;
        widget.ResetAndUpdateAnchors();

        return entry;
    }


    void DisplayPrizes()
    {
        ClearList(table.gameObject);
        
        foreach (KeyValuePair<string, int> pair in activeEvent.Requirements)
        {
            GameObject entry = AddRow(table.gameObject, rowPrefab);
            UIGameEventPointListing requirement = entry.GetComponent<UIGameEventPointListing>();
            
            // The KvK-kill flag is true only when the event is a KvK event and also a kill event.
            requirement.Set(pair.Key, pair.Value, activeEvent.GameEventType == GameEvent.EventType.KVKEvent && activeEvent.IsKillEvent());
        }
        table.Reposition();
    }
    #endregion

    void OnDisable()
    {
        for (int i = table.transform.childCount - 1; i >= 0; i--)
        {
            Destroy(table.transform.GetChild(i).gameObject);
        }
    }
}
