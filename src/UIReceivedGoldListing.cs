/*
 * Shows one received-gold entry. Set starts a once-a-second expiry countdown and asks the Facebook
 * Graph API for the sender's name and picture, retrying failed requests. A successful reply adds
 * the sender to the collect-gold screen's list, fills the title, loads the avatar in a coroutine,
 * and either marks the entry expired or fades it in. Expiry and collection both stop the countdown
 * and dim the entry to half alpha; expiry also asks the collect screen to recheck its button.
 */
using UnityEngine;
using I2.Loc;
using Facebook.Unity;
using SimpleJson;
using System;

public class UIReceivedGoldListing : MonoBehaviour
{
    public UITexture avatar;
    public UILabel title;
    public UILabel expireStatus;
    public UISprite collectStatus;

    private FBGoldReceived currentGoldReceived;
    private delegate void LoadPictureCallback (Texture texture);
    /// <summary>
    /// Failed Graph requests are repeated while currentRetries is below this, so at most three
    /// requests are made in total.
    /// </summary>
    private const int maxFailRetry = 2;
    private int currentRetries = 0;
    /// <summary>
    /// Kept so retries reuse the same Graph path: the sender id followed by the name and picture
    /// field query.
    /// </summary>
    string queryFriend = string.Empty;

    /// <summary>
    /// Starts the countdown before the Graph request, so the expiry label ticks even if the sender
    /// lookup fails.
    /// </summary>
    public void Set(FBGoldReceived goldReceived)
    {
        currentGoldReceived = goldReceived;
        StartTimer();
        GetPlayerInfo(goldReceived.SenderId);
    }

    private void GetPlayerInfo(string userId)
    {
        queryFriend = userId + "/?fields=name,picture";        
        FB.API(queryFriend, HttpMethod.GET, APICallback);
    }

    private void APICallback(IGraphResult result)
    {
        if (result.Error != null)
        {
            if (currentRetries < maxFailRetry)
            {
                FB.API(queryFriend, HttpMethod.GET, APICallback);
                currentRetries++;
            }

            return;
        }

        FBUser user = new FBUser(JSON.Parse(result.RawResult));

        GameManager.Instance.uiScripts.uiCollectGold.sendingUsers.Add(user);
        title.text = ScriptLocalization.FriendSentGold.Replace("{FRIEND_NAME}", user.UserName);
        LoadPictureURL(user.UserPictureURL, SetUserPicture);

        // Game time is UtcNow plus the game's time offset, the same clock UpdateTimer uses.
        if(currentGoldReceived.ExpireTime <= DateTime.UtcNow + Game.Instance.TimeOffset)
        {
            SetExpired();
        }

        else
        {
            TweenAlpha.Begin(gameObject, 0.1f, 1.0f);
        }
    }

    private System.Collections.IEnumerator LoadPictureEnumerator (string url, LoadPictureCallback callback) 
	{
		WWW www = new WWW (url);
		yield return www;
		// Yielding the WWW waits for the download to finish before the texture goes to the
		// callback.
		callback (www.texture);
    }

	private void LoadPictureURL(string url, LoadPictureCallback callback)
	{
        StartCoroutine(LoadPictureEnumerator(url, callback));
	}

	private void SetUserPicture(Texture texture)
	{
		avatar.mainTexture = texture;
    }

    private void UpdateTimer()
    {
        DateTime today = DateTime.UtcNow + Game.Instance.TimeOffset;
        TimeSpan ts = currentGoldReceived.ExpireTime - today;
        // The label is formatted before the expiry check, so on the expiring tick SetExpired
        // replaces this text at once.
        expireStatus.text = ScriptLocalization.ExpiresIn + ": " + "[FAFBAA]" + Utils.FormatTime((float)ts.TotalSeconds) + "[-]";

        if (currentGoldReceived.ExpireTime <= DateTime.UtcNow + Game.Instance.TimeOffset)
        {
            CancelInvoke("UpdateTimer");   
            SetExpired();
        }
    }

    private void StartTimer()
    {
        InvokeRepeating("UpdateTimer", 0.001f, 1.0f);
    }

    public void SetExpired()
    {
        CancelInvoke("UpdateTimer");
        // Bracketed hex codes are NGUI color tags and [-] ends the color.
        expireStatus.text = "[D8004CFF]EXPIRED[-]";
        TweenAlpha.Begin(gameObject, 0.2f, 0.5f);
        GameManager.Instance.uiScripts.uiCollectGold.CheckCollectButtonStatus();
    }

    public void SetCollected()
    {
        CancelInvoke("UpdateTimer");
        collectStatus.enabled = true;
        expireStatus.text = "[B5E121FF]Gold Collected![-]";        
        TweenAlpha.Begin(gameObject, 0.2f, 0.5f);
    }
}
