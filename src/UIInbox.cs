/*
 * Builds and maintains the inbox list. OnEnable requests the inbox and subscribes to the
 * conversation and system-message update events. A conversation update is deferred to the end of
 * the frame, replaces the conversation list and redraws. A system-message update only replaces its
 * list, which appears at the next redraw. IUpdateView clears the grid, adds the system rows and
 * then one row per conversation, and wires each row's click to GetConversation, which opens the
 * thread in UIConversation.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using SimpleJson;
using UnityEngine;

/// <summary>
/// Prefab is used for conversation rows and systemMessagePrefab for system rows. Both are parented
/// under grid.
/// </summary>
[Serializable]
public class MessageEntry
{
    public GameObject prefab;
    public GameObject systemMessagePrefab;
    public GameObject grid;
}

public class UIInbox : MonoBehaviour
{
    public MessageEntry messageGameObject;

    public GameObject anchorObject;
    public GameObject noMailContainer;

    /// <summary>
    /// Replaced wholesale on each update and trimmed locally when a conversation is left.
    /// </summary>
    public List<Conversation> conversations = new List<Conversation>();
    public List<SystemMessage> systemMessages = new List<SystemMessage>();

    public static string activeConversationSubject;

    private UIConversation conversationScript;
    private UIGrid conversationGrid;
    private UIScrollView conversationScrollView;
    private UIPanel inboxPanel;

    /// <summary>
    /// Caches components and the conversation script, so the mail view must already be reachable
    /// through GameManager when Awake runs.
    /// </summary>
    private void Awake()
    {
        conversationScript = GameManager.Instance.uiScripts.uiMail.mailView.conversation.GetComponent<UIConversation>();
        conversationGrid = messageGameObject.grid.GetComponent<UIGrid>();
        conversationScrollView = GetComponent<UIScrollView>();
        inboxPanel = GetComponent<UIPanel>();

        // The grid uses this comparer for custom sorting.
        conversationGrid.onCustomSort = SortByNameReversed;
    }

    /// <summary>
    /// The loop relies on NGUITools.Destroy taking each child out of the grid at once, so
    /// childCount falls on every pass.
    /// </summary>
    private void ClearElements()
    {
        // first, clear the grid. make sure to check if we are not shutting down. else it will crash the game
        if (!GameManager.isShuttingDown)
            while (messageGameObject.grid.transform.childCount > 0)
                NGUITools.Destroy(messageGameObject.grid.transform.GetChild(0).gameObject);
    }

    private void OnEnable()
    {
        GameManager.Instance.GetInbox();
        GameManager.UpdateMessages += OnMessagesUpdate;
        GameManager.UpdateSystemMessages += OnSystemMessagesUpdate;
        // If the window in front is the report details or compose panel, it is deactivated and
        // popped from the window history so that back navigation skips it. The inbox panel then
        // becomes the current window.
        GameManager.Instance.uiScripts.uiMail.activeType = "conversation";
        // close the report details as it is not in the stack
        if (UIWindow.current.gameObject == GameManager.Instance.uiScripts.uiMail.mailView.reportDetails)
        {
            NGUITools.SetActive(GameManager.Instance.uiScripts.uiMail.mailView.reportDetails, false);
            // get rid of this window from the stack.
            UIWindow.mHistory.Pop();
        }

        if (UIWindow.current.gameObject == GameManager.Instance.uiScripts.uiMail.mailView.compose)
        {
            NGUITools.SetActive(GameManager.Instance.uiScripts.uiMail.mailView.compose, false);
            // get rid of this window from the stack.
            UIWindow.mHistory.Pop();
        }

        UIWindow.current = inboxPanel;
    }

    /// <summary>
    /// Clears the mail controller's lists and the grid, and drops both event handlers.
    /// </summary>
    private void OnDisable()
    {
        GameManager.Instance.uiScripts.uiMail.ResetLists();
        GameManager.UpdateMessages -= OnMessagesUpdate;
        GameManager.UpdateSystemMessages -= OnSystemMessagesUpdate;
        ClearElements();

        UIWindow.CheckAndHideWindow(GameManager.Instance.uiWindows.mail);
    }

    /// <summary>
    /// The coroutine is started on GameManager rather than on this component.
    /// </summary>
    public void LeaveConversation(int conversationId, bool goBack)
    {
        GameManager.Instance.StartCoroutine(ILeaveConversation(conversationId, goBack));
    }

    /// <summary>
    /// Removes the conversation locally and redraws before GameManager performs the leave with
    /// goBack passed through.
    /// </summary>
    private IEnumerator ILeaveConversation(int conversationId, bool goBack)
    {
        yield return new WaitForEndOfFrame();

        conversations.RemoveAll(x => x.Id == conversationId);

        StartCoroutine(IUpdateView());

        GameManager.Instance.LeaveConversation(conversationId, goBack);
    }

    /// <summary>
    /// Ids not found in the current list are ignored.
    /// </summary>
    public void GetConversation(int convId)
    {
        var findConv = conversations.Find(x => x.Id == convId);

        if (findConv != null)
        {
            conversationScript.ShowConversation(findConv);
        }
    }

    // this sorting method sorts by object name in reverse order
    public static int SortByNameReversed(Transform a, Transform b)
    {
        return string.Compare(b.name, a.name);
    }

    /// <summary>
    /// Rebuilds the conversation list from the received data.
    /// </summary>
    /// <param name="conversationsJson"></param>
    public void OnMessagesUpdate(JSONClass conversationsJson)
    {
        StartCoroutine(IOnMessagesUpdate(conversationsJson));
    }

    /// <summary>
    /// Builds one SystemMessage per keyed node. It does not redraw the grid itself.
    /// </summary>
    public void OnSystemMessagesUpdate(JSONClass systemMessagesJson)
    {
        systemMessages = new List<SystemMessage>();
        foreach (var systemMessage in systemMessagesJson.NodesWithKeys)
        {
            systemMessages.Add(new SystemMessage(systemMessage.Value));
        }
    }



    /// <summary>
    /// Waits for the end of the frame, rebuilds conversations in key order, redraws, then releases
    /// the UI block.
    /// </summary>
    private IEnumerator IOnMessagesUpdate(JSONClass conversationsJson)
    {
        yield return new WaitForEndOfFrame();

        conversations = new List<Conversation>();
        var convEnumerator = conversationsJson.NodesWithKeys;
        var enumerator = convEnumerator.GetEnumerator();
        while (enumerator.MoveNext())
        {
            conversations.Add(new Conversation(enumerator.Current.Value));
        }

        StartCoroutine(IUpdateView());

        GameManager.Instance.UnBlockUI();
    }

    /// <summary>
    /// System rows are anchored with zero inset on both sides, so they span the full width of
    /// anchorObject.
    /// </summary>
    private void AddSystemMessages()
    {
        if (systemMessages.Count > 0)
        {
            foreach (var systemMessage in systemMessages)
            {
                var systemMessage_go = NGUITools.AddChild(messageGameObject.grid, messageGameObject.systemMessagePrefab);
                var uiSystemMessageScript = systemMessage_go.GetComponent<UISystemMessage>();
                var inboxMessageWidget = systemMessage_go.GetComponent<UIWidget>();

                inboxMessageWidget.leftAnchor.target = anchorObject.transform;
                inboxMessageWidget.leftAnchor.absolute = 0;
                inboxMessageWidget.rightAnchor.target = anchorObject.transform;
                inboxMessageWidget.rightAnchor.absolute = 0;

                uiSystemMessageScript.SetMessageData(GameManager.Instance.AdviserName, systemMessage.Subject,
                    systemMessage.Body, systemMessage.Timestamp, systemMessage);

                inboxMessageWidget.ResetAndUpdateAnchors();

                //we need to set the name of the prefab so the messages are sorted correctly
                systemMessage_go.name = "zzzzz_system_message";
            }
        }
    }

    // coroutine to update the view. display the icons according to read/unread status
    private IEnumerator IUpdateView()
    {
        ClearElements();
        // Clears the mail controller's lists before the loop below refills inboxMessages.
        GameManager.Instance.uiScripts.uiMail.ResetLists();

        AddSystemMessages();

        // The no-mail placeholder shows only when both lists are empty.
        if (conversations.Count > 0 || systemMessages.Count > 0)
        {
            NGUITools.SetActive(noMailContainer, false);
        }
        else
        {
            NGUITools.SetActive(noMailContainer, true);
        }

        foreach (var conversation in conversations)
        {
            // Each row is driven by the conversation's first message, so every conversation needs
            // at least one message.
            var convMessage = new Message(conversation.Messages[0], false, Conversation.MessageTypes.Default, string.Empty);
            var inboxMessage_go = NGUITools.AddChild(messageGameObject.grid, messageGameObject.prefab);
            var uiInboxMessage = inboxMessage_go.GetComponent<UIInboxMessage>();
            var inboxMessageWidget = inboxMessage_go.GetComponent<UIWidget>();
            inboxMessageWidget.leftAnchor.target = anchorObject.transform;
            inboxMessageWidget.leftAnchor.target = anchorObject.transform;
            inboxMessageWidget.leftAnchor.absolute = 0;
            inboxMessageWidget.rightAnchor.target = anchorObject.transform;
            inboxMessageWidget.rightAnchor.absolute = 0;

            inboxMessageWidget.ResetAndUpdateAnchors();

            inboxMessage_go.name = "conversation_" + convMessage.Timestamp;

            // A row looks unread only if its first message is unread and was sent by someone other
            // than the current user.
            if (!convMessage.IsRead && convMessage.SenderId != Game.Instance.User.Id)
            {
                uiInboxMessage.SetUnreadState();
            }
            else
            {
                uiInboxMessage.SetReadState();
            }

            GameManager.Instance.uiScripts.uiMail.inboxMessages.Add(uiInboxMessage);

            // In alliance conversations, a blocked sender's text is replaced with the localized
            // blocked-user message.
            if (conversation.IsAllianceConversation && GameManager.Instance.CheckIfUserIsBlocked(convMessage.SenderId))
            {
                uiInboxMessage.SetMessageData(conversation.Subject, convMessage.SenderAcronym + convMessage.SenderName,
                    I2.Loc.ScriptLocalization.BlockedUserMessage, convMessage.Timestamp, conversation);
            }
            else
            {
                uiInboxMessage.SetMessageData(conversation.Subject, convMessage.SenderAcronym + convMessage.SenderName,
                    convMessage.Body, convMessage.Timestamp, conversation);
            }

            // The delegate is bound by method name, and its single parameter carries this
            // conversation's id into GetConversation.
            var onClick = new EventDelegate(this, "GetConversation");
            onClick.parameters[0].value = conversation.Id;
            EventDelegate.Set(inboxMessage_go.GetComponent<UIButton>().onClick, onClick);
        }

        // Positions are reset and the grid re-laid out only after the frame ends.
        yield return new WaitForEndOfFrame();

        conversationScrollView.ResetPosition();
        conversationGrid.Reposition();
    }
}
