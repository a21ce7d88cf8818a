using UnityEngine;
using SimpleJson;

public class IAPStoreProductAssetBundle : IAPStoreProduct
{
    private string m_DownloadPath;
    private string m_SpecialTitle;
    private string m_SpecialDescriptionTitle;
    private string m_BundleName;


#region Public Getters And Setters

    public string DownloadPath
    {
        get{ return m_DownloadPath; }
    }

	public string SpecialTitle{ get { return m_SpecialTitle; } }

    public string SpecialTitleDescription { get { return m_SpecialDescriptionTitle; } }

	public int FakeTimerDuration { get; set; }

	public string BundleName { get { return m_BundleName; } }

#endregion
}
