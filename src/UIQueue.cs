/*
 * Keeps the city's queue of progress bars: each QueueTimer passed to DisplayTimer becomes a child
 * bar, and idle bars with fixed names offer building, research or training when those queues are
 * free. Every add or remove anchors the bar to this object, lays out queueGrid and calls
 * CheckActiveProgressBars. That method counts the children of queueDisplayTransform, hides the
 * panel when there are none and sizes it. When there are more bars than activeProgressBarsDisplay,
 * a group button shows how many are hidden, and ToggleProgressBarsDisplay switches between the
 * short and full heights. CheckVideoAdsIndicator picks at most one timer to carry the video ad
 * marker.
 */
using System;
using I2.Loc;
using System.Linq;
using UnityEngine;
using SimpleJson;

public class UIQueue : MonoBehaviour
{
    /// <summary>
    /// Number of bars visible while the group is collapsed. The more label shows the rest, so 5
    /// bars with 2 shown reads 3 followed by the lowercased localized word.
    /// </summary>
    public int activeProgressBarsDisplay = 2;

    public GameObject queueTimerPrefab;
    public GameObject progressBarGroupButton;
    public UIWidget heightModifier;
    public UIGrid queueGrid;
    public Transform queueDisplayTransform;
    public UIPanel progressBarPanel;
    public GameObject trainAvailable;
    public GameObject researchAvailable;
    public GameObject buildAvailable;

    private GameObject m_QueueTimer;
    private UIWidget m_ProgressBarForeground;

    /// <summary>
    /// Cached from queueGrid.cellHeight in Awake and used as one bar's share of the panel height.
    /// </summary>
    private float progressBarHeight;
    private UIProgressBarGroupButton uiProgressBarGroupButton;
    /// <summary>
    /// False means collapsed, with the label showing the hidden count. True means full height, with
    /// the label reading Close.
    /// </summary>
    private bool isProgressBarGroupExpanded = false;
    /// <summary>
    /// Child count of queueDisplayTransform as of the last CheckActiveProgressBars. The label
    /// arithmetic elsewhere reads this stored value, not a fresh count.
    /// </summary>
    private int activeProgressBars;

    /// <summary>
    /// Invoked from DisplayTimer with each new bar's UIQueueTimer, and only while onboarding is
    /// active.
    /// </summary>
    public static Action<UIQueueTimer> OnChildAdd;

    //Time of the progress bar timer that needs to be moved to the top
    private const string buildAvailableName = "31557600";
    /// <summary>
    /// Like the build name, these are fixed child names. Transform.Find looks bars up by them, so
    /// each idle bar exists at most once under this object.
    /// </summary>
    private const string researchAvailableName = "31557601";
    private const string trainAvailableName = "31557602";

    void Awake()
    {
        progressBarHeight = (float)queueGrid.cellHeight;
        uiProgressBarGroupButton = progressBarGroupButton.GetComponent<UIProgressBarGroupButton>();
        // Children of the grid are ordered with Utils.SortById whenever it lays them out.
        queueGrid.onCustomSort = (Comparison<Transform>)Utils.SortById;
    }

    void OnEnable()
    {
        // On re-enable the panel is shown only if bars already exist, and the count, height and
        // button are refreshed to match them.
        if (queueDisplayTransform.childCount > 0)
        {
            NGUITools.SetActive(progressBarPanel.cachedGameObject, true);
            queueGrid.Reposition();
            queueGrid.repositionNow = true;

            CheckActiveProgressBars();
        }
        else
        {
            NGUITools.SetActive(progressBarPanel.cachedGameObject, false);
        }
    }

