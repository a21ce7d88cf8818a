/*
 * Holds one text per app store and returns the one for IAPSettings.Instance.DeployStore, falling
 * back to the default text.
 */
using UnityEngine;

public class OSSpecificString {

    [Header("Info")]
    [SerializeField] string Description;

    string defaultText;

    // Platform
    string GoogleText;
    string iOSText;
    string NaverText;
    string GoogleIOSKoreeaText;

	public OSSpecificString (string defaultValue, string googleValue = "", string iosValue = "", string naverValue = "", string googleIosKoreeaValue = "")
	{
		defaultText = defaultValue;
		GoogleText = googleValue;
		iOSText = iosValue;
		NaverText = naverValue;
		GoogleIOSKoreeaText = googleIosKoreeaValue;
	}

	public string ActiveStoreText { 
		get {
			switch (IAPSettings.Instance.DeployStore) {
			case IAPStoreManager.Stores.GoogleIOS:
				// A null or empty store text falls back to defaultText; for example new
				// OSSpecificString("Buy", "", "", "Naver") gives "Naver" under NAVER and "Buy"
				// under GoogleIOS.
				return (GoogleText != null && GoogleText.Length > 0) ? GoogleText : defaultText;
			case IAPStoreManager.Stores.NAVER:
				return (NaverText != null && NaverText.Length > 0) ? NaverText : defaultText; 
			case IAPStoreManager.Stores.GoogleKoreea:
				return (GoogleIOSKoreeaText != null && GoogleIOSKoreeaText.Length > 0) ? GoogleIOSKoreeaText : defaultText;
			default:
				return defaultText;
			}
		}
	}
}
