/*
 * Summarises the quest categories on a menu. On each enable it marks each category with a check
 * when something is ready to claim, or when VIP auto-completes that kind and the list is not
 * empty, and with an arrow otherwise. It rewires the alliance and VIP buttons by alliance
 * membership and VIP state, takes the seconds left until each quest list refreshes and starts a
 * once-a-second countdown that OnDisable stops. UpdateTimers lowers these local counters each tick
 * instead of re-reading the refresh dates.
 */
using UnityEngine;
using System;
using I2.Loc;

public class UIRecommendedQuests : MonoBehaviour
{
    public GameObject empireQuests;
    public GameObject dailyQuests;
    public GameObject allianceQuests;
    public GameObject VIPQuests;

    public UISprite checkIconEmpireQuests;
    public UISprite checkIconDailyQuests;
    public UISprite checkIconAllianceQuests;
    public UISprite checkIconVIPQuests;
    public UISprite arrowCityQuests;
    public UISprite arrowDailyQuests;
    public UISprite arrowAllianceQuests;
    public UISprite arrowVipQuests;
    public UILabel dailyQuestsTimeLeftLabel;
    public UILabel allianceQuestsTimeLeftLabel;
    public UILabel vipQuestsTimeLeftLabel;

	private int dailyQuestSecondsLeftTillRefresh;
	private int allianceQuestSecondsLeftTillRefresh;
	private int vipQuestSecondsLeftTillRefresh;

	private UIButton allianceQuestsButton;
	private UIWindowButton allianceQuestsWindowButton;

	private UIButton vipQuestsButton;
	private UIWindowButton vipQuestsWindowButton;

    /// <summary>
    /// Caches the button components of the alliance and VIP quest objects so OnEnable can rewire
    /// them on each enable.
    /// </summary>
    void Awake()
	{
		this.allianceQuestsButton = this.allianceQuests.GetComponent<UIButton>();
        this.allianceQuestsWindowButton = this.allianceQuests.GetComponent<UIWindowButton>();

        this.vipQuestsButton = this.VIPQuests.GetComponent<UIButton>();
        this.vipQuestsWindowButton = this.VIPQuests.GetComponent<UIWindowButton>();     
	}

