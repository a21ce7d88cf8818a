/*
 * Picks the splash texture for the store being deployed to, mirrors the splash for right-to-left
 * languages and then shows it, all in Awake.
 */
using UnityEngine;

public class HandleSplashForWPAndMobile : MonoBehaviour {
    public GameObject splashForMobile;

    void Awake() {
        var eulerAngles = transform.rotation.eulerAngles;

        // Copies this object's rotation onto the splash with Y forced to -180; for left-to-right
        // languages the splash keeps its own rotation.
        if (I2.Loc.LocalizationManager.IsRight2Left) {
            eulerAngles.y = -180;
            splashForMobile.transform.rotation = Quaternion.Euler(eulerAngles);
        }

        // NAVER and GoogleKoreea get the Korean splash; every other store gets the default one.
        switch (IAPSettings.Instance.DeployStore) {
            case IAPStoreManager.Stores.NAVER:
            case IAPStoreManager.Stores.GoogleKoreea:
                splashForMobile.GetComponent<UITexture>().mainTexture = TextureHandler.GetSplashScreenKorea();
                break;
            default:
                splashForMobile.GetComponent<UITexture>().mainTexture = TextureHandler.GetSplashScreen();
                break;
        }

        splashForMobile.SetActive(true);
    }
}
