// Jobs H1-H4, I1-I3, A3: chat, mail, reports, blocking, profile, side, leaderboards, Facebook and Google Play.
using System;
using System.IO;
using System.Linq;
using System.Net.Sockets;
using System.Text.Json.Nodes;
using UnityEngine;
using Xunit;

namespace ClientTests
{
	public class SocialTests
	{
		static T Server<T>(Func<GameServer.State, T> read)
		{
			lock (Boot.Server.Sync)
				return read(Boot.Server.State);
		}

		static GameServer.Player Me => Boot.Server.State.Find(Game.Instance.User.Id);

		static T Mine<T>(Func<GameServer.Player, T> read) => Server(s => read(s.Find(Game.Instance.User.Id)));

		static void Wait(float seconds = 0.5f) => PlayerLoop.Run(seconds);

		static void Confirm()
		{
			UICamera.Notify(GameManager.Instance.uiModals.generalModalWithConfirmation.okButton.gameObject, "OnClick", null);
			Wait();
		}

		// A fresh client: the mail window and the window history are closed, as after a new start of the app.
		[Fact]
		public void ChatJoinsChannelsSendsAndReceives()
		{
			GameManager gm = Boot.Start();
			using Device bob = new Device("bob-device");
			bob.Request("city.allianceHandler.createAlliance", new JsonObject { ["name"] = "Wolves", ["acronym"] = "WLF" });
			int alliance = Server(s => s.Find(bob.Id).AllianceId);
			bob.Request("chat.chatHandler.joinChannel", new JsonObject { ["channelId"] = "alliance_" + alliance });
			bob.Request("chat.chatHandler.sendMessage", new JsonObject { ["channelId"] = "alliance_" + alliance, ["body"] = "welcome" });
			gm.JointAlliance(alliance);
			Wait();
			Assert.Equal(alliance, Game.Instance.User.AllianceId);

			UIChat chat = gm.uiScripts.uiChat;
			UIWindow.Show(gm.uiWindows.chat);
			chat.chatEntry.allianceChatScrollView.SetActive(true);
			Assert.True(PlayerLoop.RunUntil(() => Game.Instance.IsAllianceChatJoined && Game.Instance.AllianceChatHistory.Count == 1, 5));
			Assert.Equal("welcome", Game.Instance.AllianceChatHistory[0].Body);
			Assert.Equal(1, chat.chatEntry.allianceChatTable.transform.childCount);

			bob.Request("chat.chatHandler.sendMessage", new JsonObject { ["channelId"] = "alliance_" + alliance, ["body"] = "how are you" });
			Assert.True(PlayerLoop.RunUntil(() => chat.chatEntry.allianceChatTable.transform.childCount == 2, 5));

			chat.messageInput.value = "fine";
			chat.SubmitChatMessage();
			Wait();
			Assert.Equal(new[] { "welcome", "how are you", "fine" }, Server(s => s.Chat["alliance_" + alliance].Select(m => (string)m["body"]).ToArray()));

			gm.JoinChannel("kingdomChannel");
			Assert.True(PlayerLoop.RunUntil(() => Game.Instance.IsKingdomChatJoined, 5));
			gm.JoinChannel(Game.Instance.SelectedLanguageChat);
			Assert.True(PlayerLoop.RunUntil(() => Game.Instance.IsLanguageChatJoined, 5));
			Game.Instance.ActiveChannelName = Game.Instance.SelectedLanguageChat;
			UIChangeLanguageChatButton french = new GameObject("French").AddComponent<UIChangeLanguageChatButton>();
			french.realLanguage = "French";
			UICamera.Notify(french.gameObject, "OnClick", null);
			Wait();
			Assert.Equal("language_French", Game.Instance.SelectedLanguageChat);
			Assert.False(Game.Instance.IsLanguageChatJoined);
			Assert.True(Server(_ => Boot.Server.Requests.Any(r => r.Route == "chat.chatHandler.leaveChannel" && (string)r.Body["channelId"] == "language_English")));
		}