    public void OnEnable()
    {
        // Comparing a flag with this true value is the same as testing the flag, so each VIP
        // result is true only with an active VIP state whose level auto-completes that quest kind.
        bool VIPPackageActive = true;
        //VIP Daily,Alliance and VIP Quests that auto-complete
        bool VIPDailyQuestActive = Game.Instance.VipState.IsActive && (Game.VIPLevels[Game.Instance.VipState.Level].AutoCompleteDailyQuests == VIPPackageActive);
        bool VIPAllianceQuestsActive = Game.Instance.VipState.IsActive && (Game.VIPLevels[Game.Instance.VipState.Level].AutoCompleteAllianceQuests == VIPPackageActive);
        bool VIPVipQuestsActive = Game.Instance.VipState.IsActive && (Game.VIPLevels[Game.Instance.VipState.Level].AutoCompleteVipQuests == VIPPackageActive);

        //Check for completed Empire Quests
        if (GameManager.Instance.cityQuests.Find(x => x.GetQuestCategory() == CityQuest.Category.Completed) != null)
        {
            checkIconEmpireQuests.cachedGameObject.SetActive(true);
            arrowCityQuests.cachedGameObject.SetActive(false);
        }

        else
        {
            checkIconEmpireQuests.cachedGameObject.SetActive(false);
            arrowCityQuests.cachedGameObject.SetActive(true);
        }

		// Daily quests get a check when any is completed, or when the list is not empty and VIP
		// auto-completes daily quests; otherwise an arrow.
		if (GameManager.Instance.dailyQuests.Find(x => x.QuestStatus == DailyQuest.Status.Completed) != null ||
			(GameManager.Instance.dailyQuests.Count > 0 && VIPDailyQuestActive))
		{
			checkIconDailyQuests.cachedGameObject.SetActive(true);
			arrowDailyQuests.cachedGameObject.SetActive(false);
		}

		else
		{
			checkIconDailyQuests.cachedGameObject.SetActive(false);
			arrowDailyQuests.cachedGameObject.SetActive(true);
		}

        //Check for completed Alliance Quests
        if (Game.Instance.User.IsInAlliance)
		{
            // In an alliance the window button opens its window and the click list is cleared,
            // dropping a join handler set on an earlier enable; outside one, the window button is
            // off and a click launches the join alliance window instead.
            this.allianceQuestsWindowButton.enabled = true;
            this.allianceQuestsButton.onClick.Clear();

			if (GameManager.Instance.allianceQuests.Find(x => x.QuestStatus == AllianceQuest.Status.Completed) != null || 
				(GameManager.Instance.allianceQuests.Count > 0 && VIPAllianceQuestsActive))
			{
				checkIconAllianceQuests.cachedGameObject.SetActive(true);
				arrowAllianceQuests.cachedGameObject.SetActive(false);
			}

			else
			{
				checkIconAllianceQuests.cachedGameObject.SetActive(false);
				arrowAllianceQuests.cachedGameObject.SetActive(true);
			}
		}

		else 
		{
            this.allianceQuestsWindowButton.enabled = false;
            EventDelegate.Set(this.allianceQuestsButton.onClick, GameManager.Instance.LaunchJoinAllianceOrAllianceWindow);
		}

        //Check for completed VIP Quests
		if (GameManager.Instance.vipQuests != null)
        {
            // The VIP row is updated only when the VIP quest list exists; otherwise it keeps its
            // last state.
            if (GameManager.Instance.vipQuests.Find(x => x.QuestStatus == AllianceQuest.Status.Completed) != null ||
                (GameManager.Instance.vipQuests.Count > 0 && VIPVipQuestsActive))
            {
                checkIconVIPQuests.cachedGameObject.SetActive(true);
                arrowVipQuests.cachedGameObject.SetActive(false);
            }

            else
            {
                checkIconVIPQuests.cachedGameObject.SetActive(false);
                arrowVipQuests.cachedGameObject.SetActive(true);
            }

            if (Game.Instance.VipState.IsActive)
            {
				// With VIP active the button opens the empire quests window; otherwise it has no
				// window and a click opens VIP activation.
				this.vipQuestsWindowButton.window = GameManager.Instance.uiWindows.empireQuests;
                this.vipQuestsButton.onClick.Clear();
            }

            else
            {
				this.vipQuestsWindowButton.window = null;
				EventDelegate.Set(this.vipQuestsButton.onClick, GameManager.Instance.LaunchActivateVIPWindow);
            }   
        }

		// The first tick comes after OnEnable finishes, so the counters below are set before it
		// reads them.
		InvokeRepeating("UpdateTimers", 0.001f, 1f);
		// Seconds until refresh, truncated to whole seconds; a refresh time already past gives
		// zero or less and a blank label.
		dailyQuestSecondsLeftTillRefresh = (int)(GameManager.dateForDailyQuestsRefresh - DateTime.UtcNow).TotalSeconds;
		allianceQuestSecondsLeftTillRefresh = (int)(GameManager.dateForAllianceQuestsRefresh - DateTime.UtcNow).TotalSeconds;

        if (GameManager.Instance.vipQuests != null)
        {
            vipQuestSecondsLeftTillRefresh = (int)(GameManager.dateForVipQuestsRefresh - DateTime.UtcNow).TotalSeconds;
        }
    }

    public void UpdateTimers()
    {
        //Format
        string formatString;
        // Right-to-left languages put the time before the text.
        if (LocalizationManager.IsRight2Left)
        {
            formatString = "{0} " + ScriptLocalization.DailyQuestRefreshQuestsTimer;
        }
        else
        {
            formatString = ScriptLocalization.DailyQuestRefreshQuestsTimer + " {0}";
        }

        //Daily Quest
        if (dailyQuestSecondsLeftTillRefresh > 0)
        {
            // Post-decrement shows the current count, then lowers it: a counter of 2 shows 2, then
            // 1, then a blank label.
            dailyQuestsTimeLeftLabel.text = string.Format(formatString, Utils.FormatTime(dailyQuestSecondsLeftTillRefresh--));
        }

        else
        {
            dailyQuestsTimeLeftLabel.text = string.Empty;
        }

        //Alliance Quest
        if (allianceQuestSecondsLeftTillRefresh > 0)
        {
            allianceQuestsTimeLeftLabel.text = string.Format(formatString, Utils.FormatTime(allianceQuestSecondsLeftTillRefresh--));
        }

        else
        {
            allianceQuestsTimeLeftLabel.text = string.Empty;
        }

        if (GameManager.Instance.vipQuests != null)
        {
            if (vipQuestSecondsLeftTillRefresh > 0)
            {
                vipQuestsTimeLeftLabel.text = string.Format(formatString, Utils.FormatTime(vipQuestSecondsLeftTillRefresh--));
            }

            else
            {
                vipQuestsTimeLeftLabel.text = string.Empty;
            }
        }
    }

	public void OnDisable()
	{
		// Stops the countdown; OnEnable restarts it with freshly computed counters.
		CancelInvoke ("UpdateTimers");
	}

}
