/*
 * Builds one rank's reward block. It sets the title, adds a row under the grid for each JSON
 * reward and fills that row as an item or a gift. It hides the last row's divider, stretches each
 * row 20 units inside the grid's parent, and then lays out the grid. Set only adds rows and never
 * clears the ones already there.
 */
using System;
using UnityEngine;
using SimpleJson;

public class UIGameEventRewardDisplay : MonoBehaviour
{
    #region Public Fields
    public UILabel title;
    public UIGridHeight grid;
    #endregion

    #region Data Set
    public void Set(string _title, JSONArray array, GameObject rowPrefab, GameEventPrize.EventPrizeType prizeType)
    {
        title.text = _title;
        int jsonCount = 0;
        
        foreach (JSONNode rewardItem in array)
        {
            jsonCount++;
            GameObject entry = NGUITools.AddChild(grid.gameObject, rowPrefab);
            UIWidget widget = entry.GetComponent<UIWidget>();
            UIGameEventLeaderboardsPrizeDisplay rewardDetails = entry.GetComponent<UIGameEventLeaderboardsPrizeDisplay>();

            // For a prize type other than Item or Gift, the row keeps its prefab contents.
            switch (prizeType)
            {
                case GameEventPrize.EventPrizeType.Item:
                    rewardDetails.SetItem(rewardItem);
                    break;
                case GameEventPrize.EventPrizeType.Gift:
                    rewardDetails.SetGift(rewardItem);
                    break;
            }

            // The counter marks the last reward. With 4 rewards, only the fourth row loses its
            // divider.
            if (jsonCount == array.Count)
            {
                // Here border is a component, so its cached GameObject is the one deactivated.
                NGUITools.SetActive(rewardDetails.border.cachedGameObject, false);
            }
            
            // The anchors recompute every frame and keep each row 20 units inside the grid's
            // parent.
            widget.updateAnchors = UIWidget.AnchorUpdate.OnUpdate;
            widget.leftAnchor.target = grid.transform.parent.transform;
            widget.rightAnchor.target = grid.transform.parent.transform;
            widget.leftAnchor.absolute = 20;
            widget.rightAnchor.absolute = -20;
            widget.ResetAndUpdateAnchors();
        }

        grid.Reposition();
    }
    #endregion
}
