/*
 * Shows one row of a march list: an outgoing march, a gathering, a rally that is starting, or a
 * reinforcement, each with an icon, texts, a progress bar and up to four action buttons. One of
 * the setup methods (SetValuesMarch, SetValuesGathering, SetRallyMarch or SetReinforcementMarch)
 * fills the row and records its kind in menuItemType and activeMarchType. Most also start a
 * once-a-second timer that redraws the bar, and the march and gathering timers destroy the row
 * when it runs out. The kind that was recorded later decides what Recall, Go To, Cancel and Speed
 * Up do. While the row is enabled it listens to GameManager.UpdateRally so that it keeps a fresh
 * Rally object.
 */
using UnityEngine;
using System.Collections;
using System;
using System.Collections.Generic;

/// <summary>
/// Awake must run before any setup method, because SetButton looks up each button's label in
/// buttonLabels, which Awake fills.
/// </summary>
public class UIMarchMenuItem : MonoBehaviour
{
    /// <summary>
    /// Each value except None sets the button's label and click handler in SetButton. None, or any
    /// value not handled there, hides the button.
    /// </summary>
    private enum MarchButtonType
    {
        None,
        Recall,
        Troops,
        GoTo,
        SpeedUp,
        Cancel,
        Attack
    }

    /// <summary>
    /// Chooses how UpdateProgressTimer behaves: March counts time down, Gathering counts resources
    /// up, and None makes each tick do nothing.
    /// </summary>
    private enum UIMarchMenuItemType
    {
        None,
        March,
        Gathering
    }

    [Header("Components")]
    public UILabel marchType;
    public UILabel marchCity;
    public UILabel marchCoordinates;
    public UIProgressBar marchProgressBar;
    public UILabel timeLeftLabel;
    public UILabel progressBarTypeLabel;
    public UILabel marchTroops;
    public UISprite marchIcon;
    public UIWidget marchDetailsHolder;

    [Space(10)]
    public GameObject heroHolder;
    public UISprite heroSprite;

    [Header("Action Buttons")]
    public UIButton button1;
    public UIButton button2;
    public UIButton button3;
    public UIButton button4;

    /// <summary>
    /// Maps each action button to its label so SetButton can relabel a button it only has a
    /// reference to; filled in Awake.
    /// </summary>
    public Dictionary<UIButton, UILabel> buttonLabels = new Dictionary<UIButton, UILabel>();

    [Header("March Icon Names")]
    public string attackMarchIconName = "attack_icon";
    public string gatherMarchIconName = "gather_icon";
    public string scoutMarchIconName = "scout_icon";
    public string rallyMarchIconName = "queue_rally_icon";
    public string reinforceMarchIconName = "queue_reinforce_icon";

    [Header("Action Buttons Labels")]
    public UILabel button1Label;
    public UILabel button2Label;
    public UILabel button3Label;
    public UILabel button4Label;

    /// <summary>
    /// For a march, m_TimeTotal and m_TimeLeft hold the total and remaining seconds. For a
    /// gathering they hold resource capacity and the amount gathered so far, so the same bar code
    /// serves both kinds.
    /// </summary>
    private float m_TimeTotal = 0.0f;
    private float m_TimeLeft = 0.0f;
    /// <summary>
    /// Amount that UpdateProgressTimer adds or subtracts on each one-second tick: 1 for marches,
    /// the gathering rate for gatherings.
    /// </summary>
    private float m_Speed = 0.0f;
    /// <summary>
    /// March ID or gathering ID, depending on menuItemType. It is the key used to find the matching
    /// timer or cache entry when recalling, speeding up or going to the row.
    /// </summary>
    private ulong m_Id;

    private UIMarchMenuItemType menuItemType = UIMarchMenuItemType.None;

    /// <summary>
    /// Drives routing in CancelMarch, RecallMarch and GoToMarch; the rally and reinforcement setups
    /// set it without setting menuItemType.
    /// </summary>
    private March.Type activeMarchType = March.Type.None;
    /// <summary>
    /// Set only by SetRallyMarch and replaced by UpdateCurrentRally. It stays null for rows built
    /// by SetValuesMarch, which is why GoToMarch checks it.
    /// </summary>
    private Rally currentRally;
    /// <summary>
    /// Set only by SetReinforcementMarch. A null value on a Reinforce row means the row came from
    /// SetValuesMarch, and RecallMarch and GoToMarch route on that.
    /// </summary>
    private ActiveReinforcement currentReinforcement;
    private System.DateTime currentTime;
    private System.TimeSpan rallyExpireTime;

    private void Awake()
    {
        // Setup button labels dictionary
        buttonLabels.Add(button1, button1Label);
        buttonLabels.Add(button2, button2Label);
        buttonLabels.Add(button3, button3Label);
        buttonLabels.Add(button4, button4Label);
    }

