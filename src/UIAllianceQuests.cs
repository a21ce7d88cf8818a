/*
 * Builds the alliance quest window: one expandable row per quest in
 * GameManager.Instance.allianceQuests, plus a progress bar, a refresh countdown and a collect-all
 * button. UIAllianceQuests rebuilds every row from scratch whenever GameManager raises its static
 * UpdateAllianceQuests event, and on enable. Each UIAllianceQuestItem shows its quest's status
 * through its buttons. Start and collect requests go to GameManager with a callback. A successful
 * response changes the quest or removes it from the shared list, then triggers the same full
 * rebuild. Expanding a row adds reward lines and grows its widget, after which the parent window
 * repositions its grid.
 */
using System;
using System.Linq;
using UnityEngine;
using System.Collections.Generic;

public class UIAllianceQuestItem : MonoBehaviour {
	public UISprite 		bulletSprite;
	public UILabel 			questTypeLabel;
	public UIButton 		startQuestButton;
	public UILabel			startQuestButtonLabel;
    public UIButton			collectQuestButton;
    public UIGrid           rewardsGrid;
    public GameObject       rewardsItemPrefab;

    [HideInInspector]
    public bool             extended = false;

    private AllianceQuest m_AllianceQuest;

    public AllianceQuest AllianceQuest {
        get { return m_AllianceQuest; }
    }

    private int rewardHeight = 50;
	
    private int allianceQuestId;
	private int duration;
	private int id;
	
	/// <summary>
	/// Buttons are only switched on or off here, never restored. This relies on each row being a
	/// fresh prefab instance from UpdateAllianceQuests. Available quests can be started unless
	/// another alliance quest is already running. Completed quests, and available ones under an
	/// active VIP level that auto-completes them, swap the start button for collect. Started quests
	/// hide the start button.
	/// </summary>
	public void Set(AllianceQuest allianceQuest) {
        m_AllianceQuest = allianceQuest;
		
        questTypeLabel.text 		= m_AllianceQuest.GetTitle(); 
        startQuestButtonLabel.text	= Utils.FormatTime(m_AllianceQuest.TimeNeeded);
        bulletSprite.spriteName     = m_AllianceQuest.spriteName;

        Debug.Log(" AQ status: " + m_AllianceQuest.QuestStatus.ToString());
		if (m_AllianceQuest.QuestStatus == AllianceQuest.Status.Available) {		
			startQuestButton.isEnabled = true;	
			if (GameManager.isAllianceQuestInProgress) {
				startQuestButton.isEnabled = false;
			}
        }
        if(m_AllianceQuest.QuestStatus == AllianceQuest.Status.Completed || (m_AllianceQuest.QuestStatus == AllianceQuest.Status.Available && Game.Instance.VipState.IsActive && Game.VIPLevels[Game.Instance.VipState.Level].AutoCompleteAllianceQuests)){
            startQuestButton.gameObject.SetActive(false);
            collectQuestButton.gameObject.SetActive(true);
		}
        if (m_AllianceQuest.QuestStatus == AllianceQuest.Status.Started) {
            startQuestButton.gameObject.SetActive(false);
		}
	}

