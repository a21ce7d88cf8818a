/*
 * Runs a three-step gold gift screen: collect gifts received from friends, gift gold back, then
 * invite more friends. On enable it starts a per-frame check of the collect button and loads
 * friends from the Facebook Graph API. It then asks the server which friends were already sent
 * gold, lists unexpired received gifts and tags each friend with its remaining wait. Collecting
 * and gifting call the server through RequestManager coroutines and move the step labels, buttons
 * and images forward. Disabling destroys the listings and resets the screen to step one.
 */
using System.Collections;
using System.Collections.Generic;
using SimpleJson;
using UnityEngine;
using I2.Loc;

public class UICollectGold : MonoBehaviour {
    #region Public Variables
    public UIGrid grid;
    public GameObject prefab;
    public UIScrollView scrollView;
    public UIButton collectAllButton;
    public UIButton giftAllButton;
    public UIButton inviteFriendsButton;
    public UILabel step1;
    public UILabel step2;
    public UILabel step3;
    public UILabel sectionTitle;
    public UILabel collectLimit;
    public GameObject preloader;
    public UILabel sectionDescription;
    public GameObject stepImagesHolder;
    public GameObject step2image;
    public GameObject step3image;
    public UISprite bigPreloader;
    public UILabel goldRewardAmount;
    public Color inactiveColor;       // color for the sections that are not active
    public List<FBUser> sendingUsers = new List<FBUser>();
    /// <summary>
    /// Holds listing components in the order they were added, and MarkAsCollected indexes this list
    /// from the front.
    /// </summary>
    public List<UIReceivedGoldListing> receivedGoldListings = new List<UIReceivedGoldListing>();
    #endregion

    #region Private Variables
    Color activeColor = Color.white;
    List<FBUser> playingFriends = new List<FBUser>();
    List<FBGoldReceived> listedGoldReceived = new List<FBGoldReceived>();
    /// <summary>
    /// Maps a receiver id to its time left; it is filled from the server's goldSent list and copied
    /// onto matching friends.
    /// </summary>
    Dictionary<string, int> sentGold = new Dictionary<string, int>();
    /// <summary>
    /// Gives the gold per collected gift, used only for the amount shown in the collect
    /// notification.
    /// </summary>
    const int goldRewarded = 10;
    const string queryPlayingFriends = "me/friends?fields=id,name,picture";
    /// <summary>
    /// Sets the number of extra Graph API attempts after a failure; currentRetries is never reset,
    /// so at most two retries happen across all enables.
    /// </summary>
    const int maxFailRetry = 2;
    int currentRetries = 0;
    /// <summary>
    /// Counts the gifts collected in this session as returned by the server; the collect handler
    /// adds it to the stored count, which Check tests against the limit.
    /// </summary>
    int collectedCount = 0;
    /// <summary>
    /// Holds the last result of CheckCollectButtonStatus; Check applies it only when a gold mine
    /// exists and the limit is not reached.
    /// </summary>
    bool shouldCollectButtonBeEnabled = true;
    #endregion

    #region Unity methods
    private void Awake()
    {
    }

    private void Start()
    {
        this.bigPreloader.alpha = 0f;
    }

    private void OnEnable()
    {
        // Check loops every frame while the component is enabled, and Unity stops the coroutine
        // when the object is disabled.
        StartCoroutine(Check());
        GetFBPlayingFriends();
        // For example, with 3 gifts collected and a limit of 10 the label reads "~ <label>: 3 / 10
        // ~".
        this.collectLimit.text = "~ " + ScriptLocalization.GoldGiftCollected + ": " + Game.Instance.FBGoldCollectedCount + " / " + Game.Instance.GoldCollectLimit + " ~";
        this.goldRewardAmount.text = Utils.FormatNumber(((long)Game.Instance.GoldRewardInvite));
    }

