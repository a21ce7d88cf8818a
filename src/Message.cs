/*
 * Builds one conversation message, either from a server JSON node or directly from given values.
 * For alliance invitations and application answers, the JSON body is replaced with a localized
 * template filled with the sender and alliance.
 */
using SimpleJson;

/// <summary>
/// One message of a private or alliance conversation. Read from the same player fields as a ChatMessage.
/// </summary>
public class Message
{
    public int SenderId { get; private set; }

    public string SenderName { get; private set; }

    public string SenderAcronym { get; private set; }

    public int SenderAvatarId { get; private set; }

    public string Body { get; private set; }

    public string Timestamp { get; private set; }

    public bool IsRead { get; private set; }

    public PlayerSide PlayerSide { get; private set; }

    public string AllianceStatus { get; private set; }

    public Message(JSONNode obj, bool isAllianceInvitation, Conversation.MessageTypes messageType, string alliancePrefix)
    {
        // The "playerDetails" object is optional. Without it, the avatar id stays 0, the side is
        // the enum's zero value and AllianceStatus stays null.
        JSONNode playerDetails = (JSONNode)obj.GetValue("playerDetails");
        SenderId = ConvertJson.ToInt32(obj.GetValue("playerId"));
        SenderName = ConvertJson.ToString(obj.GetValue("playerName"));
        Body = ConvertJson.ToString(obj.GetValue("body"));
        Timestamp = ConvertJson.ToString(obj.GetValue("timestamp"));
        IsRead = ConvertJson.ToBoolean(obj.GetValue("read"));
        // The acronym starts empty so it is never null, even when no details or no acronym come.
        SenderAcronym = string.Empty;

        if (playerDetails != null)
        {
            SenderAvatarId = ConvertJson.ToInt32(playerDetails.GetValue("avatarId"));
            PlayerSide = (PlayerSide)ConvertJson.ToInt32(playerDetails.GetValue("side"));
            AllianceStatus = ConvertJson.ToString(playerDetails.GetValue("allianceStatus"));
            // The acronym is wrapped in angle brackets, for example "ABC" becomes "<ABC>".
            SenderAcronym = (playerDetails.GetValue("allianceAcronym") != null) ? "<" + ConvertJson.ToString(playerDetails.GetValue("allianceAcronym")) + ">" : string.Empty;
        }

        // Alliance invitations and application answers carry no text of their own: it is the localized one.
        if (isAllianceInvitation)
        {
            // Message types other than these three keep the body read from JSON.
            switch (messageType)
            {
                case Conversation.MessageTypes.Invite:
                    // The alliance prefix fills {ALLIANCE_NAME} and the sender's name fills
                    // {PLAYER_NAME}.
                    Body = I2.Loc.ScriptLocalization.AllianceInvitationMessajeText.Replace("{PLAYER_NAME}", SenderName).Replace("{ALLIANCE_NAME}", alliancePrefix);
                    break;
                case Conversation.MessageTypes.Accept:
                    Body = I2.Loc.ScriptLocalization.AllianceApplicationAcceptedMessageText.Replace("{ALLIANCE_NAME}", alliancePrefix);
                    break;
                case Conversation.MessageTypes.Reject:
                    Body = I2.Loc.ScriptLocalization.AllianceApplicationRejectedMessageText.Replace("{ALLIANCE_NAME}", alliancePrefix);
                    break;
            }
        }
    }

    /// <summary>
    /// Builds a message without JSON. IsRead stays false, and the acronym and alliance status are
    /// set to empty rather than null.
    /// </summary>
    public Message(string senderName, string body, string timestamp, int senderAvatarId, int senderId, PlayerSide playerSide)
    {
        SenderName = senderName;
        Body = body;
        Timestamp = timestamp;
        SenderAvatarId = senderAvatarId;
        SenderId = senderId;
        PlayerSide = playerSide;
        SenderAcronym = string.Empty;
        AllianceStatus = string.Empty;
    }
}
