/*
 * Drives one inbox row. The read and unread states swap the subject font and the row alpha. The
 * two SetMessageData overloads fill the labels from a report or from a conversation, and the
 * conversation overload substitutes localized alliance templates for invitation types. A count
 * badge shows when a conversation has more than one message. The row's toggle adds or removes its
 * id in the mail controller's selectedMessages and then refreshes the quick-action menu.
 */
using System;
using UnityEngine;
using I2.Loc;

public class UIInboxMessage : MonoBehaviour
{
    /*---------------------
	 * A UILabel comprises the entire text part of the message
	 * It sets the to, from, date, and snippet part of the message.
	 ----------------------*/
    public UILabel sender;
    public UILabel subject;
    public UILabel body;
    public UILabel date;
    public GameObject conversationCountBg;
    public UILabel conversationCount;

    public UIWidget alphaHolder;
    public UIToggle toggle;

    /// <summary>
    /// Holds the report id or conversation id from the last SetMessageData call. It is what the
    /// toggle adds to or removes from the selection.
    /// </summary>
    private int messageId;

    /// <summary>
    /// Read rows use the regular serif font at alpha 0.6; unread rows use the bold serif font at
    /// alpha 1.
    /// </summary>
    public void SetReadState()
    {
        subject.bitmapFont = GameManager.Instance.uiFont.regularSerif;
        alphaHolder.alpha = 0.6f;

    }

    public void SetUnreadState()
    {
        subject.bitmapFont = GameManager.Instance.uiFont.boldSerif;
        alphaHolder.alpha = 1f;
    }

    /// <summary>
    /// The report overload sets no sender and shows no count badge.
    /// </summary>
    public void SetMessageData(string _subject, string _body, string _date, Report report)
    {
        messageId = report.Id;
        subject.text = _subject;
        body.text = _body;
        date.text = Utils.FormatTimeToLocalFromString(_date);
        EventDelegate.Set(toggle.onChange, ToggleSelectMessage);
    }

    public void SetMessageData(string _subject, string _sender, string _body, string _date, Conversation conversation)
    {
        messageId = conversation.Id;
        subject.text = _subject;
        // A conversation with id 250 shows the adviser name as its sender.
        sender.text = messageId == 250 ? GameManager.Instance.AdviserName : _sender;
        date.text = Utils.FormatTimeToLocalFromString(_date);

        // The invitation types overwrite the subject and body with localized templates using
        // "<acronym>name". Only Invite also fills {PLAYER_NAME} with the sender. Default keeps the
        // values that were passed in.
        switch (conversation.MessageType)
        {
            case Conversation.MessageTypes.Invite:
                subject.text = ScriptLocalization.AllianceInvitationMessajeSubject
                    .Replace("{ALLIANCE_NAME}", "<" + conversation.AllianceAcronym + ">" + conversation.AllianceName);
                body.text = ScriptLocalization.AllianceInvitationMessajeText.Replace("{PLAYER_NAME}", _sender)
                    .Replace("{ALLIANCE_NAME}", "<" + conversation.AllianceAcronym + ">" + conversation.AllianceName);
                break;
            case Conversation.MessageTypes.Accept:
                subject.text = ScriptLocalization.AllianceApplicationAcceptedMessageSubject
                    .Replace("{ALLIANCE_NAME}", "<" + conversation.AllianceAcronym + ">" + conversation.AllianceName);
                body.text = ScriptLocalization.AllianceApplicationAcceptedMessageText.Replace("{ALLIANCE_NAME}",
                    "<" + conversation.AllianceAcronym + ">" + conversation.AllianceName);
                break;
            case Conversation.MessageTypes.Reject:
                subject.text = ScriptLocalization.AllianceApplicationRejectedMessageSubject
                    .Replace("{ALLIANCE_NAME}", "<" + conversation.AllianceAcronym + ">" + conversation.AllianceName);
                body.text = ScriptLocalization.AllianceApplicationRejectedMessageText.Replace("{ALLIANCE_NAME}",
                    "<" + conversation.AllianceAcronym + ">" + conversation.AllianceName);
                break;
            case Conversation.MessageTypes.Default:
                subject.text = _subject;
                body.text = _body;
                break;
        }

        if (LocalizationManager.IsRight2Left)
        {
            date.text = LocalizationManager.ApplyRTLfix(date.text);
        }

        // Alliance conversations append " » " and the localized alliance label to the sender.
        if (conversation.IsAllianceConversation)
        {
            sender.text = _sender + " » " + ScriptLocalization.Alliance;
        }

        // Set replaces any earlier handler, so a reused row does not fire twice.
        EventDelegate.Set(toggle.onChange, ToggleSelectMessage);

        CheckConversationsNumber(conversation.Messages.Count);
    }

    /// <summary>
    /// The badge shows only above one; for example, 3 messages shows "3", while 1 or 0 hides both
    /// the badge and its background.
    /// </summary>
    public void CheckConversationsNumber(int conversationNumber)
    {
        if (conversationNumber > 1)
        {
            NGUITools.SetActive(conversationCount.gameObject, true);
            NGUITools.SetActive(conversationCountBg.gameObject, true);
            conversationCount.text = conversationNumber.ToString();
        }
        else
        {
            NGUITools.SetActive(conversationCount.gameObject, false);
            NGUITools.SetActive(conversationCountBg.gameObject, false);
        }
    }

    /// <summary>
    /// Keeps the mail controller's selection in step with the toggle, then refreshes the
    /// quick-action menu.
    /// </summary>
    public void ToggleSelectMessage()
    {
        if (toggle.value)
        {
            GameManager.Instance.uiScripts.uiMail.selectedMessages.Add(messageId);
        }
        else
        {
            GameManager.Instance.uiScripts.uiMail.selectedMessages.Remove(messageId);
        }

        GameManager.Instance.uiScripts.uiMail.ToggleQuickAction();
    }
}