    /// <summary>
    /// Keeps the collect button and its description in step every frame, in this priority order: no
    /// gold mine, then collect limit reached, then the stored expiry result.
    /// </summary>
    private IEnumerator Check(bool onStart = false)
    {
        while (true)
       {
            yield return new WaitForEndOfFrame();
            if (!Game.Instance.hasGoldMineBuilding)
            {
                this.collectAllButton.isEnabled = false;
                this.sectionDescription.text = ScriptLocalization.NoGoldMine;
            }
            else if (Game.Instance.FBGoldCollectedCount >= Game.Instance.GoldCollectLimit)
            {
                this.collectAllButton.isEnabled = false;
                this.sectionDescription.text = ScriptLocalization.GiftsCollectedLimit;
            }
            else
            {
                this.collectAllButton.isEnabled = shouldCollectButtonBeEnabled;
                this.sectionDescription.text = ScriptLocalization.CollectGiftsInfoTip;
            }
        }
    }

    public void CheckCollectButtonStatus()
    {
        // Each entry overwrites the flag, so the last gift in the list decides the result, and an
        // empty list leaves the previous value; expiry is compared with UTC plus the game's time
        // offset.
        foreach(FBGoldReceived fbGoldReceived in GameManager.Instance.fbGoldReceived)
        {
            if(fbGoldReceived.ExpireTime <= (System.DateTime.UtcNow + Game.Instance.TimeOffset))
            {
                shouldCollectButtonBeEnabled = false;
            }
            else
            {
                shouldCollectButtonBeEnabled = true;
            }
        }

        this.collectAllButton.isEnabled = shouldCollectButtonBeEnabled;
    }
    #endregion

    #region Private methods
    /// <summary>
    /// Restores step one: only the collect button shows, the step one label is highlighted, the
    /// preloader is on, and the sent and listing caches are emptied; OnDisable calls this so the
    /// next enable starts fresh.
    /// </summary>
    void ResetState()
    {
        step1.color = activeColor;
        step2.color = inactiveColor;
        step3.color = inactiveColor;
        sectionTitle.text = ScriptLocalization.CollectGiftsTitle;

        NGUITools.SetActive(preloader, true);
        NGUITools.SetActive(collectAllButton.gameObject, true);
        NGUITools.SetActive(giftAllButton.gameObject, false);
        NGUITools.SetActive(inviteFriendsButton.gameObject, false);
        NGUITools.SetActive(stepImagesHolder, false);
        NGUITools.SetActive(step2image, false);
        NGUITools.SetActive(step3image, false);

        sentGold.Clear();
        receivedGoldListings.Clear();
        listedGoldReceived.Clear();
    }

    /// <summary>
    /// Asks the server for gold already sent; only a 200 reply that carries a goldSent field hides
    /// the preloader and builds the screen, and any other reply changes nothing.
    /// </summary>
    IEnumerator IGetGoldSent()
    {
        Response response = new Response();
        yield return StartCoroutine(RequestManager.Instance.RequestGoldSent(response));
        if (response.Code == 200)
        {
            JSONNode goldSent = (JSONNode)response.Message.GetValue("goldSent");
            if (goldSent != null)
            {
                JSONArray array = (JSONArray)goldSent;
                foreach (JSONNode node in array)
                {
                    // Dictionary.Add throws if the same receiverId appears twice, which ends the
                    // coroutine before the listings are built.
                    sentGold.Add(ConvertJson.ToString(node.GetValue("receiverId")), node.GetValue("timeLeft").ToInt32());
                }

                NGUITools.SetActive(preloader, false);
                // Order matters here: the button state and listings come from the game manager's
                // received list, and UpdateFriendList needs sentGold filled above.
                CheckCollectButtonStatus();
                GetFBGoldReceived();
                UpdateFriendList();
            }
        }
    }

    void GetFBPlayingFriends()
    {
        // Friends are fetched from Facebook only until the list has entries; later enables reuse
        // the cached list and go straight to the server request.
        if (playingFriends.Count > 0)
        {
            StartCoroutine(IGetGoldSent());
        }
        else
        {
            #region FB
            Facebook.Unity.FB.API(queryPlayingFriends, Facebook.Unity.HttpMethod.GET,
                                    this.APICallback);
            #endregion
        }
    }

