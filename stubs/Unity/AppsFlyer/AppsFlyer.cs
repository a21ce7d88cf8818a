// Stand-in for the AppsFlyer SDK: every call is logged and dropped; nothing is sent.
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public static class AppsFlyer
{
	static void Record(string call) => Debug.Log("AppsFlyer: " + call + " (dropped)");

	/// <summary>
	/// The dev key is ignored, not even logged.
	/// </summary>
	public static void init(string devKey) => Record("init");
	public static void setIsDebug(bool shouldEnable) => Record("setIsDebug " + shouldEnable);
	public static void setAppID(string appID) => Record("setAppID " + appID);
	public static void setCustomerUserID(string id) => Record("setCustomerUserID " + id);
	public static void setAndroidIdData(string androidIdData) => Record("setAndroidIdData " + androidIdData);
	public static void setGCMProjectNumber(string googleGCMNumber) => Record("setGCMProjectNumber " + googleGCMNumber);
	public static void setCurrencyCode(string currencyCode) => Record("setCurrencyCode " + currencyCode);
	/// <summary>
	/// No callback method is ever called here, unlike the SDK.
	/// </summary>
	public static void loadConversionData(string callbackObject, string callbackMethod, string callbackFailedMethod) => Record("loadConversionData");
	public static void trackRichEvent(string eventName, Dictionary<string, string> eventValues) =>
		Record("trackRichEvent " + eventName + " {" + string.Join(", ", eventValues.Select(kv => kv.Key + "=" + kv.Value)) + "}");
	// No SDK, so no AppsFlyer device id.
	public static string getAppsFlyerId() => "";
}
