/*
 * Drives the mail window's inbox, compose and reports panels and the bulk-delete quick-action bar.
 * OnEnable reopens whichever panel selectedView names and subscribes to unread-count updates, and
 * OnDisable unsubscribes. Message rows record their ids in selectedMessages, which
 * ToggleQuickAction, ToggleAllMessages and the delete paths read. activeType picks whether
 * conversation or report rows and requests are used. Deletion runs as a coroutine that blocks the
 * UI, calls the server, refreshes the list and prunes the selection.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using I2.Loc;
using SimpleJson;
using UnityEngine;


/// <summary>
/// This class is attached to UIMail/Container in the Hierarchy
/// </summary>
public class UIMail : MonoBehaviour
{
    /// <summary>
    /// Menu options
    /// </summary>
    public enum View
    {
        Inbox,
        Compose,
        Reports
    }

    /// <summary>
    /// Mail Views
    /// </summary>
    public MailView mailView;

    /// <summary>
    /// Selected View
    /// </summary>
    public View selectedView;

    /// <summary>
    /// Toggles
    /// </summary>
    public UIToggle mailTab;
    public UIToggle reportsTab;

    public UILabel mailTabLabel;
    public UILabel reportsTabLabel;

    /// <summary>
    /// QuickAction Actions
    /// </summary>
    public UIWidget quickActionHeightModifier;
    public UIPanel quickActionPanel;
    public UIToggle quickActionToggle;
    public UILabel deleteMessagesButtonLabel;


    /// <summary>
    /// Message database
    /// </summary>
    public List<UIInboxMessage> inboxMessages = new List<UIInboxMessage>();
    public List<UIInboxMessage> reportMessages = new List<UIInboxMessage>();


    /// <summary>
    /// Ids of the messages currently ticked; the delete button's count and whether the quick-action
    /// bar opens follow its size.
    /// </summary>
    public List<int> selectedMessages = new List<int>();

    /// <summary>
    /// Id of the message open on its own, if any; DeleteCurrentMessage does nothing while it is
    /// null.
    /// </summary>
    public int? activeMessageId;


    private UIPanel inboxPanel;
    private UIPanel composePanel;
    private UIPanel reportsPanel;

    private Timer timeToShowView;

    public static event System.Action<int> UpdateSelectedMessages;

    private bool allMessagesSelected;

	public string activeType;


    /// <summary>
    /// Last count received from UpdateUnreadMessages; IDeleteMessages refreshes the list itself
    /// only when this is zero.
    /// </summary>
    private int tempUnreadMessages;

    /// <summary>
    /// Called on Awake
    /// </summary>
    private void Awake()
    {
        inboxPanel = mailView.inbox.GetComponent<UIPanel>();
        composePanel = mailView.compose.GetComponent<UIPanel>();
        reportsPanel = mailView.reports.GetComponent<UIPanel>();

        // Delete messages button
        EventDelegate.Set(deleteMessagesButtonLabel.transform.parent.GetComponent<UIButton>().onClick, DeleteMessages);
    }

    /// <summary>
    /// Called when UIMail is enabled
    /// </summary>
    private void OnEnable()
    {
        // Reset the active message ID
        activeMessageId = null;

        // Show the selected panel based on what tab the user had selected when closing the MailView
        switch (selectedView)
        {
            case View.Inbox:
                UIWindow.Show(inboxPanel, false);
                // optionCanBeNone is raised around each assignment so a tab can be switched off
                // even when that leaves its toggle group empty, then lowered again; for Compose
                // both tabs end up off.
                mailTab.optionCanBeNone = true;
                mailTab.value = true;
                mailTab.optionCanBeNone = false;
                reportsTab.optionCanBeNone = true;
                reportsTab.value = false;
                reportsTab.optionCanBeNone = false;
                break;
            case View.Compose:
                UIWindow.Show(composePanel, false);
                mailTab.optionCanBeNone = true;
                mailTab.value = false;
                mailTab.optionCanBeNone = false;
                reportsTab.optionCanBeNone = true;
                reportsTab.value = false;
                reportsTab.optionCanBeNone = false;
                break;
            case View.Reports:
                UIWindow.Show(reportsPanel, false);
                mailTab.optionCanBeNone = true;
                mailTab.value = false;
                mailTab.optionCanBeNone = false;
                reportsTab.optionCanBeNone = true;
                reportsTab.value = true;
                reportsTab.optionCanBeNone = false;
                break;
        }

        // Update notification number when we open UIMail
        UpdateUnreadMessagesLabels();

        // Register to GameManager.UpdateUnreadMessages event
        GameManager.UpdateUnreadMessages += OnUnreadMessagesUpdate;
    }

    public void ResetLists()
    {
        inboxMessages = new List<UIInboxMessage>();
        reportMessages = new List<UIInboxMessage>();
        selectedMessages = new List<int>();
    }

    /// <summary>
    /// Called when UIMail is disabled
    /// </summary>
    private void OnDisable()
    {
        GameManager.isMailOpen = false;

        // Remove listener for UnreadMessages event
        GameManager.UpdateUnreadMessages -= OnUnreadMessagesUpdate;
    }

    /// <summary>
    /// Updates Unread Messages labels
    /// </summary>
    private void UpdateUnreadMessagesLabels()
    {
        // The tab text gains the unread count in brackets only when it is above zero: 2 unread
        // conversations and 1 system message append " (3)", while none appends nothing.
        mailTabLabel.text = ScriptLocalization.MailMenu +
                            (Game.Instance.UnreadConversations + Game.Instance.UnreadSystemMessages > 0
                                ? " (" + (Game.Instance.UnreadConversations + Game.Instance.UnreadSystemMessages) + ")"
                                : string.Empty);
        reportsTabLabel.text = ScriptLocalization.ReportsTab +
                               (Game.Instance.UnreadReports > 0 ? " (" + Game.Instance.UnreadReports + ")" : string.Empty);
    }

    /// <summary>
    /// Called when a new message is triggered
    /// </summary>
    private void OnUnreadMessagesUpdate(int unreadMessages)
    {
        tempUnreadMessages = unreadMessages;

        if (unreadMessages > 0)
        {
            // Check if we are in any of the inbox menu's before updates labels
            if (UIWindow.current == GameManager.Instance.uiWindows.inbox)
            {
                GameManager.Instance.GetInbox();
            }

            if (UIWindow.current == GameManager.Instance.uiWindows.reports)
            {
                GameManager.Instance.GetReports();
            }
        }

        // Update the labels
        UpdateUnreadMessagesLabels();
    }

    /// <summary>
    /// QUICK MENU ACTIONS
    /// </summary>
    public void OpenQuickAction()
    {
        // Grows the bar to 72 units and fades its panel in over 0.1 s; EventDelegate.Set replaces
        // any earlier finish callback, so the scroll view's position is updated once, after the
        // height change.
        TweenHeight height = TweenHeight.Begin(quickActionHeightModifier, 0.1f, 72); 
        height.method = UITweener.Method.EaseIn;
        TweenAlpha.Begin(quickActionPanel.cachedGameObject, 0.1f, 1, 0);

        EventDelegate.Set(height.onFinished, ()   => {
            inboxPanel.GetComponent<UIScrollView>().UpdatePosition();
        });
    }

    public void CloseQuickAction()
    {
        TweenHeight height = TweenHeight.Begin(quickActionHeightModifier, 0.1f, 0);
        height.method = UITweener.Method.EaseOut;
        TweenAlpha.Begin(quickActionPanel.cachedGameObject, 0.1f, 0, 0);

        EventDelegate.Set(height.onFinished, () => {
            inboxPanel.GetComponent<UIScrollView>().UpdatePosition();
        });

        // Closing also unticks the select-all toggle and clears allMessagesSelected, so the next
        // select-all pass starts over.
        quickActionToggle.value = false;
        allMessagesSelected = false;
    }

    public void ToggleQuickAction()
    {
        if (selectedMessages.Count > 0)
        {
            OpenQuickAction();
        }
        else
        {
            CloseQuickAction();
        }

        // Update the delete button and counter
        deleteMessagesButtonLabel.ResetAndUpdateAnchors();
        // With 3 messages ticked the button reads the localized Delete text followed by " (3)".
        deleteMessagesButtonLabel.text = ScriptLocalization.Delete + " (" + selectedMessages.Count + ")";
    }

    public void ToggleAllMessages()
    {
        // Conversation rows are used when activeType is "conversation"; any other value uses the
        // report rows.
        var list = activeType == "conversation" ? inboxMessages : reportMessages;

        // Nothing happens until at least one message is ticked; the first call then ticks every
        // row, and the next unticks them all and closes the bar.
        if (selectedMessages.Count > 0)
        {
            if (!allMessagesSelected)
            {
                // The selection is emptied before each row's toggle is set and ToggleSelectMessage
                // is called on it.
                selectedMessages = new List<int>();

                foreach (UIInboxMessage inboxMessage in list)
                {
                    inboxMessage.toggle.value = true;
                    inboxMessage.ToggleSelectMessage();
                }

                allMessagesSelected = true;
            }
            else
            {
                selectedMessages = new List<int>();

                foreach (UIInboxMessage inboxMessage in list)
                {
                    inboxMessage.toggle.value = false;
                }

                CloseQuickAction();
                allMessagesSelected = false;
            }
        }
    }

    public void DeleteCurrentMessage()
    {
        if (activeMessageId != null)
        {
            JSONArray arrayOfMessages = new JSONArray();

            arrayOfMessages.Add(new JSONData(activeMessageId.Value));

            // Passing true makes the coroutine return to the previous window instead of updating
            // the quick-action bar.
            StartCoroutine(IDeleteMessages(arrayOfMessages, true));
        }
    }

    public void DeleteMessages()
    {
        JSONArray arrayOfMessages = new JSONArray();

        foreach (int activeMessage in selectedMessages)
        {
            arrayOfMessages.Add(new JSONData(activeMessage));
        }
        
        StartCoroutine(IDeleteMessages(arrayOfMessages));
    }

    /// <summary>
    /// The UI stays blocked from before the request until one of the two exits below unblocks it.
    /// </summary>
    private IEnumerator IDeleteMessages(JSONArray messageIds, bool singleMessage = false)
    {
        // Block UI
        GameManager.Instance.BlockUI();

		var response = new Response();

        yield return StartCoroutine(RequestManager.Instance.DeleteMessages(messageIds, activeType, response));
		
		// A 500 response ends the deletion here, leaving the list and the selection untouched.
		if(response.Code == 500)
		{
			GameManager.Instance.UnBlockUI ();
			yield break;
		}

        // If no new messages came in, refresh UIMail list
        if (tempUnreadMessages == 0)
        {
            if (activeType == "conversation")
            {
                GameManager.Instance.GetInbox();
            }
            else
            {
                GameManager.Instance.GetReports();
            }                
        }

        // Delete the message IDs from the selectedMessages array
        foreach (object id in messageIds)
        {
            // Delete from the array
            selectedMessages.Remove(ConvertJson.ToInt32(id));
        }


        if (singleMessage)
        {
            // Return back to previous window
            UIWindow.GoBack();
        }
        else
        {
            // Toogle QuickAction to update the labels
            ToggleQuickAction();
        }

        // UnBlock UI
        GameManager.Instance.UnBlockUI();
    }
}
