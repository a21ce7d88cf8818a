/*
 * Sends player actions to the game server through coroutines and applies the replies to local game
 * state and the NGUI interface. Nearly every public method only starts a private coroutine. That
 * coroutine creates a Response, yields on a request coroutine that fills it, then branches on
 * Response.Code (200 is treated as success) and on keys read from Response.Message. Most of these
 * coroutines call BlockUI before the request and UnBlockUI after it, so input stays blocked while
 * the request is in flight. State shared between calls lives in the m_GameInstance and
 * Game.Instance collections, blockedUsers, the isRunningSpeedUp flag and the PlayerPrefs keys
 * "PresetIndex" and "videoAdSpeedupType". Results reach other code through static events,
 * caller-supplied callbacks, notifications and modals.
 */
using System;
using System.Collections;
using System.Collections.Generic;

using UnityEngine;
using UnityEngine.Advertisements;

using I2.Loc;
using SimpleJson;

public partial class GameManager : MonoBehaviour
{
    /// <summary>
    /// Sends a map from skill id to points added. On a non-200 reply it shows a failure modal and
    /// takes the same points back off the local hero. No BlockUI is used here, so input stays open
    /// during the request.
    /// </summary>
    public IEnumerator IAddHeroSkillPoints(JSONClass skillPoints)
    {
        Response response = new Response();
        yield return StartCoroutine(m_RequestManager.AddSkillPoints(skillPoints, response));

        if (response.Code == 200)
        {
        }
        else
        {
            GameManager.Instance.ShowGeneralModal("Failed add points", string.Empty, "Couldn't add hero skill points. Please try later", true);

            // Counts every point removed so the available total can be changed by the same amount.
            // Example: {"3": "2", "7": "1"} removes two points from skill 3 and one from skill 7,
            // which leaves the count at 3, and then sets AvailableSkillPoints to its current value
            // plus 3.
            int numberSkillPointsUsed = 0;
            foreach (KeyValuePair<string, JSONNode> keyValuePair in skillPoints.NodesWithKeys)
            {
                int skillId = ConvertJson.ToInt32(keyValuePair.Key);
                // Each value in the map is a point count that is read as text and converted to an
                // int, and it sets how many times the inner loop runs.
                int skillPointsToAdd = ConvertJson.ToInt32(keyValuePair.Value.Value);

                for (int i = 0; i < skillPointsToAdd; i++)
                {
                    m_GameInstance.HeroHandler.Hero.RemovePointFromSkill(skillId);
                    numberSkillPointsUsed++;
                }
            }

            m_GameInstance.HeroHandler.Hero.SetAvailableSkillPoints(m_GameInstance.HeroHandler.Hero.AvailableSkillPoints + numberSkillPointsUsed);
        }
    }

    public void ChangePushNotificationSettings(PushSettingsItem[] modifiedItems)
    {
        StartCoroutine(IChangePushNotificationSettings(modifiedItems));
    }

    /// <summary>
    /// Collects only the settings passed in and sends them in one request. The reply is awaited but
    /// nothing local changes on either outcome.
    /// </summary>
    public IEnumerator IChangePushNotificationSettings(PushSettingsItem[] modifiedItems)
    {
        Response response = new Response();
        JSONClass updatedSettings = new JSONClass();
        // Adds one entry per modified item, keyed by its ItemId as text, with GetStringValue as
        // the value. An empty array sends an empty object.
        foreach (PushSettingsItem item in modifiedItems)
        {

            updatedSettings.Add(item.ItemId.ToString(), item.GetStringValue());
        }

        yield return StartCoroutine(m_RequestManager.ChangePushNotificationSettings(response, updatedSettings));

        if (response.Code == 200)
        {
        }
    }

    #region FB REFERRALS
    public void SaveReferrer(JSONNode data)
    {
        StartCoroutine(ISaveReferrer(data));
    }

    /// <summary>
    /// Forwards the referrer data unchanged. The UI stays blocked for the request and for one more
    /// frame, and the reply does not change local state.
    /// </summary>
    private IEnumerator ISaveReferrer(JSONNode data)
    {
        BlockUI();
        Response response = new Response();
        yield return StartCoroutine(m_RequestManager.SetFBReferrer(data, response));

        if (response.Code == 200)
        {

        }

        // Waits one more frame before unblocking.
        yield return null;

        UnBlockUI();

    }

    #endregion FB REFERRALS

    #region BOOKMARK

    public void SaveBookmark(int coordinates, int avatar, string name, int slot = 0)
    {
        StartCoroutine(ISaveBookmark(coordinates, avatar, name, slot));
    }

