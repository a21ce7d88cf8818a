/*
 * Holds a Facebook friend's id, name and profile picture, read from a Graph API user JSON node.
 */
using SimpleJson;

public class FBUser
{
    private string m_UserId;

    private string m_UserName;

    private string m_UserPictureURL;

    /// <summary>
    /// The JSON constructor never sets this, so it stays 0 until other code assigns it.
    /// </summary>
    public int GoldReceivedTimeLeft;

    public string UserId
    {
        get { return this.m_UserId; }
    }

    public string UserName
    {
        get { return this.m_UserName; }
    }

    public string UserPictureURL
    {
        get { return this.m_UserPictureURL; }
    }

    public bool UserPictureIsSilhouette { get; private set; }

    public FBUser()
    {
    }

    public FBUser(JSONNode json)
    {
        this.m_UserId = ConvertJson.ToString(DictionaryExtensions.GetValue(json, "id"));
        this.m_UserName = ConvertJson.ToString(DictionaryExtensions.GetValue(json, "name"));
        // The picture URL and silhouette flag sit two levels down, under picture then data, so
        // both nested nodes are read first.
        JSONNode value = (JSONNode)DictionaryExtensions.GetValue(json, "picture");
        JSONNode pictureData = (JSONNode)DictionaryExtensions.GetValue(value, "data");
        this.m_UserPictureURL = ConvertJson.ToString(DictionaryExtensions.GetValue(pictureData, "url"));
        this.UserPictureIsSilhouette = ConvertJson.ToBoolean(DictionaryExtensions.GetValue(pictureData, "is_silhouette"));
    }
}