    private void OnEnable()
    {
        // Subscribing only while enabled keeps hidden or destroyed rows from receiving rally
        // updates; OnDisable removes the handler.
        GameManager.UpdateRally += UpdateCurrentRally;
    }

    private void OnDisable()
    {
        GameManager.UpdateRally -= UpdateCurrentRally;
    }

    /// <summary>
    /// Updates the current rally based on the update in the GameManager
    /// </summary>
    private void UpdateCurrentRally()
    {
        // Update the referenced Rally if there was a new one in GameManager
        if (currentRally != null)
        {
            if (currentRally.IsOffensive)
            {
                if (Game.Instance.Rallies.ContainsKey(currentRally.ID))
                {
                    currentRally = Game.Instance.Rallies[currentRally.ID];
                }
            }
            else if (Game.Instance.DefensiveRallies.ContainsKey(currentRally.ID))
            {
                currentRally = Game.Instance.DefensiveRallies[currentRally.ID];
            }
        }
    }

    /// <summary>
    /// Changes a button's function, color and enabled state. If MarchButtonType.None is used, it turns
    /// the button off
    /// </summary>
    /// <param name="button">The button</param>
    /// <param name="type">Type of button you want</param>
    /// <param name="isEnabled">Turns button off if false</param>
    private void SetButton(UIButton button, MarchButtonType type, bool isEnabled = true)
    {
        UILabel label = buttonLabels[button];
        button.isEnabled = isEnabled;
        NGUITools.SetActive(button.gameObject, true);

        switch (type)
        {
            case MarchButtonType.Attack:
                label.text = I2.Loc.ScriptLocalization.Attack;
                EventDelegate.Set(button.onClick, new EventDelegate.Callback(AttackMarch));
                break;
            case MarchButtonType.Cancel:
                label.text = I2.Loc.ScriptLocalization.Cancel;
                EventDelegate.Set(button.onClick, new EventDelegate.Callback(CancelMarch));
                break;
            case MarchButtonType.Troops:
                label.text = I2.Loc.ScriptLocalization.Troops;
                EventDelegate.Set(button.onClick, new EventDelegate.Callback(ViewTroops));
                break;
            case MarchButtonType.GoTo:
                label.text = I2.Loc.ScriptLocalization.SeeOnMapButton;
                EventDelegate.Set(button.onClick, new EventDelegate.Callback(GoToMarch));
                break;
            case MarchButtonType.SpeedUp:
                label.text = I2.Loc.ScriptLocalization.SpeedUp;
                EventDelegate.Set(button.onClick, new EventDelegate.Callback(SpeedUpMarch));
                break;
            case MarchButtonType.Recall:
                label.text = I2.Loc.ScriptLocalization.MarchMenuRecall;
                EventDelegate.Set(button.onClick, new EventDelegate.Callback(RecallMarch));
                break;
            case MarchButtonType.None:
            default:
                NGUITools.SetActive(button.gameObject, false);
                break;
        }
    }

    /// <summary>
    /// Bound by SetButton for MarchButtonType.Attack; the body is empty.
    /// </summary>
    public void AttackMarch()
    {
    }

    /// <summary>
    /// Acts only for RallyStart and Rally rows; for any other type the button does nothing. It asks
    /// for confirmation, and confirming runs ICancelStartRally on this component and closes the
    /// modal.
    /// </summary>
    public void CancelMarch()
    {
        if (activeMarchType == March.Type.RallyStart || activeMarchType == March.Type.Rally)
        {
            GameManager.Instance.uiModals.generalModalWithConfirmation.SetValues(
                    delegate {
                        // We want to stop the rally so we'll call the appropriate method
                        StartCoroutine(ICancelStartRally());
                        GameManager.Instance.uiModals.generalModalWithConfirmation.CloseModal();
                    },
                    delegate {
                        GameManager.Instance.uiModals.generalModalWithConfirmation.CloseModal();
                    },
                    I2.Loc.ScriptLocalization.Notice,
                    I2.Loc.ScriptLocalization.CancelRallyMessage
                  );
            UIModal.Instance.Show(GameManager.Instance.uiModals.generalModalWithConfirmation.gameObject, 0, true);

        }
    }

