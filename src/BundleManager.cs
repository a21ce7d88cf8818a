using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Loads asset bundles (art: city backgrounds, promo packs, atlases) by name. The bundles' art is not in
/// the repository: an asset loads from Resources/&lt;bundle&gt;/&lt;asset&gt; when that file exists, else it is
/// a blank placeholder (a GameObject when one is asked for, otherwise a blank Texture2D).
/// </summary>
public class BundleManager : MonoBehaviour
{
    public static BundleManager Instance;

    public bool isReady;

    private readonly HashSet<string> m_LoadedBundles = new HashSet<string>();

    void Awake()
    {
        Instance = this;
        DontDestroyOnLoad(gameObject);
        isReady = true;
    }

    public void LoadBundle(string bundleName)
    {
        m_LoadedBundles.Add(bundleName);
    }

    public bool IsBundleLoaded(string bundleName)
    {
        return m_LoadedBundles.Contains(bundleName);
    }

    public UnityEngine.Object GetAssetFromBundle(string bundleName, string assetName, Type type = null)
    {
        if (!IsBundleLoaded(bundleName))
        {
            return null;
        }

        string path = bundleName + "/" + assetName;
        UnityEngine.Object asset = type != null ? Resources.Load(path, type) : Resources.Load(path);
        if (asset != null)
        {
            return asset;
        }

        if (type == typeof(GameObject))
        {
            return new GameObject(assetName);
        }
        return new Texture2D(1, 1, TextureFormat.RGBA32, false);
    }
}
