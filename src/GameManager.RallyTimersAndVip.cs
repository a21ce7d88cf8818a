/*
 * Runs the game's server round trips and pushed updates for VIP quests, city quests, rallies,
 * reports, wonder titles and alliance membership. Each public entry point starts a private
 * coroutine on this MonoBehaviour and returns at once. That coroutine usually blocks the UI,
 * yields on a RequestManager call that fills a Response, branches on Response.Code and then
 * unblocks the UI. Pushed rally JSON is merged into the Game.Instance dictionaries of offensive
 * and defensive rallies. The timer setters either replace the single current timer and show it in
 * the queue UI, or copy TimeLeft and RealTime onto the timer already tracked. Listeners learn of
 * changes through events and delegates such as UpdateRally, UpdateReports and
 * UpdateAllianceInvites.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using SimpleJson;
using System;
using System.Linq;
using I2.Loc;

public partial class GameManager : MonoBehaviour
{
    #region City Quests

    /// <summary>
    /// Collects one VIP quest. The callback runs before any reward popup: with true on code 200, or
    /// with false on any other code. On failure the coroutine unblocks the UI and ends, so no
    /// rewards are shown and the quest lists are not refreshed.
    /// </summary>
    private IEnumerator ICollectVipQuest(AllianceQuest quest, Action<bool, AllianceQuest> callback)
    {
        // Every exit path below must reach UnBlockUI. A new early return that skips it would leave
        // the UI blocked.
        BlockUI();

        Response response = new Response();
        
        // The yield resumes only when the request coroutine has finished, so response.Code is
        // final when it is checked.
        yield return StartCoroutine(m_RequestManager.CollectVipQuest(quest.Id, response));

        if (response.Code == 200)
        {
            callback(true, quest);
        }
        else
        {
            callback(false, quest);
            UnBlockUI();
            yield break;
        }

        // Only reward types with a nonzero value get an entry. For example, a quest worth only
        // food and experience produces two entries, xp_s and food_s, each formatted by
        // Utils.FormatNumber. The amounts come from the quest object, not from the server
        // response.
        var dict = new Dictionary<string,string>();
        
        if (quest.GetRewardValue(AllianceQuest.Reward.Power) != 0)
        {
            dict.Add("power_s", Utils.FormatNumber(quest.GetRewardValue(AllianceQuest.Reward.Power)));
        }

        if (quest.GetRewardValue(AllianceQuest.Reward.Experience) != 0)
        {
            dict.Add("xp_s", Utils.FormatNumber(quest.GetRewardValue(AllianceQuest.Reward.Experience)));
        }

        if (quest.GetRewardValue(AllianceQuest.Reward.Food) != 0)
        {
            dict.Add("food_s", Utils.FormatNumber(quest.GetRewardValue(AllianceQuest.Reward.Food)));
        }

        if (quest.GetRewardValue(AllianceQuest.Reward.Iron) != 0)
        {
            dict.Add("iron_s", Utils.FormatNumber(quest.GetRewardValue(AllianceQuest.Reward.Iron)));
        }

        if (quest.GetRewardValue(AllianceQuest.Reward.Loyalty) != 0)
        {
            dict.Add("loyalty_s", Utils.FormatNumber(quest.GetRewardValue(AllianceQuest.Reward.Loyalty)));
        }

        if (quest.GetRewardValue(AllianceQuest.Reward.Silver) != 0)
        {
            dict.Add("silver_s", Utils.FormatNumber(quest.GetRewardValue(AllianceQuest.Reward.Silver)));
        }
        
        if (quest.GetRewardValue(AllianceQuest.Reward.Stone) != 0)
        {
            dict.Add("stone_s", Utils.FormatNumber(quest.GetRewardValue(AllianceQuest.Reward.Stone)));
        }

        if (quest.GetRewardValue(AllianceQuest.Reward.Wood) != 0)
        {
            dict.Add("wood_s", Utils.FormatNumber(quest.GetRewardValue(AllianceQuest.Reward.Wood)));
        }

        if (quest.GetRewardValue(AllianceQuest.Reward.AlliancePoints) != 0)
        {
            dict.Add("alliance_points", Utils.FormatNumber(quest.GetRewardValue(AllianceQuest.Reward.AlliancePoints)));
        }
        
        UINotification.Instance.ShowWithRewards(ScriptLocalization.Rewards, dict, "quests_icon");

        // The quest lists are refreshed only after a successful collect, once the reward popup has
        // been requested.
        UpdateAllCompletedQuests();
        UpdateAllAvailableQuests();

        UnBlockUI();
    }

    
    /// <summary>
    /// Returns as soon as the coroutine starts. Callers learn the per-quest outcome only through
    /// the callback, which can run several times.
    /// </summary>
    public void CollectVipQuests(List<AllianceQuest> dq, Action<bool, AllianceQuest> callback)
    {
        StartCoroutine(ICollectVipQuests(dq, callback));
    }

    
    /// <summary>
    /// Collects the quests one after another. Each request finishes before the next starts, and the
    /// UI stays blocked for the whole batch. A failed quest reports false through the callback and
    /// adds nothing to the totals. With an empty list no request is sent, but the reward popup
    /// still opens with no rows and both quest lists are refreshed.
    /// </summary>
    private IEnumerator ICollectVipQuests(List<AllianceQuest> quests, Action<bool, AllianceQuest> callback)
    {
        BlockUI();

        // Totals are summed as ints across quests and turned into strings only at the end. Unlike
        // the single-quest path, they are not passed through Utils.FormatNumber.
        var dict = new Dictionary<string, int>();
        
        foreach (AllianceQuest quest in quests)
        {
            Response response = new Response();
        
            yield return StartCoroutine(m_RequestManager.CollectVipQuest(quest.Id, response));

            if (response.Code == 200)
            {
                callback(true, quest);
            }
            else
            {
                callback(false, quest);
                continue;
            }
            
            // Each block reads the running total for its key, adds this quest's amount and writes
            // the total back. For example, two quests giving 300 and 200 wood leave wood_s at 500.
            // A type that is zero in every successful quest never gets a key.
            int dictValue;
            if (quest.GetRewardValue(AllianceQuest.Reward.Power) != 0)
            {
                dictValue = dict.GetOrInsertNew("power_s");
                dictValue += quest.GetRewardValue(AllianceQuest.Reward.Power);
                dict["power_s"] = dictValue;
            }
        
            if (quest.GetRewardValue(AllianceQuest.Reward.Experience) != 0)
            {
                dictValue = dict.GetOrInsertNew("xp_s");
                dictValue += quest.GetRewardValue(AllianceQuest.Reward.Experience);
                dict["xp_s"] = dictValue;
            }

            if (quest.GetRewardValue(AllianceQuest.Reward.Food) != 0)
            {
                dictValue = dict.GetOrInsertNew("food_s");
                dictValue += quest.GetRewardValue(AllianceQuest.Reward.Food);
                dict["food_s"] = dictValue;
            }
        
            if (quest.GetRewardValue(AllianceQuest.Reward.Iron) != 0)
            {
                dictValue = dict.GetOrInsertNew("iron_s");
                dictValue += quest.GetRewardValue(AllianceQuest.Reward.Iron);
                dict["iron_s"] = dictValue;
            }

            if (quest.GetRewardValue(AllianceQuest.Reward.Loyalty) != 0)
            {
                dictValue = dict.GetOrInsertNew("loyalty_s");
                dictValue += quest.GetRewardValue(AllianceQuest.Reward.Loyalty);
                dict["loyalty_s"] = dictValue;
            }

            if (quest.GetRewardValue(AllianceQuest.Reward.Silver) != 0)
            {
                dictValue = dict.GetOrInsertNew("silver_s");
                dictValue += quest.GetRewardValue(AllianceQuest.Reward.Silver);
                dict["silver_s"] = dictValue;
            }
        
            if (quest.GetRewardValue(AllianceQuest.Reward.Stone) != 0)
            {
                dictValue = dict.GetOrInsertNew("stone_s");
                dictValue += quest.GetRewardValue(AllianceQuest.Reward.Stone);
                dict["stone_s"] = dictValue;
            }

            if (quest.GetRewardValue(AllianceQuest.Reward.Wood) != 0)
            {
                dictValue = dict.GetOrInsertNew("wood_s");
                dictValue += quest.GetRewardValue(AllianceQuest.Reward.Wood);
                dict["wood_s"] = dictValue;
            }

            if (quest.GetRewardValue(AllianceQuest.Reward.AlliancePoints) != 0)
            {
                dictValue = dict.GetOrInsertNew("alliance_points");
                dictValue += quest.GetRewardValue(AllianceQuest.Reward.AlliancePoints);
                dict["alliance_points"] = dictValue;
            }
        }

        // ShowWithRewards takes string values, so the summed ints are converted with plain
        // ToString here.
        var dString = dict.ToDictionary(k => k.Key, k=> k.Value.ToString());
        
        UINotification.Instance.ShowWithRewards(ScriptLocalization.Rewards, dString, "quests_icon");

        UpdateAllCompletedQuests();
        UpdateAllAvailableQuests();

        UnBlockUI();
    }

    /// <summary>
    /// Returns at once. The quest and its row are removed only if the server accepts the dismissal.
    /// </summary>
    public void DismissCityQuest(CityQuest quest, QuestDisplay questDisplay)
    {
        StartCoroutine(IDismissCityQuest(quest, questDisplay));
    }

    private IEnumerator IDismissCityQuest(CityQuest quest, QuestDisplay questDisplay)
    {
        BlockUI();

        Response response = new Response();

        yield return StartCoroutine(m_RequestManager.DismissCityQuest(quest.GetID(), response));

        // On any code other than 200, the quest stays in cityQuests and its row stays in the
        // window.
        if (response.Code != 200)
        {
            UnBlockUI();
            yield break;
        }

        //remove quest and update UI
        Instance.cityQuests.Remove(quest);
        // The caller must pass the QuestDisplay row that belongs to this quest in the UICityQuests
        // window, because this row is the one removed.
        uiWindows.cityQuests.GetComponent<UICityQuests>().RemoveQuestRow(questDisplay);

        // The flag is set before the refresh calls. IUpdateQuestsWindows is started without
        // waiting for it, so it can still be running after UnBlockUI.
        uiWindows.cityQuests.GetComponent<UICityQuests>().updateCompletedQuests = true;
        UpdateAllCompletedQuests();
        UpdateAllAvailableQuests();
        StartCoroutine(IUpdateQuestsWindows());

        // The dismissal is logged to metrics only on success, using the same quest id that was
        // sent to the server.
        MetricsManagerHandler.Log_DismissQuest("Recommended Quests", quest.GetID());

        UnBlockUI();
    }

    #endregion

    #region Rally

    /// <summary>
    /// Handles a pushed rally message. When a "cancelled" key is present, the rally is dropped.
    /// Otherwise the rally is created or merged into the offensive or defensive dictionary. In
    /// every case, including a cancel with no owner, UpdateMarchMenu and the rally indicator are
    /// refreshed afterwards.
    /// </summary>
    public void RefreshRally(JSONNode data)
    {
        if (data.GetValue("cancelled") != null)
        {
            uint rallyId;
            JSONNode owner = data.GetValue("owner") as JSONNode;
            if (owner != null)
            {
                // The owner node's "id" is used as the rally key. Rallies is checked first, so an
                // id found there is not also removed from DefensiveRallies.
                rallyId = owner.GetValue("id").ToUInt32();
                if (Game.Instance.Rallies.ContainsKey(rallyId))
                {
                    Game.Instance.Rallies.Remove(rallyId);
                }
                else if (Game.Instance.DefensiveRallies.ContainsKey(rallyId))
                {
                    Game.Instance.DefensiveRallies.Remove(rallyId);
                }

                // Drops the start-rally timer tied to this rally, matched on ActiveRally.ID.
                StartRallyTimer unit = Game.Instance.StartRallyTimers.Find(x => x.ActiveRally.ID == rallyId);
                if (unit != null)
                {
                    Game.Instance.StartRallyTimers.Remove(unit);
                    // Zeroing TimeLeft after removal means any other holder of this timer object,
                    // such as the queue display, sees no time left.
                    unit.TimeLeft = 0;
                }

                if (UpdateRally != null)
                    UpdateRally();
            }
            else
            {
                //the command has arrived before the start rally command so nothing to do here
            }
        }
        else
        {
            // The rally is parsed first only to read ID and IsOffensive. For an ID already stored,
            // this object is discarded and replaced by Rally(oldRally, data), built from the
            // stored rally and the new data.
            Rally r = new Rally(data);
            if (r.IsOffensive)
            {
                //If we make an attack of this type
                if (Game.Instance.Rallies.ContainsKey(r.ID))
                {
                    Rally oldRally = Game.Instance.Rallies[r.ID];
                    Rally newRally = new Rally(oldRally, data);
                    Game.Instance.Rallies[r.ID] = newRally;
                }
                else
                {
                    Game.Instance.Rallies.Add(r.ID, r);
                    if (r.Target != null)
                    {
                        // Only a newly added offensive rally with a target raises a notification;
                        // updates to a known rally do not. For example, acronym ABC and name Bob
                        // give "<ABC>Bob", while an empty acronym gives just "Bob".
                        string b = ScriptLocalization.RallyStartedAgainstEnemyMessage.Replace("{ENEMY_NAME}",
                            (string.IsNullOrEmpty(r.Target.AllianceAcronym)
                                ? string.Empty
                                : "<" + r.Target.AllianceAcronym + ">") + r.Target.Name);
                        UINotification.Instance.Show(ScriptLocalization.RallyStartedAgainstEnemyMessageTitle, b,
                            "rally_icon");
                    }
                }
            }
            else
            {
                //If we got attacked by a Defensive rally add it to our current defensive rallies in addition to the normal offensive ones
                if (Game.Instance.DefensiveRallies.ContainsKey(r.ID))
                {
                    Rally oldRally = Game.Instance.DefensiveRallies[r.ID];
                    Rally newRally = new Rally(oldRally, data);
                    Game.Instance.DefensiveRallies[r.ID] = newRally;
                }
                else
                {
                    Game.Instance.DefensiveRallies.Add(r.ID, r);
                    if (r.Target != null)
                    {
                        string b;
                        // For a defensive rally, the wording depends on whether the local user is
                        // in an alliance. The acronym is not checked for emptiness here, so an
                        // empty one yields "<>" before the name.
                        if (Game.Instance.User.IsInAlliance)
                            b = ScriptLocalization.RallyStartedAgainstAnAllyMessage.Replace("{PLAYER_NAME}",
                                "<" + r.Target.AllianceAcronym + ">" + r.Target.Name);
                        else
                            b = ScriptLocalization.RallyStartedAgainstYouMessage;

                        UINotification.Instance.Show(ScriptLocalization.RallyStartedAgainstAnAllyMessageTitle, b,
                            "rally_icon");
                    }
                }
            }

            // UpdateRally fires after both creating and merging, for offensive and defensive
            // rallies alike.
            if (UpdateRally != null)
                UpdateRally();
        }

        if (UpdateMarchMenu != null)
            UpdateMarchMenu();
        
        SetRallyIndicator();
    }

    /// <summary>
    /// Which dictionary holds rallyId decides the rally type, and Rallies is checked first.
    /// RallyType.None means the member message arrived before its rally.
    /// </summary>
    public void RefreshRallyMember(JSONNode data)
    {
        uint rallyId = data.GetValue("rallyId").ToUInt32();
        JSONNode member = data.GetValue("member") as JSONNode;
        RallyType rallyType = RallyType.None;
        if (Game.Instance.Rallies.ContainsKey(rallyId))
        {
            rallyType = RallyType.Offensive;
        }
        else if (Game.Instance.DefensiveRallies.ContainsKey(rallyId))
        {
            rallyType = RallyType.Defensive;
        }

        // Only the presence of "isRemoved" matters here; its value is never read.
        if (data.GetValue("isRemoved") != null)
        {
            //remove player from rally in all cases
            if (member != null)
            {
                RallyMember rm = new RallyMember(member);
                //If it's a member that was added right now when we don't add him on the rally if our window is focused
                bool isRallyOpened = UIWindow.current == uiWindows.rally;
                if (rallyType == RallyType.Offensive)
                {
                    // Indexing by rallyId is sound here because rallyType was set only after
                    // ContainsKey succeeded on the same dictionary.
                    if (Game.Instance.Rallies[rallyId].Members.ContainsKey(rm.ID))
                        Game.Instance.Rallies[rallyId].Members[rm.ID].IsRemoved = true;
                    if (!isRallyOpened)
                    {
                        Game.Instance.Rallies[rallyId].Members.Remove(rm.ID);
                    }
                }
                else if (rallyType == RallyType.Defensive)
                {
                    if (Game.Instance.DefensiveRallies[rallyId].Members.ContainsKey(rm.ID))
                        Game.Instance.DefensiveRallies[rallyId].Members[rm.ID].IsRemoved = true;
                    if (!isRallyOpened)
                    {
                        Game.Instance.DefensiveRallies[rallyId].Members.Remove(rm.ID);
                    }
                }
                if (UpdateRallyMember != null)
                    UpdateRallyMember(rm.ID);
            }
        }
        else
        {
            switch (rallyType)
            {
                case RallyType.Offensive:

                    if (member != null)
                    {
                        RallyMember newMember = new RallyMember(member);
                        // An existing member is replaced wholesale by the newly parsed object
                        // rather than updated field by field.
                        if (Game.Instance.Rallies[rallyId].Members.ContainsKey(newMember.ID))
                        {
                            Game.Instance.Rallies[rallyId].Members[newMember.ID] = newMember;
                        }
                        else
                        {
                            // Rally is a class, because CountsAsMarch is assigned through the
                            // indexer. So oldRally is the same object that is stored, and the
                            // timer built from it sees the member just added.
                            Rally oldRally = Game.Instance.Rallies[rallyId];
                            Game.Instance.Rallies[rallyId].Members.Add(newMember.ID, newMember);
                            // Only the local user joining starts a start-rally timer. The
                            // offensive branch also marks the rally CountsAsMarch; the defensive
                            // branch below does not.
                            if (newMember.ID == Game.Instance.User.Id)
                            {
                                SetStartRallyTimer(new StartRallyTimer(oldRally), oldRally.ID);
                                Game.Instance.Rallies[rallyId].CountsAsMarch = true;
                            }
                        }

                        if (UpdateRallyMember != null)
                            UpdateRallyMember(newMember.ID);
                    }
                    else
                    {
                        //this is a message for a rally we don't participate in, we don't need to do anything
                    }

                    break;
                case RallyType.Defensive:

                    if (member != null)
                    {
                        RallyMember newMember = new RallyMember(member);
                        if (Game.Instance.DefensiveRallies[rallyId].Members.ContainsKey(newMember.ID))
                        {
                            Game.Instance.DefensiveRallies[rallyId].Members[newMember.ID] = newMember;
                        }
                        else
                        {
                            Rally oldRally = Game.Instance.DefensiveRallies[rallyId];
                            Game.Instance.DefensiveRallies[rallyId].Members.Add(newMember.ID, newMember);
                            if (newMember.ID == Game.Instance.User.Id)
                            {
                                SetStartRallyTimer(new StartRallyTimer(oldRally), oldRally.ID);

                            }
                        }

                        if (UpdateRallyMember != null)
                            UpdateRallyMember(newMember.ID);
                    }
                    else
                    {
                        //this is a message for a rally we don't participate in, we don't need to do anything
                    }

                    break;
                // The rally is not known yet, so the same data is retried later instead of being
                // dropped.
                default:
                    StartCoroutine(CheckAndWaitForRally(data));
                    break;
            }
        }
    }

    /// <summary>
    /// Polls every 0.25 seconds until the rally appears or noOfChecks exceeds 10. noOfChecks is a
    /// field shared by all pending waits. Starting from 0, a lone wait checks 12 times over about
    /// 2.75 seconds before giving up. After finishing it still increments and waits once more, so
    /// the counter is left at 1.
    /// </summary>
    IEnumerator CheckAndWaitForRally(JSONNode data)
    {
        bool finished = false;
        while (!finished)
        {
            uint rallyId = data.GetValue("rallyId").ToUInt32();
            if (noOfChecks > 10 ||
                Game.Instance.Rallies.ContainsKey(rallyId) ||
                Game.Instance.DefensiveRallies.ContainsKey(rallyId))
            {
                // The second check makes a timeout drop the message silently. When the rally does
                // exist, RefreshRallyMember finds it and handles the member directly, without
                // starting another wait.
                if (Game.Instance.Rallies.ContainsKey(rallyId) ||
                    Game.Instance.DefensiveRallies.ContainsKey(rallyId))
                    RefreshRallyMember(data);
                this.noOfChecks = 0;
                finished = true;
            }

            noOfChecks++;
            yield return new WaitForSeconds(0.25f);
        }
    }
    #endregion

    #region Reports

    /// <summary>
    /// Raised with the raw "reports" array whenever a reports response contains that key.
    /// </summary>
    public static event Action<JSONArray> UpdateReports;

    public void GetReports()
    {
        StartCoroutine(StartGetReports());
    }

    /// <summary>
    /// The UI is unblocked right after the request, before the reply is parsed. Code 500 does
    /// nothing. Any other code, not only 200, proceeds to look for "reports", and listeners fire
    /// only if that key is present.
    /// </summary>
    IEnumerator StartGetReports()
    {
        Response response = new Response();

        BlockUI();
        yield return StartCoroutine(m_RequestManager.GetReports(response));
        UnBlockUI();

        if (response.Code == 500)
        {
            //local failure, i.e. no internet connection
        }
        else
        {
            object o;
            if (response.Message.TryGetValue("reports", out o))
            {
                var data = ((JSONArray) o);

                if (UpdateReports != null) UpdateReports(data);
            }           
        }
    }

    #endregion

    // Set any current timer
    private void SetUpgradeTimer(UpgradeBuildingTimer upgradeTimer)
    {
        // If there is already an UpgradeTimer overwrite it
        if (m_GameInstance.BuildingTimers[(int) upgradeTimer.Index] != null)
        {
            // Any timer already in this index slot is expired before it is replaced, so only one
            // upgrade timer is kept per slot.
            m_GameInstance.BuildingTimers[(int) upgradeTimer.Index].ExpireTimer();
        }

        m_GameInstance.BuildingTimers[(int) upgradeTimer.Index] = upgradeTimer;

        // Records the tile as one being built as soon as its timer is set.
        currentlyBuildingTileId.Add((int) upgradeTimer.TileId);

        // This creates an instance of the building and metadata, don't create a new
        // one if it already exists as this will overwrite an existing building.

        Building b = BuildingFactory.make(upgradeTimer.TypeId, upgradeTimer.TileId);
        // A new building object is made on every call. It is stored in buildingTiles only when the
        // slot is empty, but SetBuildingTile always receives this new object.
        b.Level = upgradeTimer.Level;

        if (buildingTiles[upgradeTimer.TileId] == null)
        {
            buildingTiles[upgradeTimer.TileId] = b;
        }

        SetBuildingTile(b, upgradeTimer.TileId, false, false);
        // The queue UI is given the new timer after the tile has been set.
        uiScripts.uiQueue.DisplayTimer(upgradeTimer);
    }

    #region TroopsTimers

    /// <summary>
    /// When no training is in progress, any old timer is expired, the new one replaces it and is
    /// displayed, and open windows are cleared. When training is in progress, only TimeLeft and
    /// RealTime are copied onto the existing timer; the passed object is discarded and nothing new
    /// is displayed. This method never sets isTrainingTroopsInProgress.
    /// </summary>
    private void SetTrainTimer(TrainTroopsTimer trainTimer)
    {
        if (!isTrainingTroopsInProgress)
        {
            if (m_GameInstance.TrainTimer != null)
            {
                m_GameInstance.TrainTimer.ExpireTimer();
            }

            m_GameInstance.TrainTimer = trainTimer;
            uiScripts.uiQueue.DisplayTimer(m_GameInstance.TrainTimer);
            UIWindow.ShowClean(null);
        }
        else
        {
            m_GameInstance.TrainTimer.TimeLeft = trainTimer.TimeLeft;
            m_GameInstance.TrainTimer.RealTime = trainTimer.RealTime;
        }
    }

    /// <summary>
    /// Same replace-or-refresh rule as training, keyed on isHealingTroopsInProgress and HealTimer.
    /// </summary>
    private void SetHealTroopsTimer(HealTroopsTimer healTroopsTimer)
    {
        if (!isHealingTroopsInProgress)
        {
            if (m_GameInstance.HealTimer != null)
            {
                m_GameInstance.HealTimer.ExpireTimer();
            }

            m_GameInstance.HealTimer = healTroopsTimer;
            uiScripts.uiQueue.DisplayTimer(m_GameInstance.HealTimer);
            UIWindow.ShowClean(null);
        }
        else
        {
            m_GameInstance.HealTimer.TimeLeft = healTroopsTimer.TimeLeft;
            m_GameInstance.HealTimer.RealTime = healTroopsTimer.RealTime;
        }
    }

    /// <summary>
    /// Same replace-or-refresh rule, keyed on isDailyQuestInProgress and DailyQuestTimer.
    /// </summary>
    private void SetDailyQuestTimer(DailyQuestTimer dailyQuestT)
    {
        if (!isDailyQuestInProgress)
        {
            if (m_GameInstance.DailyQuestTimer != null)
            {
                m_GameInstance.DailyQuestTimer.ExpireTimer();
            }

            m_GameInstance.DailyQuestTimer = dailyQuestT;
            uiScripts.uiQueue.DisplayTimer(m_GameInstance.DailyQuestTimer);

            UIWindow.ShowClean(null);
        }
        else
        {
            m_GameInstance.DailyQuestTimer.TimeLeft = dailyQuestT.TimeLeft;
            m_GameInstance.DailyQuestTimer.RealTime = dailyQuestT.RealTime;
        }
    }

    /// <summary>
    /// Same replace-or-refresh rule, keyed on isAllianceQuestInProgress and AllianceQuestTimer.
    /// </summary>
    private void SetAllianceQuestTimer(AllianceQuestTimer allianceQuestT)
    {
        if (!isAllianceQuestInProgress)
        {
            if (m_GameInstance.AllianceQuestTimer != null)
            {
                m_GameInstance.AllianceQuestTimer.ExpireTimer();
            }

            m_GameInstance.AllianceQuestTimer = allianceQuestT;
            uiScripts.uiQueue.DisplayTimer(m_GameInstance.AllianceQuestTimer);
            UIWindow.ShowClean(null);
        }
        else
        {
            m_GameInstance.AllianceQuestTimer.TimeLeft = allianceQuestT.TimeLeft;
            m_GameInstance.AllianceQuestTimer.RealTime = allianceQuestT.RealTime;
        }
    }
    
    /// <summary>
    /// Same replace-or-refresh rule, keyed on isVipQuestInProgress and VipQuestTimer.
    /// </summary>
    private void SetVipQuestTimer(VipQuestTimer vipQuestT)
    {
        if (!isVipQuestInProgress)
        {
            if (m_GameInstance.VipQuestTimer != null)
            {
                m_GameInstance.VipQuestTimer.ExpireTimer();
            }

            m_GameInstance.VipQuestTimer = vipQuestT;
            uiScripts.uiQueue.DisplayTimer(m_GameInstance.VipQuestTimer);
            UIWindow.ShowClean(null);
        }
        else
        {
            m_GameInstance.VipQuestTimer.TimeLeft = vipQuestT.TimeLeft;
            m_GameInstance.VipQuestTimer.RealTime = vipQuestT.RealTime;
        }
    }    

    /// <summary>
    /// Same replace-or-refresh rule, keyed on isResearchInProgress and ResearchTimer.
    /// </summary>
    private void SetResearchTimer(ResearchTimer researchTimer)
    {
        if (!isResearchInProgress)
        {
            if (m_GameInstance.ResearchTimer != null)
            {
                m_GameInstance.ResearchTimer.ExpireTimer();
            }

            m_GameInstance.ResearchTimer = researchTimer;
            uiScripts.uiQueue.DisplayTimer(m_GameInstance.ResearchTimer);
            UIWindow.ShowClean(null);
        }
        else
        {
            m_GameInstance.ResearchTimer.TimeLeft = researchTimer.TimeLeft;
            m_GameInstance.ResearchTimer.RealTime = researchTimer.RealTime;
        }
    }

    /// <summary>
    /// Keeps at most one start timer per rally id, so rallyID should equal
    /// rallyTimer.ActiveRally.ID. The list is created on first use. A repeat call only copies times
    /// onto the stored timer and does not display the new object.
    /// </summary>
    private void SetStartRallyTimer(StartRallyTimer rallyTimer, uint rallyID)
    {
        if (m_GameInstance.StartRallyTimers == null)
            m_GameInstance.StartRallyTimers = new List<StartRallyTimer>();

        StartRallyTimer unit = m_GameInstance.StartRallyTimers.Find(x => x.ActiveRally.ID == rallyID);
        if (unit == null)
        {
            m_GameInstance.StartRallyTimers.Add(rallyTimer);
            uiScripts.uiQueue.DisplayTimer(rallyTimer);
        }
        else
        {
            unit.RealTime = rallyTimer.RealTime;
            unit.TimeLeft = rallyTimer.TimeLeft;
        }
    }

    /// <summary>
    /// Same one-per-id rule for march timers, matched on MarchID.
    /// </summary>
    public void SetMarchTimer(MarchTimer marchTimer, ulong marchID)
    {
        if (m_GameInstance.MarchTimers == null)
            m_GameInstance.MarchTimers = new List<MarchTimer>();

        MarchTimer unit = m_GameInstance.MarchTimers.Find(x => x.MarchID == marchID);
        if (unit == null)
        {
            m_GameInstance.MarchTimers.Add(marchTimer);
            uiScripts.uiQueue.DisplayTimer(marchTimer);
        }
        else
        {
            unit.RealTime = marchTimer.RealTime;
            unit.TimeLeft = marchTimer.TimeLeft;
        }
    }

    /// <summary>
    /// Same one-per-id rule for gathering timers, matched on GahteringId.
    /// </summary>
    public void SetGatheringTimer(GatheringTimer gatheringTimer, ulong gatheringId)
    {
        if (m_GameInstance.GatheringTimers == null)
            m_GameInstance.GatheringTimers = new List<GatheringTimer>();

        GatheringTimer unit = m_GameInstance.GatheringTimers.Find(x => x.GahteringId == gatheringId);
        if (unit == null)
        {
            m_GameInstance.GatheringTimers.Add(gatheringTimer);
            uiScripts.uiQueue.DisplayTimer(gatheringTimer);
        }
        else
        {
            unit.RealTime = gatheringTimer.RealTime;
            unit.TimeLeft = gatheringTimer.TimeLeft;
        }
    }

    #endregion
    
    #region VIP

    /// <summary>
    /// Refreshing the VIP state and update VIP display
    /// </summary>
    /// <param name="data"></param>
    public void RefreshVip(JSONNode data)
    {
        // The whole VIP state is rebuilt from the pushed data rather than patched, and then the
        // interface is refreshed.
        Game.Instance.VipState = new VIPState(data);
        UpdateVIPInterface();
    }

    public void UpdateVIPInterface()
    {
        // Because this is true, each level flag comparison reduces to IsActive && flag.
        bool vipQuestEnabled = true; //set this to true to evaluate all quest callbacks for VIP

        // With no VIP state, even the indicator is not updated.
        if (Game.Instance.VipState == null)
        {
            return;
        }
        Instance.uiScripts.uiVipIndicator.UpdateInformation();

        // Level is used as an index into VIPLevels, so this guard skips levels past the end. For
        // example, a Count of 10 allows levels 0 to 9.
        if ((Game.VIPLevels.Count - 1) >= Game.Instance.VipState.Level)
        {
            var autoDaily = Game.Instance.VipState.IsActive && Game.VIPLevels[Game.Instance.VipState.Level].AutoCompleteDailyQuests == vipQuestEnabled;
            var autoAlliance = Game.Instance.VipState.IsActive && Game.VIPLevels[Game.Instance.VipState.Level].AutoCompleteAllianceQuests == vipQuestEnabled;
            var autoVip = Game.Instance.VipState.IsActive && Game.VIPLevels[Game.Instance.VipState.Level].AutoCompleteVipQuests == vipQuestEnabled;

            // The tick is only switched on here, never off, and only when an auto-complete type
            // has pending quests.
            if ((autoDaily && dailyQuests.Count > 0) || (autoAlliance && allianceQuests.Count > 0) || (autoVip && vipQuests.Count > 0))
            {
                NGUITools.SetActive(Instance.uiComponents.questsButtonTick, true);
            }
        }
    }

    public void LaunchActivateVIPWindow()
    {
        StartCoroutine(ILaunchActivateVIPWindow());
    }

    private IEnumerator ILaunchActivateVIPWindow()
    {
        BlockUI();
        // The modal is shown one frame later, at end of frame, while the UI stays blocked.
        yield return new WaitForEndOfFrame();
        UIModal.Instance.Show(Instance.uiModals.activateVIPModal.cachedGameObject);
        UnBlockUI();
    }
    
    #endregion
    
    #region WonderTitles
    
    public void GetWonderTitles(int realKingdomId)
    {
        StartCoroutine(IGetWonderTitles(realKingdomId));
    }

    private IEnumerator IGetWonderTitles(int realKingdomId)
    {
        BlockUI();
        Response response = new Response();
        yield return StartCoroutine(RequestManager.Instance.RequestGetWonderTitles(realKingdomId.ToString(), response));
        // Every title is reset before response.Code is checked, so a failed request leaves all
        // titles cleared.
        Game.WonderTitles.ToList().ForEach(y =>
        {
            y.Value.Reset(); //reset all wonder title's player
            return;
        });

        if (response.Code == 200)
        {
            // Success
            object d;
            if (response.Message.TryGetValue("titles", out d))
            {
                var titles = (JSONArray) d;
                titles.ForEach(dataObject =>
                {
                    // A title id missing from Game.WonderTitles is logged and skipped, while the
                    // remaining titles are still assigned.
                    var titleId = dataObject.GetValue("titleId").ToUInt32();
                    if (Game.WonderTitles.ContainsKey(titleId))
                    {
                        Game.WonderTitles[titleId].AssignPlayer(dataObject);
                    }
                    else
                    {
                        Debug.LogError("Title not found! Title id:" + titleId);
                    }
                    return;
                });

                // Listeners hear about titles only on code 200 with a "titles" key.
                if (UpdateWonderTitles != null)
                    UpdateWonderTitles();
            }
            else
            {
                Debug.LogError("Error receiveing titles");
            }
        }

        UnBlockUI();
        yield return null;
    }

    public void AssignTitle(int kingdomId, int userId, int titleId, Action<bool> callback)
    {
        StartCoroutine(IAssignTitle(kingdomId, userId, titleId, callback));
    }

    private IEnumerator IAssignTitle(int kingdomId, int userId, int titleId, Action<bool> callback)
    {
        BlockUI();
        Response response = new Response();

        // The callback runs before UnBlockUI, reporting true only for code 200.
        yield return StartCoroutine(m_RequestManager.AssignWonderTitle(kingdomId, userId, titleId, response));

        if (response.Code == 200)
        {
            callback(true);
        }
        else
        {
            callback(false);
        }

        UnBlockUI();
    }
    
    #endregion
    
    #region Alliance

    public static event Action<JSONNode> UpdateAllianceInvites;

    public void GetAllianceInvites()
    {
        StartCoroutine(IGetAllianceInvites());
    }

    /// <summary>
    /// Runs without blocking the UI. On 200 with "invites", listeners get the array. On 200 without
    /// that key, nothing fires. On any other code, the event is raised with an empty JSONClass, an
    /// object node rather than an array.
    /// </summary>
    private IEnumerator IGetAllianceInvites()
    {
        Response response = new Response();

        yield return StartCoroutine(RequestManager.Instance.GetAllianceInvites(response));

        if (response.Code == 200)
        {
            object invitesObject;
            JSONArray invites = new JSONArray();
            if (response.Message.TryGetValue("invites", out invitesObject))
            {
                invites = (JSONArray) invitesObject;
                if (UpdateAllianceInvites != null)
                    UpdateAllianceInvites(invites);
            }
        }
        else
        {
            UpdateAllianceInvites(new JSONClass());
        }
    }
    
    public void GetAllianceApplications()
    {
        StartCoroutine(IGetAllianceApplications());
    }

    private IEnumerator IGetAllianceApplications()
    {
        Response response = new Response();

        // Applications are reported through the same UpdateAllianceInvites event as invites, so
        // the event alone does not tell listeners which list they received.
        yield return StartCoroutine(RequestManager.Instance.GetAllianceApplications(response));

        if (response.Code == 200)
        {
            object applicationsObject;
            JSONArray invites = new JSONArray();
            if (response.Message.TryGetValue("applications", out applicationsObject))
            {
                invites = (JSONArray) applicationsObject;
                if (UpdateAllianceInvites != null)
                    UpdateAllianceInvites(invites);
            }
        }
        else
        {
            UpdateAllianceInvites(new JSONClass());
        }
    }

    public void AllianceMemberActions(string action, int userId)
    {
        StartCoroutine(IAllianceMemberActions(action, userId));
    }

    /// <summary>
    /// The action string picks the follow-up. accept and reject call Set(false), cancel calls
    /// Set(true), and an invite success shows a notification. Any other string only unblocks the
    /// UI.
    /// </summary>
    private IEnumerator IAllianceMemberActions(string action, int userId)
    {
        BlockUI();
        Response response = new Response();

        yield return StartCoroutine(RequestManager.Instance.AllianceMemberManagement(action, userId, response));

        if (response.Code == 200)
        {
            switch (action)
            {
                case "invite":
                    UINotification.Instance.Show(ScriptLocalization.AllianceInviteSuccessfulTitle,
                        ScriptLocalization.AllianceInviteSuccessfulText, "advisor_circle");
                    break;
                case "accept":
                    uiScripts.uiAllianceInvites.Set(false);
                    break;
                case "reject":
                    uiScripts.uiAllianceInvites.Set(false);
                    break;
                case "cancel":
                    uiScripts.uiAllianceInvites.Set(true);
                    break;
            }
        }
        else
        {
            switch (action)
            {
                case "invite":
                    if (uiScripts.uiAllianceInvites.gameObject.activeSelf)
                    {
                        uiScripts.uiAllianceInvites.Set(true);
                    }

                    // The blocked case matches on Contains, while the two full-list cases need the
                    // whole message text to be exactly equal.
                    if (response.Message.ToString().Contains("invite fail due to user has blocked you"))
                    {
                        UINotification.Instance.Show(ScriptLocalization.AllianceInviteErrorBlockedTitle,
                            ScriptLocalization.AllianceInviteErrorBlockedText, "advisor_circle");
                    }
                    else if (response.Message.ToString() ==
                             "invite fail due to alliance invitation list is already full")
                    {
                        UINotification.Instance.Show(ScriptLocalization.AllianceInviteErrorListFullTitle,
                            ScriptLocalization.AllianceInviteErrorListFullText, "advisor_circle");
                    }
                    else if (response.Message.ToString() == "invite fail due to alliance list is already full")
                    {
                        UINotification.Instance.Show(ScriptLocalization.AllianceMaximumMembersReachedTitle,
                            ScriptLocalization.AllianceMaximumMembersReachedText,
                            "advisor_circle");
                    }
                    else
                    {
                        UINotification.Instance.Show(ScriptLocalization.AllianceInviteGenericErrorTitle,
                            ScriptLocalization.AllianceInviteGenericErrorText, "advisor_circle");
                    }
                    break;
                case "accept":
                // accept and reject share one generic error notification before Set(false), and
                // cancel shows the same notification before Set(true).
                case "reject":
                    /* just show the message, nothing else to do here */
                    UINotification.Instance.Show(ScriptLocalization.AllianceAcceptApplicationGenericErrorTitle,
                        ScriptLocalization.AllianceAcceptApplicationGenericErrorText, "advisor_circle");
                    uiScripts.uiAllianceInvites.Set(false);
                    break;
                case "cancel":
                    UINotification.Instance.Show(ScriptLocalization.AllianceAcceptApplicationGenericErrorTitle,
                        ScriptLocalization.AllianceAcceptApplicationGenericErrorText, "advisor_circle");
                    uiScripts.uiAllianceInvites.Set(true);
                    break;
            }
        }

        UnBlockUI();
    }
    
    public void PlayerAllianceActions(string action, int allianceId)
    {
        // Returns at once; the work happens in the IPlayerAllianceActions coroutine started here.
        StartCoroutine(IPlayerAllianceActions(action, allianceId));
    }
    #endregion
}