    void APICallback(Facebook.Unity.IGraphResult result)
    {
        // On error the same query is sent again with this method as the callback until
        // maxFailRetry is used up, and after that nothing more happens.
        if (result.Error != null)
        {
            if (currentRetries < maxFailRetry)
            {
                Facebook.Unity.FB.API(queryPlayingFriends, Facebook.Unity.HttpMethod.GET,
                                   this.APICallback);
                currentRetries++;
            }
            return;
        }

        // The reply's "data" array holds one object per friend, and each object becomes an FBUser.
        JSONArray array = (JSONArray)SimpleJson.JSON.Parse(result.RawResult).GetValue("data");
        foreach (JSONNode node in array)
        {
            FBUser user = new FBUser(node);
            playingFriends.Add(user);
        }

        StartCoroutine(IGetGoldSent());
    }

    void UpdateFriendList()
    {
        // Copies each friend's remaining wait from sentGold by matching id, and friends with no
        // entry keep their current value.
        foreach (FBUser user in playingFriends)
        {
            foreach (KeyValuePair<string, int> kvp in sentGold)
            {
                if (user.UserId == kvp.Key)
                {
                    user.GoldReceivedTimeLeft = kvp.Value;
                }
            }
        }
    }

    /// <summary>
    /// Only a 200 reply counts as success and moves from step two to step three, swapping
    /// the gift button for the invite button.
    /// </summary>
    IEnumerator ISendGold(JSONArray users)
    {
        TweenAlpha.Begin(bigPreloader.cachedGameObject, 0.1f, 1f, 0);
        Response response = new Response();
        yield return StartCoroutine(RequestManager.Instance.SendGold(users, Game.Instance.FBUserName, response));
        if (response.Code != 200)
        {
            UINotification.Instance.Show("Ooops", ScriptLocalization.GoldMineErrorMessage, "_empty");
            TweenAlpha.Begin(bigPreloader.cachedGameObject, 0.1f, 0f, 0);
            yield break;
        }
        else
        {
            UINotification.Instance.Show(ScriptLocalization.GoldGiftSentNotificationsTitle, ScriptLocalization.GoldGiftSentNotificationsMessage, "gold_l");
            this.step2.color = inactiveColor;
            this.step3.color = activeColor;
            this.sectionTitle.text = ScriptLocalization.InviteFriends;
            NGUITools.SetActive(this.giftAllButton.gameObject, false);
            NGUITools.SetActive(this.inviteFriendsButton.gameObject, true);

            TweenAlpha.Begin(step2image, 0.4f, 0f, 0);
            Timer animTime = new Timer(0.5f, false, delegate () {
                NGUITools.SetActive(step2image, false);
                NGUITools.SetActive(step3image, true);
            });
            StartCoroutine(animTime.Start());
            animTime.Stop();
            TweenAlpha.Begin(bigPreloader.cachedGameObject, 0.1f, 0f, 0);
        }
    }
    #endregion

    #region Called Methods
    public void GiftAll()
    {
        // Only friends whose wait has run out (time left zero or less) are sent gold; for example,
        // friends with 0 and 3600 left give an array holding only the first id. If no friend
        // qualifies, the request still goes out with an empty array.
        JSONArray usersId = new JSONArray();
        foreach (FBUser user in playingFriends)
        {
            if (user.GoldReceivedTimeLeft <= 0)
            {
                usersId.Add(new JSONData(user.UserId));
            }
        }

        StartCoroutine(ISendGold(usersId));
    }

    public void OpenFriendsNotPlaying()
    {
        UIWindow.ShowClean(GameManager.Instance.uiWindows.inviteFriendsOverlay, true);
    }

    void GetFBGoldReceived()
    {
        foreach (FBGoldReceived item in GameManager.Instance.fbGoldReceived)
        {
            // Lists only gifts that expire after the adjusted current UTC time, and repositions
            // the grid once after all of them are added.
            if (item.ExpireTime > System.DateTime.UtcNow + Game.Instance.TimeOffset)
            {
                AddListing(item);
            }
        }

        grid.Reposition();
    }