    /// <summary>
    /// Saves the bookmark on the server first, then mirrors it in m_GameInstance.Bookmarks only
    /// after a 200 reply.
    /// </summary>
    private IEnumerator ISaveBookmark(int coordinates, int avatar, string name, int slot = 0)
    {
        BlockUI();
        Response response = new Response();
        yield return StartCoroutine(m_RequestManager.SaveBookmark(response, coordinates, avatar, name, slot));

        if (response.Code == 200)
        {
            object slotObject;
            // When the reply names a slot, the bookmark is appended under that slot and no
            // existing bookmark is removed. Otherwise the requested slot is reused: whatever
            // bookmark held it is replaced and the bookmarks window is redrawn. Example: slot 0 is
            // requested and the reply carries "slot": 4, so a bookmark with slot 4 is appended.
            if (response.Message.TryGetValue("slot", out slotObject))
            {
                int slotInstance = ConvertJson.ToInt32(slotObject);
                m_GameInstance.Bookmarks.Add(new Bookmark(avatar, coordinates, name, slotInstance));
            }
            else
            {
                m_GameInstance.Bookmarks.RemoveAll(x => x.Slot == slot);

                m_GameInstance.Bookmarks.Add(new Bookmark(avatar, coordinates, name, slot));
                Instance.uiWindows.uiBookmarksWindow.GetComponent<UIBookmarksWindow>().RefreshView();
            }
        }

        yield return null;

        UnBlockUI();

        // Runs after the UI has been unblocked.
        if (response.Code == 200)
            UINotification.Instance.Show(ScriptLocalization.ConfirmationGetItemTitle, ScriptLocalization.BookmarkSavedSuccess, "advisor_circle");
    }

    public void DeleteBookmark(int slot) 
    {
        StartCoroutine(IDeleteBookmark(slot));
    }

    /// <summary>
    /// Removes the bookmark locally only after a 200 reply, so a failed delete leaves the list and
    /// the window as they were. HideAll closes any open modals on success.
    /// </summary>
    private IEnumerator IDeleteBookmark(int slot)
    {
        BlockUI();

        Response response = new Response();
        yield return StartCoroutine(m_RequestManager.DeleteBookmark(slot, response));

        if (response.Code == 200)
        {
            m_GameInstance.Bookmarks.RemoveAll(x => x.Slot == slot);
            uiWindows.uiBookmarksWindow.GetComponent<UIBookmarksWindow>().RefreshView();
            UIModal.Instance.HideAll();
        }

        yield return null;

        UnBlockUI();
    }
    #endregion BOOKMARK

    #region BLOCK_UNBLOCK USER

    /// <summary>
    /// Asks for confirmation before any request is sent. Confirm starts IBlockUser and closes the
    /// modal, and Cancel only closes it. The name is shown as "&lt;ABC&gt;Bob" for acronym ABC and
    /// name Bob, substituted for {PLAYER_NAME}.
    /// </summary>
    public void BlockUser(string allianceAcronym, string userName, int userId)
    {
        Instance.uiModals.generalModalWithConfirmation.SetValues(new EventDelegate.Callback(()    =>
        {
            StartCoroutine(IBlockUser(allianceAcronym, userName, userId));
            Instance.uiModals.generalModalWithConfirmation.CloseModal();
        }),
        new EventDelegate.Callback(Instance.uiModals.generalModalWithConfirmation.CloseModal),
        I2.Loc.ScriptLocalization.BlockUser,
        I2.Loc.ScriptLocalization.BlockUserMessagePopUp.Replace("{PLAYER_NAME}", "<" + allianceAcronym + ">" + userName),
        false);

        // Shows the confirmation modal after SetValues above has given it its buttons and text.
        UIModal.Instance.Show(Instance.uiModals.generalModalWithConfirmation.gameObject, 0f, true);
    }

    private IEnumerator IBlockUser(string allianceAcronym, string userName, int userId)
    {
        BlockUI();
        Response response = new Response();
        yield return StartCoroutine(m_RequestManager.BlockUser(userId, response));

        if (response.Code == 200)
        {
            // Records the block locally only on a 200 reply, keyed by userId, which is the lookup
            // CheckIfUserIsBlocked uses. GoBack then leaves the current window.
            Instance.blockedUsers.Add(userId, new BlockedUser(allianceAcronym, userName, userId));
            UINotification.Instance.Show(ScriptLocalization.BlockedUserNotificationTitle, I2.Loc.ScriptLocalization.BlockedUserNotificationMessage.Replace("{PLAYER_NAME}", "<" + allianceAcronym + ">" + userName), "advisor_circle");
            UIWindow.GoBack();
        }
        else
        {
            UINotification.Instance.Show("Ooops", "We encountered a problem while blocking <" + allianceAcronym + ">" + userName, "error_icon");
        }

        yield return null;

        UnBlockUI();
    }

    /// <summary>
    /// Raised with the user id after a successful unblock so listeners can update their views. A
    /// failed unblock never raises it.
    /// </summary>
    public static event Action<int> UnblockUserEvent;

    /// <summary>
    /// Uses the same confirmation flow as BlockUser, but with a fixed title and message and no
    /// player name.
    /// </summary>
    public void UnblockUser(int userId)
    {
        Instance.uiModals.generalModalWithConfirmation.SetValues(new EventDelegate.Callback(() =>
        {
            StartCoroutine(IUnblockUser(userId));
            Instance.uiModals.generalModalWithConfirmation.CloseModal();
        }),
        new EventDelegate.Callback(Instance.uiModals.generalModalWithConfirmation.CloseModal),
        I2.Loc.ScriptLocalization.UnblockUserPopUpTitle,
        I2.Loc.ScriptLocalization.UnblockUserPopUpMessage,
        false);

        UIModal.Instance.Show(Instance.uiModals.generalModalWithConfirmation.gameObject, 0f, true);
    }

