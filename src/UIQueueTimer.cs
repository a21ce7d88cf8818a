/*
 * Drives one queue row in the UI for a running QueueTimer. DisplayTimer binds the timer, wires the
 * row's buttons, picks an icon and sets per-type flags for free speed-up, help and details, then
 * starts UpdateTimer once a second. Each tick picks one of four button states in priority order
 * (free speed-up, alliance help, video ad, plain speed-up), recolors the bar, updates the progress
 * and time label, and raises QueueTick. When time runs out or no timer is bound, the tick stops
 * itself, removes or hides the row, repositions the queue grid and drops march, rally and
 * gathering timers from the game's lists.
 */
using UnityEngine;
using System.Collections.Generic;
using System;
using System.Linq;
using I2.Loc;

public class UIQueueTimer : MonoBehaviour
{
    public UIProgressBar progressBar;
    public UILabel progressBarLabel;
    public UILabel timerNameLabel;
    public UIButton freeSpeedUpButton;
    public UIButton requestHelpButton;
    public UIButton speedUpButton;
    public UIButton idleButton;
    public UILabel idleButtonLabel;
    public UIButton detailsButton;
    public UIButton freeVideoAdButton;
    public UISprite foregroundBar;
    public UISprite iconSprite;
    /// <summary>
    /// When true, completion hides the progress bar's parent and goes back a window instead of
    /// destroying the bar and rechecking the queue's bars.
    /// </summary>
    public bool isDisplayOnly;
    /// <summary>
    /// Shown by EnableLoader when the free speed-up button is clicked.
    /// </summary>
    public GameObject loader;
    /// <summary>
    /// Last button state chosen by UpdateTimer; the video ad indicator shows only while this is
    /// Default.
    /// </summary>
    public TimerState queueTimerState = TimerState.Default;
    /// <summary>
    /// Optional; when null, the tick skips the indicator and label anchor step.
    /// </summary>
    public UIWidget videoAd;
    /// <summary>
    /// Shown by SetProgressBarIdle and hidden again on every running tick.
    /// </summary>
    public GameObject idleIndicator;

    private QueueTimer m_QueueTimer;
    /// <summary>
    /// Per-type flags set in DisplayTimer; UpdateTimer reads them to decide which button states may
    /// apply.
    /// </summary>
    private bool m_HasHelpRequest;
    private bool m_HasFreeSpeedUp;
	/// <summary>
	/// Starts true; DisplayTimer sets it false for every matched type except StartRallyTimer, which
	/// sets it true, and GatheringTimer, which leaves it as is.
	/// </summary>
	private bool m_HasDetailsButton = true;
	/// <summary>
	/// Set from outside through SetVideoIndicator; one of the conditions for both the video ad
	/// state and the indicator.
	/// </summary>
	private bool shouldShowVideoIndicator;
	/// <summary>
	/// Set in DisplayTimer, true only for building, hero equipment, hero supplies, troop training,
	/// research, quest and healing timers.
	/// </summary>
	private bool canShowVideoAdIndicator;

    /// <summary>
    /// Raised with the bound timer after each running tick's display update; not raised on the
    /// completing tick.
    /// </summary>
    public event Action<QueueTimer> QueueTick;

    public QueueTimer QueueTimer
    {
        get { return m_QueueTimer; }
    }

    public enum TimerState
    {
        FreeSpeedUp,
        Help,
        Default
    }