    /// <summary>
    /// Sets the march item display for a beginning rally march
    /// </summary>
    /// <param name="rally">The rally reference</param>
    public void SetRallyMarch(Rally rally)
    {
        activeMarchType = March.Type.RallyStart;
        currentRally = rally;

        SetUpMarchItem(
            rallyMarchIconName,
            I2.Loc.ScriptLocalization.Rally,
            I2.Loc.ScriptLocalization.MarchingTo + " " + Game.Instance.Kingdoms.GetDisplayCoordinatesWithKingdomString(rally.Target.Coordinates),
            I2.Loc.ScriptLocalization.Troops + ": " + Utils.FormatNumber(rally.TroopsRallied),
            string.Empty,
            rally.HasHero
            );

        if (rally.Owner.ID == Game.Instance.User.Id)
        {
            SetButton(button1, MarchButtonType.Cancel);
            SetButton(button2, MarchButtonType.GoTo);
            SetButton(button3, MarchButtonType.None);
            SetButton(button4, MarchButtonType.None);
        }
        else
        {
            SetButton(button1, MarchButtonType.GoTo);
            SetButton(button2, MarchButtonType.None);
            SetButton(button3, MarchButtonType.None);
            SetButton(button4, MarchButtonType.None);
        }

        InvokeRepeating("UpdateRallyTimer", 0.001f, 1);
    }

    /// <summary>
    /// Shows a reinforcement that is already in place. The bar is set full and dimmed with no timer
    /// text, and no timer is started, so the row stays until it is recalled or rebuilt.
    /// </summary>
    public void SetReinforcementMarch(ActiveReinforcement reinforcement)
    {
        activeMarchType = March.Type.Reinforce;
        currentReinforcement = reinforcement;

        // A negative PlayerID is treated as a wonder: the title shows the wonder name instead of a
        // player name, and RecallReinforcements uses the same test to pick the kingdom ID.
        bool isWonder = reinforcement.PlayerID < 0;

        SetUpMarchItem(
            reinforceMarchIconName,
            I2.Loc.ScriptLocalization.Reinforcing + " " + (isWonder ? I2.Loc.ScriptLocalization.WonderName : reinforcement.PlayerName),
            "Location: [K:" + currentReinforcement.DisplayK + "  X:" + currentReinforcement.DisplayX + "  Y:" + currentReinforcement.DisplayY + "]",
            I2.Loc.ScriptLocalization.Troops + ": " + Utils.FormatNumber(reinforcement.Troops),
            string.Empty,
            false
            );

        SetButton(button1, MarchButtonType.Recall);
        SetButton(button2, MarchButtonType.GoTo);
        SetButton(button3, MarchButtonType.None);
        SetButton(button4, MarchButtonType.None);

        marchProgressBar.value = 1.0f;
        marchProgressBar.alpha = 0.4f;
        marchProgressBar.foregroundWidget.GetComponent<UISprite>().spriteName = "progress_bar_blue";
        timeLeftLabel.text = string.Empty;
        progressBarTypeLabel.text = string.Empty;
    }

    /// <summary>
    /// Updates the rally timer. If the rally has started, set the progress bar to 100 percent and
    /// depending on if we're waiting for members or not, turn the menu item off. Otherwise, use the
    /// rally expire time data to calculate the time left until the rally is underway
    /// </summary>
    private void UpdateRallyTimer()
    {
        currentTime = System.DateTime.UtcNow + Game.Instance.TimeOffset;
        rallyExpireTime = currentRally.StartTime - currentTime;

        if (currentTime > currentRally.StartTime)
        {
            // End of rally timer
            marchProgressBar.value = 1.0f;
            CancelInvoke("UpdateRallyTimer");
            // Waiting rows stay visible with an orange full bar. The message differs for the owner
            // and for members who joined.
            if (currentRally.WaitingForMembers)
            {
                // Set rally text to inform player that the rally is either waiting on members or is full and ready to depart
                progressBarTypeLabel.text = currentRally.Owner.ID != Game.Instance.User.Id
                    ? I2.Loc.ScriptLocalization.RallyJoinWaitingForPlayersMessage
                    : I2.Loc.ScriptLocalization.RallyTimerEndedWaitingMessage;
                timeLeftLabel.text = string.Empty;
                marchProgressBar.foregroundWidget.GetComponent<UISprite>().spriteName = "progress_bar_orange";
            }
            else
            {
                // Turn this March menu item off, as the march is out
                NGUITools.SetActive(gameObject, false);
            }
        }
        else
        {
            // Start Rally timer progress bar
            marchProgressBar.value = (float)((currentTime - currentRally.InitTime).TotalSeconds / (currentRally.Minutes * 60));
            progressBarTypeLabel.text = I2.Loc.ScriptLocalization.RallyStartsProgressBar + ": ";
            timeLeftLabel.text = Utils.FormatTime((float)rallyExpireTime.TotalSeconds);
        }
    }

