using System.Collections;
using System.Collections.Generic;
using System.Text.RegularExpressions;
using UnityEngine;
using Capture = System.Text.RegularExpressions.Capture;

/// <summary>
/// Holds inspector references for the row prefab and for each room's containers. Start reads a
/// UITable from each table object and a UIScrollView from each scroll view object, so those
/// components must be present.
/// </summary>
[System.Serializable]
public class ChatEntry
{
    public GameObject prefab;
    public GameObject kingdomChatTable;
    public GameObject allianceChatTable;
    public GameObject languageChatTable;
    public GameObject kingdomChatScrollView;
    public GameObject allianceChatScrollView;
    public GameObject languageChatScrollView;
}

public class UIChat : MonoBehaviour
{
    public ChatEntry chatEntry;
    public UIInput messageInput;
    public GameObject anchorObject;
    public UILabel languageChatInfo;
    public UILabel languageTabLabel;
    public UITable kingdomChatUITable;
    public UITable allianceChatUITable;
    public UITable languageChatUITable;
    public UIScrollView kingdomChatScrollView;
    public UIScrollView allianceChatScrollView;
    public UIScrollView languageChatScrollView;
    public UIScrollBar scrollBar;
    public UIButton goToRecentMessagesButton;
    public UIToggle kingdomChatToggle;
    public UIToggle allianceChatToggle;
    public UIToggle languageChatToggle;
    public UILabel allianceTabLabel;
    /// <summary>
    /// Zeroed by UIAllianceChat's timer together with the alliance tab label.
    /// </summary>
    public int unreadMessages;
    /// <summary>
    /// Counts rows added through AddChatMessage, history and live alike; once it passes 30, each
    /// live message removes a row. UIAllianceChat resets it to 0 on enable.
    /// </summary>
    public int messagesGoNumber;
    /// <summary>
    /// Set by AddChatMessage to the room of the latest row; ScrollToRecentMessages needs at least
    /// one row added before it runs.
    /// </summary>
    private UITable chatUITable;
    private Timer fixAnchors;
    UITable repositionedTable;
    UIScrollView repositionedScrollView;
    private UIScrollView chatScrollView;

    void OnEnable()
    {
        // Right-to-left languages get an empty placeholder.
        messageInput.defaultText = I2.Loc.LocalizationManager.IsRight2Left ? string.Empty : I2.Loc.ScriptLocalization.Get("SendReply");
        languageTabLabel.text = I2.Loc.ScriptLocalization.Get(Game.Instance.ActiveLanguageChat);
        GameManager.UpdateChatMessage += this.OnChatMessage;
        var allianceUserButton = allianceChatToggle.gameObject.GetComponent<UIButton>();

        // Without an alliance the toggle is switched off and its button opens the join or alliance
        // window instead.
        if (!Game.Instance.User.IsInAlliance)
        {
            allianceChatToggle.activeSprite.alpha = 0; // we don't want this sprite to transition
            this.allianceChatToggle.enabled = false;
            allianceUserButton.enabled = true;
            var allianceJoinEventDelegate = new EventDelegate(GameManager.Instance.LaunchJoinAllianceOrAllianceWindow);
            EventDelegate.Add(allianceUserButton.onClick, allianceJoinEventDelegate);
        }
        else
        {
            this.allianceChatToggle.enabled = true;
            allianceUserButton.enabled = false;
            NGUITools.SetActive(GameManager.Instance.uiScripts.uiChatPreview.allianceChatHolder, true);
        }
    }

    void OnDisable()
    {
        GameManager.UpdateChatMessage -= this.OnChatMessage;
    }

    public void FixMessageAnchors(UITable table, UIScrollView scrollView)
    {
        // Repositions every 0.1 s from now until the timer cancels it after 0.3 s, giving about
        // four passes while late layout changes settle. A second call replaces the targets and
        // starts another timer.
        InvokeRepeating("RepositionTable", 0f, 0.1f);
        repositionedTable = table;
        repositionedScrollView = scrollView;
        fixAnchors = new Timer(0.3F, false, delegate()
        {
            CancelInvoke("RepositionTable");
        });
        StartCoroutine(fixAnchors.Start());
    }

    void RepositionTable()
    {
        repositionedTable.Reposition();
        repositionedScrollView.ResetPosition();
        // A drag amount of 1.0 on the vertical axis places the view at the end of its range.
        repositionedScrollView.SetDragAmount(0f, 1.0f, false);
    }