    /// <summary>
    /// Binds a timer to this row; null unbinds it and stops the ticks without running the
    /// completion steps. The type checks are separate ifs, not an else chain, so every matching
    /// block runs in order and later blocks overwrite earlier flags and icons.
    /// </summary>
    public void DisplayTimer(QueueTimer queueTimer)
    {
        if (queueTimer == null)
        {
            m_QueueTimer = null;
            CancelInvoke("UpdateTimer");
            return;
        }

        m_QueueTimer = queueTimer;

        timerNameLabel.text = queueTimer.Description;

        if (freeSpeedUpButton != null)
        {
            // Two handlers: one spends the free speed-up on this timer, the other shows the
            // loader.
            EventDelegate.Add(freeSpeedUpButton.onClick, () => GameManager.Instance.UseFreeSpeedUp(queueTimer));
            EventDelegate.Add(freeSpeedUpButton.onClick, new EventDelegate.Callback(EnableLoader));
        }

        if (requestHelpButton != null)
        {
            EventDelegate.Add(requestHelpButton.onClick, new EventDelegate.Callback(RequestHelp));
        }

        if (speedUpButton != null)
        {
            // Both the paid speed-up and the video ad button open the speed-up items window;
            // handlers added near the end of this method record which timer was pressed.
            speedUpButton.GetComponent<UIWindowButton>().window = GameManager.Instance.uiWindows.speedUpItems;
        }

        if (freeVideoAdButton != null)
        {
            freeVideoAdButton.GetComponent<UIWindowButton>().window = GameManager.Instance.uiWindows.speedUpItems;               
        }

		if (queueTimer is TrainTroopsTimer)
		{
			m_HasFreeSpeedUp = false;
			m_HasDetailsButton = false;
			m_HasHelpRequest = false;
			SetIconSprite("train_icon");
		}

		if (queueTimer is HealTroopsTimer)
		{
			m_HasFreeSpeedUp = false;
			m_HasHelpRequest = true;
			m_HasDetailsButton = false;
			SetIconSprite("heal_icon");
		}

		if (queueTimer is DailyQuestTimer)
		{
			m_HasFreeSpeedUp = false;
			m_HasHelpRequest = false;
			m_HasDetailsButton = false;
			SetIconSprite("quest_icon");
		}

		if (queueTimer is AllianceQuestTimer)
		{
			m_HasFreeSpeedUp = false;
			m_HasHelpRequest = false;
			m_HasDetailsButton = false;
			SetIconSprite("quest_icon");
		}

		//VIP quests do not offer free Speed Ups
		if (queueTimer is VipQuestTimer)
		{
			m_HasFreeSpeedUp = false;
			m_HasHelpRequest = false;
			m_HasDetailsButton = false;
			SetIconSprite("quest_icon");
		}

		if (queueTimer is UpgradeBuildingTimer)
		{
			m_HasHelpRequest = true;
			m_HasFreeSpeedUp = true;
			m_HasDetailsButton = false;
			// Building upgrades take their icon name from the timer itself rather than a fixed
			// name.
			SetIconSprite(((UpgradeBuildingTimer)queueTimer).IconName());
		}

		if (queueTimer is MarchTimer)
		{
			m_HasDetailsButton = false;
			// The march icon follows the march type; rally marches also disable the speed-up
			// button, and any type not listed gets the attack icon.
			switch ((March.Type)(m_QueueTimer as MarchTimer).MarchType)
			{
			case March.Type.Scout:
			case March.Type.ScoutReturn:
				SetIconSprite("scout_icon");
				break;
			case March.Type.Trade:
			case March.Type.ReturningTrade:
				SetIconSprite("gather_icon");
				break;
			case March.Type.Rally:
				SetIconSprite("queue_rally_icon");
				speedUpButton.isEnabled = false;
				break;
			case March.Type.Reinforce:
			case March.Type.ReturningReinforce:
				SetIconSprite("queue_reinforce_icon");
				break;
			default:
				SetIconSprite("attack_icon");
				break;
			}
		}

		if (queueTimer is ResearchTimer)
		{
			m_HasHelpRequest = true;
			m_HasDetailsButton = false;
			m_HasFreeSpeedUp = false;
			SetIconSprite("research_icon");
		}

		if (queueTimer is GatheringTimer)
		{
			// Gathering timers have the speed-up button disabled.
			speedUpButton.isEnabled = false;
			SetIconSprite("gather_icon");
		}

		if (queueTimer is StartRallyTimer)
		{
			m_HasFreeSpeedUp = false;
			m_HasHelpRequest = false;
			m_HasDetailsButton = true;
			if (detailsButton != null)
			{
				// Set replaces any handlers already on the details button, so rebinding does not
				// stack rally callbacks.
				EventDelegate.Set(detailsButton.onClick, new EventDelegate.Callback(OpenRallyDetails));
			}
			SetIconSprite("queue_rally_icon");
		}

        if (queueTimer is UpgradeHeroEquipmentTimer)		
        {		
            m_HasHelpRequest = true;
            m_HasFreeSpeedUp = false;
            m_HasDetailsButton = false;
            SetIconSprite("construction_icon");		
        }
        
        if (queueTimer is UpgradeHeroSuppliesTimer)		
        {		
            m_HasHelpRequest = true;
            m_HasFreeSpeedUp = false;
            m_HasDetailsButton = false;
            SetIconSprite("construction_icon");		
        }
			
        if (speedUpButton != null)
        {			
            // Both buttons store this timer in UISpeedUpItems.timerPressed when clicked, so the
            // speed-up flow gets this row's timer.
            EventDelegate.Add(speedUpButton.GetComponent<UIButton>().onClick, new EventDelegate.Callback(SetTimerForSpeedupWindow));			
        }
		
        if (freeVideoAdButton != null)
        {
            EventDelegate.Add(freeVideoAdButton.GetComponent<UIButton>().onClick, new EventDelegate.Callback(SetTimerForSpeedupWindow));
		}

		this.canShowVideoAdIndicator = this.m_QueueTimer is UpgradeBuildingTimer ||
									   this.m_QueueTimer is UpgradeHeroEquipmentTimer ||
									   this.m_QueueTimer is UpgradeHeroSuppliesTimer ||
									   this.m_QueueTimer is TrainTroopsTimer ||
									   this.m_QueueTimer is ResearchTimer ||
									   this.m_QueueTimer is DailyQuestTimer ||
									   this.m_QueueTimer is AllianceQuestTimer ||
									   this.m_QueueTimer is VipQuestTimer ||
									   this.m_QueueTimer is HealTroopsTimer;

        // First tick after about a millisecond, then once per second.
        InvokeRepeating("UpdateTimer", 0.001f, 1);
    }