    public void DisplayTimer(QueueTimer queueTimer)
    {
        NGUITools.SetActive(progressBarPanel.cachedGameObject, true);
        m_QueueTimer = NGUITools.AddChild(gameObject, queueTimerPrefab);

        // Onboarding workaround
        if (OnChildAdd != null && GameManager.isOnboardingActive)
        {
            // During onboarding, listeners receive the new UIQueueTimer, and the bar is named "0"
            // instead of by its remaining time.
            OnChildAdd(m_QueueTimer.GetComponent<UIQueueTimer>());
            m_QueueTimer.name = "0";
        }
        else
        {
            // Outside onboarding the name is TimeLeft as text, so a timer with 90 left is named
            // "90".
            m_QueueTimer.name = queueTimer.TimeLeft.ToString();
        }
       
        m_QueueTimer.GetComponent<UIProgressBar>().value = 0;
        m_QueueTimer.GetComponent<UIQueueTimer>().DisplayTimer(queueTimer);


        //Set the anchor to 0 so they stay attached to the local panel queue and not the player
        UIWidget progressBar = m_QueueTimer.GetComponent<UIWidget>();
        // Anchors are switched to OnUpdate so the reset takes effect. They are then retargeted to
        // this transform with zero absolute offsets on both sides and reset again. Finally they
        // are left on OnEnable so they are not recomputed every frame.
        progressBar.updateAnchors = UIRect.AnchorUpdate.OnUpdate;
        progressBar.ResetAndUpdateAnchors();
        progressBar.leftAnchor.target = transform;
        progressBar.leftAnchor.absolute = 0;
        progressBar.rightAnchor.target = transform;
        progressBar.rightAnchor.absolute = 0;
        progressBar.ResetAndUpdateAnchors();
        progressBar.updateAnchors = UIRect.AnchorUpdate.OnEnable;

        // Reposition lays the grid out now, and repositionNow asks it to do so again on its next
        // update.
        queueGrid.Reposition();
        queueGrid.repositionNow = true;

        CheckActiveProgressBars();

        // The marker is recomputed only when a video ad can be shown. Otherwise existing markers
        // are left as they were.
        if (VideoAdHandler.CanShowVideoAd())
        {
            CheckVideoAdsIndicator();
        }

        //Determine the number of progress bars remaining
        if(!isProgressBarGroupExpanded && uiProgressBarGroupButton != null)
        {
            // Shows how many bars lie beyond the collapsed count, using the activeProgressBars
            // value just refreshed above.
            uiProgressBarGroupButton.buttonLabel.text = (activeProgressBars - activeProgressBarsDisplay) + " " + I2.Loc.ScriptLocalization.MoreButton.ToLower();
        }
    }

    public void CheckVideoAdsIndicator()
    {
        // Passing true includes inactive children, so hidden bars also take part in the pick and
        // have their marker cleared.
        var timersArray = GetComponentsInChildren<UIQueueTimer>(true);
        // Becomes true once the chosen timer's TimeLeft is below Game.Instance.VideoAdsMinTimer.
        bool hackTruncate = false;
        UIQueueTimer MinTimerAvailable = null;

        for (int i = 0; i < timersArray.Length; ++i)
        {
            var tmp = timersArray[i];
            QueueTimer queueTimer = tmp.QueueTimer;

            // Only these timer types can carry the marker. Any other timer, including one with no
            // QueueTimer, is only cleared.
            if (queueTimer is UpgradeBuildingTimer ||
                queueTimer is TrainTroopsTimer ||
                queueTimer is ResearchTimer ||
                queueTimer is DailyQuestTimer ||
                queueTimer is AllianceQuestTimer ||
                queueTimer is VipQuestTimer ||
                queueTimer is UpgradeHeroEquipmentTimer ||
                queueTimer is UpgradeHeroSuppliesTimer ||
                queueTimer is HealTroopsTimer)
            {
                // With a threshold of 300 and times visited as 100, 600, 200: 100 is picked first
                // and sets the flag, 600 is passed over because it is not under 300, and 200
                // replaces 100. Visited as 600, 100, 200, the flag never sets and 600 stays.
                if (MinTimerAvailable == null)
                {
                    MinTimerAvailable = tmp;
                    if (MinTimerAvailable.QueueTimer.TimeLeft < Game.Instance.VideoAdsMinTimer)
                    {
                        hackTruncate = true;
                    }
                }
                else
                {
                    // Once an under-threshold timer is picked, only a longer under-threshold timer
                    // replaces it.
                    if (tmp.QueueTimer.TimeLeft < Game.Instance.VideoAdsMinTimer && tmp.QueueTimer.TimeLeft > MinTimerAvailable.QueueTimer.TimeLeft)
                    {
                        MinTimerAvailable = tmp;
                        hackTruncate = true;
                    }

                    // While the flag is false the pick is just the longest eligible timer. The
                    // flag cannot turn true later, because a pick at or above the threshold is
                    // never beaten by the rule above.
                    if (MinTimerAvailable.QueueTimer.TimeLeft < tmp.QueueTimer.TimeLeft && !hackTruncate)
                    {
                        MinTimerAvailable = tmp;
                    }
                }
            }
            // Every visited timer is cleared, so after the loop at most the chosen one shows the
            // marker.
            tmp.SetVideoIndicator(false);
        }
        if (MinTimerAvailable != null)
        {
            MinTimerAvailable.SetVideoIndicator(true);
        }
    }