    private IEnumerator IUnblockUser(int userId)
    {
        BlockUI();
        Response response = new Response();
        yield return StartCoroutine(m_RequestManager.UnblockUser(userId, response));

        if (response.Code == 200)
        {
            // The entry is removed before the event is raised, so a handler that calls
            // CheckIfUserIsBlocked already sees false.
            Instance.blockedUsers.Remove(userId);

            if (UnblockUserEvent != null)
            {
                UnblockUserEvent(userId);
            }
        }

        yield return null;
        UnBlockUI();
    }

    /// <summary>
    /// Returns true only when userId is a key in blockedUsers, which IBlockUser fills and
    /// IUnblockUser empties. It reads local state only and makes no server call.
    /// </summary>
    public bool CheckIfUserIsBlocked(int userId)
    {
        BlockedUser blocked = null;
        if (!Instance.blockedUsers.TryGetValue(userId, out blocked))
            return false;

        return true;
    }
    #endregion BLOCK_UNBLOCK USER

    #region FIGHT PRESET

    #region SAVE

    public void SaveHeroPreset(string presetType, string presetName, int presetSlot, JSONClass skillPreset, JSONClass equipmentPreset)
    {
        StartCoroutine(ISaveHeroPreset(presetType, presetName, presetSlot, skillPreset, equipmentPreset));
    }

    /// <summary>
    /// Only logs the result. No local preset collection is updated on either branch, and the UI is
    /// blocked for the duration of the request.
    /// </summary>
    private IEnumerator ISaveHeroPreset(string presetType, string presetName, int presetSlot, JSONClass skillPreset, JSONClass equipmentPreset)
    {
        Response response = new Response();
        BlockUI();
        yield return StartCoroutine(m_RequestManager.SaveHeroPreset(response, presetType, presetName, presetSlot, skillPreset, equipmentPreset));

        if (response.Code == 200)
        {
            Debug.LogError("Hero Preset SAVED" + response.Message);
        }
        else
        {
            Debug.LogError("ERROR SAVING PRESET: " + response.Message);
        }
        UnBlockUI();
    }

    public void SaveMarchPreset(string presetType, string presetName, int presetSlot, JSONClass marchPreset, bool lordActive)
    {
        StartCoroutine(ISaveMarchPreset(presetType, presetName, presetSlot, marchPreset, lordActive));
    }

    /// <summary>
    /// Works like ISaveHeroPreset, but sends march data and the lordActive flag. It only logs the
    /// result and changes no local state.
    /// </summary>
    private IEnumerator ISaveMarchPreset(string presetType, string presetName, int presetSlot, JSONClass marchPreset, bool lordActive)
    {
        Response response = new Response();
        BlockUI();
        yield return StartCoroutine(m_RequestManager.SaveMarchPreset(response, presetType, presetName, presetSlot, marchPreset, lordActive));

        if (response.Code == 200)
        {
            Debug.LogError("March Preset SAVED" + response.Message);
        }
        else
        {
            Debug.LogError("ERROR SAVING PRESET: " + response.Message);
        }
        UnBlockUI();
    }

    #endregion SAVE

    #region EQUIP

    public void EquipHeroPreset(ItemEquipHeroPreset itemEquipHeroPreset, int slotIndex) 
    {
        StartCoroutine(IEquipHeroPreset(itemEquipHeroPreset, slotIndex));
    }

    /// <summary>
    /// HideAll runs before BlockUI, so open modals close before the request starts.
    /// </summary>
    private IEnumerator IEquipHeroPreset(ItemEquipHeroPreset itemEquipHeroPreset, int slotIndex)
    {
        Response response = new Response();
        UIModal.Instance.HideAll();
        BlockUI();
        yield return StartCoroutine(m_RequestManager.UseItemEquipHeroPreset(response, itemEquipHeroPreset, slotIndex));

        if (response.Code == 200)
        {
            // On success it applies the slot's items locally and saves the slot index under
            // "PresetIndex". IResetHeroPreset deletes that key when the same slot is reset.
            uiScripts.uiHeroPresetItem.EquipPresetItems(slotIndex);
            PlayerPrefs.SetInt("PresetIndex", slotIndex);
            Debug.LogError("Preset equipped[" + slotIndex + "] " + response.Message);
        }
        else
        {
            UINotification.Instance.Show(ScriptLocalization.HeroPreset, ScriptLocalization.NotificationHeroPresetEquipFail, "advisor_circle");
        }
        UnBlockUI();
        // Runs on both success and failure. It goes back when the presets window is open.
        // Otherwise it deactivates and reactivates the user profile object, so its Unity enable
        // and disable handlers run again.
        if (Instance.uiWindows.uiHeroPresetsWindow.gameObject.activeSelf)
        {
            UIWindow.GoBack();
        }
        else
        {
            BlockUI();
            NGUITools.SetActive(Instance.uiWindows.userProfile.gameObject, false);
            NGUITools.SetActive(Instance.uiWindows.userProfile.gameObject, true);
            UnBlockUI();
        }
    }

    #endregion EQUIP

    #region RESET

    public void ResetHeroPreset(ItemResetHeroPreset itemResetHeroPreset, int slotIndex)
    {
        StartCoroutine(IResetHeroPreset(itemResetHeroPreset, slotIndex));
    }