	public void OpenRallyDetails()
	{
		// Casts the bound timer to StartRallyTimer; DisplayTimer wires this to the details button
		// only for that type.
		GameManager.Instance.uiScripts.uiRally.OpenRallyDetailsByID(((StartRallyTimer)m_QueueTimer).ActiveRally.ID, ((StartRallyTimer)m_QueueTimer).ActiveRally);
	}

    public void EnableLoader()
    {
        if (loader != null)
        {
            loader.SetActive(true);
        }
    }

    /// <summary>
    /// Does nothing when no icon sprite is assigned; otherwise also makes the icon visible.
    /// </summary>
    private void SetIconSprite(string spriteName)
    {
        if (iconSprite != null)
        {
            iconSprite.spriteName = spriteName;
            iconSprite.gameObject.SetActive(true);
        }	
    }

    public void SetVideoIndicator(bool isVisible)
    {
        this.shouldShowVideoIndicator = isVisible;
    }

    /// <summary>
    /// Runs once a second from InvokeRepeating. Each branch is reached only when the earlier ones
    /// fail, so free speed-up wins over help, help over video ad, and the plain speed-up button is
    /// the fallback.
    /// </summary>
    public void UpdateTimer()
    {
        // Completion path; it returns before the bar, label and QueueTick updates, and the
        // cancelled invoke keeps it from running again.
        if (m_QueueTimer == null || m_QueueTimer.TimeLeft <= 0)
        {
            CancelInvoke("UpdateTimer");
            SoundManager.Instance.PlayTaskCompletionSound();
            if (!isDisplayOnly)
            {
                // A regular row is destroyed and the queue rechecks its bars; a display-only row
                // hides the bar's parent and leaves the window instead.
                NGUITools.Destroy(progressBar.gameObject);
                GameManager.Instance.uiScripts.uiQueue.CheckActiveProgressBars();
            }
            else
            {
                NGUITools.SetActive(progressBar.transform.parent.gameObject, false);
                UIWindow.GoBack();
            }
            GameManager.Instance.uiComponents.queueDisplay.GetComponent<UIGrid>().Reposition();

            // Only march, rally and gathering timers are removed from game lists here.
            if (m_QueueTimer is MarchTimer)
            {
                Game.Instance.MarchTimers.Remove((MarchTimer)m_QueueTimer);
            }
            if (m_QueueTimer is StartRallyTimer)
            {
                Game.Instance.StartRallyTimers.Remove((StartRallyTimer)m_QueueTimer);
            }
            if (m_QueueTimer is GatheringTimer)
            {
                Game.Instance.GatheringTimers.Remove((GatheringTimer)m_QueueTimer);
            }
            return;
        }

        // not completed
        if (idleButton != null)
        {
            // A running tick always hides the idle button and indicator, undoing
            // SetProgressBarIdle within a second.
            NGUITools.SetActive(idleButton.gameObject, false);
        }

        if (idleIndicator != null)
        {
            NGUITools.SetActive(idleIndicator.gameObject, false);
        }

        // With an active VIP state the limit comes from the VIP level, otherwise it is 5; it is
        // multiplied by 60 before comparing with TimeLeft, so the default gives 300: TimeLeft 290
        // qualifies, 310 does not.
        uint vipFreeSpeedup = Game.Instance.VipState != null && Game.Instance.VipState.IsActive ? Game.VIPLevels[Game.Instance.VipState.Level].FreeSpeedUp : 5u;

		// Free speed-up state, only for timer types whose m_HasFreeSpeedUp is true.
		if (m_QueueTimer.TimeLeft <= vipFreeSpeedup * 60 && m_HasFreeSpeedUp)
        {
			foregroundBar.spriteName = "progress_bar_purple";
            if (speedUpButton != null)
            {
                NGUITools.SetActive(speedUpButton.gameObject, false);
            }

            if (requestHelpButton != null)
            {
                NGUITools.SetActive(requestHelpButton.gameObject, false);
            }

			if (freeSpeedUpButton != null)
			{
                NGUITools.SetActive(freeSpeedUpButton.gameObject, true);

                if (m_QueueTimer is UpgradeBuildingTimer)
                {
                    UpgradeBuildingTimer queueTimer = (UpgradeBuildingTimer)m_QueueTimer;
                    // For a building upgrade whose tile is in the currently-building list, the
                    // city tile's free button is switched on too; the search includes inactive
                    // children and takes the first match.
                    if (GameManager.currentlyBuildingTileId.Contains((int)(queueTimer).TileId))
                    {
                        GameObject tile = GameManager.cityTiles[(int)(queueTimer).TileId];
                        UICityTile cityTile = tile.GetComponentsInChildren<UICityTile>(true)[0];
                        cityTile.SetFreeButton(true);
                    }
                }

                // The state is recorded only when the free speed-up button exists.
                this.queueTimerState = TimerState.FreeSpeedUp;
            }

            if (freeVideoAdButton != null)
            {
                NGUITools.SetActive(freeVideoAdButton.gameObject, false);
            }

            // The object name records the last state shown: 1 free speed-up, 2 help, 3 video ad,
            // or the time left after returning to default. Renaming and repositioning happen only
            // on a change, not every tick, and no branch overwrites a name of 0.
            if(this.gameObject.name != "1" && this.gameObject.name != "0")
			{
				this.gameObject.name = "1";
                UIGrid grid = GameManager.Instance.uiComponents.queueDisplay.GetComponent<UIGrid>();
                
                if (grid != null)
                {
                    grid.Reposition();
					grid.repositionNow = true;
                }
            }
        }
        else if (m_HasHelpRequest && !m_QueueTimer.isHelpRequested() && Game.Instance.User.IsInAlliance)
        {
			// Help state: the timer type allows help, none has been requested yet and the user is
			// in an alliance.
			foregroundBar.spriteName = "progress_bar_orange";

            if (requestHelpButton != null)
            {
                NGUITools.SetActive(requestHelpButton.gameObject, true);
                requestHelpButton.isEnabled = true;
                this.queueTimerState = TimerState.Help;
            }

			if (freeSpeedUpButton != null)
			{
				NGUITools.SetActive(freeSpeedUpButton.gameObject, false);
			}

            if (speedUpButton != null)
            {
                NGUITools.SetActive(speedUpButton.gameObject, false);
            }

            if (freeVideoAdButton != null)
            {
                NGUITools.SetActive(freeVideoAdButton.gameObject, false);
            }

            if (this.gameObject.name != "2" && this.gameObject.name != "0")
			{
                this.gameObject.name = "2";
				UIGrid grid = GameManager.Instance.uiComponents.queueDisplay.GetComponent<UIGrid>();
                
                if (grid != null)
                {
                    grid.Reposition();
					grid.repositionNow = true;
                }
            }
        }
		else if (m_QueueTimer.TimeLeft < Game.Instance.VideoAdsMinTimer && VideoAdHandler.CanShowVideoAd()
				 && this.canShowVideoAdIndicator && this.shouldShowVideoIndicator)
        {
            // Video ad state: time left below the game's video ad minimum, an ad available, a
            // timer type that allows it and the indicator switched on through SetVideoIndicator.
            foregroundBar.spriteName = "progress_bar_cool_blue";
            
            if (speedUpButton != null)
            {
                NGUITools.SetActive(speedUpButton.gameObject, false);
            }

            if (requestHelpButton != null)
            {
                NGUITools.SetActive(requestHelpButton.gameObject, false);
            }

            if (freeSpeedUpButton != null)
            {
                NGUITools.SetActive(freeSpeedUpButton.gameObject, false);
                // Here the state resets to Default only when a free speed-up button exists.
                this.queueTimerState = TimerState.Default;
            }

            if (freeVideoAdButton != null)
            {
                NGUITools.SetActive(freeVideoAdButton.gameObject, true);
            }

            if (this.gameObject.name != "3" && this.gameObject.name != "0")
            {
                this.gameObject.name = "3";
                UIGrid grid = GameManager.Instance.uiComponents.queueDisplay.GetComponent<UIGrid>();

                if (grid != null)
                {
                    grid.Reposition();
                    grid.repositionNow = true;
                }
            }
        }
        else
        {
            // Default state: only the paid speed-up button is shown.
            foregroundBar.spriteName = "progress_bar_blue";
            
            if (freeSpeedUpButton != null)
            {
                NGUITools.SetActive(freeSpeedUpButton.gameObject, false);
            }
            if (requestHelpButton != null)
            {
                NGUITools.SetActive(requestHelpButton.gameObject, false);
            }
            if (speedUpButton != null)
            {
                NGUITools.SetActive(speedUpButton.gameObject, true);
                this.queueTimerState = TimerState.Default;
            }
            if (freeVideoAdButton != null)
            {
                NGUITools.SetActive(freeVideoAdButton.gameObject, false);
            }

            // Only a row leaving the help or video ad state is renamed; a name of 1 from the free
            // speed-up state stays. The new name is the time left as text, e.g. 125 becomes "125".
            if (this.gameObject.name == "2" || this.gameObject.name == "3")
			{
				if (this.gameObject.name != "0")
				{
	                this.gameObject.name = m_QueueTimer.TimeLeft.ToString();
	                UIGrid grid = GameManager.Instance.uiComponents.queueDisplay.GetComponent<UIGrid>();

	                if (grid != null)
	                {
	                    grid.Reposition();
						grid.repositionNow = true;
	                }
				}
            }
        }

        //
        // HACK BEGIN: big hacks below to show the details button instead of speedup
        //
		if (m_QueueTimer is StartRallyTimer && detailsButton != null)
		{
			// For rally start timers this runs after the state branches, so it overrides their
			// speed-up button and shows details instead; DisplayTimer sets the details flag true
			// for this type.
			if (m_HasDetailsButton)
			{
				NGUITools.SetActive(speedUpButton.gameObject, false);
				NGUITools.SetActive(detailsButton.gameObject, true);
			}
			else
			{
				NGUITools.SetActive(detailsButton.gameObject, false);
			}
		}
        //
        // HACK END
        //

        float progress = 1f - (float)m_QueueTimer.TimeLeft / (float)m_QueueTimer.RealTime;
        // Progress is the elapsed fraction: TimeLeft 30 of RealTime 120 gives 1 - 0.25 = 0.75.
        progressBar.value = progress;
        progressBarLabel.text = Utils.FormatTime(m_QueueTimer.TimeLeft);

        if (QueueTick != null)
        {
            QueueTick(m_QueueTimer);
        }

        if (videoAd != null)
        {
			// Shown only in the Default state with the indicator flag on and an ad available; the
			// label's right anchor moves to -60 to make room, else -22.
			bool isActive = (shouldShowVideoIndicator) && (this.queueTimerState == TimerState.Default) && VideoAdHandler.CanShowVideoAd();
			NGUITools.SetActive(videoAd.gameObject, isActive);
			progressBarLabel.rightAnchor.absolute = isActive ? -60 : -22;
        }
    }

    public void SetTimerForSpeedupWindow()
    {
        // Stores this row's timer in a static field of UISpeedUpItems; both speed-up buttons call
        // this on click.
        UISpeedUpItems.timerPressed = m_QueueTimer;
    }

    /// <summary>
    /// Hides the time label and video indicator and shows the idle button with the given text; the
    /// next running tick hides the idle button and indicator again.
    /// </summary>
    public void SetProgressBarIdle(string buttonLabel)
    {
        NGUITools.SetActive(progressBarLabel.gameObject, false);
        NGUITools.SetActive(videoAd.gameObject, false);
        NGUITools.SetActive(idleButton.gameObject, true);
        idleButtonLabel.text = buttonLabel;
        NGUITools.SetActive(idleIndicator, true);
    }

    public void RequestHelp()
    {
        // Hands the bound timer to GameManager's help request.
        GameManager.Instance.RequestHelp(m_QueueTimer);
    }
}