		[Fact]
		public void MailInboxReadReplyComposeLeaveDeleteAndSystemMessages()
		{
			GameManager gm = Boot.Start();
			using Device bob = new Device("bob-device");
			bob.Request("city.messagesHandler.startConversation", new JsonObject { ["recipientId"] = Game.Instance.User.Id, ["subject"] = "Hello", ["body"] = "Peace?" });
			Assert.True(PlayerLoop.RunUntil(() => Game.Instance.UnreadConversations == 1, 5));
			lock (Boot.Server.Sync) {
				Me.SystemMessages.Add(new JsonObject { ["id"] = 900, ["subject"] = "Welcome", ["body"] = "Read the rules", ["read"] = false });
				Boot.Server.Refresh(Me, "unread");
			}
			Assert.True(PlayerLoop.RunUntil(() => Game.Instance.UnreadSystemMessages == 1, 5));

			gm.OpenMail();
			UIInbox inbox = gm.uiScripts.uiInbox;
			Assert.True(PlayerLoop.RunUntil(() => inbox.conversations.Count == 1 && inbox.systemMessages.Count == 1, 5));
			Conversation conversation = inbox.conversations[0];
			Assert.Equal("Hello", conversation.Subject);

			gm.uiWindows.messageOverlay.GetComponent<UIMessageOverlay>().ShowMessage(inbox.systemMessages[0]);
			Assert.True(PlayerLoop.RunUntil(() => Game.Instance.UnreadSystemMessages == 0, 5));
			Assert.True(Server(s => (bool)s.Find(Game.Instance.User.Id).SystemMessages[0]["read"]));

			inbox.GetConversation(conversation.Id);
			Assert.True(PlayerLoop.RunUntil(() => Game.Instance.UnreadConversations == 0, 5));
			Assert.Empty(Server(s => s.Conversation(conversation.Id).Unread));
			UIConversation view = gm.uiScripts.uiConversation;
			view.replyInput.value = "Yes";
			view.SendReply();
			Wait();
			Assert.Equal("Yes", Server(s => (string)s.Conversation(conversation.Id).Messages[0]["body"]));
			view.LeaveConversation();
			Confirm();
			Assert.DoesNotContain(Game.Instance.User.Id, Server(s => s.Conversation(conversation.Id).Members));

			gm.ComposeMessage(new DestinationUser { ownerId = bob.Id, playerName = "Bob" });
			Wait();
			gm.uiScripts.uiCompose.subjectInput.value = "Trade";
			gm.uiScripts.uiCompose.messageInput.value = "Wood for iron";
			gm.uiScripts.uiCompose.StartConversation();
			Wait();
			int trade = Server(s => s.Conversations.Single(c => c.Subject == "Trade" && c.Members.Contains(bob.Id)).Id);

			gm.OpenMail();
			Assert.True(PlayerLoop.RunUntil(() => inbox.conversations.Count == 1, 5));
			gm.uiScripts.uiMail.selectedMessages.Add(trade);
			gm.uiScripts.uiMail.DeleteMessages();
			Wait();
			Assert.DoesNotContain(Game.Instance.User.Id, Server(s => s.Conversation(trade).Members));
		}

		[Fact]
		public void ReportsListAndReadAScoutReport()
		{
			GameManager gm = Boot.Start();
			using Device bob = new Device("bob-device");
			JsonObject march = bob.Request("city.cityHandler.startMarch", new JsonObject { ["type"] = 4, ["finishCoordinateX"] = Mine(p => p.X), ["finishCoordinateY"] = Mine(p => p.Y) });
			Assert.Equal(200, (int)march["code"]);
			Assert.True(PlayerLoop.RunUntil(() => Game.Instance.UnreadReports == 1, 10));

			gm.OpenMail();
			Assert.Equal(UIMail.View.Reports, gm.uiScripts.uiMail.selectedView);
			UIReports reports = gm.uiScripts.uiMail.mailView.reports.GetComponent<UIReports>();
			Assert.True(PlayerLoop.RunUntil(() => reports.reportGameObject.grid.transform.childCount == 1, 5));
			UICamera.Notify(reports.reportGameObject.grid.transform.GetChild(0).gameObject, "OnClick", null);
			Assert.True(PlayerLoop.RunUntil(() => Server(s => (bool)s.Find(Game.Instance.User.Id).Reports[0]["read"]), 5));
			Assert.True(gm.uiScripts.uiMail.mailView.reportDetails.activeSelf);
		}