    void Start()
    {
        allianceChatUITable = this.chatEntry.allianceChatTable.GetComponent<UITable>();
        kingdomChatUITable = this.chatEntry.kingdomChatTable.GetComponent<UITable>();
        languageChatUITable = this.chatEntry.languageChatTable.GetComponent<UITable>();
        allianceChatScrollView = this.chatEntry.allianceChatScrollView.GetComponent<UIScrollView>();
        kingdomChatScrollView = this.chatEntry.kingdomChatScrollView.GetComponent<UIScrollView>();
        languageChatScrollView = this.chatEntry.languageChatScrollView.GetComponent<UIScrollView>();
        messageInput.label.maxLineCount = 1;
        // AddChatMessage names each row after its message Id, and each table orders its rows with
        // Utils.SortById.
        kingdomChatUITable.onCustomSort = (System.Comparison<Transform>)Utils.SortById;
        allianceChatUITable.onCustomSort = (System.Comparison<Transform>)Utils.SortById;
        languageChatUITable.onCustomSort = (System.Comparison<Transform>)Utils.SortById;
        EventDelegate.Set(goToRecentMessagesButton.onClick, ScrollToRecentMessages);
    }

    public void ClearElements(GameObject container)
    {
        if (!GameManager.isShuttingDown)
        {
            // Each pass removes the current first child. The loop ends only if each destroy
            // detaches child 0 at once, so that childCount falls.
            while (container.transform.childCount > 0)
            {
                NGUITools.Destroy(container.transform.GetChild(0).gameObject);
            }
        }
    }

    public void SubmitChatMessage()
    {
        // NGUI symbol codes are stripped first; input that ends up empty is not sent and stays in
        // the field.
        var message = NGUIText.StripSymbols(this.messageInput.value);
        if (!string.IsNullOrEmpty(message))
        {
            const string section = "Chat";
            const string action = "Send Chat Message";
            MetricsManagerHandler.Log_ActionCityView(section, action);
            GameManager.Instance.SendChatMessage(Game.Instance.ActiveChannelName, message);
            this.messageInput.value = string.Empty;
            // Re-selecting the cleared field lets the user type the next message straight away.
            this.messageInput.isSelected = true;
        }
    }

    public void ScrollToRecentMessages()
    {
        this.chatUITable.Reposition();
        this.goToRecentMessagesButton.gameObject.SetActive(false);
        chatScrollView.ResetPosition();
        chatScrollView.SetDragAmount(0f, 1.0f, false);
    }

    private void AddChatMessage(ChatMessage chatMessage, bool isHistoryStream)
    {
        this.messagesGoNumber++;
        GameObject chatTable = null;
        // History rows go to the room currently shown. Live rows are routed by channel name:
        // kingdomChannel goes to kingdom, any name containing alliance (e.g. alliance_42) goes to
        // alliance, and every other name goes to language.
        if (isHistoryStream)
        {
            // If ActiveChatroom matches none of these cases, chatTable stays null.
            switch (Game.Instance.ActiveChatroom)
            {
                case Game.Chatroom.Kingdom:
                    chatTable = chatEntry.kingdomChatTable;
                    this.chatScrollView = kingdomChatScrollView;
                    this.chatUITable = kingdomChatUITable;
                    break;
                case Game.Chatroom.Alliance:
                    chatTable = chatEntry.allianceChatTable;
                    this.chatScrollView = allianceChatScrollView;
                    this.chatUITable = allianceChatUITable;
                    break;
                case Game.Chatroom.Language:
                    chatTable = chatEntry.languageChatTable;
                    this.chatScrollView = languageChatScrollView;
                    this.chatUITable = languageChatUITable;
                    break;
            }
        }
        else
        {
            if (chatMessage.Channel == "kingdomChannel")
            {
                chatTable = chatEntry.kingdomChatTable;
                this.chatScrollView = kingdomChatScrollView;
                this.chatUITable = kingdomChatUITable;
            }
            else if (chatMessage.Channel.IndexOf("alliance") != -1)
            {
                chatTable = chatEntry.allianceChatTable;
                this.chatScrollView = allianceChatScrollView;
                this.chatUITable = allianceChatUITable;
            }
            else
            {
                chatTable = chatEntry.languageChatTable;
                this.chatScrollView = languageChatScrollView;
                this.chatUITable = languageChatUITable;
            }
        }
        
        var chatObj = NGUITools.AddChild(chatTable, chatEntry.prefab);
        if (NGUITools.GetActive(chatObj))
            chatObj.BroadcastMessage("CreatePanel");
        var messageComponent = chatObj.GetComponent<UIChatMessage>();
        var uiWidget = chatObj.GetComponent<UIWidget>();
        // Rows stretch between anchorObject's edges, inset 20 units on the left and on the right.
        uiWidget.updateAnchors = UIRect.AnchorUpdate.OnUpdate;
        uiWidget.leftAnchor.target = anchorObject.transform;
        uiWidget.leftAnchor.absolute = 20;
        uiWidget.rightAnchor.target = anchorObject.transform;
        uiWidget.rightAnchor.absolute = -20;
        uiWidget.ResetAndUpdateAnchors();
        chatObj.name = string.Empty + chatMessage.Id;
        messageComponent.SetChatMessage(chatMessage);

        // Counting from the last reset, the 31st row and each later live row destroy the
        // container's first child; e.g. after 25 history rows, the sixth live message starts the
        // removals.
        if (!isHistoryStream && (this.messagesGoNumber > 30))
        {
            NGUITools.Destroy(chatTable.transform.GetChild(0).gameObject);
        }

        // At 0.9 or more on the scroll bar the view follows the new row. Otherwise only live rows
        // show the recent-messages button, so loading history never does.
        if (this.scrollBar.value >= 0.9F)
        {
            this.chatUITable.Reposition();
            chatScrollView.ResetPosition();
            chatScrollView.SetDragAmount(0f, 1.0f, false);
        }
        else if (!isHistoryStream)
        {
            this.ShowRecentMessagesButton();
        }
    }

