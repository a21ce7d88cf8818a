/*
 * Renders one chat row. SetChatMessage copies the sender's details into private fields and fills
 * the labels and sprites. It passes the body through HandleMessageBody, which uses the label's
 * ChatCoordinates component to turn a coordinate token into colored, bold link markup. OnClick
 * then uses the stored fields to open the user menu for other players.
 */
using System.Text.RegularExpressions;
using I2.Loc;
using UnityEngine;

public class UIChatMessage : MonoBehaviour
{
    public Color senderDefaultColor, senderKvKColor;
    public UILabel sender;
    public UILabel body;
    public UILabel date;
    public UISprite background;
    public UISprite avatar;
    public UILabel titleLabel;
    public UIWidget vipDecorator;
    public UILabel VipLabel;
    public Color titleGoodColor, titleBadColor;
    public UISprite countryFlag;

    /// <summary>
    /// Filled by SetChatMessage and read by OnClick; they hold defaults until a message is set.
    /// </summary>
    int m_UserId;
    PlayerSide m_UserSide;
    int m_UserAvatar;
    string m_UserName;
    string m_AllianceAcronym;
    string m_AllianceStatus;
    int m_AllianceId;
    string m_messageBody;

    void OnClick()
    {
        TweenAlpha.Begin(gameObject, 0.3F, 1f, 0f);

        // Clicking one's own message only plays the fade.
        if (m_UserId != Game.Instance.User.Id)
        {
            GameManager.Instance.uiScripts.uiUserMenu.ShowUserMenu(m_UserAvatar, m_AllianceAcronym, m_UserName, m_UserId, m_UserSide, m_AllianceStatus, m_AllianceId, false, m_messageBody);
        }
    }

    public void SetChatMessage(ChatMessage chatMessage)
    {
        m_UserName = chatMessage.SenderName;
        m_AllianceAcronym = chatMessage.SenderAcronym;
        m_AllianceStatus = chatMessage.AllianceStatus;
        m_AllianceId = chatMessage.AllianceId;
        // The raw body is kept for the user menu even when a blocked sender's text is replaced on
        // screen.
        m_messageBody = chatMessage.Body;

        this.sender.text = chatMessage.SenderAcronym + chatMessage.SenderName;
        this.sender.color = KvKGameEvent.IsOutlander(chatMessage.OriginalKingdomId) ? this.senderKvKColor : this.senderDefaultColor;

        // A missing country code falls back to a fixed sprite name.
        if (string.IsNullOrEmpty(chatMessage.CountryCode))
            this.countryFlag.spriteName = "XX";
        else
            this.countryFlag.spriteName = chatMessage.CountryCode;

        if (GameManager.Instance.CheckIfUserIsBlocked(chatMessage.PlayerId))
        {
            this.body.text = ScriptLocalization.BlockedUserMessage;
        }
        else
        {
            body.text = HandleMessageBody(chatMessage.Body);
        }

        // Applied after the body is chosen, so the blocked-user placeholder is converted too.
        if (LocalizationManager.IsRight2Left)
            body.text = LocalizationManager.ApplyRTLfix(body.text, 60, true);

        this.date.text = Utils.FormatTimeToLocalFromString(chatMessage.Timestamp);

        if (LocalizationManager.IsRight2Left)
            date.text = LocalizationManager.ApplyRTLfix(date.text, 0, false);

        m_UserSide = chatMessage.PlayerSide;
        // Avatar sprite names join the numeric side and the avatar id, e.g. side 2 with avatar 5
        // gives 2_avatar_5; PlayerSide.None uses a fixed default.
        if (chatMessage.PlayerSide == PlayerSide.None)
            this.avatar.spriteName = "0_avatar_1";
        else
            this.avatar.spriteName = (int)chatMessage.PlayerSide + "_avatar_" + chatMessage.AvatarId;
        m_UserAvatar = chatMessage.AvatarId;
        m_UserId = chatMessage.PlayerId;

        NGUITools.SetActive(this.titleLabel.gameObject, !(chatMessage.WonderTitleId == 0));
        if (chatMessage.WonderTitleId != 0)
        {
            this.titleLabel.text = ScriptLocalization.Get("The" + (WonderTitleKind)chatMessage.WonderTitleId) + ", F" + Game.Instance.Kingdoms.GetDisplayKingdomId(chatMessage.OriginalKingdomId);
            // Title ids of 9 or less get the good color, higher ids the bad one.
            this.titleLabel.color = chatMessage.WonderTitleId <= 9 ? titleGoodColor : titleBadColor;
        }

        if (chatMessage.VipLevel != 0)
        {
            NGUITools.SetActive(this.vipDecorator.gameObject, true);
            this.VipLabel.text = chatMessage.VipLevel.ToString();
        }
        else
            NGUITools.SetActive(this.vipDecorator.gameObject, false);
    }

    /// <summary>
    /// Handles two token forms: a tilde-wrapped token starting with #, or a bare # token when the
    /// text holds at least two colons. The token is replaced only when ChatCoordinates exists and
    /// reports IsValidFront after Set; otherwise the text comes back unchanged, tildes included.
    /// </summary>
    private string HandleMessageBody(string text)
    {
        var body = this.body.GetComponent<ChatCoordinates>();

        if (text.Contains("~#"))
        {
            string replaced = text;
            string coordinates = Regex.Match(text, @"\~(#[^~]*)\~").Groups[1].Value; // take ~x:y:z~ b/w wavy lines and store as string

            if (body != null)
                body.Set(coordinates);
            if(body != null && body.IsValidFront)
            {
                string coordText = "[40E0D0][b][url=\"" + coordinates + "]" + coordinates + "[/url][/b][-]";
                replaced = text.Replace("~" + coordinates + "~", coordText);
            }
               
            return replaced; // return the new string
        }
        else
        {
            // IndexOf and LastIndexOf of ':' differ only when two or more colons appear anywhere
            // in the text, not necessarily inside the # token.
            if (text.Contains("#") && text.IndexOf(":") != text.LastIndexOf(":"))
            {
                string replaced = text;

                // only taking the first occurance of x : y into account
                string coordinates = Regex.Match(text, @"#[^ ]*").Value; // take #x:y in a string without any spaces
                if (body != null)
                    body.Set(coordinates);

                if(body != null && body.IsValidFront)
                {
                    // if it's a valid coordinate with 2 colons replace it and return the new string otherwise return the old one
                    string coordText = "[40E0D0][b][url=\"" + coordinates + "]" + coordinates + "[/url][/b][-]";
                    // Replace changes every occurrence of the token; e.g. in 'go #12:34:5 now' the
                    // token is #12:34:5, which ends at the first space.
                    replaced = text.Replace(coordinates, coordText); // replace coordinates with new format
                }
                
                return replaced;
            }
        }
        return text;
    }
}