    /// <summary>
    /// Expanding adds a header row plus one row per nonzero reward, then grows the widget by
    /// rewardHeight times (child count + 1). For example, a header and three rewards give 4
    /// children, so the row grows by 50 × 5 = 250. Collapsing subtracts the same amount before
    /// destroying the rows. Because Destroy is deferred to the end of the frame, childCount still
    /// matches the expanded state. The window's ResetPositions runs afterwards so neighbouring rows
    /// move.
    /// </summary>
    public void Toggle() {
        if (extended) {
            UIWidget widget = GetComponent<UIWidget>();
            if (widget != null) {
                widget.height -= rewardHeight * (rewardsGrid.transform.childCount + 1);
                List<Transform> rewardsChildren = rewardsGrid.GetChildList();
                foreach (Transform child in rewardsChildren) {
                    Destroy(child.gameObject);
                }
            }
        } else {
            // Add Rewards: Header
            GameObject header = AddRewardRow("_empty", I2.Loc.ScriptLocalization.Rewards);
            header.transform.Find("Border").gameObject.SetActive(false);
            UILabel label = header.transform.Find("Label").GetComponent<UILabel>();
            label.leftAnchor.absolute   = 10;
            label.fontStyle             = FontStyle.BoldAndItalic;
            label.fontSize              = 26;

            if (m_AllianceQuest.GetRewardValue(AllianceQuest.Reward.Power) != 0) {
                AddRewardRow("power_s", I2.Loc.ScriptLocalization.Power + ": " + Utils.FormatNumber(m_AllianceQuest.GetRewardValue(AllianceQuest.Reward.Power)) + " ");
            }
            
            if (m_AllianceQuest.GetRewardValue(AllianceQuest.Reward.Experience) != 0) {
                string bonusText        = string.Empty;
                // The bonus is shown separately as a percentage of the base XP, truncated to an
                // int. For example, 1000 XP with a BonusValue of 25 gives "1,000 + 250", assuming
                // Utils.FormatNumber groups digits.
                Booster bonus           = Game.Instance.ActiveBoosts.FirstOrDefault(x => x.BoosterName == "lordXpBooster"); // Get the XP booster

                int baseXP              = m_AllianceQuest.GetRewardValue(AllianceQuest.Reward.Experience);
                bonusText               = (bonus != null) ? "+ " + Utils.FormatNumber((int)((baseXP * bonus.BonusValue) / 100f)) : string.Empty;
                
                AddRewardRow("xp_s", I2.Loc.ScriptLocalization.XPResource + ": " + Utils.FormatNumber(baseXP) + " " + bonusText);
            }
            
            if (m_AllianceQuest.GetRewardValue(AllianceQuest.Reward.Food) != 0) {
                AddRewardRow("food_s", I2.Loc.ScriptLocalization.FoodResource + ": " + Utils.FormatNumber(m_AllianceQuest.GetRewardValue(AllianceQuest.Reward.Food)) + " ");
            }
            if (m_AllianceQuest.GetRewardValue(AllianceQuest.Reward.Iron) != 0) {
                AddRewardRow("iron_s", I2.Loc.ScriptLocalization.IronResource + ": " + Utils.FormatNumber(m_AllianceQuest.GetRewardValue(AllianceQuest.Reward.Iron)) + " ");
            }
            if (m_AllianceQuest.GetRewardValue(AllianceQuest.Reward.Loyalty) != 0) {
                AddRewardRow("localty_s", I2.Loc.ScriptLocalization.Loyalty + ": " + Utils.FormatNumber(m_AllianceQuest.GetRewardValue(AllianceQuest.Reward.Loyalty)) + " ");
            }
            if (m_AllianceQuest.GetRewardValue(AllianceQuest.Reward.Silver) != 0) {
                AddRewardRow("silver_s", I2.Loc.ScriptLocalization.SilverResource + ": " + Utils.FormatNumber(m_AllianceQuest.GetRewardValue(AllianceQuest.Reward.Silver)) + " ");
            }
            if (m_AllianceQuest.GetRewardValue(AllianceQuest.Reward.Stone) != 0) {
                AddRewardRow("stone_s", I2.Loc.ScriptLocalization.StoneResource + ": " + Utils.FormatNumber(m_AllianceQuest.GetRewardValue(AllianceQuest.Reward.Stone)) + " ");
            }
            if (m_AllianceQuest.GetRewardValue(AllianceQuest.Reward.Wood) != 0) {
                AddRewardRow("wood_s", I2.Loc.ScriptLocalization.WoodResource + ": " + Utils.FormatNumber(m_AllianceQuest.GetRewardValue(AllianceQuest.Reward.Wood)) + " ");
            }

            if (m_AllianceQuest.GetRewardValue(AllianceQuest.Reward.AlliancePoints) != 0) {
                AddRewardRow("alliance_points", I2.Loc.ScriptLocalization.AlliancePoints + ": " + Utils.FormatNumber(m_AllianceQuest.GetRewardValue(AllianceQuest.Reward.AlliancePoints)) + " ");
            }

            UIWidget widget = GetComponent<UIWidget>();
            if (widget != null) {
                widget.height += rewardHeight * (rewardsGrid.transform.childCount + 1);                                        
            }
        }
        extended = ! extended;

        GameManager.Instance.uiWindows.allianceQuests.GetComponent<UIAllianceQuests>().ResetPositions();
    }