    void ShowRecentMessagesButton()
    {
        // Runs only while the button is hidden. It fades in over 0.4 s after a 0.1 s delay, then
        // waits 3 s, fades out over 0.4 s and deactivates, so it is gone about 3.9 s after it
        // appears.
        if (!this.goToRecentMessagesButton.gameObject.activeSelf)
        {
            this.goToRecentMessagesButton.GetComponent<UIWidget>().alpha = 0f;
            this.goToRecentMessagesButton.gameObject.SetActive(true);
            var tween = TweenAlpha.Begin(goToRecentMessagesButton.gameObject, 0.4F, 1f, 0.1f);
            EventDelegate.Set(tween.onFinished, () =>
            {
                var secondTween = TweenAlpha.Begin(goToRecentMessagesButton.gameObject, 0.4F, 0f, 3f);
                EventDelegate.Set(secondTween.onFinished, () =>
                {
                    goToRecentMessagesButton.gameObject.SetActive(false);
                });
            });
        }
    }

    void OnChatMessage(ChatMessage chatMessage)
    {
        if (chatMessage.Channel == Game.Instance.ActiveChannelName)
        {
            AddChatMessage(chatMessage, false);
        }
    }

    /// <summary>
    /// Adds rows in list order, then unblocks the UI for UIAllianceChat's BlockUI call; an empty
    /// list still unblocks.
    /// </summary>
    public void OnChatHistory(List<ChatMessage> chatHistory)
    {
        if (chatHistory.Count > 0)
        {
            for (int i = 0; i < chatHistory.Count; i++)
            {
                ChatMessage chatMessage = chatHistory[i];
                AddChatMessage(chatMessage, true);
            }
        }

        GameManager.Instance.UnBlockUI();

        if (gameObject.activeSelf)// Proceed if chat is active, otherwise Coroutine cannot be started on inactive object
            StartCoroutine(RepositionChatTable());
    }

    IEnumerator RepositionChatTable() // Used as a workaround for repositioning during history load
    {
        // The two end-of-frame waits let NGUI finish laying out the added rows before the final
        // reposition.
        yield return new WaitForEndOfFrame();
        yield return new WaitForEndOfFrame();

        // This local hides the field and follows ActiveChatroom, while chatUITable is the room of
        // the last added row.
        UIScrollView chatScrollView = null;
        switch (Game.Instance.ActiveChatroom)
        {
            case Game.Chatroom.Kingdom:
                chatScrollView = kingdomChatScrollView;
                break;
            case Game.Chatroom.Alliance:
                chatScrollView = allianceChatScrollView;
                break;
            case Game.Chatroom.Language:
                chatScrollView = languageChatScrollView;
                break;
        }

        // chatUITable is still null when no row has been added yet, e.g. when the first history
        // received is empty.
        if (chatUITable != null)
            chatUITable.Reposition();
        chatScrollView.SetDragAmount(0f, 1.0f, false);
        chatScrollView.UpdateScrollbars();
    }

    public void HidePanel()
    {
        UIWindow.Hide(GameManager.Instance.uiWindows.chat);
        // Turns the city view object back on when it is inactive.
        if (!GameManager.Instance.uiComponents.cityView.gameObject.activeSelf)
            NGUITools.SetActive(GameManager.Instance.uiComponents.cityView.gameObject, true);
    }
}
