/*
 * Drives the prizes window shared by the leaderboards. PickEvent records the event type, the prize
 * data and whether the user ranking (rather than the alliance ranking) applies, and it sets the
 * title and description. DisplayPrizes then builds one reward block per rank from the component's
 * top prizes. DisplaySinglePrize builds a single block for one rank, as requested by a history
 * row's view-prize button. Both choose item or gift rewards from the stored type and open the
 * window. OnDisable destroys every block, so each opening starts empty.
 */
using System.Collections.Generic;
using UnityEngine;
using SimpleJson;

public class UIGameEventLeaderboardPrizes : MonoBehaviour
{
    #region Public Fields
    public UILabel windowTitle;
    public UILabel windowDescription;
    public UITable table;
    public GameObject prizePrefab, rewardRowPrefab;
    public UIScrollView scrollView;
    #endregion
    #region Private Fields
    /// <summary>
    /// Set only by PickEvent. Both display methods read this field and DisplayPrizes reads the
    /// event details, so PickEvent has to run first.
    /// </summary>
    private GameEvent.EventType activeEventType;
    private GameEventComponent activeEventDetails;
    /// <summary>
    /// isSinglePrize is set when one rank's prize is shown and cleared when the window closes.
    /// </summary>
    private bool isUserComponent, isSinglePrize;
    #endregion
    #region Unity Lifecycle
    void Awake()
    {
    }

    public void PickEvent(GameEvent.EventType gameEventType, GameEventComponent eventDetails, bool isUserKind)
    {
        activeEventDetails = eventDetails;
        activeEventType = gameEventType;
        isUserComponent = isUserKind;

        // A KvK event takes the user wording or the alliance wording depending on isUserKind. Any
        // type not listed leaves both labels unchanged.
        switch (activeEventType)
        {
            case GameEvent.EventType.UserEvent:
                windowTitle.text = I2.Loc.ScriptLocalization.EventLeaders;
                windowDescription.text = I2.Loc.ScriptLocalization.Get("EventLeadersDescription", false, 50);
                break;
            case GameEvent.EventType.AllianceEvent:
                windowTitle.text = I2.Loc.ScriptLocalization.Top10AlliancePrizesTitle;
                windowDescription.text = I2.Loc.ScriptLocalization.Get("Top10AlliancePrizesInfo", false, 50);
                break;
            case GameEvent.EventType.KVKEvent:
                if (isUserKind)
                {
                    windowTitle.text = I2.Loc.ScriptLocalization.EventLeaders;
                    windowDescription.text = I2.Loc.ScriptLocalization.Get("EventLeadersDescription", false, 50);
                }
                else
                {
                    windowTitle.text = I2.Loc.ScriptLocalization.Top10AlliancePrizesTitle;
                    windowDescription.text = I2.Loc.ScriptLocalization.Get("Top10AlliancePrizesInfo", false, 50);
                }
                break;
        }
    }

    void OnEnable()
    {
        // Lays out whatever blocks were added before the window became active, then rewinds the
        // scroll view to its start.
        table.Reposition();
        
        scrollView.SetDragAmount(0f, 0f, false);
        scrollView.ResetPosition();
        scrollView.UpdatePosition();
        if (GetComponent<SpringPanel>() != null)
        {
            GetComponent<SpringPanel>().enabled = true;
        }
    }

    public void DisplayPrizes()
    {
        // Each key is a rank string. For example, key "1" gives the title "#1 " followed by the
        // localized place-rewards text.
        foreach (KeyValuePair<string, JSONArray> prizePair in activeEventDetails.TopPrizes)
        {
            GameObject entry = NGUITools.AddChild(table.gameObject, prizePrefab);
            UIWidget widget = entry.GetComponent<UIWidget>();
            UIGameEventRewardDisplay display = entry.GetComponent<UIGameEventRewardDisplay>();
            string title = "#" + prizePair.Key + " " + I2.Loc.ScriptLocalization.PlaceRewards;
            
            // User events map to Item and alliance events map to Gift. KvK events follow
            // isUserComponent. For any other type display.Set is never called, so the block keeps
            // its prefab contents.
            switch (activeEventType)
            {
                case GameEvent.EventType.UserEvent:
                    display.Set(title, prizePair.Value, rewardRowPrefab, GameEventPrize.EventPrizeType.Item);
                    break;
                case GameEvent.EventType.AllianceEvent:
                    display.Set(title, prizePair.Value, rewardRowPrefab, GameEventPrize.EventPrizeType.Gift);                    
                    break;
                case GameEvent.EventType.KVKEvent:
                    display.Set(title, prizePair.Value, rewardRowPrefab, isUserComponent ? GameEventPrize.EventPrizeType.Item : GameEventPrize.EventPrizeType.Gift);
                    break;
            }
            
            // The anchors recompute every frame and keep the block 10 units inside the table's
            // parent on each side.
            widget.updateAnchors = UIRect.AnchorUpdate.OnUpdate;
            widget.leftAnchor.target = table.transform.parent.transform;
            widget.rightAnchor.target = table.transform.parent.transform;
            widget.leftAnchor.absolute = 10;
            widget.rightAnchor.absolute = -10;
            widget.ResetAndUpdateAnchors();
            // Naming the block after its rank key makes each rank identifiable in the hierarchy.
            entry.name = prizePair.Key;
        }
        
        table.Reposition();
        
        // * Show details window
        UIWindow.Show(GetComponent<UIPanel>(), false);
    }

    /// <summary>
    /// Existing blocks are not cleared here, so this relies on OnDisable having emptied the table.
    /// The reward kind comes from the event type stored by the last PickEvent call.
    /// </summary>
    public void DisplaySinglePrize(string position, JSONArray items)
    {
        isSinglePrize = true;
        
        GameObject entry = NGUITools.AddChild(table.gameObject, prizePrefab);
        UIWidget widget = entry.GetComponent<UIWidget>();
        UIGameEventRewardDisplay display = entry.GetComponent<UIGameEventRewardDisplay>();
        // A position of "3", for example, gives "#3 " followed by the place-rewards text.
        string title = "#" + position + " " + I2.Loc.ScriptLocalization.PlaceRewards;
        
        switch (activeEventType)
        {
            case GameEvent.EventType.UserEvent:
                display.Set(title, items, rewardRowPrefab, GameEventPrize.EventPrizeType.Item);
                break;
            case GameEvent.EventType.AllianceEvent:
                display.Set(title, items, rewardRowPrefab, GameEventPrize.EventPrizeType.Gift);                    
                break;
            case GameEvent.EventType.KVKEvent:
                display.Set(title, items, rewardRowPrefab, isUserComponent ? GameEventPrize.EventPrizeType.Item : GameEventPrize.EventPrizeType.Gift);
                break;
        }
        
        widget.leftAnchor.target = table.transform.parent.transform;
        widget.rightAnchor.target = table.transform.parent.transform;
        widget.leftAnchor.absolute = 10;
        widget.rightAnchor.absolute = -10;
        widget.ResetAndUpdateAnchors();
        entry.name = "Prize";
        
        // * Show details window
        UIWindow.Show(GetComponent<UIPanel>(), false);
    }

    #endregion

    void OnDisable()
    {
        // Destroy is deferred to the end of the frame, so children are reached by index from the
        // last down.
        for (int i = table.transform.childCount - 1; i >= 0; i--)
        {
            Destroy(table.transform.GetChild(i).gameObject);
        }
        
        isSinglePrize = false;
    }
}
