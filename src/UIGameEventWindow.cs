/*
 * Builds and refreshes a scrolling panel for one active game event of the user, alliance or KvK
 * kind: title, optional difficulty, timer, point milestones, scoring rules, tier prizes,
 * first-place prizes and, for alliance parts, the top three members. PickEventType takes the first
 * matching event from Game.Instance.GameEvents, and SetupVisuals creates one block per section in
 * a fixed top-to-bottom order, passing a running height through each block's SetLayout. Enabling
 * the window starts a one-second UpdateTimer loop and subscribes UpdateEventDisplay to
 * GameManager.UpdateEventPoints. UpdateEventDisplay fills the blocks, then AfterRearrange lays
 * them out again in the same order because their content changed. PickEventType must therefore
 * have set activeEvent and the block fields before OnEnable runs, since the refresh reads them at
 * once.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using I2.Loc;
using SimpleJson;
using UnityEngine;

public class UIGameEventWindow : MonoBehaviour
{
    /// <summary>
    /// Parent of every block. Its transform is the anchor target for blocks and rows, and its
    /// panel's top edge is where the layout starts.
    /// </summary>
    public UIScrollView scrollView;

    /// <summary>
    /// Prefabs that SetupVisuals places in the scroll view. Each must carry a UIGameEventBlock,
    /// because AddAnchoredChild lays them out through it. For a KvK event with both parts, the
    /// points, prizes and leaders prefabs are each placed twice.
    /// </summary>
    [Header("Compenents")]
    public UIGameEventDescription eventTitlePrefab;
    public UIGameEventDescription eventDifficultyPrefab;
    public UIGameEventHeader eventHeaderPrefab;
    public UIGameEventDescription eventHowItWorksPrefab;
    public UIGameEventPoints eventPointsPrefab;
    public UIGameEventTimer eventTimerPrefab;
    public UIGameEventScorePoints scorePointsPrefab;
    public UIGameEventPrizes eventPrizesPrefab;
    public UIGameEventEventLeaders eventLeadersPrizesPrefab;
    /// <summary>
    /// Uses the leaders block type, but holds the alliance members table that IGetEventsMembers
    /// fills.
    /// </summary>
    public UIGameEventEventLeaders eventAllianceParticipationPrefab;

    /// <summary>
    /// Blocks of the current layout. SetupVisuals overwrites them but never sets them to null, so a
    /// block that is not created this time keeps its earlier reference.
    /// </summary>
    private UIGameEventDescription eventTitleComponent;
    private UIGameEventDescription eventDifficultyComponent;
    private UIGameEventDescription howItWorksComponent;
    private UIGameEventHeader eventHeaderComponent;
    private UIGameEventTimer eventTimerComponent;
    private UIGameEventScorePoints scorePointsComponent;
    /// <summary>
    /// The Single fields hold the blocks of user and alliance events and of a KvK event's solo
    /// part. The Additional fields hold a KvK event's alliance part, built from the same prefabs.
    /// </summary>
    private UIGameEventPoints eventPointsComponentSingle;
    private UIGameEventPrizes eventPrizesComponentSingle;
    private UIGameEventEventLeaders eventLeadersPrizesComponentSingle;
    private UIGameEventPoints eventPointsComponentAdditional;
    private UIGameEventPrizes eventPrizesComponentAdditional;
    private UIGameEventEventLeaders eventLeadersPrizesComponentAdditional;
    private UIGameEventEventLeaders membersParticipationComponent;

    [Header(" ")]
    [ReadOnly] public GameEvent.EventType eventType;

    /// <summary>
    /// Optional. PickEventType writes the localized window title only when this is wired.
    /// </summary>
    public UILabel windowTitle;
    /// <summary>
    /// Panel that OnOpenAllianceMembersAllianceKind opens.
    /// </summary>
    public UIGameEventAllianceMembers eventAllianceMembers;
    public UIGameEventHowItWorks eventHowItWorks;
    /// <summary>
    /// Tab toggles that OnEnable resets so the current-event tab is selected whenever the window
    /// opens.
    /// </summary>
    public UIToggle currentEventToggle;
    public UIToggle eventHistoryToggle;

    /// <summary>
    /// The event on display, chosen by PickEventType. The layout, refresh and timer methods read it
    /// without a null check, so it must be set before they run.
    /// </summary>
    GameEvent activeEvent;
    /// <summary>
    /// Server-adjusted now (UTC plus Game.Instance.TimeOffset). Each timer tick and each detail
    /// refresh rewrites it.
    /// </summary>
    private System.DateTime currentTime;

    #region Tab Buttons Methods

    /// <summary>
    /// Opens the leaderboard prizes window for the player side. That means a KvK event's solo
    /// details, or the single details of a user or alliance event. PickEvent receives true for this
    /// kind, and DisplayPrizes then draws the window.
    /// </summary>
    private void OnOpenLeaderboardPrizesUserKind()
    {
        GameEventComponent eventDetails = null;
        switch (activeEvent.GameEventType)
        {
            case GameEvent.EventType.KVKEvent:
                eventDetails = (activeEvent as KvKGameEvent).SoloDetails;
                break;
            case GameEvent.EventType.UserEvent:
                eventDetails = (activeEvent as UserGameEvent).Details;
                break;
            case GameEvent.EventType.AllianceEvent:
                eventDetails = (activeEvent as AllianceGameEvent).Details;
                break;
        }

        // Returns without opening anything when the chosen part is absent or the type matches no
        // case.
        if (eventDetails == null)
            return;

        UIGameEventLeaderboardPrizes uiLeaderboardPrizes = GameManager.Instance.uiWindows.eventPrizes.GetComponent<UIGameEventLeaderboardPrizes>();
        uiLeaderboardPrizes.PickEvent(activeEvent.GameEventType, eventDetails, true);
        uiLeaderboardPrizes.DisplayPrizes();
    }

    /// <summary>
    /// Works like the player version, but uses a KvK event's alliance details and passes false to
    /// PickEvent.
    /// </summary>
    private void OnOpenLeaderboardPrizesAllianceKind()
    {
        GameEventComponent eventDetails = null;
        switch (activeEvent.GameEventType)
        {
            case GameEvent.EventType.KVKEvent:
                eventDetails = (activeEvent as KvKGameEvent).AllianceDetails;
                break;
            case GameEvent.EventType.UserEvent:
                eventDetails = (activeEvent as UserGameEvent).Details;
                break;
            case GameEvent.EventType.AllianceEvent:
                eventDetails = (activeEvent as AllianceGameEvent).Details;
                break;
        }

        if (eventDetails == null)
            return;

        UIGameEventLeaderboardPrizes uiLeaderboardPrizes = GameManager.Instance.uiWindows.eventPrizes.GetComponent<UIGameEventLeaderboardPrizes>();
        uiLeaderboardPrizes.PickEvent(activeEvent.GameEventType, eventDetails, false);
        uiLeaderboardPrizes.DisplayPrizes();

    }

    /// <summary>
    /// Loads the alliance-side details into the prizes window without displaying it, then opens the
    /// alliance members panel. Nothing here fills that panel's content.
    /// </summary>
    private void OnOpenAllianceMembersAllianceKind()
    {
        GameEventComponent eventDetails = null;
        switch (activeEvent.GameEventType)
        {
            case GameEvent.EventType.KVKEvent:
                eventDetails = (activeEvent as KvKGameEvent).AllianceDetails;
                break;
            case GameEvent.EventType.UserEvent:
                eventDetails = (activeEvent as UserGameEvent).Details;
                break;
            case GameEvent.EventType.AllianceEvent:
                eventDetails = (activeEvent as AllianceGameEvent).Details;
                break;
        }

        if (eventDetails == null)
            return;

        var uiLeaderboardPrizes = GameManager.Instance.uiWindows.eventPrizes.GetComponent<UIGameEventLeaderboardPrizes>();
        uiLeaderboardPrizes.PickEvent(activeEvent.GameEventType, eventDetails, false);
        
        UIWindow.Show(eventAllianceMembers.GetComponent<UIPanel>(), false);
    }

    /// <summary>
    /// Hands the whole event to the how-it-works panel before showing it, so the panel reads the
    /// current event each time it opens.
    /// </summary>
    private void OnOpenHowItWorks()
    {
        eventHowItWorks.PickEvent(activeEvent);
        UIWindow.Show(eventHowItWorks.GetComponent<UIPanel>(), false);
    }

    /// <summary>
    /// UpdateEventDisplay wires this only into the KvK header, so the cast to KvKGameEvent holds.
    /// It jumps the map to the war zone's center display coordinates in the opposing kingdom,
    /// converting the kingdom id to its display id.
    /// </summary>
    private void OnGoToOtherKingdom()
    {
        GameManager.Instance.GoToMapCoordinates((int) WarZone.GetCenterDisplayCoordinates().x,
            (int) WarZone.GetCenterDisplayCoordinates().y,
            Game.Instance.Kingdoms.GetDisplayKingdomId(((KvKGameEvent) activeEvent).OtherKingdom));
    }

    #endregion

    /// <summary>
    /// Rebuilds the scroll view's blocks from scratch. lastHeight starts at the panel's top edge,
    /// since corner 2 of NGUI's local corners is the top-right one. Each AddAnchoredChild places
    /// its block at lastHeight and moves lastHeight on, so the call order here is the on-screen
    /// order. For example, a KvK event with no difficulty and both parts gives title, header,
    /// how-it-works, timer, four solo blocks and four alliance blocks: twelve in all.
    /// </summary>
    private void SetupVisuals()
    {
        // Destroys the previous event's blocks before adding new ones.
        ClearList(scrollView.gameObject);
        var lastHeight = scrollView.GetComponent<UIPanel>().localCorners[2].y;

        switch (activeEvent.GameEventType)
        {
            case GameEvent.EventType.KVKEvent:
                eventTitleComponent = AddAnchoredChild(eventTitlePrefab.gameObject, ref lastHeight).GetComponent<UIGameEventDescription>();
                // The difficulty block appears only when the event has a difficulty title. Later
                // code tests the field for null instead of repeating this check.
                if (!string.IsNullOrEmpty(activeEvent.DifficultyTitle))
                {
                    eventDifficultyComponent = AddAnchoredChild(eventDifficultyPrefab.gameObject, ref lastHeight).GetComponent<UIGameEventDescription>();
                }

                eventHeaderComponent = AddAnchoredChild(eventHeaderPrefab.gameObject, ref lastHeight).GetComponent<UIGameEventHeader>();
                howItWorksComponent = AddAnchoredChild(eventHowItWorksPrefab.gameObject, ref lastHeight).GetComponent<UIGameEventDescription>();
                eventTimerComponent = AddAnchoredChild(eventTimerPrefab.gameObject, ref lastHeight).GetComponent<UIGameEventTimer>();

                // Solo and alliance participation are separate flags, so either part, both parts
                // or neither may add blocks.
                if (((KvKGameEvent)activeEvent).SoloParticipation)
                {
                    eventPointsComponentSingle = AddAnchoredChild(eventPointsPrefab.gameObject, ref lastHeight).GetComponent<UIGameEventPoints>();
                    scorePointsComponent = AddAnchoredChild(scorePointsPrefab.gameObject, ref lastHeight).GetComponent<UIGameEventScorePoints>();
                    eventPrizesComponentSingle = AddAnchoredChild(eventPrizesPrefab.gameObject, ref lastHeight).GetComponent<UIGameEventPrizes>();
                    eventLeadersPrizesComponentSingle = AddAnchoredChild(eventLeadersPrizesPrefab.gameObject, ref lastHeight).GetComponent<UIGameEventEventLeaders>();
                }

                if (((KvKGameEvent)activeEvent).AllianceParticipation)
                {
                    eventPointsComponentAdditional = AddAnchoredChild(eventPointsPrefab.gameObject, ref lastHeight).GetComponent<UIGameEventPoints>();
                    eventPrizesComponentAdditional = AddAnchoredChild(eventPrizesPrefab.gameObject, ref lastHeight).GetComponent<UIGameEventPrizes>();
                    eventLeadersPrizesComponentAdditional = AddAnchoredChild(eventLeadersPrizesPrefab.gameObject, ref lastHeight).GetComponent<UIGameEventEventLeaders>();
                    membersParticipationComponent = AddAnchoredChild(eventAllianceParticipationPrefab.gameObject, ref lastHeight).GetComponent<UIGameEventEventLeaders>();
                }
                break;

            // User and alliance events share one layout with no header or how-it-works block. Only
            // alliance events add the members table at the end.
            case GameEvent.EventType.UserEvent:
            case GameEvent.EventType.AllianceEvent:
                eventTitleComponent = AddAnchoredChild(eventTitlePrefab.gameObject, ref lastHeight).GetComponent<UIGameEventDescription>();
                if (!string.IsNullOrEmpty(activeEvent.DifficultyTitle))
                {
                    eventDifficultyComponent = AddAnchoredChild(eventDifficultyPrefab.gameObject, ref lastHeight).GetComponent<UIGameEventDescription>();
                }
                eventTimerComponent = AddAnchoredChild(eventTimerPrefab.gameObject, ref lastHeight).GetComponent<UIGameEventTimer>();
                eventPointsComponentSingle = AddAnchoredChild(eventPointsPrefab.gameObject, ref lastHeight).GetComponent<UIGameEventPoints>();
                scorePointsComponent = AddAnchoredChild(scorePointsPrefab.gameObject, ref lastHeight).GetComponent<UIGameEventScorePoints>();
                eventPrizesComponentSingle = AddAnchoredChild(eventPrizesPrefab.gameObject, ref lastHeight).GetComponent<UIGameEventPrizes>();
                eventLeadersPrizesComponentSingle = AddAnchoredChild(eventLeadersPrizesPrefab.gameObject, ref lastHeight).GetComponent<UIGameEventEventLeaders>();
                if (activeEvent.GameEventType == GameEvent.EventType.AllianceEvent)
                {
                    membersParticipationComponent = AddAnchoredChild(eventAllianceParticipationPrefab.gameObject, ref lastHeight).GetComponent<UIGameEventEventLeaders>();
                }
                break;
        }
    }

    /// <summary>
    /// Calls SetLayout again on the existing blocks from the top, in exactly SetupVisuals' order
    /// and under the same conditions. This lets heights that changed once content was filled push
    /// later blocks down. Any block added to SetupVisuals must be added here in the same place.
    /// </summary>
    private void AfterRearrange()
    {
        var lastHeight = scrollView.GetComponent<UIPanel>().localCorners[2].y;

        switch (activeEvent.GameEventType)
        {
            case GameEvent.EventType.KVKEvent:
                eventTitleComponent.SetLayout(scrollView.transform, ref lastHeight);
                if (eventDifficultyComponent != null)
                {
                    eventDifficultyComponent.SetLayout(scrollView.transform, ref lastHeight);
                }
                eventHeaderComponent.SetLayout(scrollView.transform, ref lastHeight);
                howItWorksComponent.SetLayout(scrollView.transform, ref lastHeight);
                eventTimerComponent.SetLayout(scrollView.transform, ref lastHeight);

                if (((KvKGameEvent)activeEvent).SoloParticipation)
                {
                    eventPointsComponentSingle.SetLayout(scrollView.transform, ref lastHeight);
                    scorePointsComponent.SetLayout(scrollView.transform, ref lastHeight);
                    eventPrizesComponentSingle.SetLayout(scrollView.transform, ref lastHeight);
                    eventLeadersPrizesComponentSingle.SetLayout(scrollView.transform, ref lastHeight);
                }

                if (((KvKGameEvent)activeEvent).AllianceParticipation)
                {
                    eventPointsComponentAdditional.SetLayout(scrollView.transform, ref lastHeight);
                    eventPrizesComponentAdditional.SetLayout(scrollView.transform, ref lastHeight);
                    eventLeadersPrizesComponentAdditional.SetLayout(scrollView.transform, ref lastHeight);
                    membersParticipationComponent.SetLayout(scrollView.transform, ref lastHeight);
                }
                break;

            case GameEvent.EventType.UserEvent:
            case GameEvent.EventType.AllianceEvent:
                eventTitleComponent.SetLayout(scrollView.transform, ref lastHeight);
                if (eventDifficultyComponent != null)
                {
                    eventDifficultyComponent.SetLayout(scrollView.transform, ref lastHeight);
                }
                eventTimerComponent.SetLayout(scrollView.transform, ref lastHeight);
                eventPointsComponentSingle.SetLayout(scrollView.transform, ref lastHeight);
                scorePointsComponent.SetLayout(scrollView.transform, ref lastHeight);
                eventPrizesComponentSingle.SetLayout(scrollView.transform, ref lastHeight);
                eventLeadersPrizesComponentSingle.SetLayout(scrollView.transform, ref lastHeight);
                if (activeEvent.GameEventType == GameEvent.EventType.AllianceEvent)
                {
                    membersParticipationComponent.SetLayout(scrollView.transform, ref lastHeight);
                }
                break;
        }
    }

    #region MonoBehavior Methods

    /// <summary>
    /// Creates the prefab under the scroll view and lets its UIGameEventBlock place itself at
    /// lastHeight and advance it. It returns the GameObject so each caller can fetch its own
    /// component type.
    /// </summary>
    public GameObject AddAnchoredChild(GameObject child, ref float lastHeight)
    {
        var addedChild = NGUITools.AddChild(scrollView.gameObject, child);
        var component = addedChild.GetComponent<UIGameEventBlock>();
        component.SetLayout(scrollView.transform, ref lastHeight);
        return addedChild;
    }

    /// <summary>
    /// Starts a repeating UpdateTimer call, first after 0.001 s and then every second. It
    /// subscribes the refresh to point updates and refreshes at once. OnDisable undoes the timer
    /// and the subscription, so repeated enable cycles don't stack them.
    /// </summary>
    private void OnEnable()
    {
        InvokeRepeating("UpdateTimer", 0.001f, 1.0f);
        GameManager.UpdateEventPoints += UpdateEventDisplay;
        UpdateEventDisplay();

        // optionCanBeNone is raised around each assignment so the toggle accepts the value
        // directly. It is then set back to false so the group again requires one selected option.
        currentEventToggle.optionCanBeNone = true;
        currentEventToggle.value = true;
        currentEventToggle.optionCanBeNone = false;
        
        eventHistoryToggle.optionCanBeNone = true;
        eventHistoryToggle.value = false;
        eventHistoryToggle.optionCanBeNone = false;

        // Turns an attached SpringPanel back on, if there is one, when the window opens.
        if (GetComponent<SpringPanel>() != null)
        {
            GetComponent<SpringPanel>().enabled = true;
        }
    }

   /// <summary>
   /// Picks the first event of the requested type, sets the title if a label is wired, and rebuilds
   /// the layout. It fills no content; that happens in UpdateEventDisplay, from OnEnable or on a
   /// points update.
   /// </summary>
   public void PickEventType(GameEvent.EventType type)
    {
        // Stored even when no event of this type exists.
        eventType = type;
     
        switch (type)
        {
            case GameEvent.EventType.UserEvent:
                activeEvent = Game.Instance.GameEvents.FirstOrDefault(g => g.GameEventType == GameEvent.EventType.UserEvent);
                if (activeEvent != null)
                {
                    if (windowTitle != null)
                    {
                        windowTitle.text = ScriptLocalization.PlayerEventButton;
                    }
                }
                break;

            case GameEvent.EventType.AllianceEvent:
                activeEvent = Game.Instance.GameEvents.FirstOrDefault(g => g.GameEventType == GameEvent.EventType.AllianceEvent);
                if (activeEvent != null)
                {
                    if (windowTitle != null)
                    {
                        windowTitle.text = ScriptLocalization.AllianceEventTitle;
                    }
                }
                break;

            case GameEvent.EventType.KVKEvent:
                activeEvent = Game.Instance.GameEvents.FirstOrDefault(g => g.GameEventType == GameEvent.EventType.KVKEvent);
                if (activeEvent != null)
                {
                    if (windowTitle != null)
                    {
                        windowTitle.text = ScriptLocalization.KvkEventTitle;
                    }
                }
                break;
        }

        SetupVisuals();
    }

    /// <summary>
    /// Fills every block with event data and button handlers, then lays them out again with
    /// AfterRearrange. It runs from OnEnable and on each GameManager.UpdateEventPoints. It expects
    /// the blocks for the current type to exist already from SetupVisuals.
    /// </summary>
    private void UpdateEventDisplay()
    {
        switch (activeEvent.GameEventType)
        {
            case GameEvent.EventType.KVKEvent:
                // Kingdom ids are turned into display ids before they go into any text.
                var myKingdomDisplayId = Game.Instance.Kingdoms.GetDisplayKingdomId(((KvKGameEvent)activeEvent).MyKingdom).ToString();
                var otherKingdomDisplayId = Game.Instance.Kingdoms.GetDisplayKingdomId(((KvKGameEvent)activeEvent).OtherKingdom).ToString();
                eventTimerComponent.SetupVisuals(ScriptLocalization.MyPoints, true);
                // The combatants line has its two placeholder tokens replaced with both display
                // ids, and the button label with the opposing one. For example, display ids 12 and
                // 34 give a line naming 12 and 34 and a button naming 34.
                eventHeaderComponent.SetupVisuals(ScriptLocalization.KvkCombatants
                     .Replace("{KINGDOM_A_NUMBER}", myKingdomDisplayId)
                     .Replace("{KINGDOM_B_NUMBER}", otherKingdomDisplayId), 
                    ScriptLocalization.KvkGoToKingdomButton.Replace("{KINGDOM_NUMBER}", otherKingdomDisplayId),
                    OnGoToOtherKingdom,
                    activeEvent.IsKillEvent()
                    );
                howItWorksComponent.SetupVisuals(OnOpenHowItWorks);
                if (((KvKGameEvent)activeEvent).SoloParticipation)
                {
                    // The solo part is the user kind: it may write the timer's points and shows
                    // first-place prizes as items.
                    UpdateEventDisplaySelected(((KvKGameEvent)activeEvent).SoloDetails, eventPointsComponentSingle, eventPrizesComponentSingle, eventLeadersPrizesComponentSingle, true);
                    eventPointsComponentSingle.SetUpVisuals(true, ScriptLocalization.Get("KvkMyPointsDescription", false, 50));
                    eventLeadersPrizesComponentSingle.SetupVisuals(
                        ScriptLocalization.EventLeaders, 
                        ScriptLocalization.Get("EventLeadersDescription", false, 50), 
                        ScriptLocalization.PrizeTop100ReceivedReport,
                        OnOpenLeaderboardPrizesUserKind
                        );
                }

                if (((KvKGameEvent)activeEvent).AllianceParticipation)
                {
                    // The alliance part passes false, so it leaves the solo points in the timer
                    // alone, shows first-place prizes as gifts and starts the member request.
                    UpdateEventDisplaySelected(((KvKGameEvent)activeEvent).AllianceDetails, eventPointsComponentAdditional, eventPrizesComponentAdditional, eventLeadersPrizesComponentAdditional, false);
                    // The alliance points block gets no description text.
                    eventPointsComponentAdditional.SetUpVisuals(false, null);
                    eventLeadersPrizesComponentAdditional.SetupVisuals(
                        ScriptLocalization.Top10AlliancePrizesTitle, 
                        ScriptLocalization.Get("Top10AlliancePrizesInfo", false, 50),
                        ScriptLocalization.PrizeReceivedReport,
                        OnOpenLeaderboardPrizesAllianceKind
                        );
                    // Only the button handler is set on the members table; IGetEventsMembers
                    // supplies its rows.
                    membersParticipationComponent.SetupVisuals(null, null, null, OnOpenAllianceMembersAllianceKind);
                }
                break;

            // User events are the user kind. Alliance events below pass false, so they take the
            // gift and member-request path.
            case GameEvent.EventType.UserEvent:
                UpdateEventDisplaySelected(((UserGameEvent)activeEvent).Details, eventPointsComponentSingle, eventPrizesComponentSingle, eventLeadersPrizesComponentSingle, true);
                eventTimerComponent.SetupVisuals(ScriptLocalization.MyPoints, false);
                // Unlike the other lookups here, this one passes LocalizationManager.IsRight2Left
                // as the second argument.
                eventPointsComponentSingle.SetUpVisuals(true, ScriptLocalization.Get("EventTooltip", LocalizationManager.IsRight2Left, 50));
                eventLeadersPrizesComponentSingle.SetupVisuals(
                    ScriptLocalization.EventLeaders, 
                    ScriptLocalization.Get("EventLeadersDescription", false, 50), 
                    ScriptLocalization.PrizeTop100ReceivedReport,
                    OnOpenLeaderboardPrizesUserKind
                );
                break;

            case GameEvent.EventType.AllianceEvent:
                UpdateEventDisplaySelected(((AllianceGameEvent)activeEvent).Details, eventPointsComponentSingle, eventPrizesComponentSingle, eventLeadersPrizesComponentSingle, false);
                eventTimerComponent.SetupVisuals(ScriptLocalization.AlliancePointsText, false);
                eventPointsComponentSingle.SetUpVisuals(true, ScriptLocalization.AllianceEventsContent);
                eventLeadersPrizesComponentSingle.SetupVisuals(
                    ScriptLocalization.Top10AlliancePrizesTitle, 
                    ScriptLocalization.Get("Top10AlliancePrizesInfo", false, 50), 
                    ScriptLocalization.PrizeTop10ReceivedReport,
                    OnOpenLeaderboardPrizesAllianceKind
                );
                membersParticipationComponent.SetupVisuals(null, null, null, OnOpenAllianceMembersAllianceKind);
                break;
        }

        // Must come last, because the content set above changes block heights.
        AfterRearrange();
    }

    /// <summary>
    /// Fills one event part's blocks. isUserKind marks the player side. It decides whether the part
    /// writes the timer's points in a KvK event, whether first-place prizes show as items or gifts,
    /// and whether member standings are fetched. Rewards must hold at least three entries, one per
    /// prize tier.
    /// </summary>
    private void UpdateEventDisplaySelected(GameEventComponent currentEventDetails, UIGameEventPoints eventPoints, UIGameEventPrizes eventPrizes, UIGameEventEventLeaders eventLeadersPrizes, bool isUserKind)
    {
        currentTime = DateTime.UtcNow + Game.Instance.TimeOffset;
        // Before the start date, the title gets an "Upcoming: " prefix and the caption shows the
        // starts-in text. UpdateTimer repeats the same choice every second.
        if (activeEvent.StartDate > currentTime)
        {
            eventTitleComponent.SetupVisuals("Upcoming: "+ activeEvent.Title);
            eventTimerComponent.eventTimerTitle.text = ScriptLocalization.StartsIn;
        }
        else
        {
            eventTitleComponent.SetupVisuals(activeEvent.Title);
            eventTimerComponent.eventTimerTitle.text = ScriptLocalization.EndsIn;
        }

        if (eventDifficultyComponent != null)
        {
            eventDifficultyComponent.SetupVisuals(activeEvent.DifficultyTitle);
        }

        // For a KvK event with both parts this method runs once per part, so only the solo part's
        // points reach the shared timer label.
        if ((eventType != GameEvent.EventType.KVKEvent) || isUserKind)
        {
            eventTimerComponent.eventPoints.text = Utils.FormatNumber(currentEventDetails.Points);
        }

        // The milestone labels show the point thresholds of the first three rewards.
        eventPoints.step1Points.text = Utils.FormatNumber(currentEventDetails.Rewards[0].PointsNeeded);
        eventPoints.step2Points.text = Utils.FormatNumber(currentEventDetails.Rewards[1].PointsNeeded);
        eventPoints.step3Points.text = Utils.FormatNumber(currentEventDetails.Rewards[2].PointsNeeded);
        eventPoints.eventProgressBar.value = GetEventProgressBarValue(currentEventDetails);

        // socre points display
        // (a KvK event's alliance part alone has none)
        if (scorePointsComponent != null)
        {
            // Rows are cleared first because a KvK event with both parts fills this list twice per
            // refresh, and every points update fills it again.
            ClearList(scorePointsComponent.grid.gameObject);

            // Adds one row per requirement entry, passing the entry's key and value.
            foreach (var asset in activeEvent.Requirements)
            {
                GameObject row = AddRow(scorePointsComponent.grid.gameObject, scorePointsComponent.rowPrefab);
                UIGameEventPointListing item = row.GetComponent<UIGameEventPointListing>();
                item.Set(asset.Key, asset.Value, eventType == GameEvent.EventType.KVKEvent && activeEvent.IsKillEvent());
            }

            scorePointsComponent.grid.Reposition();
        }

        // Each prize slot gets its reward and its tier number, counted from 1.
        eventPrizes.prize1.Set(currentEventDetails.Rewards[0], 1);
        eventPrizes.prize2.Set(currentEventDetails.Rewards[1], 2);
        eventPrizes.prize3.Set(currentEventDetails.Rewards[2], 3);

        CheckPrizeStatus(eventPrizes, currentEventDetails);

        // fill up the table with the first place prizes
        JSONArray prizes;
        // The prize list is looked up under the key "1". When that key is missing, the table keeps
        // whatever it showed before.
        if (isUserKind && currentEventDetails.TopPrizes.TryGetValue("1", out prizes))
        {
            ClearList(eventLeadersPrizes.rewardDisplay.grid.gameObject);

            eventLeadersPrizes.rewardDisplay.title.text = "#1 " + ScriptLocalization.PlaceRewards;
            var count = 0;
            foreach (JSONNode pair in prizes)
            {
                count++;
                GameObject row = AddRow(eventLeadersPrizes.rewardDisplay.grid.gameObject, eventLeadersPrizes.rowPrefab, 70);
                UIGameEventLeaderboardsPrizeDisplay item = row.GetComponent<UIGameEventLeaderboardsPrizeDisplay>();
                item.SetItem(pair);

                // remove bottom border from last visible item
                if (count == prizes.Count)
                {
                    NGUITools.SetActive(item.border.cachedGameObject, false);
                }
            }

            eventLeadersPrizes.rewardDisplay.grid.Reposition();
        }

        // The non-player side shows the same first-place list through SetGift, then asks for
        // member standings.
        if (!isUserKind)
        {
            JSONArray top1Prizes;
            if (currentEventDetails.TopPrizes.TryGetValue("1", out top1Prizes))
            {
                ClearList(eventLeadersPrizes.rewardDisplay.grid.gameObject);

                eventLeadersPrizes.rewardDisplay.title.text = "#1 " + ScriptLocalization.PlaceRewards;
                var count = 0;
                foreach (JSONNode pair in top1Prizes)
                {
                    count++;
                    GameObject row = AddRow(eventLeadersPrizes.rewardDisplay.grid.gameObject, eventLeadersPrizes.rowPrefab, 70);
                    UIGameEventLeaderboardsPrizeDisplay item = row.GetComponent<UIGameEventLeaderboardsPrizeDisplay>();
                    item.SetGift(pair);

                    // remove bottom border from last visible item
                    if (count == top1Prizes.Count)
                    {
                        NGUITools.SetActive(item.border.cachedGameObject, false);
                    }
                }

                eventLeadersPrizes.rewardDisplay.grid.Reposition();
            }

            // For an alliance part this request starts again on every refresh, including each
            // points update.
            StartCoroutine(IGetEventsMembers());
        }
    }

    /// <summary>
    /// Fetches member standings from the alliance-event request for alliance events and from the
    /// KvK request otherwise, and waits for it before touching the table. On code 200 it stores the
    /// whole members array in Game.Instance.AllianceEventMembers and shows at most three rows. On
    /// 500 it notifies the user and logs the message. Any other code leaves the table empty under
    /// its title.
    /// </summary>
    public IEnumerator IGetEventsMembers()
    {
        var response = new Response();

        if (activeEvent.GameEventType == GameEvent.EventType.AllianceEvent)
        {
            yield return StartCoroutine(RequestManager.Instance.GetAllianceEventMembers(response));
        }
        else
        {
            yield return StartCoroutine(RequestManager.Instance.GetAllianceKVKEventMembers(response));
        }

        // The table is cleared and titled before the code check, so a failed request leaves it
        // empty rather than showing stale rows.
        ClearList(membersParticipationComponent.rewardDisplay.grid.gameObject);
        membersParticipationComponent.rewardDisplay.title.text = ScriptLocalization.TitleTableTop3AllianceMembers;

        if (response.Code == 200)
        {
            var message = (JSONArray)response.Message.GetValue("members");
            
            Game.Instance.AllianceEventMembers = message;
            
            // Shows the first three entries in the order the response lists them.
            for (var i = 0; i < 3 && i < message.Count; i++)
            {
                GameObject row = AddRow(membersParticipationComponent.rewardDisplay.grid.gameObject, membersParticipationComponent.rowPrefab, 70);
                UIGameEventAllianceMemberDisplay item = row.GetComponent<UIGameEventAllianceMemberDisplay>();
                item.Set(message[i]);

                // remove bottom border from last visible item
                if (i == 2 || i == message.Count - 1)
                {
                    NGUITools.SetActive(item.border.cachedGameObject, false);
                }
            }

            membersParticipationComponent.rewardDisplay.grid.Reposition();
            // Besides the immediate Reposition, repositionNow asks the grid to reposition again on
            // its next update.
            membersParticipationComponent.rewardDisplay.grid.repositionNow = true;
        }

        if (response.Code == 500)
        {
            UINotification.Instance.Show(ScriptLocalization.ActionNotCompleted, ScriptLocalization.PleaseTryAgainLater, "error_icon"); 
            Debug.LogError(response.Message);
        }
    }

    /// <summary>
    /// Stops the timer and the points subscription that OnEnable started.
    /// </summary>
    private void OnDisable()
    {
        CancelInvoke("UpdateTimer");
        GameManager.UpdateEventPoints -= UpdateEventDisplay;
    }

    /// <summary>
    /// Adds a row under parent and stretches it between the scroll view's edges, inset by
    /// anchorsValue on each side (left +value, right −value). Rows default to 50, while prize and
    /// member rows use 70. The prefab must carry a UIWidget.
    /// </summary>
    private GameObject AddRow(GameObject parent, GameObject prefab, int anchorsValue = 50)
    {
        GameObject child = NGUITools.AddChild(parent, prefab);
        UIWidget widget = child.GetComponent<UIWidget>();
        widget.leftAnchor.target = scrollView.transform;
        widget.rightAnchor.target = scrollView.transform;
        widget.leftAnchor.absolute = anchorsValue;
        widget.rightAnchor.absolute = -anchorsValue;
        // Applies the new anchor targets and offsets at once, rather than waiting for a later
        // anchor update.
        widget.ResetAndUpdateAnchors();

        return child;
    }

    /// <summary>
    /// Destroys every child of holder. The loop relies on NGUITools.Destroy removing the child from
    /// holder at once, which lowers childCount. Always taking child 0 avoids any index bookkeeping.
    /// </summary>
    private void ClearList(GameObject holder)
    {
        while (holder.transform.childCount > 0)
        {
            NGUITools.Destroy(holder.transform.GetChild(0).gameObject);
        }
    }

    /// <summary>
    /// Marks each of the three prize tiers reached when points meet or exceed its threshold, and
    /// default otherwise. For example, 300 points against thresholds 100, 300 and 600 marks tiers 1
    /// and 2 reached and tier 3 default.
    /// </summary>
    private void CheckPrizeStatus(UIGameEventPrizes prizesComponent, GameEventComponent currentEventDetails)
    {
        if (currentEventDetails.Points >= currentEventDetails.Rewards[0].PointsNeeded)
        {
            prizesComponent.prize1.MarkReached();
        }
        else
        {
            prizesComponent.prize1.MarkDefault();
        }

        if (currentEventDetails.Points >= currentEventDetails.Rewards[1].PointsNeeded)
        {
            prizesComponent.prize2.MarkReached();
        }
        else
        {
            prizesComponent.prize2.MarkDefault();
        }

        if (currentEventDetails.Points >= currentEventDetails.Rewards[2].PointsNeeded)
        {
            prizesComponent.prize3.MarkReached();
        }
        else
        {
            prizesComponent.prize3.MarkDefault();
        }
    }

    /// <summary>
    /// Maps points to a bar value in three bands, each a third wide. It picks the first threshold
    /// that points do not exceed, falling back to the third, and adds points divided by that
    /// threshold, divided by three, to the band's start. With thresholds 100, 300 and 600: 50
    /// points gives 50/100/3 ≈ 0.167, 200 gives 0.3333 + 200/300/3 ≈ 0.556, and 450 gives 0.6666 +
    /// 450/600/3 ≈ 0.917.
    /// </summary>
    private float GetEventProgressBarValue(GameEventComponent currentEventDetails)
    {
        if (currentEventDetails.Points <= currentEventDetails.Rewards[0].PointsNeeded)
        {
            return (float)currentEventDetails.Points / currentEventDetails.Rewards[0].PointsNeeded / 3;
        }

        if (currentEventDetails.Points <= currentEventDetails.Rewards[1].PointsNeeded)
        {
            return 0.3333f + (float)currentEventDetails.Points / currentEventDetails.Rewards[1].PointsNeeded / 3;
        }

        return 0.6666f + (float)currentEventDetails.Points / currentEventDetails.Rewards[2].PointsNeeded / 3;
    }

    /// <summary>
    /// Runs every second through InvokeRepeating. It counts down to the start while the event is
    /// upcoming, and to the finish otherwise. The title prefix and caption are reset on each tick
    /// because the upcoming or running state can change between refreshes.
    /// </summary>
    private void UpdateTimer()
    {
        currentTime = DateTime.UtcNow + Game.Instance.TimeOffset;

        var eventTimeLeft = TimeSpan.Zero;
        if (activeEvent.StartDate > currentTime)
        {
            eventTimeLeft = activeEvent.StartDate.Subtract(currentTime);
            eventTitleComponent.SetupVisuals("Upcoming: "+ activeEvent.Title);
            eventTimerComponent.eventTimerTitle.text = ScriptLocalization.StartsIn;
        }
        else
        {
            var eventEnd = activeEvent.FinishDate.Subtract(currentTime);
            eventTimeLeft = eventEnd;
            eventTitleComponent.SetupVisuals(activeEvent.Title);
            eventTimerComponent.eventTimerTitle.text = ScriptLocalization.EndsIn;
            // Once the finish is reached, the repeat stops, the event's points reset and
            // UIWindow.ShowClean(null, true) is called. This branch therefore runs at most once
            // per enable.
            if (eventEnd <= TimeSpan.Zero)
            {
                eventTimerComponent.eventTimer.text = "00:00:00";
                CancelInvoke("UpdateTimer");
                activeEvent.ResetPoints();
                UIWindow.ShowClean(null, true);
            }
        }

        if (eventDifficultyComponent != null)
        {
            eventDifficultyComponent.SetupVisuals(activeEvent.DifficultyTitle);
        }

        // Written on every tick, after whichever branch ran, from the whole seconds left as a
        // float.
        eventTimerComponent.eventTimer.text = Utils.FormatTime((float)eventTimeLeft.TotalSeconds);
    }

    #endregion
}
