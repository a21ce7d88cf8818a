/*
 * Handles the mail, player-side and quest features of the game manager against the server. Most
 * public methods start a coroutine that usually blocks the UI, waits on a request-manager
 * coroutine that fills a fresh Response, then branches on response.Code. Inbox data reaches the
 * rest of the game through the UpdateMessages and UpdateSystemMessages events, while quest actions
 * report back through caller callbacks and reward notifications. Quest state lives in the shared
 * cityQuests, dailyQuests, allianceQuests and vipQuests lists plus recommendedQuest. After a quest
 * is collected, UpdateAllCompletedQuests and UpdateAllAvailableQuests recount those lists to
 * refresh the quest tick, subscribers and VIP interface.
 */
using I2.Loc;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public partial class GameManager : MonoBehaviour
{
	/// <summary>
	/// Returns immediately. The inbox contents arrive later through the UpdateMessages and
	/// UpdateSystemMessages events, not as a return value.
	/// </summary>
	public void GetInbox()
    {
        StartCoroutine(StartGetInbox());
    }

    /// <summary>
    /// The UI is unblocked as soon as the request finishes, before any parsing. That way the early
    /// exit on a 500 never leaves the UI blocked. Both JSON keys are optional, and a missing key
    /// just skips its event.
    /// </summary>
    IEnumerator StartGetInbox()
    {
        var res = new Response();
        BlockUI();
        yield return StartCoroutine(m_RequestManager.GetInbox(res));
        UnBlockUI();
        // Only 500 is treated as failure here. Any other code, such as 404, falls through to
        // reading res.Message.
        if(res.Code == 500) { yield break; }
        object outPutObject;
        if (res.Message.TryGetValue("conversations", out outPutObject))
        {
            // The "conversations" value must be a JSONClass object, because the cast would throw
            // on any other node type.
            var conversationsObj = (SimpleJson.JSONClass)outPutObject;
            // The null check is needed because an event with no subscribers is null and invoking
            // it would throw.
            if (UpdateMessages != null) UpdateMessages(conversationsObj);
        }
        if (res.Message.TryGetValue("systemMessages", out outPutObject))
        {
            var messagesObj = (SimpleJson.JSONClass)outPutObject;
            if (UpdateSystemMessages != null) UpdateSystemMessages.Invoke(messagesObj);
        }
    }

    /// <summary>
    /// UICompose.destinationUser is a static that is set before the window is shown, so the compose
    /// view can read the recipient as it opens. Both tab toggles are switched off so neither the
    /// mail nor the reports tab stays selected over the compose view. showClean chooses between
    /// UIWindow.ShowClean and UIWindow.Show.
    /// </summary>
    public void ComposeMessage(DestinationUser destinationUser, bool showClean = true)
    {
        uiScripts.uiMail.selectedView = UIMail.View.Compose;
        UICompose.destinationUser = destinationUser;
        uiScripts.uiMail.mailTab.value = false;
        uiScripts.uiMail.reportsTab.value = false;
        if (showClean) UIWindow.ShowClean(uiWindows.mail);
        else UIWindow.Show(uiWindows.mail);
    }

    public void OpenMail()
    {
        if (!isMailOpen)//if the mail is open dont do allow to open it again.
                        //otherwise it wiuld create a recursive call
        {
            // Reports open only when there are no unread conversations and at least one unread
            // report. For example, 0 conversations and 3 reports opens Reports, but 1 conversation
            // and 3 reports opens Inbox.
            if (Game.Instance.UnreadConversations == 0 && Game.Instance.UnreadReports > 0)
            {
                uiScripts.uiMail.selectedView = UIMail.View.Reports;
	        } else
	        {
	            uiScripts.uiMail.selectedView = UIMail.View.Inbox;
	        }
	        UIWindow.ShowClean(null);
	        UIWindow.ShowClean(uiWindows.mail);
	        // This method never clears the flag, so later calls do nothing until other code resets
	        // isMailOpen.
	        isMailOpen = true;
    	}
    }

    /// <summary>
    /// recipientName is only used in the success notification text; only the id, subject and body
    /// go to the server.
    /// </summary>
    public void StartConversation(int recipientId, string recipientName, string subject, string body)
    {
        StartCoroutine(IStartConversation(
            recipientId, recipientName,
            subject, body
            )); 
    }

    IEnumerator IStartConversation(int recipientId, string recipientName, string subject, string body)
    {
        BlockUI();
        Response response = new Response();
        yield return StartCoroutine(m_RequestManager.StartConversation(recipientId, subject, body, response));
        // 200 shows a confirmation and 500 shows the localized failure notice. Any other code
        // shows nothing. UnBlockUI runs after whichever branch is taken.
        if (response.Code == 200)
        {
            UINotification.Instance.Show("Message sent", "Your message has been sent to " + recipientName, "mail_icon");
        }
        else if (response.Code == 500)
        {
            UINotification.Instance.Show(ScriptLocalization.MessageNotSentNotificationTitle, ScriptLocalization.MessageNotSentNotificationMessage, "error_icon");
        }
        UnBlockUI();
    }

    public void SendReply(int conversationId, string body)
    {
        StartCoroutine(ISendReply(conversationId, body));
    }

    /// <summary>
    /// The response is not inspected, so the caller gets no notification or callback whether the
    /// reply succeeded or failed.
    /// </summary>
    IEnumerator ISendReply(int conversationId, string body)
    {
        BlockUI();
        Response response = new Response();
        yield return StartCoroutine(m_RequestManager.ReplyToConversation(conversationId, body, response));
        UnBlockUI();
    }

    public void LeaveConversation(int conversationId, bool goBack)
    {
        StartCoroutine(ILeaveConversation(conversationId, goBack));
    }

    /// <summary>
    /// Unlike the other mail requests, this one does not block the UI. It navigates back only when
    /// the server answers 200 and goBack is set. A failure is silent.
    /// </summary>
    IEnumerator ILeaveConversation(int conversationId, bool goBack)
    {
        Response response = new Response();
        yield return StartCoroutine(m_RequestManager.LeaveConversation(conversationId, response));
        if (response.Code == 200)
        {
            if (goBack)
            {
                UIWindow.GoBack();
            }
        }
    }

    /// <summary>
    /// Recomputed on every read from the current PlayerSide. South maps to the South adviser name.
    /// North, None and any other value all fall back to the North name.
    /// </summary>
    public String AdviserName
    {
        get
        {
            String adviserName = string.Empty;

            switch (Game.Instance.User.PlayerSide)
            {
                case PlayerSide.North:
                    adviserName = ScriptLocalization.NorthSideAdviserName;
                    break;
                case PlayerSide.South:
                    adviserName = ScriptLocalization.SouthSideAdviserName;
                    break;
                default:
                    adviserName = ScriptLocalization.NorthSideAdviserName;
                    break;
            }

            return adviserName;
        }
    }

    public void SetPlayerSide(int side, Action<bool> callback)
    {
        StartCoroutine(ISetPlayerSide(side, callback));
    }

    /// <summary>
    /// The local PlayerSide is written only after a 200, so a failed save leaves the client's side
    /// unchanged. The int is cast to PlayerSide without a range check. The callback runs exactly
    /// once, with true or false, and the UI is already unblocked when it does.
    /// </summary>
    IEnumerator ISetPlayerSide(int side, Action<bool> callback)
    {
        Response response = new Response();
        BlockUI();
        yield return StartCoroutine(m_RequestManager.SetPlayerSide(side, response));
        UnBlockUI();
        if (response.Code == 200)
        {            
            Game.Instance.User.PlayerSide = (PlayerSide)side;
            callback.Invoke(true);
        }
        else
        {
            callback.Invoke(false);
        }
    }

    /// <summary>
    /// The side selector is shown only when the side is None and the PlayerPrefs key
    /// "playerSideSelectionDisplayed" is absent. This method never writes that key itself.
    /// </summary>
    void CheckUserSide()
    {
        PlayerSide playerSide = Game.Instance.User.PlayerSide;
        switch (playerSide)
        {
            case PlayerSide.None:
                if (PlayerPrefs.HasKey("playerSideSelectionDisplayed"))
                {
                    //do nothing. we dont want to show them the window is something went wrong during teh saving of the player side.
                    break;
                }
                else
                {
                    //not selected a side. so show the side window
                    ShowPlayerSideSelector();
                }
                break;
            default:
                break;
        }
    }
    

    public void ShowPlayerSideSelector()
    {
        // Show is used rather than ShowClean, with false as its second argument.
        UIWindow.Show(uiWindows.selectPlayerSide,false);
    }

    

    /// <summary>
    /// Counts completed quests across all four lists. City quests are matched by GetQuestCategory
    /// and the others by QuestStatus, with vipQuests compared against AllianceQuest.Status. For
    /// example, 1 completed city quest plus 2 completed daily quests gives 3 and shows the tick. A
    /// sum of 0 hides the tick, and the event still receives the count even when it is 0.
    /// </summary>
    public void UpdateAllCompletedQuests()
    {
        var cityQuestsCompleted = GameManager.Instance.cityQuests.FindAll(x => x.GetQuestCategory() == CityQuest.Category.Completed);

        var dailyQuestsCompleted = GameManager.Instance.dailyQuests.FindAll(x => x.QuestStatus == DailyQuest.Status.Completed);
        var allianceQuestsCompleted = GameManager.Instance.allianceQuests.FindAll(x => x.QuestStatus == AllianceQuest.Status.Completed);
        var vipQuestsCompleted = GameManager.Instance.vipQuests.FindAll(x => x.QuestStatus == AllianceQuest.Status.Completed);

        var sumCompletedQuests = cityQuestsCompleted.Count + dailyQuestsCompleted.Count + allianceQuestsCompleted.Count + vipQuestsCompleted.Count;

        if (sumCompletedQuests > 0)
        {
            NGUITools.SetActive(GameManager.Instance.uiComponents.questsButtonTick, true);

            //flip the the tick if we're in RTL.
            if (I2.Loc.LocalizationManager.IsRight2Left)
            {
                // In right-to-left layouts the tick's rotation tween is disabled. Nothing in this
                // method turns it back on.
                uiComponents.questsButtonTick.GetComponent<TweenRotation>().enabled = false;                
            }

        }
        else
        {
            NGUITools.SetActive(GameManager.Instance.uiComponents.questsButtonTick, false);
        }

        if (UpdateCompletedQuests != null) UpdateCompletedQuests.Invoke(sumCompletedQuests);
    }

    /// <summary>
    /// Counting and the VIP refresh happen only while UpdateAvailableQuests has a subscriber. With
    /// no subscriber, UpdateVIPInterface is skipped too. City quests are not part of this count.
    /// </summary>
    public void UpdateAllAvailableQuests()
    {
        
        if (UpdateAvailableQuests != null)
        {
            var dailyQuestsAvailable = GameManager.Instance.dailyQuests.FindAll(x => x.QuestStatus == DailyQuest.Status.Available);
            var allianceQuestsAvailable = GameManager.Instance.allianceQuests.FindAll(x => x.QuestStatus == AllianceQuest.Status.Available);
            var vipQuestsAvailable = GameManager.Instance.vipQuests.FindAll(x => x.QuestStatus == AllianceQuest.Status.Available);
            var sumAvailableQuests = dailyQuestsAvailable.Count + allianceQuestsAvailable.Count + vipQuestsAvailable.Count;

            UpdateAvailableQuests(sumAvailableQuests);

            // update vip interface
            UpdateVIPInterface();
        }
    }

    /// <summary>
    /// The list is replaced and recommendedQuest is cleared before parsing. This way absent keys
    /// leave an empty list and a null recommendation rather than data from the previous call.
    /// Quests are appended in the order completed, build, train, research, miscellaneous, each
    /// tagged with its category.
    /// </summary>
    public void SetCityQuests(SimpleJson.JSONNode jsonObj)
    {
        cityQuests = new List<CityQuest>();
        recommendedQuest = null;

        object outputObject;

        if (jsonObj.TryGetValue("recommendedQuest", out outputObject))
        {
            // The recommended quest is tagged Category.None and kept separately; it is not added
            // to cityQuests.
            recommendedQuest = new CityQuest((SimpleJson.JSONNode)outputObject, CityQuest.Category.None);
        }
        if (jsonObj.TryGetValue("questsLists", out outputObject))
        {
            var questsListsObj = (SimpleJson.JSONNode)outputObject;

            if (questsListsObj.TryGetValue("completed", out outputObject))
            {
                // Each category key under "questsLists" is optional, but when present its value
                // must be a JSONArray for the cast to succeed.
                var completedArr = (SimpleJson.JSONArray)outputObject;
                completedArr.ForEach(dataObject => cityQuests.Add(new CityQuest(dataObject, CityQuest.Category.Completed)));
            }

            if (questsListsObj.TryGetValue("build", out outputObject))
            {
                var buildArr = (SimpleJson.JSONArray)outputObject;
                buildArr.ForEach(dataObject => cityQuests.Add(new CityQuest(dataObject, CityQuest.Category.Build)));
            }

            if (questsListsObj.TryGetValue("train", out outputObject))
            {
                var trainArr = (SimpleJson.JSONArray)outputObject;
                trainArr.ForEach(dataObject => cityQuests.Add(new CityQuest(dataObject, CityQuest.Category.Train)));
            }

            if (questsListsObj.TryGetValue("research", out outputObject))
            {
                var researchArr = (SimpleJson.JSONArray)outputObject;
                researchArr.ForEach(dataObject => cityQuests.Add(new CityQuest(dataObject, CityQuest.Category.Research)));
            }

            if (questsListsObj.TryGetValue("miscellaneous", out outputObject))
            {
                var miscellaneousArr = (SimpleJson.JSONArray)outputObject;
                miscellaneousArr.ForEach(dataObject => cityQuests.Add(new CityQuest(dataObject, CityQuest.Category.Miscellaneous)));
            }
        }
    }

    /// <summary>
    /// Waits for the end of the current frame before refreshing. The notification fades to full
    /// alpha over 0.3 seconds if any daily or alliance quest is Available, and to zero otherwise.
    /// VIP quests do not affect it.
    /// </summary>
    public IEnumerator IUpdateQuestsWindows()
    {
        yield return new WaitForEndOfFrame();

        if (dailyQuests.Find(x=> x.QuestStatus == DailyQuest.Status.Available) != null 
            || allianceQuests.Find(x => x.QuestStatus == AllianceQuest.Status.Available) != null)
        {
            TweenAlpha.Begin(GameManager.Instance.uiComponents.completedQuestsNotification, 0.3f, 1f);
        }
        else
        {
            TweenAlpha.Begin(GameManager.Instance.uiComponents.completedQuestsNotification, 0.3f, 0f);
        }

        // OnEnable is called directly to rerun the refresh on windows that are already active.
        // Inactive ones get it from Unity when they are next enabled.
        if (uiScripts.uiRecommendedQuests.gameObject.activeSelf) uiScripts.uiRecommendedQuests.OnEnable();
        if (uiWindows.cityQuests.gameObject.activeSelf) uiWindows.cityQuests.GetComponent<UICityQuests>().OnEnable();
        if (uiScripts.uiRecommendedQuest != null)
        {
            // recommendedQuest can be null here when the last SetCityQuests call found no
            // "recommendedQuest" key, and it is passed on as-is.
            uiScripts.uiRecommendedQuest.SetQuest(recommendedQuest);
        }
    }

    public void CollectCityQuest(CityQuest quest, QuestDisplay questDisplay)
    {
        StartCoroutine(ICollectCityQuest(quest, questDisplay));
    }

    /// <summary>
    /// On any non-200 code the UI is unblocked and nothing local changes. On success the quest is
    /// removed from cityQuests and its row is dropped before the counters are recomputed, so the
    /// completed count no longer includes it.
    /// </summary>
    IEnumerator ICollectCityQuest(CityQuest quest, QuestDisplay questDisplay)
    {
        BlockUI();
        var response = new Response();
        yield return StartCoroutine(m_RequestManager.CollectCityQuest(quest.GetID(), response));
        if (response.Code != 200) { UnBlockUI(); yield break; }
        GameManager.Instance.cityQuests.Remove(quest);
        uiWindows.cityQuests.GetComponent<UICityQuests>().RemoveQuestRow(questDisplay);
        uiWindows.cityQuests.GetComponent<UICityQuests>().updateCompletedQuests = true;
        UpdateAllCompletedQuests();
        UpdateAllAvailableQuests();
        // Started rather than awaited, so the window refresh runs at the end of the frame while
        // the rewards popup is built below.
        StartCoroutine(IUpdateQuestsWindows());


        // Maps reward keys to formatted amounts. Zero rewards are left out, so a quest with no
        // rewards produces an empty dictionary that is still shown.
        var dict = new Dictionary<string, string>();

        if (quest.GetRewardValue(CityQuest.Reward.Power) != 0)
        {
            dict.Add("power_s", Utils.FormatNumber(quest.GetRewardValue(CityQuest.Reward.Power)));
        }
        if (quest.GetRewardValue(CityQuest.Reward.Experience) != 0)
        {
            // The bonus uses the first active boost named "lordXpBooster", with BonusValue used as
            // a percentage and the result truncated to int. For example, a reward of 250 with
            // BonusValue 20 gives 250*20/100 = 50, for a total of 300. A reward of 7 with
            // BonusValue 15 gives 1.05, truncated to 1, for a total of 8.
            var xpBoost = Game.Instance.ActiveBoosts.FirstOrDefault(x => x.BoosterName == "lordXpBooster");
            int reward = quest.GetRewardValue(CityQuest.Reward.Experience);
            int bonusXP = xpBoost != null ? (int)((float)(reward * xpBoost.BonusValue) / 100.0f) : 0;
            int totalXP = reward + bonusXP;
            dict.Add("xp_s", Utils.FormatNumber(totalXP));
        }
        if (quest.GetRewardValue(CityQuest.Reward.Food) != 0)
        {
            dict.Add("food_s", Utils.FormatNumber(quest.GetRewardValue(CityQuest.Reward.Food)));
        }
        if (quest.GetRewardValue(CityQuest.Reward.Iron) != 0)
        {
            dict.Add("iron_s", Utils.FormatNumber(quest.GetRewardValue(CityQuest.Reward.Iron)));
        }
        if (quest.GetRewardValue(CityQuest.Reward.Loyalty) != 0)
        {
            dict.Add("loyalty_s", Utils.FormatNumber(quest.GetRewardValue(CityQuest.Reward.Loyalty)));
        }
        if (quest.GetRewardValue(CityQuest.Reward.Silver) != 0)
        {
            dict.Add("silver_s", Utils.FormatNumber(quest.GetRewardValue(CityQuest.Reward.Silver)));
        }
        if (quest.GetRewardValue(CityQuest.Reward.Stone) != 0)
        {
            dict.Add("stone_s", Utils.FormatNumber(quest.GetRewardValue(CityQuest.Reward.Stone)));
        }
        if (quest.GetRewardValue(CityQuest.Reward.Wood) != 0)
        {
            dict.Add("wood_s", Utils.FormatNumber(quest.GetRewardValue(CityQuest.Reward.Wood)));
        }
		if (quest.GetRewardValue(CityQuest.Reward.Gold) != 0)
		{
			dict.Add("gold_s", Utils.FormatNumber(quest.GetRewardValue(CityQuest.Reward.Gold)));
		}
        // Every city quest collected here is logged under the fixed label "Recommended Quests",
        // together with its id.
        MetricsManagerHandler.Log_CollectQuestCompleted("Recommended Quests", quest.GetID());
        UINotification.Instance.ShowWithRewards(ScriptLocalization.Rewards, dict, "quests_icon");

        UnBlockUI();
    }



    public void StartDailyQuest(DailyQuest dq, Action<bool> callback)
    {
        StartCoroutine(IStartDailyQuest(dq, callback));
    }

    /// <summary>
    /// The callback gets false on 500 and true on 200. For any other code it is not invoked at all,
    /// though the UI is still unblocked.
    /// </summary>
    IEnumerator IStartDailyQuest(DailyQuest dq, Action<bool> callback)
    {
        BlockUI();
        Response response = new Response();

        yield return StartCoroutine(m_RequestManager.StartDailyQuest(dq.Id, response));
        if (response.Code == 500) { callback(false); }
        //Bounce back on success
        else if (response.Code == 200) { callback(true); }
        UnBlockUI();
    }

    public void CollectDailyQuest(DailyQuest dq, Action<bool, DailyQuest> callback)
    {
        StartCoroutine(ICollectDailyQuest(dq, callback));
    }

    /// <summary>
    /// On failure the callback gets false, the UI is unblocked and the coroutine ends. The quest is
    /// not removed from dailyQuests here. The callback runs before the counters are recomputed, so
    /// any status change it makes is reflected in them. Unlike city quests, no XP boost is added
    /// and there is no gold entry.
    /// </summary>
    IEnumerator ICollectDailyQuest(DailyQuest quest, Action<bool, DailyQuest> callback)
    {
        BlockUI();
        Response response = new Response();
        yield return StartCoroutine(m_RequestManager.CollectDailyQuest(quest.Id, response));
        if (response.Code == 200)
        {
            callback.Invoke(true, quest);
        }
        else
        {

            callback.Invoke(false, quest);
            UnBlockUI();
            yield break;
        }

        var dict = new Dictionary<string, string>();
        if (quest.GetRewardValue(DailyQuest.Reward.Power) != 0)
        {
            dict.Add("power_s", Utils.FormatNumber(quest.GetRewardValue(DailyQuest.Reward.Power)));
        }
        if (quest.GetRewardValue(DailyQuest.Reward.Experience) != 0)
        {
            dict.Add("xp_s", Utils.FormatNumber(quest.GetRewardValue(DailyQuest.Reward.Experience)));
        }
        if (quest.GetRewardValue(DailyQuest.Reward.Food) != 0)
        {
            dict.Add("food_s", Utils.FormatNumber(quest.GetRewardValue(DailyQuest.Reward.Food)));
        }
        if (quest.GetRewardValue(DailyQuest.Reward.Iron) != 0)
        {
            dict.Add("iron_s", Utils.FormatNumber(quest.GetRewardValue(DailyQuest.Reward.Iron)));
        }
        if (quest.GetRewardValue(DailyQuest.Reward.Loyalty) != 0)
        {
            dict.Add("loyalty_s", Utils.FormatNumber(quest.GetRewardValue(DailyQuest.Reward.Loyalty)));
        }
        if (quest.GetRewardValue(DailyQuest.Reward.Silver) != 0)
        {
            dict.Add("silver_s", Utils.FormatNumber(quest.GetRewardValue(DailyQuest.Reward.Silver)));
        }
        if (quest.GetRewardValue(DailyQuest.Reward.Stone) != 0)
        {
            dict.Add("stone_s", Utils.FormatNumber(quest.GetRewardValue(DailyQuest.Reward.Stone)));
        }
        if (quest.GetRewardValue(DailyQuest.Reward.Wood) != 0)
        {
            dict.Add("wood_s", Utils.FormatNumber(quest.GetRewardValue(DailyQuest.Reward.Wood)));
        }
        UINotification.Instance.ShowWithRewards(ScriptLocalization.Rewards, dict, "quests_icon");
        UpdateAllCompletedQuests();
        UpdateAllAvailableQuests();
        UnBlockUI();
    }

    public void CollectDailyQuests(List<DailyQuest> dq, Action<bool, DailyQuest> callback)
    {
        StartCoroutine(ICollectDailyQuests(dq, callback));
    }

    /// <summary>
    /// Requests are sent one at a time, each awaited before the next, and the UI stays blocked for
    /// the whole batch. A failed quest is reported through the callback and contributes no rewards.
    /// The totals are summed as ints across the successful quests. An empty list or all failures
    /// still shows an empty rewards notification.
    /// </summary>
    IEnumerator ICollectDailyQuests(List<DailyQuest> quests, Action<bool, DailyQuest> callback)
    {
        BlockUI();
        var dict = new Dictionary<string, int>();

        foreach (DailyQuest quest in quests)
        {
            Response response = new Response();
            yield return StartCoroutine(m_RequestManager.CollectDailyQuest(quest.Id, response));
            if (response.Code == 200)
            {
                callback.Invoke(true, quest);
            }
            else
            {
                callback.Invoke(false, quest);
                continue;
            }

            if (quest.GetRewardValue(DailyQuest.Reward.Power) != 0)
            {
                // The value is read, increased and written back under the same key. This is needed
                // because int is a value type, so adding to the local alone would not change the
                // dictionary. For example, two quests with food 100 and 250 leave "food_s" at 350.
                var dictValue = dict.GetOrInsertNew("power_s");
                dictValue += quest.GetRewardValue(DailyQuest.Reward.Power);
                dict["power_s"] = dictValue;
            }
            if (quest.GetRewardValue(DailyQuest.Reward.Experience) != 0)
            {
                var dictValue = dict.GetOrInsertNew("xp_s");
                dictValue += quest.GetRewardValue(DailyQuest.Reward.Experience);
                dict["xp_s"] = dictValue;
            }
            if (quest.GetRewardValue(DailyQuest.Reward.Food) != 0)
            {
                var dictValue = dict.GetOrInsertNew("food_s");
                dictValue += quest.GetRewardValue(DailyQuest.Reward.Food);
                dict["food_s"] = dictValue;
            }
            if (quest.GetRewardValue(DailyQuest.Reward.Iron) != 0)
            {
                var dictValue = dict.GetOrInsertNew("iron_s");
                dictValue += quest.GetRewardValue(DailyQuest.Reward.Iron);
                dict["iron_s"] = dictValue;
            }
            if (quest.GetRewardValue(DailyQuest.Reward.Loyalty) != 0)
            {
                var dictValue = dict.GetOrInsertNew("loyalty_s");
                dictValue += quest.GetRewardValue(DailyQuest.Reward.Loyalty);
                dict["loyalty_s"] = dictValue;
            }
            if (quest.GetRewardValue(DailyQuest.Reward.Silver) != 0)
            {
                var dictValue = dict.GetOrInsertNew("silver_s");
                dictValue += quest.GetRewardValue(DailyQuest.Reward.Silver);
                dict["silver_s"] = dictValue;
            }
            if (quest.GetRewardValue(DailyQuest.Reward.Stone) != 0)
            {
                var dictValue = dict.GetOrInsertNew("stone_s");
                dictValue += quest.GetRewardValue(DailyQuest.Reward.Stone);
                dict["stone_s"] = dictValue;
            }
            if (quest.GetRewardValue(DailyQuest.Reward.Wood) != 0)
            {
                var dictValue = dict.GetOrInsertNew("wood_s");
                dictValue += quest.GetRewardValue(DailyQuest.Reward.Wood);
                dict["wood_s"] = dictValue;
            }
            
        }
        // Totals are converted with plain ToString rather than Utils.FormatNumber, so batch
        // amounts are displayed without that formatting.
        var dString = dict.ToDictionary(k => k.Key, k => k.Value.ToString());
        UINotification.Instance.ShowWithRewards(ScriptLocalization.Rewards, dString, "quests_icon");
        UpdateAllCompletedQuests();
        UpdateAllAvailableQuests();
        UnBlockUI();
    }

    public void StartAllianceQuest(AllianceQuest dq, Action<bool> callback)
    {
        StartCoroutine(IStartAllianceQuest(dq, callback));
    }

    /// <summary>
    /// This follows the daily-quest start flow exactly: false on 500, true on 200, and no callback
    /// for any other code.
    /// </summary>
    IEnumerator IStartAllianceQuest(AllianceQuest dq, Action<bool> callback)
    {
        BlockUI();
        Response response = new Response();
        yield return StartCoroutine(m_RequestManager.StartAllianceQuest(dq.Id, response));
        if (response.Code == 500) { callback(false); }
        //Bounce back on success
        else if (response.Code == 200) { callback(true); }
        UnBlockUI();
    }

    public void CollectAllianceQuest(AllianceQuest dq, Action<bool, AllianceQuest> callback)
    {
        StartCoroutine(ICollectAllianceQuest(dq, callback));
    }

    /// <summary>
    /// Same flow as collecting a single daily quest, with one extra "alliance_points" entry when
    /// that reward is non-zero. The quest stays in allianceQuests; only the callback and counters
    /// react.
    /// </summary>
    IEnumerator ICollectAllianceQuest(AllianceQuest quest, Action<bool, AllianceQuest> callback)
    {
        BlockUI();
        Response response = new Response();
        yield return StartCoroutine(m_RequestManager.CollectAllianceQuest(quest.Id, response));
        if (response.Code == 200)
        {
            callback.Invoke(true, quest);
        }
        else
        {

            callback.Invoke(false, quest);
            UnBlockUI();
            yield break;
        }

        var dict = new Dictionary<string, string>();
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

        UpdateAllCompletedQuests();
        UpdateAllAvailableQuests();
        UnBlockUI();
    }

    public void CollectAllianceQuests(List<AllianceQuest> dq, Action<bool, AllianceQuest> callback)
    {
        StartCoroutine(ICollectAllianceQuests(dq, callback));
    }

    /// <summary>
    /// This is the alliance version of the sequential batch collect. Each successful quest's
    /// rewards, including alliance points, are added into one int total per key before a single
    /// notification is shown.
    /// </summary>
    IEnumerator ICollectAllianceQuests(List<AllianceQuest> quests, Action<bool, AllianceQuest> callback)
    {
        BlockUI();
        var dict = new Dictionary<string, int>();

        foreach (AllianceQuest quest in quests)
        {
            Response response = new Response();
            yield return StartCoroutine(m_RequestManager.CollectAllianceQuest(quest.Id, response));
            if (response.Code == 200)
            {
                callback.Invoke(true, quest);
            }
            else
            {

                callback.Invoke(false, quest);
                continue;
            }

            if (quest.GetRewardValue(AllianceQuest.Reward.Power) != 0)
            {
                var dictValue = dict.GetOrInsertNew("power_s");
                dictValue += quest.GetRewardValue(AllianceQuest.Reward.Power);
                dict["power_s"] = dictValue;
            }
            if (quest.GetRewardValue(AllianceQuest.Reward.Experience) != 0)
            {
                var dictValue = dict.GetOrInsertNew("xp_s");
                dictValue += quest.GetRewardValue(AllianceQuest.Reward.Experience);
                dict["xp_s"] = dictValue;
            }
            if (quest.GetRewardValue(AllianceQuest.Reward.Food) != 0)
            {
                var dictValue = dict.GetOrInsertNew("food_s");
                dictValue += quest.GetRewardValue(AllianceQuest.Reward.Food);
                dict["food_s"] = dictValue;
            }
            if (quest.GetRewardValue(AllianceQuest.Reward.Iron) != 0)
            {
                var dictValue = dict.GetOrInsertNew("iron_s");
                dictValue += quest.GetRewardValue(AllianceQuest.Reward.Iron);
                dict["iron_s"] = dictValue;
            }
            if (quest.GetRewardValue(AllianceQuest.Reward.Loyalty) != 0)
            {
                var dictValue = dict.GetOrInsertNew("loyalty_s");
                dictValue += quest.GetRewardValue(AllianceQuest.Reward.Loyalty);
                dict["loyalty_s"] = dictValue;
            }
            if (quest.GetRewardValue(AllianceQuest.Reward.Silver) != 0)
            {
                var dictValue = dict.GetOrInsertNew("silver_s");
                dictValue += quest.GetRewardValue(AllianceQuest.Reward.Silver);
                dict["silver_s"] = dictValue;
            }
            if (quest.GetRewardValue(AllianceQuest.Reward.Stone) != 0)
            {
                var dictValue = dict.GetOrInsertNew("stone_s");
                dictValue += quest.GetRewardValue(AllianceQuest.Reward.Stone);
                dict["stone_s"] = dictValue;
            }
            if (quest.GetRewardValue(AllianceQuest.Reward.Wood) != 0)
            {
                var dictValue = dict.GetOrInsertNew("wood_s");
                dictValue += quest.GetRewardValue(AllianceQuest.Reward.Wood);
                dict["wood_s"] = dictValue;
            }
            if (quest.GetRewardValue(AllianceQuest.Reward.AlliancePoints) != 0)
            {
                var dictValue = dict.GetOrInsertNew("alliance_points");
                dictValue += quest.GetRewardValue(AllianceQuest.Reward.AlliancePoints);
                dict["alliance_points"] = dictValue;
            }
        }
        
        var dString = dict.ToDictionary(k => k.Key, k => k.Value.ToString());
        UINotification.Instance.ShowWithRewards(ScriptLocalization.Rewards, dString, "quests_icon");
        UpdateAllCompletedQuests();
        UpdateAllAvailableQuests();
        UnBlockUI();
    }

    public void StartVipQuest(AllianceQuest dq, Action<bool> callback)
    {
        StartCoroutine(IStartVipQuest(dq, callback));
    }

    /// <summary>
    /// VIP quests use the AllianceQuest type but go through the StartVipQuest request. The callback
    /// gets false on 500 and true on 200, and is skipped for other codes.
    /// </summary>
    IEnumerator IStartVipQuest(AllianceQuest dq, Action<bool> callback)
    {
        BlockUI();
        Response response = new Response();
        yield return StartCoroutine(m_RequestManager.StartVipQuest(dq.Id, response));
        if (response.Code == 500) { callback(false); }
        //Bounce back on success
        else if (response.Code == 200) { callback(true); }
        UnBlockUI();
    }

    /// <summary>
    /// Hands the quest and callback to ICollectVipQuest as a coroutine, so the result arrives
    /// through the callback rather than a return value.
    /// </summary>
    public void CollectVipQuest(AllianceQuest dq, Action<bool, AllianceQuest> callback)
    {
        StartCoroutine(ICollectVipQuest(dq, callback));
    }
}