    /// <summary>
    /// Requests all three idle bars. Each request checks its own conditions and whether its bar
    /// already exists before adding one.
    /// </summary>
    public void ResetData()
    {
        SetTrainAvailable();
        SetBuildingAvailable();
        SetResearchAvailable();
    }

    public void ShowBuilding()
    {
        // Get first quest
        CityQuest cityQuest = GameManager.Instance.cityQuests.FirstOrDefault(x => x.GetQuestCategory() == CityQuest.Category.Build);

        // Does nothing unless a Build quest exists and the city view is the active view.
        if (cityQuest != null && GameManager.activeView == GameManager.Instance.uiWindows.cityView)
        {
            // The quest's "level" and "what" requirements choose the building and level to
            // highlight.
            int buildLevel = cityQuest.Requirements.GetValue("level").ToInt32();
            int buildingId = cityQuest.Requirements.GetValue("what").ToInt32();
            // Show tutorial
            GameManager.Instance.HighlighBuilding(buildingId, buildLevel);
        }
    }

    public void SetBuildingAvailable()
    {
        // When BuildingsMaxLevelReached returns true, the idle build bar is removed instead of
        // added.
        if (GameManager.Instance.BuildingsMaxLevelReached())
        {
            DestroyBuildingAvailable();
        }
        else
        {
            GameManager.Instance.ScheduleTask(() =>
            {
                // Transform.Find with a plain name checks direct children, so an existing bar with
                // this name stops a second one from being added.
                Transform progressBar = transform.Find(buildAvailableName);

                // A bar is added only when GetFreeBuilder returns a nonzero value.
                if (progressBar == null && Game.Instance.GetFreeBuilder() != 0)
                {
                    NGUITools.SetActive(progressBarPanel.cachedGameObject, true);
                    progressBar = NGUITools.AddChild(gameObject, buildAvailable).transform;
                    progressBar.name = buildAvailableName;

                    progressBar.GetComponent<UIQueueTimer>().SetProgressBarIdle(ScriptLocalization.Build);

                    UILabel timerLabel = progressBar.GetComponent<UIQueueTimer>().timerNameLabel;
                    timerLabel.text = ScriptLocalization.BuildingQueueIdle;

                    UISprite timerIcon = progressBar.GetComponent<UIQueueTimer>().iconSprite;
                    timerIcon.spriteName = "construction_icon";

                    // Clicking the idle bar's button runs ShowBuilding.
                    EventDelegate.Add(progressBar.GetComponentInChildren<UIButton>().onClick, ShowBuilding);

                    UIWidget progressbar = progressBar.GetComponent<UIWidget>();
                    progressbar.updateAnchors = UIRect.AnchorUpdate.OnUpdate;
                    progressbar.ResetAndUpdateAnchors();
                    progressbar.leftAnchor.target = transform;
                    progressbar.leftAnchor.absolute = 0;
                    progressbar.rightAnchor.target = transform;
                    progressbar.rightAnchor.absolute = 0;
                    progressbar.ResetAndUpdateAnchors();
                    progressbar.updateAnchors = UIRect.AnchorUpdate.OnEnable;

                    queueGrid.Reposition();
                    queueGrid.repositionNow = true;
                    if (!isProgressBarGroupExpanded && uiProgressBarGroupButton != null)
                    {
                        uiProgressBarGroupButton.buttonLabel.text = (activeProgressBars - activeProgressBarsDisplay) + " " + I2.Loc.ScriptLocalization.MoreButton.ToLower();
                    }

                    CheckActiveProgressBars();
                }
            });
        }
    }

