using System.IO;
using UnityEngine;

#if UNITY_EDITOR
using UnityEditor;
#endif

public class AnalyticsSettings : ScriptableObject
{
    public enum FlurrySetup
    {
        Lanravex = 0,
        WeldaRelNaver = 1,
        WeldaRelGoogle = 2
    }

    #region LANRAVEX Singleton

    private const string lanravexSettingsAssetName = "analyticsSettings";

    private const string lanravexSettingsPath = "LanraVex/Resources";

    private const string lanravexSettingsAssetExtension = ".asset";

    private static AnalyticsSettings instance;

    [SerializeField]
    private FlurrySetup activeFlurrySetup;

    public string AndroidManifestPath = "Assets/Plugins/Android/AndroidManifest.xml";

    [SerializeField]
    private string flurry_dev_android_lanravex = "YOUR_FLURRY_ANDROID_DEV_KEY";

    [SerializeField]
    private string flurry_prod_android_lanravex = "YOUR_FLURRY_ANDROID_PROD_KEY";

    [SerializeField]
    private string flurry_dev_android_korea = "YOUR_FLURRY_ANDROID_DEV_KEY";

    [SerializeField]
    private string flurry_prod_android_KoNaver = "YOUR_FLURRY_ANDROID_NAVER_PROD_KEY";

    [SerializeField]
    private string flurry_dev_iOS_lanravex = "YOUR_FLURRY_IOS_DEV_KEY";

    [SerializeField]
    private string flurry_prod_iOS_lanravex = "YOUR_FLURRY_IOS_PROD_KEY";

    [SerializeField]
    private string flurry_dev_iOS_korea = "YOUR_FLURRY_IOS_DEV_KEY";

    [SerializeField]
    private string flurry_prod_iOS_korea = "-";

    [SerializeField]
    private string flurry_prod_android_KoGoogle = "YOUR_FLURRY_ANDROID_GOOGLE_PROD_KEY";


    [SerializeField]
    private bool isActiveFlurry = true;

    public static AnalyticsSettings Instance
    {
        get
        {
            if (instance == null)
            {
                instance = Resources.Load(lanravexSettingsAssetName) as AnalyticsSettings;
                if (instance == null)
                {
                    instance = CreateInstance<AnalyticsSettings>();
#if UNITY_EDITOR

                    var path = Application.dataPath + "/" + lanravexSettingsPath;
                    if (!Directory.Exists(path))
                    {
                        Directory.CreateDirectory(path);
                        UnityEditor.AssetDatabase.ImportAsset("Assets");
                    }
                    UnityEditor.AssetDatabase.CreateAsset(instance, "Assets/" + lanravexSettingsPath + "/" + lanravexSettingsAssetName + lanravexSettingsAssetExtension);
#endif
                }
            }
            return instance;
        }
    }

    #endregion

    #region getters / setter

    public bool IsActiveFlurry
    {
        get
        {
            return Instance.isActiveFlurry;
        }
        set
        {
            if (Instance.isActiveFlurry != value)
            {
                Instance.isActiveFlurry = value;
                DirtyEditor();
            }
        }
    }

    public string Flurry_dev_android_lanravex
    {
        get
        {
            return Instance.flurry_dev_android_lanravex;
        }
        set
        {
            if (Instance.flurry_dev_android_lanravex != value)
            {
                Instance.flurry_dev_android_lanravex = value;
                DirtyEditor();
            }
        }
    }

    public string Flurry_prod_android_lanravex
    {
        get
        {
            return Instance.flurry_prod_android_lanravex;
        }
        set
        {
            if (Instance.flurry_prod_android_lanravex != value)
            {
                Instance.flurry_prod_android_lanravex = value;
                DirtyEditor();
            }
        }
    }

    public string Flurry_dev_android_korea
    {
        get
        {
            return Instance.flurry_dev_android_korea;
        }
        set
        {
            if (Instance.flurry_dev_android_korea != value)
            {
                Instance.flurry_dev_android_korea = value;
                DirtyEditor();
            }
        }
    }

    public string Flurry_prod_android_KoNaver
    {
        get
        {
            return Instance.flurry_prod_android_KoNaver;
        }
        set
        {
            if (Instance.flurry_prod_android_KoNaver != value)
            {
                Instance.flurry_prod_android_KoNaver = value;
                DirtyEditor();
            }
        }
    }

    public string Flurry_dev_iOS_lanravex
    {
        get
        {
            return Instance.flurry_dev_iOS_lanravex;
        }
        set
        {
            if (Instance.flurry_dev_iOS_lanravex != value)
            {
                Instance.flurry_dev_iOS_lanravex = value;
                DirtyEditor();
            }
        }
    }

    public string Flurry_prod_iOS_lanravex
    {
        get
        {
            return Instance.flurry_prod_iOS_lanravex;
        }
        set
        {
            if (Instance.flurry_prod_iOS_lanravex != value)
            {
                Instance.flurry_prod_iOS_lanravex = value;
                DirtyEditor();
            }
        }
    }

    public string Flurry_dev_iOS_korea
    {
        get
        {
            return Instance.flurry_dev_iOS_korea;
        }
        set
        {
            if (Instance.flurry_dev_iOS_korea != value)
            {
                Instance.flurry_dev_iOS_korea = value;
                DirtyEditor();
            }
        }
    }

    public string Flurry_prod_iOS_korea
    {
        get
        {
            return Instance.flurry_prod_iOS_korea;
        }
        set
        {
            if (Instance.flurry_prod_iOS_korea != value)
            {
                Instance.flurry_prod_iOS_korea = value;
                DirtyEditor();
            }
        }
    }

    public string Flurry_prod_android_KoGoogle
    {
        get
        {
            return Instance.flurry_prod_android_KoGoogle;
        }
        set
        {
            if (Instance.flurry_prod_android_KoGoogle != value)
            {
                Instance.flurry_prod_android_KoGoogle = value;
                DirtyEditor();
            }
        }
    }

    public FlurrySetup ActiveFlurrySetup
    {
        get
        {
            return Instance.activeFlurrySetup;
        }
        set
        {
            if (Instance.activeFlurrySetup != value)
            {
                Instance.activeFlurrySetup = value;
                DirtyEditor();
            }
        }
    }

    public string FlurryActiveKey
    {
        get
        {
            switch(activeFlurrySetup)
            {                
                case FlurrySetup.Lanravex:
                    return LanraVexEnvironment.Instance.IsProductionBuild ? Instance.Flurry_prod_android_lanravex : Instance.Flurry_dev_android_lanravex;
                case FlurrySetup.WeldaRelNaver:
                    return LanraVexEnvironment.Instance.IsProductionBuild ? Instance.Flurry_prod_android_KoNaver : Instance.Flurry_dev_android_korea;

                case FlurrySetup.WeldaRelGoogle:
                    return LanraVexEnvironment.Instance.IsProductionBuild ? Instance.Flurry_prod_android_KoGoogle : Instance.Flurry_dev_android_korea;

                default:
                    return LanraVexEnvironment.Instance.IsProductionBuild ? Instance.Flurry_prod_android_lanravex : Instance.Flurry_dev_android_lanravex;
            }
        }
    }
    #endregion

    #region LANRAVEX GUI_Helper
    private static void DirtyEditor()
    {
#if UNITY_EDITOR
        if (GUI.changed == true)
        {
            EditorUtility.SetDirty(Instance);
        }
#endif
    }
    #endregion
}
