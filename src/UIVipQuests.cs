/*
 * Lists the player's VIP quests and shows when the quest list refreshes. OnEnable subscribes to
 * GameManager.UpdateVipQuests, shows or hides the in-progress timer bar, rebuilds the grid from
 * GameManager.Instance.vipQuests and starts a one-second countdown. Collect-all sends every quest
 * at once, and each successful response removes that quest and rebuilds the grid. Update
 * repositions the grid on every frame.
 */
using UnityEngine;
using System.Collections.Generic;
using System;
using I2.Loc;

public class UIVipQuests : MonoBehaviour
{
	public UIScrollView scrollView;
	public UICustomGridList grid;
	public GameObject vipQuestPrefab;
	public UIWidget progressBarHolderWidget;
	public UIProgressBar progressBar;
	public GameObject noQuestsLeftContainer;
	public UIButton collectAll;
	public UILabel refreshInLabel;
	
	private int vipQuestSecondsLeftTillRefresh;
	
	public void OnEnable()
	{
		GameManager.UpdateVipQuests += UpdateVipQuests;
		
		if (!GameManager.isVipQuestInProgress)
		{
			// With no quest in progress, the timer holder is hidden and its bottom anchor offset
			// set to 0. With a quest in progress, the offset is -90.
			progressBarHolderWidget.bottomAnchor.absolute = 0;
			NGUITools.SetActive(progressBarHolderWidget.gameObject, false);
		}
		else
		{
			progressBar.gameObject.GetComponent<UIQueueTimer>().DisplayTimer(Game.Instance.VipQuestTimer);
			progressBarHolderWidget.bottomAnchor.absolute = -90;
			NGUITools.SetActive(progressBarHolderWidget.gameObject, true);
		}
		
		UpdateVipQuests();
		
		// The collect-all button appears only when the current VIP level's entry in Game.VIPLevels
		// allows AutoCompleteVipQuests.
		NGUITools.SetActive(collectAll.gameObject, Game.VIPLevels[Game.Instance.VipState.Level].AutoCompleteVipQuests);

		InvokeRepeating("UpdateTimer", 0.001f, 1.0f);
		// The countdown starts from the whole seconds left until
		// GameManager.dateForVipQuestsRefresh. It is assigned after InvokeRepeating, but the first
		// tick comes about a millisecond later, so the tick already sees this value.
		vipQuestSecondsLeftTillRefresh = (int)(GameManager.dateForVipQuestsRefresh - System.DateTime.UtcNow).TotalSeconds;
	}
	
	public void OnRefreshQuestPressed()
	{
		ItemRefreshQuests itemDaily = Game.Instance.Items.GetRefreshQuestsStoreItem(ItemRefreshQuests.Type.Vip);
		GameManager.Instance.uiScripts.uiShowItems.ShowRefreshQuestsItems(0, itemDaily);
	}
	
	public void OnCollectAllPressed()
	{
		if(GameManager.Instance.vipQuests.Count == 0) return;

		if(Game.Instance.VipState.IsActive)
		{
			// A copy of the list is passed, so removals made in VipQuestCollectResponse change
			// only GameManager.Instance.vipQuests, not the list handed to the collect call.
			// Without active VIP, the activation window opens instead.
			GameManager.Instance.CollectVipQuests(new List<AllianceQuest>(GameManager.Instance.vipQuests), VipQuestCollectResponse);
		}
		else
		{
			GameManager.Instance.LaunchActivateVIPWindow();
		}
	}

	public void VipQuestCollectResponse(bool ok, AllianceQuest quest)
	{
		if(ok)
		{
			GameManager.Instance.vipQuests.Remove(quest);
			UpdateVipQuests();
		}
	}
	
	public void UpdateTimer()
	{
		if(vipQuestSecondsLeftTillRefresh > 0)
		{
			if(LocalizationManager.IsRight2Left)
			{
				// The value is shown before it is decremented. Starting at 3, the label shows 3, 2
				// and 1 on successive ticks, then becomes empty once the value reaches 0.
				// Right-to-left text puts the time before the caption.
				refreshInLabel.text = Utils.FormatTime(vipQuestSecondsLeftTillRefresh--) + " " + ScriptLocalization.DailyQuestRefreshQuestsTimer;
			}
			else
			{
				refreshInLabel.text = ScriptLocalization.DailyQuestRefreshQuestsTimer + " " + Utils.FormatTime(vipQuestSecondsLeftTillRefresh--);
			}
		}
		else
		{
			refreshInLabel.text = string.Empty;
		}
	}
	
	public void UpdateVipQuests()
	{
		// Reset grid.
		List<GameObject> itemsToDestroy = new List<GameObject>();
		
		foreach(Transform child in grid.transform)
		{
			itemsToDestroy.Add(child.gameObject);
		}
		
		itemsToDestroy.ForEach((child)=>{
			// GameObject.Destroy takes effect at the end of the frame, so the old items are
			// collected first and are still in place while the new ones are added.
			GameObject.Destroy(child);
		});
		
		// Populate the grid.
		for(int i = 0; i < GameManager.Instance.vipQuests.Count; ++i)
		{
			GameObject vipQuestHolder = NGUITools.AddChild(grid.gameObject, vipQuestPrefab);
			UIVipQuestItem item = vipQuestHolder.GetComponent<UIVipQuestItem>();
			item.Set(GameManager.Instance.vipQuests[i]);
			
			UIWidget widget = vipQuestHolder.GetComponent<UIWidget>();
			widget.leftAnchor.target = scrollView.transform;
			widget.leftAnchor.absolute = 0;
			widget.rightAnchor.target = scrollView.transform;
			widget.rightAnchor.absolute = 0;
			widget.ResetAndUpdateAnchors();
		}
		
		if(GameManager.Instance.vipQuests.Count == 0)
		{
			NGUITools.SetActive(noQuestsLeftContainer, true);
		}
		else
		{
			NGUITools.SetActive(noQuestsLeftContainer, false);
		}
		
		//Reset scrollview drag strenght:
		scrollView.ResetPosition();
		ResetPositions();
		
		//Enable UIAnchor so table can have appropriate size:
		grid.GetComponent<UIAnchor>().enabled = true;
	}
	
	public void OnDisable()
	{
		GameManager.UpdateVipQuests -= UpdateVipQuests;
		CancelInvoke("UpdateTimer");
	}
	
	public void Update()
	{
		// The grid is laid out again on every frame while this view is active.
		ResetPositions();
	}
	
	public void ResetPositions()
	{
		grid.Reposition(0.0f);
	}
}
