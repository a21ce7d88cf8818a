/*
 * Builds one row of the daily quest list and lets the player expand it into a list of rewards. Set
 * fills the title, duration and icon and picks which of the start and collect buttons to show from
 * the quest status, the global in-progress flag and the VIP level. Toggle adds or removes the
 * reward rows and grows or shrinks the row's widget to match, then asks the parent list to
 * reposition. Start and collect go through GameManager with callbacks; on success the callbacks
 * rebuild the whole list, which recreates this item.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Linq;

public class UIDailyQuestItem : MonoBehaviour
{
    public UISprite bulletSprite;
    public UILabel questTypeLabel;
    public UIButton startQuestButton;
    public UILabel startQuestButtonLabel;
    public UIButton collectQuestButton;

    public UIGrid rewardsGrid;
    public GameObject rewardsItemPrefab;

    /// <summary>
    /// Whether the reward rows are currently shown. Toggle flips it after each expand or collapse.
    /// </summary>
    [HideInInspector]
    public bool extended = false;

    private DailyQuest m_DailyQuest;
    /// <summary>
    /// Pixel height of each reward row. The same value is used to grow and to shrink the item.
    /// </summary>
    private int rewardHeight = 50;

    public DailyQuest DailyQuest { get { return m_DailyQuest; } }

    private int dailyQuestId;
    private int duration;
    private int id;

    public void OnDisable()
    {
    }

    public void Set(DailyQuest dailyQuest)
    {
        m_DailyQuest = dailyQuest;
        questTypeLabel.text = m_DailyQuest.GetTitle();
        startQuestButtonLabel.text = Utils.FormatTime(m_DailyQuest.TimeNeeded);
        bulletSprite.spriteName = m_DailyQuest.spriteName;
        Debug.Log(" DQ status: " + m_DailyQuest.QuestStatus.ToString());

        // An available quest can only be started when no other daily quest is running.
        if (m_DailyQuest.QuestStatus == DailyQuest.Status.Available)
        {
            startQuestButton.isEnabled = true;
            if (GameManager.isDailyQuestInProgress)
                startQuestButton.isEnabled = false;                
        }
        // A completed quest, or an available one when an active VIP level auto-completes daily
        // quests, swaps the start button for the collect button.
        if (m_DailyQuest.QuestStatus == DailyQuest.Status.Completed ||
            (m_DailyQuest.QuestStatus == DailyQuest.Status.Available &&
            Game.Instance.VipState.IsActive &&
            Game.VIPLevels[Game.Instance.VipState.Level].AutoCompleteDailyQuests))
        {
            startQuestButton.gameObject.SetActive(false);
            collectQuestButton.gameObject.SetActive(true);
        }
        if(m_DailyQuest.QuestStatus == DailyQuest.Status.Started)
            startQuestButton.gameObject.SetActive(false);
    }

    public void Toggle()
    {
        if (extended)
        {
            var widget = gameObject.GetComponent<UIWidget>();
            if (widget != null)
            {
                // The subtraction uses the same child count as the expand step, because the rows
                // are only scheduled for destruction afterward. With the header and two reward
                // rows that is 50 × (3 + 1) = 200.
                widget.height -= rewardHeight * (rewardsGrid.transform.childCount + 1);
                var children = rewardsGrid.GetChildList();
                foreach (var child in children)
                    Destroy(child.gameObject);
            }
        }
        else
        {
            // Rewards row header:
            var emptyRewardsHeaderGo = AddRewardRow("_empty", I2.Loc.ScriptLocalization.Rewards);
            emptyRewardsHeaderGo.transform.Find("Border").gameObject.SetActive(false);
            var rewardsHeaderLabel = emptyRewardsHeaderGo.transform.Find("Label").GetComponent<UILabel>();
            rewardsHeaderLabel.leftAnchor.absolute = 10;
            rewardsHeaderLabel.fontStyle = FontStyle.BoldAndItalic;
            rewardsHeaderLabel.fontSize = 26;

            // Each reward row is added only when its value is nonzero.
            if (m_DailyQuest.GetRewardValue(DailyQuest.Reward.Power) != 0)
                AddRewardRow("power_s", I2.Loc.ScriptLocalization.Power + ": " + Utils.FormatNumber(m_DailyQuest.GetRewardValue(DailyQuest.Reward.Power)) + " ");

            if (m_DailyQuest.GetRewardValue(DailyQuest.Reward.Experience) != 0)
            {
                var xpBooster = Game.Instance.ActiveBoosts.FirstOrDefault(x => x.BoosterName == "lordXpBooster");
                var xpValue = m_DailyQuest.GetRewardValue(DailyQuest.Reward.Experience);
                // With the lordXpBooster active, the bonus is shown as an extra amount. For
                // example, 200 XP with a BonusValue of 25 gives (int)(200 × 25 / 100) = 50, shown
                // as "+ 50". Without the booster the suffix is empty.
                var bonusPercentText = (xpBooster != null) ? "+ " + Utils.FormatNumber((int) (xpValue * xpBooster.BonusValue / 100.0f)) : string.Empty;
                AddRewardRow("xp_s", I2.Loc.ScriptLocalization.XPResource + ": " + Utils.FormatNumber(xpValue) + " " + bonusPercentText);
            }

            if (m_DailyQuest.GetRewardValue(DailyQuest.Reward.Food) != 0)
                AddRewardRow("food_s", I2.Loc.ScriptLocalization.FoodResource + ": " + Utils.FormatNumber(m_DailyQuest.GetRewardValue(DailyQuest.Reward.Food)) + " ");
            if (m_DailyQuest.GetRewardValue(DailyQuest.Reward.Iron) != 0)
                AddRewardRow("iron_s", I2.Loc.ScriptLocalization.IronResource + ": " + Utils.FormatNumber(m_DailyQuest.GetRewardValue(DailyQuest.Reward.Iron)) + " ");
            if (m_DailyQuest.GetRewardValue(DailyQuest.Reward.Loyalty) != 0)
                AddRewardRow("localty_s", I2.Loc.ScriptLocalization.Loyalty + ": " + Utils.FormatNumber(m_DailyQuest.GetRewardValue(DailyQuest.Reward.Loyalty)) + " ");
            if (m_DailyQuest.GetRewardValue(DailyQuest.Reward.Silver) != 0)
                AddRewardRow("silver_s", I2.Loc.ScriptLocalization.SilverResource + ": " + Utils.FormatNumber(m_DailyQuest.GetRewardValue(DailyQuest.Reward.Silver)) + " ");
            if (m_DailyQuest.GetRewardValue(DailyQuest.Reward.Stone) != 0)
                AddRewardRow("stone_s", I2.Loc.ScriptLocalization.StoneResource + ": " + Utils.FormatNumber(m_DailyQuest.GetRewardValue(DailyQuest.Reward.Stone)) + " ");
            if (m_DailyQuest.GetRewardValue(DailyQuest.Reward.Wood) != 0)
                AddRewardRow("wood_s", I2.Loc.ScriptLocalization.WoodResource + ": " + Utils.FormatNumber(m_DailyQuest.GetRewardValue(DailyQuest.Reward.Wood)) + " ");
            
            var widget = gameObject.GetComponent<UIWidget>();
            if (widget != null)
                widget.height += rewardHeight * (rewardsGrid.transform.childCount + 1);
        }

        extended = !extended;

        // The parent list's grid has to lay the items out again after this item's height changes.
        GameManager.Instance.uiWindows.dailyQuests.GetComponent<UIDailyQuests>().ResetPositions();
    }

    /// <summary>
    /// Creates a reward row under rewardsGrid and anchors it 20 pixels inside both edges of the
    /// grid. It then repositions the grid at once, so rows added in sequence stack immediately.
    /// Returns the row so callers can restyle it.
    /// </summary>
    public GameObject AddRewardRow(string iconName, string text)
    {
        var go = NGUITools.AddChild(rewardsGrid.gameObject, rewardsItemPrefab);
        var widget = go.GetComponent<UIWidget>();
        widget.height = rewardHeight;
        go.transform.Find("Sprite").GetComponent<UISprite>().spriteName = iconName;
        go.transform.Find("Label").GetComponent<UILabel>().text = text;
        widget.leftAnchor.target = rewardsGrid.transform;
        widget.leftAnchor.absolute = 20;
        widget.rightAnchor.target = rewardsGrid.transform;
        widget.rightAnchor.absolute = -20;
        widget.ResetAnchors();
        widget.UpdateAnchors();
        rewardsGrid.repositionNow = true;
        rewardsGrid.Reposition();

        return go;
    }

	public void StartDailyQuest()
	{
        GameManager.Instance.StartDailyQuest( m_DailyQuest, DailyQuestStartResponse);
		
    }

    /// <summary>
    /// On success the quest is marked Started locally before the list is rebuilt, so the new item
    /// hides its start button. The quest alerts are then refreshed.
    /// </summary>
    private void DailyQuestStartResponse( bool ok)
    {
        if (ok)
        {
            m_DailyQuest.QuestStatus = DailyQuest.Status.Started;
            GameManager.Instance.uiWindows.dailyQuests.gameObject.GetComponent<UIDailyQuests>().UpdateDailyQuests();
            //update alerts
            GameManager.Instance.UpdateAllAvailableQuests();
           
        }
    }

    public void CollectDailyQuest()
    {        
        GameManager.Instance.CollectDailyQuest(m_DailyQuest, DailyQuestCollectResponse);        
    }
    /// <summary>
    /// On success the collected quest is removed from the shared GameManager list, and the list is
    /// rebuilt from what remains.
    /// </summary>
    public void DailyQuestCollectResponse(bool ok, DailyQuest quest)
    {
        if (ok)
        {
            GameManager.Instance.dailyQuests.Remove(quest);
            GameManager.Instance.uiWindows.dailyQuests.gameObject.GetComponent<UIDailyQuests>().UpdateDailyQuests();
        } 
    }
}
