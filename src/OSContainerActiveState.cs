/*
 * Shows or hides a container each time this component is enabled, based on IAPSettings' deploy
 * store and per-store flags; Awake defaults the container to this object.
 */
using UnityEngine;

public class OSContainerActiveState  : MonoBehaviour {

    [Space(10)]
    public GameObject container;

    [Header("Platform availability")]
    public bool isAndroidActive = true;
    public bool isIOSActive = true;
    public bool isWebGLActive = true;

    [Header("Specifics")]
    [Space(10)]
    public bool NAVER = true;
    public bool GooglePlay = true;
    public bool GooglePlayKorea = true;


    private void Awake()
    {
		if (container == null) {
			container = gameObject;
		}
    }

    void OnEnable()
    {
		// Hides the container when isAndroidActive is off or the current store's flag is off;
		// GoogleIOS uses the GooglePlay flag, and other stores only check isAndroidActive.
		if (!isAndroidActive || (IAPSettings.Instance.DeployStore == IAPStoreManager.Stores.NAVER && !NAVER) || (IAPSettings.Instance.DeployStore == IAPStoreManager.Stores.GoogleKoreea && !GooglePlayKorea) || (IAPSettings.Instance.DeployStore == IAPStoreManager.Stores.GoogleIOS && !GooglePlay))
        {
           container.SetActive(false);
        }
        else
        {
           container.SetActive(true);
        }
    }
}
