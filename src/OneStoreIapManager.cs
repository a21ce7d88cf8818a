/*
 * Bridges to a Java IapManager through Unity's Android JNI wrappers. Init releases any earlier
 * Java references, gets the current activity from UnityPlayer, and builds the Java manager with
 * that activity and the app id. It then calls InitPlugin with a flag that is true in
 * non-production builds. SendCommandRequest forwards a command together with the stored app id.
 * Results come back as strings in the public CommandComplete and PurchaseComplete methods.
 * CommandComplete also raises onRequestProductDataResponse. Instance refers to the component whose
 * Awake ran last.
 */
using UnityEngine;
using SimpleJson;

public class OneStoreIapManager : MonoBehaviour {

	private AndroidJavaObject unityPlayerClass = null;
    private AndroidJavaObject currentActivity = null;
    private AndroidJavaObject onestoreIapManager = null;

    private string appId = null;

    private static OneStoreIapManager instance = null;

    public event StringResponse onRequestProductDataResponse;

    public static OneStoreIapManager Instance
	{
		get{
            return instance;
		}

	}

    public delegate void StringResponse(string reponse);
    public void Awake()
    {
        instance = this;
    }

    public void Init(string aplicationId)
    {     
        AndroidJNI.AttachCurrentThread();
        // Disposing the previous references first means calling Init again replaces the Java
        // objects instead of keeping the old ones alive.
        Destroy();
        appId = aplicationId;
        unityPlayerClass = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
        currentActivity = unityPlayerClass.GetStatic<AndroidJavaObject>("currentActivity");
        if (currentActivity != null)
        {
            // Without an activity the manager stays null, so SendCommandRequest does nothing
            // afterwards.
            onestoreIapManager = new AndroidJavaObject("com.skplanet.iap.unity.IapManager", new object[] { currentActivity, appId });
        }
        else
        {
            Debug.Log("iap>os> no activity");
        }

        if (onestoreIapManager != null)
        {
            // The flag passed to InitPlugin is the negation of IsProductionBuild, so it is true in
            // every non-production build.
            bool result = onestoreIapManager.Call<bool>("InitPlugin", new object[] { !LanraVexEnvironment.Instance.IsProductionBuild });
            if (!result)
            {
                Debug.Log("iap>os>Init Fail");
            }
            else
            {
                Debug.Log("iap>os> call succesefull");
            }
        }
        else
        {
            Debug.Log("iap>os> no iapManager");
        }
    }

    /// <summary>
    /// Each reference is disposed and set to null, so a second call does nothing.
    /// </summary>
    private void Destroy()
    {
        if (unityPlayerClass != null)
        {
            unityPlayerClass.Dispose();
            unityPlayerClass = null;
        }
        if (currentActivity != null)
        {
            currentActivity.Dispose();
            currentActivity = null;
        }
        if (onestoreIapManager != null)
        {
            onestoreIapManager.Dispose();
            onestoreIapManager = null;
        }
    }

    private void OnDestroy()
    {
        Destroy();
    }



    /// <summary>
    /// Nothing is sent if Init did not create the Java manager. productIds may be null and is
    /// passed on as it is.
    /// </summary>
    public void SendCommandRequest(string methodName, string[] productIds = null, int changeFlag = 0)
    {
        if (onestoreIapManager != null)
        {
            onestoreIapManager.Call("CommandRequest", new object[] { appId, productIds, methodName, changeFlag});
        }
    }

    //	커맨드 요청 결과를 수신받는 메소드
    public void CommandComplete(string strParam)
    {
        Debug.Log("iap>Result of command request = " + strParam);

        // With no subscribers, the result is only written to the log.
        if (onRequestProductDataResponse != null)
            onRequestProductDataResponse(strParam);
    }

    //	상품 구매를 요청 결과를 수신받는 메소드
    public void PurchaseComplete(string strParam)
    {
        // Payment results are only logged here. No event is raised.
        Debug.Log("iap>Result of payment request = " + strParam);
    }
}
