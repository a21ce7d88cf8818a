/*
 * Runs the gold mine window, where a Facebook-connected player can send gold to friends, with a
 * per-friend cooldown. On enable it either logs in to Facebook and loads friends or, if not
 * authenticated, shows the Facebook modal and a connect prompt. Friend loading goes Graph API
 * query, then APICallback, then IGetGoldSent, then DisplayListOfFriends. The friend list is kept
 * across enables, so later opens skip the Graph query and only refetch the sent-gold cooldowns.
 * Gold can be sent to one friend through a row button or to every eligible friend through GiftAll.
 * Both paths go through ISendGold, which passes a null row for GiftAll and then blocks the whole
 * UI instead of showing a row preloader.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using SimpleJson;
using Facebook.Unity;
using I2.Loc;

[System.Serializable]
public class GoldmineFBStatus
{
    public UIButton connectButton;
    public UIButton inviteButton;
    public UILabel description;
    public UILabel goldRewardAmount;
}

[System.Serializable]
public class PlayingFriendsDisplay
{
    public GameObject prefab;
    public UIGrid grid;
    public GameObject anchor;
}

public class UIGoldMineWindow : MonoBehaviour
{
    public GoldmineFBStatus status;
    public PlayingFriendsDisplay playingFriendsDisplay;
    public GameObject preloader;
    public UIButton giftAllButton;

    private const string queryPlayingFriends = "me/friends?fields=id,name,picture";
    /// <summary>
    /// Number of extra Graph API attempts after a failure; currentRetries is not reset anywhere
    /// shown, so the count runs for the whole lifetime of this component.
    /// </summary>
    private const int maxFailRetry = 2;
    private int currentRetries;
    /// <summary>
    /// Filled once from the Graph API and kept through OnDisable, unlike the row list and sentGold,
    /// which ResetState replaces.
    /// </summary>
    private List<FBUser> playingFriends = new List<FBUser>();
    private List<UIFBFriendListing> playingFriendsUIList = new List<UIFBFriendListing>();
    /// <summary>
    /// Maps a receiver's Facebook user id to the cooldown left for that friend, as returned by the
    /// gold-sent request.
    /// </summary>
    private Dictionary<string, int> sentGold = new Dictionary<string, int>();

    void OnEnable ()
    {
        if (AccountManager.IsFbAuthentificated)
        {
            // The login callback gets a success flag, and friends are loaded only if it is true.
            GameManager.Instance.CallFBLogin((obj)=> 
            {
                if(obj)
                {
                    GameManager.Instance.GetFBUserName();
                    CheckFBStatus();
                }
            });
        }
        else
        {
            UIModal.Instance.Show(GameManager.Instance.uiModals.facebookModal.gameObject, 0f, true);

            NGUITools.SetActive(status.connectButton.gameObject, true);
            NGUITools.SetActive(status.inviteButton.gameObject, false);
            NGUITools.SetActive(preloader, false);
            // Replaces the {GOLD_AMOUNT} placeholder with the formatted reward plus a literal "
            // Gold" suffix, which the invite text in CheckFBStatus does not add.
            status.description.text = ScriptLocalization.GoldMineConnectFB.Replace( "{GOLD_AMOUNT}", Utils.FormatNumber(Game.Instance.GoldRewardInvite) + " Gold");
            giftAllButton.isEnabled = false;
        }
        // The reward amount label is set in both branches, whether or not the user is connected to
        // Facebook.
        status.goldRewardAmount.text = Utils.FormatNumber(Game.Instance.GoldRewardInvite);
    }

    void CheckFBStatus ()
    {
        // The preloader stays visible until IGetGoldSent gets a 200 response with a goldSent
        // value, so a failure there leaves it showing.
        NGUITools.SetActive(preloader, true);
        NGUITools.SetActive(status.connectButton.gameObject, false);
        NGUITools.SetActive(status.inviteButton.gameObject, true);
        status.description.text = ScriptLocalization.GoldMineInviteFriend.Replace( "{GOLD_AMOUNT}", Utils.FormatNumber(Game.Instance.GoldRewardInvite));

        GetFBPlayingFriends();
    }

    void ResetState ()
    {
        playingFriendsUIList = new List<UIFBFriendListing>();
        sentGold = new Dictionary<string, int>();
    }

    IEnumerator IGetGoldSent ()
    {
        Response response = new Response();

        yield return StartCoroutine(RequestManager.Instance.RequestGoldSent(response));

        if (response.Code == 200)
        {
            JSONNode data = (JSONNode)response.Message.GetValue("goldSent");

            if (data != null)
            {
                JSONArray array = (JSONArray)data;
                
                foreach (JSONNode item in array)
                {
                    // Dictionary.Add throws on a duplicate receiverId, so the same id must not
                    // appear twice in one response, and sentGold must start empty, which
                    // ResetState ensures in OnDisable.
                    sentGold.Add(ConvertJson.ToString(item.GetValue("receiverId")), ConvertJson.ToInt32(item.GetValue("timeLeft")));
                }


                NGUITools.SetActive(preloader, false);

                DisplayListOfFriends();
            }
        }
    }

    void GetFBPlayingFriends ()
    {
        // A non-empty cached list means the Graph query already ran on an earlier enable, so only
        // the cooldowns are refreshed.
        if (playingFriends.Count > 0)
		{
			StartCoroutine(IGetGoldSent());
		}
		else
        {
            FB.API(queryPlayingFriends, HttpMethod.GET, APICallback);
        }
    }

    void APICallback (IGraphResult result)
    {
        if (result.Error != null)
        {
            // With maxFailRetry at 2 there are three calls at most: the first failure makes retry
            // 1, the second makes retry 2, and the third failure stops with nothing shown.
            if (currentRetries < maxFailRetry)
            {
                FB.API(queryPlayingFriends, HttpMethod.GET, APICallback);
                currentRetries++;
            }
        }
        else
        {
            // The Graph response's "data" array holds one entry per friend, and each is wrapped in
            // an FBUser.
            JSONArray jsonResult = (JSONArray)SimpleJson.JSON.Parse(result.RawResult).GetValue("data");

            foreach (JSONNode item in jsonResult)
            {
                FBUser player = new FBUser(item);
                playingFriends.Add(player);
            }

            StartCoroutine(IGetGoldSent());
        }
    }

    /// <summary>
    /// Copies each friend's cooldown from sentGold before the row is built, so the row's Set call
    /// sees the current cooldown; friends with no entry keep their existing value.
    /// </summary>
    void DisplayListOfFriends ()
    {
        foreach (FBUser player in playingFriends)
        {
            foreach (KeyValuePair<string, int> item in sentGold)
            {
                if (player.UserId == item.Key)
                    player.GoldReceivedTimeLeft = item.Value;
            }

            AddFriend(player);
        }

        playingFriendsDisplay.grid.Reposition();
        CheckGiftAllButton();
    }

    public void AddFriend(FBUser friend)
    {
        GameObject fbFriend = NGUITools.AddChild(playingFriendsDisplay.grid.gameObject, playingFriendsDisplay.prefab);
        UIFBFriendListing listing = fbFriend.GetComponent<UIFBFriendListing>();
        UIWidget widget = fbFriend.GetComponent<UIWidget>();

        playingFriendsUIList.Add(listing);
        listing.Set(friend);

        // Both anchors target the shared anchor object, with 20 units of inset on the left and -20
        // on the right, so each row is stretched to the anchor's width less a margin on each side.
        widget.leftAnchor.target = playingFriendsDisplay.anchor.transform;
        widget.leftAnchor.absolute = 20;
        widget.rightAnchor.target = playingFriendsDisplay.anchor.transform;
        widget.rightAnchor.absolute = -20;
        widget.ResetAndUpdateAnchors();
        // EventDelegate.Set makes SendGold the button's only handler; SendGold finds the row from
        // UIButton.current rather than from a captured argument.
        EventDelegate.Set(listing.helpButton.onClick, SendGold);

        if (friend.GoldReceivedTimeLeft > 0)
        {
            fbFriend.name = friend.UserName;
        }
        else
        {
            // Friends who can receive gold now, with no cooldown left, get a "_" prefix on the row
            // object's name.
            fbFriend.name = "_" + friend.UserName;
        }
    }

    public void SendGold ()
    {
        JSONArray users = new JSONArray();
		GameObject btn = UIButton.current.gameObject;
		// Expects the help button to be a direct child of the UIFBFriendListing object, since the
		// listing is read from the button's parent.
		UIFBFriendListing listing = btn.transform.parent.GetComponent<UIFBFriendListing>();

		users.Add(new JSONData(listing.FbUser.UserId));
		
		StartCoroutine(ISendGold(users, listing));
    }

    /// <summary>
    /// A null friendListing means a gift-all send, which blocks the whole UI; otherwise only that
    /// row's button shows a preloader.
    /// </summary>
    IEnumerator ISendGold (JSONArray users, UIFBFriendListing friendListing = null)
    {
        if (friendListing != null)
        {
            friendListing.preloaderButton.SetPreloader();
        }
        else
        {
            GameManager.Instance.BlockUI();
        }

        Response result = new Response();

        yield return StartCoroutine(RequestManager.Instance.SendGold(users, Game.Instance.FBUserName, result));

        //Failed
        if (result.Code != 200)
        {
            // On failure the UI is restored: the row button goes back to its initial state, or the
            // whole UI is unblocked.
            UINotification.Instance.Show("Ooops", ScriptLocalization.GoldMineErrorMessage, "_empty");
            
            if (friendListing != null)
            {
                friendListing.preloaderButton.SetInitialState();
            }
            else
            {
                GameManager.Instance.UnBlockUI();
            }
        }
        //Success
        else
        {
            if (friendListing != null)
            {
                UINotification.Instance.Show(ScriptLocalization.GoldGiftSentNotificationTitle, ScriptLocalization.GoldGiftSentNotificationMessage.Replace("{FRIEND_NAME}", friendListing.FbUser.UserName), "gold_l");

                // The cooldown is set locally to 86400 - 1 = 86399 without asking the server
                // again, and CheckTimeLeft updates the row to match.
                friendListing.FbUser.GoldReceivedTimeLeft = 86400 - 1;
                friendListing.CheckTimeLeft();
            }
            else
            {
                UINotification.Instance.Show(ScriptLocalization.GoldGiftSentNotificationsTitle, ScriptLocalization.GoldGiftSentNotificationsMessage, "gold_l");
                GameManager.Instance.UnBlockUI();

                // After a gift-all send, every row that was eligible is marked as sent locally.
                UpdateAllValidEntries();
            }
        }
    }

    public void GiftAll ()
    {
        JSONArray users = new JSONArray();

        // Only friends with no cooldown left are included.
        foreach (FBUser friend in playingFriends)
        {
            if (friend.GoldReceivedTimeLeft <= 0)
                users.Add(new JSONData(friend.UserId));
        }

        // If no friend is eligible, the request is still made, with an empty array;
        // CheckGiftAllButton normally keeps the button disabled in that case.
        StartCoroutine(ISendGold(users));
    }

    void CheckGiftAllButton()
    {
        int potentialFriends = 0;
		
        foreach (UIFBFriendListing item in playingFriendsUIList)
        {
            if (item.FbUser.GoldReceivedTimeLeft <= 0)
            {
                potentialFriends++;
            }
        }
		
        // Enabled if at least one listed friend has a cooldown of zero or less.
        giftAllButton.isEnabled = (potentialFriends > 0) ? true : false;
    }

    void UpdateAllValidEntries()
    {
        foreach (UIFBFriendListing item in playingFriendsUIList)
        {
            if (item.FbUser.GoldReceivedTimeLeft <= 0)
            {
                // Gives each eligible row the same 86399 cooldown that a single send gives, to
                // match the gift-all request that just succeeded.
                item.FbUser.GoldReceivedTimeLeft = 86400 - 1;
                item.CheckTimeLeft();
            }
        }

        giftAllButton.isEnabled = false;
    }

    void OnDisable ()
    {
        // The cleanup is skipped when the game is shutting down.
        if (!GameManager.isShuttingDown)
        {
			// Walks the children from last to first so the indices stay valid while each child is
			// destroyed.
			for (int i = playingFriendsDisplay.grid.transform.childCount - 1; i >= 0; i--) {
				Destroy (playingFriendsDisplay.grid.transform.GetChild (i).gameObject);
			}
			// Clears the row list and the cooldown map so the next enable can rebuild them.
			ResetState ();
		}
    }
}
