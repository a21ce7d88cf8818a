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
		ShowLines();
	}

	void OnDisable()
	{
		GameManager.UpdateChatMessage -= OnChatMessage;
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
