/*
 * Shows one conversation thread inside the mail window. ShowConversation stores the Conversation,
 * records its id on the mail controller, opens the conversation panel, then builds one row per
 * message under the grid through AddMessage. Invitation-type conversations show only their first
 * message and swap the reply area for accept/reject buttons. Other conversations show every
 * message, and the reply input is enabled or locked depending on the alliance flag, the block list
 * and the other member's id. FormatConvMembersString fills the other-user fields that blocking,
 * unblocking and the send-area choice read later, so it runs before those on every path. When a
 * row is unread, a half-second timer asks the server to mark the conversation read; disabling the
 * panel stops that timer and destroys the rows.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using SimpleJson;
using UnityEngine;

public class UIConversation : MonoBehaviour
{
    public UILabel conversationSubject;
    public UILabel conversationParticipants;
    public UIInput replyInput;
    public GameObject quickActionMenu;
    public GameObject anchorObject;
    public UIPanel scrollView;
    public UIButton sendMessageButton;
    public UIMessageOptionsDropDown dropDown;
    public GameObject replyArea;
    public GameObject invitationButtonsArea;

    /// <summary>
    /// Holds the grid that rows are parented to, plus two row prefabs: prefab is used for the
    /// current user's own messages and altPrefab for everyone else's.
    /// </summary>
    public ConversationEntry conversationGameObject;

    /// <summary>
    /// The three other-user fields are written only by FormatConvMembersString. If several members
    /// differ from the current user, the last such member in the array wins.
    /// </summary>
    public int otherUserId;
    public string otherUserAcronym;
    public string otherUserName;

    /// <summary>
    /// A one-shot 0.5 s timer, created only when unread rows were added. OnDisable stops it only
    /// while areUnreadMessages is still true, that is, before its callback has run.
    /// </summary>
    private Timer timeToMarkAsRead;
    /// <summary>
    /// Created in every OnEnable and stopped in OnDisable, so it is never null by the time
    /// OnDisable runs.
    /// </summary>
    private Timer timeToShowMessages;
    /// <summary>
    /// Set when any added message is unread and cleared only inside the mark-as-read timer
    /// callback.
    /// </summary>
    private bool areUnreadMessages;
    /// <summary>
    /// The running sum of row widget heights, reset to 0 before rows are built. ISendReply compares
    /// it against the scroll panel's height to decide whether to jump to the bottom.
    /// </summary>
    private int conversationHeight;
    private Conversation conversation;
    /// <summary>
    /// Reset to 0 in OnEnable and post-incremented per sent reply, so each locally added reply gets
    /// a distinct "zzzzz"-prefixed value.
    /// </summary>
    private int index;

    /// <summary>
    /// Builds the participants line and, as a side effect, sets the other-user fields. Example:
    /// with user id 7 and members {id 7, allianceAcronym "AB", name "Ann"} and {id 9,
    /// allianceAcronym "CD", name "Bo"}, the result is the localized label + ": &lt;AB&gt;Ann,
    /// &lt;CD&gt;Bo", and otherUserId becomes 9 with name "Bo" and acronym "CD". A member with id 2
    /// is shown with the adviser name instead of its JSON name.
    /// </summary>
    public string FormatConvMembersString(JSONArray members)
    {
        string result = I2.Loc.ScriptLocalization.Members + ": ";

        object value;

        int counter = 0;

        foreach (JSONNode member in members)
        {
            // Stays 0 when a member has no id, so the id-2 check further down falls through to the
            // member's JSON name.
            var memberId = 0;
            if (member.TryGetValue("id", out value))
            {
                if (value != null)
                {
                    memberId = ConvertJson.ToInt32(value);
                    if (memberId != Game.Instance.User.Id)
                    {
                        if (memberId == 2)
                        {
                            otherUserName = GameManager.Instance.AdviserName;
                        }
                        else
                        {
                            otherUserAcronym = ConvertJson.ToString(member.GetValue("allianceAcronym"));
                            otherUserName = ConvertJson.ToString(member.GetValue("name"));
                        }
                        otherUserId = memberId;
                    }
                }
            }

            if (member.TryGetValue("allianceAcronym", out value))
            {
                if (value != null)
                {
                    result += "<" + ConvertJson.ToString(value) + ">";
                }
            }

            if (member.TryGetValue("name", out value))
            {
                if (value != null)
                {
                    if (memberId == 2)
                    {
                        result += GameManager.Instance.AdviserName;
                    }
                    else
                    {
                        result += ConvertJson.ToString(value);
                    }
                }
            }
            // Comparing the count with members.Count means no separator is added after the final
            // member. An empty array returns just the label and ": ".
            counter++;
            if (counter != members.Count)
            {
                result += ", ";
            }
        }

        return result;
    }

    /// <summary>
    /// Entry point for opening a thread. The conversation must be stored first, because AddMessage
    /// and every later action read this.conversation.
    /// </summary>
    public void ShowConversation(Conversation conversation)
    {
        this.conversation = conversation;
        GameManager.Instance.uiScripts.uiMail.activeMessageId = conversation.Id;
        UIWindow.Show(
            GameManager.Instance.uiScripts.uiMail.mailView.conversation.GetComponent<UIPanel>(), true);

        SetUpConversationVisuals();
    }

    /// <summary>
    /// Chooses between the invitation layout and the normal thread layout, then fills the subject,
    /// participants, dropdown buttons and rows, and decides whether the reply input is usable.
    /// </summary>
    private void SetUpConversationVisuals()
    {
        var isAllianceInvitation = conversation.IsTypeInvitation;

        // The reply area is hidden for every invitation-type conversation. The accept/reject
        // buttons appear only for the Invite subtype, so Accept and Reject notices show neither.
        NGUITools.SetActive(replyArea, !isAllianceInvitation);

        NGUITools.SetActive(invitationButtonsArea,
            isAllianceInvitation && conversation.MessageType == Conversation.MessageTypes.Invite);

        if (isAllianceInvitation)
        {
            // Stays empty for any message type other than Invite, Accept or Reject.
            string subject = string.Empty;

            switch (conversation.MessageType)
            {
                case Conversation.MessageTypes.Invite:
                    subject = I2.Loc.ScriptLocalization.AllianceInvitationMessajeSubject
                        .Replace("{ALLIANCE_NAME}", "<" + conversation.AllianceAcronym + ">" +
                                                  conversation.AllianceName);
                    break;
                case Conversation.MessageTypes.Accept:
                    subject = I2.Loc.ScriptLocalization
                        .AllianceApplicationAcceptedMessageSubject.Replace("{ALLIANCE_NAME}",
                            "<" + conversation.AllianceAcronym + ">" + conversation.AllianceName);
                    break;
                case Conversation.MessageTypes.Reject:
                    subject = I2.Loc.ScriptLocalization
                        .AllianceApplicationRejectedMessageSubject.Replace("{ALLIANCE_NAME}",
                            "<" + conversation.AllianceAcronym + ">" + conversation.AllianceName);
                    break;
            }

            // Reset before rows are added so the height reflects only this conversation.
            conversationHeight = 0;
            conversationSubject.text = subject;
            conversationParticipants.text = FormatConvMembersString(conversation.Members);


            dropDown.ShowLeaveConversationButton(false);
            dropDown.ShowBlockButton(true);

            // Only the first message is shown for invitations, so Messages must hold at least one
            // entry.
            var data = conversation.Messages[0];

            var alliancePrefix = "<" + conversation.AllianceAcronym + ">" + conversation.AllianceName;

            // Unlike the normal branch, this Message is built with the invitation flag and the
            // alliance prefix.
            var message = new Message(data, isAllianceInvitation, conversation.MessageType, alliancePrefix);

            AddMessage(message);

            if (!message.IsRead)
            {
                areUnreadMessages = true;
            }

            // The mark-as-read request is delayed by 0.5 s and runs once.
            if (areUnreadMessages)
            {
                timeToMarkAsRead = new Timer(0.5f, false, () =>
                {
                    MarkConversationAsRead();
                    areUnreadMessages = false;
                });
                StartCoroutine(timeToMarkAsRead.Start());
            }
        }
        else
        {
            conversationHeight = 0;
            conversationSubject.text = conversation.Subject;

            // Direct conversations list their members and offer Block. Alliance conversations show
            // the localized alliance label and offer Leave instead.
            if (!conversation.IsAllianceConversation)
            {
                conversationParticipants.text = FormatConvMembersString(conversation.Members);

                dropDown.ShowLeaveConversationButton(false);
                dropDown.ShowBlockButton(true);
            }
            else
            {
                conversationParticipants.text = I2.Loc.ScriptLocalization.Alliance;

                dropDown.ShowLeaveConversationButton(true);
                dropDown.ShowBlockButton(false);
            }

            // Every message is added in list order, so the grid receives rows in the same order as
            // Messages.
            for (int i = 0; i < conversation.Messages.Count; i++)
            {
                var data = conversation.Messages[i];

                var message = new Message(data, false, conversation.MessageType, string.Empty);

                AddMessage(message);

                if (!message.IsRead)
                {
                    areUnreadMessages = true;
                }
            }

            if (areUnreadMessages)
            {
                timeToMarkAsRead = new Timer(0.5f, false, () =>
                {
                    MarkConversationAsRead();
                    areUnreadMessages = false;
                });
                StartCoroutine(timeToMarkAsRead.Start());
            }

            // The checks run in precedence order. Alliance threads are always writable; otherwise
            // a blocked other user locks the input first, then id 2 locks it with the admin text,
            // and anything else is writable. This relies on otherUserId set by
            // FormatConvMembersString in the branch above.
            if (conversation.IsAllianceConversation)
            {
                UnblockSendArea();
            }
            else if (GameManager.Instance.CheckIfUserIsBlocked(otherUserId))
            {
                BlockSendArea();
            }
            else if (otherUserId == 2)
            {
                BlockSendAreaForAdminMessage();
            }
            else
            {
                UnblockSendArea();
            }
        }
    }

    /// <summary>
    /// The placeholder is empty for right-to-left languages and the localized SendReply text
    /// otherwise. The collider, the input and the send button are re-enabled together, so the field
    /// can be both tapped and typed in.
    /// </summary>
    private void UnblockSendArea()
    {
        replyInput.defaultText =
            I2.Loc.LocalizationManager.IsRight2Left
                ? string.Empty
                : I2.Loc.ScriptLocalization.Get("SendReply");
        replyInput.GetComponent<Collider>().enabled = true;
        replyInput.enabled = true;
        sendMessageButton.isEnabled = true;
    }

    /// <summary>
    /// Mirrors UnblockSendArea, except it shows the blocked-user placeholder and disables the
    /// collider, the input and the button.
    /// </summary>
    private void BlockSendArea()
    {
        replyInput.defaultText = I2.Loc.ScriptLocalization.BlockedUserFeedbackInMail;
        replyInput.GetComponent<Collider>().enabled = false;
        replyInput.enabled = false;
        sendMessageButton.isEnabled = false;
    }

    /// <summary>
    /// Same lock as BlockSendArea, but with the admin-message placeholder.
    /// </summary>
    private void BlockSendAreaForAdminMessage()
    {
        replyInput.defaultText = I2.Loc.ScriptLocalization.AdminMessageFeedbackInMail;
        replyInput.GetComponent<Collider>().enabled = false;
        replyInput.enabled = false;
        sendMessageButton.isEnabled = false;
    }

    /// <summary>
    /// Picks the prefab by sender, dims rows that are already read to alpha 0.5 (unread rows use
    /// 1), then anchors the row 20 px inside anchorObject on each side. It names the row after the
    /// message timestamp, adds its height to conversationHeight and re-lays out the table.
    /// </summary>
    public void AddMessage(Message message)
    {
        GameObject prefab;
        if (message.SenderId == Game.Instance.User.Id)
        {
            prefab = conversationGameObject.prefab;
        }
        else
        {
            prefab = conversationGameObject.altPrefab;
        }

        var message_go = NGUITools.AddChild(conversationGameObject.grid, prefab);
        var uiConversationMessage = message_go.GetComponent<UIConversationMessage>();
        var conversationMessageWidget = message_go.GetComponent<UIWidget>();

        if (message.IsRead)
        {
            conversationMessageWidget.alpha = 0.5f;
        }
        else
        {
            conversationMessageWidget.alpha = 1;
        }

        // Passes the alliance flag through so the row can hide the text of blocked senders and
        // enable the user menu.
        uiConversationMessage.Set(message, conversation.IsAllianceConversation);
        // OnUpdate makes the row's width follow anchorObject every frame rather than only once.
        conversationMessageWidget.updateAnchors = UIRect.AnchorUpdate.OnUpdate;
        conversationMessageWidget.leftAnchor.target = anchorObject.transform;
        conversationMessageWidget.leftAnchor.absolute = 20;
        conversationMessageWidget.rightAnchor.target = anchorObject.transform;
        conversationMessageWidget.rightAnchor.absolute = -20;
        conversationMessageWidget.ResetAndUpdateAnchors();
        message_go.name = "message_" + message.Timestamp;
        conversationHeight += conversationMessageWidget.height;

        conversationGameObject.grid.GetComponent<UITable>().Reposition();
    }

    /// <summary>
    /// Shows a confirmation modal. Confirming asks the inbox to leave this conversation with goBack
    /// set to true and closes the modal; cancelling only closes it.
    /// </summary>
    public void LeaveConversation()
    {
        GameManager.Instance.uiModals.generalModalWithConfirmation.SetValues(
            delegate
            {
                GameManager.Instance.uiScripts.uiInbox.LeaveConversation(conversation.Id, true);
                GameManager.Instance.uiModals.generalModalWithConfirmation.CloseModal();
            },
            GameManager.Instance.uiModals.generalModalWithConfirmation.CloseModal,
            I2.Loc.ScriptLocalization.LeaveConversation,
            I2.Loc.ScriptLocalization.LeaveConversationConfirmation,
            false
        );

        UIModal.Instance.Show(GameManager.Instance.uiModals.generalModalWithConfirmation.gameObject, 0f, true);
    }

    /// <summary>
    /// Uses the other-user fields filled by FormatConvMembersString, so it acts on the last
    /// non-self member.
    /// </summary>
    public void BlockUser()
    {
        GameManager.Instance.BlockUser(otherUserAcronym, otherUserName, otherUserId);
    }

    public void UnblockUser()
    {
        GameManager.Instance.UnblockUser(otherUserId);
    }

    /// <summary>
    /// Subscribed to GameManager.UnblockUserEvent in OnEnable and removed in OnDisable. It ignores
    /// userId and reports the stored other user, then hides the dropdown and unlocks the reply
    /// input.
    /// </summary>
    private void OnUnblockUser(int userId)
    {
        NGUITools.SetActive(dropDown.gameObject, false);
        UINotification.Instance.Show("Success!", "You have unblocked <" + otherUserAcronym + ">" + otherUserName,
            "advisor_circle");
        UnblockSendArea();
    }

    private void MarkConversationAsRead()
    {
        StartCoroutine(IReadConversation());
    }

    /// <summary>
    /// Scans the raw message data rather than the Message objects, and treats entries without a
    /// "read" key as read. The server is called only if something is unread. On a 200 response, the
    /// global unread count drops by one for the whole conversation, not one per message, and
    /// listeners are told.
    /// </summary>
    private IEnumerator IReadConversation()
    {
        var response = new Response();

        bool containsUnreadMessages = false;
        conversation.Messages.ForEach(data =>
        {
            object value;
            if (data.TryGetValue("read", out value))
            {
                var isRead = ConvertJson.ToBoolean(value);

                if (!isRead)
                {
                    containsUnreadMessages = true;
                }
            }
        });

        if (containsUnreadMessages)
        {
            yield return StartCoroutine(RequestManager.Instance.ReadConversation(conversation.Id, response));
            if (response.Code == 200)
            {
                Game.Instance.UnreadConversations--;
                GameManager.Instance.UpdateUnreadMessagesDelegates();
            }
        }

        yield return null;
    }

    /// <summary>
    /// Symbols are stripped first, so input made only of NGUI markup counts as empty and nothing is
    /// sent. The field is cleared as soon as the request starts, before the server answers.
    /// </summary>
    public void SendReply()
    {
        var message = NGUIText.StripSymbols(replyInput.value);
        if (!string.IsNullOrEmpty(message))
        {
            StartCoroutine(ISendReply(conversation.Id, message));
            replyInput.value = string.Empty;
            replyInput.isSelected = false;
        }
    }

    /// <summary>
    /// Waits for the reply request. On 200, it appends the reply locally as the current user's own
    /// row. On 500, it shows a not-sent notification. Any other code changes nothing.
    /// </summary>
    private IEnumerator ISendReply(int conversationId, string body)
    {
        var response = new Response();

        yield return StartCoroutine(RequestManager.Instance.ReplyToConversation(conversationId, body, response));

        if (response.Code == 200)
        {
            AddMessage(new Message(Game.Instance.User.Name, body, "zzzzz" + index++, (int)Game.Instance.User.Avatar,
                Game.Instance.User.Id, Game.Instance.User.PlayerSide));

            // The view jumps to the bottom only once the accumulated row height exceeds the
            // visible panel height.
            if (conversationHeight > scrollView.height)
            {
                scrollView.GetComponent<UIScrollView>().SetDragAmount(1, 1, false);
                conversationGameObject.grid.GetComponent<UITable>().Reposition();
            }
        }

        if (response.Code == 500)
        {
            UINotification.Instance.Show(
                I2.Loc.ScriptLocalization.MessageNotSentNotificationTitle,
                I2.Loc.ScriptLocalization.MessageNotSentNotificationMessage,
                "error_icon");
        }
    }

    /// <summary>
    /// Springs the scroll panel so that go comes into view. The target offset is the negated
    /// position of go in the panel's local space, and any axis the scroll view cannot move keeps
    /// its current value.
    /// </summary>
    private void ShowLastMessage(GameObject go)
    {
        UIScrollView target1 = scrollView.GetComponent<UIScrollView>();
        Vector3 vector3 = -scrollView.cachedTransform.InverseTransformPoint(go.transform.position);
        if (!target1.canMoveHorizontally)
            vector3.x = scrollView.cachedTransform.localPosition.x;
        if (!target1.canMoveVertically)
            vector3.y = scrollView.cachedTransform.localPosition.y;
        SpringPanel.Begin(scrollView.cachedGameObject, vector3, 3f);
    }

    /// <summary>
    /// Resets the scroll state, closes the quick-action menu and hides the dropdown, then makes the
    /// grid transparent. After 0.1 s the first row is made opaque, the table fades to 1 over 0.2 s,
    /// and a re-layout follows 0.3 s later.
    /// </summary>
    private void OnEnable()
    {
        index = 0;
        scrollView.GetComponent<UIScrollView>().ResetPosition();

        GameManager.Instance.uiScripts.uiMail.CloseQuickAction();
        NGUITools.SetActive(dropDown.gameObject, false);

        // Paired with the removal in OnDisable so that repeated enables do not stack handlers.
        GameManager.UnblockUserEvent += OnUnblockUser;

        var conversationTable = conversationGameObject.grid.GetComponent<UIWidget>();

        conversationTable.alpha = 0f;

        scrollView.GetComponent<UIScrollView>().SetDragAmount(1, 1, false);

        timeToShowMessages = new Timer(0.1f, false, () =>
        {
            conversationGameObject.grid.transform.GetChild(0).gameObject.GetComponent<UIWidget>().alpha = 1;
            TweenAlpha.Begin(conversationTable.cachedGameObject, 0.2f, 1);
            StartCoroutine(Reposition());
        });

        StartCoroutine(timeToShowMessages.Start());

        MetricsManagerHandler.Log_ActionCityView(new[] { "Mail", "Enter Conversation" });
    }

    /// <summary>
    /// Waits 0.3 s and then forces an immediate table re-layout.
    /// </summary>
    private IEnumerator Reposition()
    {
        yield return new WaitForSeconds(0.3f);
        conversationGameObject.grid.GetComponent<UITable>().repositionNow = true;
        conversationGameObject.grid.GetComponent<UITable>().Reposition();
    }

    /// <summary>
    /// Unsubscribes, stops any pending timers, and destroys the rows from last to first.
    /// Destruction is skipped during shutdown.
    /// </summary>
    private void OnDisable()
    {
        GameManager.UnblockUserEvent -= OnUnblockUser;
        if (areUnreadMessages && timeToMarkAsRead != null)
            timeToMarkAsRead.Stop();
        timeToShowMessages.Stop();

        if (!GameManager.isShuttingDown)
            for (int i = conversationGameObject.grid.transform.childCount - 1; i >= 0; i--)
                Destroy(conversationGameObject.grid.transform.GetChild(i).gameObject);

        UIWindow.CheckAndHideWindow(GameManager.Instance.uiWindows.mail);
    }

    /// <summary>
    /// Both invitation actions pass the inviting alliance's id to GameManager with the verb
    /// "accept" or "reject".
    /// </summary>
    public void AcceptAllianceInvite()
    {
        GameManager.Instance.PlayerAllianceActions("accept", conversation.InviterAllianceId);
    }

    public void RejectAllianceInvite()
    {
        GameManager.Instance.PlayerAllianceActions("reject", conversation.InviterAllianceId);
    }
}
