/*
 * Drives the alliance tab of the shared UIChat. On enable it empties the alliance table, blocks
 * the UI, points the active chatroom and channel at the user's alliance and starts a timer that
 * clears the unread count. It then either joins the channel with UIChat.OnChatHistory attached to
 * the history event, or replays the cached history directly; both routes end in OnChatHistory,
 * which unblocks the UI. On disable it restores the toggle, clears the table and stops the timer.
 */
using UnityEngine;

public class UIAllianceChat : MonoBehaviour
{
    public UITable messagesTable;

    private UIChat chatScript;
    private UIChatPreview chatPreviewScript;
    private Timer timeToMarkMessagesAsRead;
    private UIScrollView messagesScrollView;

    private void Awake()
    {
        this.chatScript = GameManager.Instance.uiScripts.uiChat;
        this.chatPreviewScript = GameManager.Instance.uiScripts.uiChatPreview;
        this.messagesScrollView = this.GetComponent<UIScrollView>();
    }

    private void OnEnable()
    {
        this.chatScript.ClearElements(this.chatScript.chatEntry.allianceChatTable);
        this.chatScript.messagesGoNumber = 0;
        // Paired with the UnBlockUI call inside UIChat.OnChatHistory, which the history event or
        // the direct replay below reaches.
        GameManager.Instance.BlockUI();

        Game.Instance.ActiveChatroom = Game.Chatroom.Alliance;
        // Incoming messages are shown only when their channel equals this name; e.g. alliance id
        // 42 gives alliance_42.
        Game.Instance.ActiveChannelName = "alliance_" + Game.Instance.User.AllianceId;
        GameManager.Instance.uiScripts.uiChat.allianceChatToggle.optionCanBeNone = false;

        this.timeToMarkMessagesAsRead = new Timer(1F, false, delegate()
        {
            this.chatScript.unreadMessages = 0;
            this.chatScript.allianceTabLabel.text = I2.Loc.ScriptLocalization.Alliance;
        }
        );

        this.StartCoroutine(this.timeToMarkMessagesAsRead.Start());

        this.chatPreviewScript.viewHolder.CenterOn(this.chatPreviewScript.allianceChatHolder.transform);

        if (!Game.Instance.IsAllianceChatJoined)
        {
            // Removing before adding keeps the handler attached at most once across repeated
            // enables.
            GameManager.UpdateChatHistory -= this.chatScript.OnChatHistory;
            GameManager.UpdateChatHistory += this.chatScript.OnChatHistory;
            GameManager.Instance.JoinChannel(Game.Instance.ActiveChannelName);
            Game.Instance.IsAllianceChatJoined = true;
        }
        else
        {
            this.chatScript.OnChatHistory(Game.Instance.AllianceChatHistory);
        }
        this.chatScript.FixMessageAnchors(this.messagesTable, this.messagesScrollView);
    }

    private void OnDisable()
    {
        GameManager.Instance.uiScripts.uiChat.allianceChatToggle.optionCanBeNone = true;

        // After OnEnable's join branch the flag is true, so this skips removal and the handler
        // stays attached.
        if (!Game.Instance.IsAllianceChatJoined)
        {
            GameManager.UpdateChatHistory -= this.chatScript.OnChatHistory;
        }

        this.chatScript.ClearElements(this.chatScript.chatEntry.allianceChatTable);

        if (!GameManager.isShuttingDown)
            this.timeToMarkMessagesAsRead.Stop();
    }
}
