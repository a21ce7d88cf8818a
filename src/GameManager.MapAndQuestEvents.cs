/*
 * Registers server-event handlers that keep the client's world map, marches, incoming attacks and
 * quest lists in step with pushed JSON messages. DefineGameEventDelegatesMap covers tile, zone,
 * march, gathering and battle events, and DefineGameEventDelegatesQuests covers quest completion,
 * quest lists, quest timers and event counters. Each handler is a delegate registered on
 * m_RequestManager by event name. Most handlers read fields from the JSON straight away and wrap
 * the work that touches caches, UI, PlayerPrefs or metrics in a Task passed to ScheduleTask. Both
 * Define methods must run before the matching events arrive, or those events have no handler.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using Holoville.HOTween;
using Holoville.HOTween.Core;
using I2.Loc;

#pragma warning disable 414
public partial class GameManager : MonoBehaviour
{
    #region Methods

    #region Game events
    /// <summary>
    /// Binds every map and combat event name to its handler; it only registers delegates and
    /// changes no state until an event fires.
    /// </summary>
    public void DefineGameEventDelegatesMap()
    {
        // The gathering refresh event gets an empty handler, so the message is received and then
        // ignored.
        m_RequestManager.On("onRefreshGathering", delegate (SimpleJson.JSONNode content)
        {
        });

        // One tile message can carry several sections (castle, wonder, resource, gathering,
        // monster, emptyTile); each is checked on its own, so a single message may schedule
        // several tasks.
        m_RequestManager.On("onRefreshTile", delegate (SimpleJson.JSONNode content)
        {
            object castleObj, wonderObj, resourceObj, gatheringObj, monsterObj, typeObj, noKingdomObj;

            // Castle and wonder sections are taken as soon as the key exists, while the resource,
            // gathering and monster sections below must also have child nodes to be used.
            if (content.TryGetValue("castle", out castleObj))
            {
                var detailsCastle = (SimpleJson.JSONNode)castleObj;

                ScheduleTask(new Task(delegate ()
                {
                    // Update-or-insert: when UpdateMapCacheResource returns false for the castle
                    // type, a new CastleCacheResource is built from the same JSON and added to the
                    // cache.
                    if (!CellSubscriptionManager.UpdateMapCacheResource(detailsCastle, typeof(CastleCacheResource)))
                    {
                        CastleCacheResource tile = new CastleCacheResource(detailsCastle);
                        CellSubscriptionManager.AddMapCacheResource(tile);
                    }
                }));
            }

            if (content.TryGetValue("wonder", out wonderObj))
            {
                var detailsWonder = (SimpleJson.JSONNode)wonderObj;

                ScheduleTask(new Task(delegate ()
                {
                    // Same update-or-insert rule as for castles, keyed on WonderCacheResource.
                    if (!CellSubscriptionManager.UpdateMapCacheResource(detailsWonder, typeof(WonderCacheResource)))
                    {
                        WonderCacheResource mapWonderResource = new WonderCacheResource(detailsWonder);
                        CellSubscriptionManager.AddMapCacheResource(mapWonderResource);
                    }
                }));
            }

            // The "resource" section maps to GatherPointCacheResource, not to
            // GatheringCacheResource; an empty node is skipped.
            if (content.TryGetValue("resource", out resourceObj) && ConvertJson.HasChildNodes(resourceObj))
            {
                var detailsGathering = (SimpleJson.JSONNode)resourceObj;

                ScheduleTask(new Task(delegate ()
                {
                    // Update-or-insert for a gather point; a false result means a fresh entry is
                    // added.
                    if (!CellSubscriptionManager.UpdateMapCacheResource(detailsGathering, typeof(GatherPointCacheResource)))
                    {
                        GatherPointCacheResource tile = new GatherPointCacheResource(detailsGathering);
                        CellSubscriptionManager.AddMapCacheResource(tile);
                    }
                }));
            }

            // The "gathering" section is a separate cache type from "resource"; an empty node is
            // skipped here too.
            if (content.TryGetValue("gathering", out gatheringObj) && ConvertJson.HasChildNodes(gatheringObj))
            {
                var detailsGathering = (SimpleJson.JSONNode)gatheringObj;

                ScheduleTask(new Task(delegate ()
                {
                    // Update-or-insert for a gathering entry, using the same pattern as the
                    // sections above.
                    if (!CellSubscriptionManager.UpdateMapCacheResource(detailsGathering, typeof(GatheringCacheResource)))
                    {
                        GatheringCacheResource gatheringCache = new GatheringCacheResource(detailsGathering);
                        CellSubscriptionManager.AddMapCacheResource(gatheringCache);
                    }
                }));
            }

            // This branch only runs when the message's "type" is the text "monster" and the
            // onboarding flag is true, and it records where that monster spawned.
            if (content.TryGetValue("type", out typeObj) && (ConvertJson.ToString(typeObj) == "monster"))
            {
                // Coordinates default to 0, so a missing key leaves 0 in both PlayerPrefs and the
                // grid lookup; for example, x=12 and y=7 with no k resolve through kingdom 0.
                int x = 0;
                int y = 0;
                int k = 0;

                if (content.TryGetValue("onboarding", out monsterObj) && ConvertJson.ToBoolean(monsterObj))
                {
                    // Each coordinate goes into its own local before the PlayerPrefs write is
                    // scheduled, so the deferred lambda stores the parsed value.
                    if (content.TryGetValue("x", out monsterObj))
                    {
                        x = ConvertJson.ToInt32(monsterObj);
                        ScheduleTask(new Task(delegate ()
                        {
                            PlayerPrefs.SetInt("OnboardingMonsterSpanedX", x);
                        }));
                    }

                    if (content.TryGetValue("y", out monsterObj))
                    {
                        y = ConvertJson.ToInt32(monsterObj);
                        ScheduleTask(new Task(delegate ()
                        {
                            PlayerPrefs.SetInt("OnboardingMonsterSpanedY", y);
                        }));
                    }

                    if (content.TryGetValue("k", out monsterObj))
                    {
                        k = ConvertJson.ToInt32(monsterObj);
                        ScheduleTask(new Task(delegate ()
                        {
                            PlayerPrefs.SetInt("OnboardingMonsterSpanedK", k);
                        }));
                    }

                    // Unlike the PlayerPrefs writes, this assignment runs inside the handler
                    // itself, using whatever x, y and k were parsed (zeros for missing keys).
                    Game.Instance.ClosestLowLevelMonsterPosition = Game.Instance.Kingdoms.GetGridPositionFromRealKingdom(x, y, k);
                }
            }

            // The monster tile section is independent of the onboarding block above; it is used
            // whenever it has child nodes.
            if (content.TryGetValue("monster", out monsterObj) && ConvertJson.HasChildNodes(monsterObj))
            {
                var detailsMonster = (SimpleJson.JSONNode)monsterObj;

                ScheduleTask(new Task(delegate ()
                {
                    // Update-or-insert for a monster tile, keyed on MonsterCacheResource.
                    if (!CellSubscriptionManager.UpdateMapCacheResource(detailsMonster, typeof(MonsterCacheResource)))
                    {
                        MonsterCacheResource tile = new MonsterCacheResource(detailsMonster);
                        CellSubscriptionManager.AddMapCacheResource(tile);
                    }
                }));
            }

            // An emptyTile section clears a grid cell: the cached resource at that position is
            // dropped and the cell's terrain sprite is redrawn.
            if (content.TryGetValue("emptyTile", out noKingdomObj) && ConvertJson.HasChildNodes(noKingdomObj))
            {
                // Coordinates start at -1, so a missing key yields -1; for example, {"x":5} with
                // no y produces grid position (5, -1).
                int x = -1;
                int y = -1;

                var emptyTileJson = (SimpleJson.JSONNode)noKingdomObj;

                object posObj;

                if (emptyTileJson.TryGetValue("x", out posObj))
                {
                    x = ConvertJson.ToInt32(posObj);
                }

                if (emptyTileJson.TryGetValue("y", out posObj))
                {
                    y = ConvertJson.ToInt32(posObj);
                }

                ScheduleTask(new Task(delegate ()
                {
                    Vector2 gridPosition = new Vector2(x, y);
                    // The cache entry is removed first, so the tile is redrawn from terrain data
                    // and not from the stale resource.
                    CellSubscriptionManager.RemoveMapCacheResourceFromGridPosition(gridPosition);

                    WorldTile wt = KingdomGridHandler.Instance.GetWorldTile(gridPosition);

                    // A position with no loaded WorldTile only loses its cache entry, and no
                    // sprite update is made.
                    if (wt != null)
                    {
                        // The sprite type comes from MapTerrainTile for the same grid position and
                        // is cast to KingdomTileResource.TileSpriteType before SetTile is called
                        // with false.
                        KingdomGridHandler.SetTile(wt.GetGridPosition(), wt, (KingdomTileResource.TileSpriteType)MapTerrainTile.GetSpriteTileType(gridPosition), false);
                    }
                }));
            }             
        });

        // Zone subscription responses fill the map cache in bulk with castles, marches, gather
        // points, gatherings, monsters and wonders, plus an optional single march refresh.
        m_RequestManager.On("onMap", delegate (SimpleJson.JSONNode content)
        {
            object zoneSubscribeObj;

            // The onboarding counter goes up inside the handler itself, before the scheduled
            // parsing, once per onMap message while onboarding is active.
            if (isOnboardingActive)
            {
                onboardingCellsSubscriptionNr++;
            }

            ScheduleTask(new Task(delegate ()
            {
                if (content.TryGetValue("zoneSubscribe", out zoneSubscribeObj))
                {
                    object castlesObj, resourcesObj, gatheringsObj, monstersObj, wondersObj;
                    
                    // The zone payload is read with an "as" cast, so json is null when
                    // zoneSubscribe is not a JSONNode.
                    var json = zoneSubscribeObj as SimpleJson.JSONNode;

                    // The full zone payload is written to the console only in debug builds.
                    if (Debug.isDebugBuild)
                    {
                        Console.WriteLine(Environment.NewLine + "[XXX] Zone subscribe event: " + json.ToString());
                    }

                    // Castles are added without an update-first check or a child-node check,
                    // unlike the single-tile handler; every array element becomes a new cache
                    // entry.
                    if (json.TryGetValue("castles", out castlesObj))
                    {
                        var dataArray = (SimpleJson.JSONArray)castlesObj;

                        dataArray.ForEach(delegate (SimpleJson.JSONNode dataObject)
                        {
                            var detailsCastle = dataObject;
                            CastleCacheResource cachedCastle = new CastleCacheResource(detailsCastle);
                            CellSubscriptionManager.AddMapCacheResource(cachedCastle);
                        });
                    }

                    // Marches in a zone payload go to MarchManager and not to the map cache; an
                    // empty array is skipped.
                    if (json.TryGetValue("marches", out resourcesObj) && ConvertJson.HasChildNodes(resourcesObj))
                    {
                        var dataArray = (SimpleJson.JSONArray)resourcesObj;

                        dataArray.ForEach(delegate (SimpleJson.JSONNode dataObject)
                        {
                            var detailsMarches = dataObject;
                            MarchManager.Instance.AddMarch(detailsMarches);
                        });
                    }

                    // The "resources" array maps to GatherPointCacheResource, matching the
                    // "resource" section of the tile refresh.
                    if (json.TryGetValue("resources", out resourcesObj) && ConvertJson.HasChildNodes(resourcesObj))
                    {
                        var dataArray = (SimpleJson.JSONArray)resourcesObj;

                        dataArray.ForEach(delegate (SimpleJson.JSONNode dataObject)
                        {
                            var detailsResource = dataObject;
                            GatherPointCacheResource cachedResource = new GatherPointCacheResource(detailsResource);
                            CellSubscriptionManager.AddMapCacheResource(cachedResource);
                        });
                    }

                    // Each gathering element is turned into a GatheringCacheResource and added.
                    if (json.TryGetValue("gatherings", out gatheringsObj) && ConvertJson.HasChildNodes(gatheringsObj))
                    {
                        var dataArray = (SimpleJson.JSONArray)gatheringsObj;

                        dataArray.ForEach(delegate (SimpleJson.JSONNode dataObject)
                        {
                            var detailsGathering = dataObject;
                            GatheringCacheResource cachedGathering = new GatheringCacheResource(detailsGathering);
                            CellSubscriptionManager.AddMapCacheResource(cachedGathering);
                        });
                    }

                    // Each monster element is turned into a MonsterCacheResource and added.
                    if (json.TryGetValue("monsters", out monstersObj) && ConvertJson.HasChildNodes(monstersObj))
                    {
                        var dataArray = (SimpleJson.JSONArray)monstersObj;

                        dataArray.ForEach(delegate (SimpleJson.JSONNode dataObject)
                        {
                            var detailsMonster = dataObject;
                            MonsterCacheResource cachedMonster = new MonsterCacheResource(detailsMonster);
                            CellSubscriptionManager.AddMapCacheResource(cachedMonster);
                        });
                    }

                    // Each wonder element is turned into a WonderCacheResource and added.
                    if (json.TryGetValue("wonders", out wondersObj) && ConvertJson.HasChildNodes(wondersObj))
                    {
                        var dataArray = (SimpleJson.JSONArray)wondersObj;

                        dataArray.ForEach(delegate (SimpleJson.JSONNode dataObject)
                        {
                            var detailsWonder = dataObject;
                            WonderCacheResource mapWonderResource = new WonderCacheResource(detailsWonder);
                            CellSubscriptionManager.AddMapCacheResource(mapWonderResource);
                        });
                    }
                }

                // The same out variable is reused to read refreshMarch, which can be present
                // whether or not zoneSubscribe was.
                if (content.TryGetValue("refreshMarch", out zoneSubscribeObj))
                {
                    var json = zoneSubscribeObj;

                    var dataObjectJson = (SimpleJson.JSONNode)json;

                    // This schedules a further task from inside the already scheduled one, so
                    // AddMarch runs as its own task.
                    ScheduleTask(new Task(delegate()
                    {
                        MarchManager.Instance.AddMarch(dataObjectJson);
                    }));
                }
            }));
        });

        // Stores the level of the last killed monster directly, without scheduling; a message with
        // no "level" key leaves the old value.
        m_RequestManager.On("onRefreshKilledMonster", delegate (SimpleJson.JSONNode data)
        {
            var json = data;

            object levelObj;
            if (json.TryGetValue("level", out levelObj))
            {
                Game.Instance.Monsters.LastKilledMonsterLevel = ConvertJson.ToInt32((SimpleJson.JSONNode)levelObj);
            }
        });

        // A march update either ends a march (time_left at or below zero) or adds or refreshes its
        // info.
        m_RequestManager.On("onRefreshMarch", delegate (SimpleJson.JSONNode data)
        {
            var responseBody = data;

            ScheduleTask(new Task(delegate ()
            {
                var responseBodyJson = (SimpleJson.JSONNode)responseBody;

                object idObj, timeLeftObj;

                // Both values default to 0, so a message with no time_left counts as a finished
                // march, and one with no id matches timers with MarchID 0.
                ulong marchId = 0;
                int timeLeft = 0;

                if (responseBodyJson.TryGetValue("id", out idObj))
                {
                    marchId = ConvertJson.To_UInt64(idObj);
                }

                if (responseBodyJson.TryGetValue("time_left", out timeLeftObj))
                {
                    timeLeft = ConvertJson.ToInt32(timeLeftObj);
                }

                if (timeLeft <= 0) // => march is over
                {
                    if (m_GameInstance.MarchTimers != null)
                    {
                        // Every MarchTimer with this id is zeroed, not just the first one, and
                        // null entries in the list are skipped.
                        foreach (MarchTimer marchTimer in m_GameInstance.MarchTimers)
                        {
                            if (marchTimer != null && marchTimer.MarchID == marchId)
                            {
                                //  Trigger the march
                                marchTimer.TimeLeft = 0;
                            }
                        }
                    }
                    // The march info is removed after the timers are zeroed, whether or not any
                    // timer matched.
                    RemovePlayerMarchInfo(marchId);
                }
                else
                {
                    // A running march passes the raw JSON on to AddPlayerMarchInfo.
                    AddPlayerMarchInfo(responseBody);
                }

            }));
        });

        // An incoming attack march is inserted into m_PlayerIncomingMarches, or an existing entry
        // with the same Id is updated.
        m_RequestManager.On("onRefreshIncomingMarch", delegate (SimpleJson.JSONNode data)
        {
            ScheduleTask(new Task(delegate ()
            {
                // The ongoing-attack sound plays on every incoming-march message, including
                // updates to marches already listed.
                SoundManager.Instance.PlayOngoingAttackSound();

                // An IncomingMarch is built first just to read its Id; it is only added when no
                // listed march shares that Id.
                var newIncomingMarch = new IncomingMarch(data);

                bool marchExists = false;

                foreach (var incomingMarch in m_PlayerIncomingMarches)
                {
                    if (incomingMarch.Id == newIncomingMarch.Id)
                    {
                        marchExists = true;
                        // The matching entry is refreshed from the raw JSON and the search stops,
                        // so only the first match is updated.
                        incomingMarch.UpdateObject(data);
                        break;
                    }
                }

                if (!marchExists)
                {
                    m_PlayerIncomingMarches.Add(newIncomingMarch);
                }

                // The incoming-march button is shown only when the player has a watchtower; this
                // handler shows it but never hides it.
                if ((m_PlayerIncomingMarches.Count > 0) && Game.Instance.hasWatchtowerBuilding)
                {
                    NGUITools.SetActive(uiComponents.incomingMarchButton, true);
                }

                // Subscribers to UpdateIncomingMarches are notified after the list has changed,
                // and the null check covers the case of no subscribers.
                if (UpdateIncomingMarches != null)
                {
                    UpdateIncomingMarches();
                }                        
            }));
        });

        // A finished incoming march is removed by Id; RemoveAll drops every entry with that Id,
        // and nothing happens if none match.
        m_RequestManager.On("onFinishIncomingMarch", delegate (SimpleJson.JSONNode data)
        {
            ScheduleTask(new Task(delegate ()
            {
                var marchFinished = new IncomingMarch(data);

                m_PlayerIncomingMarches.RemoveAll(x => x.Id == marchFinished.Id);

                if (UpdateIncomingMarches != null)
                {
                    UpdateIncomingMarches();
                }
            }));
        });            

        // A gathering start passes the raw JSON to AddPlayerGatheringInfo inside a scheduled task.
        m_RequestManager.On("onStartGathering", delegate (SimpleJson.JSONNode data)
        {
            var responseBody = data;
            
            ScheduleTask(new Task(delegate()
            {
                AddPlayerGatheringInfo(responseBody);
            }));
        });

        // The gathering id is parsed inside the handler, and only the removal and view refresh are
        // scheduled.
        m_RequestManager.On("onFinishGathering", delegate (SimpleJson.JSONNode data)
        {
            var body = data;
            {
                var bodyJson = (SimpleJson.JSONNode)body;

                // A message with no gatheringId key removes the gathering with id 0.
                ulong gatheringId = 0;

                object gatherIdObj;

                if (bodyJson.TryGetValue("gatheringId", out gatherIdObj))
                {
                    gatheringId = ConvertJson.To_UInt64(gatherIdObj);
                }

                ScheduleTask(new Task(delegate ()
                {
                    // The gathering info is removed before UpdateActiveMarchesViews fires, so
                    // views redraw from the updated list.
                    RemovePlayerGatheringInfo(gatheringId);

                    if (UpdateActiveMarchesViews != null)
                    {
                        UpdateActiveMarchesViews();
                    }                    
                }));
            }
        });

        // Battle results are parsed into attacker and defender figures, then logged to metrics
        // and, for a defended city, shown with a colour flash.
        m_RequestManager.On("onFinishAttack", delegate (SimpleJson.JSONNode dataInit)
        {
            object winnerObj = null;
            object keysObj = dataInit;
            SimpleJson.JSONNode json = null;
            {
                json = (SimpleJson.JSONNode)keysObj;

                // Every figure defaults to 0 and winner to an empty string, so missing fields flow
                // into the metrics calls as zeros.
                int idAttacker = 0;
                int troopsLostAmountAttacker = 0;

                int idDeffender = 0;
                int troopsLostAmountDeffender = 0;

                string winner = string.Empty;
                int powerLostAttacker = 0;
                int powerLostDefender = 0;

                if (json.TryGetValue("winner", out winnerObj) && ConvertJson.HasChildNodes(winnerObj))
                {
                    winner = ConvertJson.ToString(winnerObj);
                }

                // The attacker's id, troops lost and power lost are read only when the attacker
                // node has children.
                if (json.TryGetValue("attacker", out winnerObj) && ConvertJson.HasChildNodes(winnerObj))
                {
                    var attacker = (SimpleJson.JSONNode)winnerObj;

                    object attackerObj;

                    if (attacker.TryGetValue("id", out attackerObj))
                    {
                        idAttacker = ConvertJson.ToInt32(attackerObj);
                    }

                    if (attacker.TryGetValue("troopsLostAmount", out attackerObj))
                    {
                        troopsLostAmountAttacker = ConvertJson.ToInt32(attackerObj);
                    }

                    if (attacker.TryGetValue("powerLost", out attackerObj))
                    {
                        powerLostAttacker = ConvertJson.ToInt32(attackerObj);
                    }
                }

                // The defender block mirrors the attacker block with the same three keys.
                if (json.TryGetValue("defender", out winnerObj) && ConvertJson.HasChildNodes(winnerObj))
                {
                    var defender = (SimpleJson.JSONNode)winnerObj;

                    object defenderObj;

                    if (defender.TryGetValue("id", out defenderObj))
                    {
                        idDeffender = ConvertJson.ToInt32(defenderObj);
                    }

                    if (defender.TryGetValue("troopsLostAmount", out defenderObj))
                    {
                        troopsLostAmountDeffender = ConvertJson.ToInt32(defenderObj);
                    }

                    if (defender.TryGetValue("powerLost", out defenderObj))
                    {
                        powerLostDefender = ConvertJson.ToInt32(defenderObj);
                    }
                }

                ScheduleTask(new Task(delegate() 
                {
                    // The attacker test comes first, so if the user's id matches both sides only
                    // the offensive result is logged.
                    if (idAttacker == Game.Instance.User.Id)
                    {
                        // For the attacker, "attacker" means Win, "defender" means Lost, and any
                        // other winner text stays Draw.
                        MetricsManagerHandler.AttackResult result = MetricsManagerHandler.AttackResult.Draw;

                        if (winner.Equals("attacker"))
                        {
                            result = MetricsManagerHandler.AttackResult.Win;
                        }

                        if (winner.Equals("defender"))
                        {
                            result = MetricsManagerHandler.AttackResult.Lost;
                        }

                        MetricsManagerHandler.Log_AttackOffensive(result, troopsLostAmountAttacker, powerLostAttacker);
                    }
                    else if (idDeffender == Game.Instance.User.Id)
                    {
                        // For the defender the result is set to Lost before checking, so a winner
                        // text that is neither side is logged as Lost, not Draw.
                        MetricsManagerHandler.AttackResult result = MetricsManagerHandler.AttackResult.Draw;

                        result = MetricsManagerHandler.AttackResult.Lost;

                        if (winner.Equals("defender"))
                        {
                            result = MetricsManagerHandler.AttackResult.Win;
                        }

                        if (winner.Equals("attacker"))
                        {
                            result = MetricsManagerHandler.AttackResult.Lost;
                        }

                        MetricsManagerHandler.Log_AttackDefensive(result, troopsLostAmountDeffender, powerLostDefender);
                    }
                }));

                // A second, separate task flashes the city background when the user was the
                // defender, whatever the result.
                ScheduleTask(new Task(delegate()
                {
                    if (idDeffender == Game.Instance.User.Id)
                    {
                        // The sprite is found by the name "City View Background" under the city
                        // scroll view's transform.
                        var citySprite = Utils.GetTransform("City View Background", uiComponents.cityScrollView.transform).GetComponent<UI2DSprite>();
                        // One loop tweens to red then back to white at 0.3 each; with three loops
                        // the flash takes 1.8 in total.
                        var sequence = new Sequence();
                        sequence.Append(HOTween.To(citySprite, 0.3f, new TweenParms().Prop("color", Color.red)));
                        sequence.Append(HOTween.To(citySprite, 0.3f, new TweenParms().Prop("color", Color.white)));
                        sequence.loops = 3;
                        sequence.Play();
                    }
                }));
            }
        });
    }
    #endregion

    #region Quests
    /// <summary>
    /// Binds quest-related events: single quest completion, daily, alliance and VIP quest lists and
    /// timers, city quest refreshes, and event counter updates.
    /// </summary>
    public void DefineGameEventDelegatesQuests()
    {
        // A completed quest is logged to metrics and shown as a notification, and some quest ids
        // also trigger achievements or prompts.
        m_RequestManager.On("onQuestCompleted", delegate (SimpleJson.JSONNode data)
        {
            object mObj = data;
            var responseBodyJson = (SimpleJson.JSONNode)mObj;

            // A message with no quest_id is ignored entirely, with no metrics log and no
            // notification.
            if (responseBodyJson.TryGetValue("quest_id", out mObj))
            {
                int quest_ID = ConvertJson.ToInt32(mObj);

                ScheduleTask(new Task(delegate ()
                {
                    MetricsManagerHandler.Log_QuestCompleted("Recommended Quests", quest_ID);

                    // The notification body is the quest's short description from CityQuest,
                    // looked up by the same id.
                    UINotification.Instance.Show(ScriptLocalization.CompletedQuest, CityQuest.GetShortDescription(quest_ID), "quests_icon");

                    // Only the listed ids do anything more; any other id falls through to default
                    // and takes no further action.
                    switch (quest_ID)
                    {
                        case 31:
                            Instance.UnlockAchievement("ACHIEVEMENT_ID_BUILDING_UP");
                            break;
                        case 47:
                            Instance.UnlockAchievement("ACHIEVEMENT_ID_WALLED_CASTLE");
                            break;
                        case 48:
                            
                            // Several ids (48, 151, 194, 411, 103) open the rate prompt, and each
                            // is gated on shouldShowRateMyApp.
                            if(shouldShowRateMyApp)
                            {
                                Instance.RateMyAppNativePopUp();
                            }

                            break;
                        case 55:
                            Instance.UnlockAchievement("ACHIEVEMENT_ID_SUPPORTING_YOUR_INDUSTRY");
                            break;
                        case 120:
                            Instance.UnlockAchievement("ACHIEVEMENT_ID_RESEARCH_GLORY");
                            break;
                        case 147:
                            Instance.UnlockAchievement("ACHIEVEMENT_ID_READY_FOR_COMMAND");
                            break;
                        case 151:
                            if (shouldShowRateMyApp)
                            {
                                Instance.RateMyAppNativePopUp();
                            }

                            break;
                        case 194:
                            if (shouldShowRateMyApp)
                            {
                                Instance.RateMyAppNativePopUp();
                            }

                            break;
                        case 411:
                            if (shouldShowRateMyApp)
                            {
                                Instance.RateMyAppNativePopUp();
                            }

                            break;
                        case 578:
                            Instance.UnlockAchievement("ACHIEVEMENT_ID_BUST_A_BANDIT");
                            break;
                        case 645:
                            Instance.UnlockAchievement("ACHIEVEMENT_ID_SOCIAL_NETWORKING");
                            break;
                        case 509:
                            Instance.UnlockAchievement("ACHIEVEMENT_ID_TOTAL_ANNIHILATION");
                            break;
                        case 103:
                            if (shouldShowRateMyApp)
                            {
                                Instance.RateMyAppNativePopUp();
                            }

                            break;
                        case 14:
                            // The Google Play modal path runs only when the player is not socially
                            // authenticated and the deploy store is Google Play.
                            if (!Instance.isSocialAuthenticated && StoresExtensions.IsGooglePlay(IAPSettings.Instance.DeployStore))
                            {
                                // The Timer's callback shows the Google Play modal through
                                // UIModal, and the timer is driven as a coroutine on this
                                // MonoBehaviour.
                                var timer = new Timer(5, false, () =>
                                {
                                    UIModal.Instance.Show(Instance.uiModals.GooglePlayModal.gameObject, 0.0f, true);
                                });
                                StartCoroutine(timer.Start());
                                timer.Stop();
                            }
                            break;
                        default:
                            break;
                    }
                }));
            }
        }
        );

        // Replaces the daily quest list with the pushed array; the list is cleared and rebuilt
        // inside the handler, and only the change notification is scheduled.
        m_RequestManager.On("onRefreshDailyQuests", delegate (SimpleJson.JSONNode data)
        {
            var responseBodyJson = (SimpleJson.JSONArray)data;
            dailyQuests.Clear();
            dateForDailyQuestsRefresh.AddHours(6);

            // Entries are added in array order, one DailyQuest per element, so an empty array
            // leaves the list empty.
            responseBodyJson.ForEach(delegate (SimpleJson.JSONNode dataObject)
            {
                dailyQuests.Add(new DailyQuest(dataObject));
            });

            // UpdateDailyQuests fires from a scheduled task after the list has been rebuilt.
            ScheduleTask(new Task(delegate ()
            {
                if (UpdateDailyQuests != null)
                {
                    UpdateDailyQuests();
                }
            }));
        });

        // Alliance quests follow the same clear-and-rebuild pattern as daily quests.
        m_RequestManager.On("onRefreshAllianceQuests", delegate (SimpleJson.JSONNode data)
        {
            var responseBodyJson = (SimpleJson.JSONArray)data;
            allianceQuests.Clear();
            dateForAllianceQuestsRefresh.AddHours(6);

            responseBodyJson.ForEach(delegate (SimpleJson.JSONNode dataObject)
            {
                allianceQuests.Add(new AllianceQuest(dataObject));
            });

            ScheduleTask(new Task(delegate ()
            {
                if (UpdateAllianceQuests != null)
                {
                    UpdateAllianceQuests();
                }
            }));
        });

        // VIP quests are rebuilt as AllianceQuest objects, which is why the VIP completion handler
        // below compares against AllianceQuest.Status.
        m_RequestManager.On("onRefreshVipQuests", delegate (SimpleJson.JSONNode data)
        {
            var responseBodyJson = (SimpleJson.JSONArray)data;
            vipQuests.Clear();
            dateForVipQuestsRefresh.AddHours(6);

            responseBodyJson.ForEach(delegate (SimpleJson.JSONNode dataObject)
            {
                vipQuests.Add(new AllianceQuest(dataObject));
            });

            ScheduleTask(new Task(delegate ()
            {
                if (UpdateVipQuests != null)
                {
                    UpdateVipQuests();
                }
            }));
        });

        // A new daily quest timer is stored through SetDailyQuestTimer, and the in-progress flag
        // is derived from the stored timer's TimeLeft.
        m_RequestManager.On("onRefreshDailyQuestsTimer", delegate(SimpleJson.JSONNode data)
        {
            var dailyQuestJson = data;
            {
                ScheduleTask(new Task(delegate ()
                {
                    SetDailyQuestTimer(new DailyQuestTimer(dailyQuestJson));

                    // The check reads the timer back from m_GameInstance, so it depends on
                    // SetDailyQuestTimer storing it there; TimeLeft 0 or less means no daily quest
                    // is running.
                    if (m_GameInstance.DailyQuestTimer.TimeLeft <= 0)
                    {
                        isDailyQuestInProgress = false;
                    }
                    else
                    {
                        isDailyQuestInProgress = true;
                    }
                    
                    if (UpdateDailyQuests != null)
                    {
                        UpdateDailyQuests();
                    }                        
                }));
            }
        });

        // Same timer pattern for alliance quests: store the timer, set the flag from TimeLeft,
        // then notify subscribers.
        m_RequestManager.On("onRefreshAllianceQuestsTimer", delegate (SimpleJson.JSONNode data)
        {
            var allianceQuestJson = data;
            {
                ScheduleTask(new Task(delegate ()
                {
                    SetAllianceQuestTimer(new AllianceQuestTimer(allianceQuestJson));

                    // A TimeLeft of 0 or less clears isAllianceQuestInProgress, and any positive
                    // value sets it.
                    if (m_GameInstance.AllianceQuestTimer.TimeLeft <= 0)
                    {
                        isAllianceQuestInProgress = false;
                    }
                    else
                    {
                        isAllianceQuestInProgress = true;
                    }

                    if (UpdateAllianceQuests != null)
                    {
                        UpdateAllianceQuests();
                    }
                }));
            }
        });

        // Same timer pattern for VIP quests.
        m_RequestManager.On("onRefreshVipQuestsTimer", delegate (SimpleJson.JSONNode data)
        {
            var vipQuestJson = data;
            {
                ScheduleTask(new Task(delegate ()
                {
                    SetVipQuestTimer(new VipQuestTimer(vipQuestJson));

                    // A TimeLeft of 0 or less clears isVipQuestInProgress, and any positive value
                    // sets it.
                    if (m_GameInstance.VipQuestTimer.TimeLeft <= 0)
                    {
                        isVipQuestInProgress = false;
                    }
                    else
                    {
                        isVipQuestInProgress = true;
                    }

                    if (UpdateVipQuests != null)
                    {
                        UpdateVipQuests();
                    }
                }));
            }
        });

        // Daily quest completion ignores the payload and marks every Started daily quest as
        // Completed, not just one.
        m_RequestManager.On("onDailyQuestCompleted", delegate (SimpleJson.JSONNode data)
        {
            ScheduleTask(new Task(delegate ()
            {
                foreach (var quest in dailyQuests)
                {
                    if (quest.QuestStatus == DailyQuest.Status.Started)
                    {
                        quest.QuestStatus = DailyQuest.Status.Completed;
                    }
                }

                // The in-progress flag is cleared after the statuses change and before subscribers
                // are notified, so listeners see a consistent state.
                isDailyQuestInProgress = false;

                if (UpdateDailyQuests != null)
                {
                    UpdateDailyQuests();
                }
                
                UINotification.Instance.Show(ScriptLocalization.DailyQuestFinishedNotificationTitle, ScriptLocalization.DailyQuestFinishedNotificationDescription, "quests_icon");
                
                // The completed and available city quest lists are recalculated after the
                // notification is shown.
                UpdateAllCompletedQuests();
                UpdateAllAvailableQuests();
            }));
        });

        // Alliance quest completion mirrors the daily version: every Started entry becomes
        // Completed, the flag is cleared, then subscribers, a notification and the quest
        // recalculation follow.
        m_RequestManager.On("onAllianceQuestCompleted", delegate (SimpleJson.JSONNode data)
        {
            ScheduleTask(new Task(delegate ()
            {
                foreach (var quest in allianceQuests)
                {
                    if (quest.QuestStatus == AllianceQuest.Status.Started)
                    {
                        quest.QuestStatus = AllianceQuest.Status.Completed;
                    }
                }

                isAllianceQuestInProgress = false;

                if (UpdateAllianceQuests != null)
                {
                    UpdateAllianceQuests();
                }
                
                UINotification.Instance.Show(ScriptLocalization.AllianceQuestFinishedNotificationTitle, ScriptLocalization.AllianceQuestFinishedNotificationDescription, "quests_icon");

                UpdateAllCompletedQuests();
                UpdateAllAvailableQuests();
            }));
        });

        // VIP quest completion uses the same steps over vipQuests, with AllianceQuest status
        // values.
        m_RequestManager.On("onVipQuestCompleted", delegate (SimpleJson.JSONNode data)
        {
            ScheduleTask(new Task(delegate ()
            {
                foreach (var quest in vipQuests)
                {
                    if (quest.QuestStatus == AllianceQuest.Status.Started)
                    {
                        quest.QuestStatus = AllianceQuest.Status.Completed;
                    }
                }

                isVipQuestInProgress = false;

                if (UpdateVipQuests != null)
                {
                    UpdateVipQuests();
                }
                
                UINotification.Instance.Show(ScriptLocalization.VipQuestFinishedNotificationTitle, ScriptLocalization.VipQuestFinishedNotificationDescription, "quests_icon");

                UpdateAllCompletedQuests();
                UpdateAllAvailableQuests();
            }));
        });

        // City quests are replaced from the "quests" node; a message without that key changes
        // nothing.
        m_RequestManager.On("onRefreshQuests", delegate (SimpleJson.JSONNode data)
        {
            var content = data;
            var json = (SimpleJson.JSONNode)content;

            object questsObj;
            
            if (json.TryGetValue("quests", out questsObj))
            {
                var questsJson = (SimpleJson.JSONNode)questsObj;

                // SetCityQuests runs inside the handler, so the quest data is already updated
                // before the scheduled UI work reads it.
                SetCityQuests(questsJson);

                ScheduleTask(new Task(delegate ()
                {
                    UpdateAllCompletedQuests();
                    UpdateAllAvailableQuests();
                    // The quest windows are refreshed through the IUpdateQuestsWindows coroutine
                    // after the completed and available lists are recalculated.
                    StartCoroutine(IUpdateQuestsWindows());
                }));
            }
        });

        // Walks an array of event entries and reads eventId, questId and eventCounter from each
        // one.
        m_RequestManager.On("onRefreshGoogleEvent", delegate (SimpleJson.JSONNode data)
        {
            object mObj;
            var responseBody = data;            
            // The payload is read with an "as" cast, so eventsJson is null when the data is not a
            // JSONArray.
            var eventsJson = responseBody as SimpleJson.JSONArray;

            // The seen-id list is local to this message, so duplicates are only detected within
            // one payload, not across messages.
            List<string> m_UpdatedEventsIds = new List<string>();

            eventsJson.ForEach(delegate (SimpleJson.JSONNode node)
            {
                string questID = string.Empty;
                string eventID = string.Empty;

                // Missing keys leave empty ids and a counter of 0; several entries without eventId
                // all share the empty id, so only the first of them gets through.
                int eventCounter = 0;

                if (node.TryGetValue("eventId", out mObj))
                {
                    eventID = ConvertJson.ToString(mObj);
                }

                if (node.TryGetValue("questId", out mObj))
                {
                    questID = ConvertJson.ToString(mObj);
                }

                if (node.TryGetValue("eventCounter", out mObj))
                {
                    eventCounter = ConvertJson.ToInt32(mObj);
                }

                // Returning from the ForEach delegate skips only the current node, and the walk
                // continues with the next one.
                if (m_UpdatedEventsIds.Contains(eventID))
                {
                    return;
                }

                m_UpdatedEventsIds.Add(eventID);
            });
        });
    }
    #endregion
    #endregion
}
