/*
 * Runs the start-up load: one server request, then the results are copied into game state and the
 * UI. GetInitData is a coroutine. It first decides which cached config version to send, then waits
 * for m_RequestManager.InitGame to fill a Response. It stops early if the client check fails or
 * the code is 500. Otherwise it loads the config, from the response or from the PlayerPrefs cache,
 * then the landmarks and device data, then a long series of optional "player" keys. Most of these
 * write into Game.Instance or m_GameInstance, start timers or fire UI events. Order matters: later
 * player sections read the config node, the help-request array and building flags set by earlier
 * ones. It ends by loading store products and notifying listeners.
 */
using UnityEngine;
using System.Linq;
using System.Collections;
using System.Collections.Generic;
using System;
using System.Globalization;
using SimpleJson;
using Edelweiss.Coroutine;

public partial class GameManager : UnityEngine.MonoBehaviour
{
    #region Init
    /// <summary>
    /// A coroutine. It yields while the init request runs and again once per builder-timer slot, so
    /// callers must run it with StartCoroutine or a similar runner. It returns early only on the
    /// client-check and code-500 paths. Every other path reaches the in-app product load at the
    /// end, even when the response holds no "player" node.
    /// </summary>
    private IEnumerator GetInitData()
    {
        // Set when the cached config is missing or empty. The cached version string is then
        // dropped too, so a version is never sent without the config it describes.
        bool deleteConfig = false;
        string configVersion = string.Empty;

        // Treats an existing but empty "config" entry the same as a missing one.
        if (!PlayerPrefs.HasKey("config") || (PlayerPrefs.HasKey("config") && string.IsNullOrEmpty(PlayerPrefs.GetString("config"))))
        {
            deleteConfig = true;
        }
        if (deleteConfig)
        {
            // Both keys are deleted together so the following HasKey("configVersion") check fails,
            // and configVersion stays empty for the request.
            PlayerPrefs.DeleteKey("configVersion");
            PlayerPrefs.DeleteKey("config");
        }
        // Reached with a non-empty cached config, or with none at all, in which case the key was
        // deleted above and configVersion stays empty.
        if (PlayerPrefs.HasKey("configVersion"))
        {
            configVersion = PlayerPrefs.GetString("configVersion");
        }

        // Response is filled in by the InitGame coroutine. Its Code and Message are read only
        // after the yield below has completed.
        var response = new Response();
        // StartSafeCoroutine wraps the request. CatchExceptions is set before the yield so the
        // setting is in place for the whole request.
        var requestInitData = this.StartSafeCoroutine(m_RequestManager.InitGame(response, configVersion));
        requestInitData.CatchExceptions = true;
        yield return requestInitData;

        // Checked before the response code. If the client is not available, the coroutine finishes
        // with a single false argument and no parsing happens.
        if (!m_RequestManager.CheckForPomeloClient())
        {
            InitGameFinished(false);
            yield break;
        }

        // Code 500 splits on connectivity. With a connection the finish call gets a second false
        // argument. Without one it gets the same single-argument call as the client-check failure.
        if (response.Code == 500)
        {
            if (HasInternetConnection())
                InitGameFinished(false, false);
            else
                InitGameFinished(false);

            yield break;
        }

        // Only 200 is logged. Any code other than 500 falls through, and the message is parsed
        // anyway.
        if (response.Code == 200)
        {
            Debug.Log("<INIT GAME OK>");
        }

        // CONFIG
        JSONNode configJSONNode = null;
        object configObject;
        // configMd5 is stored as the version sent on the next launch. It is saved whether or not
        // the "config" key below holds a value.
        if (response.Message.TryGetValue("configMd5", out configObject))
        {
            PlayerPrefs.SetString("configVersion", ConvertJson.ToString(configObject));
            PlayerPrefs.Save();
        }
        // A fresh config replaces the cached string before it is loaded, so the next launch can
        // fall back to it. If config is absent or null, the cached string is parsed instead. If
        // neither exists, configJSONNode stays null.
        if (response.Message.TryGetValue("config", out configObject) && configObject != null)
        {
            configJSONNode = (JSONNode)configObject;
            PlayerPrefs.SetString("config", configJSONNode.ToString());
            PlayerPrefs.Save();
            LoadDataFromConfig(configJSONNode);
        }
        else if (PlayerPrefs.HasKey("config") && !string.IsNullOrEmpty(PlayerPrefs.GetString("config")))
        {
            string configString = PlayerPrefs.GetString("config");
            if (Debug.isDebugBuild)
                System.Console.WriteLine(Environment.NewLine + "[XXX] Loading cached config:" + configString);
            // The cached string is the ToString form of the node written on an earlier run, so
            // JSON.Parse restores the same structure.
            configJSONNode = JSON.Parse(configString);
            LoadDataFromConfig(configJSONNode);
        }
        else
        {
            // Only logged. Parsing continues, and configJSONNode remains null for the later config
            // reads inside the player section.
            Debug.LogError("CONFIG STRING IS EMPTY");
        }

        // LANDMARKS
        object landmarksObject;
        // Landmarks are nested twice: kingdom id key, then landmark type key, then data. For
        // example, {"3":{"1":{…},"2":{…}}} adds key 3 with a list of two Landmark objects in JSON
        // order.
        if (response.Message.TryGetValue("landmarks", out landmarksObject))
        {
            // The as cast yields null for a non-node value, and the parsing loop is then skipped.
            // The local-kingdom copy below still runs.
            var parsedLandmarks = landmarksObject as JSONNode;
            if (parsedLandmarks != null)
            {
                foreach (var parsedLandmarkTypes in parsedLandmarks.NodesWithKeys)
                {
                    // Keys are JSON strings and are converted to uint, matching the uint lookup
                    // key used for the local kingdom below.
                    var kingdomId = ConvertJson.ToUInt32(parsedLandmarkTypes.Key);
                    var continentLandmarks = new List<Landmark>();
                    foreach (var parsedLandmarkType in parsedLandmarkTypes.Value.NodesWithKeys)
                    {
                        var landmarkType = ConvertJson.ToUInt32(parsedLandmarkType.Key);
                        var newLandmark = new Landmark(kingdomId, landmarkType, parsedLandmarkType.Value);
                        continentLandmarks.Add(newLandmark);
                    }
                    Game.Instance.Landmarks.Add(kingdomId, continentLandmarks);
                }
            }

            // Landmarks cache
            var localKingdomId = (uint)Game.Instance.User.KingdomId;
            // Use cache to get info
            var localKingdomLandmarks = new List<Landmark>();
            // The List created on the previous line is replaced by TryGetValue's out value. When
            // the kingdom is not found, nothing is copied.
            if (Game.Instance.Landmarks.TryGetValue(localKingdomId, out localKingdomLandmarks))
            {
                // Copies by list position, not by landmark type key. The second landmark in the
                // JSON lands at index 1, whatever its type number is.
                for (var landmarkType = 0; landmarkType < localKingdomLandmarks.Count; landmarkType++)
                {
                    Game.KingdomLandmarks[landmarkType] = localKingdomLandmarks[landmarkType];
                }
            }
        }

        // DEVICE
        object deviceObject;
        if (response.Message.TryGetValue("device", out deviceObject))
        {
            // The as cast passes null when "device" is present but not a node.
            LoadDataFromDevice(deviceObject as JSONNode);
        }

        // PLAYER
        object playerObject;
        // Everything from here to the bookmark capacity depends on "player" being present. Without
        // it, none of the player, supplies or equipment-definition, building or timer state is
        // touched.
        if (response.Message.TryGetValue("player", out playerObject))
        {
            JSONNode playerJSONNode = (JSONNode)playerObject;
            if (Debug.isDebugBuild)
                System.Console.WriteLine(Environment.NewLine + "[XXX] Player JSON: " + playerJSONNode.ToString());
            // Handled before the individual keys below. The same node is read again for each key.
            GetPLAYERJsonSpecific(playerJSONNode);

            object helpsRequestedObject;
            // helpsRequestedObject and tempObject are reused as general out slots for many
            // unrelated keys. Each TryGetValue overwrites them, so a value is valid only inside
            // its own if block.
            if (playerJSONNode.TryGetValue("shouldShowRateMyApp", out helpsRequestedObject))
            {
                shouldShowRateMyApp = ConvertJson.ToBoolean(helpsRequestedObject);
            }
            if (playerJSONNode.TryGetValue("shouldShowFacebookLike", out helpsRequestedObject))
            {
                shouldShowFacebookLike = ConvertJson.ToBoolean(helpsRequestedObject);
            }
            object tempObject;
            if (playerJSONNode.TryGetValue("referralCode", out tempObject))
            {
                m_GameInstance.ReferralCode = ConvertJson.ToString(tempObject);
            }

            if (playerJSONNode.TryGetValue("storeGroup", out tempObject))
            {
                m_GameInstance.StoreGroup = ConvertJson.ToString(tempObject);
            }

            if (playerJSONNode.TryGetValue("referrer", out tempObject))
            {
                m_GameInstance.ReferrerDetails = tempObject as JSONNode;
            }

            // SetKingdomPass runs first, because the IsActive check reads the pass it stores.
            if (playerJSONNode.TryGetValue("kingdomPass", out tempObject))
            {
                m_GameInstance.User.SetKingdomPass(tempObject as JSONNode);
                if (m_GameInstance.User.KingdomPass.IsActive)
                {
                    // The booster lasts for the seconds left until ExpireAt, cast to uint. Its
                    // kind comes from AvailableBoosts["kingdomPass"], so that entry must exist
                    // before this runs.
                    m_GameInstance.AddActiveBoost(new Booster((uint)Utils.GetTimeLeft(m_GameInstance.User.KingdomPass.ExpireAt), 0, ItemsHandler.AvailableBoosts["kingdomPass"]));
                }
            }


            if (playerJSONNode.TryGetValue("titles", out tempObject))
            {
                // The list is recreated, so titles from an earlier init are dropped. Each JSON
                // entry becomes one (id, title) pair, keeping JSON order.
                m_GameInstance.User.MyWonderTitles = new List<KeyValuePair<int, int>>();
                foreach (var buffs in ((JSONNode)tempObject).NodesWithKeys)
                {
                    var id = ConvertJson.ToInt32(buffs.Key);
                    var title = ConvertJson.ToInt32(buffs.Value);

                    m_GameInstance.User.MyWonderTitles.Add(new KeyValuePair<int, int>(id, title));
                }
            }

            if (playerJSONNode.TryGetValue("allianceGiftLevel", out tempObject))
            {
                // level, points and pointsRequired are read from the same node and converted to
                // uint.
                var allianceGiftLevel = DictionaryExtensions.GetValue((JSONNode)tempObject, "level");
                var allianceGiftPoints = DictionaryExtensions.GetValue((JSONNode)tempObject, "points");
                var allianceGiftPointsRequired = DictionaryExtensions.GetValue((JSONNode)tempObject, "pointsRequired");

                m_GameInstance.AllianceGiftLevel = ConvertJson.ToUInt32(allianceGiftLevel);
                m_GameInstance.AllianceGiftPointsCurrent = ConvertJson.ToUInt32(allianceGiftPoints);
                m_GameInstance.AllianceGiftPointsRequired = ConvertJson.ToUInt32(allianceGiftPointsRequired);
            }

            if (playerJSONNode.TryGetValue("allianceGifts", out tempObject))
            {
                // Gifts are appended without clearing PlayerAllianceGifts first. The notify script
                // is refreshed once after the whole array has been added.
                var playerAllianceGiftNodes = tempObject as JSONArray;

                foreach (JSONNode playerAllianceGiftNode in playerAllianceGiftNodes)
                {
                    m_GameInstance.PlayerAllianceGifts.Add(new AllianceGift(playerAllianceGiftNode));
                }
                uiScripts.uiAllianceGiftsNotify.OnUpdateEvent();
            }

            object monstersObj;
            if (playerJSONNode.TryGetValue("killedMonsterLevel", out monstersObj))
            {
                // Stored as the last killed monster level on the shared Game.Instance monsters
                // object.
                Game.Instance.Monsters.LastKilledMonsterLevel = ConvertJson.ToInt32(monstersObj);
            }

            // Embassy details
            if (playerJSONNode.TryGetValue("embassy", out tempObject))
            {
                Game.Instance.EmbassyDetails = new EmbassyBuildingDetails(tempObject as JSONNode);
            }

            // Facebook
            if (playerJSONNode.TryGetValue("facebookInviteTokens", out tempObject))
            {
                // Skipped when the value is not an array. Each token is appended as a string.
                var inviteData = tempObject as JSONArray;
                if (inviteData != null)
                {
                    foreach (var invite in inviteData)
                    {
                        var token = ConvertJson.ToString(invite);
                        Game.Instance.FacebookInvitedTokens.Add(token);
                    }
                }
            }

            //onboarding
            if (playerJSONNode.TryGetValue("onboardingType", out helpsRequestedObject))
            {
                int onboardingType = ConvertJson.ToInt32(helpsRequestedObject);
                // The onboarding type is stored in a static on UIOnboarding, so it is available
                // before any onboarding UI instance exists.
                UIOnboarding.OnboardingType = onboardingType;
            }

            if (playerJSONNode.TryGetValue("counters", out helpsRequestedObject))
            {
                // Only troopsKilled and monstersKilled are read. Each stored total is also posted
                // to its leaderboard id right away.
                var countersData = helpsRequestedObject as JSONNode;

                object resultCounters;
                if (countersData.TryGetValue("troopsKilled", out resultCounters))
                {
                    var resultPartialInviter = ConvertJson.ToUInt32(resultCounters);
                    m_GameInstance.TotalTroopsKilled = resultPartialInviter;
                    Instance.PostToLeaderboard("LEADERBOARD_ID_TROOPS_KILLED", m_GameInstance.TotalTroopsKilled);
                }
                if (countersData.TryGetValue("monstersKilled", out resultCounters))
                {
                    var resultPartialInviter = ConvertJson.ToUInt32(resultCounters);
                    m_GameInstance.TotalMonstersKilled = resultPartialInviter;
                    Instance.PostToLeaderboard("LEADERBOARD_ID_MONSTERS_KILLED", m_GameInstance.TotalMonstersKilled);
                }
            }

            //SET BOOSTER INFORMATION
            if (playerJSONNode.TryGetValue("boosts", out helpsRequestedObject))
            {
                var rootBoost = helpsRequestedObject as JSONNode;

                // Each boost is keyed by kind. Only kinds listed in ItemsHandler.AvailableBoosts
                // become active boosters.
                foreach (var boostNode in rootBoost.NodesWithKeys)
                {
                    string boostKind = ConvertJson.ToString(boostNode.Key);
                    // FirstOrDefault on key-value pairs returns a default pair with a null Key
                    // when nothing matches. For example, an unknown kind "foo" gives Key == null
                    // and is skipped on the next line.
                    var validBoost = ItemsHandler.AvailableBoosts.Where(e => e.Key == boostKind).FirstOrDefault();
                    if (validBoost.Key != null)
                    {
                        m_GameInstance.AddActiveBoost(new Booster(boostNode.Value, validBoost.Value));
                    }
                }
            }

            // SUBSCRIPTIONS
            if (playerJSONNode.TryGetValue("subscriptions", out tempObject))
            {
                // Both collections are cleared first so a repeated init starts from empty, instead
                // of adding the same packId keys again.
                Game.Instance.PlayerSubscriptions.Clear();
                Game.Instance.Perks.Clear();
                JSONArray jsonArray = (JSONArray)tempObject;
                foreach (JSONNode subscription in jsonArray)
                {
                    JSONNode bonusesTmp = null;
                    JSONArray perksTmp = null;
                    // -1 marks increase and cap as absent. Both keep that value unless the rewards
                    // node has the key.
                    int increaseTmp = -1;
                    int capTmp = -1;
                    int packId = ConvertJson.ToInt32(DictionaryExtensions.GetValue(subscription, "packId"));
                    var rewards = DictionaryExtensions.GetValue(subscription, "rewards") as JSONNode;
                    JSONArray items = DictionaryExtensions.GetValue(rewards, "items") as JSONArray;
                    bool collected = ConvertJson.ToBoolean(DictionaryExtensions.GetValue(subscription, "collected"));
                    int gold = ConvertJson.ToInt32(DictionaryExtensions.GetValue(rewards, "gold"));

                    string specialTitleTmp = ConvertJson.ToString(DictionaryExtensions.GetValue(subscription, "specialTitle"));
                    var finishAtTmp = DictionaryExtensions.GetValue(subscription, "finishAt");
                    int streak = ConvertJson.ToInt32(DictionaryExtensions.GetValue(subscription, "streak"));

                    // bonuses and perks stay null when missing or JSON null. The as casts also
                    // give null if the value has an unexpected type.
                    if (rewards.TryGetValue("bonuses", out var bonusesTmpVal) && bonusesTmpVal != null)
                    {
                        bonusesTmp = bonusesTmpVal as JSONNode;
                    }
                    if (rewards.TryGetValue("perks", out var perksTmpVal) && perksTmpVal != null)
                    {
                        perksTmp = perksTmpVal as JSONArray;
                    }
                    if (rewards.TryGetValue("increase", out var increaseTmpVal))
                    {
                        increaseTmp = ConvertJson.ToInt32(increaseTmpVal);
                    }
                    if (rewards.TryGetValue("cap", out var capTmpVal))
                    {
                        capTmp = ConvertJson.ToInt32(capTmpVal);
                    }

                    // Keyed by packId. Perks receives one entry per subscription, which can be
                    // null, in the same order as the loop.
                    Game.Instance.PlayerSubscriptions.Add(packId, new Subscription(packId, items, bonusesTmp, perksTmp, gold, increaseTmp, capTmp, finishAtTmp, specialTitleTmp, streak, collected));
                    Game.Instance.Perks.Add(perksTmp);
                    // Called inside the loop, so the indicator is rechecked after each
                    // subscription is added.
                    uiScripts.uiSubscriptionIndicator.CheckForActiveSubscriptions();
                }
            }

            if (playerJSONNode.TryGetValue("createdAt", out tempObject))
            {
                // The parsed nullable date is unwrapped directly. The incentive subscription check
                // then runs with the creation date in place.
                m_GameInstance.User.CreatedAt = Utils.GetDateValue(tempObject).Value;
                uiScripts.uiSubscriptionIndicator.IncetiveSubscriptions();
            }

            if (playerJSONNode.TryGetValue("vip", out helpsRequestedObject))
            {
                var vipStateNode = helpsRequestedObject as JSONNode;
                // VipState is set on both branches, so after a player load it always holds either
                // the parsed state or a default one. The VIP interface is refreshed only when data
                // arrived.
                Game.Instance.VipState = new VIPState(vipStateNode);
                UpdateVIPInterface();
            }
            else
            {
                Game.Instance.VipState = new VIPState();
            }

            if (playerJSONNode.TryGetValue("helpsRequested", out helpsRequestedObject))
            {
                // Runs before the supply and equipment upgrade sections, which read and extend
                // Game.Instance.UserHelpRequests.
                SetHelpRequests((JSONArray)helpsRequestedObject);
            }

            if (playerJSONNode.TryGetValue("repetitiveQuestsTimer", out helpsRequestedObject))
            {
                // One refreshAt value, in Unix seconds, sets all three quest refresh dates. Daily,
                // alliance and VIP refreshes therefore share the same instant.
                int dateTime = ConvertJson.ToInt32((helpsRequestedObject as JSONNode)["refreshAt"]);
                dateForDailyQuestsRefresh = Utils.FromUnixTime(dateTime);
                dateForAllianceQuestsRefresh = Utils.FromUnixTime(dateTime);
                dateForVipQuestsRefresh = Utils.FromUnixTime(dateTime);
            }

            // CONFIG - GAME EVENTS
            Game.Instance.GameEvents = new List<GameEvent>();
            if (playerJSONNode.TryGetValue("event", out tempObject))
            {
                Game.Instance.GameEvents.Add(new UserGameEvent(tempObject as JSONNode));
            }
            if (playerJSONNode.TryGetValue("allianceEvent", out tempObject))
            {
                Game.Instance.GameEvents.Add(new AllianceGameEvent(tempObject as JSONNode));
            }
            if (playerJSONNode.TryGetValue("kingdomEvent", out tempObject))
            {
                Game.Instance.GameEvents.Add(new KvKGameEvent(tempObject as JSONNode));
            }

            // MinValue stands for "no ad viewed". It is kept unless ads.lastView parses to a date.
            m_GameInstance.LastViewedVideoAd = DateTime.MinValue;
            if (playerJSONNode.TryGetValue("ads", out tempObject))
            {
                DateTime? lastView = Utils.GetDateValue(DictionaryExtensions.GetValue(tempObject as JSONNode, "lastView"));
                if (lastView != null)
                {
                    m_GameInstance.LastViewedVideoAd = lastView.Value;
                }
            }
            // Called after both the event list and the ad timestamp are set.
            UpdateEventsInterface();

            // Supply definitions come from the config node, not the player node. They are read
            // here so they are in place before the player's own supplies are parsed below.
            if (configJSONNode.TryGetValue("supplies", out tempObject))
            {
                List<SuppliesItemDefinition> supplies = new List<SuppliesItemDefinition>();
                foreach (var p in (tempObject as JSONNode).NodesWithKeys)
                {
                    supplies.Add(new SuppliesItemDefinition().Init(p.Value));
                }
                Game.Instance.AvailableSuppliesItems = supplies.ToArray();
            }

            if (playerJSONNode.TryGetValue("supplies", out tempObject))
            {
                var jsonSupplies = (JSONArray)tempObject;
                List<SuppliesItemState> parsedEquipment = new List<SuppliesItemState>();
                foreach (JSONNode supply in jsonSupplies)
                {
                    object tempSlot;
                    // slot defaults to 0, which the code treats as unslotted. finishAt defaults to
                    // -1 when absent.
                    int tempSlotValue = 0, tempFinishAt = -1;
                    if (supply.TryGetValue("slot", out tempSlot))
                    {
                        tempSlotValue = ConvertJson.ToInt32(tempSlot);
                    }

                    if (supply.TryGetValue("finishAt", out tempSlot))
                    {
                        tempFinishAt = ConvertJson.ToInt32(tempSlot);
                    }
                    var newSupply = new SuppliesItemState().Init(
                         ConvertJson.ToInt32(DictionaryExtensions.GetValue(supply, "id")),
                         ConvertJson.ToInt32(DictionaryExtensions.GetValue(supply, "level")),
                         ConvertJson.ToInt32(DictionaryExtensions.GetValue(supply, "amount")),
                         tempSlotValue,
                         tempFinishAt
                     );
                    // Only slotted supplies create a boost. The kind is built from the slot
                    // number, so slot 2 gives "suppliesSlot2", and the duration is the remaining
                    // time until finishAt.
                    if (tempSlotValue != 0)
                    {
                        Game.Instance.AddActiveBoost(new Booster((uint)Utils.GetRemainingTime(tempFinishAt), 0, string.Format("suppliesSlot{0}", tempSlotValue)));
                    }
                    parsedEquipment.Add(newSupply);
                }

                // Set increments of hero supplies
                Game.Instance.HeroCurrentSupplies = new HeroSuppliesState();
                Game.Instance.HeroCurrentSupplies.ReloadEquipment(parsedEquipment);
            }

            // Upgrade supplies timer
            object upgradeTimerObject;
            // The timer must exist and have child nodes. An empty object counts as no upgrade and
            // clears the in-progress flag in the else branch.
            if (playerJSONNode.TryGetValue("upgradeSupplyTimer", out upgradeTimerObject) && ConvertJson.HasChildNodes(upgradeTimerObject))
            {
                isSupplyUpgradeInProgress = true;
                // The timer is stored before the help merge, because a newly created help entry
                // reads its level from m_GameInstance.UpgradeSuppliesTimer.
                setUpgradeSuppliesTimer(new UpgradeHeroSuppliesTimer(upgradeTimerObject as JSONNode));
                object rwd;
                JSONNode data = upgradeTimerObject as JSONNode;
                // requested defaults to 1 and received to 0. A timer without help fields therefore
                // still produces a help entry showing one request.
                int requested = 1, received = 0;
                if (data.TryGetValue("helps_requested", out rwd)) {
                    requested = ConvertJson.ToInt32(rwd);
                }
                if (data.TryGetValue("helps_received", out rwd)) {
                    received = ConvertJson.ToInt32(rwd);
                }
                JSONArray help_items = Game.Instance.UserHelpRequests;
                bool found = false;
                // Looks for this user's existing "upgradeSupply" entry and overwrites its counts,
                // stored as strings. The loop stops at the first match.
                foreach (JSONNode item in help_items)
                {
                    if (item.TryGetValue("userId", out rwd))
                    {
                        int item_user_id = ConvertJson.ToInt32(rwd);
                        if (item_user_id == Game.Instance.User.Id)
                        {
                            if (item.TryGetValue("type", out rwd))
                            {
                                string type = ConvertJson.ToString(rwd);
                                if (type == "upgradeSupply")
                                {
                                    item["helps_requested"] = requested.ToString();
                                    item["helps_received"] = received.ToString();
                                    found = true;
                                    break;
                                }
                            }
                        }
                    }
                }
                if (!found)
                {
                    // A new entry is added only when at least one count is non-zero. With 0
                    // requested and 0 received and no existing entry, found stays false and the
                    // view is not refreshed.
                    if (requested != 0 || received != 0)
                    {
                        found = true;
                        JSONNode helpData = new JSONClass();
                        helpData["helps_requested"] = requested.ToString();
                        helpData["helps_received"] = received.ToString();
                        helpData["playerName"] = m_GameInstance.User.Name;
                        helpData["type"] = "upgradeSupply";
                        helpData["userId"] = Game.Instance.User.Id.ToString();
                        helpData["level"] = m_GameInstance.UpgradeSuppliesTimer.Level.ToString();
                        help_items.Add(helpData);
                    }
                }
                if (found)
                {
                    // The array is written back and UpdateHelpRequestsView is raised only when an
                    // entry changed or was added.
                    Game.Instance.UserHelpRequests = help_items;
                    if (UpdateHelpRequestsView != null)
                        UpdateHelpRequestsView();
                }
            }
            else
            {
                // Without a usable timer, the supply upgrade flag is cleared, so a stale true from
                // an earlier session does not remain.
                isSupplyUpgradeInProgress = false;
            }

            // HERO EQUIPMENT CONFIG
            if (configJSONNode.TryGetValue("heroEquipment", out tempObject))
            {
                // Equipment definitions are nested twice in the config. Every inner entry becomes
                // one definition in a single flat array.
                List<EquipmentItemDefinition> equipment = new List<EquipmentItemDefinition>();
                foreach (var p in (tempObject as JSONNode).NodesWithKeys)
                {
                    foreach (var pr in p.Value.NodesWithKeys)
                    {
                        equipment.Add(new EquipmentItemDefinition().Init(pr.Value));
                    }
                }
                Game.Instance.AvailableEquipmentItems = equipment.ToArray();
            }

            // HERO PRESETS
            if (playerJSONNode.TryGetValue("presets", out tempObject))
            {
                // Each preset group is optional. A missing or non-node group gives null, and its
                // loop is skipped.
                var presetsEquipmentNode = DictionaryExtensions.GetValue((JSONNode)tempObject, "equipment") as JSONNode;
                var presetsSkillsNode = DictionaryExtensions.GetValue((JSONNode)tempObject, "skills") as JSONNode;
                var presetsMarchNode = DictionaryExtensions.GetValue((JSONNode)tempObject, "march") as JSONNode;

                if (presetsEquipmentNode != null)
                {
                    foreach (var presetEquipmentNode in presetsEquipmentNode.NodesWithKeys)
                    {
                        var id = ConvertJson.ToInt32(presetEquipmentNode.Key);
                        var equipmentsNode = presetEquipmentNode.Value;

                        PresetDefinition preset = new PresetDefinition().Init(id, equipmentsNode);
                        Game.Instance.HeroPresets.AddEquipmentPreset(preset);
                    }
                }

                if (presetsSkillsNode != null)
                {
                    foreach (var presetSkillsNode in presetsSkillsNode.NodesWithKeys)
                    {
                        var id = ConvertJson.ToInt32(presetSkillsNode.Key);
                        var skillsNode = presetSkillsNode.Value;

                        PresetDefinition preset = new PresetDefinition().Init(id, skillsNode);
                        Game.Instance.HeroPresets.AddSkillsPreset(preset);
                    }
                }

                if (presetsMarchNode != null)
                {
                    foreach (var presetSkillMarchNode in presetsMarchNode.NodesWithKeys)
                    {
                        var id = ConvertJson.ToInt32(presetSkillMarchNode.Key);
                        var skillMarchNode = presetSkillMarchNode.Value;

                        // The first node seen for a march preset id is kept. Ids already present,
                        // including those from an earlier init, are neither replaced nor added
                        // twice.
                        if (!Game.Instance.MarchPresets.ContainsKey(id))
                            Game.Instance.MarchPresets.Add(id, skillMarchNode);
                    }
                }
            }

            // HERO EQUIPMENT
            if (playerJSONNode.TryGetValue("equipment", out tempObject))
            {
                var jsonEquipment = (JSONArray)tempObject;
                List<EquipmentItemState> parsedEquipment = new List<EquipmentItemState>();
                // Cleared so the id-to-level map matches only the equipment in this response.
                equipmentSkills.Clear();

                foreach (JSONNode equipment in jsonEquipment)
                {
                    object tempSlot;
                    // Equipment slot defaults to 1, unlike supplies, where an absent slot means 0.
                    int tempSlotValue = 1;
                    if (equipment.TryGetValue("slot", out tempSlot))
                    {
                        tempSlotValue = ConvertJson.ToInt32(tempSlot);
                    }

                    var newEquipment = new EquipmentItemState().Init(
                        ConvertJson.ToInt32(DictionaryExtensions.GetValue(equipment, "id")),
                        ConvertJson.ToInt32(DictionaryExtensions.GetValue(equipment, "level")),
                        ConvertJson.ToInt32(DictionaryExtensions.GetValue(equipment, "items")),
                        ConvertJson.ToBoolean(DictionaryExtensions.GetValue(equipment, "equipped")),
                        tempSlotValue
                    );
                    parsedEquipment.Add(newEquipment);

                    // Maps equipment id to its level as a float. For example, id 12 at level 3
                    // adds 12 → 3.0.
                    equipmentSkills.Add(ConvertJson.ToInt32(DictionaryExtensions.GetValue(equipment, "id")),
                        (float)ConvertJson.ToInt32(DictionaryExtensions.GetValue(equipment, "level")));
                }

                // Set increments of hero equipment
                Game.Instance.HeroCurrentEquipment = new HeroEquipmentState();
                Game.Instance.HeroCurrentEquipment.ReloadEquipment(parsedEquipment);
            }

            // Upgrade equipment timer
            if (playerJSONNode.TryGetValue("upgradeEquipmentTimer", out upgradeTimerObject) && ConvertJson.HasChildNodes(upgradeTimerObject))
            {
                isEquipmentUpgradeInProgress = true;
                SetUpgradeEquipmentTimer(new UpgradeHeroEquipmentTimer(upgradeTimerObject as JSONNode));
                object rwd;
                JSONNode data = upgradeTimerObject as JSONNode;
                // Same defaults as the supply flow: one request and no help received when the
                // fields are absent.
                int requested = 1, received = 0;
                if (data.TryGetValue("helps_requested", out rwd)) {
                    requested = ConvertJson.ToInt32(rwd);
                }
                if (data.TryGetValue("helps_received", out rwd)) {
                    received = ConvertJson.ToInt32(rwd);
                }
                JSONArray help_items = Game.Instance.UserHelpRequests;
                bool found = false;
                // Matches on both user id and type, so an existing supply-upgrade entry from the
                // same user is left untouched.
                foreach (JSONNode item in help_items)
                {
                    if (item.TryGetValue("userId", out rwd))
                    {
                        int item_user_id = ConvertJson.ToInt32(rwd);
                        if (item_user_id == Game.Instance.User.Id)
                        {
                            if (item.TryGetValue("type", out rwd))
                            {
                                string type = ConvertJson.ToString(rwd);
                                if (type == "upgradeEquipment")
                                {
                                    item["helps_requested"] = requested.ToString();
                                    item["helps_received"] = received.ToString();
                                    found = true;
                                    break;
                                }
                            }
                        }
                    }
                }
                if (!found) {
                    // Nothing is added when both counts are zero, which leaves found false and
                    // skips the view refresh.
                    if (requested != 0 || received != 0)
                    {
                        found = true;
                        JSONNode helpData = new JSONClass();
                        helpData["helps_requested"] = requested.ToString();
                        helpData["helps_received"] = received.ToString();
                        helpData["playerName"] = m_GameInstance.User.Name;
                        helpData["type"] = "upgradeEquipment";
                        helpData["userId"] = Game.Instance.User.Id.ToString();
                        helpData["what"] = m_GameInstance.UpgradeEquipmentTimer.EquipmentId.ToString();
                        helpData["level"] = m_GameInstance.UpgradeEquipmentTimer.Level.ToString();
                        help_items.Add(helpData);
                    }
                }
                if (found)
                {
                    Game.Instance.UserHelpRequests = help_items;
                    if (UpdateHelpRequestsView != null)
                        UpdateHelpRequestsView();
                }
            }
            else
            {
                // Cleared when no equipment upgrade timer has content.
                isEquipmentUpgradeInProgress = false;
            }

            object heroObj;
            if (playerJSONNode.TryGetValue("hero", out heroObj))
            {
                // The hero is set first, because the label and progress bar read it back through
                // HeroHandler.
                m_GameInstance.HeroHandler.SetHero(new Hero(heroObj as JSONNode));

                uiComponents.heroLevelLabel.text = m_GameInstance.HeroHandler.Hero.Level.ToString();
                // The bar shows current XP as a fraction of the cap for the next level. For
                // example, 250 XP with a level-4 cap of 1000 at level 3 gives 0.25.
                uiComponents.heroLevelProgressBar.value = (float)m_GameInstance.HeroHandler.Hero.CurrentLevelXP / (float)m_GameInstance.HeroHandler.GetLevelExperienceCap(m_GameInstance.HeroHandler.Hero.Level + 1);
            }

            // Facebook authentication is inferred only from whether fbUserId is non-null in the
            // player node.
            object fbButton = DictionaryExtensions.GetValue(playerJSONNode, "fbUserId");
            if (fbButton == null)
                AccountManager.IsFbAuthentificated = false;
            else
                AccountManager.IsFbAuthentificated = true;

            object gpButton = DictionaryExtensions.GetValue(playerJSONNode, "gpUserId");
            // Reset first so a Google Play id from an earlier load does not remain when gpUserId
            // is absent.
            uiModals.GooglePlayModal.googlePlayUserID = string.Empty;
            if (gpButton == null)
                AccountManager.IsGPAuthentificated = false;
            else
            {
                uiModals.GooglePlayModal.googlePlayUserID = ConvertJson.ToString(gpButton);

                // A saved progress key triggers authentication. A Google Play login below can
                // trigger it again in the same pass.
                if (PlayerPrefs.HasKey("googleProgressSaved"))
                {
                    SocialAuthenticate(false, false, null);
                    AccountManager.IsGPAuthentificated = true;
                }
                // After a Google Play login, the id is saved under googleProgressSaved, so later
                // launches take the branch above. Completed achievements are checked afterwards.
                if (RequestManager.Instance.isLoggedIn && RequestManager.Instance.loginType == LoginType.Googleplay)
                {
                    PlayerPrefs.SetString("googleProgressSaved", ConvertJson.ToString(gpButton));
                    SocialAuthenticate(false, false, null);
                    AccountManager.IsGPAuthentificated = true;

                    CheckCompletedAchievments();
                }
            }

            object accountEmailObj;
            if (playerJSONNode.TryGetValue("accountEmail", out accountEmailObj))
            {
                AccountManager.accountEmail = ConvertJson.ToString(accountEmailObj);
            }
            else
            {
                // Cleared when absent, so an email from an earlier account does not remain.
                AccountManager.accountEmail = string.Empty;
            }

            object buildingsObject;
            if (playerJSONNode.TryGetValue("buildings", out buildingsObject))
            {
                var parsedBuildings = (JSONArray)buildingsObject;

                // The max-level cache is cleared before buildings are re-added.
                Game.Instance.m_BuildingsMaxLevel.Clear();

				// The array index is the grid tile id. Null entries are skipped with continue, so
				// the indexes of later buildings stay aligned with their tiles.
				for (int gridId  = 0; gridId < parsedBuildings.Count; gridId++) {
					if (parsedBuildings [gridId] == null) {
						continue;
					}
						
                    var parsedPlayerBuilding = parsedBuildings[gridId];
                    object tmpTypeId, tmpLevel;
                    // A building is created only when both type and level are present. Partial
                    // entries leave their tile empty.
                    if (parsedPlayerBuilding.TryGetValue("type", out tmpTypeId) && parsedPlayerBuilding.TryGetValue("level", out tmpLevel))
                    {
                        var typeId = ConvertJson.ToInt32(tmpTypeId);
                        var level = ConvertJson.ToInt32(tmpLevel);
                        var building = BuildingFactory.make(typeId, gridId);
                        building.Level = level;
                        Game.Instance.AddBuilding(building);
                        // Setup the tile on the grid
                        buildingTiles[gridId] = building;
						// Tile visuals are set only where a city tile object exists. The building
						// is registered in game state and buildingTiles either way.
						if (cityTiles[gridId] != null)
                            SetBuildingTile(building, gridId, true);
                    }
                }
                // Runs after all buildings are added, so the icon check sees the full set.
                uiScripts.uiBlackMarketBuilding.CheckForBlackMarketIcon();
            }

            // PLAYER ITEMS
            if (playerJSONNode.TryGetValue("items", out tempObject))
            {
                // Stored as the raw node. Items are interpreted later by the Items handler.
                m_GameInstance.Items.PlayerItems = tempObject as JSONNode;
            }

            // DAILY BONUS
            if (playerJSONNode.TryGetValue("dailyBonus", out tempObject))
            {
                object tempObjectDailyBonus;
                if ((tempObject as JSONNode).TryGetValue("daysInARow", out tempObjectDailyBonus))
                {
                    // daysInARow feeds both the general counter and the daily-reward counter.
                    m_GameInstance.CurrentDayInARow = ConvertJson.ToInt32(tempObjectDailyBonus);
                    m_GameInstance.CurrentDayInARowForDailyReward = ConvertJson.ToInt32(tempObjectDailyBonus);
                }

                if ((tempObject as JSONNode).TryGetValue("available", out tempObjectDailyBonus))
                {
                    m_GameInstance.isDailyBonusAvailable = ConvertJson.ToBoolean(tempObjectDailyBonus);
                }

                if ((tempObject as JSONNode).TryGetValue("rewards", out tempObjectDailyBonus))
                {
                    m_GameInstance.DailyRewards = tempObjectDailyBonus as JSONArray;
                }

                if ((tempObject as JSONNode).TryGetValue("rewardId", out tempObjectDailyBonus))
                {
                    m_GameInstance.CurrentRewardToBeCollectedForDailyReward = ConvertJson.ToInt32(tempObjectDailyBonus);
                }
            }


            // BUILDING TIMER
            for (int i = 1; i < Game.MAX_BUILDERS; ++i)
            {
                string index = i == 1 ? string.Empty : i.ToString();
                if (playerJSONNode.TryGetValue("upgrade" + index + "Timer", out upgradeTimerObject) && ConvertJson.HasChildNodes(upgradeTimerObject))
                {
                    // Only the first timer found while no tile is active sets activeTileId from
                    // its tile_id.
                    if (activeTileId == -1)
                    {
                        object tmpTile;
                        ((JSONNode)upgradeTimerObject).TryGetValue("tile_id", out tmpTile);
                        activeTileId = ConvertJson.ToInt32(tmpTile);
                    }
                    var ubt = new UpgradeBuildingTimer(upgradeTimerObject as JSONNode, (byte)i);
                    // The timer is stored before UpdateUserHelp, which receives both the timer and
                    // its raw node.
                    SetUpgradeTimer(ubt);

                    UpdateUserHelp(ubt, upgradeTimerObject as JSONNode);

                    // Marks the building type under upgrade as present. Only the seven listed
                    // types set a flag, and other types do nothing.
                    switch (ubt.TypeId)
                    {
                        case (int)Building.BuildingType.University:
                            Game.Instance.hasUniversityBuilding = true;
                            break;

                        case (int)Building.BuildingType.StoreHouse:
                            Game.Instance.hasStorehouseBuilding = true;
                            break;

                        case (int)Building.BuildingType.Watchtower:
                            Game.Instance.hasWatchtowerBuilding = true;
                            break;

                        case (int)Building.BuildingType.Marketplace:
                            Game.Instance.hasMarketplaceBuilding = true;
                            break;

                        case (int)Building.BuildingType.GoldMine:
                            Game.Instance.hasGoldMineBuilding = true;
                            break;

                        case (int)Building.BuildingType.Embassy:
                            Game.Instance.hasEmbassyBuilding = true;
                            break;

                        case (int)Building.BuildingType.HallOfWar:
                            Game.Instance.hasHallOfWarBuilding = true;
                            break;
                        default:
                            break;
                    }
                }
                // Waits one frame per slot, whether or not that slot had a timer, which spreads
                // the timer setup over several frames.
                yield return new WaitForEndOfFrame();
            }

			// Runs after every timer slot is set. A free-builder count of 0 removes the "building
			// available" queue indicator, and any other count shows it.
			if (Game.Instance.GetFreeBuilder () == 0) {
				uiScripts.uiQueue.DestroyBuildingAvailable ();
			} else {
				uiScripts.uiQueue.SetBuildingAvailable ();
			}

            // PLAYER GOLD AMOUNT
            object goldObject;
            if (playerJSONNode.TryGetValue("gold", out goldObject))
            {
                var goldNode = (JSONNode)goldObject;

                object amount;
                if (goldNode.TryGetValue("amount", out amount))
                {
                    // Converted to uint, stored, then sent to UpdateGoldAmount listeners if any
                    // are subscribed.
                    var goldAmount = ConvertJson.ToUInt32(amount);
					m_GameInstance.GoldAmount = goldAmount;
                    if (UpdateGoldAmount != null)
						UpdateGoldAmount(goldAmount);
                }
            }

            // PLAYER TRAIN CAPACITY
            object trainCapacityObject;
            if (playerJSONNode.TryGetValue("trainCapacity", out trainCapacityObject))
            {
                var trainCapacity = ConvertJson.ToUInt32(trainCapacityObject);
                m_GameInstance.TrainCapacity = trainCapacity;
            }

            // DAILY QUESTS
            object obj;
            if (playerJSONNode.TryGetValue("dailyQuests", out obj))
            {
                var questsArr = (JSONArray)obj;

                if (Debug.isDebugBuild)
                    System.Console.WriteLine(Environment.NewLine + "[XXX] Daily Quests Init: " + obj.ToString());

                // The list is rebuilt from scratch. Completed and available quest lists are
                // recomputed after each quest group.
                dailyQuests.Clear();
                questsArr.ForEach(dataObject =>
                {
                    dailyQuests.Add(new DailyQuest(dataObject));
                });
                UpdateAllCompletedQuests();
                UpdateAllAvailableQuests();
            }

            if (playerJSONNode.TryGetValue("dailyQuestsTimer", out obj) && obj != null)
            {
                var dQTimer = (JSONNode)obj;
                SetDailyQuestTimer(new DailyQuestTimer(dQTimer));
                // The in-progress flag is true only while TimeLeft is positive. When the timer
                // node is missing, the flag is not changed.
                if (m_GameInstance.DailyQuestTimer.TimeLeft <= 0)
                    isDailyQuestInProgress = false;
                else
                    isDailyQuestInProgress = true;
            }

            // ALLIANCE QUESTS
            if (playerJSONNode.TryGetValue("allianceQuests", out obj))
            {
                var questsArr = (JSONArray)obj;

                if (Debug.isDebugBuild)
                    System.Console.WriteLine(Environment.NewLine + "[XXX] Alliance Quests Init: " + obj.ToString());

                allianceQuests.Clear();
                questsArr.ForEach(dataObject =>
                {
                    allianceQuests.Add(new AllianceQuest(dataObject));
                });
                UpdateAllCompletedQuests();
                UpdateAllAvailableQuests();
            }

            if (playerJSONNode.TryGetValue("allianceQuestsTimer", out obj) && obj != null)
            {
                var aQTimer = (JSONNode)obj;
                SetAllianceQuestTimer(new AllianceQuestTimer(aQTimer));
                // Same rule as the daily timer: a TimeLeft of zero or less clears the alliance
                // quest flag.
                if (m_GameInstance.AllianceQuestTimer.TimeLeft <= 0)
                    isAllianceQuestInProgress = false;
                else
                    isAllianceQuestInProgress = true;
            }

            // VIP QUESTS
            if (playerJSONNode.TryGetValue("vipQuests", out obj))
            {
                var questsArr = (JSONArray)obj;

                if (Debug.isDebugBuild)
                    System.Console.WriteLine(Environment.NewLine + "[XXX] Vip Quests Init: " + obj.ToString());

                vipQuests.Clear();
                questsArr.ForEach(dataObject =>
                {
                    // VIP quest entries are built with the AllianceQuest type and kept in the
                    // separate vipQuests list.
                    vipQuests.Add(new AllianceQuest(dataObject));
                });
                UpdateAllCompletedQuests();
                UpdateAllAvailableQuests();
            }
            else
            {
                // Without VIP quest data, the VIP quests entry's BoxCollider is disabled so it
                // receives no input.
                uiScripts.uiRecommendedQuests.VIPQuests.GetComponent<BoxCollider>().enabled = false;
            }

            if (playerJSONNode.TryGetValue("vipQuestsTimer", out obj) && obj != null)
            {
                var vIPQTimer = (JSONNode)obj;
                SetVipQuestTimer(new VipQuestTimer(vIPQTimer));
                // Positive TimeLeft sets the VIP quest flag. Zero or less clears it.
                if (m_GameInstance.VipQuestTimer.TimeLeft <= 0)
                    isVipQuestInProgress = false;
                else
                    isVipQuestInProgress = true;
            }

            // HEAL TROOPS
            if (playerJSONNode.TryGetValue("healTroopsTimer", out obj) && obj != null)
            {
                var healTroopsTimer = (JSONNode)obj;
                SetHealTroopsTimer(new HealTroopsTimer(healTroopsTimer));
                // Positive TimeLeft marks healing as in progress. Zero or less clears the flag.
                if (m_GameInstance.HealTimer.TimeLeft <= 0)
                    isHealingTroopsInProgress = false;
                else
                    isHealingTroopsInProgress = true;

            }

            // ACTIVE MARCHES
            if (playerJSONNode.TryGetValue("activeMarches", out obj))
            {
                var activeMarchesArr = (JSONArray)obj;
                // Cleared before re-adding, so marches from an earlier load are dropped. The march
                // menu is notified once after all are added.
                m_PlayerMarchesInfo.Clear();
                activeMarchesArr.ForEach(dataObject =>
                {
                    AddPlayerMarchInfo(dataObject);
                });

                if (UpdateMarchMenu != null)
                    UpdateMarchMenu();
            }

            // FACEBOOK INVITES
            if (playerJSONNode.TryGetValue("facebookInvites", out obj))
            {
                var facebookInvitesArr = (JSONArray)obj;
                // Invite ids are appended without clearing, so a repeated init adds to the
                // existing FacebookInvites collection.
                facebookInvitesArr.ForEach(dataObject =>
                {
                    Game.Instance.FacebookInvites.Add(ConvertJson.ToString(dataObject));
                });

            }

            // INCOMING MARCHES
            if (playerJSONNode.TryGetValue("incomingMarches", out obj))
            {
                var incomingMarchesArr = (JSONArray)obj;
                m_PlayerIncomingMarches.Clear();
                incomingMarchesArr.ForEach(data =>
                {
                    IncomingMarch newIncomingMarch = new IncomingMarch(data);
                    m_PlayerIncomingMarches.Add(newIncomingMarch);
                });

                // The incoming-march button is shown only when marches exist and the watchtower
                // flag is set. That flag may have been set by the builder-timer loop above.
                if (m_PlayerIncomingMarches.Count > 0 &&
                    Game.Instance.hasWatchtowerBuilding)
                    NGUITools.SetActive(uiComponents.incomingMarchButton, true);
                else
                    NGUITools.SetActive(uiComponents.incomingMarchButton, false);


                if (UpdateIncomingMarches != null)
                    UpdateIncomingMarches();
            }

            // ACTIVE GATHERINGS
            if (playerJSONNode.TryGetValue("gatherings", out obj))
            {
                // Gatherings are cleared and rebuilt, then the same march menu event is raised as
                // for marches.
                m_PlayerGatheringsInfo.Clear();
                var activeGatheringsArr = (JSONArray)obj;
                activeGatheringsArr.ForEach(dataObject =>
                {
                    AddPlayerGatheringInfo(dataObject);
                });

                if (UpdateMarchMenu != null)
                    UpdateMarchMenu();
            }

            // SECRET GIFT
            if (playerJSONNode.TryGetValue("secretGift", out obj))
            {
                uiScripts.uiSecretGift.Set((JSONNode)obj);
            }

            if (playerJSONNode.TryGetValue("fbGoldReceived", out obj))
            {
                var fBGoldReceivedNode = (JSONArray)obj;
                // The list is recreated. The collect button is turned on only when entries exist,
                // and it is not turned off here for an empty array.
                fbGoldReceived = new List<FBGoldReceived>();
                fBGoldReceivedNode.ForEach(item =>
                {
                    fbGoldReceived.Add(new FBGoldReceived(item));
                });

                if (fBGoldReceivedNode.Count > 0)
                {
                    NGUITools.SetActive(uiComponents.collectGoldButton, true);
                    uiScripts.uiCollectGoldButton.UpdateCollectGoldTimer();
                }
            }

            if (playerJSONNode.TryGetValue("fbGoldCollected", out obj))
            {
                Game.Instance.FBGoldCollectedCount = ConvertJson.ToInt32(obj);
            }

            // Alliance points
            if (playerJSONNode.TryGetValue("alliancePoints", out obj))
            {
                var alliancePointsNode = (JSONNode)obj;
                // total and pointsFromHelping are read from the same node into two separate
                // counters.
                Game.Instance.AlliancePoints = ConvertJson.ToInt32(DictionaryExtensions.GetValue(alliancePointsNode, "total"));
                Game.Instance.HelpAlliancePoints = ConvertJson.ToInt32(DictionaryExtensions.GetValue(alliancePointsNode, "pointsFromHelping"));

            }

            //Blocked users
            if (playerJSONNode.TryGetValue("blockedUsers", out obj))
            {
                // Recreated and keyed by each user's id, so a repeated init does not keep users
                // unblocked since.
                blockedUsers = new Dictionary<int, BlockedUser>();
                var blockedUsersNode = (JSONArray)obj;
                blockedUsersNode.ForEach(user =>
                {
                    blockedUsers.Add(ConvertJson.ToInt32(DictionaryExtensions.GetValue(user, "id")), new BlockedUser(user));
                });
            }

            //STAMINA STATE
            if (playerJSONNode.TryGetValue("stamina", out obj))
            {
                var staminaNode = (JSONNode)obj;
                // Stamina replaces the hero handler's earlier stamina object.
                m_GameInstance.HeroHandler.Stamina = new HeroStamina(staminaNode);
            }

            // ACTIVE RALLIES
            if (playerJSONNode.TryGetValue("rallies", out obj))
            {
                var activeRaliesArr = obj as JSONArray;
                if (activeRaliesArr != null)
                {
                    activeRaliesArr.ForEach(rally =>
                    {
                        var tempRally = new Rally(rally);
                        m_GameInstance.Rallies.Add(tempRally.ID, tempRally);

                        // A start-rally timer is set only for rallies whose member map contains
                        // the local user's id, cast to uint to match the member keys.
                        if (tempRally.Members.ContainsKey((uint)Game.Instance.User.Id))
                        {
                            SetStartRallyTimer(new StartRallyTimer(tempRally), tempRally.ID);
                        }
                    });
                }

                // The indicator and march menu refresh even when the value was not an array and
                // nothing was added.
                SetRallyIndicator();
                if (UpdateMarchMenu != null)
                    UpdateMarchMenu();
            }

            // ACTIVE DEFENSIVE RALLIES
            if (playerJSONNode.TryGetValue("defensiveRallies", out obj))
            {
                var activeRalliesArr = obj as JSONArray;
                if (activeRalliesArr != null)
                {
                    activeRalliesArr.ForEach(rally =>
                    {
                        var tempRally = new Rally(rally);
                        // Defensive rallies go into their own collection but use the same start
                        // timer setter, keyed by rally ID.
                        m_GameInstance.DefensiveRallies.Add(tempRally.ID, tempRally);

                        if (tempRally.Members.ContainsKey((uint)Game.Instance.User.Id))
                        {
                            SetStartRallyTimer(new StartRallyTimer(tempRally), tempRally.ID);
                        }
                    });
                }

                SetRallyIndicator();
                if (UpdateMarchMenu != null)
                    UpdateMarchMenu();
            }

            // REINFORCEMENTS
            if (playerJSONNode.TryGetValue("reinforcements", out obj))
            {
                var reinforcementJsonNode = obj as JSONNode;

                if (reinforcementJsonNode != null)
                {
                    if (reinforcementJsonNode.TryGetValue("activeMarches", out obj))
                    {
                        var itemsJsonNode = obj as JSONArray;

                        // Each active reinforcement is keyed by its PlayerID.
                        itemsJsonNode.ForEach(item =>
                        {
                            ActiveReinforcement activeReinforcement = new ActiveReinforcement(item);
                            Game.Instance.ActiveReinforcements.Add(activeReinforcement.PlayerID, activeReinforcement);
                        });
                    }
                }

                if (UpdateMarchMenu != null)
                    UpdateMarchMenu();
            }

            // Knights init.
            if (playerJSONNode.TryGetValue("knights", out tempObject))
            {
                var jsonKnights = tempObject as JSONArray;
                if (jsonKnights != null)
                {
                    foreach (JSONNode o in jsonKnights)
                    {
                        var knightId = ConvertJson.ToUInt32(DictionaryExtensions.GetValue(o, "id"));
                        var knightExpireTime = ConvertJson.ToString(DictionaryExtensions.GetValue(o, "finishAt"));

                        // Only knights already present in Knights are updated. Ids that are not
                        // known are ignored.
                        if (Game.Instance.Knights.ContainsKey(knightId))
                        {
                            // IsHired is set before the time is parsed, so a knight stays marked
                            // as hired even when finishAt fails to parse.
                            Game.Instance.Knights[knightId].IsHired = true;

                            DateTime resultExpireTime;
                            // finishAt must match the exact pattern with milliseconds and a
                            // trailing Z. It is read as UTC and kept in UTC. On a parse failure,
                            // ExpireTime keeps its previous value.
                            if (DateTime.TryParseExact(knightExpireTime, "yyyy-MM-dd'T'HH:mm:ss.fff'Z'", CultureInfo.InvariantCulture, DateTimeStyles.AssumeUniversal | DateTimeStyles.AdjustToUniversal, out resultExpireTime))
                            {
                                Game.Instance.Knights[knightId].ExpireTime = resultExpireTime;
                            }
                        }
                    }
                }
            }
            
            object bookmarksCapacity;
            if (playerJSONNode.TryGetValue("bookmarkCapacity", out bookmarksCapacity))
            {
                // Stored as uint, and left unchanged when the key is absent.
                var bookmarkCapacity = ConvertJson.ToUInt32(bookmarksCapacity);
                m_GameInstance.BookmarksCapacity = bookmarkCapacity;
            }
        }


        #region In-App Purchases
        // Product loading runs after the player section, whether or not "player" was present.
        IAPStoreManager.Instance.LoadProducts(null, true);
        #endregion

        // Raised last, after products were requested and player state was applied.
        if (UpdateStorePacks != null)
            UpdateStorePacks();
    }
        #endregion
}