    private IEnumerator IResetHeroPreset(ItemResetHeroPreset itemResetHeroPreset, int slotIndex)
    {
        Response response = new Response();
        UIModal.Instance.HideAll();
        BlockUI();
        yield return StartCoroutine(m_RequestManager.UseItemResetHeroPreset(response, itemResetHeroPreset, slotIndex));

        if (response.Code == 200)
        {
            // Equipment presets in the slot are always dropped. Skills are removed from the
            // server-provided list if that list has the slot, and otherwise from
            // LocalSkillsPresets, never from both.
            Game.Instance.HeroPresets.AvailableEquipmentPresets.RemoveAll(x => x.SlotId == slotIndex);

            if (Game.Instance.HeroPresets.AvailableSkillsPresets.Exists(x => x.SlotId == slotIndex))
            {
                Game.Instance.HeroPresets.AvailableSkillsPresets.RemoveAll(x => x.SlotId == slotIndex);
            }
            else if (Game.Instance.HeroPresets.SkillsPresetDefinition.LocalSkillsPresets.ContainsKey(slotIndex))
            {
                Game.Instance.HeroPresets.SkillsPresetDefinition.LocalSkillsPresets.Remove(slotIndex);
            }

            // Clears the stored index only when it names the reset slot. Example: if PresetIndex
            // is 2, resetting slot 2 deletes the key, while resetting slot 1 keeps it.
            if (PlayerPrefs.HasKey("PresetIndex"))
            {
                int resetPresetIndex = PlayerPrefs.GetInt("PresetIndex");
                if (resetPresetIndex == slotIndex)
                {
                    PlayerPrefs.DeleteKey("PresetIndex");
                }
            }
            Debug.LogError("Reset OK " + response.Message);
        }
        else
        {
            Debug.LogError("Reset not OK " + response.Message);
        }
        UnBlockUI();
        // Leaves the window after unblocking, whatever the reply was.
        UIWindow.GoBack();
    }

    public void ResetMarchPreset(ItemResetMarchPreset itemResetMarchPreset, int slotIndex)
    {
        StartCoroutine(IResetMarchPreset(itemResetMarchPreset, slotIndex));
    }

    private IEnumerator IResetMarchPreset(ItemResetMarchPreset itemResetMarchPreset, int slotIndex)
    {
        Response response = new Response();
        UIModal.Instance.HideAll();
        BlockUI();
        yield return StartCoroutine(m_RequestManager.UseItemResetMarchPreset(response, itemResetMarchPreset, slotIndex));

        if (response.Code == 200)
        {
            // On success it drops the slot's entry from Game.Instance.MarchPresets.
            Game.Instance.MarchPresets.Remove(slotIndex);
            Debug.LogError("Reset OK " + response.Message);
        }
        else
        {
            Debug.LogError("Reset not OK " + response.Message);
        }
        UnBlockUI();
        UIWindow.GoBack();
    }

    #endregion

    #endregion FIGHT PRESET

    #region SPEED UP VIDEO RELATED

    #region WATCH VIDEO AD

    public void WatchVideoAd(Action<ShowResult> callbackHandler)
    {
        StartCoroutine(StartWatchVideoAd(callbackHandler));
    }

    /// <summary>
    /// Plays only when the "rewardedVideo" placement is ready. Unity Ads then delivers the
    /// ShowResult to callbackHandler through resultCallback. When the placement is not ready, a
    /// notification is shown and callbackHandler is never called.
    /// </summary>
    private IEnumerator StartWatchVideoAd(Action<ShowResult> callbackHandler)
    {
        if (Advertisement.IsReady("rewardedVideo"))
        {
            BlockUI();

            ShowOptions options = new ShowOptions
            {
                resultCallback = callbackHandler
            };

            Advertisement.Show("rewardedVideo", options);

            // The UI is blocked only until the end of this frame, not for the whole ad playback.
            yield return new WaitForEndOfFrame();

            UnBlockUI();
        }
        else
        {
            UINotification.Instance.Show("Video not available for the moment.", ScriptLocalization.PleaseTryAgainLater, "error_icon");
        }
    }

    #endregion WATCH VIDEO AD

    #region VIDEO AD SUCCESFULL VIEW

    /// <summary>
    /// isRunningSpeedUp stops a second call from starting another report while one is in progress.
    /// </summary>
    public void VideoAdSuccessView()
    {
        if (!isRunningSpeedUp)
        {
            StartCoroutine(StartVideoAdSuccessView());
        }
    }

    private IEnumerator StartVideoAdSuccessView()
    {
        isRunningSpeedUp = true;

        // A report is sent only when a speed-up type is stored under "videoAdSpeedupType".
        if (PlayerPrefs.HasKey("videoAdSpeedupType"))
        {
            Response response = new Response();
            string speedupType = PlayerPrefs.GetString("videoAdSpeedupType");

            // Neither reply code changes the flow. The window refresh and the bookkeeping below
            // run for every code.
            yield return StartCoroutine(m_RequestManager.SendVideoAdWatchedSuccesseful(response, speedupType));

            if (response.Code == 200)
            {
            }
            else if (response.Code == 500)
            {
            }


            uiWindows.speedUpItems.GetComponent<UISpeedUpItems>().ClearWindow();
            uiWindows.speedUpItems.GetComponent<UISpeedUpItems>().RefreshView();

            // Stamps the view time as UtcNow shifted by Game.Instance.TimeOffset.
            Game.Instance.LastViewedVideoAd = DateTime.UtcNow + Game.Instance.TimeOffset;

            // Deleting the key means a repeated call finds nothing to report.
            PlayerPrefs.DeleteKey("videoAdSpeedupType");

            isRunningSpeedUp = false;

            UnBlockUI();
        }
        else
        {
            isRunningSpeedUp = false;
        }
    }