    /// <summary>
    /// Sets the march item with data filled in from the march in game and calls the necessary counter
    /// </summary>
    public void SetValuesMarch(ulong id, March.Type type, string rullingCityAt, Vector2 destination, int troopsNr,
                               int totalTime, int leftTime, bool hasHero)
    {
        menuItemType = UIMarchMenuItemType.March;
        m_Id = id;
        activeMarchType = type;


        // A warning is raised when one of the player's incoming marches targets exactly this
        // destination, has target coordinates and is not a wonder march. Only the Gather case
        // shows it.
        bool isCollisonWarning = false;
        IncomingMarch existingMarch = GameManager.Instance.PlayerIncomingMarches.Find(x => x.TargetCoordinates == destination);
        if (existingMarch != null && existingMarch.HasTargetCoordinates && existingMarch.IsWonderMarch == false)
        {
            isCollisonWarning = true;
        }

        progressBarTypeLabel.text = string.Empty;
        timeLeftLabel.text = string.Empty;

        string marchingType = string.Empty;
        string title = string.Empty;
        string destinationCoords = Game.Instance.Kingdoms.GetDisplayCoordinatesWithKingdomString(destination);

        // Set default buttons, to be changed if necessary based on march type
        SetButton(button1, MarchButtonType.GoTo);
        SetButton(button2, MarchButtonType.SpeedUp);
        SetButton(button3, MarchButtonType.None);
        SetButton(button4, MarchButtonType.None);

        string iconName = string.Empty;

        // Based on type, set button types, text, etc.
        switch (type)
        {
            case March.Type.Attack:
            case March.Type.AttackMonster:
                {
                    title = I2.Loc.ScriptLocalization.MarchingTo + " " + destinationCoords;
                    marchingType = I2.Loc.ScriptLocalization.Marching;
                    iconName = attackMarchIconName;

                    SetButton(button1, MarchButtonType.Recall);
                    SetButton(button2, MarchButtonType.GoTo);
                    SetButton(button3, MarchButtonType.SpeedUp);
                    SetButton(button4, MarchButtonType.None);
                    break;
                }
            case March.Type.Gather:
                {
                    title = I2.Loc.ScriptLocalization.MarchingTo + " " + destinationCoords;
                    if (isCollisonWarning)
                    {
                        marchType.color = new Color((255), (255), (255));
                        // The [RRGGBB]...[-] tags are NGUI colour markup: the status is drawn in
                        // black and the warning text in red inside the one label.
                        marchingType = "[000000]" + I2.Loc.ScriptLocalization.Marching + "[-]" +
                            "[000000]:[-] [FF0000]" + I2.Loc.ScriptLocalization.MarchMenuCollisionWarning + "[-]";
                    }
                    else
                    {
                        marchType.color = new Color(24.0f / 255.0f, 22.0f / 255.0f, 22.0f / 255.0f);
                        marchingType = I2.Loc.ScriptLocalization.Marching;
                    }

                    iconName = gatherMarchIconName;

                    SetButton(button1, MarchButtonType.Recall);
                    SetButton(button2, MarchButtonType.GoTo);
                    SetButton(button3, MarchButtonType.SpeedUp);
                    SetButton(button4, MarchButtonType.None);
                    break;
                }
            case March.Type.Return:
                {
                    title = I2.Loc.ScriptLocalization.ReturningTo + " " + destinationCoords;
                    marchingType = I2.Loc.ScriptLocalization.Returning;
                    iconName = attackMarchIconName;
                    break;
                }
            case March.Type.ScoutReturn:
                {
                    title = I2.Loc.ScriptLocalization.ReturningTo + " " + destinationCoords;
                    marchingType = I2.Loc.ScriptLocalization.Returning;
                    iconName = scoutMarchIconName;
                    break;
                }
            case March.Type.ReturningAttack:
            case March.Type.ReturningAttackMonster:
                {
                    title = I2.Loc.ScriptLocalization.ReturningTo + " " + destinationCoords;
                    marchingType = I2.Loc.ScriptLocalization.Returning;
                    iconName = attackMarchIconName;
                    break;
                }
            case March.Type.Scout:
                {
                    title = I2.Loc.ScriptLocalization.ScoutingAt + " " + destinationCoords;
                    marchingType = I2.Loc.ScriptLocalization.Scout;
                    iconName = scoutMarchIconName;

                    SetButton(button1, MarchButtonType.Recall);
                    SetButton(button2, MarchButtonType.GoTo);
                    SetButton(button3, MarchButtonType.SpeedUp);
                    SetButton(button4, MarchButtonType.None);
                    break;
                }
            case March.Type.Trade:
                title = I2.Loc.ScriptLocalization.TradeTo + " " + destinationCoords;
                marchingType = I2.Loc.ScriptLocalization.Trade;
                iconName = gatherMarchIconName;

                SetButton(button1, MarchButtonType.Recall);
                SetButton(button2, MarchButtonType.GoTo);
                SetButton(button3, MarchButtonType.SpeedUp);
                SetButton(button4, MarchButtonType.None);
                break;
            case March.Type.Reinforce:
                {
                    title = I2.Loc.ScriptLocalization.Reinforcing + " " + destinationCoords;
                    marchingType = I2.Loc.ScriptLocalization.ReinforceWindowTitle;
                    iconName = reinforceMarchIconName;

                    SetButton(button1, MarchButtonType.Recall);
                    SetButton(button2, MarchButtonType.GoTo);
                    SetButton(button3, MarchButtonType.SpeedUp);
                    SetButton(button4, MarchButtonType.None);
                }
                break;
            case March.Type.ReturningReinforce:
                {
                    title = I2.Loc.ScriptLocalization.ReturningTo + " " + destinationCoords;
                    marchingType = I2.Loc.ScriptLocalization.ReinforceWindowTitle;
                    iconName = reinforceMarchIconName;
                    break;
                }
            case March.Type.ReturningTrade:
                {
                    title = I2.Loc.ScriptLocalization.ReturningTo + " " + destinationCoords;
                    marchingType = I2.Loc.ScriptLocalization.Trade;
                    iconName = gatherMarchIconName;
                    break;
                }
            case March.Type.RallyStart:
            case March.Type.Rally:
                {
                    title = I2.Loc.ScriptLocalization.MarchingTo + " " + destinationCoords;
                    marchingType = I2.Loc.ScriptLocalization.Rally;
                    iconName = rallyMarchIconName;

                    SetButton(button1, MarchButtonType.Cancel);
                    SetButton(button2, MarchButtonType.GoTo);
                    SetButton(button3, MarchButtonType.None);
                    SetButton(button4, MarchButtonType.None);
                    break;
                }
            case March.Type.RallyJoin:
                {
                    title = I2.Loc.ScriptLocalization.MarchingTo + " " + destinationCoords;
                    marchingType = I2.Loc.ScriptLocalization.Rally;
                    iconName = rallyMarchIconName;
                    break;
                }
        }

        SetUpMarchItem(iconName, marchingType, title, I2.Loc.ScriptLocalization.Troops + ": " + Utils.FormatNumber(troopsNr), I2.Loc.ScriptLocalization.RullingCity + ": " + rullingCityAt, hasHero);

        m_TimeLeft = leftTime;
        m_TimeTotal = totalTime;

        progressBarTypeLabel.text = string.Empty;
        timeLeftLabel.text = Utils.FormatTime(m_TimeLeft);
        // The cast applies to the difference, so the division is done in floats. For example,
        // totalTime 100 and leftTime 40 give (100 - 40) / 100 = 0.6.
        marchProgressBar.value = (float)(totalTime - leftTime) / totalTime;
        // A march counts down one second per one-second tick.
        m_Speed = 1.0f;

        InvokeRepeating("UpdateProgressTimer", 0.001f, 1);
    }

