/*
 * Runs game start-up as a coroutine: it clears the screen and cached data, reconnects the request
 * layer, logs in, then loads init data and sets up the city view. Each network step runs as a safe
 * coroutine with exceptions caught. The static response codes on RequestManager are preset before
 * each call, so a step that never reports back reads as a failure. Every exit reports through
 * InitGameFinished with a success flag and a second flag. After a successful start, a second
 * coroutine fetches bookmarks and shop offers without holding up the finish.
 */
using System;
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using Edelweiss.Coroutine;
using I2.Loc;
using Stopwatch = System.Diagnostics.Stopwatch;
using Debug = UnityEngine.Debug;

public partial class GameManager : MonoBehaviour
{
    /// <summary>
    /// Must be driven as a coroutine. loginParams may be null and is handed to Login unchanged.
    /// showBlockUI false skips BlockUI, but UnBlockUI is still called on the success and sign-in
    /// paths.
    /// </summary>
    public IEnumerator IInitGame(LoginParams loginParams = null, bool showBlockUI = true)
    {
        Debug.Log("----------------------------->>> Init GAME Started ->> " + DateTime.Now + " with login param " + (loginParams != null));

        isInitialising = true;

        var sw = new Stopwatch();
        sw.Start();

        if (showBlockUI)
        {
            BlockUI();
        }

        // CleanView is started without being awaited, so it runs alongside the reconnect below and
        // finishes a couple of frames later.
        StartCoroutine(CleanView());

        //if Bookmarks aren't reset here, runs the risk of a kicked player rejoining alliance
        //and not receiving chat via pomelo since the bookmarks still exist
        ResetData();


        m_RequestManager = RequestManager.Instance;

        //relase connection
        m_RequestManager.ManualRelease();

        // Presetting the gate code to 501 means that if Init ends without writing a code, the
        // check below treats the gate as unreached.
        RequestManager.gateResponseCode = 501;
        var requestInit = this.StartSafeCoroutine(m_RequestManager.Init());
        requestInit.CatchExceptions = true;
        yield return requestInit;

        if (requestInit.ThrewException)
        {
            InitGameFinished(false, true);
            yield break;
        }

        Debug.Log("after init: " + RequestManager.gateResponseCode);
        // The connection test lets the second flag to InitGameFinished differ: false when there is
        // no internet, true when the network is up but the gate failed.
        if (RequestManager.connectionError || RequestManager.gateResponseCode == 501)
        {
            if (!HasInternetConnection()) {
                Debug.LogWarning("No internet connection detected");
                InitGameFinished(false, false);
            } else {
                InitGameFinished(false, true);
            }

            yield break;
        }

        // The NTP offset is stored on Game and is only taken once the gate has been reached.
        Game.Instance.TimeOffset = NTPTime.GetOffset();
        Debug.Log("offset is: " + Game.Instance.TimeOffset);

        Response response = new Response();
        // This is the same sentinel as above, applied to the login step.
        RequestManager.initResponseCode = 501;
        var requestLogin = this.StartSafeCoroutine(m_RequestManager.Login(response, loginParams));
        requestLogin.CatchExceptions = true;
        yield return requestLogin;
        if (requestLogin.ThrewException)
        {
            InitGameFinished(false, true);
            yield break;
        }

        // initResponseCode is the outcome of the login call, while response.Code is the server's
        // answer in the body, which is checked below.
        if (RequestManager.initResponseCode != 200)
        {
            Debug.Log("!!! ---> gate response failed: " + RequestManager.initResponseCode);

            if (RequestManager.initResponseCode == 2001)
            {
                NGUITools.SetActive(uiWindows.maintenance.gameObject, true);
            }
            else if (RequestManager.initResponseCode == 2002)
            {
                NGUITools.SetActive(uiWindows.maintenance.gameObject, true);
            }
            else if (RequestManager.initResponseCode == 2003)
            {
                GoUpdateAppNativePopup();
            }
            else if (RequestManager.initResponseCode == 501)
            {
                if (!HasInternetConnection()) {
                    Debug.LogWarning("No internet connection detected");
                    InitGameFinished(false, false);
                } else {
                    InitGameFinished(false, true);
                }

                yield break;
            }
        }
        else
        {
            // On a good login the maintenance window is hidden in case an earlier attempt showed
            // it.
            NGUITools.SetActive(uiWindows.maintenance.gameObject, false);        
            
            // Codes 1003 and 1004 skip this and go to the sign-in overlay instead. OpenCityView is
            // called once now and again after the frame ends, then the view is cleaned.
            if (response.Code != 1004 && response.Code != 1003) {
                uiComponents.switchViewButton.GetComponent<UISwitchViewButton>().OpenCityView();
                yield return new WaitForEndOfFrame();
                uiComponents.switchViewButton.GetComponent<UISwitchViewButton>().OpenCityView();
                this.StartSafeCoroutine(CleanView());
            }
        }

        bool allOk = false;

        // Only 200 sets allOk, and every other code leaves through yield break, so the allOk block
        // below runs only after a 200.
        if (response.Code == 200)
        {
            Debug.Log(" >>> Login OK!");
            allOk = true;
        }
        else if (response.Code == 1004 || response.Code == 1003)
        {
            // For 1004 and 1003 the UI is unblocked and, a frame later, the sign-in overlay is
            // shown; only 1003 adds the invalid-credentials message. The login queue is emptied
            // before reporting.
            UnBlockUI();

            yield return new WaitForEndOfFrame();
            UIWindow.ShowClean(uiWindows.signInOverlay, false);
            // CleanView switched the overlay off while it stayed UIWindow's active window, so ShowClean returns at once.
            NGUITools.SetActive(uiWindows.signInOverlay.gameObject, true);

            if (response.Code == 1003) {
                uiWindows.signInOverlay.GetComponent<UIAccountOverlay>().signIn.GetComponent<UIAccountSignIn>().ShowError(ScriptLocalization.InvalidLoginCredentials);
            }

            LoginQueue.Clear();
            InitGameFinished(false, false);
            yield break;
        }
        else
        {
            Debug.LogError("LOGIN FAILED");           
            Debug.LogError(response.Code + " | " + (String)response.Message);
            
            if (HasInternetConnection()) {
                InitGameFinished(false, true);
            } else {
                InitGameFinished(false, false);
            }
            
            yield break;
        }

        if (allOk)
        {
            object userObject;
            // If the message has no user node, Game.Instance.User keeps its earlier value and
            // InitUser is not raised.
            if (response.Message.TryGetValue("user", out userObject))
            {
                Game.Instance.User = new User(userObject as SimpleJson.JSONNode);
                if (InitUser != null)
                    InitUser(Game.Instance.User);
            }

            // The free gold button ends visible only when the user has never been in an alliance,
            // and it is only toggled when its current state differs.
            if (!uiComponents.freeGoldButton.activeSelf)
            {
                if (Game.Instance.User.NeverBeenInAlliance) {
                    uiComponents.freeGoldButton.SetActive(true);
                }    
            }
            else if (!Game.Instance.User.NeverBeenInAlliance)
            {
                uiComponents.freeGoldButton.SetActive(false);
            }
            
            // This runs before GetInitData starts, so the delegates are in place while that data
            // loads.
            DefineGameEventDelegates();

            var getInitData = this.StartSafeCoroutine(GetInitData());
            getInitData.CatchExceptions = true;
            yield return getInitData;
            
            // A failure here ends with the failure flags, and the city view setup below never
            // runs.
            if (getInitData.ThrewException)
            {
                InitGameFinished(false, true);
                yield break;
            }
            
            uiComponents.cityScrollView.GetComponent<UIScrollView>().ResetPosition();
            uiScripts.uiChatPreview.gameObject.SetActive(true);
            uiScripts.uiCenterChildCityView.enabled = false;
            uiScripts.uiBarracks.SetTroopsStats();
            NGUITools.SetActive(uiScripts.uiQueue.progressBarPanel.cachedGameObject, true);
            yield return new WaitForEndOfFrame();

            // UnBlockUI runs one frame after the UI changes above.
            UnBlockUI();
            isOnboardingActive = false;
            uiScripts.uiOnboardingHolder.SetCurrentOnboarding();

            // The side choice comes first and is shown once per device, keyed in PlayerPrefs.
            // Otherwise onboarding is shown when it is incomplete and Power is at most 37; for
            // example, a user with 40 power and unfinished onboarding gets the daily reward
            // instead.
            if (Game.Instance.User.PlayerSide == PlayerSide.None && !PlayerPrefs.HasKey("playerSideSelectionDisplayed"))
            {
                CheckUserSide();
            }
            else
            {                
                if (!UIOnboarding.IsOnboardCompleted() && Game.Instance.User.Power <= 37u) {
                    uiScripts.uiOnboardingHolder.curentOnboarding.gameObject.SetActive(true);
                    isOnboardingActive = true;
                } else {
                    ShowDailyRewardModal();
                }
            }
            
            uiScripts.uiConnectivityButton.HandleConnectivity();
        } else if (uiScripts.uiOnboardingHolder.curentOnboarding != null) {
            uiScripts.uiOnboardingHolder.curentOnboarding.gameObject.SetActive(false);
        }

        sw.Stop();
        Debug.Log("----------------------------->>> Finished init game --- time: " + sw.Elapsed.TotalSeconds);

        if(isSocialAuthenticated) {
            GetGooglePlayerStats();
        }
        

        // On success this passes true, then false.
        InitGameFinished(allOk, !allOk);
            
        if (allOk)
        {
            // Post-init data is started without waiting, so InitGameFinished has already fired by
            // the time bookmarks and shop items arrive.
            this.StartSafeCoroutine(GetPostInitData());
        }
    }
    /// <summary>
    /// From the kingdom view it switches back to the city; otherwise it clears open windows. After
    /// another frame it replaces mHistory with an empty list and hides the sign-in overlay.
    /// </summary>
    private IEnumerator CleanView()
    {
        if (uiComponents.kingdomView.activeSelf)
        {
            yield return new WaitForEndOfFrame();
            uiComponents.switchViewButton.GetComponent<UISwitchViewButton>().OpenCityView();
        } else {
            yield return new WaitForEndOfFrame();
            UIWindow.ShowClean(null, true);
        }
        yield return new WaitForEndOfFrame();
        UIWindow.mHistory = new BetterList<UIPanel>();
        NGUITools.SetActive(uiWindows.signInOverlay.gameObject, false);
    }
    /// <summary>
    /// m_RequestManager is only assigned inside IInitGame, so that must have run before this is
    /// called.
    /// </summary>
    public void ReleaseConnection()
    {
        m_RequestManager.ManualRelease();
    }
    /// <summary>
    /// Fills bookmarks and the shop list from one PostInitGame reply. A 500 only unblocks the UI;
    /// any other code, including non-200 ones, still goes on to parse the message.
    /// </summary>
    private IEnumerator GetPostInitData()
    {        
        Response response = new Response();

        var getPostInitData = this.StartSafeCoroutine(m_RequestManager.PostInitGame(response));
        getPostInitData.CatchExceptions = true;
        yield return getPostInitData;

        // Without a live pomelo client, the reply is not read at all.
        if(!m_RequestManager.CheckForPomeloClient()) {
            yield break;
        }
        
        if (response.Code == 500)
        {
            UnBlockUI();

            yield break;
        }

        if (response.Code == 200)
        {
            Debug.Log("<POST INIT GAME OK> " + (String)response.Message);
        }

        object tempObj;
        if (response.Message.TryGetValue("bookmarks", out tempObj))
        {
            // The list is rebuilt, not merged, so each start replaces the old bookmarks; a null
            // array leaves it empty.
            m_GameInstance.Bookmarks = new List<Bookmark>();

            SimpleJson.JSONArray arr = (SimpleJson.JSONArray)tempObj;
            // Raw bookmark JSON goes to the console only in debug builds.
            if (Debug.isDebugBuild)
            {
                Console.WriteLine(Environment.NewLine + "[XXX] Bookmarks: " + tempObj.ToString());
            }

            if (arr != null)
            {
                arr.ForEach(dataObject =>
                {
                    BookmarkFormatter b = new BookmarkFormatter(dataObject);
                    m_GameInstance.Bookmarks.Add(new Bookmark(b.Avatar, b.Coordinates1D, b.Name, b.Slot));
                });
            }
        }


        if (response.Message.TryGetValue("blackMarket", out tempObj))
        {
            // Every key in the blackMarket node other than "refreshes" names a
            // BlackMarketPosition, and its value is an item id. For example, a position key with
            // value "abc" marks the black-market item whose Id is "abc" with that position and
            // adds it; ids with no matching item are skipped.
            m_GameInstance.BlackMarketItem = new List<Item>();
            List<Item> allItems = m_GameInstance.Items.GetBlackMarketItems();
            IEnumerator<KeyValuePair<string, SimpleJson.JSONNode>> iterator = (tempObj as SimpleJson.JSONNode).NodesWithKeys.GetEnumerator();

            while (iterator.MoveNext())
            {
                if (iterator.Current.Key == "refreshes")
                {
                    // The refreshes entry only stores the count and adds no item.
                    m_GameInstance.BlackMarketRefreshesCount = ConvertJson.ToUInt32(iterator.Current.Value);
                }
                else
                {
                    Item currentItemToAdd = allItems.Find(x => x.Id == ConvertJson.ToString(iterator.Current.Value));
                    if (currentItemToAdd != null)
                    {
                        // Enum.Parse throws for a key that is not a BlackMarketPosition name,
                        // which ends the loop and this coroutine.
                        currentItemToAdd.blackMarketPosition = (BlackMarketPosition)Enum.Parse(typeof(BlackMarketPosition), iterator.Current.Key);
                        m_GameInstance.BlackMarketItem.Add(currentItemToAdd);
                    }
                }
            }
        }
    }
}
