/*
 * Registers a handler for each named server push event with the request manager, and each handler
 * receives that event's JSON payload. Many handlers write parsed values straight into the shared
 * Game state inside the callback. They then wrap notifications, label changes and view-refresh
 * events in new, unstarted Tasks handed to ScheduleTask, so when that UI work runs is up to the
 * scheduler rather than the callback. Timer, map, quest, hero equipment and hero supply handlers
 * are registered first by the helper methods. Delegate events such as UpdateReinforcements are
 * null-checked before each call because invoking a delegate with no subscribers throws.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Threading.Tasks;
using SimpleJson;
using UnityEngine;

public partial class GameManager : MonoBehaviour
{
    /// <summary>
    /// Call this before the server starts pushing events, since a handler only sees events that
    /// arrive after its On registration.
    /// </summary>
    public void DefineGameEventDelegates()
    {
        DefineGameEventDelegatesTimers();
        DefineGameEventDelegatesMap();
        DefineGameEventDelegatesQuests();
        DefineGameEventDelegatesHeroEquipment();
        DefineGameEventDelegatesHeroSupplies();

        m_RequestManager.On("onFbGoldReceived", (data) =>
        {
            // Both fields are read in the callback, so the scheduled task closes over plain
            // strings rather than the JSON node.
            var _fbSenderId = ConvertJson.ToString(data.GetValue("fbSenderId"));
            var _fbSenderName = ConvertJson.ToString(data.GetValue("fbName"));
            
            ScheduleTask(new Task(() =>
            {
                FBGoldReceived _fbGoldReceived = new FBGoldReceived(_fbSenderId);
                // The sender is appended only when the list holds no equal entry, but the
                // notification and the collect button below still run for a repeat gift.
                if (!fbGoldReceived.Contains(_fbGoldReceived))
                {
                    fbGoldReceived.Add(new FBGoldReceived(_fbSenderId));
                }

                UINotification.Instance.Show("Gift received", "You have received a gift from " +  _fbSenderName + "!", "gold_l");
                // Shows the collect-gold button and has it recompute its timer display, so the
                // gift can be claimed from the main screen.
                NGUITools.SetActive(uiComponents.collectGoldButton, true);
                uiScripts.uiCollectGoldButton.UpdateCollectGoldTimer();
            }));
        });

        m_RequestManager.On("onRefreshItems", (data) =>
        {
            // Narrows data to the "items" child, whose keys are item names and whose values are
            // owned counts; for example {"items":{"a":3}} sets owned item "a" to 3.
            data = data["items"];

            foreach (var key in data.NodesWithKeys)
            {
                int amount = ConvertJson.ToInt32(key.Value);
                // Ownership counts are applied at once in the callback, while the player-items
                // refresh is deferred to the scheduled task.
                Game.Instance.Items.RefreshOwnedItem(key.Key, amount);
            }

            ScheduleTask(new Task(() => {
                GameManager.Instance.CallUpdatePlayerItems();
            }));
        });

        m_RequestManager.On("onRefreshStamina", (data) =>
        {
            // The hero's stamina is replaced as a whole from the payload, and no view is told to
            // refresh.
            this.m_GameInstance.HeroHandler.Stamina = new HeroStamina(data);
        });

        m_RequestManager.On("onReinforcementsReceived", (data) =>
        {
            // The embassy details are rebuilt from the full payload and not merged. The same
            // rebuild happens for the released and refresh events, which differ only in the
            // notification shown.
            Game.Instance.EmbassyDetails = new EmbassyBuildingDetails(data);

            ScheduleTask(new Task(() => {
                UINotification.Instance.Show(I2.Loc.ScriptLocalization.ReinforcementReceivedMessageTitle,
                I2.Loc.ScriptLocalization.ReinforcementReceivedMessage,
                "reinforce_icon");

                if(UpdateReinforcements != null)
                {
                    UpdateReinforcements();
                }
            }));
        });

        m_RequestManager.On("onReinforcementsReleased", (data) =>
        {
            Game.Instance.EmbassyDetails = new EmbassyBuildingDetails(data);

            ScheduleTask(new Task(() => {
                UINotification.Instance.Show(I2.Loc.ScriptLocalization.ReinforcementsSentHomeTitle,
                I2.Loc.ScriptLocalization.ReinforcementsSentHomeMessage,
                "reinforce_icon");

                if (UpdateReinforcements != null)
                {
                    UpdateReinforcements();
                }
            }));
        });

        m_RequestManager.On("onRefreshEmbassy", (data) =>
        {
            // Unlike the received and released events, this refresh updates the embassy silently,
            // with no notification.
            Game.Instance.EmbassyDetails = new EmbassyBuildingDetails(data);

            ScheduleTask(new Task(() => {
                if (UpdateReinforcements != null)
                {
                    UpdateReinforcements();
                }
            }));
        });

        m_RequestManager.On("onRefreshReinforcementsSent", (data) =>
        {
            // ActiveReinforcements is keyed by player id, and this payload describes the
            // reinforcement this player currently has with that player.
            ActiveReinforcement reinforcement = new ActiveReinforcement(data);

            // For a known player the old entry is dropped and re-added only if Troops > 0. A
            // refresh with 0 troops for player 7 therefore removes player 7's entry, while a
            // refresh with 12 troops replaces it.
            if (Game.Instance.ActiveReinforcements.ContainsKey(reinforcement.PlayerID))
            {
                Game.Instance.ActiveReinforcements.Remove(reinforcement.PlayerID);
                if(reinforcement.Troops > 0)
                {
                    Game.Instance.ActiveReinforcements.Add(reinforcement.PlayerID, reinforcement);
                }
            }
            else
            {
                // A player not yet in the map is added whatever the troop count.
                Game.Instance.ActiveReinforcements.Add(reinforcement.PlayerID, reinforcement);
            }

            ScheduleTask(new Task(() => {
                if (UpdateMarchMenu != null)
                {
                    UpdateMarchMenu();
                }
            }));
        });

        m_RequestManager.On("onReinforcementsSent", (data) =>
        {
            // The entry is built from the payload and stored under its PlayerID before the march
            // menu is asked to redraw.
            ActiveReinforcement reinforcement = new ActiveReinforcement(data);
            Game.Instance.ActiveReinforcements.Add(reinforcement.PlayerID, reinforcement);

            ScheduleTask(new Task(() => {
                UINotification.Instance.Show(I2.Loc.ScriptLocalization.ReinforcementSentMessageTitle,
                I2.Loc.ScriptLocalization.ReinforcementSentMessage,
                "reinforce_icon");

                if (UpdateMarchMenu != null)
                {
                    UpdateMarchMenu();
                }
            }));
        });

        m_RequestManager.On("onRefreshResearches", (data) =>
        {
            JSONNode researchObject = data;

            // Walks every research type and looks up its level under the type's integer value as a
            // string; a type whose value is 3 reads key "3". Types absent from the payload keep
            // their current level.
            foreach (ResearchTypes.Type type in Enum.GetValues(typeof(ResearchTypes.Type)))
            {
                object researchLevelObj;
                if (researchObject.TryGetValue(((int)type) + string.Empty, out researchLevelObj))
                {
                    // Researches is indexed by the type's integer value. The level is cast to
                    // byte, so it must lie in 0 to 255.
                    m_GameInstance.Researches[(int)type].CurrentLevel = (byte)ConvertJson.ToInt32(researchLevelObj);

					// The march capacity is recomputed only after game start-up has finished and
					// only when the march-slot research is above level 0. During initial loading
					// this step is skipped.
					if(isGameInit && type == ResearchTypes.Type.Combat_MarchSlot && m_GameInstance.Researches[(int)type].CurrentLevel > 0)
					{
						ScheduleTask(new Task(() => {
							Game.Instance.UpdateMarchesCapacity();
						}));
					}
                }
            }

        });

        m_RequestManager.On("onHelpRequest", (json) =>
        {
            // The whole help-request update runs inside the scheduled task, so the help lists are
            // only touched there.
            ScheduleTask(new Task(() =>
            {
                object jsonValue;
                // A missing field leaves its default: user id 0, empty type, or 0 helps. That
                // makes requested and received equal and keeps the request from being added.
                int userId = 0;
                int helpsReceived = 0;
                int helpsRequested = 0;
                string type = string.Empty;

                if (json.TryGetValue("userId", out jsonValue))
                {
                    userId = ConvertJson.ToInt32(jsonValue);
                }

                if (json.TryGetValue("type", out jsonValue))
                {
                    type = ConvertJson.ToString(jsonValue);
                }

                if (json.TryGetValue("helps_received", out jsonValue))
                {
                    helpsReceived = ConvertJson.ToInt32(jsonValue);
                }

                if (json.TryGetValue("helps_requested", out jsonValue))
                {
                    helpsRequested = ConvertJson.ToInt32(jsonValue);
                }

                bool userHasHelped = false;

                // "helpers" is keyed by user id strings, so the current player counts as having
                // helped when their id appears as a key.
                if (json.TryGetValue("helpers", out jsonValue))
                {
                    if (((JSONNode)jsonValue).ContainsKey(Game.Instance.User.Id.ToString()))
                    {
                        userHasHelped = true;
                    }

                }

                int index = -1;

                var helpRequests = m_GameInstance.getHelpRequests();


                // For another player's request, the first stored entry with the same user id and
                // type is removed and the new payload takes its place. It is put back only while
                // still open, meaning requested differs from received, and only if this player has
                // not helped yet. With 5 requested and 5 received, the entry is removed and not
                // re-added.
                if (userId != Game.Instance.User.Id)
                {
                    //The help request does not belong to the player so we add it to the queue
                    for (int i = 0; i < helpRequests.Count; i++)
                    {
                        var element = helpRequests[i];
                        int userIdCheck = ConvertJson.ToInt32(element["userId"]);
                        string typeCheck = ConvertJson.ToString(element["type"]);

                        if (userIdCheck == userId && typeCheck == type)
                        {
                            index = i;
                            break;
                        }
                    }

                    if (index != -1)
                    {
                        m_GameInstance.removeHelpRequest(helpRequests[index]);
                    }


                    if (helpsRequested != helpsReceived && !userHasHelped)
                    {
                        m_GameInstance.addHelpRequest(json);
                        // The flag is only ever set here, when a request from another player is
                        // added to the queue.
                        onHelpRequest = true;
                    }


                }

                // The player's own requests use the same replace-by-user-and-type step on
                // UserHelpRequests but skip the helpers check.
                if (userId == Game.Instance.User.Id)
                {
                    index = -1;

                    helpRequests = m_GameInstance.UserHelpRequests;
                    for (int i = 0; i < helpRequests.Count; i++)
                    {
                        var element = helpRequests[i];
                        int userIdCheck = ConvertJson.ToInt32(element["userId"]);
                        string typeCheck = ConvertJson.ToString(element["type"]);

                        if (userIdCheck == userId && typeCheck == type)
                        {
                            index = i;
                            break;
                        }
                    }

                    if (index != -1)
                    {
                        m_GameInstance.RemoveUserHelpRequest(helpRequests[index]);
                    }

                    if (helpsRequested != helpsReceived)
                    {
                        m_GameInstance.AddUserHelpRequest(json);
                    }
                }

                // The help-all button is hidden once no other player's requests remain. This
                // handler never shows it.
                if (m_GameInstance.getHelpRequests().Count == 0)
                {
                    uiComponents.helpAllButton.SetActive(false);
                }

                if (UpdateHelpRequestsView != null)
                {
                    UpdateHelpRequestsView();
                }
            }));               
        });

        m_RequestManager.On("onHelpReceived", (data) =>
        {
            var json = data;
            // Missing fields leave empty strings, so the placeholder in the text is replaced with
            // nothing.
            string timerType = string.Empty;
            string userName = string.Empty;

            object tempData;
            if (json.TryGetValue("timerType", out tempData))
            {
                timerType = ConvertJson.ToString(tempData);
            }

            if (json.TryGetValue("helperName", out tempData))
            {
                userName = ConvertJson.ToString(tempData);
            }

            ScheduleTask(new Task(() => {
                // The localized template has {User} and {Timer} placeholders, which are filled
                // with the helper's name and the timer type.
                string helpNotification = I2.Loc.ScriptLocalization.UserHelpedYouOnTimer;
                helpNotification = helpNotification.Replace("{User}", userName);
                helpNotification = helpNotification.Replace("{Timer}", timerType);

                UINotification.Instance.Show(I2.Loc.ScriptLocalization.HelpReceived,
                helpNotification,
                "help_notification_icon");
            }));
        });

        m_RequestManager.On("onRefreshResources", (data) =>
        {
            var responseBody = data;

            // Each step is scheduled only if its event has subscribers when the push arrives. The
            // resource payload is passed through unparsed to the subscribers.
            if (UpdateResources != null)
            {
                ScheduleTask(new Task(() => {
                    UpdateResources(responseBody as JSONNode);
                }));
            }

            if(QueuedUpdates != null)
            {
                ScheduleTask(new Task(() => {
                    // Runs the queued updates after the resource refresh task, if ScheduleTask
                    // runs tasks in the order they were scheduled.
                    GameManager.Instance.CallQueuedUpdates();
                }));
            }
        });

        m_RequestManager.On("onRefreshBonuses", (data) =>
        {
            var json = data;
            // Bonuses are rebuilt from the full payload each time, with no view refresh.
            m_GameInstance.Bonuses = new Bonuses(json);
        });

        m_RequestManager.On("onRefreshAlliancePoints", (data) =>
        {
            var json = data;
            JSONNode pointsObject = json as JSONNode;

            // "total" and "pointsFromHelping" are stored as two separate counters.
            m_GameInstance.AlliancePoints = ConvertJson.ToInt32(pointsObject.GetValue("total"));
            m_GameInstance.HelpAlliancePoints = ConvertJson.ToInt32(pointsObject.GetValue("pointsFromHelping"));

            if (UpdateAlliancePoints != null)
            {
                ScheduleTask(new Task(() => {
                UpdateAlliancePoints();
            }));
            }
        });

        m_RequestManager.On("onRefreshEvent", (data) =>
        {
            var json = data;
            JSONNode eventObject = json as JSONNode;

            // Points are stored as a 64-bit value and overwrite the event's current total rather
            // than being added to it.
            long pointsValue = ConvertJson.ToInt64(eventObject.GetValue("points"));

            // A "kvk" scope routes the points to the first KVK event's solo details. Any other
            // scope, or none, routes them to the first user event.
            if (eventObject.ContainsKey("scope") && ConvertJson.ToString(eventObject.GetValue("scope")) == "kvk")
            {
                // FirstOrDefault followed by "as" yields null when no KVK event exists or the
                // first match is not a KvKGameEvent, and the update is then skipped.
                var kvkEvent = Game.Instance.GameEvents.FirstOrDefault(g => g.GameEventType == GameEvent.EventType.KVKEvent) as KvKGameEvent;

                // Solo points are written only when the player takes part solo, so a player in the
                // event only through an alliance is left unchanged.
                if(kvkEvent != null && kvkEvent.SoloParticipation)
                {
                    kvkEvent.SoloDetails.Points = pointsValue;

                    if (UpdateEventPoints != null)
                    {
                        ScheduleTask(new Task(() => {
                        UpdateEventPoints();
                    }));
                    }
                }
            }
            else
            {
                // Without a KVK scope the points go to the first user-type event, and the update
                // is skipped when there is none.
                var userEvent = Game.Instance.GameEvents.FirstOrDefault(g => g.GameEventType == GameEvent.EventType.UserEvent) as UserGameEvent;

                if (userEvent != null)
                {
                    userEvent.Details.Points = pointsValue;

                    if (UpdateEventPoints != null)
                    {
                        ScheduleTask(new Task(() => {
                        UpdateEventPoints();
                    }));
                    }
                }
            }
        });

        m_RequestManager.On("onRefreshAllianceEventPoints", (data) =>
        {
            var json = data;
            JSONNode eventObject = json as JSONNode;

            long pointsValue = ConvertJson.ToInt64(eventObject.GetValue("points"));

            // Uses the same scope rule as onRefreshEvent, but the points go to the alliance side
            // of a KVK event or to the first alliance event.
            if (eventObject.ContainsKey("scope") && ConvertJson.ToString(eventObject.GetValue("scope")) == "kvk")
            {
                var kvkEvent = Game.Instance.GameEvents.FirstOrDefault(g => g.GameEventType == GameEvent.EventType.KVKEvent) as KvKGameEvent;

                // Written only when the player's alliance takes part in the KVK event.
                if (kvkEvent != null && kvkEvent.AllianceParticipation)
                {
                    kvkEvent.AllianceDetails.Points = pointsValue;

                    if (UpdateEventPoints != null)
                    {
                        ScheduleTask(new Task(() => {
                        UpdateEventPoints();
                    }));
                    }
                }
            }
            else
            {
                var allianceEvent = Game.Instance.GameEvents.FirstOrDefault(g => g.GameEventType == GameEvent.EventType.AllianceEvent) as AllianceGameEvent;

                if (allianceEvent != null)
                {
                    allianceEvent.Details.Points = pointsValue;

                    if (UpdateEventPoints != null)
                    {
                        ScheduleTask(new Task(() => {
                        UpdateEventPoints();
                    }));
                    }
                }
            }
        });

        m_RequestManager.On("onRefreshAllianceEvent", (data) =>
        {
            var json = data;
            JSONNode newAllianceEvent = json as JSONNode;

            // The new alliance event is appended and the events UI refreshed in the same task, so
            // the list and its view change together.
            ScheduleTask(new Task(() => {

                Game.Instance.GameEvents.Add(new AllianceGameEvent(newAllianceEvent));
                UpdateEventsInterface();
            }));
        });

        m_RequestManager.On("onRefreshPower", (data) =>
            {
                var json = data;
                JSONNode powerObject = json as JSONNode;
                object tempTransform = null;

                // Power is updated only when the payload carries it, stored as an unsigned 32-bit
                // value.
                if (powerObject.TryGetValue("power", out tempTransform))
                {
                    Game.Instance.User.Power = ConvertJson.ToUInt32(tempTransform);

					ScheduleTask(new Task(() =>
					{
						// The achievement unlock is requested on every power refresh at or above
						// 1000. A power of 999 makes no call, and 1000 does.
						if (Game.Instance.User.Power >= 1000)
						{
							GameManager.Instance.UnlockAchievement("YOUR_ACHIEVEMENT_ID_POWER");
						}

                        Response.UpdateAllPower();
					}));
                }
            });

        m_RequestManager.On("onRefreshUser", (data) =>
        {
            var json = data;
            JSONNode dataBody = json as JSONNode;
            object userObject = null;
            if (dataBody.TryGetValue("user", out userObject))
            {
                // The old alliance id is taken before User is replaced so the scheduled task can
                // tell whether the player joined or left an alliance.
                int oldAllianceId = Game.Instance.User.AllianceId;
                // The new User gets the current KingdomPass passed in, so the pass set by
                // onRefreshKingdomPass carries over the replacement.
                Game.Instance.User = new User(userObject as JSONNode, Game.Instance.User.KingdomPass);


                ScheduleTask(new Task(() => {
                    Response.UpdateAllPower();
                    // The sprite name joins the side and avatar as integers; side 1 with avatar 4
                    // gives "1_avatar_4".
                    uiComponents.userAvatar.spriteName = ((int)Game.Instance.User.PlayerSide + "_avatar_" + (int)m_GameInstance.User.Avatar).ToString();
                    uiScripts.uiSelectPlayerSide.UpdateGraphics();

                    // The chat preview changes only when the alliance id changed. A non-zero id
                    // switches it to alliance chat. Id 0 first calls UIWindow.ShowClean and then
                    // switches it to kingdom chat.
                    if (Game.Instance.User.AllianceId != oldAllianceId)
                    {
                        if (Game.Instance.User.AllianceId != 0)
                        {
                            uiScripts.uiChatPreview.SetChatPreview(Game.Chatroom.Alliance);
                        }
                        else
                        {
                            UIWindow.ShowClean(null, true);
                            uiScripts.uiChatPreview.SetChatPreview(Game.Chatroom.Kingdom);
                        }
                    }
                }));
            }
        });

        m_RequestManager.On("onRefreshKingdomPass", (data) =>
        {
            var json = data;
            // The pass is stored in the callback; the booster list is updated later in the
            // scheduled task.
            Game.Instance.User.SetKingdomPass(json as JSONNode);

            ScheduleTask(new Task(() => {
                // An active pass adds a booster lasting the time left until ExpireAt. An inactive
                // pass removes every booster flagged as a kingdom-pass booster.
                if (m_GameInstance.User.KingdomPass.IsActive)
                {
                    m_GameInstance.AddActiveBoost(new Booster((uint)Utils.GetTimeLeft(m_GameInstance.User.KingdomPass.ExpireAt), 0, ItemsHandler.AvailableBoosts["kingdomPass"]));
                }
                else
                {
                    m_GameInstance.ActiveBoosts.RemoveAll(x => x.IsKingdomPassBooster());
                }  
            }));      
        });

        m_RequestManager.On("onRefreshHero", (data) =>
        {
            ScheduleTask(new Task(() => {
                // A payload with "skills" builds the hero fully. Without it, the skill levels are
                // taken from the current hero, so a hero must already be set in that branch.
                if (data.ContainsKey("skills"))
                {
                    m_GameInstance.HeroHandler.SetHero(new Hero(data));
                }
                else
                {
                    m_GameInstance.HeroHandler.SetHero(new Hero(data, m_GameInstance.HeroHandler.Hero.SkillCurrentLevels));
                }

                if (UpdateHeroSkillPoints != null)
                {
                    UpdateHeroSkillPoints();
                }
                GameManager.Instance.uiComponents.heroLevelLabel.text = m_GameInstance.HeroHandler.Hero.Level.ToString();
                // The bar shows current XP over the XP cap of the next level. At level 4 with 300
                // XP and a level-5 cap of 1200, it reads 0.25. The float cast avoids integer
                // division, which would give 0.
                GameManager.Instance.uiComponents.heroLevelProgressBar.value = m_GameInstance.HeroHandler.Hero.CurrentLevelXP / (float)m_GameInstance.HeroHandler.GetLevelExperienceCap(m_GameInstance.HeroHandler.Hero.Level + 1);

                // The achievement unlock is requested on every hero refresh at level 3 or above.
                if (m_GameInstance.HeroHandler.Hero.Level >= 3)
                {
                    GameManager.Instance.UnlockAchievement("YOUR_ACHIEVEMENT_ID_HERO_LEVEL");
                }
            }));
        });

        m_RequestManager.On("onNewMessage", (data) =>
        {
            object messageDataValue;
            // Each lookup checks for null so a message without sender data just skips the count.
            if (data.TryGetValue("sender", out messageDataValue) && messageDataValue != null)
            {
                var messageSender = messageDataValue as JSONNode;
                if (messageSender.TryGetValue("id", out messageDataValue) && messageDataValue != null)
                {
                    var messageSenderId = ConvertJson.ToInt32(messageDataValue);
                    // Only messages from other users raise the unread count, so the player's own
                    // sent messages are not counted.
                    if (messageSenderId != Game.Instance.User.Id)
                    {
                        Game.Instance.UnreadConversations++;
                    }
                }
            }

            ScheduleTask(new Task(() => {
                // The mail sound plays for every new message, including the player's own.
                SoundManager.Instance.PlayMailSound();

                if (UpdateUnreadMessages != null)
                {
                    // The badge shows the sum of the three unread counters; 2 conversations, 1
                    // report and 0 system messages show 3.
                    UpdateUnreadMessages(Game.Instance.UnreadConversations + Game.Instance.UnreadReports + Game.Instance.UnreadSystemMessages);
                }
            }));
        });

        m_RequestManager.On("onNewReport", (data) =>
        {
            ScheduleTask(new Task(() => {
                SoundManager.Instance.PlayMailSound();
            }));
            // The count rises at once in the callback, while the sound and the badge refresh run
            // as two separate scheduled tasks.
            Game.Instance.UnreadReports++;

            ScheduleTask(new Task(() => {
                if (UpdateUnreadMessages != null)
                {
                    UpdateUnreadMessages(Game.Instance.UnreadConversations + Game.Instance.UnreadReports + Game.Instance.UnreadSystemMessages);
                }
            }));
        });

        m_RequestManager.On("onRefreshGold", (data) =>
        {
            var json = data;
            JSONNode troopObject = json as JSONNode;
            object gold;

            // Gold arrives nested as {"gold":{"amount":N}}. The same out variable is reused, first
            // for the inner node and then for the amount.
            if (troopObject.TryGetValue("gold", out gold))
            {
                if ((gold as JSONNode).TryGetValue("amount", out gold))
                {
                    m_GameInstance.GoldAmount = ConvertJson.ToUInt32(gold);

                    ScheduleTask(new Task(() => {
                        if (UpdateGoldAmount != null)
                        {
                            UpdateGoldAmount(m_GameInstance.GoldAmount);
                        }
                    }));
                }
            }
        });

        m_RequestManager.On("onRefreshTroops", (data) =>
        {
            var json = data;
            JSONNode troopObject = json as JSONNode;
            object troopObj;

            if (troopObject.TryGetValue("troops", out troopObj))
            {
                JSONNode troopNode = (JSONNode)troopObj;
                // Troops are kept as the raw JSON node and not parsed into objects, and no view
                // refresh is raised.
                Game.Instance.UserTroops = troopNode;
            }
        });

        m_RequestManager.On("onRefreshTroopsInjured", (data) =>
        {
            var json = data;
            JSONNode troopObject = json as JSONNode;
            object troopObj;

            if (troopObject.TryGetValue("troopsInjured", out troopObj))
            {
                JSONNode troopNode = (JSONNode)troopObj;
                // Injured troops are likewise kept as the raw node. The hospital indicator and
                // view refresh follow in the scheduled task.
                Game.Instance.UserInjuredTroops = troopNode;
				
                if (UpdateResources != null)
				{
					ScheduleTask(new Task(() => {
						SetHospitalIndicatorForInjuredTroops();

						if (UpdateInjuredTroops != null)
						{
							UpdateInjuredTroops();
						}
					}));
				}
            }
        });

        m_RequestManager.On("onRefreshBuildingsCapacities", (data) =>
        {
            var json = data;

            if (UpdateResources != null)
            {
                ScheduleTask(new Task(() => {
                    // The capacities are rebuilt inside the scheduled task, not in the callback.
                    Game.Instance.BuildingCapacities = new BuildingCapacities(json);
                }));
            }
        });

        m_RequestManager.On("onRefreshUnreadMessages", (data) =>
            {
                JSONNode dataBody = data;

                ScheduleTask(new Task(() => {
                    // These server counts are absolute and overwrite the values raised locally by
                    // onNewMessage and onNewReport.
                    Game.Instance.UnreadConversations = ConvertJson.ToInt32(dataBody["unreadConversations"]);
                    Game.Instance.UnreadReports = ConvertJson.ToInt32(dataBody["unreadReports"]);
                    Game.Instance.UnreadSystemMessages = ConvertJson.ToInt32(dataBody["systemMessages"]);

                    if (UpdateUnreadMessages != null)
                    {
                        UpdateUnreadMessages(Game.Instance.UnreadConversations + Game.Instance.UnreadReports + Game.Instance.UnreadSystemMessages);
                    }
                }));
            });

        m_RequestManager.On("onChatMessage", (data) =>
            {
                {
                    var chatMessageJsonResponse = data;

                    var chatMessageResponse = new Response();
                    // The payload is loaded through Response.SetMessage, and its Message is
                    // wrapped in a ChatMessage for subscribers.
                    chatMessageResponse.SetMessage(chatMessageJsonResponse);

                    ScheduleTask(new Task(() => {
                        if (UpdateChatMessage != null)
                        {
                            UpdateChatMessage(new ChatMessage(chatMessageResponse.Message));
                        }
                    }));

                }
            });
      
        m_RequestManager.On("onRefreshCounters", (data) =>
        {
            var json = data;
            JSONNode countersObject = json as JSONNode;

            object troopsKilledObject;
            object monstersKilledObject;
            uint troopsKilled = 0;
            uint monstersKilled = 0;

            // A counter missing from the payload keeps its stored total, and that stored total is
            // still posted below.
            if (countersObject.TryGetValue("troopsKilled", out troopsKilledObject))
            {
                troopsKilled = ConvertJson.ToUInt32(troopsKilledObject);
                m_GameInstance.TotalTroopsKilled = troopsKilled;
            }

            if (countersObject.TryGetValue("monstersKilled", out monstersKilledObject))
            {
                monstersKilled = ConvertJson.ToUInt32(monstersKilledObject);
                m_GameInstance.TotalMonstersKilled = monstersKilled;
            }

            ScheduleTask(new Task(() => {
                // Both totals are widened to long for the leaderboard posts, which run on every
                // counter refresh.
                GameManager.Instance.PostToLeaderboard("YOUR_LEADERBOARD_ID_TROOPS_KILLED", (long)m_GameInstance.TotalTroopsKilled);
				GameManager.Instance.PostToLeaderboard("YOUR_LEADERBOARD_ID_MONSTERS_KILLED", (long)m_GameInstance.TotalMonstersKilled);
            }));
        });

        m_RequestManager.On("onRefreshRally", (data) =>
        {
            ScheduleTask(new Task(() =>
            {
                // All rally work, including reading the payload, happens inside RefreshRally in
                // the scheduled task.
                RefreshRally(data);
            }));
        });

        m_RequestManager.On("onRefreshRallyMember", (data) =>
        {
            ScheduleTask(new Task(() =>
            {
                RefreshRallyMember(data);
            }));
        });

		m_RequestManager.On("onRefreshKnight", (data) =>
		{
			// The payload carries the knight under "knight". When that is missing or not a
			// JSONNode, nothing is scheduled.
			JSONNode knightObject = data.GetValue("knight") as JSONNode;

			if (knightObject != null)
			{
				ScheduleTask(new Task(() => {
					var knightId = ConvertJson.ToUInt32(knightObject.GetValue("id"));
					var knightExpireAt = ConvertJson.ToString(knightObject.GetValue("finishAt"));

					// Unknown knight ids are ignored, but UpdateKnight is still raised.
					if(Game.Instance.Knights.ContainsKey(knightId))
					{
						Game.Instance.Knights[knightId].IsHired = true;

						DateTime date;
						// Expiry must match the exact ISO layout with milliseconds and a trailing
						// Z. AssumeUniversal with AdjustToUniversal yields a UTC DateTime. If
						// parsing fails, IsHired is still set but ExpireTime keeps its old value.
						if(DateTime.TryParseExact(knightExpireAt, "yyyy-MM-dd'T'HH:mm:ss.fff'Z'", CultureInfo.InvariantCulture, DateTimeStyles.AssumeUniversal | DateTimeStyles.AdjustToUniversal, out date))
						{
							Game.Instance.Knights[knightId].ExpireTime = date;
						}
					}

					if (UpdateKnight != null)
					{
						UpdateKnight();
					}
				}));
			}
		});

		m_RequestManager.On("onRemoveKnight", (data) =>
		{
			JSONNode knightObject = data.GetValue("knight") as JSONNode;

			if (knightObject != null)
			{
				ScheduleTask(new Task(() => {

					var knightId = ConvertJson.ToUInt32(knightObject.GetValue("id"));

					if(Game.Instance.Knights.ContainsKey(knightId))
					{
						// Removal only clears IsHired and leaves the stored expiry time as it was.
						Game.Instance.Knights[knightId].IsHired = false;
					}

					if (UpdateKnight != null)
					{
						UpdateKnight();
					}
				}));
			}
		});

        m_RequestManager.On("onRefreshAllianceGift", (data) =>
        {
            ScheduleTask(new Task(() => {
                // Each pushed gift is appended to the player's gift list before the gift view is
                // refreshed.
                Game.Instance.PlayerAllianceGifts.Add(new AllianceGift(data));

                if (UpdateAllianceGifts != null)
                {
                    UpdateAllianceGifts();
                }
            }));
        });

        m_RequestManager.On("onRefreshAllianceGiftLevel", (data) =>
        {
            ScheduleTask(new Task(() =>
            {
                object level = data.GetValue("level");
                object points = data.GetValue("points");
                object pointsRequired = data.GetValue("pointsRequired");

                // Level, current points and points required are all overwritten together, then the
                // gift-level view is refreshed.
                m_GameInstance.AllianceGiftLevel = ConvertJson.ToUInt32(level);
                m_GameInstance.AllianceGiftPointsCurrent = ConvertJson.ToUInt32(points);
                m_GameInstance.AllianceGiftPointsRequired = ConvertJson.ToUInt32(pointsRequired);

                if (UpdateAllianceGiftLevel != null)
                {
                    UpdateAllianceGiftLevel();
                }
            }));
        });

        m_RequestManager.On("onRefreshVip", (data) =>
            {
                ScheduleTask(new Task(() =>
                {
                    RefreshVip(data);
                }));
            });

        m_RequestManager.On("onWonderEnteredContestedMode", (data) =>
            {
                ScheduleTask(new Task(() =>
                {
                    UINotification.Instance.Show(I2.Loc.ScriptLocalization.NotificationWonderContestedTitle, I2.Loc.ScriptLocalization.NotificationWonderContestedText, "reinforce_icon");
                }));
            });

        m_RequestManager.On("onWonderEnteredProtectedMode", (data) =>
            {
                ScheduleTask(new Task(() =>
                {
                    // The {PLAYER_NAME} placeholder becomes the king's alliance acronym in angle
                    // brackets followed by the king's name.
                    UINotification.Instance.Show(I2.Loc.ScriptLocalization.NotificationWonderProtectedTitle, I2.Loc.ScriptLocalization.NotificationWonderProtectedText.Replace("{PLAYER_NAME}", "<" + (ConvertJson.ToString(data.GetValue("kingAllianceAcronym"))) + "> " + ConvertJson.ToString(data.GetValue("kingName"))), "reinforce_icon");
                }));
            });

        m_RequestManager.On("onRefreshTitle", (data) =>
            {
                // The name, title id and kingdom number are read in the callback; only the
                // notification is scheduled.
                string playerName = "<" + (ConvertJson.ToString(data.GetValue("ownerAllianceAcronym"))) + "> " + ConvertJson.ToString(data.GetValue("ownerName"));
                int titleKind = ConvertJson.ToInt32(data.GetValue("id"));
                int kingdomNumber = Game.Instance.User.DisplayKingdomId;
                // The title id is cast to WonderTitleKind and its enum name is prefixed with "The"
                // to form the localization key passed to ScriptLocalization.Get.
                string titleString = "The" + (WonderTitleKind)titleKind;
                ScheduleTask(new Task(() =>
                {
                    UINotification.Instance.Show(I2.Loc.ScriptLocalization.NotificationWonderTitleIssuedTitle, I2.Loc.ScriptLocalization.NotificationWonderTitleIssuedText.Replace("{PLAYER_NAME}", playerName).Replace("{TITLE_NAME}", I2.Loc.ScriptLocalization.Get(titleString)).Replace("{KINGDOM_NUMBER}", kingdomNumber.ToString()), "reinforce_icon");
                }));
            });

        m_RequestManager.On("onSubscriptionUpdated", (data) =>
            {
                ScheduleTask(new Task(() =>
                {
                    Subscription subscription = new Subscription(data);
                    // Subscriptions are kept one per PackId: a new pack is added and a known pack
                    // is overwritten.
                    if (!Game.Instance.PlayerSubscriptions.ContainsKey(subscription.PackId))
                    {
                        Game.Instance.PlayerSubscriptions.Add(subscription.PackId, subscription);
                    }
                    else
                    {
                        Game.Instance.PlayerSubscriptions[subscription.PackId] = subscription;
                    }

                    // Expiry is judged against UTC shifted by Game.Instance.TimeOffset. An expired
                    // subscription has its perks removed, and a current one has them added.
                    DateTime currentDateTime = DateTime.UtcNow + Game.Instance.TimeOffset;
                    if (subscription.ExpireDate < currentDateTime)
                    {
                        Game.Instance.Perks.Remove(subscription.PerksJsonArray);
                    }
                    else
                    {
                        Game.Instance.Perks.Add(subscription.PerksJsonArray);
                    }

                    Instance.uiScripts.uiSubscriptionIndicator.CheckForActiveSubscriptions();
                }));
            });

        m_RequestManager.On("onRefreshStorePacks", (data) =>
            {
                Game.Instance.StorePacks = new JSONArray();
                // The payload must be a JSONArray, or the cast throws InvalidCastException. The
                // store refresh runs inline in the callback rather than through ScheduleTask.
                Game.Instance.StorePacks = (JSONArray)data;
                Instance.RefreshStorePacks();
            });

        m_RequestManager.On("onPeaceShieldExpired", (data) =>
        {
            // Every peace-shield booster is removed at once in the callback, with no view refresh.
            Game.Instance.ActiveBoosts.RemoveAll(x => x.IsPeaceShield());
        });
    }
}