    #endregion VIDEO AD SUCCESFULL VIEW

    #endregion SPEED UP VIDEO RELATED

    #region FAQ

    /// <summary>
    /// Raised with the "faq" array taken from the reply.
    /// </summary>
    public static event Action<JSONArray> UpdateFrequentlyAskedQuestions;

    public void GetFrequentlyAskedQuestions()
    {
        StartCoroutine(StartGetFrequentlyAskedQuestions());
    }

    private IEnumerator StartGetFrequentlyAskedQuestions()
    {
        Response response = new Response();
        BlockUI();

        yield return StartCoroutine(m_RequestManager.GetFrequentlyAskedQuestions(response));

        // Any code other than 500 counts as a reply worth reading. The event is raised only when
        // the "faq" key is present.
        if (response.Code == 500)
        {
        }
        else
        {
            object faqObject;
            if (response.Message.TryGetValue("faq", out faqObject))
            {
                JSONArray news = (JSONArray)faqObject;
                UpdateFrequentlyAskedQuestions(news);
            }
        }

        UnBlockUI();
    }

    #endregion FAQ

    #region ONBOARDING

    public void LogOnboardingStep(int onboardingStep, int onboardingType, bool skip = false)
    {
        StartCoroutine(ILogOnboardingStep(onboardingStep, onboardingType, skip));
    }

    /// <summary>
    /// Fire and forget: the UI is not blocked and the reply is ignored.
    /// </summary>
    private IEnumerator ILogOnboardingStep(int onboardingStep, int onboardingType, bool skip = false)
    {
        Response response = new Response();
        yield return StartCoroutine(m_RequestManager.LogOnboardingStep(onboardingStep, onboardingType, skip, response)); 
    }

    #endregion ONBOARDING


    #region COMING_SOON

    public void ShowComingSoonNotification()
    {
        // Shows a fixed, localized "coming soon" notification and makes no server call.
        UINotification.Instance.Show(ScriptLocalization.FeatureUnavailable, ScriptLocalization.ComingSoon, "advisor_circle");
    }

    #endregion COMING_SOON

    #region RATE_APP

    /// <summary>
    /// Builds and shows the native rating popup. Every button leads to OnRatePopUpClose.
    /// </summary>
    public void RateMyAppNativePopUp()
    {
        string appId = "YOUR_APPLE_APP_ID";
        OSSpecificString link = new OSSpecificString("market://details?id=YOUR_ANDROID_PACKAGE_ID",
                                                    String.Empty,
                                                    "https://itunes.apple.com/app/idYOUR_APPLE_APP_ID",
                                                    "http://m.nstore.naver.com/appstore/web/detail.nhn?originalProductId=YOUR_NAVER_PRODUCT_ID",
                                                    "https://play.google.com/store/apps/details?id=YOUR_SECOND_ANDROID_PACKAGE_ID");

        // The Intrusive behaviour selects the "ON" texts, and each of them has {AMOUNT} replaced
        // with 500.
        bool isOFFEnabled = Game.Instance.RateAppBehaviour == Game.RateMyAppBehaviour.Intrusive;

        string rateMyAppYes = isOFFEnabled ? I2.Loc.ScriptLocalization.RateMyAppYesON : I2.Loc.ScriptLocalization.RateMyAppYes;
        string rateMyAppDescription = isOFFEnabled ? I2.Loc.ScriptLocalization.RateMyAppDescriptionON : I2.Loc.ScriptLocalization.RateMyAppDescription;
        if (isOFFEnabled)
        {
            rateMyAppYes = rateMyAppYes.Replace("{AMOUNT}", Convert.ToString(500));
            rateMyAppDescription = rateMyAppDescription.Replace("{AMOUNT}", Convert.ToString(500));
        }
        // The right-to-left fix runs after the substitution, so the inserted number is processed
        // along with the rest of the text. The title and the other buttons get the same treatment
        // through the second argument of Get.
        if (LocalizationManager.IsRight2Left)
        {
            rateMyAppYes = LocalizationManager.ApplyRTLfix(rateMyAppYes);
            rateMyAppDescription = LocalizationManager.ApplyRTLfix(rateMyAppDescription);
        }
        MNRateUsPopup rateUsPopup = new MNRateUsPopup(ScriptLocalization.Get("RateMyAppTitle", LocalizationManager.IsRight2Left),
                                                      rateMyAppDescription,
                                                      rateMyAppYes,
                                                      ScriptLocalization.Get("RateMyAppLater", LocalizationManager.IsRight2Left),
                                                      ScriptLocalization.Get("RateMyAppNo", LocalizationManager.IsRight2Left)
                                                      );

        rateUsPopup.SetAppleId(appId);
        // ActiveStoreText picks one of the store strings given to OSSpecificString above. The
        // Apple id is passed separately.
        rateUsPopup.SetAndroidAppUrl(link.ActiveStoreText);
        // Each of the four outcomes reaches OnRatePopUpClose with its own MNDialogResult.
        rateUsPopup.AddDeclineListener(() => OnRatePopUpClose(MNDialogResult.DECLINED));
        rateUsPopup.AddRemindListener(() => OnRatePopUpClose(MNDialogResult.REMIND));
        rateUsPopup.AddRateUsListener(() => OnRatePopUpClose(MNDialogResult.RATED));
        rateUsPopup.AddDismissListener(() => OnRatePopUpClose(MNDialogResult.CLOSE_BUTTON));
        rateUsPopup.Show();
    }