    void AddListing(FBGoldReceived item)
    {
        GameObject go = NGUITools.AddChild(grid.gameObject, prefab);
        UIReceivedGoldListing item_s = go.GetComponent<UIReceivedGoldListing>();
        UIWidget widget = go.GetComponent<UIWidget>();
        receivedGoldListings.Add(item_s);
        listedGoldReceived.Add(item);

        item_s.Set(item);
        // Anchoring both edges to the scroll view with zero offset stretches each listing to the
        // width of the scroll view.
        widget.leftAnchor.target = scrollView.transform;
        widget.leftAnchor.absolute = 0;
        widget.rightAnchor.target = scrollView.transform;
        widget.rightAnchor.absolute = 0;
        widget.ResetAndUpdateAnchors();
        go.name = item.TimeLeft.ToString();
    }

    public void CollectGoldReceived()
    {
        StartCoroutine(ICollectGoldReceived());
    }

    /// <summary>
    /// On a 200 reply with collectCount, it stores the count, updates the counter text, shows the
    /// reward, adds the count to the stored total, marks that many listings collected and then
    /// moves to step two.
    /// </summary>
    IEnumerator ICollectGoldReceived()
    {
        Response response = new Response();
        yield return StartCoroutine(RequestManager.Instance.CollectGoldReceived(response));
        if (response.Code == 200)
        {
            JSONNode collectCount = (JSONNode)response.Message.GetValue("collectCount");
            if (collectCount != null)
            {
                this.collectedCount = collectCount.ToInt32();         
                this.collectLimit.text = "~ " + ScriptLocalization.GoldGiftCollected + ": " + (Game.Instance.FBGoldCollectedCount + this.collectedCount) + " / " + Game.Instance.GoldCollectLimit + " ~";
                // The amount shown is the count times goldRewarded, so 3 gifts give 30 Gold.
                UINotification.Instance.Show(ScriptLocalization.GoldGiftsCollectedTitle, ScriptLocalization.GoldGiftsCollectedMessage + " " + collectedCount * goldRewarded + " Gold", "gold_l");

                Game.Instance.FBGoldCollectedCount += this.collectedCount;
                MarkAsCollected(this.collectedCount);
                step1.color = inactiveColor;
                step2.color = activeColor;
                sectionTitle.text = ScriptLocalization.GiftYourFriends;
                NGUITools.SetActive(collectAllButton.gameObject, false);
                NGUITools.SetActive(giftAllButton.gameObject, true);
                Timer animTime = new Timer(0.5f, false, delegate () {
                    NGUITools.SetActive(stepImagesHolder, true);
                    NGUITools.SetActive(step2image, true);
                });
                StartCoroutine(animTime.Start());
                animTime.Stop();
            }
        }
    }

    /// <summary>
    /// At most the listed gifts are marked, from the front, and the gift behind each marked listing
    /// is removed from the game manager's received list. When the received list is empty,
    /// the main collect gold button is hidden.
    /// </summary>
    void MarkAsCollected(int no)
    {
        for (int i = 0; i < no && i < receivedGoldListings.Count; i++)
        {
            receivedGoldListings[i].SetCollected();
            GameManager.Instance.fbGoldReceived.Remove(listedGoldReceived[i]);
        }
        if (GameManager.Instance.fbGoldReceived.Count <= 0)
        {
            NGUITools.SetActive(GameManager.Instance.uiComponents.collectGoldButton, false);
        }
    }
    #endregion

    #region Cleanup
    void OnDisable()
    {
        // Children are destroyed only while the game is not shutting down, but ResetState runs in
        // both cases.
        if (!GameManager.isShuttingDown)
        {
            // Counts down and destroys in place: the children cannot leave the grid while it is deactivating.
            for (int i = grid.transform.childCount - 1; i >= 0; i--)
            {
                Destroy(grid.transform.GetChild(i).gameObject);
            }
        }
        ResetState();
    }
	#endregion
}