    /// <summary>
    /// Sets the march item with data filled in about gathering info
    /// </summary>
    public void SetValuesGathering(ulong id, string rullingCityAt, MapCacheResource.ResourceType resourceType,
                                   Vector2 destination, int troopsNr, float totalResources, float initResources, float speed, bool hasHero)
    {
        menuItemType = UIMarchMenuItemType.Gathering;
        m_Id = id;
        activeMarchType = March.Type.Gather;


        bool isCollisonWarning = false;
        IncomingMarch existingMarch = GameManager.Instance.PlayerIncomingMarches.Find(x => x.TargetCoordinates == destination);
        if (existingMarch != null && existingMarch.HasTargetCoordinates && existingMarch.IsWonderMarch == false)
        {
            isCollisonWarning = true;
        }

        string marchingType = string.Empty;

        string resource;
        // Any resource type not listed falls back to the generic Resources label.
        switch (resourceType)
        {
            case MapCacheResource.ResourceType.Food:
                resource = I2.Loc.ScriptLocalization.FoodResource;
                break;
            case MapCacheResource.ResourceType.Iron:
                resource = I2.Loc.ScriptLocalization.IronResource;
                break;
            case MapCacheResource.ResourceType.Silver:
                resource = I2.Loc.ScriptLocalization.SilverResource;
                break;
            case MapCacheResource.ResourceType.Stone:
                resource = I2.Loc.ScriptLocalization.StoneResource;
                break;
            case MapCacheResource.ResourceType.Wood:
                resource = I2.Loc.ScriptLocalization.WoodResource;
                break;
            case MapCacheResource.ResourceType.GoldKvK:
                resource = I2.Loc.ScriptLocalization.Gold;
                break;
            default:
                resource = I2.Loc.ScriptLocalization.Resources;
                break;
        }

        string destinationCoords = Game.Instance.Kingdoms.GetDisplayCoordinatesWithKingdomString(destination);

        if (isCollisonWarning)
        {
            marchType.color = new Color((255), (255), (255));
            marchingType = "[000000]" + I2.Loc.ScriptLocalization.Gathering + " " + resource +
                            "[-] [000000]|[-] [FF0000]" + I2.Loc.ScriptLocalization.PushTitle9 + "[-]";
        }
        else
        {
            marchType.color = new Color(24.0f / 255.0f, 22.0f / 255.0f, 22.0f / 255.0f);
            marchingType = I2.Loc.ScriptLocalization.Gathering + " " + resource;
        }

        m_Speed = speed;

        SetUpMarchItem(gatherMarchIconName, marchingType, I2.Loc.ScriptLocalization.GatheringAt + " " + destinationCoords, I2.Loc.ScriptLocalization.Troops + ": " + Utils.FormatNumber(troopsNr), I2.Loc.ScriptLocalization.RullingCity + ": " + rullingCityAt, hasHero);

        // Both values are cut to whole numbers before they are stored, so a starting amount of
        // 499.8 begins the count at 499.
        m_TimeLeft = (int)initResources;
        m_TimeTotal = (int)totalResources;

        timeLeftLabel.text = Utils.FormatNumber((int)m_TimeLeft) + "/" + Utils.FormatNumber((int)m_TimeTotal);
        // This prefix lasts only until the first tick, about 0.001 s later, when
        // UpdateProgressTimer replaces it with the Gathering label.
        progressBarTypeLabel.text = resource + ": ";
        marchProgressBar.value = m_TimeLeft / m_TimeTotal;

        SetButton(button1, MarchButtonType.Recall);
        SetButton(button2, MarchButtonType.GoTo);
        SetButton(button3, MarchButtonType.None);
        SetButton(button4, MarchButtonType.None);

        InvokeRepeating("UpdateProgressTimer", 0.001f, 1);
    }