    /// <summary>
    /// Opens a store page through uiMoreMenu.OpenUrl. The entries for the other stores are empty
    /// strings.
    /// </summary>
    private void OpenUpdateUrl()
    {
        OSSpecificString link = new OSSpecificString("market://details?id=YOUR_ANDROID_PACKAGE_ID",
                                                String.Empty,
                                                "https://itunes.apple.com/app/idYOUR_UPDATE_APPLE_APP_ID",
                                                String.Empty,
                                                String.Empty);
        uiScripts.uiMoreMenu.OpenUrl(link.ActiveStoreText);
    }

    #endregion RATE_APP

    #region DAILY REWARD

    public void ShowDailyRewardModal()
    {
        // The modal opens only when the bonus is available, onboarding is inactive and the modal
        // is assigned. Otherwise nothing happens.
        if (m_GameInstance.isDailyBonusAvailable && !isOnboardingActive && uiWindows.dailyRewardsModal != null)
        {
            UIWindow.Show(uiWindows.dailyRewardsModal);
        }
        else
        {
            
        }
    }

    #endregion DAILY REWARD

    #region TUTORIAL

    public void LogTutorialStep(int onboardingStep, string onboardingType)
    {
        StartCoroutine(ILogTutorialStep(onboardingStep, onboardingType));
    }

    /// <summary>
    /// Works like ILogOnboardingStep, but the type is a string. The reply is ignored and the UI is
    /// not blocked.
    /// </summary>
    private IEnumerator ILogTutorialStep(int onboardingStep, string onboardingType)
    {
        Response response = new Response();
        yield return StartCoroutine(m_RequestManager.LogTutorialStep(onboardingStep, onboardingType, response));
    }

    #endregion TUTORIAL

    #region COUNTRY

    public void SetCountryCode(string code, bool isAlliance = false)
    {
        StartCoroutine(ISetCountryCode(code, isAlliance));
    }

    /// <summary>
    /// isAlliance chooses whether the alliance flag or the player's flag is updated. A non-200
    /// reply changes nothing.
    /// </summary>
    private IEnumerator ISetCountryCode(string code, bool isAlliance)
    {
        BlockUI();
        Response response = new Response();

        yield return StartCoroutine(m_RequestManager.SetCountryCode(code, response, isAlliance));

        if (response.Code == 200)
        {
            if (isAlliance)
            {
                if (UpdateAllianceCountry != null)
                {
                    UpdateAllianceCountry(code);
                }
            }
            else
            {
                // The local code is set before UpdateUserCountry is raised, so handlers that read
                // User see the new value. The alliance path stores nothing locally and only raises
                // UpdateAllianceCountry.
                m_GameInstance.User.CountryCode = code;

                if (UpdateUserCountry != null)
                {
                    UpdateUserCountry(code);
                }
            }
        }

        yield return null;

        UnBlockUI();
    }


    #endregion COUNTRY

    #region ALLIANCE

    public void LaunchJoinAllianceOrAllianceWindow()
    {
        StartCoroutine(ILaunchJoinAllianceOrAllianceWindow());
    }

    /// <summary>
    /// Blocks input and waits until the end of the frame, then picks a window from the local
    /// membership flags. No server request is made.
    /// </summary>
    private IEnumerator ILaunchJoinAllianceOrAllianceWindow()
    {
        BlockUI();
        yield return new WaitForEndOfFrame();

        if (!Game.Instance.User.IsInAlliance)
        {
            UIWindow.ShowClean(uiWindows.joinAlliance);
            // The promo modal opens on top of the join window only for users who have never been
            // in an alliance.
            if (Game.Instance.User.NeverBeenInAlliance)
            {
                UIModal.Instance.HideExistingAndShow(uiModals.joinAlliancePromo.gameObject);
            }
        }
        else
        {
            UIWindow.ShowClean(uiWindows.allianceProfile);
        }

        UnBlockUI();
    }

    public void KickAllianceUser(int userId)
    {
        StartCoroutine(IKickAllianceUser(userId));
    }

    private IEnumerator IKickAllianceUser(int userId)
    {
        BlockUI();
        Response response = new Response();

        yield return StartCoroutine(m_RequestManager.KickAllianceMember(userId, response));

        if (response.Code == 200)
        {
            ShowGeneralModal(I2.Loc.ScriptLocalization.Kick, String.Empty, I2.Loc.ScriptLocalization.KickSuccess, true);
            // The member is removed from the members view only after a 200 reply.
            Instance.uiScripts.uiMembersView.RemoveUserFromView(userId);
        }
        else
        {
            ShowGeneralModal(I2.Loc.ScriptLocalization.Kick, String.Empty, I2.Loc.ScriptLocalization.KickFailed, true);
        }

        UnBlockUI();
    }