    /// <summary>
    /// Creates one reward line under rewardsGrid with a fixed height, stretched to the grid's width
    /// with a 20-pixel inset on each side. The grid is repositioned right away so the new line
    /// stacks below earlier ones. The object is returned so callers such as the header can restyle
    /// it.
    /// </summary>
    public GameObject AddRewardRow(string iconName, string text) {
        GameObject go           = NGUITools.AddChild(rewardsGrid.gameObject, rewardsItemPrefab); ;                    
        UIWidget widget         = go.GetComponent<UIWidget>();
        widget.height            = rewardHeight;
        
        go.transform.Find("Sprite").GetComponent<UISprite>().spriteName = iconName;
        go.transform.Find("Label").GetComponent<UILabel>().text = text;

        widget.leftAnchor.target = rewardsGrid.transform;
        widget.leftAnchor.absolute = 20;

        widget.rightAnchor.target = rewardsGrid.transform;
        widget.rightAnchor.absolute = -20;
        
        widget.ResetAndUpdateAnchors();

        rewardsGrid.repositionNow = true;
        rewardsGrid.Reposition();

        return go;
    }

    public void StartAllianceQuest() {        
        // The status changes only in the callback, after GameManager reports success. A failed
        // start leaves the row as it was.
        GameManager.Instance.StartAllianceQuest(m_AllianceQuest, AllianceQuestStartResponse);
	}

    private void AllianceQuestStartResponse(bool ok) {
        if(ok) {
            // Rebuilding the window recreates every row, so all start buttons pick up the new
            // in-progress state through Set.
            m_AllianceQuest.QuestStatus = AllianceQuest.Status.Started;
            GameManager.Instance.uiWindows.allianceQuests.gameObject.GetComponent<UIAllianceQuests>().UpdateAllianceQuests();
			
			GameManager.Instance.UpdateAllAvailableQuests();
		}
	}

    public void CollectAllianceQuest() {
        GameManager.Instance.CollectAllianceQuest(m_AllianceQuest, AllianceQuestCollectResponse);
    }

    public void AllianceQuestCollectResponse(bool ok, AllianceQuest quest) {
        if(ok) {
            // Removing the quest from the shared list before the rebuild is what takes its row out
            // of the window.
            GameManager.Instance.allianceQuests.Remove(quest);
            GameManager.Instance.uiWindows.allianceQuests.gameObject.GetComponent<UIAllianceQuests>().UpdateAllianceQuests();
        }
    }
}

public class UIAllianceQuests : MonoBehaviour {

	public UIScrollView 	    scrollView;
	public UICustomGridList 	grid;
	public GameObject       	allianceQuestPrefab;
	public UIWidget				progressBarHolderWidget;
	
	public UIProgressBar		progressBar;
	public GameObject 			noQuestsLeftContainer;
	public UIButton 			collectAll;
	public UILabel		 		refreshInLabel;
	
	/// <summary>
	/// Seconds until the quests refresh. It is computed once in OnEnable and then counted down by
	/// UpdateTimer, not re-read from the refresh date.
	/// </summary>
	private int allianceQuestSecondsLeftTillRefresh;
	private bool positionsInitialized;

	/// <summary>
	/// Subscribes to GameManager's static refresh event. OnDisable must unsubscribe, or the static
	/// event keeps calling into a disabled or destroyed window.
	/// </summary>
	public void OnEnable() {
		GameManager.UpdateAllianceQuests += UpdateAllianceQuests;
		positionsInitialized = false;
		
		// With no quest running, the progress bar is hidden and its bottom anchor is set to 0.
		// With one running, the bar shows the alliance quest timer and its anchor is set to -90.
		if (!GameManager.isAllianceQuestInProgress) {
			progressBarHolderWidget.bottomAnchor.absolute	= 0;
			NGUITools.SetActive (progressBarHolderWidget.gameObject, false);
		}  else {
            ((UIQueueTimer)progressBar.gameObject.GetComponent<UIQueueTimer>()).DisplayTimer(Game.Instance.AllianceQuestTimer);
			progressBarHolderWidget.bottomAnchor.absolute	= -90;
			NGUITools.SetActive (progressBarHolderWidget.gameObject, true);
		}
        UpdateAllianceQuests();
		NGUITools.SetActive (collectAll.gameObject, Game.VIPLevels[Game.Instance.VipState.Level].AutoCompleteAllianceQuests);
		// The first call is queued, not immediate, so the seconds value set at the end of OnEnable
		// is in place before UpdateTimer first reads it.
		InvokeRepeating("UpdateTimer", 0.001f, 1.0f);
		
		allianceQuestSecondsLeftTillRefresh = (int)(GameManager.dateForAllianceQuestsRefresh.Subtract(DateTime.UtcNow).TotalSeconds);
	}

    public void OnRefreshQuestPressed() {
        // Set type to Alliance
        ItemRefreshQuests refresh   = Game.Instance.Items.GetRefreshQuestsStoreItem(ItemRefreshQuests.Type.Alliance);

        GameManager.Instance.uiScripts.uiShowItems.ShowRefreshQuestsItems(0, refresh);
    }

