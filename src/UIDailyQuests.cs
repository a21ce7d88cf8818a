/*
 * Runs the daily quests panel. While it is enabled it listens for GameManager.UpdateDailyQuests
 * and rebuilds one UIDailyQuestItem per quest in GameManager.Instance.dailyQuests. It shows the
 * running quest's progress bar only when a daily quest is in progress. A one-second timer counts
 * down to the next quest refresh. Collect-all is offered per VIP level and needs an active VIP
 * state. The grid is repositioned every frame.
 */
using UnityEngine;
using System.Collections.Generic;
using System;

public class UIDailyQuests : MonoBehaviour
{
    public UIScrollView scrollView;
    public UICustomGridList grid;
    public GameObject dailyQuestPrefab;
    public UIWidget progressBarHolderWidget;
    public UIProgressBar progressBar;
	public GameObject noQuestsLeftContainer;
	public UIButton collectAll;

	public UILabel refreshInLabel;
	
	/// <summary>
	/// Whole seconds until the daily refresh, computed in OnEnable and reduced by one on each
	/// UpdateTimer tick.
	/// </summary>
	int dailyQuestSecondsLeftTillRefresh;
	
	
	public void OnEnable()
	{
		GameManager.UpdateDailyQuests += UpdateDailyQuests;

        if (!GameManager.isDailyQuestInProgress)
        {
            // Without a running quest the progress bar is hidden and its bottom anchor offset
            // cleared. With one, the offset of -90 leaves room for the shown bar.
            progressBarHolderWidget.bottomAnchor.absolute = 0;
            NGUITools.SetActive(progressBarHolderWidget.gameObject, false);

        }
        else
        {
            progressBar.gameObject.GetComponent<UIQueueTimer>().DisplayTimer(Game.Instance.DailyQuestTimer);
            progressBarHolderWidget.bottomAnchor.absolute = -90;
            NGUITools.SetActive(progressBarHolderWidget.gameObject, true);
        }

        UpdateDailyQuests();

        // The collect-all button's visibility depends only on the VIP level's flag; whether VIP is
        // active is checked when the button is pressed.
        NGUITools.SetActive(collectAll.gameObject, Game.VIPLevels[Game.Instance.VipState.Level].AutoCompleteDailyQuests);

		InvokeRepeating("UpdateTimer", 0.001f, 1);

        // The countdown is taken once from the refresh date minus the current UTC time. A past
        // date gives zero or less, which leaves the label empty.
        dailyQuestSecondsLeftTillRefresh = (int) (GameManager.dateForDailyQuestsRefresh - System.DateTime.UtcNow).TotalSeconds;
    }

    public void OnRefreshQuestPressed()
    {
        var itemRefreshQuests = Game.Instance.Items.GetRefreshQuestsStoreItem(ItemRefreshQuests.Type.Daily);
        GameManager.Instance.uiScripts.uiShowItems.ShowRefreshQuestsItems(0, itemRefreshQuests);
    }

	public void OnCollectAllPressed()
	{
		if(GameManager.Instance.dailyQuests.Count == 0)
			return;

		// The level must allow completing all quests. Beyond that, an inactive VIP state opens the
		// activation window instead of collecting.
		if(Game.VIPLevels[Game.Instance.VipState.Level].CompleteAllQuests)
		{
			if(Game.Instance.VipState.IsActive)
			{
				// Passes a copy, so the Remove calls made by the response change only the live
				// list and not the one handed over.
				GameManager.Instance.CollectDailyQuests(new List<DailyQuest>(GameManager.Instance.dailyQuests), DailyQuestCollectResponse);
			}
			else
			{
				GameManager.Instance.LaunchActivateVIPWindow();
			}
		}
		else
		{
			GameManager.Instance.ShowGeneralModal(I2.Loc.ScriptLocalization.VipDialogTitle, string.Empty, I2.Loc.ScriptLocalization.CollectAllQuestsButtonDescription, true);
		}
	}

    public void DailyQuestCollectResponse(bool ok, DailyQuest quest)
    {
        if (ok)
        {
            GameManager.Instance.dailyQuests.Remove(quest);
            UpdateDailyQuests();
        }
    }

	/// <summary>
	/// The post-decrement shows the current value and then lowers it. From 3 the label shows 3, 2,
	/// 1 on successive ticks and then clears. Right-to-left languages put the time before the text.
	/// </summary>
	public void UpdateTimer()
	{
		if(dailyQuestSecondsLeftTillRefresh > 0)
		{
			if(I2.Loc.LocalizationManager.IsRight2Left)
			{
				refreshInLabel.text = Utils.FormatTime(dailyQuestSecondsLeftTillRefresh--) + " " + I2.Loc.ScriptLocalization.DailyQuestRefreshQuestsTimer;
			}
			else
			{
				refreshInLabel.text = I2.Loc.ScriptLocalization.DailyQuestRefreshQuestsTimer + " " + Utils.FormatTime(dailyQuestSecondsLeftTillRefresh--);
			}
		}
		else
		{		
			refreshInLabel.text = string.Empty;
		}
	}

    public void UpdateDailyQuests()
    {
        // Children are gathered first and then destroyed, so nothing is destroyed while the
        // transform is being enumerated.
        List<GameObject> destroyChildren = new List<GameObject>();
        foreach (Transform child in grid.transform)
            destroyChildren.Add(child.gameObject);
        destroyChildren.ForEach((child) => Destroy(child));

        foreach (var dailyQuest in GameManager.Instance.dailyQuests)
        {
            var go = NGUITools.AddChild(grid.gameObject, dailyQuestPrefab);
            var uiDailyQuestItem = go.GetComponent<UIDailyQuestItem>();
            uiDailyQuestItem.Set(dailyQuest);
            var widget = go.GetComponent<UIWidget>();
            widget.leftAnchor.target = scrollView.transform;
            widget.leftAnchor.absolute = 0;
            widget.rightAnchor.target = scrollView.transform;
            widget.rightAnchor.absolute = 0;
            widget.ResetAnchors();
            widget.UpdateAnchors();
        }
        if (GameManager.Instance.dailyQuests.Count == 0)
            NGUITools.SetActive(noQuestsLeftContainer, true);
        else
            NGUITools.SetActive(noQuestsLeftContainer, false);

        // The scroll view is reset after rebuilding so the list starts from its top position.
        scrollView.ResetPosition();
        ResetPositions();

		grid.GetComponent<UIAnchor>().enabled = true;
    }

    public void OnDisable()
    {
        GameManager.UpdateDailyQuests -= UpdateDailyQuests;
		CancelInvoke("UpdateTimer");
    }

    public void Update()
    {
            ResetPositions();
    }

    /// <summary>
    /// Repositions the grid with an argument of 0; this is called every frame by Update and after
    /// each rebuild or item toggle.
    /// </summary>
    public void ResetPositions() { grid.Reposition(0); }
}
