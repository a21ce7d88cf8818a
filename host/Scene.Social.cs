// The start: the account, chat and mail windows of the scene.
using System;
using System.Reflection;
using UnityEngine;

namespace Host
{
	public static partial class Scene
	{
		// The chat window's chatroom pages (a table in a scroll view each; the alliance page carries UIAllianceChat)
		// and the mail window's views beside the mail window (a panel with its script each); the account screens.
		static void Social(GameManager gm, Transform root)
		{
			// The account screens: views of the sign-in overlay, and the account window of the options.
			UIAccountOverlay accounts = gm.uiWindows.signInOverlay.GetComponent<UIAccountOverlay>();
			accounts.signIn.GetComponent<UIAccountSignIn>();
			accounts.newAccount.GetComponent<UINewAccount>();
			accounts.forgotPassword.GetComponent<UIResetPassword>();
			Child(root.transform, "My Account").AddComponent<UIMyAccount>().gameObject.SetActive(false);
			UIChat chat = gm.uiScripts.uiChat;
			gm.uiWindows.chat = chat.GetComponent<UIPanel>();
			chat.messageInput.label = Child(chat.messageInput.transform, "Label").AddComponent<UILabel>();
			ChatEntry rooms = chat.chatEntry;
			rooms.kingdomChatScrollView = Page(chat.transform, "Kingdom Chat", out rooms.kingdomChatTable);
			rooms.languageChatScrollView = Page(chat.transform, "Language Chat", out rooms.languageChatTable);
			rooms.allianceChatScrollView = Page(chat.transform, "Alliance Chat", out rooms.allianceChatTable);
			rooms.allianceChatScrollView.AddComponent<UIAllianceChat>().messagesTable = rooms.allianceChatTable.GetComponent<UITable>();
			rooms.allianceChatScrollView.SetActive(false);
			rooms.prefab = Child(Root("Chat Prefabs", false).transform, "chatMessage");
			rooms.prefab.AddComponent<UIWidget>();
			rooms.prefab.AddComponent<UIChatMessage>();
			UIMail mail = gm.uiScripts.uiMail;
			gm.uiWindows.mail = mail.GetComponent<UIPanel>();
			mail.mailView.inbox = (gm.uiScripts.uiInbox = View<UIInbox>(root, "Inbox", out gm.uiWindows.inbox)).gameObject;
			mail.mailView.conversation = (gm.uiScripts.uiConversation = View<UIConversation>(root, "Conversation", out _)).gameObject;
			mail.mailView.compose = (gm.uiScripts.uiCompose = View<UICompose>(root, "Compose", out _)).gameObject;
			mail.mailView.reports = View<UIReports>(root, "Reports", out gm.uiWindows.reports).gameObject;
			mail.mailView.reportDetails = View<UIReportDetails>(root, "Report Details", out _).gameObject;
			gm.uiWindows.messageOverlay = View<UIMessageOverlay>(root, "Message Overlay", out _).GetComponent<UIPanel>();
		}
	}
}
