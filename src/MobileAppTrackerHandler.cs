/*
 * Sets up the AppsFlyer attribution SDK once the game's user is ready, and gives the rest of the
 * game static calls that send named in-app events with string parameters. Start runs a coroutine
 * that waits for the user, sets the user id as the customer id, initialises the SDK, reads the
 * Android advertising id through JNI, registers the push sender id, requests conversion data and
 * finally sends the opens event. The static Track methods need no instance, and each builds a new
 * dictionary for its event.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System;

public class MobileAppTrackerHandler : MonoBehaviour {

	//! Attribution referrer source
	private static string referrerSource = string.Empty;

	// Use this for initialization
	void Start () {
		StartCoroutine (LoadAppsFlyer ());
	}

	IEnumerator LoadAppsFlyer()
	{
		// The user id is needed for setCustomerUserID, so the coroutine checks this predicate once
		// per frame until the user exists and reports Initialized.
		yield return new WaitUntil (()=> { return Game.Instance.User != null && Game.Instance.User.Initialized; });
		AppsFlyer.setCustomerUserID (Game.Instance.User.Id.ToString ());

		AppsFlyer.init("YOUR_APPSFLYER_DEV_KEY");
		
		if(Debug.isDebugBuild)
		{
			AppsFlyer.setIsDebug(true);
		}
		AppsFlyer.setAppID(Application.identifier);
		
		string advertisingID = string.Empty;
		bool limitAdvertising = false;
		
		// Calls the Google Play services AdvertisingIdClient through JNI with the current Unity
		// activity; each using block disposes its Java reference, and the id is only passed on
		// when limited ad tracking is off.
		using (AndroidJavaClass up = new AndroidJavaClass("com.unity3d.player.UnityPlayer"))
		{
			using (AndroidJavaObject currentActivity = up.GetStatic<AndroidJavaObject>("currentActivity"))
			using (AndroidJavaClass client = new AndroidJavaClass("com.google.android.gms.ads.identifier.AdvertisingIdClient"))
			using (AndroidJavaObject adInfo = client.CallStatic<AndroidJavaObject>("getAdvertisingIdInfo", currentActivity))
			{
				advertisingID = adInfo.Call<string>("getId").ToString();
				limitAdvertising = adInfo.Call<bool>("isLimitAdTrackingEnabled");
			};
		};
		
		if (!limitAdvertising) {
			AppsFlyer.setAndroidIdData(advertisingID);
		}
		
		AppsFlyer.setGCMProjectNumber(PushSettings.Instance.GCMSenderID);
		// Conversion results are sent by name to a GameObject called AppsFlyerTrackerCallbacks and
		// its two named methods, so that object and those methods must exist for the callbacks to
		// arrive.
		AppsFlyer.loadConversionData("AppsFlyerTrackerCallbacks", "didReceiveConversionData", "didReceiveConversionDataWithError");
		TrackAppOpens ();
	}
	
	#region event tracking
	
	public static void TrackOnboardingCompleted(string onboardingType)
	{
		AppsFlyer.trackRichEvent(onboardingType, new System.Collections.Generic.Dictionary<string, string>());
	}

	public static void TrackCurrencyCode(string currency)
	{
		AppsFlyer.setCurrencyCode (currency);
	}
	
	public static void TrackPurchaseCompleted(string amount, string productID, string packName, string currency)
	{
		// Uses the AppsFlyer af_ keys so that revenue, product, pack and currency go out as one
		// purchaseCompleted event; amount is passed on as the given string.
		System.Collections.Generic.Dictionary<string, string> eventValue = new System.Collections.Generic.Dictionary<string, string>();
  		eventValue.Add("af_revenue", amount);      
  		eventValue.Add("af_content_id", productID);   
  		eventValue.Add("af_content_type", packName);  
  		eventValue.Add("af_currency", currency);  

		AppsFlyer.trackRichEvent("purchaseCompleted", eventValue);
	}
	
	public static void TrackJoinAlliance(string detail)
	{
		System.Collections.Generic.Dictionary<string, string> eventValue = new System.Collections.Generic.Dictionary<string, string>();
		eventValue.Add("Alliance ID/Acronym", detail);
		
		AppsFlyer.trackRichEvent("joinAlliance", eventValue);
	}
	
	public static void TrackTrainTroops(uint tier, uint type, uint amount)
	{
		System.Collections.Generic.Dictionary<string, string> eventValue = new System.Collections.Generic.Dictionary<string, string>();
		eventValue.Add("Tier", tier.ToString());
		eventValue.Add("Type", type.ToString());
		eventValue.Add("Amount", amount.ToString());
		
		AppsFlyer.trackRichEvent("trainTroops", eventValue);
	}

	public static void TrackCastleLevelUp(int level)
	{
		System.Collections.Generic.Dictionary<string, string> eventValue = new System.Collections.Generic.Dictionary<string, string>();
		eventValue.Add("Level", level.ToString());
		
		AppsFlyer.trackRichEvent("castleLevelUp", eventValue);
	}

	#endregion

	#region Tutorial Base Methods

	//! Track attributions and redownloads
	public static void TrackAppOpens()
	{
		AppsFlyer.trackRichEvent("opens", new System.Collections.Generic.Dictionary<string, string>());
	}
	
	#endregion

	#region Gamewide Methods

	//! Track coupons used in training screen
	public static void TrackConsumeCoupon() {
	 	AppsFlyer.trackRichEvent("trainConsumeCoupon", new System.Collections.Generic.Dictionary<string, string>());
	}

	#endregion

	//! Get custom referrer source
	public static string GetReferrelSource() {
		// Always returns an empty string.
		return string.Empty;
	}
}
