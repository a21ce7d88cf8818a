/*
 * Shows one point rule: a localized description of the action and the number of points it awards.
 * The text is looked up by a key built from the action name.
 */
using System;
using UnityEngine;

using I2.Loc;

public class UIGameEventPointListing : MonoBehaviour
{
    #region Public Fields
    public UILabel pointEventTitle;
    public UILabel pointsNeeded, pointsText;
    #endregion

    void Start()
    {
        // Start uppercases the points caption once, whatever text the prefab gave it.
        pointsText.text = pointsText.text.ToUpper();
    }
    #region Data Set
    public void Set(string pointEvent, int points, bool isKvkKillEvent)
    {
        // For example, "kill" gives "EventKill", or "KvkEventKill" for a KvK kill event. If no
        // translation exists, the key itself is shown. Any {Amount} placeholder is filled with
        // "1".
        string contentKey = (isKvkKillEvent ? "KvkEvent" : "Event") + Utils.UppercaseFirst(pointEvent);
        if (!string.IsNullOrEmpty(ScriptLocalization.Get(contentKey)))
        {
            pointEventTitle.text = ScriptLocalization.Get(contentKey).Replace("{Amount}", "1");
        }
        else
        {
            pointEventTitle.text = contentKey;
        }
        pointsNeeded.text = Utils.FormatNumber(points);
        gameObject.name = points + " points";
    }
    #endregion
}