    public void DestroyBuildingAvailable()
    {
        // Does nothing if no bar with the build name is found. Otherwise it removes that bar, lays
        // the grid out again and recounts.
        GameManager.Instance.ScheduleTask(() =>
        {

            Transform progressBar = transform.Find(buildAvailableName);
            if (progressBar != null)
            {
                NGUITools.Destroy(progressBar.gameObject);
                queueGrid.Reposition();
                queueGrid.repositionNow = true;
                CheckActiveProgressBars();
            }
        });
    }

    public void OpenResearchWindow()
    {
        // If a university tile is found, activeTileId is set before the building details window is
        // shown. Without one, a notification appears instead.
        int? tileMaybe = UIMoreMenu.GetBuildingTileId(BuildingsTypes.UNIVERSITY);
        if (tileMaybe != null)
        {
            GameManager.activeTileId = tileMaybe.Value;
            UIWindow.Show(GameManager.Instance.uiWindows.buildingDetails, true);
        }
        else
        {
            UINotification.Instance.Show(ScriptLocalization.NoBuldingTitle, ScriptLocalization.NoBuldingDescription, "advisor_circle");
        }
    }

    public void SetResearchAvailable()
    {
        if (GameManager.Instance.ResearchesMaxLevelReached())
        {
            DestroyResearchAvailable();
        }
        else
        {
            GameManager.Instance.ScheduleTask(() =>
            {
                Transform progressBar = transform.Find(researchAvailableName);

                // The idle research bar is added only while no research is in progress.
                if (progressBar == null && !GameManager.isResearchInProgress)
                {
                    NGUITools.SetActive(progressBarPanel.cachedGameObject, true);
                    progressBar = NGUITools.AddChild(gameObject, researchAvailable).transform;
                    progressBar.name = researchAvailableName;

                    progressBar.GetComponent<UIQueueTimer>().SetProgressBarIdle(ScriptLocalization.Research);

                    UILabel timerLabel = progressBar.GetComponent<UIQueueTimer>().timerNameLabel;
                    timerLabel.text = ScriptLocalization.ResearchQueueIdle;

                    UISprite timerIcon = progressBar.GetComponent<UIQueueTimer>().iconSprite;
                    timerIcon.spriteName = "research_icon";

                    // Clicking this bar's button opens the university through OpenResearchWindow.
                    EventDelegate.Add(progressBar.GetComponentInChildren<UIButton>().onClick, OpenResearchWindow);

                    UIWidget progressbar = progressBar.GetComponent<UIWidget>();
                    progressbar.updateAnchors = UIRect.AnchorUpdate.OnUpdate;
                    progressbar.ResetAndUpdateAnchors();
                    progressbar.leftAnchor.target = transform;
                    progressbar.leftAnchor.absolute = 0;
                    progressbar.rightAnchor.target = transform;
                    progressbar.rightAnchor.absolute = 0;
                    progressbar.ResetAndUpdateAnchors();
                    progressbar.updateAnchors = UIRect.AnchorUpdate.OnEnable;

                    queueGrid.Reposition();
                    queueGrid.repositionNow = true;

                    if (!isProgressBarGroupExpanded && uiProgressBarGroupButton != null)
                    {
                        uiProgressBarGroupButton.buttonLabel.text = (activeProgressBars - activeProgressBarsDisplay) + " " + I2.Loc.ScriptLocalization.MoreButton.ToLower();
                    }

                    CheckActiveProgressBars();
                }
            });
        }
    }

