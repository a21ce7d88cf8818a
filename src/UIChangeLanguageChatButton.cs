/*
 * Switches chat to this button's language. It leaves the current channel, resets the language chat
 * history and join flags, and records the new selection, then hides the chat preview and shows it
 * again a frame later, centred on the language chat.
 */
using System.Collections.Generic;
using System.Collections;
using UnityEngine;

public class UIChangeLanguageChatButton : MonoBehaviour
{
	public UILabel languageName;
	public string realLanguage;
	
	void OnClick ()
	{
		// Clicking the language that is already active does nothing.
		if (realLanguage == Game.Instance.ActiveLanguageChat) {
			return;
		}
		
		GameManager.Instance.LeaveChannel(Game.Instance.ActiveChannelName);
		
		Game.Instance.LanguageChatHistory = new List<ChatMessage> ();
		Game.Instance.IsLanguageChatJoined = false;
		Game.Instance.LanguageChatStartedJoin = false;
		Game.Instance.SelectedLanguageChat = realLanguage;
		
		GameManager.Instance.uiScripts.uiChatPreview.activeTextDisplay.Clear ();
		
		GameManager.Instance.uiScripts.uiChatPreview.gameObject.SetActive(false);
		
		StartCoroutine (RefreshView());
	}

	IEnumerator RefreshView()
	{
		// Waiting until the end of the frame keeps the preview's deactivation and reactivation in
		// separate frames.
		yield return new WaitForEndOfFrame ();
		GameManager.Instance.uiScripts.uiChatPreview.gameObject.SetActive(true);
		GameManager.Instance.uiScripts.uiChatPreview.viewHolder.CenterOn(GameManager.Instance.uiScripts.uiChatPreview.languageChatHolder.transform);
		UIWindow.ShowClean (null, true);
		UIWindow.Show (GameManager.Instance.uiWindows.chat, false);
	}
}
