/*
 * Fills one conversation row from a Message and handles taps on it. Set copies the sender fields,
 * builds the avatar sprite name and turns coordinate tags in the body into NGUI link markup. In
 * alliance conversations it replaces text from blocked senders. Tapping a row fades it, and for
 * other members in alliance threads it opens the user menu with the unaltered body. CopyMessage
 * puts that unaltered body on the clipboard.
 */
using System;
using System.Text.RegularExpressions;
using UnityEngine;

public class UIConversationMessage : MonoBehaviour
{
	public UILabel sender;
	public UILabel body;
	public UILabel date;
	public UISprite background;
	public UISprite avatar;

	#region Private Fields
	/// <summary>
	/// The sender fields are cached by Set for OnClick and CopyMessage.
	/// </summary>
	private int m_UserId;
	private int m_UserAvatar;
	private PlayerSide m_PlayerSide;

	private bool m_IsAllianceConversation;
	private string m_AllianceAcronym = string.Empty;
	private string m_allianceStatus = string.Empty;
	private string m_UserName = string.Empty;
	private string m_Body = string.Empty;
	/// <summary>
	/// Keeps the body before link markup is added, for copying and for the user menu.
	/// </summary>
	private string m_RawBody = string.Empty;

	#endregion

	/// <summary>
	/// A sender with id 2 is shown with the adviser name, avatar 0 and the current user's side. The
	/// avatar sprite name is side number + "_avatar_" + avatar id; for example, side 1 and avatar 3
	/// give "1_avatar_3".
	/// </summary>
	public void Set (Message message, bool isAllianceConversation)
	{
		m_AllianceAcronym = message.SenderAcronym;

		if (message.SenderId == 2) 
		{
			m_UserName = GameManager.Instance.AdviserName;
			m_UserAvatar = 0;
			m_PlayerSide = Game.Instance.User.PlayerSide;
		} 
		else 
		{
			m_UserName = message.SenderName;
			m_UserAvatar = message.SenderAvatarId;
			m_PlayerSide = message.PlayerSide;
		}

		m_UserId = message.SenderId;
		m_RawBody = message.Body;
		m_Body = HandleMessageBody(message.Body);

		m_allianceStatus = message.AllianceStatus;

		sender.text = m_UserName;

		if (isAllianceConversation && GameManager.Instance.CheckIfUserIsBlocked(m_UserId))
		{
			body.text = I2.Loc.ScriptLocalization.BlockedUserMessage;
		}
		else
		{
			body.text = m_Body;
		}

		date.text = Utils.FormatTimeToLocalFromString (message.Timestamp);
		avatar.spriteName = ((int)m_PlayerSide) + "_avatar_" + m_UserAvatar;

		m_IsAllianceConversation = isAllianceConversation;
	}

	private void OnClick ()
	{
		// first, tween the alpha
		TweenAlpha.Begin(this.gameObject, 0.3f, 1f, 0f);

		// Rows from the user themself, and rows outside alliance conversations, only get the fade.
		if (m_UserId != Game.Instance.User.Id && m_IsAllianceConversation) 
		{
			UIUserMenu uiUserMenu = GameManager.Instance.uiScripts.uiUserMenu;
			uiUserMenu.ShowUserMenu (m_UserAvatar, m_AllianceAcronym, m_UserName, m_UserId, m_PlayerSide, "", 0, false, m_RawBody);
		}
	}

	/// <summary>
	/// Turns the first coordinate tag into NGUI link markup, but only when the body label has a
	/// ChatCoordinates component that reports IsValidFront; otherwise the text comes back
	/// unchanged.
	/// </summary>
	private string HandleMessageBody(string text)
	{
		// There are two types of available strings. ~#floatingText~ and #floatingText.

		var chatCoordinatesScript = body.GetComponent<ChatCoordinates>();

		if (text.Contains("~#"))
		{
			string compoundMessage = text;
			// For "go ~#1:2:3~ now", group 1 captures "#1:2:3", and the whole "~#1:2:3~" including
			// the tildes is replaced below.
			string matchString = Regex.Match(text, @"\~(#[^~]*)\~").Groups[1].Value;

			if (chatCoordinatesScript != null) chatCoordinatesScript.Set(matchString);

			if (chatCoordinatesScript != null && chatCoordinatesScript.IsValidFront)
			{
				string urlString = "[40E0D0][b][url=\"" + matchString + "]" + matchString + "[/url][/b][-]";
				compoundMessage = text.Replace("~" + matchString + "~", urlString);
			}

			return compoundMessage;
		}

		// The untilded form needs a '#' and at least two colons, checked by comparing the first
		// and last colon positions. The match runs from '#' to the next space, so "see #1:2:3
		// here" gives "#1:2:3".
		if (text.Contains("#") && text.IndexOf(":") != text.LastIndexOf(":"))
		{
			string compoundMessage = text;
			string matchString = Regex.Match(text, @"#[^ ]*").Value;

			if (chatCoordinatesScript != null) chatCoordinatesScript.Set(matchString);

			if (chatCoordinatesScript != null && chatCoordinatesScript.IsValidFront)
			{
				string urlString = "[40E0D0][b][url=\"" + matchString + "]" + matchString + "[/url][/b][-]";
				compoundMessage = text.Replace(matchString, urlString);
			}

			return compoundMessage;
		}

		return text;
	}

    /// <summary>
    /// Copies the message to clipboard and displays notification
    /// </summary>
    public void CopyMessage()
    {
        UniPasteBoard.SetClipBoardString(m_RawBody);

        UINotification.Instance.Show(
            I2.Loc.ScriptLocalization.ConfirmationGetItemTitle, 
            I2.Loc.ScriptLocalization.CoordinatesCopiedConfirmationTitle, 
            "advisor_circle");
    }

}
