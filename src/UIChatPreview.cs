using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The collapsed chat on the HUD: a paged view with one page per chatroom, showing the last lines of
/// the chatroom in use.
/// </summary>
public class UIChatPreview : MonoBehaviour
{
	public UICenterOnChild viewHolder;
	public GameObject kingdomChatHolder;
	public GameObject allianceChatHolder;
	public GameObject languageChatHolder;
	public UILabel previewLabel;
	private const int MaxLines = 2;

	// the lines on display, oldest first
	public List<string> activeTextDisplay = new List<string>();

	void OnEnable()
	{
		GameManager.UpdateChatMessage += OnChatMessage;
		viewHolder.onCenter = OnCenter;
		ShowLines();
	}

	void OnDisable()
	{
		GameManager.UpdateChatMessage -= OnChatMessage;
		GameManager.UpdateChatHistory -= GameManager.Instance.uiScripts.uiChat.OnChatHistory;
	}

	public void SetChatPreview(Game.Chatroom chatroom)
	{
		Game.Instance.ActiveChatroom = chatroom;
		NGUITools.SetActive(allianceChatHolder, Game.Instance.User.IsInAlliance);
		activeTextDisplay.Clear();
		ShowLines();

		GameObject holder = kingdomChatHolder;
		if (chatroom == Game.Chatroom.Alliance)
		{
			holder = allianceChatHolder;
		}
		else if (chatroom == Game.Chatroom.Language)
		{
			holder = languageChatHolder;
		}
		viewHolder.CenterOn(holder.transform);
	}

	// The page in the middle is the chatroom in use: the kingdom and language chatrooms are (re)joined when their page
	// comes to the middle, which brings their history (the alliance one is joined by UIAllianceChat).
	void OnCenter(GameObject page)
	{
		if (page == kingdomChatHolder)
		{
			Join(Game.Chatroom.Kingdom, "kingdomChannel");
		}
		else if (page == languageChatHolder)
		{
			Join(Game.Chatroom.Language, Game.Instance.SelectedLanguageChat);
		}
	}

	void Join(Game.Chatroom chatroom, string channelId)
	{
		UIChat chat = GameManager.Instance.uiScripts.uiChat;
		Game.Instance.ActiveChatroom = chatroom;
		Game.Instance.ActiveChannelName = channelId;
		chat.ClearElements(chatroom == Game.Chatroom.Kingdom ? chat.chatEntry.kingdomChatTable : chat.chatEntry.languageChatTable);
		chat.messagesGoNumber = 0;
		GameManager.UpdateChatHistory -= chat.OnChatHistory;
		GameManager.UpdateChatHistory += chat.OnChatHistory;
		GameManager.Instance.JoinChannel(channelId);
	}

	void OnChatMessage(ChatMessage chatMessage)
	{
		Game.Chatroom chatroom = Game.Chatroom.Language;
		if (chatMessage.Channel == "kingdomChannel")
		{
			chatroom = Game.Chatroom.Kingdom;
		}
		else if (chatMessage.Channel.IndexOf("alliance") != -1)
		{
			chatroom = Game.Chatroom.Alliance;
			Game.Instance.AllianceChatHistory.Add(chatMessage);
		}

		if (chatroom != Game.Instance.ActiveChatroom)
		{
			return;
		}

		activeTextDisplay.Add(chatMessage.SenderAcronym + chatMessage.SenderName + ": " + chatMessage.Body);
		if (activeTextDisplay.Count > MaxLines)
		{
			activeTextDisplay.RemoveAt(0);
		}
		ShowLines();
	}

	void ShowLines()
	{
		previewLabel.text = string.Join("\n", activeTextDisplay.ToArray());
	}
}