    public void DestroyResearchAvailable()
    {
        GameManager.Instance.ScheduleTask(() =>
        {

            Transform progressBar = transform.Find(researchAvailableName);
            if (progressBar != null)
            {
                NGUITools.Destroy(progressBar.gameObject);
                queueGrid.Reposition();
                queueGrid.repositionNow = true;
                CheckActiveProgressBars();
            }
        });
    }

    public void OpenBarracksWindow()
    {
        // Follows the same flow as OpenResearchWindow, using the barracks tile.
        int? tileMaybe = UIMoreMenu.GetBuildingTileId(BuildingsTypes.BARRACKS);
        if (tileMaybe != null)
        {
            GameManager.activeTileId = tileMaybe.Value;
            UIWindow.Show(GameManager.Instance.uiWindows.buildingDetails, true);
        }
        else
        {
            UINotification.Instance.Show(ScriptLocalization.NoBuldingTitle, ScriptLocalization.NoBuldingDescription, "advisor_circle");
        }
    }

    public void SetTrainAvailable()
    {
        // Unlike build and research, there is no max-level check here. Only an existing bar or
        // training already in progress stops the add.
        GameManager.Instance.ScheduleTask(() =>
        {

            Transform progressBar = transform.Find(trainAvailableName);
            
            if (progressBar == null && !GameManager.isTrainingTroopsInProgress)
            {
                NGUITools.SetActive(progressBarPanel.cachedGameObject, true);
                progressBar = NGUITools.AddChild(gameObject, trainAvailable).transform;
                progressBar.name = trainAvailableName;

                progressBar.GetComponent<UIQueueTimer>().SetProgressBarIdle(ScriptLocalization.Train);

                UILabel timerLabel = progressBar.GetComponent<UIQueueTimer>().timerNameLabel;
                timerLabel.text = ScriptLocalization.TrainingQueueIdle;

                UISprite timerIcon = progressBar.GetComponent<UIQueueTimer>().iconSprite;
                timerIcon.spriteName = "train_icon";

                // Clicking this bar's button runs OpenBarracksWindow.
                EventDelegate.Add(progressBar.GetComponentInChildren<UIButton>().onClick, OpenBarracksWindow);

                UIWidget progressbar = progressBar.GetComponent<UIWidget>();
                progressbar.updateAnchors = UIRect.AnchorUpdate.OnUpdate;
                progressbar.ResetAndUpdateAnchors();
                progressbar.leftAnchor.target = transform;
                progressbar.leftAnchor.absolute = 0;
                progressbar.rightAnchor.target = transform;
                progressbar.rightAnchor.absolute = 0;
                progressbar.ResetAndUpdateAnchors();
                progressbar.updateAnchors = UIRect.AnchorUpdate.OnEnable;

                queueGrid.Reposition();
                queueGrid.repositionNow = true;

                if (!isProgressBarGroupExpanded && uiProgressBarGroupButton != null)
                {
                    // This label gets only the count and a space. CheckActiveProgressBars below
                    // rewrites it with the localized word when the group is collapsed and holds
                    // more bars than are shown.
                    uiProgressBarGroupButton.buttonLabel.text = (activeProgressBars - activeProgressBarsDisplay) + " ";
                }  

                CheckActiveProgressBars();
            }
        });
    }

    public void DestroyTrainAvailable()
    {
        // Does nothing if no bar with the train name is found. Otherwise it removes that bar and
        // refreshes the layout and count.
        GameManager.Instance.ScheduleTask(() =>
        {
            Transform progressBar = transform.Find(trainAvailableName);

            if (progressBar != null)
            {
                NGUITools.Destroy(progressBar.gameObject);
                queueGrid.Reposition();
                queueGrid.repositionNow = true;
                CheckActiveProgressBars();
            }
        });
    }

