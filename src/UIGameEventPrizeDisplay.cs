/*
 * Shows one point-threshold prize tier: a points header, a grid of reward rows built from the
 * prize's JSON items, and a status marker. The marker switches between reached and default colours
 * and icons. Set clears earlier rows before adding new ones. Each row is filled as an item or a
 * gift according to the prize type, and the last row's divider is hidden. OnEnable schedules a
 * re-anchoring of the points label through a timer.
 */
using System;
using UnityEngine;
using SimpleJson;

public class UIGameEventPrizeDisplay : MonoBehaviour
{
    #region Public Fields
    public UILabel prizePoints;
    public UIGridHeight rewardsGrid;
    public UISprite prizeStatusBackground, prizeStatusIcon, prizeHeader;
    public GameObject prizeItemListing;
    #endregion

    #region Private Fields
    /// <summary>
    /// MarkDefault applies these header and status colours for a tier that has not been reached.
    /// </summary>
    Color defaultPrizeHeaderColor = new Color(0.5019608f, 0.20392157f, 0.09411765f);
    Color defaultPrizeStatusColor = new Color(0.38431373f, 0.18431373f, 0.1254902f);

    /// <summary>
    /// MarkReached applies these header and status colours.
    /// </summary>
    Color reachedPrizeHeaderColor = new Color(0.09411765f, 0.4117647f, 0.05490196f);
    Color reachedPrizeStatusColor = new Color(0.09411765f, 0.31764707f, 0.11372549f);
    
    /// <summary>
    /// Holds the localized tier name chosen from the level, with a literal fallback for any level
    /// outside 1 to 3.
    /// </summary>
    string levelString = string.Empty;
    #endregion

    #region Data Set
    public void Set(GameEventPrize prize, int level)
    {
        // Level 2, for example, picks PrizeLevel2, while 0 or 4 falls back to "Level".
        switch (level)
        {
            case 1:
                levelString = I2.Loc.ScriptLocalization.PrizeLevel1; 
            break;
            case 2:
                levelString = I2.Loc.ScriptLocalization.PrizeLevel2; 
            break;
            case 3:
                levelString = I2.Loc.ScriptLocalization.PrizeLevel3; 
            break;
            default:
                levelString = "Level";
                break;
        }
        ClearList();
        
        // For example, a prize needing 1500 points shows "- " followed by the formatted 1500, a
        // space and the localized points word.
        prizePoints.text = "- " + Utils.FormatNumber(prize.PointsNeeded) + " " + I2.Loc.ScriptLocalization.Points;

        AddRewards(prize.Items, prize.PrizeType);
    }

    void OnEnable()
    {
        Timer t = new Timer(0.5f, false, () =>
        {
            // The callback re-anchors the points label once, then leaves its anchors updating only
            // when it is enabled.
            prizePoints.ResetAndUpdateAnchors();
            prizePoints.updateAnchors = UIRect.AnchorUpdate.OnEnable;
        });
        StartCoroutine(t.Start());
        t.Stop();
    }

    void AddRewards(JSONArray array, GameEventPrize.EventPrizeType prizeType)
    {
        // The counter detects the last reward. With 3 rewards, only the third row has its border
        // hidden.
        int jsonCount = 0;
        foreach (JSONNode rewardItem in array)
        {
            jsonCount++;
            GameObject entry = NGUITools.AddChild(rewardsGrid.gameObject, prizeItemListing);
            UIWidget widget = entry.GetComponent<UIWidget>();
            UIGameEventPrizeListing rewardDetails = entry.GetComponent<UIGameEventPrizeListing>();

            switch (prizeType)
            {
                case GameEventPrize.EventPrizeType.Item:
                    rewardDetails.SetItem(rewardItem);
                    break;
                case GameEventPrize.EventPrizeType.Gift:
                    rewardDetails.SetGift(rewardItem);
                    break;
            }

            if (jsonCount == array.Count)
            {
                NGUITools.SetActive(rewardDetails.border, false);
            }
            
            // Each row is anchored to this tier's own transform, 20 units inside each side.
            widget.leftAnchor.target = this.transform;
            widget.rightAnchor.target = this.transform;
            widget.leftAnchor.absolute = 20;
            widget.rightAnchor.absolute = -20;
            widget.ResetAndUpdateAnchors();
        }

        rewardsGrid.repositionNow = true;
        rewardsGrid.Reposition();
    }
    #endregion
    
    /// <summary>
    /// Changes the icon and colours only; the reward rows are left as they are.
    /// </summary>
    public void MarkReached()
    {
        prizeStatusIcon.spriteName = "mark_check";
        prizeHeader.color = reachedPrizeHeaderColor;
        prizeStatusBackground.color = reachedPrizeStatusColor;
    }

    public void MarkDefault()
    {
        prizeStatusIcon.spriteName = "mark_x";
        prizeHeader.color = defaultPrizeHeaderColor;
        prizeStatusBackground.color = defaultPrizeStatusColor;
    }

    void ClearList()
    {
        // NGUITools.Destroy detaches the child at once, so child 0 is always the next one and the
        // loop ends.
        while (rewardsGrid.gameObject.transform.childCount > 0)
        {
            NGUITools.Destroy(rewardsGrid.gameObject.transform.GetChild(0).gameObject);
        }
    }
}