    /// <summary>
    /// Called once a second by InvokeRepeating. For a march with 3 s left, the ticks give 2, 1, 0
    /// and then -1, and the row is removed on the fourth tick. For a gathering at 500 of 1000 with
    /// speed 10, the amount first goes past 1000 on tick 51 (1010), and the row is removed then.
    /// </summary>
    public void UpdateProgressTimer()
    {
        if (menuItemType == UIMarchMenuItemType.March)
        {
            m_TimeLeft -= m_Speed;
            marchProgressBar.value = (m_TimeTotal - m_TimeLeft) / m_TimeTotal;
            progressBarTypeLabel.text = string.Empty;
            timeLeftLabel.text = Utils.FormatTime(m_TimeLeft);
            if (m_TimeLeft < 0)
            {
                CancelInvoke("UpdateProgressTimer");
                // The scroll view is read before the object is destroyed, because the component it
                // comes from goes with the object; ResetPosition then closes the gap left in the
                // list.
                UIScrollView scrollView = gameObject.GetComponent<UIDragScrollView>().scrollView;
                // Coroutine cannot continue execution because the UI item is immediately destroyed
                // Link: http://answers.unity3d.com/questions/572812/coroutine-cannot-continue-execution-because-the-ga.html
                DestroyImmediate(gameObject);
                scrollView.ResetPosition();
            }
        }
        else if (menuItemType == UIMarchMenuItemType.Gathering)
        {
            m_TimeLeft += m_Speed;
            progressBarTypeLabel.text = I2.Loc.ScriptLocalization.Gathering;
            timeLeftLabel.text = Utils.FormatNumber((int)m_TimeLeft) + "/" + Utils.FormatNumber((int)m_TimeTotal);
            marchProgressBar.value = m_TimeLeft / m_TimeTotal;
            if (m_TimeLeft > m_TimeTotal)
            {
                CancelInvoke("UpdateProgressTimer");
                UIScrollView scrollView = gameObject.GetComponent<UIDragScrollView>().scrollView;
                // Coroutine cannot continue execution because the UI item is immediately destroyed
                // Link: http://answers.unity3d.com/questions/572812/coroutine-cannot-continue-execution-because-the-ga.html
                DestroyImmediate(gameObject);
                scrollView.ResetPosition();
            }
        }
    }

    /// <summary>
    /// Removes the reinforcement from ActiveReinforcements and destroys the row before it sends the
    /// recall request, so the list updates without waiting for the server. The last argument is the
    /// real kingdom ID taken from DisplayK for wonder targets (negative PlayerID), and 1 otherwise.
    /// </summary>
    IEnumerator RecallReinforcements()
    {
        Response result = new Response();
        Game.Instance.ActiveReinforcements.Remove(currentReinforcement.PlayerID);
        NGUITools.Destroy(gameObject);
        yield return StartCoroutine(RequestManager.Instance.RecallReinforcements(currentReinforcement.PlayerID, result, currentReinforcement.PlayerID < 0 ? Game.Instance.Kingdoms.GetRealKingdomId((int)currentReinforcement.DisplayK) : 1));
        yield return null;
    }

