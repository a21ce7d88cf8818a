/*
 * Turns player actions into game-server requests that run as Unity coroutines: marches, map-zone
 * subscriptions, healing, training, rewards, account linking and store purchases. Each public
 * entry point builds its parameters or a JSON payload and starts a private coroutine. That
 * coroutine waits on a RequestManager coroutine which fills a shared Response object, then
 * branches on Response.Code to update UI, local game state or the caller's callbacks. Long actions
 * cover the screen through BlockUI/UnBlockUI, while map-zone traffic uses a counted bottom-left
 * loader instead. Purchase results are logged to the Facebook SDK and a tracker, and store packs
 * are rebuilt on a task queue capped at 100 entries.
 */
using Facebook.Unity;
using Holoville.HOTween;
using I2.Loc;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public partial class GameManager : MonoBehaviour
{

    #region Methods

    #region March Methods
    /// <summary>
    /// Builds the march payload from the resource JSON, the target cell and the duration, logs a
    /// metric, then hands off to IStartMarch, which owns the UI blocking. For example,
    /// coordFinished (12, 34) is sent as finishCoordinateX 12 and finishCoordinateY 34.
    /// </summary>
    public void StartTradeMarch(Vector2 coordFinished, float duration, SimpleJson.JSONClass contentJson)
    {
        SimpleJson.JSONClass marchDto = new SimpleJson.JSONClass();
        marchDto.Add("resources", contentJson);
        marchDto.Add("finishCoordinateX", coordFinished.x);
        marchDto.Add("finishCoordinateY", coordFinished.y);
        marchDto.Add("marchTime", duration);
        // The integer value of the enum member is sent, so renumbering March.Type changes the
        // payload.
        marchDto.Add("type", (int)March.Type.Trade);
        MetricsManagerHandler.Log_ActionKingdomView("Resource Selector", "March " + March.Type.Trade.ToString());
        StartCoroutine(IStartMarch(marchDto, March.Type.Trade));
    }

    /// <summary>
    /// Keeps the screen blocked for the whole request. On any code other than 200 it picks a
    /// notification by march type and by text found in the server message.
    /// </summary>
    private IEnumerator IStartMarch(SimpleJson.JSONClass json, March.Type marchType)
    {
        BlockUI();
        Response response = new Response();
        // Yielding on the nested coroutine waits until it finishes, so response is filled before
        // it is read below.
        yield return StartCoroutine(m_RequestManager.StartMarch(json, response));
        if (response.Code == 200)
        {
            // Succeeded
        }
        else
        {
            // Trade marches match neither branch and only reach the active-marches check further
            // down.
            if (marchType == March.Type.Reinforce)
            {
                // Errors are matched by substring, so any other wording falls through to the
                // generic try-again notification.
                if (response.Message.ToString().IndexOf("March size is bigger than troop capacity") != -1)
                    UINotification.Instance.Show(ScriptLocalization.MarchSizeBiggerThanCapacityTitle, ScriptLocalization.MarchSizeBiggerThanCapacityMessage, "error_icon");
                else if (response.Message.ToString().IndexOf("ER_DUP_ENTRY") != -1)
                    UINotification.Instance.Show(ScriptLocalization.ActionNotCompleted, ScriptLocalization.OneReinforceMarchMessage, "error_icon");
                else
                    UINotification.Instance.Show(ScriptLocalization.ActionNotCompleted, ScriptLocalization.PleaseTryAgainLater, "error_icon");
            }
            else if (marchType == March.Type.RallyJoin)
            {
                // This phrase reads "troops capacity", while the Reinforce branch looks for "troop
                // capacity"; each branch matches only its own text.
                if (response.Message.ToString().IndexOf("March size is bigger than troops capacity") != -1)
                    UINotification.Instance.Show(ScriptLocalization.MarchSizeBiggerThanCapacityTitle, ScriptLocalization.MarchSizeBiggerThanCapacityMessage, "error_icon");
                else if (response.Message.ToString().IndexOf("ER_DUP_ENTRY") != -1)
                    UINotification.Instance.Show(ScriptLocalization.OneRallyMarchTitle, ScriptLocalization.OneRallyMarchMessage, "error_icon");
                else
                    UINotification.Instance.Show(ScriptLocalization.ActionNotCompleted, ScriptLocalization.PleaseTryAgainLater, "error_icon");
            }
            // This check runs for every march type, so a Reinforce or RallyJoin failure carrying
            // this text shows a second notification after the one above.
            if (response.Message.ToString().IndexOf("Cannot modify active marches amount") != -1)
                UINotification.Instance.Show(ScriptLocalization.ActionNotCompleted, ScriptLocalization.PleaseTryAgainLater, "error_icon");
        }

        // Waits one frame, so UnBlockUI runs after the frame in which the notification was shown.
        yield return null;
        UnBlockUI();
    }
    #endregion

    #region Map Methods
    /// <summary>
    /// Moves the player's own cell and its four neighbours to the front of the caller's list,
    /// changing that list in place, then sends the cells as ids in that order. Each priority cell
    /// found is moved to index 0 in turn (up, down, left, right, own), so the final front order is
    /// own, right, left, down, up. For example, [A, up, own] becomes [up, A, own] and then [own,
    /// up, A].
    /// </summary>
    public void SubscribeToMapZone(List<Vector2> listCells, bool isFirstSubscribe = false)
    {
        List<Vector2> listPriorityCells = new List<Vector2>();
        // Converts the player's grid position to the subscription cell that contains it.
        Vector2 userCell = CellSubscriptionManager.GridToCell(Game.Instance.User.X, Game.Instance.User.Y);
        listPriorityCells.Add(userCell + new Vector2(0, 1));
        listPriorityCells.Add(userCell - new Vector2(0, 1));
        listPriorityCells.Add(userCell - new Vector2(1, 0));
        listPriorityCells.Add(userCell + new Vector2(1, 0));
        listPriorityCells.Add(userCell);
        foreach (Vector2 priorityCell in listPriorityCells)
        {
            // Only cells already in the list are moved; a priority cell the caller did not pass is
            // never added.
            if (listCells.Contains(priorityCell))
            {
                listCells.Remove(priorityCell);
                listCells.Insert(0, priorityCell);
            }
        }
        
        SimpleJson.JSONArray array = new SimpleJson.JSONArray();
        // Cell ids are added in list order, so the priority cells lead the request.
        listCells.ForEach(x => array.Add(new SimpleJson.JSONData(CellSubscriptionManager.GetCellId(x))));
        StartCoroutine(ISubscribeToMapZone(array, isFirstSubscribe));
    }

    /// <summary>
    /// The loader show and hide bracket the request so the counter in ManageBottomLoader returns to
    /// its earlier value whatever code comes back.
    /// </summary>
    private IEnumerator ISubscribeToMapZone(SimpleJson.JSONArray array, bool isFirstSubscribe = false)
    {
        ManageBottomLoader(show: true);
        Response response = new Response();
        yield return StartCoroutine(RequestManager.Instance.SubscribeOnMapZone(array, response, isFirstSubscribe));

        ManageBottomLoader(show: false);
        if (response.Code == 500)
        {
            yield break;
        }
    }

    /// <summary>
    /// Sends nothing for a null or empty list; unlike subscribing, the order of the cells is left
    /// as given.
    /// </summary>
    public void UnSubscribeToMapZone(List<Vector2> listOfCells, bool isLastUnsubscribe = false)
    {

        if (listOfCells != null && listOfCells.Count > 0)
        {
            SimpleJson.JSONArray array = new SimpleJson.JSONArray();
            listOfCells.ForEach(x => array.Add(new SimpleJson.JSONData(CellSubscriptionManager.GetCellId(x))));

            StartCoroutine(IUnSubscribeToMapZone(array, isLastUnsubscribe));
        }

    }

    /// <summary>
    /// Mirrors ISubscribeToMapZone: the bottom loader is counted up before the request and down
    /// after it on every code.
    /// </summary>
    private IEnumerator IUnSubscribeToMapZone(SimpleJson.JSONArray array, bool isLastUnsubscribe = false)
    {
        ManageBottomLoader(true);

        Response response = new Response();
        yield return StartCoroutine(RequestManager.Instance.UnsubscribeOnMapZone(array, response, isLastUnsubscribe));

        this.ManageBottomLoader(false);
        if (response.Code == 500)
        {
            yield break;
        }
        if (response.Code == 200)
        {
        }
    }
    #endregion

    #region Start Heal

    /// <summary>
    /// The metric is logged as soon as the coroutine starts, before the server answers and whatever
    /// the outcome.
    /// </summary>
    public void StartHeal(SimpleJson.JSONClass troops, bool instantHeal)
    {
        StartCoroutine(IStartHeal(troops, instantHeal));
        MetricsManagerHandler.Log_ActionCityView("Start Heal");
    }

    private IEnumerator IStartHeal(SimpleJson.JSONClass troops, bool instantHeal)
    {
        // UnBlockUI at the end runs on every code, so the overlay never stays up after a failed
        // heal.
        BlockUI();
        Response response = new Response();
        yield return StartCoroutine(m_RequestManager.StartHeal(response, troops, instantHeal));
        if (response.Code == 200)
        {
            // Succeeded

        }
        UnBlockUI();
    }
    #endregion

    /// <summary>
    /// Returns at once. When GoldAmount is below amount it opens a confirmation modal whose accept
    /// action opens the store, then returns false so the caller must stop the action. For example,
    /// 30 gold against a cost of 50 gives the modal and false, while 50 against 50 gives true.
    /// </summary>
    public bool CheckIfEnoughGoldAvailable(int amount)
    {
        if (m_GameInstance.GoldAmount < amount)
        {
            EventDelegate.Callback confirmation = delegate ()
            {
                // The store window is opened only when it is assigned.
                if (Instance.uiWindows.store != null)
                {
                    UIWindow.Show(Instance.uiWindows.store);
                }
            };

            Instance.uiModals.generalModalWithConfirmation.SetValues(confirmation, Instance.uiModals.generalModalWithConfirmation.CloseModal, ScriptLocalization.NotEnoughGold, ScriptLocalization.Get("NotEnoughGoldGoToStoreToPurchase", false, 40), false);
            Instance.uiModals.generalModalWithConfirmation.CustomizeForAskToBuyGold();
            UIModal.Instance.Show(Instance.uiModals.generalModalWithConfirmation.gameObject);
            return false;
        }
        return true;
    }

    public void ChangeUserAvatar(int avatarType, System.Action<bool> callback)
    {
        StartCoroutine(IChangeUserAvatar(avatarType, callback));
    }

    /// <summary>
    /// The overlay is lifted before the callback runs, and the local avatar changes only after a
    /// 200. The callback is invoked without a null check, so callers must pass one.
    /// </summary>
    private IEnumerator IChangeUserAvatar(int avatarType, System.Action<bool> callback)
    {
        Response response = new Response();
        BlockUI();
        yield return StartCoroutine(m_RequestManager.ChangePlayerAvatar(avatarType, response));
        UnBlockUI();
        if (response.Code == 200)
        {
            // The int is cast straight to User.AvatarType; a number with no matching member is
            // stored as is.
            Game.Instance.User.Avatar = (User.AvatarType)avatarType;
            callback(true);
        }
        else
        {
            callback(false);
        }
    }

    /// <summary>
    /// Drops the player's own help requests from the array, stores the rest in Game, then shows or
    /// hides the help-all button to match.
    /// </summary>
    private void SetHelpRequests(SimpleJson.JSONArray helpRequests)
    {
        List<SimpleJson.JSONNode> jsonNodesToRemove = new List<SimpleJson.JSONNode>();
        // Matching nodes are only collected here and removed after the loop, so the array is not
        // changed while foreach is enumerating it.
        foreach (SimpleJson.JSONNode json in helpRequests)
        {
            object outUserId;
            // Entries without a userId are kept.
            if (json.TryGetValue("userId", out outUserId))
            {
                int userId = ConvertJson.ToInt32(outUserId);
                if (userId == Game.Instance.User.Id)
                {
                    jsonNodesToRemove.Add(json);
                }
            }
        }
        foreach (var nodeToRemove in jsonNodesToRemove)
        {
            helpRequests.Remove(nodeToRemove);
        }
        Game.Instance.setHelpsRequested(helpRequests);
        // Must run after setHelpsRequested, since showHelpAll is evaluated against the newly
        // stored list.
        NGUITools.SetActive(uiComponents.helpAllButton, Game.Instance.showHelpAll());
    }

    public void SetUserName(string name)
    {
        StartCoroutine(ISetUserName(name));
    }

    /// <summary>
    /// UpdateUserName is raised on failure as well, with false, so listeners can react either way;
    /// the null check covers the case where nothing has subscribed.
    /// </summary>
    private IEnumerator ISetUserName(string name)
    {
        BlockUI();
        Response response = new Response();
        yield return StartCoroutine(m_RequestManager.SetUserName(name, response));
        bool nameUpdated = false;
        if (response.Code == 200)
        {
            nameUpdated = true;
        }

        if (UpdateUserName != null)
        {
            UpdateUserName(nameUpdated);
        }

        UnBlockUI();
    }

    public void CollectSecretGift()
    {
        StartCoroutine(ICollectSecretGift());
    }

    /// <summary>
    /// Shows the collected notification only when the response code is 200. It then passes the next gift
    /// from the response, or null when the key is absent, to the secret-gift UI.
    /// </summary>
    public IEnumerator ICollectSecretGift()
    {
        BlockUI();
        Response response = new Response();
        yield return StartCoroutine(m_RequestManager.CollectSecretGift(response));
        if (response.Code != 200)
        {
            UnBlockUI();
            yield break;
        }

        string textNotification = string.Empty;
        // The title is read before Set below replaces the gift data, so the notification names the
        // reward just collected.
        textNotification += uiScripts.uiSecretGift.RewardItem.GetTitle();
        UINotification.Instance.Show(ScriptLocalization.CollectSecretGiftConfirmation, textNotification, "chest_open");

        SimpleJson.JSONNode secretGift = null;
        object secretGiftJson = null;
        if (response.Message.TryGetValue("secretGift", out secretGiftJson))
        {
            secretGift = (SimpleJson.JSONNode)secretGiftJson;
        }
        uiScripts.uiSecretGift.Set(secretGift);

        UnBlockUI();
    }

    public void CollectDailyBonus(System.Action<bool> callback, bool videoAd = false, bool facebookLike = false, bool autoClose = false)
    {
        StartCoroutine(ICollectDailyBonus(callback, videoAd, facebookLike, autoClose));
    }

    /// <summary>
    /// Calls UnBlockUI but never BlockUI, so blocking the screen beforehand is the caller's job.
    /// The end-of-frame wait lets the overlay fade start before the callback or failure modal runs.
    /// </summary>
    public IEnumerator ICollectDailyBonus(System.Action<bool> callback, bool videoAd = false, bool facebookLike = false, bool autoClose = false)
    {

        Response response = new Response();
        yield return StartCoroutine(m_RequestManager.CollectDailyReward(response, videoAd, facebookLike, autoClose));
        UnBlockUI();

        yield return new WaitForEndOfFrame();

        if (response.Code == 200)
        {
            callback(true);
        }
        else
        {
            ShowGeneralModal(ScriptLocalization.ActionNotCompleted, string.Empty, ScriptLocalization.PleaseTryAgainLater, true);
            callback(false);
        }
    }

    public void FacebookLinkAccount(string fbUserId, string fbUserAccessToken, System.Action FailedResponse, System.Action<SimpleJson.JSONNode, bool> SuccesfulResponse)
    {
        StartCoroutine(IFacebookLinkAccount(fbUserId, fbUserAccessToken, FailedResponse, SuccesfulResponse));
    }

    /// <summary>
    /// Only code 500 counts as failure. Any other code marks Facebook as authenticated and passes
    /// the message on with false as the second argument.
    /// </summary>
    private IEnumerator IFacebookLinkAccount(string fbUserId, string fbUserAccessToken, System.Action FailedResponse, System.Action<SimpleJson.JSONNode, bool> SuccesfulResponse)
    {
        Response response = new Response();
        yield return StartCoroutine(m_RequestManager.LinkFacebookAccount(response, fbUserId, fbUserAccessToken));

        if (response.Code == 500)
        {
            // Casts the message node to string for the log line.
            Debug.LogError("Facebook link account error: " + (string) response.Message);
            FailedResponse();
        }
        else
        {
            AccountManager.IsFbAuthentificated = true;
            SuccesfulResponse(response.Message, false);
        }

    }
    /// <summary>
    /// Returned as a bare enumerator, so the caller must run it with StartCoroutine. On success it
    /// passes null and true, unlike the link call, which passes the message and false.
    /// </summary>
    public IEnumerator IChooseFacebookLinkAccount(string account, System.Action FailedResponse, System.Action<SimpleJson.JSONNode, bool> SuccesfulResponse)
    {
        Response response = new Response();
        yield return StartCoroutine(m_RequestManager.ChooseFacebookLinkAccount(response, account));

        if (response.Code == 500)
        {
            FailedResponse();
        }
        else
        {
            AccountManager.IsFbAuthentificated = true;
            SuccesfulResponse(null, true);
        }
    }

    public void DisconnectFacebookAccount()
    {
        StartCoroutine(IDisconnectFacebookAccount());
    }

    /// <summary>
    /// Only on 200 does it clear the flag, refresh the connectivity options, revoke the SDK session
    /// when the SDK is initialised and show the notification. Other codes leave the local state as
    /// it was.
    /// </summary>
    public IEnumerator IDisconnectFacebookAccount()
    {
        Response response = new Response();
        yield return StartCoroutine(m_RequestManager.DisconnectFacebookAccount(response));

        if (response.Code == 200)
        {
            AccountManager.IsFbAuthentificated = false;
            uiScripts.uiMoreWindows.windows.connectivity.GetComponent<UIConnectivityOptions>().RefreshFacebookOptions();
            if (Facebook.Unity.FB.IsInitialized)
            {
                RemovePermissionsAndLogout(AccessToken.CurrentAccessToken);
            }
            UINotification.Instance.Show("Facebook account disconnected", "You have successfully disconnected your Facebook account", "fb_icon_round");
        }
    }

    //Google Play
    public void GooglePlayLinkAccount(string gpUserId, string gpUserAccessToken, System.Action FailedResponse, System.Action<SimpleJson.JSONNode, bool> SuccesfulResponse)
    {
        StartCoroutine(IGooglePlayLinkAccount(gpUserId, gpUserAccessToken, FailedResponse, SuccesfulResponse));
    }
    /// <summary>
    /// Unlike the Facebook link, success here does not set IsGPAuthentificated; the choose and
    /// switch calls below set it.
    /// </summary>
    private IEnumerator IGooglePlayLinkAccount(string gpUserId, string gpUserAccessToken, System.Action FailedResponse, System.Action<SimpleJson.JSONNode, bool> SuccesfulResponse)
    {
        Response response = new Response();
        yield return StartCoroutine(m_RequestManager.LinkGooglePlayAccount(response, gpUserId, gpUserAccessToken));

        if (response.Code == 500)
        {
            Debug.LogError("Google Play  link account error: " + (string)response.Message);
            FailedResponse();
        }
        else
        {
            SuccesfulResponse(response.Message, false);
        }
    }

    /// <summary>
    /// As with the Facebook variant, only 500 is a failure, and any other code sets the flag and
    /// reports true.
    /// </summary>
    public IEnumerator IChooseGooglePlayLinkAccount(string account, System.Action FailedResponse, System.Action<bool> SuccesfulResponse)
    {
        Response response = new Response();
        yield return StartCoroutine(m_RequestManager.ChooseGooglePlayLinkAccount(response, account));

        if (response.Code == 500)
        {
            FailedResponse();
        }
        else
        {
            AccountManager.IsGPAuthentificated = true;
            SuccesfulResponse(true);
        }
    }

    public IEnumerator ISwitchGooglePlayAccount(System.Action FailedResponse, System.Action<bool> SuccesfulResponse)
    {
        Response response = new Response();
        yield return StartCoroutine(m_RequestManager.SwitchGooglePlayAccount(response));

        if (response.Code == 500)
        {
            FailedResponse();
        }
        else
        {
            AccountManager.IsGPAuthentificated = true;
            SuccesfulResponse(true);
        }
    }

    /// <summary>
    /// Returns true for any id; the argument is not read and no request is made.
    /// </summary>
    public bool HasProgress(string gpUserId)
    {
            return true;

    }

    /// <summary>
    /// Clears the local state without any server request. IDisconectGooglePlayAccount does the same
    /// work only after the server answers 200.
    /// </summary>
    public void DisconnectGooglePlayAccount()
    {
        AccountManager.IsGPAuthentificated = false;
        uiScripts.uiMoreWindows.windows.connectivity.GetComponent<UIConnectivityOptions>().RefreshGooglePlayOptions();
        // Signs out of the platform session only when one is active.
        if (isSocialAuthenticated)
        {
            SocialSignOut();
        }
        UINotification.Instance.Show("Google Play account disconnected", "You have successfully disconnected your Goole Play account", "google_play_services_button");
    }

    public IEnumerator IDisconectGooglePlayAccount()
    {
        Response response = new Response();
        yield return StartCoroutine(m_RequestManager.DisconnectGooglePlayAccount(response));


        if (response.Code == 200)
        {
            AccountManager.IsGPAuthentificated = false;
            uiScripts.uiMoreWindows.windows.connectivity.GetComponent<UIConnectivityOptions>().RefreshGooglePlayOptions();
            if (isSocialAuthenticated)
            {
                SocialSignOut();
            }
            UINotification.Instance.Show("Google Play account disconnected", "You have successfully disconnected your Goole Play account", "google_play_services_button");
        }
    }

    public void CheckCompletedAchievments()
    {
        StartCoroutine(ICheckCompletedAchievments());
    }


    /// <summary>
    /// Waits for initialisation to end, fetches completed quests and unlocks the achievement mapped
    /// to each listed quest id. It then unlocks two threshold achievements from local state.
    /// </summary>
    private IEnumerator ICheckCompletedAchievments()
    {
        Response response = new Response();

        // WaitWhile re-checks every frame, so the request is not sent while isInitialising is
        // true.
        yield return new WaitWhile(() => isInitialising == true);

        yield return StartCoroutine(m_RequestManager.GetCompletedQuests(response));

        if (response.Code == 200)
        {
            // The loop below expects the "quests" value to be an array.
            SimpleJson.JSONArray array = (response.Message.GetValue("quests") as SimpleJson.JSONArray);
            foreach (SimpleJson.JSONNode content in array)
            {
                int id = ConvertJson.ToInt32(content.GetValue("id"));

                // Quest ids not listed fall to default and unlock nothing; a quest listed twice
                // only repeats the same unlock.
                switch (id)
                {
                    case 31:
                        Instance.UnlockAchievement("YOUR_ACHIEVEMENT_ID_1");
                        break;

                    case 47:
                        Instance.UnlockAchievement("YOUR_ACHIEVEMENT_ID_2");
                        break;

                    case 55:
                        Instance.UnlockAchievement("YOUR_ACHIEVEMENT_ID_3");
                        break;

                    case 120:
                        Instance.UnlockAchievement("YOUR_ACHIEVEMENT_ID_4");
                        break;

                    case 147:
                        Instance.UnlockAchievement("YOUR_ACHIEVEMENT_ID_5");
                        break;

                    case 645:
                        Instance.UnlockAchievement("YOUR_ACHIEVEMENT_ID_6");
                        break;

                    case 509:
                        Instance.UnlockAchievement("YOUR_ACHIEVEMENT_ID_7");
                        break;

                    case 578:
                        Instance.UnlockAchievement("YOUR_ACHIEVEMENT_ID_8");
                        break;

                    default:
                        break;
                }
            }
        }
        #region achievements
        // These checks run even when the quest request failed. For example, Power 1000 unlocks the
        // achievement, while 999 does not.
        if (Game.Instance.User.Power >= 1000)
        {
            UnlockAchievement("YOUR_ACHIEVEMENT_ID_9");
        }

        if (m_GameInstance.HeroHandler.Hero.Level >= 3)
        {
            UnlockAchievement("YOUR_ACHIEVEMENT_ID_10");
        }


        #endregion

    }

    /// <summary>
    /// The callback is optional and receives the raw Response, so the caller interprets the code;
    /// the same pattern holds for logout and forgot-password below.
    /// </summary>
    public void CreateNewAccount(string email, string password, System.Action<Response> callback)
    {
        StartCoroutine(ICreateNewAccount(email, password, callback));
    }

    private IEnumerator ICreateNewAccount(string email, string password, System.Action<Response> callback)
    {
        Response response = new Response();
        yield return StartCoroutine(m_RequestManager.CreateNewAccount(email, password, response));

        if (callback != null)
        {
            callback(response);
        }
    }

    public void LogOutAccount(System.Action<Response> callback)
    {
        StartCoroutine(ILogOutAccount(callback));
    }

    private IEnumerator ILogOutAccount(System.Action<Response> callback)
    {
        Response response = new Response();
        yield return StartCoroutine(m_RequestManager.LogOutAccount(response));

        if (callback != null)
        {
            callback(response);
        }
    }

    public void ForgotAccountPassword(string account, System.Action<Response> callback)
    {
        StartCoroutine(IForgotAccountPassword(account, callback));
    }

    private IEnumerator IForgotAccountPassword(string account, System.Action<Response> callback)
    {
        Response response = new Response();
        yield return StartCoroutine(m_RequestManager.ForgotAccountPassword(account, response));

        if (callback != null)
        {
            callback(response);
        }
    }

    public void StartTrain(uint tier, uint type, uint amount)
    {
        StartCoroutine(IStartTrain(tier, type, amount));
    }

    /// <summary>
    /// The training event is tracked before the request, so it is recorded even when the server
    /// rejects the order.
    /// </summary>
    private IEnumerator IStartTrain(uint tier, uint type, uint amount)
    {
        Response response = new Response();

        BlockUI();
        MobileAppTrackerHandler.TrackTrainTroops(tier, type, amount);

        yield return StartCoroutine(m_RequestManager.Train(tier, type, amount, response));
        if (response.Code == 200)
        {
            // Succeeded
        }
        UnBlockUI();
    }

    /// <summary>
    /// Fire-and-forget: the response object is never read. LogEnterMoreDetailsStorePack follows the
    /// same pattern.
    /// </summary>
    public void LogEnterStore()
    {
        Response response = new Response();
        StartCoroutine(m_RequestManager.LogEnterStore(response));
    }
    public void LogEnterMoreDetailsStorePack(string externalId)
    {
        Response response = new Response();
        StartCoroutine(m_RequestManager.LogMoreDetailsStorePack(response, externalId));
    }

    /// <summary>
    /// The lock serialises access to TaskQueue. Once 100 tasks are waiting, further tasks are
    /// dropped without notice, so a 101st call while the queue is full does nothing.
    /// </summary>
    public void ScheduleTask(Task newTask)
    {
        lock (this._queueLock)
        {
            if (TaskQueue.Count < 100)
            {
                TaskQueue.Enqueue(newTask);
            }
        }
    }

    public void BuyProductWithId(string _productId)
    {
        IAPStoreManager.Instance.PurchaseProductWithId(_productId, PurchaseWithIdFinished);
    }

    /// <summary>
    /// On validation, logs revenue to the Facebook SDK using the store's localised price string and
    /// records the purchase with the tracker. Either way it shows a result notification and
    /// refreshes the store view.
    /// </summary>
    public void PurchaseWithIdFinished(bool validated, bool failWhenPurchasingInAppStore, string _productId)
    {
        Debug.Log("iap> Purchase FINISHED ---->>>> validated = " + validated + " failedWhenPurchasingInStore: " + failWhenPurchasingInAppStore);

        if (validated)
        {
            GameStorePack gameStorePack = Game.Instance.GameStorePacks.Find(x => x.ExternalId == _productId);
            float nPrice = 0;
            Dictionary<string, object> iapParameters = new Dictionary<string, object>();
            iapParameters.Add("Package Name", _productId);
            iapParameters.Add("Package ID", _productId);

            string localPrice = Singleton<MobileStore>.Instance.GetProductPrice(_productId);
            // The price string must parse as a plain number. A string with extra text such as a
            // currency symbol fails, which skips the Facebook log, but the tracker still receives
            // the raw string.
            if (float.TryParse(localPrice, out nPrice))
            {
                // When the SDK is not ready, it is initialised first and the purchase is logged in
                // the init callback.
                if (!FB.IsInitialized)
                {
                    //Initialises the Facebook SDK.
                    FB.Init(() =>
                    {
                        FB.LogPurchase(nPrice, IAPStoreManager.Instance.currencyCode, iapParameters);
                    });
                }
                else
                {
                    FB.LogPurchase(nPrice, IAPStoreManager.Instance.currencyCode, iapParameters);
                }
            }
            else
            {
            }

            MobileAppTrackerHandler.TrackPurchaseCompleted(localPrice, _productId, _productId, IAPStoreManager.Instance.currencyCode);

            UINotification.Instance.Show(ScriptLocalization.PurchaseCompletedSubTitle, ScriptLocalization.PurchaseCompletedMessage, "advisor_circle");

        }
        else
        {
            // Separates failures inside the app store from other validation failures, so the
            // player sees which side failed.
            if (failWhenPurchasingInAppStore)
            {
                UINotification.Instance.Show(ScriptLocalization.PurchaseNotCompletedSubTitle, ScriptLocalization.PurchaseNotCompletedAppStoreFault, "error_icon");
            }
            else
            {
                UINotification.Instance.Show(ScriptLocalization.PurchaseNotCompletedSubTitle, ScriptLocalization.PurchaseNotCompletedMessage, "error_icon");

            }
        }

        Instance.uiScripts.store.products.UpdateView();

        

    }

    /// <summary>
    /// Unique offers and subscriptions are marked unavailable before the purchase starts; this
    /// method does not restore the flag when the purchase fails.
    /// </summary>
    public void BuyPackage(IAPStoreProduct storeProduct)
    {
        if (storeProduct.IsUniqueOffer || storeProduct.Type == IAPStoreProduct.PackType.Subscription)
        {
            storeProduct.IsAvailable = false;
        }

        IAPStoreManager.Instance.PurchaseProduct(storeProduct, PurchaseFinished);

    }

    /// <summary>
    /// Keeps only digit characters, so "$4.99" becomes "499" and the decimal point is lost.
    /// </summary>
    private string GetNumbers(string input)
    {

        return new string(input.Where(c => char.IsDigit(c)).ToArray());

    }

    public void PurchaseFinished(bool validated, bool failWhenPurchasingInAppStore, IAPStoreProduct sp)
    {
        Debug.Log("iap> Purchase FINISHED ---->>>> validated = " + validated + " failedWhenPurchasingInStore: " + failWhenPurchasingInAppStore);

        if (validated)
        {
            float nPrice = 0;
            Dictionary<string, object> iapParameters = new Dictionary<string, object>();
            iapParameters.Add("Package Name", sp.PackName);
            iapParameters.Add("Package ID", sp.ProductId);
            // Strips the currency code text before parsing. For example, "USD 4.99" with code
            // "USD" leaves " 4.99", which parses to 4.99 because surrounding whitespace is
            // accepted.
            string numberOnlyPrice = sp.Price.Replace(IAPStoreManager.Instance.currencyCode, string.Empty);
            if (float.TryParse(numberOnlyPrice, out nPrice))
            {
                if (!FB.IsInitialized)
                {
                    //Initialises the Facebook SDK.
                    FB.Init(() =>
                    {
                        FB.LogPurchase(nPrice, IAPStoreManager.Instance.currencyCode, iapParameters);
                    });
                }
                else
                {
                    FB.LogPurchase(nPrice, IAPStoreManager.Instance.currencyCode, iapParameters);
                }
            }
            else
                { }

            MobileAppTrackerHandler.TrackPurchaseCompleted(numberOnlyPrice, sp.ProductId, sp.PackName, IAPStoreManager.Instance.currencyCode);

            UINotification.Instance.Show(ScriptLocalization.PurchaseCompletedSubTitle, ScriptLocalization.PurchaseCompletedMessage, "advisor_circle");

            // After a successful asset-bundle pack purchase, the open special-pack display is
            // closed by sending OnClick to its close button. This happens only when the first
            // child carries the asset-bundle component.
            if (sp is IAPStoreProductAssetBundle && Instance.uiWindows.specialPackDisplay.transform.childCount > 0)
            {
                Transform prefab = Instance.uiWindows.specialPackDisplay.transform.GetChild(0);

                UIStoreIAPProductAssetBundle _uiStorePackAssetBundle = prefab.GetComponent<UIStoreIAPProductAssetBundle>();
                if (_uiStorePackAssetBundle != null)
                {
                    _uiStorePackAssetBundle.closeButton.SendMessage("OnClick");
                }
            }

        }
        else
        {
            if (failWhenPurchasingInAppStore)
            {
                UINotification.Instance.Show(ScriptLocalization.PurchaseNotCompletedSubTitle, ScriptLocalization.PurchaseNotCompletedAppStoreFault, "error_icon");
            }
            else
            {
                UINotification.Instance.Show(ScriptLocalization.PurchaseNotCompletedSubTitle, ScriptLocalization.PurchaseNotCompletedMessage, "error_icon");

            }
        }

        Instance.uiScripts.store.products.UpdateView();

    }

    /// <summary>
    /// The two ItemsHandler dictionaries are reset right away, while the product list is rebuilt
    /// later on the task queue. If the queue is full, the dictionaries are still cleared but the
    /// list is not rebuilt.
    /// </summary>
    public void RefreshStorePacks()
    {
        SimpleJson.JSONArray storePacksJSONArray = Game.Instance.StorePacks;
        ItemsHandler.BoostsInActiveStorePacks = new Dictionary<string, string>();
        ItemsHandler.PromoPacksWithTempBoosts = new Dictionary<string, string>();
        ScheduleTask(new Task(() =>
        {
            // A new list replaces the old one, so each refresh starts with no products.
            m_GameInstance.InAppPurchaseStoreItems = new List<IAPStoreProduct>();
            if (Debug.isDebugBuild)
            {
                // Logs the raw pack JSON only in debug builds.
                Console.WriteLine(Environment.NewLine + "[XXX] Refresh Store packs: " + storePacksJSONArray.ToString());
            }
            foreach (SimpleJson.JSONNode json in storePacksJSONArray)
            {
                IAPStoreProductFormatter iapStoreProduct = new IAPStoreProductFormatter(json);
                // Packs without a download path become plain products; the others become
                // asset-bundle products carrying the extra bundle fields.
                if (string.IsNullOrEmpty(iapStoreProduct.DownloadPath))
                {
                    m_GameInstance.InAppPurchaseStoreItems.Add(new IAPStoreProduct(iapStoreProduct.PackType, iapStoreProduct.ProductBackEndId, iapStoreProduct.ProductId,
                        iapStoreProduct.PackName, iapStoreProduct.GoldAmount, iapStoreProduct.GoldIncrease, iapStoreProduct.GoldCap,
                        iapStoreProduct.DaysSubscription, iapStoreProduct.ProductOffering, iapStoreProduct.ProductItems,
                        iapStoreProduct.IsUniqueOffer, iapStoreProduct.Position, iapStoreProduct.StartDate, iapStoreProduct.EndDate,
                        iapStoreProduct.SpecialTitle, iapStoreProduct.SpecialTitleDescription, iapStoreProduct.ExpireDate,
                        iapStoreProduct.BonusesItems, iapStoreProduct.PerksItems, iapStoreProduct.Perks, iapStoreProduct.PermanentBonuses, 
                        iapStoreProduct.MontlyDynamicProducts, iapStoreProduct.WasSubscribedBefore, iapStoreProduct.Streak, 
                        iapStoreProduct.LastSubscriptionDate, iapStoreProduct.StreakExtension));
                }
                else
                {
                    IAPStoreProductAssetBundle assetBundlePackage = new IAPStoreProductAssetBundle(iapStoreProduct.PackType, iapStoreProduct.ProductBackEndId, iapStoreProduct.ProductId,
                        iapStoreProduct.PackName, iapStoreProduct.GoldAmount, iapStoreProduct.GoldIncrease, iapStoreProduct.GoldCap,
                        iapStoreProduct.DaysSubscription, iapStoreProduct.ProductOffering, iapStoreProduct.ProductItems,
                        iapStoreProduct.SpecialTitle, iapStoreProduct.SpecialTitleDescriptionKey, iapStoreProduct.DownloadPath,
                        iapStoreProduct.StartDate, iapStoreProduct.EndDate, iapStoreProduct.IsUniqueOffer, iapStoreProduct.ExpireDate,
                        iapStoreProduct.FakeTimerDuration, iapStoreProduct.Position, iapStoreProduct.BundleName, iapStoreProduct.BonusesItems, 
                        iapStoreProduct.PerksItems, iapStoreProduct.Perks, iapStoreProduct.PermanentBonuses, iapStoreProduct.MontlyDynamicProducts, 
                        iapStoreProduct.WasSubscribedBefore, iapStoreProduct.Streak, iapStoreProduct.LastSubscriptionDate, iapStoreProduct.StreakExtension);
                    m_GameInstance.InAppPurchaseStoreItems.Add(assetBundlePackage);
                }
            }
            // Products are loaded into the store manager only after the whole list is built, and
            // then UpdateStorePacks listeners are told.
            IAPStoreManager.Instance.LoadProducts(null);
            if (UpdateStorePacks != null)
            {
                UpdateStorePacks();
            }
        }));
    }

    #region Block/Unblock UI
    /// <summary>
    /// Shows the full-screen preloader at full opacity. Killing the fade tween stops a pending
    /// UnBlockUI from hiding the overlay in its OnComplete. Calls are not counted: one UnBlockUI
    /// ends any number of BlockUI calls.
    /// </summary>
    public void BlockUI()
    {
        NGUITools.SetActive(uiComponents.fullScreenPreloader, false);
        UIWidget back = uiComponents.fullScreenPreloader.GetComponent<UIWidget>();
        if (back != null)
        {
            HOTween.Kill("UnBlockUITween");
            // A cancelled fade may have left the widget partly transparent, so alpha is reset
            // before showing.
            back.alpha = 1.0f;
            NGUITools.SetActive(uiComponents.fullScreenPreloader, true);
        }
        else
        {
            NGUITools.SetActive(uiComponents.fullScreenPreloader, true);
        }
    }

    /// <summary>
    /// Fades the overlay to alpha 0 over 0.2 seconds and deactivates it when the fade completes. If
    /// BlockUI runs at 0.1 seconds, it kills this tween by id, restores alpha 1 and the overlay
    /// stays up.
    /// </summary>
    public void UnBlockUI()
    {
        UIWidget back = uiComponents.fullScreenPreloader.GetComponent<UIWidget>(); 
        if (back != null)
        {
            // The overlay is kept active for the fade so the alpha change is visible.
            NGUITools.SetActive(uiComponents.fullScreenPreloader, true);
            HOTween.Kill("UnBlockUITween");
            HOTween.To(back, 0.2f, new TweenParms().Prop("alpha", 0).Id("UnBlockUITween").Ease(EaseType.Linear).OnComplete(
                delegate ()
                {
                    NGUITools.SetActive(uiComponents.fullScreenPreloader, false);
                }
                ));
        }
        else
        {
            NGUITools.SetActive(uiComponents.fullScreenPreloader, false);
        }
    }
    #endregion

    #region Manage Bottom Loader
    /// <summary>
    /// Used to show or not a loader bottom left
    /// </summary>
    /// <param name="show">true to show the loader</param>
    public void ManageBottomLoader(bool show)
    {
        // Counts requests in flight: two shows give 2; one hide leaves 1, so the loader stays; the
        // second hide gives 0 and hides it. A hide without a matching show makes the count
        // negative, and the loader then stays hidden until enough shows bring it above zero.
        if (show)
        {
            this.m_NrOfRequestsForBottomLoader += 1;
        }
        else
        {
            this.m_NrOfRequestsForBottomLoader--;
        }

        if (this.m_NrOfRequestsForBottomLoader > 0)
        {
            NGUITools.SetActive(this.uiComponents.bottomLeftPreloader, true);
        }
        else
        {
            NGUITools.SetActive(this.uiComponents.bottomLeftPreloader, false);
        }
    }
    #endregion



    //Debug-Cheats
    public void AddHeroSkillPoints(SimpleJson.JSONClass skillPoints)
    {
        // Starts the IAddHeroSkillPoints coroutine with the given JSON and returns at once.
        StartCoroutine(IAddHeroSkillPoints(skillPoints));
    }

    #endregion


}
