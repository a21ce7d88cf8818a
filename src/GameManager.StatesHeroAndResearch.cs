/*
 * Holds the game's global static state flags and the hero equipment, hero supplies, research and
 * alliance-membership logic of GameManager. Server push events are registered with
 * m_RequestManager.On and update Game.Instance state. Work that touches the UI is deferred through
 * ScheduleTask. Player-started actions run as coroutines that call BlockUI, yield on a
 * RequestManager coroutine that fills a Response, act only when Code is 200, and then call
 * UnBlockUI. The static isEquipmentUpgradeInProgress and isSupplyUpgradeInProgress flags are set
 * when an upgrade request succeeds and cleared by the matching finish event. The refresh-timer
 * handlers do nothing while the matching flag is false.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using SimpleJson;
using I2.Loc;

public partial class GameManager : MonoBehaviour
{
    /// <summary>
    /// None is the first member, so it is the default value of any QueueAction field that is never
    /// assigned.
    /// </summary>
    public enum QueueAction
    {
        None,
        OpenTilePopup
    }

    // Game States Start

    public static bool isShuttingDown = false;

    /// <summary>
    /// Static, so these flags are shared by every GameManager instance and can be read without a
    /// reference to one.
    /// </summary>
    public static bool isInitialising = false;

    public static bool isGameInit = false;

    public static bool isConnectionClosed = false;

    // Cities global event states

    // Research

    public static bool isResearchInProgress = false;

    // Daily Quest
    public static bool isDailyQuestInProgress = false;

    // Alliance Quest
    public static bool isAllianceQuestInProgress = false;

    // Vip Quest
    public static bool isVipQuestInProgress = false;


    // Mail
    public static bool isMailOpen = false;


    // Camera

    public static bool isCityViewActive = true;

    // RateMyApp and FBLike

    public static bool shouldShowRateMyApp = false;
    public static bool shouldShowFacebookLike = false;

    // Onboarding

    public static bool isOnboardingActive = false;
    public static bool isGuideActive = false;

    /// <summary>
    /// Starts at zero.
    /// </summary>
    public static int onboardingCellsSubscriptionNr = 0;

    /// <summary>
    /// All three onboarding availability flags start false until something sets them.
    /// </summary>
    public static bool isOnboardingTrainAvailable = false;
    public static bool isOnboardingResearchAvailable = false;
    public static bool isOnboardingBuildAvailable = false;

    // Training troops manager
    public static bool isTrainingTroopsInProgress = false;

    // Healing hospital manager
    public static bool isHealingTroopsInProgress = false;

    // User has been kicked
    public static bool userHasBeenKicked = false;

    // Game States End

    public static System.Collections.Generic.Queue<Action> taskQueue = new System.Collections.Generic.Queue<Action>();

    /// <summary>
    /// None is the first member and therefore the default value of an unassigned RallyType.
    /// </summary>
    private enum RallyType
    {
        None,
        Offensive,
        Defensive
    }

    /// <summary>
    /// Registers the three hero-equipment push handlers: item count refresh, upgrade timer refresh
    /// and upgrade finish.
    /// </summary>
    public void DefineGameEventDelegatesHeroEquipment()
    {
        m_RequestManager.On("onRefreshEquipment", (content) =>
        {
            int eqId = ConvertJson.ToInt32(DictionaryExtensions.GetValue(content, "id"));
            int equipmentLevel = ConvertJson.ToInt32(DictionaryExtensions.GetValue(content, "level"));
            int equipmentOwned = ConvertJson.ToInt32(DictionaryExtensions.GetValue(content, "items"));
            bool equipmentEquipped = ConvertJson.ToBoolean(DictionaryExtensions.GetValue(content, "equipped"));
            int equipmentSlotId = ConvertJson.ToInt32(DictionaryExtensions.GetValue(content, "slotId"));

            // A zero count is ignored entirely, so an existing item state keeps its previous owned
            // count. For example, an "items" value of 0 for an owned item leaves that item's count
            // unchanged.
            if (equipmentOwned == 0)
                return;

            // FirstOrDefault yields null when this equipment id has no state yet.
            EquipmentItemState itemState = Game.Instance.HeroCurrentEquipment.CurrentEquipmentItems.FirstOrDefault(x => x.EquipmentId == eqId);

            if (itemState == null)
            {
                // A newly seen item is created at level 1 and unequipped, whatever the payload's
                // level and equipped values are. Only the id, count and slot come from the
                // payload.
                itemState = new EquipmentItemState().Init(eqId, 1, equipmentOwned, false, equipmentSlotId);
                Game.Instance.HeroCurrentEquipment.CurrentEquipmentItems.Add(itemState);
            }

            // Runs for both new and existing states, so the payload's count always ends up as the
            // owned count.
            itemState.UpdateOwnedItems(equipmentOwned);

            return;
        });

        // Only acts while an equipment upgrade is in progress; otherwise the event is dropped.
        m_RequestManager.On("onRefreshEquipmentTimer", (data) =>
        {
            if (GameManager.isEquipmentUpgradeInProgress)
            {
                object val;
                // Defaults used when a key is missing. A payload without help keys counts as one
                // help requested and none received, so it still passes the nonzero check below.
                int newTimeLeft = 1, newRealTime = 1, newHelpsRequested = 1, newHelpsReceived = 0;

                if (data.TryGetValue("time_left", out val))
                {
                    newTimeLeft = ConvertJson.ToInt32(val);
                }
                if (data.TryGetValue("real_time", out val))
                {
                    newRealTime = ConvertJson.ToInt32(val);
                }
                if (data.TryGetValue("helps_requested", out val))
                {
                    newHelpsRequested = ConvertJson.ToInt32(val);
                }
                if (data.TryGetValue("helps_received", out val))
                {
                    newHelpsReceived = ConvertJson.ToInt32(val);
                }

                JSONArray currentHelpRequests = Game.Instance.UserHelpRequests;
                bool helpEntryExists = false;
                // Looks for this user's "upgradeEquipment" help entry. The first match is updated
                // and the search stops there.
                foreach (JSONNode node in currentHelpRequests)
                {
                    if (node.TryGetValue("userId", out val))
                    {
                        int userId = ConvertJson.ToInt32(val);
                        if (userId == Game.Instance.User.Id && node.TryGetValue("type", out val))
                        {
                            string type = ConvertJson.ToString(val);
                            if (type == "upgradeEquipment")
                            {
                                // Counts are stored as strings, matching the JSON node format used
                                // elsewhere in the array.
                                node["helps_requested"] = newHelpsRequested.ToString();
                                node["helps_received"] = newHelpsReceived.ToString();
                                helpEntryExists = true;
                                break;
                            }
                        }
                    }
                }

                if (!helpEntryExists)
                {
                    // A new entry is added only if either count is nonzero. With requested 0 and
                    // received 0 and no existing entry, nothing is added and no view refresh is
                    // scheduled.
                    if (newHelpsRequested != 0 || newHelpsReceived != 0)
                    {
                        helpEntryExists = true;

                        JSONClass newEntry = new JSONClass();
                        newEntry["helps_requested"] = newHelpsRequested.ToString();
                        newEntry["helps_received"] = newHelpsReceived.ToString();
                        newEntry["playerName"] = m_GameInstance.User.Name;
                        newEntry["type"] = "upgradeEquipment";
                        newEntry["userId"] = Game.Instance.User.Id.ToString();
                        // The entry's level comes from the current equipment upgrade timer.
                        newEntry["level"] = m_GameInstance.UpgradeEquipmentTimer.Level.ToString();


                        currentHelpRequests.Add(newEntry);
                    }
                }

                if (helpEntryExists)
                {
                    // The array is assigned back to UserHelpRequests and the view is refreshed
                    // inside the scheduled task, not directly in the event handler.
                    ScheduleTask(new Task(() =>
                    {
                        Game.Instance.UserHelpRequests = currentHelpRequests;
                        if (UpdateHelpRequestsView != null)
                        {
                            UpdateHelpRequestsView();
                        }
                    }));
                }

                // The timer is updated immediately; only the window reset for an expired timer is
                // deferred.
                Game.Instance.UpgradeEquipmentTimer.TimeLeft = newTimeLeft;
                Game.Instance.UpgradeEquipmentTimer.RealTime = newRealTime;

                // Zero or negative time left means the upgrade has run out, so the open windows
                // are reset through ShowClean.
                if (Game.Instance.UpgradeEquipmentTimer.TimeLeft <= 0)
                {
                    ScheduleTask(new Task(() =>
                    {
                        UIWindow.ShowClean();
                    }));
                }
            }

            return;

        });

        // The in-progress flag is cleared at once. Everything that reads the timer runs later in
        // the scheduled task, before the timer is set to null at its end.
        m_RequestManager.On("onFinishEquipmentTimer", (data) =>
        {
            isEquipmentUpgradeInProgress = false;
            ScheduleTask(new Task(() =>
            {
                // timer complete; unblock UI
                UnBlockUI();

                // First throws if no definition matches the timer's EquipmentId.
                EquipmentItemDefinition itemDefinition = m_GameInstance.AvailableEquipmentItems.First(x => x.EquipmentId == m_GameInstance.UpgradeEquipmentTimer.EquipmentId);
                // Reverse lookup of the group key whose value equals the item's group. When
                // nothing matches, FirstOrDefault returns a default pair, so the key becomes 0.
                // For example, a matching key of 3 and ItemType "X" give the localization key
                // "Equipment_X3".
                int _itemForGroup = HeroEquipmentState.EquipmentGroups.FirstOrDefault(x => x.Value == itemDefinition.ItemGroup).Key;

                string itemName = ScriptLocalization.Get("Equipment_" + itemDefinition.ItemType + _itemForGroup);

                // The {ITEM_NAME} and {LEVEL} placeholders in the localized description are
                // replaced with the item name and the timer's level.
                UINotification.Instance.Show(ScriptLocalization.EquipmentUpgradedNotificationTitle, ScriptLocalization.EquipmentUpgradedNotificationDescription.Replace("{ITEM_NAME}", itemName).Replace("{LEVEL}", m_GameInstance.UpgradeEquipmentTimer.Level.ToString()), "construction_icon");

                // Upgrades the owned item state, then clears the timer. The clear must come last
                // because both lookups read the timer's EquipmentId.
                Game.Instance.HeroCurrentEquipment.CurrentEquipmentItems.First(x => x.EquipmentId == m_GameInstance.UpgradeEquipmentTimer.EquipmentId).Upgrade();
                Game.Instance.UpgradeEquipmentTimer = null;
            }));
        });
    }

    /// <summary>
    /// Matches each received entry to a known equipment definition by id, updates hero equipment
    /// state, and shows every matched item in one modal. Unknown ids are skipped silently.
    /// </summary>
    public void EquipmentChestOpened(JSONArray data)
    {
        Debug.LogError("Equipment chest opened :" + ConvertJson.ToString(data.Value));
        List<KeyValuePair<EquipmentItemDefinition, int>> equipmentReceived = new List<KeyValuePair<EquipmentItemDefinition, int>>();

        data.ForEach((dataObject) =>
        {
            JSONNode details = dataObject;
            int amount = ConvertJson.ToInt32(DictionaryExtensions.GetValue(details, "amount"));

            EquipmentItemDefinition itemDefinition = Game.Instance.AvailableEquipmentItems.FirstOrDefault(x => x.EquipmentId == ConvertJson.ToInt32(DictionaryExtensions.GetValue(details, "id")));
            if (itemDefinition != null)
            {
                equipmentReceived.Add(new KeyValuePair<EquipmentItemDefinition, int>(itemDefinition, amount));
                // Each matched item's state is updated as it is found, before the modal is shown.
                Game.Instance.HeroCurrentEquipment.UpdateEquipmentState(itemDefinition, amount, 1);
            }
        });
        // The modal is shown even when the list is empty.
        Instance.uiModals.equipmentItemsReceivedModal.ShowItems(equipmentReceived.ToArray());
    }

    /// <summary>
    /// Starts the upgrade coroutine and returns immediately; the result is handled inside the
    /// coroutine.
    /// </summary>
    public void UpgradeEquipment(int equipmentType)
    {

        StartCoroutine(StartUpgradeEquipment(equipmentType));

    }

    private IEnumerator StartUpgradeEquipment(int equipmentType)
    {
        Response response = new Response();

        BlockUI();

        yield return StartCoroutine(m_RequestManager.UpgradeEquipment(response, equipmentType));

        // Only a 200 response marks the upgrade as in progress. The timer is set only when the
        // message carries "upgradeEquipmentTimer".
        if (response.Code == 200)
        {
            isEquipmentUpgradeInProgress = true;

            object val;
            if (response.Message.TryGetValue("upgradeEquipmentTimer", out val))
            {
                SetUpgradeEquipmentTimer(new UpgradeHeroEquipmentTimer((JSONNode)val));
            }
        }

        // The UI is released whatever the response code was.
        UnBlockUI();
    }

    public void EquipEquipment(int equipmentType, int slotId)
    {

        StartCoroutine(StartEquipEquipment(equipmentType, slotId));

    }

    /// <summary>
    /// Blocks the UI for the duration of the equip request and releases it whatever the response
    /// code.
    /// </summary>
    private IEnumerator StartEquipEquipment(int equipmentType, int slotId)
    {
        Response response = new Response();

        BlockUI();

        yield return StartCoroutine(m_RequestManager.EquipEquipment(response, equipmentType, slotId));

        if (response.Code == 200)
        {

        }

        UnBlockUI();
    }

    public void UnequipEquipment(int equipmentType, int slotId)
    {

        StartCoroutine(StartUnequipEquipment(equipmentType, slotId));

    }

    /// <summary>
    /// Same blocking pattern as equipping, for the unequip request.
    /// </summary>
    private IEnumerator StartUnequipEquipment(int equipmentType, int slotId)
    {
        Response response = new Response();

        BlockUI();

        yield return StartCoroutine(m_RequestManager.UnequipEquipment(response, equipmentType, slotId));

        if (response.Code == 200)
        {

        }

        UnBlockUI();
    }

    /// <summary>
    /// Stores the timer on the game instance and shows it in the UI queue. The stored timer is what
    /// the refresh and finish handlers update.
    /// </summary>
    private void SetUpgradeEquipmentTimer(UpgradeHeroEquipmentTimer upgradeTimer)
    {
        m_GameInstance.UpgradeEquipmentTimer = upgradeTimer;

        uiScripts.uiQueue.DisplayTimer(m_GameInstance.UpgradeEquipmentTimer);
    }

    /// <summary>
    /// Registers the supply push handlers. Each handler body is wrapped in a catch-all, so any
    /// exception stops that handler without propagating.
    /// </summary>
    public void DefineGameEventDelegatesHeroSupplies()
    {
        m_RequestManager.On("onRefreshSupply", (content) =>
        {
            try
            {
                int supplyId = ConvertJson.ToInt32(DictionaryExtensions.GetValue(content, "id"));
                int level = ConvertJson.ToInt32(DictionaryExtensions.GetValue(content, "level"));
                int amount = ConvertJson.ToInt32(DictionaryExtensions.GetValue(content, "amount"));

                // A zero amount is ignored, leaving any existing stack unchanged.
                if (amount == 0)
                    return;

                // Matches only a stack with the same id and level that has slot 0 and FinishAt -1,
                // which are the values new stacks are created with below. Stacks with other slot
                // or FinishAt values are never merged here.
                SuppliesItemState itemState = Game.Instance.HeroCurrentSupplies.CurrentSuppliesItems.Find(x => x.SuppliesId == supplyId && x.CurrentLevel == level && x.SlotId == 0 && x.FinishAt == -1);

                if (itemState == null)
                {
                    Game.Instance.HeroCurrentSupplies.CurrentSuppliesItems.Add(new SuppliesItemState().Init(supplyId, level, amount, 0, -1));
                }
                else
                {
                    // An existing stack has its owned amount updated; otherwise a new stack is
                    // added above.
                    itemState.UpdateOwnedItems(amount);
                }

                // Any nonzero supply refresh clears the item recorded as upgrading.
                if (Game.Instance.HeroCurrentSupplies.UpgradingItem != null)
                {
                    Game.Instance.HeroCurrentSupplies.UpgradingItem = null;
                }
            }
            catch (Exception)
            {
            }
        });

        // Mirrors the equipment timer handler for "upgradeSupply" help entries. Unlike that
        // handler, the timer fields are written only when UpgradeSuppliesTimer is not null.
        m_RequestManager.On("onRefreshSupplyTimer", (data) =>
        {
            try
            {
                if (GameManager.isSupplyUpgradeInProgress)
                {
                    object val;
                    // Same defaults as the equipment handler. A payload with no help keys counts
                    // as one help requested.
                    int newTimeLeft = 1, newRealTime = 1, newHelpsRequested = 1, newHelpsReceived = 0;

                    if (data.TryGetValue("time_left", out val))
                    {
                        newTimeLeft = ConvertJson.ToInt32(val);
                    }
                    if (data.TryGetValue("real_time", out val))
                    {
                        newRealTime = ConvertJson.ToInt32(val);
                    }
                    if (data.TryGetValue("helps_requested", out val))
                    {
                        newHelpsRequested = ConvertJson.ToInt32(val);
                    }
                    if (data.TryGetValue("helps_received", out val))
                    {
                        newHelpsReceived = ConvertJson.ToInt32(val);
                    }

                    JSONArray currentHelpRequests = Game.Instance.UserHelpRequests;
                    bool helpEntryExists = false;
                    foreach (JSONNode node in currentHelpRequests)
                    {
                        if (node.TryGetValue("userId", out val))
                        {
                            int userId = ConvertJson.ToInt32(val);
                            if (userId == Game.Instance.User.Id && node.TryGetValue("type", out val))
                            {
                                string type = ConvertJson.ToString(val);
                                if (type == "upgradeSupply")
                                {
                                    node["helps_requested"] = newHelpsRequested.ToString();
                                    node["helps_received"] = newHelpsReceived.ToString();
                                    helpEntryExists = true;
                                    break;
                                }
                            }
                        }
                    }

                    if (!helpEntryExists)
                    {
                        // Adds a help entry only when either count is nonzero.
                        if (newHelpsRequested != 0 || newHelpsReceived != 0)
                        {
                            helpEntryExists = true;

                            JSONClass newEntry = new JSONClass();
                            newEntry["helps_requested"] = newHelpsRequested.ToString();
                            newEntry["helps_received"] = newHelpsReceived.ToString();
                            newEntry["playerName"] = m_GameInstance.User.Name;
                            newEntry["type"] = "upgradeSupply";
                            newEntry["userId"] = Game.Instance.User.Id.ToString();
                            // Reads the level from the supplies timer before the null check
                            // further down, so a missing timer throws here and the catch ends the
                            // handler.
                            newEntry["level"] = m_GameInstance.UpgradeSuppliesTimer.Level.ToString();


                            currentHelpRequests.Add(newEntry);
                        }
                    }

                    if (helpEntryExists)
                    {
                        // The array reassignment and view refresh run in the scheduled task.
                        ScheduleTask(new Task(() =>
                        {
                            Game.Instance.UserHelpRequests = currentHelpRequests;
                            if (UpdateHelpRequestsView != null)
                            {
                                UpdateHelpRequestsView();
                            }
                        }));
                    }

                    if (Game.Instance.UpgradeSuppliesTimer != null)
                    {
                        Game.Instance.UpgradeSuppliesTimer.TimeLeft = newTimeLeft;
                        Game.Instance.UpgradeSuppliesTimer.RealTime = newRealTime;

                        // Zero or negative time left triggers a deferred window reset, as in the
                        // equipment handler.
                        if (Game.Instance.UpgradeSuppliesTimer.TimeLeft <= 0)
                        {
                            ScheduleTask(new Task(() =>
                            {
                                UIWindow.ShowClean();
                            }));
                        }
                    }
                    else
                    {

                    }
                }
            }
            catch (Exception)
            {
            }

            return;

        });

        // Clears the flag first. If no timer is stored, it returns without scheduling the
        // notification or the unblock.
        m_RequestManager.On("onFinishSupplyTimer", (data) =>
       {
           try
           {
               isSupplyUpgradeInProgress = false;
               if (Game.Instance.UpgradeSuppliesTimer == null)
                   return;

               ScheduleTask(new Task(() =>
               {
                   // timer complete; unblock UI
                   UnBlockUI();

                   // The localized name key is "SupplyItem" followed by the supply id; for
                   // example, id 5 gives "SupplyItem5".
                   string itemName = ScriptLocalization.Get(string.Format("SupplyItem{0}", Game.Instance.UpgradeSuppliesTimer.SuppliesId));
                   string itemLevel = Game.Instance.UpgradeSuppliesTimer.Level.ToString();
                   UINotification.Instance.Show(ScriptLocalization.SuppliesUpgradedNotificationTitle, ScriptLocalization.SuppliesUpgradedNotificationDescription.Replace("{SUPPLY_NAME}", itemName).Replace("{LEVEL}", itemLevel), "construction_icon");

                   // The timer is cleared only after the name and level have been read from it.
                   Game.Instance.UpgradeSuppliesTimer = null;
               }));
           }
           catch (Exception)
           {
           }
       });
    }

    /// <summary>
    /// Matches each received entry to a supplies definition by id, updates hero supplies state, and
    /// shows the matched items in a modal. Unknown ids are skipped.
    /// </summary>
    public void SuppliesChestOpened(JSONArray _data)
    {
        List<KeyValuePair<SuppliesItemDefinition, int>> suppliesReceived = new List<KeyValuePair<SuppliesItemDefinition, int>>();

        _data.ForEach((JSONNode dataObject) =>
        {
            JSONNode details = dataObject;
            int amount = ConvertJson.ToInt32(DictionaryExtensions.GetValue(details, "amount"));

            SuppliesItemDefinition itemDefinition = Game.Instance.AvailableSuppliesItems.FirstOrDefault(x => x.SuppliesId == ConvertJson.ToInt32(DictionaryExtensions.GetValue(details, "id")));
            if (itemDefinition != null)
            {
                suppliesReceived.Add(new KeyValuePair<SuppliesItemDefinition, int>(itemDefinition, amount));
                // Updates state as each item is matched, passing 0 as the third argument, where
                // the equipment chest passes 1.
                Game.Instance.HeroCurrentSupplies.UpdateSupplyState(itemDefinition, amount, 0);
            }
            else
            {
            }
        });
        Instance.uiModals.suppliesItemsReceivedModal.ShowItems(suppliesReceived.ToArray());
    }

    public void EquipSupply(SuppliesItemState _oldSupply, SuppliesItemState _newSupply, int _slotId)
    {
        // Starts the equip coroutine. A null _oldSupply means the slot is empty.
        StartCoroutine(equipSupplyIEnum(_oldSupply, _newSupply, _slotId));
    }

    public void UnequipSupply(SuppliesItemState _supply, int _slotId, bool _reloadWindow)
    {
        StartCoroutine(unequipSupplyIEnum(_supply, _slotId, _reloadWindow));
    }

    public void UpgradeSupply(int _supplyId, int _nextLevel)
    {
        StartCoroutine(upgradeSupplyIEnum(_supplyId, _nextLevel));
    }

    /// <summary>
    /// Equips a supply into a slot, creates the slot's timed boost, and records the change locally
    /// when the response is 200.
    /// </summary>
    IEnumerator equipSupplyIEnum(SuppliesItemState _oldSupply, SuppliesItemState _newSupply, int _slotId)
    {
        Response response = new Response();
        BlockUI();

        yield return StartCoroutine(m_RequestManager.EquipSupplyIEnum(response, _newSupply.SuppliesId, _newSupply.CurrentLevel, _slotId));

        if (response.Code == 200)
        {
            if (response.Message != null)
            {
                object val;

                // Stays -1 when the response has no "finishAt" value.
                int finishAt = -1;
                if (response.Message.TryGetValue("finishAt", out val))
                {
                    finishAt = ConvertJson.ToInt32(val);
                }

                // The boost is named "suppliesSlot" plus the slot id, for example "suppliesSlot2"
                // for slot 2. Unequipping removes boosts by that same name. The remaining time is
                // cast to uint.
                Game.Instance.AddActiveBoost(new Booster((uint)Utils.GetRemainingTime(finishAt), 0u, string.Format("suppliesSlot{0}", _slotId)));

                // With no previous supply the new one goes onto an empty slot; otherwise it
                // replaces the old one, using the same finishAt.
                if (_oldSupply == null)
                {
                    Game.Instance.HeroCurrentSupplies.EquipSupplyOnEmptySlot(_newSupply, _slotId, finishAt);
                }
                else
                {
                    Game.Instance.HeroCurrentSupplies.ReplaceSupplyOnSlot(_newSupply, _oldSupply, _slotId, finishAt);
                }
            }
        }

        // Navigating back and reloading the supplies window happen whatever the response code.
        UIWindow.GoBack();

        if (Instance.uiScripts.uiHeroSuppliesWindow.gameObject.activeInHierarchy)
        {
            Instance.uiScripts.uiHeroSuppliesWindow.ReloadWindow();
        }

        UnBlockUI();
    }

    /// <summary>
    /// Unequips a slot. On success it removes the local state and every active boost named after
    /// that slot.
    /// </summary>
    IEnumerator unequipSupplyIEnum(SuppliesItemState _supply, int _slotId, bool _reloadWindow)
    {
        Response response = new Response();
        BlockUI();

        yield return StartCoroutine(m_RequestManager.UnequipSupplyIEnum(response, _slotId));

        if (response.Code == 200)
        {
            Game.Instance.HeroCurrentSupplies.UnequipSupply(_supply);
            // Uses the same "suppliesSlot{id}" name format as the boost created on equip, so slot
            // 2 removes all boosts named "suppliesSlot2".
            Game.Instance.ActiveBoosts.RemoveAll(x => x.BoosterName == string.Format("suppliesSlot{0}", _slotId));
        }

        // Windows are reloaded only when requested, and each only if its GameObject is active in
        // the hierarchy.
        if (_reloadWindow)
        {
            if (Instance.uiScripts.uiHeroCategorySuppliesWindow.gameObject.activeInHierarchy)
            {
                Instance.uiScripts.uiHeroCategorySuppliesWindow.ReloadCategories();
            }
            if (Instance.uiScripts.uiHeroSuppliesWindow.gameObject.activeInHierarchy)
            {
                Instance.uiScripts.uiHeroSuppliesWindow.ReloadWindow();
            }
        }

        UnBlockUI();
    }

    /// <summary>
    /// Requests a supply upgrade to _nextLevel. On a 200 response it sets the in-progress flag,
    /// which lets the timer refresh events take effect.
    /// </summary>
    IEnumerator upgradeSupplyIEnum(int _supplyId, int _nextLevel)
    {
        Response response = new Response();

        BlockUI();

        yield return StartCoroutine(m_RequestManager.UpgradeSupply(response, _supplyId, _nextLevel));

        if (response.Code == 200)
        {
            isSupplyUpgradeInProgress = true;

            object val;
            // The timer and the upgrade-started call happen only when the response includes
            // "upgradeSupplyTimer"; the flag is set even without it.
            if (response.Message.TryGetValue("upgradeSupplyTimer", out val))
            {
                setUpgradeSuppliesTimer(new UpgradeHeroSuppliesTimer((JSONNode)val));
                Game.Instance.HeroCurrentSupplies.UpgradeStarted();
            }
        }
        UnBlockUI();
    }

    /// <summary>
    /// Stores and displays the timer, then records the upgrading item at the timer's id and level
    /// with amount 1, slot 0 and FinishAt -1. A later onRefreshSupply clears that record. Any
    /// exception here is swallowed.
    /// </summary>
    void setUpgradeSuppliesTimer(UpgradeHeroSuppliesTimer _upgradeTimer)
    {
        try
        {
            m_GameInstance.UpgradeSuppliesTimer = _upgradeTimer;
            uiScripts.uiQueue.DisplayTimer(m_GameInstance.UpgradeSuppliesTimer);

            Game.Instance.HeroCurrentSupplies.UpgradingItem = new SuppliesItemState().Init(_upgradeTimer.SuppliesId, _upgradeTimer.Level, 1, 0, -1);
        }
        catch (Exception)
        {
        }
    }

    /// <summary>
    /// Registers the research refresh handler. Levels are keyed by the research type's numeric
    /// value written as a decimal string.
    /// </summary>
    public void DefineGameEventDelegatesResearch()
    {
        m_RequestManager.On("onRefreshResearches",
            data =>
            {
                JSONNode researches = data;

                // Walks every ResearchTypes.Type value; types missing from the payload keep their
                // current level.
                foreach (ResearchTypes.Type researchType in System.Enum.GetValues(typeof(ResearchTypes.Type)))
                {
                    object val;
                    if (researches.TryGetValue((int)researchType + string.Empty, out val))
                    {
                        // Researches is indexed by the enum's int value. The cast to byte keeps
                        // only the low 8 bits in an unchecked context, so 256 would become 0.
                        m_GameInstance.Researches[(int)researchType].CurrentLevel = (byte)ConvertJson.ToInt32(val);
                    }
                }
            });
    }

    /// <summary>
    /// The metrics event is logged right after the coroutine starts, before the server has
    /// answered, so it is logged even if the request fails.
    /// </summary>
    public void StartResearch(int researchType, int level)
    {
        StartCoroutine(IStartResearch(researchType, level));

        MetricsManagerHandler.Log_ActionCityView(new string[] { "Research", "Start Research", ResearchTypes.stringId[researchType], level.ToString() });
    }

    private IEnumerator IStartResearch(int researchType, int level)
    {
        BlockUI();

        Response response = new Response();
        yield return StartCoroutine(RequestManager.Instance.Research(researchType, level, response));

        if (response.Code == 200)
        {
        }

        UnBlockUI();
    }

    public void StartInstantResearch(int researchType, int level, int goldCost)
    {
        StartCoroutine(IStartInstantResearch(researchType, level, goldCost));

        MetricsManagerHandler.Log_ActionCityView(new string[] { "Research", "Instant Research", ResearchTypes.stringId[researchType], level.ToString() });
    }

    /// <summary>
    /// Computes the base time from the research requirements, applies bonuses to get the real time,
    /// and sends it with the gold cost. The request runs while the UI is blocked.
    /// </summary>
    private IEnumerator IStartInstantResearch(int researchType, int level, int goldCost)
    {
        BlockUI();

        int originalTime = m_GameInstance.Requirements.ResearchRequirements.getTimeNeeded(researchType, level);
        int realTime = m_GameInstance.Bonuses.GetResearchRealTime(originalTime);

        Response response = new Response();

        yield return StartCoroutine(RequestManager.Instance.InstantResearch(researchType, level, realTime, goldCost, response));

        if (response.Code == 200)
        {
            // Success clears open windows, shows a completion notice naming the research and
            // level, and marks research available in the queue.
            UIWindow.ShowClean();
            UINotification.Instance.Show(ScriptLocalization.ResearchCompleted, ResearchTypes.names[researchType] + " " + ScriptLocalization.Level + " " + level, "research_icon");
            uiScripts.uiQueue.SetResearchAvailable();
        }

        UnBlockUI();
    }

    /// <summary>
    /// Finds the first city tile whose building has Type 11 and shows its indicator sprite only
    /// while no research is in progress. The loop stops at the first match; tiles without a
    /// building are skipped.
    /// </summary>
    void SetResearchIndicatorForAvailableResearch()
    {
        Building building = null;
        for (int i = 0; i < cityTiles.Length; i++)
        {
            building = Game.Instance.GetBuilding(i);
            if (building != null && building.Type == 11)
            {
                // Expects a child named "Indicator Sprite" with a UISprite component on that tile.
                UISprite indicatorSprite = cityTiles[i].transform.Find("Indicator Sprite").GetComponent<UISprite>();
                indicatorSprite.spriteName = "research_available_notification";
                NGUITools.SetActive(indicatorSprite.gameObject, !isResearchInProgress);
                break;
            }
        }
    }

    public static bool inCityView = true;

    /// <summary>
    /// -1 is the starting value before any tile has been made active.
    /// </summary>
    public static int activeTileId = -1;

    /// <summary>
    /// Shared static list of tile ids; entries are added and removed outside this method set.
    /// </summary>
    public static List<int> currentlyBuildingTileId = new List<int>();

    public static bool isEquipmentUpgradeInProgress = false;

    public static bool isSupplyUpgradeInProgress = false;

    private static void bgn(bool success)
    {
    }


    #region PlayerAllianceActions

    /// <summary>
    /// Sends an alliance membership action and shows a notification that depends on the action and
    /// the outcome. The UI is blocked until the response is handled.
    /// </summary>
    private IEnumerator IPlayerAllianceActions(string action, int allianceId)
    {
        BlockUI();

        Response response = new Response();
        // Read before the request, so the check below uses the state from before this action.
        bool userHasNeverBeenInAlliance = Game.Instance.User.NeverBeenInAlliance;

        yield return StartCoroutine(RequestManager.Instance.AlliancePlayerManagement(action, allianceId, response));

        if (response.Code == 200)
        {
            switch (action)
            {
                case "apply":
                    UINotification.Instance.Show(ScriptLocalization.AllianceApplicationSuccessfulTitle, ScriptLocalization.AllianceApplicationSuccessfulText, "advisor_circle");
                    break;

                case "accept":
                    // Only a first-ever accept shows the free-gold modal and hides the free-gold
                    // button.
                    if (userHasNeverBeenInAlliance)
                    {
                        Instance.ShowGeneralModal(ScriptLocalization.Alliance, ScriptLocalization.FreeGold, ScriptLocalization.Get("Notice100Gold"));
                        Instance.uiComponents.freeGoldButton.SetActive(false);
                    }
                    break;
            }
            // Navigation back happens only on success; on failure the current window stays open.
            UIWindow.GoBack();
        }
        else
        {
            switch (action)
            {
                case "apply":
                    // Errors are told apart by substrings of the response text. Any other message
                    // falls through to the generic notification.
                    if (response.Message.ToString().Contains("cannot apply due to alliance applications list full"))
                    {
                        UINotification.Instance.Show(ScriptLocalization.AllianceApplicationListFullErrorTitle, ScriptLocalization.AllianceApplicationListFullErrorText, "advisor_circle");
                    }
                    else if (response.Message.ToString().Contains("Player is already in an alliance"))
                    {
                        UINotification.Instance.Show(ScriptLocalization.AllianceInvitationAlreayInAllianceErrorTitle, ScriptLocalization.AllianceInvitationAlreayInAllianceErrorText, "advisor_circle");
                    }
                    else
                    {
                        UINotification.Instance.Show(ScriptLocalization.AllianceApplicationGenericErrorTitle, ScriptLocalization.AllianceApplicationGenericErrorText, "advisor_circle");
                    }
                    break;
                // Reject and accept failures share the same handling. Actions not listed here show
                // no error notification.
                case "reject":
                case "accept":
                    if (response.Message.ToString().Contains("Player is already in an alliance"))
                    {
                        UINotification.Instance.Show(ScriptLocalization.AllianceInvitationAlreayInAllianceErrorTitle, ScriptLocalization.AllianceInvitationAlreayInAllianceErrorText, "advisor_circle");
                    }
                    else
                    {
                        UINotification.Instance.Show(ScriptLocalization.AllianceInvitationGenericErrorTitle, ScriptLocalization.AllianceInvitationGenericErrorText, "advisor_circle");
                    }
                    break;
            }
        }

        // The UI is released on both success and failure paths.
        UnBlockUI();
    }

    #endregion
}
