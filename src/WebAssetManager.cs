/*
 * Holds two base URLs behind static properties that read and write fields of the shared instance;
 * Awake keeps the owning object alive across scene loads.
 */
using UnityEngine;

public class WebAssetManager : MonoBehaviour
{
    private static WebAssetManager instance;
    public static WebAssetManager Instance
    {
        get
        {
            if((object)instance == null)
            {
                instance = new WebAssetManager();
            }
            return instance;
        }
    }
    private string staticResourceBaseUrl;
    private string appBaseUrl;

    /// <summary>
    /// Reads the instance field directly rather than the Instance property, so Instance must have
    /// been accessed first.
    /// </summary>
    public static string StaticResourceBaseUrl
    {
        get
        {
            return instance.staticResourceBaseUrl;
        }
        set
        {
            instance.staticResourceBaseUrl = value;
        }
    }
    public static string AppBaseUrl
    {
        get
        {
            return instance.appBaseUrl;
        }
        set
        {
            instance.appBaseUrl = value;
        }
    }



    void Awake()
    {
        DontDestroyOnLoad(this);
    }
}