    public void CheckActiveProgressBars()
    {
        // Counts the children of queueDisplayTransform, whichever bars they are, idle ones
        // included.
        activeProgressBars = queueDisplayTransform.childCount;

        // The panel is visible exactly when at least one bar exists.
        NGUITools.SetActive(progressBarPanel.cachedGameObject, (activeProgressBars > 0));

        if (activeProgressBars > activeProgressBarsDisplay)
        {
            // Invoke finds the method by its name string, so renaming InvokeEnableMoreButton or
            // InvokeDisableMoreButton breaks these calls. Pending calls are not cancelled, so
            // several may be queued, and they run in the order scheduled.
            Invoke("InvokeEnableMoreButton", 0.5f);

            if(isProgressBarGroupExpanded)
            {
                // While expanded, the panel grows to fit every bar, such as 5 rows for 5 bars.
                SetProgressBarPanelHeight(activeProgressBars);
            }
            else
            {
                uiProgressBarGroupButton.buttonLabel.text = (activeProgressBars - activeProgressBarsDisplay) + " " +I2.Loc.ScriptLocalization.MoreButton.ToLower();
            }
        }
        else
        {
            Invoke("InvokeDisableMoreButton", 0.5f);
            // With the display count or fewer bars, the panel is sized to exactly those bars,
            // which is 0 rows when the queue is empty.
            SetProgressBarPanelHeight(activeProgressBars);
        }
    }

    void InvokeEnableMoreButton()
    {
        NGUITools.SetActive(progressBarGroupButton, true);
    }

    void InvokeDisableMoreButton()
    {
        NGUITools.SetActive(progressBarGroupButton, false);
    }

    private void SetProgressBarPanelHeight(int modifier)
    {
        // Tweens over 0.1 seconds to rows times cell height plus 12. With a cell height of 40 and
        // 3 rows, the target is 132.
        TweenHeight.Begin(heightModifier, 0.1f, Convert.ToInt32(modifier * progressBarHeight) + 12);
        progressBarPanel.ResetAndUpdateAnchors();
    }

    public void ToggleProgressBarsDisplay()
    {
        // Collapsing shrinks the panel to activeProgressBarsDisplay rows and restores the hidden
        // count label. Expanding shows all rows and switches the label to Close. The flag is
        // flipped last.
        if (isProgressBarGroupExpanded)
        {
            MetricsManagerHandler.Log_ActionCityView(new string[] { "Progress Bar", "Less Bars" });
            SetProgressBarPanelHeight(activeProgressBarsDisplay);
            uiProgressBarGroupButton.buttonLabel.text = (activeProgressBars - activeProgressBarsDisplay) + " " + I2.Loc.ScriptLocalization.MoreButton.ToLower();
            isProgressBarGroupExpanded = false;
        }
        else
        {
            MetricsManagerHandler.Log_ActionCityView(new string[] { "Progress Bar", "More Bars" });
            SetProgressBarPanelHeight(activeProgressBars);
            uiProgressBarGroupButton.buttonLabel.text = I2.Loc.ScriptLocalization.Close;

            isProgressBarGroupExpanded = true;
        }
    }

    public void ClearQueue()
    {
        // Skipped while the game is shutting down, leaving the children in place.
        if(!GameManager.isShuttingDown)
        {
            while (queueDisplayTransform.childCount > 0)
            {
                // Always destroys index 0. The loop relies on each destroyed child leaving
                // queueDisplayTransform at once so that childCount drops on every pass.
                NGUITools.Destroy(queueDisplayTransform.GetChild(0).gameObject);
            }

            // The group button is hidden directly, without going through CheckActiveProgressBars,
            // so the panel height and the stored count are not updated here.
            if (uiProgressBarGroupButton != null) uiProgressBarGroupButton.gameObject.SetActive(false);
        }        
    }

}
