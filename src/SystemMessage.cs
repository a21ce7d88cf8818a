/*
 * Holds one system message read from a JSON object. Id, subject, body, timestamp, link and the
 * read flag are each converted through ConvertJson in the constructor, and only IsRead can change
 * afterwards.
 */
using SimpleJson;

public class SystemMessage
{
    public int Id { get; private set; }

    public string Subject { get; private set; }

    public string Body { get; private set; }

    public string Timestamp { get; private set; }

    /// <summary>An address the message opens; empty when it has none.</summary>
    public string Link { get; private set; }

    public bool IsRead { get; set; }

    public SystemMessage(JSONNode obj)
    {
        Id = ConvertJson.ToInt32(obj.GetValue("id"));
        Subject = ConvertJson.ToString(obj.GetValue("subject"));
        Body = ConvertJson.ToString(obj.GetValue("body"));
        // Kept as the server's string; no date parsing happens here.
        Timestamp = ConvertJson.ToString(obj.GetValue("timestamp"));
        Link = ConvertJson.ToString(obj.GetValue("link"));
        IsRead = ConvertJson.ToBoolean(obj.GetValue("read"));
    }
}