    /// <summary>
    /// Recalls the march
    /// </summary>
    public void RecallMarch()
    {
        if (activeMarchType == March.Type.Reinforce)
        {
            if (currentReinforcement == null)
            {
                HandleMarchRecallModal();
            }
            else
            {
                StartCoroutine(RecallReinforcements());
            }
        }
        else if (menuItemType == UIMarchMenuItemType.Gathering)
        {
            GameManager.Instance.StartGatheringRecall(m_Id);
        }
        else
        {
            HandleMarchRecallModal();
        }
    }

    /// <summary>
    /// Bound by SetButton for MarchButtonType.Troops; the body is empty.
    /// </summary>
    public void ViewTroops()
    {

    }

    /// <summary>
    /// Keeps button1 disabled while the request is pending. On an OK result it removes the matching
    /// start-rally timer, sets its TimeLeft to 0 and hides the row. On any other code it only
    /// re-enables the button and shows an error notice.
    /// </summary>
    private IEnumerator ICancelStartRally()
    {
        Response result = new Response();

        // Disable the button from being pressed twice
        button1.isEnabled = false;
        yield return StartCoroutine(RequestManager.Instance.CancelStartRally(result));
        if (result.Code == (int)Response.ResponseCode.OK)
        {
            // Break the rally timer so it won't finish counting down
            StartRallyTimer rallyTimer = Game.Instance.StartRallyTimers.Find(x => x.ActiveRally.ID == currentRally.ID);
            if (rallyTimer != null)
            {
                Game.Instance.StartRallyTimers.Remove(rallyTimer);
                rallyTimer.TimeLeft = 0;
            }

            // Re-enable the button and hide this march item
            button1.isEnabled = true;

            NGUITools.SetActive(gameObject, false);
        }
        else
        {
            // Re-enable button, show error notification
            button1.isEnabled = true;
            UINotification.Instance.Show(I2.Loc.ScriptLocalization.ActionNotCompleted,
                                         I2.Loc.ScriptLocalization.PleaseTryAgainLater,
                                         "error_icon");
        }
        yield return null;
    }

    /// <summary>
    /// Centers the map on this march
    /// </summary>
    public void GoToMarch()
    {
        switch (activeMarchType)
        {
            case March.Type.Reinforce:
                if (currentReinforcement != null)
                {
                    GameManager.Instance.GoToMapCoordinates((int)currentReinforcement.DisplayX, (int)currentReinforcement.DisplayY, (int)currentReinforcement.DisplayK);
                }
                else
                {
                    StartCoroutine(IGoToMarch());
                }
                break;
            case March.Type.RallyStart:
                if (currentRally != null)
                {
                    GameManager.Instance.GoToMapCoordinates((int)currentRally.Target.DisplayCoordinates.x, (int)currentRally.Target.DisplayCoordinates.y, Game.Instance.Kingdoms.GetDisplayKingdomId(currentRally.Target.Coordinates));
                }
                else
                {
                    StartCoroutine(IGoToMarch());
                }
                break;
            default:
                StartCoroutine(IGoToMarch());
                break;
        }

    }

    /// <summary>
    /// A gathering row jumps to the gathering whose ID matches m_Id, after clearing open windows. A
    /// march row needs both its timer and its cached server data, and does nothing if either is
    /// missing.
    /// </summary>
    private IEnumerator IGoToMarch()
    {
        yield return new WaitForEndOfFrame();

        if (menuItemType == UIMarchMenuItemType.Gathering)
        {
            foreach (PlayerGatheringCacheResource gathering in GameManager.Instance.PlayerGatheringsInfo)
            {
                if (gathering.gatheringId == m_Id)
                {
                    UIWindow.ShowClean();
                    int kingdomId = Game.Instance.Kingdoms.GetDisplayKingdomId(gathering.GridPosition);
                    Vector2 mapCoordsForKingdom = Game.Instance.Kingdoms.GetDisplayGridPosition(gathering.GridPosition);
                    GameManager.Instance.GoToMapCoordinates((int)mapCoordsForKingdom.x, (int)mapCoordsForKingdom.y, kingdomId);
                    break;
                }
            }
        }
        else
        {
            MarchTimer currentMarchTimer = Game.Instance.MarchTimers.Find(x => x.MarchID == m_Id);
            PlayerMarchCacheResource currentMarchSertverData = GameManager.Instance.PlayerMarchesInfo.Find(x => x.MarchID == m_Id);
            if (currentMarchTimer != null && currentMarchSertverData != null)
            {
                float initTime = currentMarchTimer.RealTime;
                // Interpolates along the route by the share of time spent. For example, with
                // RealTime 100, TimeLeft 25, start (10,10) and finish (30,50), the fraction is
                // 0.75 and the point is (25,40).
                Vector2 marchDisplayCoordinates = currentMarchSertverData.CoordInitMarch + ((initTime - currentMarchTimer.TimeLeft) / initTime) * (currentMarchSertverData.CoordFinish - currentMarchSertverData.CoordInitMarch);

                int kingdomId = Game.Instance.Kingdoms.GetDisplayKingdomId(marchDisplayCoordinates);
                Vector2 mapCoordsForKingdom = Game.Instance.Kingdoms.GetDisplayGridPosition(marchDisplayCoordinates);

                GameManager.Instance.GoToMapCoordinates((int)mapCoordsForKingdom.x, (int)mapCoordsForKingdom.y, kingdomId);
            }
        }
    }

