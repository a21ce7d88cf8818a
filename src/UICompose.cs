/*
 * Fills in and sends a new player message to the recipient held in the static destinationUser,
 * which must be set before this object is enabled. On enable the recipient name is locked, subject
 * and body are cleared, and sending is disabled for a blocked recipient. StartConversation strips
 * NGUI markup, applies the right-to-left fix, and sends only when both subject and body are
 * present.
 */
using UnityEngine;
using I2.Loc;

public class UICompose : MonoBehaviour
{
    public UIInput playerNameInput;
    public UIInput subjectInput;
    public UIInput messageInput;
    public UIButton sendMessageButton;

    public static DestinationUser destinationUser;

    private void OnEnable()
    {
        playerNameInput.value = destinationUser.playerName;
        playerNameInput.enabled = false;
        subjectInput.value = string.Empty;
        messageInput.value = string.Empty;
        subjectInput.isSelected = true;

        // Right-to-left languages get no placeholder text.
        messageInput.defaultText = LocalizationManager.IsRight2Left ? string.Empty : ScriptLocalization.Get("SendReply");
        subjectInput.defaultText = LocalizationManager.IsRight2Left ? string.Empty : ScriptLocalization.Get("SendReply");

        if (GameManager.Instance.CheckIfUserIsBlocked(destinationUser.ownerId))
        {
            sendMessageButton.isEnabled = false;
        } else
        {
            sendMessageButton.isEnabled = true;
        }
    }

    private void OnDisable()
    {
        // Closing the composer also runs CheckAndHideWindow on the mail window.
        UIWindow.CheckAndHideWindow(GameManager.Instance.uiWindows.mail);
    }

    public void StartConversation()
    {
        // Clears any queued after-hide action before sending.
        GameManager.Instance.ExecuteAfterHideAll = GameManager.QueueAction.None;

        string message = NGUIText.StripSymbols(messageInput.value);
        string subject = NGUIText.StripSymbols(subjectInput.value);
        string playerName = playerNameInput.value;
        if (LocalizationManager.IsRight2Left)
        {
            message = LocalizationManager.ApplyRTLfix(message, 50);
            subject = LocalizationManager.ApplyRTLfix(subject, 50);
        }

        if (!string.IsNullOrEmpty(message) && !string.IsNullOrEmpty(subject))
        {
            GameManager.Instance.StartConversation(destinationUser.ownerId, playerName, subject, message);

            // Returns to the previous window after handing the message to GameManager.
            UIWindow.GoBack();
        } else
        {
            GameManager.Instance.ShowGeneralModal(ScriptLocalization.PleaseFillBodyAndSubjectTitle, string.Empty, ScriptLocalization.PleaseFillBodyAndSubjectDescription, true);
        }


    }
}
