using System;
using SimpleJson;

/// <summary>
/// Result of one server request: a RequestManager coroutine fills it from the reply, and the
/// caller reads Code and Message after the coroutine ends.
/// </summary>
public class Response
{
    public enum ResponseCode
    {
        OK = 200,
        ERROR = 500
    }

    public static event Action UpdatePower;

    public int Code = (int)ResponseCode.ERROR;

    public JSONNode Message = new JSONClass();

    /// <summary>
    /// The reply's "code" becomes Code (500 when it has none); the whole reply becomes Message.
    /// </summary>
    public void Set(object data)
    {
        JSONNode node = data as JSONNode;
        object code;
        Code = node != null && node.TryGetValue("code", out code) ? ConvertJson.ToInt32(code) : (int)ResponseCode.ERROR;
        if (node != null)
            Message = node;
    }

    public void SetMessage(JSONNode message)
    {
        Message = message;
    }

    public static void UpdateAllPower()
    {
        if (UpdatePower != null)
            UpdatePower();
    }
}