    /// <summary>
    /// Opens up the window to spend gold to instantly put a march in
    /// </summary>
    public void SpeedUpMarch()
    {
        MarchTimer item = null;
        for (int i = 0; i < Game.Instance.MarchTimers.Count; i++)
        {
            if (Game.Instance.MarchTimers[i].MarchID == m_Id)
            {
                item = Game.Instance.MarchTimers[i];
                break;
            }
        }

        if (item != null)
        {
            UISpeedUpItems.timerPressed = item;
            UIWindow.Show(GameManager.Instance.uiWindows.speedUpItems);
        }
    }

    /// <summary>
    /// Sets up the march item's display data
    /// </summary>
    /// <param name="marchIconName">The icon to be displayed on march</param>
    /// <param name="type">The type of march</param>
    /// <param name="coordinates">The coordinates of the march</param>
    /// <param name="troops">The troops of the march</param>
    /// <param name="city">The origin of the attack</param>
    private void SetUpMarchItem(string marchIconName, string type, string coordinates, string troops, string city, bool hasHero = false)
    {
        marchIcon.spriteName = marchIconName;
        marchType.text = type;
        marchCoordinates.text = coordinates;
        marchTroops.text = troops;
        marchCity.text = city;

        if(!hasHero)
        {
            NGUITools.SetActive(heroHolder, false);
            // Set widget left anchor
            marchDetailsHolder.leftAnchor.Set(0f, 100.0f);
        }
        else if (hasHero == true)
        {
            NGUITools.SetActive(heroHolder, true);
            // Set widget left anchor
            marchDetailsHolder.leftAnchor.Set(0f, 178.0f);
            // Set hero avatar
            heroSprite.spriteName = GameManager.Instance.uiComponents.userAvatar.spriteName;
        }  
    }

    #region HandlingModals

    /// <summary>
    /// If the player owns a recall item, the confirmation recalls march m_Id with it. Otherwise, if
    /// the player has gold for the store item, the confirmation buys one. If neither holds, no
    /// modal is shown.
    /// </summary>
    private void HandleMarchRecallModal()
    {
        var itemMarchRecall = Game.Instance.Items.GetMarchRecallItem();
        var itemMarchRecallInStore = Game.Instance.Items.GetMarchRecallStoreItem();

        // if possesed item
        if (itemMarchRecall != null)
        {
            GameManager.Instance.uiModals.generalModalWithConfirmation.SetValues(delegate
            {
                MetricsManagerHandler.Log_ActionCityView(new string[] { "March Recall", "March Menu Recall button" });
                GameManager.Instance.StartMarchRecall(itemMarchRecall, m_Id);
            },
                delegate
                {
                    GameManager.Instance.uiModals.generalModalWithConfirmation.CloseModal();
                    MetricsManagerHandler.Log_ActionCityView(new string[] { "MarchRecall", "March Recall Modal Cancel button" });
    }, I2.Loc.ScriptLocalization.MarchRecall, I2.Loc.ScriptLocalization.AreYouSureMarchRecallPopUp, false);

            UIModal.Instance.HideExistingAndShow(GameManager.Instance.uiModals.generalModalWithConfirmation.gameObject);
        }
        else if (GameManager.Instance.CheckIfEnoughGoldAvailable(itemMarchRecallInStore.GoldCost))
        {
            // default
            GameManager.Instance.uiModals.generalModalWithConfirmation.SetValues(delegate
            {
                GameManager.Instance.uiModals.generalModalWithConfirmation.CloseModal();

                // buy
                GameManager.Instance.BuyItem(itemMarchRecallInStore, 1);
            },
            delegate
            {
                GameManager.Instance.uiModals.generalModalWithConfirmation.CloseModal();

            }, I2.Loc.ScriptLocalization.MarchRecall, I2.Loc.ScriptLocalization.NoItems, false);

            // Switches the shared confirmation modal into its buy layout with the item's gold
            // cost, after SetValues has filled its texts.
            GameManager.Instance.uiModals.generalModalWithConfirmation.CustomizeForBuyItem(itemMarchRecallInStore.GoldCost);

            UIModal.Instance.HideExistingAndShow(GameManager.Instance.uiModals.generalModalWithConfirmation.gameObject);
        }
    }

    #endregion

}