	/// <summary>
	/// Collect-all needs a VIP level that allows it and an active VIP state. An inactive VIP opens
	/// the activation window, and a level without the feature shows an explanatory modal instead.
	/// </summary>
	public void OnCollectAllPressed() {
		if (GameManager.Instance.allianceQuests.Count == 0) {
			return;
		}
		if (Game.VIPLevels[Game.Instance.VipState.Level].CompleteAllQuests) {
			if (Game.Instance.VipState.IsActive){
				
				// A copy is passed, so AllianceQuestCollectResponse can remove quests from
				// GameManager's list without changing the list handed to CollectAllianceQuests.
				GameManager.Instance.CollectAllianceQuests( new List<AllianceQuest >(GameManager.Instance.allianceQuests), AllianceQuestCollectResponse);
			}
			else {
				GameManager.Instance.LaunchActivateVIPWindow();	
			}
		} else {
            GameManager.Instance.ShowGeneralModal(I2.Loc.ScriptLocalization.VipDialogTitle, string.Empty, I2.Loc.ScriptLocalization.CollectAllQuestsButtonDescription, true);
		}
	}

	public void AllianceQuestCollectResponse(bool ok, AllianceQuest quest) {
		if(ok) {
            GameManager.Instance.allianceQuests.Remove(quest);
            UpdateAllianceQuests();
		}
	}
	
	/// <summary>
	/// Runs once a second. The post-decrement shows the current value and then lowers it, so 3661
	/// is shown first and 3660 on the next tick. Right-to-left languages put the time before the
	/// caption. At zero or below the label is cleared.
	/// </summary>
	public void UpdateTimer() {
		if(allianceQuestSecondsLeftTillRefresh > 0) {
            if (I2.Loc.LocalizationManager.IsRight2Left) {
                refreshInLabel.text = Utils.FormatTime(allianceQuestSecondsLeftTillRefresh--) + " " + I2.Loc.ScriptLocalization.DailyQuestRefreshQuestsTimer;
            }
            else {
                refreshInLabel.text = I2.Loc.ScriptLocalization.DailyQuestRefreshQuestsTimer + " " + Utils.FormatTime(allianceQuestSecondsLeftTillRefresh--);
            }
		} else {
			refreshInLabel.text = string.Empty;
		}
	}

	public void UpdateAllianceQuests() {

        // Old rows are gathered first and then destroyed. New rows are added in the same call, so
        // the grid holds both until the deferred destruction happens at the end of the frame.
        List<GameObject> children = new List<GameObject>();
		foreach (Transform child in grid.transform) {
			children.Add(child.gameObject);
		}
		
		children.ForEach(child =>  {
			Destroy(child);
		});
		
		foreach (AllianceQuest aQuest in GameManager.Instance.allianceQuests) {
            GameObject go = (GameObject)NGUITools.AddChild(grid.gameObject, allianceQuestPrefab);
			UIAllianceQuestItem script = go.GetComponent<UIAllianceQuestItem>();
            script.Set(aQuest);

            // Each row is stretched to the scroll view's full width by anchoring both sides to it
            // with no inset.
            UIWidget widget         = go.GetComponent<UIWidget>();
            widget.leftAnchor.target    = scrollView.transform;
            widget.leftAnchor.absolute  = 0;
			
			widget.rightAnchor.target   = scrollView.transform;
            widget.rightAnchor.absolute = 0;
			
			widget.ResetAndUpdateAnchors();
		}
		
		// The empty-state container is shown only when the shared quest list has no entries.
		if (GameManager.Instance.allianceQuests.Count == 0 ) {
			NGUITools.SetActive(noQuestsLeftContainer, true);
		} else {
			NGUITools.SetActive(noQuestsLeftContainer, false);
		}
		
		scrollView.ResetPosition();
        ResetPositions();

        grid.GetComponent<UIAnchor>().enabled = true;
    }

	public void OnDisable() {
		GameManager.UpdateAllianceQuests -= UpdateAllianceQuests;
		CancelInvoke("UpdateTimer");
    }
	
    /// <summary>
    /// Positions are reset once more on the first frame after each enable, on top of the reset
    /// already done in OnEnable.
    /// </summary>
    public void Update() {
        // fix that bug that makes the quests scroll down at initialization
        if (!positionsInitialized) {
            positionsInitialized = true;
            ResetPositions();
        }
    }

    public void ResetPositions() {
        scrollView.ResetPosition();
        grid.Reposition(0f);
    }
}