    public void SetAllianceUserRank(int userId, int newRank, Action<bool> callback)
    {
        StartCoroutine(ISetAllianceUserRank(userId, newRank, callback));
    }

    /// <summary>
    /// The callback gets true on a 200 reply and false otherwise, so it must not be null. It runs
    /// before UnBlockUI, while input is still blocked.
    /// </summary>
    private IEnumerator ISetAllianceUserRank(int userId, int newRank, Action<bool> callback)
    {
        BlockUI();
        Response response = new Response();

        yield return StartCoroutine(m_RequestManager.SetAllianceUserRank(userId, newRank, response));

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

    public void LeaveAlliance()
    {
        // Both coroutines start in the same frame. The channel name "alliance_" + AllianceId is
        // read now, before the leave request finishes, and IsAllianceChatJoined is cleared at
        // once, whatever the server replies.
        StartCoroutine(ILeaveAlliance());

        if (Game.Instance.IsAllianceChatJoined)
        {
            StartCoroutine(ILeaveChannel("alliance_" + m_GameInstance.User.AllianceId));
            Game.Instance.IsAllianceChatJoined = false;
        }
    }

    private IEnumerator ILeaveAlliance()
    {
        BlockUI();
        Response response = new Response();

        yield return StartCoroutine(m_RequestManager.LeaveAlliance(response));

        if (response.Code == 200)
        {
            // On success it clears alliance-bound local state: the gifts list is replaced with an
            // empty one, the gifts badge is updated, alliance events are removed and the events
            // interface is refreshed.
            Game.Instance.PlayerAllianceGifts = new List<AllianceGift>();
            uiScripts.uiAllianceGiftsNotify.OnUpdateEvent();
            UINotification.Instance.Show(I2.Loc.ScriptLocalization.LeaveAlliance, I2.Loc.ScriptLocalization.LeaveAllianceSuccess, "advisor_circle");
            Game.Instance.GameEvents.RemoveAll(g => g.GameEventType == GameEvent.EventType.AllianceEvent);
            UpdateEventsInterface();
        }
        else if (response.Message["errorMessage"] != null && response.Message["errorMessage"].Value == "King cannot leave alliance")
        {
            // Reached when the reply's errorMessage equals the fixed text tested above. Any other
            // failure falls through to the generic failure message.
            UINotification.Instance.Show(I2.Loc.ScriptLocalization.LeaveAlliance, I2.Loc.ScriptLocalization.ErrorWonderKingCannotLeaveAlliance, "advisor_circle");
        }
        else
        {
            UINotification.Instance.Show(I2.Loc.ScriptLocalization.LeaveAlliance, I2.Loc.ScriptLocalization.LeaveAllianceFailed, "advisor_circle");
        }

        UnBlockUI();
    }

    public void CheckAllianceAcronym(string acronym, Action<bool> callback)
    {
        StartCoroutine(ICheckAllianceAcronym(acronym, callback));
    }

    /// <summary>
    /// The callback receives acronymTaken only when the reply is 200 and carries that key. Every
    /// other outcome reports true, so a failed check is treated as taken. UnBlockUI runs on both
    /// paths.
    /// </summary>
    private IEnumerator ICheckAllianceAcronym(string allianceAcronym, Action<bool> callback)
    {
        BlockUI();
        Response response = new Response();

        yield return StartCoroutine(m_RequestManager.CheckAllianceAcronym(allianceAcronym, response));

        object acronymTakenObject;
        if (response.Code == 200 && response.Message.TryGetValue("acronymTaken", out acronymTakenObject))
        {
            bool acronymTaken = ConvertJson.ToBoolean(acronymTakenObject);
            callback(acronymTaken);
            UnBlockUI();
            yield break;
        }

        callback(true);
        UnBlockUI();
    }

    public void CheckAllianceName(string name, Action<bool> callback)
    {
        StartCoroutine(ICheckAllianceName(name, callback));
    }

    /// <summary>
    /// Works like ICheckAllianceAcronym, but uses the "nameTaken" key. A failed or incomplete reply
    /// reports the name as taken.
    /// </summary>
    private IEnumerator ICheckAllianceName(string allianceName, Action<bool> callback)
    {
        BlockUI();
        Response response = new Response();

        yield return StartCoroutine(m_RequestManager.CheckAllianceName(allianceName, response));

        object nameTakenObject;
        if (response.Code == 200 && response.Message.TryGetValue("nameTaken", out nameTakenObject))
        {
            bool nameTaken = ConvertJson.ToBoolean(nameTakenObject);
            callback(nameTaken);
            UnBlockUI();
            yield break;
        }

        callback(true);
        UnBlockUI();
    }

    public void CreateAlliance(string allianceName, string allianceAcronym, Action<JSONNode, bool> callback)
    {
        StartCoroutine(ICreateAlliance(allianceName, allianceAcronym, callback));
    }

    private IEnumerator ICreateAlliance(string allianceName, string allianceAcronym, Action<JSONNode, bool> callback)
    {
        BlockUI();
        Response response = new Response();
        // NeverBeenInAlliance is read before the request, so the callback gets the value as it
        // stood before the alliance was created.
        bool userHasNeverBeenInAlliance = Game.Instance.User.NeverBeenInAlliance;

        yield return StartCoroutine(m_RequestManager.CreateAlliance(allianceName, allianceAcronym, response));

        // Success passes a null node and failure passes the whole reply message, so callers tell
        // the two apart by null.
        if (response.Code == 200)
        {
            callback(null, userHasNeverBeenInAlliance);
        }
        else
        {
            callback(response.Message, userHasNeverBeenInAlliance);
        }

        UnBlockUI();
    }

    public void JointAlliance(int id)
    {
        StartCoroutine(IJoinAlliance(id));
    }

    private IEnumerator IJoinAlliance(int id)
    {
        BlockUI();

        // The tracking call is made before the request, so it runs even when the join fails.
        MobileAppTrackerHandler.TrackJoinAlliance(id.ToString());

        Response response = new Response();
        bool userHasNeverBeenInAlliance = Game.Instance.User.NeverBeenInAlliance;
        yield return StartCoroutine(RequestManager.Instance.RequestJoinAlliance(id, response));

        if (response.Code == 200)
        {
            // First-time joiners get the free gold modal and have the free gold button hidden.
            // Returning members get a notification. A failure shows a notification with no server
            // detail.
            if (userHasNeverBeenInAlliance)
            {
                ShowGeneralModal(I2.Loc.ScriptLocalization.JoinAlliance,
                                 I2.Loc.ScriptLocalization.FreeGold,
                                 I2.Loc.ScriptLocalization.Get("Notice100Gold", true, 40),
                                 true);
                uiComponents.freeGoldButton.SetActive(false);
            }
            else
            {
                UINotification.Instance.Show(I2.Loc.ScriptLocalization.JoinAlliance, I2.Loc.ScriptLocalization.JoinAllianceSuccess, "advisor_circle");
            }
        }
        else
        {
            UINotification.Instance.Show(I2.Loc.ScriptLocalization.JoinAlliance, I2.Loc.ScriptLocalization.JoinAllianceFailed, "error_icon");
        }

        UnBlockUI();
    }

    public void JointAlliance(string acronym)
    {
        StartCoroutine(IJoinAlliance(acronym));
    }

    /// <summary>
    /// Differs from the id overload in two ways: returning members get a modal on success, and a
    /// failure message includes the server's errorMessage.
    /// </summary>
    private IEnumerator IJoinAlliance(string acronym)
    {
        BlockUI();

        MobileAppTrackerHandler.TrackJoinAlliance(acronym);

        Response response = new Response();
        bool userHasNeverBeenInAlliance = Game.Instance.User.NeverBeenInAlliance;
        yield return StartCoroutine(RequestManager.Instance.RequestJoinAlliance(acronym, response));

        if (response.Code == 200)
        {
            if (userHasNeverBeenInAlliance)
            {
                ShowGeneralModal(I2.Loc.ScriptLocalization.JoinAlliance, 
                                 I2.Loc.ScriptLocalization.FreeGold, 
                                 I2.Loc.ScriptLocalization.Get("Notice100Gold", true, 40), 
                                 true);
                uiComponents.freeGoldButton.SetActive(false);
            }
            else
            {
                ShowGeneralModal(I2.Loc.ScriptLocalization.JoinAlliance, String.Empty, I2.Loc.ScriptLocalization.JoinAllianceSuccess, true);
            }
        }
        else
        {
            string errorMessage = String.Empty; 
            object errorMessageResponse;
            // Example: an errorMessage of "X" produces JoinAllianceFailed followed by ": X". A
            // missing or empty message leaves the base text alone.
            if (response.Message != null && response.Message.TryGetValue("errorMessage", out errorMessageResponse))
            {
                errorMessage = ConvertJson.ToString(errorMessageResponse);
            }

            ShowGeneralModal(I2.Loc.ScriptLocalization.JoinAlliance, String.Empty, I2.Loc.ScriptLocalization.JoinAllianceFailed + (!String.IsNullOrEmpty(errorMessage) ? ": " + errorMessage : String.Empty), true);
        }

        UnBlockUI();
    }

    public void GetAlliance()
    {
        StartCoroutine(IGetAlliance());
    }

    private IEnumerator IGetAlliance()
    {
        BlockUI();
        Response response = new Response();
        yield return StartCoroutine(RequestManager.Instance.RequestGetAlliance(response));

        // The reply code is not checked. UpdateAlliance is raised with null whenever the reply
        // lacks "alliance", so listeners must handle a null alliance.
        Alliance alliance = null;
        object allianceObj;
        if (response.Message.TryGetValue("alliance", out allianceObj))
        {
            alliance = new Alliance((JSONNode)allianceObj);
        }
        if (UpdateAlliance != null)
        {
            UpdateAlliance(alliance);
        }

        UnBlockUI();
    }

    /// <summary>
    /// searchKey defaults to null and is passed unchanged to IGetJoinAlliances.
    /// </summary>
    public void GetJoinAlliances(string searchKey = null)
    {
        StartCoroutine(IGetJoinAlliances(searchKey));
    }

    #endregion ALLIANCE
}
