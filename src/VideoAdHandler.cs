/*
 * Runs rewarded video ads and keeps their outcome in PlayerPrefs so a reward can be granted later.
 * ShowSpeedUpVideoAd and ShowDailyRewardVideoAd record which kind of ad is running in static
 * fields, clear that kind's PlayerPrefs key and ask GameManager to play the video with
 * HandleShowResult as the callback. A finished view writes the key, and CheckForVideoAdsCallback
 * later grants the matching reward when it sees the key. The cooldown helpers compare
 * server-adjusted UTC time against the last view and the configured interval.
 */
using UnityEngine;
using UnityEngine.Advertisements;

public static class VideoAdHandler
{
    public enum VideoAdType
    {
        Default,
        SpeedUp,
        DailyReward
    }

    public static string rewardedVideoId = "rewardedVideoZone";

    public static void ShowSpeedUpVideoAd(QueueTimer timer)
    {
        videoAdType = VideoAdType.SpeedUp;
        if (timer != null)
        {
            speedUpType = timer.GetVideAdStringType();
        }

        // Deleting the key before playing ensures a flag left by an earlier view cannot be
        // mistaken for the result of this one.
        if (PlayerPrefs.HasKey(videoAdSpeedupKey))
        {
            PlayerPrefs.DeleteKey(videoAdSpeedupKey);
        }

        GameManager.Instance.WatchVideoAd(HandleShowResult);
    }

    public static void ShowDailyRewardVideoAd()
    {
        videoAdType = VideoAdType.DailyReward;

        if (PlayerPrefs.HasKey(videoDailyKey))
        {
            PlayerPrefs.DeleteKey(videoDailyKey);
        }

        GameManager.Instance.WatchVideoAd(HandleShowResult);
    }

    /// <summary>
    /// Shared static state between the Show methods and HandleShowResult. Only one ad's context is
    /// held at a time, so a second Show call overwrites the first one's type.
    /// </summary>
    private static string speedUpType;
	private static string playerPrefsString;
    private static VideoAdType videoAdType;

    public const string videoDailyKey = "videoAdDailyReward";
    public const string videoAdSpeedupKey = "videoAdSpeedupType";

    private static void HandleShowResult(ShowResult result)
    {
        // Chooses the PlayerPrefs key from the ad type set by the last Show call. The Default type
        // leaves the previous key in place.
        if (videoAdType == VideoAdType.SpeedUp)
        {
            playerPrefsString = videoAdSpeedupKey;
        }
        else if (videoAdType == VideoAdType.DailyReward)
        {
            playerPrefsString = videoDailyKey;
        }

        switch (result)
        {
            case ShowResult.Finished:
                // Only a finished view leaves a key behind. Skipped and failed views both remove
                // it, so no reward is collected for them.
                PlayerPrefs.SetString(playerPrefsString, speedUpType);
                break;
            case ShowResult.Skipped:
                if (PlayerPrefs.HasKey(playerPrefsString))
                {
                    PlayerPrefs.DeleteKey(playerPrefsString);
                }
                break;
            case ShowResult.Failed:
                if (PlayerPrefs.HasKey(playerPrefsString))
                {
                    PlayerPrefs.DeleteKey(playerPrefsString);
                }
                break;
        }   
    }

    public static void CheckForVideoAdsCallback()
    {
        // The daily reward is collected only while the daily rewards modal is active. Otherwise
        // the key stays set for a later check.
        if (PlayerPrefs.HasKey(videoDailyKey) && GameManager.Instance.uiScripts.uiDailyRewardsModal.isActive)
        {
            GameManager.Instance.uiScripts.uiDailyRewardsModal.CollectVideoAdReward();
        }
       

        if (PlayerPrefs.HasKey(videoAdSpeedupKey))
        {
            GameManager.Instance.VideoAdSuccessView();
        }
    }

    private static System.TimeSpan TimeSinceLastView()
    {
        // Adds the game's time offset to local UTC to approximate server time before subtracting
        // the last view time.
        return System.DateTime.UtcNow + Game.Instance.TimeOffset - Game.Instance.LastViewedVideoAd;
    }

    public static System.TimeSpan TimeLeftToNextVideo()
    {
        // Returns zero when an ad can be shown, otherwise the remaining cooldown. For example, a
        // 30-minute interval with 10 minutes elapsed leaves 20 minutes.
        return CanShowVideoAd() ? System.TimeSpan.FromHours(0) : (Game.Instance.VideoAdsInterval - TimeSinceLastView());
    }

    public static void LogMetrics()
    {
        System.Collections.Generic.Dictionary<string, object> iapParameters = new System.Collections.Generic.Dictionary<string, object>();
        string packageID = "VideoAd";
        string packageName = "unityRewardedVideoAds";
        iapParameters.Add("Package Name", packageName);
        iapParameters.Add("Package ID", packageID);
        // Facebook must be initialised before LogPurchase, so the log call runs in the Init
        // callback when needed. Each video view is reported as a 0.01 purchase in the store's
        // currency, and the same figure is also sent to the app tracker.
        if (!Facebook.Unity.FB.IsInitialized)
        {
            Facebook.Unity.FB.Init(delegate
            {
                Facebook.Unity.FB.LogPurchase((float)0.01, IAPStoreManager.Instance.currencyCode, iapParameters);
            });
        }
        else
        {
            Facebook.Unity.FB.LogPurchase((float)0.01, IAPStoreManager.Instance.currencyCode, iapParameters);
        }
        MobileAppTrackerHandler.TrackPurchaseCompleted("0.01", packageID, packageName, IAPStoreManager.Instance.currencyCode);
    }

    public static bool CanShowVideoAd()
    {
        return TimeSinceLastView() >= Game.Instance.VideoAdsInterval;
    }
}