		[Fact]
		public void ProfileNameAvatarAndCountryFlag()
		{
			Boot.Start();
			UIChangeUserName rename = new GameObject("Change Name").AddComponent<UIChangeUserName>();
			rename.inputFieldLabel.text = "Aragorn";
			rename.SubmitName();
			Wait();
			Assert.Equal("Aragorn", Game.Instance.User.Name);
			Assert.Equal("Aragorn", Mine(p => p.Name));
			Assert.Equal("mark_check", rename.showNameIsAcceptedSprite.spriteName);

			UIUserAvatar avatar = new GameObject("Avatar 2").AddComponent<UIUserAvatar>();
			avatar.selectedAvatar = User.AvatarType.Type2;
			avatar.OnClick();
			Wait();
			Assert.Equal(User.AvatarType.Type2, Game.Instance.User.Avatar);
			Assert.Equal(2, Mine(p => p.AvatarId));

			UICountryFlagSelection flag = new GameObject("Flag").AddComponent<UICountryFlagSelection>();
			flag.Set(new CountryInfo { countryCode = "FR", countryName = "France" });
			UICamera.Notify(flag.gameObject, "OnClick", null);
			Wait();
			Assert.Equal("FR", Game.Instance.User.CountryCode);
			Assert.Equal("FR", Mine(p => p.CountryCode));
		}

		[Fact]
		public void BlockAndUnblockAPlayer()
		{
			GameManager gm = Boot.Start();
			using Device bob = new Device("bob-device");
			gm.BlockUser("", "Bob", bob.Id);
			Confirm();
			Assert.True(gm.CheckIfUserIsBlocked(bob.Id));
			Assert.True(Server(s => s.Find(Game.Instance.User.Id).Blocked.ContainsKey(bob.Id)));
			JsonObject mail = bob.Request("city.messagesHandler.startConversation", new JsonObject { ["recipientId"] = Game.Instance.User.Id, ["subject"] = "Hi", ["body"] = "?" });
			Assert.NotEqual(200, (int)mail["code"]);

			gm.UnblockUser(bob.Id);
			Confirm();
			Assert.False(gm.CheckIfUserIsBlocked(bob.Id));
			Assert.False(Server(s => s.Find(Game.Instance.User.Id).Blocked.ContainsKey(bob.Id)));
		}

		[Fact]
		public void ChooseASideWhenNoneIsSet()
		{
			GameManager gm = Boot.Start();
			lock (Boot.Server.Sync) {
				Me.Side = 0;
				Boot.Server.Refresh(Me, "user");
			}
			Assert.True(PlayerLoop.RunUntil(() => Game.Instance.User.PlayerSide == PlayerSide.None, 5));
			gm.uiScripts.uiSelectPlayerSide.SetPlayerSideSouth();
			Wait();
			Assert.Equal(PlayerSide.South, Game.Instance.User.PlayerSide);
			Assert.Equal((int)PlayerSide.South, Mine(p => p.Side));
		}

		[Fact]
		public void LeaderboardsRankPlayersByPower()
		{
			GameManager gm = Boot.Start();
			using Device bob = new Device("bob-device");
			SimpleJson.JSONNode leaders = null;
			System.Collections.Generic.List<AllianceMember> rows = null;
			Action<SimpleJson.JSONNode> onLeaders = l => leaders = l;
			Action<System.Collections.Generic.List<AllianceMember>> onRows = r => rows = r;
			GameManager.UpdateLeaderboardsLeaders += onLeaders;
			GameManager.UpdateLeaderboardDetails += onRows;
			try {
				gm.GetLeaderboardsLeaders();
				gm.GetLeaderboard(UILeaderboardButton.LeaderboardActionType.Power, UILeaderboardButton.LeaderboardRequestFor.Kingdom);
				Assert.True(PlayerLoop.RunUntil(() => leaders != null && rows != null, 5));
			} finally {
				GameManager.UpdateLeaderboardsLeaders -= onLeaders;
				GameManager.UpdateLeaderboardDetails -= onRows;
			}
			Assert.Equal(2, rows.Count);
			Assert.True(rows[0].Value >= rows[1].Value);
			Assert.Equal(Server(s => s.Players.OrderByDescending(s.Power).First().Name), rows[0].Name);
			Assert.Equal(rows[0].Name, ConvertJson.ToString(leaders["playersByPower"]["name"]));
		}

		[Fact]
		public void FacebookAndGooglePlaySignInAnswerNotSignedIn()
		{
			GameManager gm = Boot.Start();
			bool? facebook = null;
			gm.CallFBLogin(ok => facebook = ok);
			Assert.True(PlayerLoop.RunUntil(() => facebook != null, 5));
			Assert.False(facebook);
			gm.SocialAuthenticate();
			Wait();
			Assert.False(gm.isSocialAuthenticated);
			Assert.Equal(1, PlayerPrefs.GetInt("declinedGooglePlayConnect"));
			Assert.False(Server(_ => Boot.Server.Requests.Any(r => r.Route.StartsWith("city.facebookHandler") || r.Route.StartsWith("city.googlePlayHandler"))));
		}
	}
}
