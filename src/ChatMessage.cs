/// <summary>
/// Holds one chat message, built either from a server JSON object or from three plain strings. The
/// JSON constructor accepts a flat message or one wrapped under "message". It reads the channel
/// from the outer object and takes the sender's profile fields from a nested "playerDetails"
/// object.
/// </summary>
public class ChatMessage
{
    public string   Body { get; private set; }

    public int Id { get; private set; }

    public int AvatarId { get; private set; }

    public int VipLevel { get; private set; }

    public string   Timestamp { get; private set; }

    public string SenderAcronym { get; private set; } 

    public string   SenderName { get; private set; }

    public int PlayerId { get; private set; }

    public string   Channel { get; private set; }

    public int WonderTitleId { get; private set; }

    public int  OriginalKingdomId { get; private set; }

    public string CountryCode { get; private set; }

    public PlayerSide PlayerSide { get; private set; }

    public string AllianceStatus { get; private set; }

    public int          AllianceId { get; private set; }

    public ChatMessage (SimpleJson.JSONNode obj)
    {
        // When a "message" wrapper exists, every field except the channel is read from inside it.
        SimpleJson.JSONNode compositeMessage = (SimpleJson.JSONNode)DictionaryExtensions.GetValue(obj, "message");
        // This is read before obj is replaced below, because the channel id sits on the outer
        // object.
        Channel = ConvertJson.ToString(DictionaryExtensions.GetValue(obj, "channelId"));
        if (compositeMessage != null)
        {
            obj = compositeMessage;
        }
        Body = ConvertJson.ToString(DictionaryExtensions.GetValue(obj, "body"));
        Id = ConvertJson.ToInt32(DictionaryExtensions.GetValue(obj, "id"));
        Timestamp = ConvertJson.ToString(DictionaryExtensions.GetValue(obj, "timestamp"));
        SenderName = ConvertJson.ToString(DictionaryExtensions.GetValue(obj, "playerName"));
        PlayerId = ConvertJson.ToInt32(DictionaryExtensions.GetValue(obj, "playerId"));
        // All the sender profile fields that follow come from this nested node, not from obj.
        SimpleJson.JSONNode differentPlayerDetails = (SimpleJson.JSONNode)DictionaryExtensions.GetValue(obj, "playerDetails");
        VipLevel = ConvertJson.ToInt32(DictionaryExtensions.GetValue(differentPlayerDetails, "vipLevel"));
        AvatarId = ConvertJson.ToInt32(DictionaryExtensions.GetValue(differentPlayerDetails, "avatarId"));
        WonderTitleId = ConvertJson.ToInt32(DictionaryExtensions.GetValue(differentPlayerDetails, "titleId"));
        OriginalKingdomId = ConvertJson.ToInt32(DictionaryExtensions.GetValue(differentPlayerDetails, "k"));
        CountryCode = ConvertJson.ToString(DictionaryExtensions.GetValue(differentPlayerDetails, "countryCode"));
        // The integer is cast directly to PlayerSide, and C# accepts numbers that have no named
        // member.
        PlayerSide = (PlayerSide)ConvertJson.ToInt32(DictionaryExtensions.GetValue(differentPlayerDetails, "side"));
        AllianceStatus = ConvertJson.ToString(DictionaryExtensions.GetValue(differentPlayerDetails, "allianceStatus"));
        AllianceId = ConvertJson.ToInt32(DictionaryExtensions.GetValue(differentPlayerDetails, "allianceId"));
        // Wraps the acronym in angle brackets, so "ABC" becomes "<ABC>". When GetValue yields
        // null, the result is an empty string rather than "<>".
        SenderAcronym = (DictionaryExtensions.GetValue(differentPlayerDetails, "allianceAcronym") != null) ? "<" + ConvertJson.ToString(DictionaryExtensions.GetValue(differentPlayerDetails, "allianceAcronym")) + ">" : string.Empty;
    }

    /// <summary>
    /// Builds a message locally from three strings. Every other property keeps its default, which
    /// is 0 for numbers and enums and null for strings.
    /// </summary>
    public ChatMessage(string senderName, string messageBody, string timestamp)
    {
        SenderName = senderName;
        Body = messageBody;
        Timestamp = timestamp;
    }
}
