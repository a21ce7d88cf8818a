// Jobs H1-H4, I1-I3, A3: chat, mail, reports, blocking, profile, side, leaderboards, Facebook and Google Play,
// each from the player's taps on the scene's objects (the host's click and input commands).
using System;
using System.IO;
using System.Linq;
using System.Text.Json.Nodes;
using UnityEngine;
using Xunit;

namespace ClientTests
{
	/// <summary>
	/// Each test drives the client only through Boot's taps, typing and host commands, then checks
	/// the result twice: in the labels the player sees and in the in-process GameServer's state. A
	/// Device is a second player who sends requests straight to that server, bypassing any UI.
	/// </summary>
	public class SocialTests
	{
		/// <summary>
		/// Runs the query while holding Boot.Server.Sync, so a read that walks several server
		/// collections cannot overlap other code that takes the same lock.
		/// </summary>
		internal static T Server<T>(Func<GameServer.State, T> read)
		{
			lock (Boot.Server.Sync)
				return read(Boot.Server.State);
		}

		/// <summary>
		/// Reads without taking the lock, so every caller wraps it in its own lock on
		/// Boot.Server.Sync, as the mail and Facebook tests do.
		/// </summary>
		static GameServer.Player Me => Boot.Server.State.Find(Game.Instance.User.Id);

		/// <summary>
		/// Finds the server's record for the signed-in user and reads one value from it under the
		/// lock, e.g. Mine(p =&gt; p.Name).
		/// </summary>
		static T Mine<T>(Func<GameServer.Player, T> read) => Server(s => read(s.Find(Game.Instance.User.Id)));

		/// <summary>
		/// The server keys kingdom chat as "kingdomChannel:" plus this K, while clients join plain
		/// "kingdomChannel"; with K = 1 the history is under "kingdomChannel:1".
		/// </summary>
		static int Kingdom(GameServer.State s) => s.Find(Game.Instance.User.Id).K;

		/// <summary>
		/// Copies every recorded route into an array while the lock is held, so assertions can scan
		/// it afterwards without the lock.
		/// </summary>
		static string[] Routes() => Server(_ => Boot.Server.Requests.Select(r => r.Route).ToArray());

		// A tap on the object at that path (once it is on screen), then frames for what it sent to be answered.
		internal static void Tap(string path) => Boot.Tap(path);

		// Typing into the field at that path (and submitting it).
		internal static void Type(string path, string text) => Boot.Type(path, text);

		// The labels the player sees under that object.
		internal static string Show(string path) => Boot.Run("show " + path);

		/// <summary>
		/// Includes labels on inactive objects (the true argument), so a notice that is already
		/// hidden still counts; callers search the joined text or split it again on "|".
		/// </summary>
		static string Notices() => string.Join("|", UINotification.Instance.GetComponentsInChildren<UILabel>(true).Select(l => l.text));

		// A new install, started; the first side choice is closed as the player closes it.
		static GameManager Start() => Boot.Start();

		[Fact]
		public void ChatInTheKingdomAndLanguageChatrooms()
		{
			// Start gives a fresh install whose side choice is already closed, so the city is
			// ready for the taps below.
			Start();
			using Device bob = new Device();
			// Bob joins and posts before the chat window opens, so "welcome" is already on the
			// server when the client first shows the room.
			bob.Request("chat.chatHandler.joinChannel", new JsonObject { ["channelId"] = "kingdomChannel" });
			bob.Request("chat.chatHandler.sendMessage", new JsonObject { ["channelId"] = "kingdomChannel", ["body"] = "welcome" });
			Tap("Chat Preview");
			// The expected label path holds the server's own id for the message, read from the
			// first entry of the kingdom room.
			Assert.True(PlayerLoop.RunUntil(() => Show("uiChat").Contains("/Kingdom Chat/Table/" + Server(s => (int)s.Chat["kingdomChannel:" + Kingdom(s)][0]["id"]) + "/body: welcome"), 10), Show("uiChat"));
			Type("uiChat/messageInput", "fine");
			Tap("uiChat/Send Button");
			// Exactly two bodies are expected, so typing (which submits) followed by the Send tap
			// posts "fine" only once.
			Assert.Equal(new[] { "welcome", "fine" }, Server(s => s.Chat["kingdomChannel:" + Kingdom(s)].Select(m => (string)m["body"]).ToArray()));
			// Shared coordinates become a link, also beside another tilde.
			bob.Request("chat.chatHandler.sendMessage", new JsonObject { ["channelId"] = "kingdomChannel", ["body"] = "~5k troops at ~#1:100:200~" });
			// Only the "~#1:100:200~" part becomes a coloured, bold url tag whose target keeps the
			// "#"; the leading "~5k" stays plain text.
			Boot.Shows("Kingdom Chat", "/body: ~5k troops at [40E0D0][b][url=\"#1:100:200]#1:100:200[/url][/b][-]");

			// The language room opens on the English channel first, as the next assertion
			// requires.
			Tap("uiChat/languageChatToggle");
			Assert.Equal("language_English", Game.Instance.ActiveChannelName);
			Tap("Language Chat/Change Language Button");
			Tap("Chat Languages/languageGrid/French");
			// Picking French must first send leaveChannel for the English room the player was in.
			Assert.Contains(Boot.Server.Requests, r => r.Route == "chat.chatHandler.leaveChannel" && (string)r.Body["channelId"] == "language_English");
			Assert.Contains("/languageTabLabel: French", Show("uiChat"));
			Type("uiChat/messageInput", "bonjour");
			// Type alone submits, so "bonjour" reaches the French room without a Send tap, and it
			// is that room's only message.
			Assert.Equal("bonjour", Server(s => (string)s.Chat["language_French"].Single()["body"]));
			// Shows returns the room's labels, which must not include the kingdom room's message.
			Assert.DoesNotContain("/body: welcome", Boot.Shows("Language Chat", "/body: bonjour"));
			// The language list's back button goes back to the chat, whose close button closes it.
			Tap("Language Chat/Change Language Button");
			Tap("Chat Languages/Back Button");
			// Waiting until the chat is UIWindow.current confirms the back button returned to the
			// chat itself rather than closing it.
			Assert.True(PlayerLoop.RunUntil(() => UIWindow.current == GameManager.Instance.uiWindows.chat, 10));
			Tap("uiChat/Close Button");
			Assert.True(PlayerLoop.RunUntil(() => !GameManager.Instance.uiWindows.chat.gameObject.activeSelf, 10));
		}

		// An alliance member's alliance tab (its join button switched off by the chat) opens the alliance's chatroom.
		[Fact]
		public void AnAllianceMemberChatsInTheAllianceChatroom()
		{
			Start();
			// The player founds the alliance, and its chat room is keyed "alliance_" plus the
			// returned id.
			int id = AllianceTests.Create("Wolves", "WLF").Id;
			Tap("Chat Preview");
			Tap("uiChat/allianceChatToggle");
			Type("uiChat/messageInput", "howl");
			Assert.Equal("howl", Server(s => (string)s.Chat["alliance_" + id].Single()["body"]));
			Boot.Shows("Alliance Chat", "/body: howl");
			// The line is there again when the chat is opened again.
			Tap("uiChat/Close Button");
			Tap("Chat Preview");
			Tap("uiChat/allianceChatToggle");
			// Reopening the chat must load the alliance room's history again, not just keep what
			// was typed.
			Boot.Shows("Alliance Chat", "/body: howl");
		}

		[Fact]
		public void AnEmptyChatMessageIsNotSent()
		{
			Start();
			Tap("Chat Preview");
			// Submitting an empty field and then tapping Send must not produce a single
			// sendMessage request.
			Type("uiChat/messageInput", "");
			Tap("uiChat/Send Button");
			Assert.DoesNotContain("chat.chatHandler.sendMessage", Routes());
		}

		[Fact]
		public void MailReadReplyAndDeleteSeveral()
		{
			Start();
			using Device bob = new Device();
			// Bob opens two conversations with the player, one per subject, each with a body such
			// as "Hello?".
			foreach (string subject in new[] { "Hello", "Trade" })
				bob.Request("city.messagesHandler.startConversation", new JsonObject { ["recipientId"] = Game.Instance.User.Id, ["subject"] = subject, ["body"] = subject + "?" });
			// The system message is added straight into the server state under the lock, and
			// Refresh pushes the new unread count to the client.
			lock (Boot.Server.Sync) {
				Me.SystemMessages.Add(new JsonObject { ["id"] = 900, ["subject"] = "Welcome", ["body"] = "Read the rules", ["read"] = false });
				Boot.Server.Refresh(Me, "unread");
			}
			// The badge counts both the two conversations and the system message, giving 3.
			Boot.Shows("Mail Button", "/Badge/Count: 3");

			Tap("Mail Button");
			Assert.Contains("/subject: Hello", Show("Inbox"));
			Tap("Inbox/grid/zzzzz_system_message");
			Assert.Contains("Read the rules", Show("Message Overlay"));
			Assert.True(Mine(p => (bool)p.SystemMessages[0]["read"]));
			// After the system message is read, the tab counts only the two unread conversations.
			Boot.Shows("uiMail", "/mailTabLabel: MailMenu (2)");
			Tap("Message Overlay/Back Button");
			// The "*" matches the first conversation row; the chosen subject is only known once
			// the reply is found below.
			Tap("Inbox/grid/conversation_*");
			Assert.Contains("/conversationSubject: ", Show("Conversation View"));
			// The open conversation is marked read half a second after it shows.
			Assert.True(PlayerLoop.RunUntil(() => Server(s => s.Conversations.Any(c => !c.Unread.Contains(Game.Instance.User.Id))), 10));
			Type("Conversation View/replyInput", "Yes");
			Tap("Conversation View/sendMessageButton");
			// The conversation that holds "Yes" is the one replied to, and its subject must be the
			// one the view showed.
			GameServer.Conversation replied = Server(s => s.Conversations.Single(c => c.Messages.Any(m => (string)m["body"] == "Yes")));
			Assert.Contains("/conversationSubject: " + replied.Subject, Show("Conversation View"));
			Assert.DoesNotContain(Game.Instance.User.Id, replied.Unread);

			Tap("Conversation View/Back Button");
			// Back on the list, only the conversation that was never opened is still unread.
			Boot.Shows("uiMail", "/mailTabLabel: MailMenu (1)");
			// Waiting for both rows to be listed keeps the toggles below from tapping a list that
			// is still loading.
			Assert.True(PlayerLoop.RunUntil(() => GameManager.Instance.uiScripts.uiMail.inboxMessages.Count == 2, 10));
			Tap("Inbox/grid/conversation_*/toggle");
			// "#2" picks the second row matching the pattern, so both conversations end up
			// selected.
			Tap("Inbox/grid/conversation_*#2/toggle");
			Assert.Contains("Delete (2)", Show("uiMail"));
			Tap("uiMail/Delete Button");
			// Deleting removes every conversation the player belonged to, in a single request
			// carrying both ids.
			Assert.Empty(Server(s => s.Conversations.Where(c => c.Members.Contains(Game.Instance.User.Id))));
			Assert.Contains(Boot.Server.Requests, r => r.Route == "city.messagesHandler.deleteMessages" && r.Body["ids"].AsArray().Count == 2);
		}

		[Fact]
		public void ComposeToAPlayerFromTheRankingsAsksForSubjectAndBody()
		{
			Start();
			using Device bob = new Device();
			Tap("More Button");
			Tap("uiMoreMenu/contentGrid/Leaderboards Button");
			Tap("Leaderboards/Players/Power");
			// Rows follow server power, highest first; FindIndex is zero-based and "#n" is
			// one-based, so if bob is second strongest, index 1 gives "*#2".
			Tap("Leaderboard Details/grid/*#" + (1 + Server(s => s.Players.OrderByDescending(s.Power).ToList().FindIndex(p => p.Id == bob.Id))));
			Tap("uiUserMenu/Message Button");
			Assert.Contains("/playerNameInput/Label: " + bob.Player.Name, Show("Compose"));
			Type("Compose/subjectInput", "Trade");
			Tap("Compose/sendMessageButton");
			// With the body still empty, sending brings up the fill-in modal and, as checked
			// below, sends nothing.
			Assert.Contains("PleaseFillBodyAndSubjectTitle", Show("generalModal"));
			Tap("generalModal/Close Button");
			Assert.True(PlayerLoop.RunUntil(() => !GameManager.Instance.uiModals.generalModal.gameObject.activeSelf, 10));
			Assert.DoesNotContain("city.messagesHandler.startConversation", Routes());
			Type("Compose/messageInput", "Wood for iron");
			Tap("Compose/sendMessageButton");
			Assert.Equal("Wood for iron", Server(s => (string)s.Conversations.Single(c => c.Subject == "Trade" && c.Members.Contains(bob.Id)).Messages[0]["body"]));
		}

		[Fact]
		public void ReportsListAndReadFromTheMailTabs()
		{
			Start();
			using Device bob = new Device();
			// Two marches on the player's own tile: the first pass uses type 4 and expects one
			// unread report, the second uses type 1 and expects two.
			for (int type = 4, reports = 1; reports <= 2; type = 1, reports++) {
				Assert.Equal(200, (int)bob.Request("city.cityHandler.startMarch", new JsonObject { ["type"] = type, ["finishCoordinateX"] = Mine(p => p.X), ["finishCoordinateY"] = Mine(p => p.Y), ["troops"] = new JsonObject { ["1"] = new JsonObject { ["1"] = 10 } } })["code"]);
				// Waiting until bob has no march left keeps the second march from starting while
				// the first is still under way.
				Assert.True(PlayerLoop.RunUntil(() => Game.Instance.UnreadReports == reports && bob.Player.Marches.Count == 0, 10));
			}

			Tap("Mail Button");
			Tap("uiMail/mailTab");
			Assert.Equal(GameManager.Instance.uiWindows.inbox, UIWindow.current);
			Tap("uiMail/reportsTab");
			Assert.Equal(GameManager.Instance.uiWindows.reports, UIWindow.current);
			for (int i = 1; i <= 2; i++) {
				// The report list may be reloaded after each back tap, so both rows are awaited
				// before every selection.
				Assert.True(PlayerLoop.RunUntil(() => GameManager.Instance.uiScripts.uiMail.reportMessages.Count == 2, 10));
				Tap("Reports/grid/*#" + i);
				Assert.True(GameManager.Instance.uiScripts.uiMail.mailView.reportDetails.activeSelf);
				// The battle report (the later one, listed first) shows its outcome; the scout report then shows none of the battle's figures.
				Assert.Equal(i == 1, Boot.Shows("Report Details", i == 1 ? "battleStatusLabel" : "scoutReportHolder").Contains("battleStatusLabel"));
				// Opening a report marks it read on the server, so after the i-th opening exactly
				// i reports are read.
				Assert.True(PlayerLoop.RunUntil(() => Mine(p => p.Reports.Count(r => (bool)r["read"])) == i, 10));
				Tap("Report Details/Back Button");
			}
			// Reports left by the mail window's back button while the server is still answering: the list that comes later
			// is dropped, and the back button then closes the mail window.
			TextWriter console = Console.Out;
			// The client's console output is captured so any exception it logs during the rapid
			// clicks can be checked.
			StringWriter log = new StringWriter();
			Console.SetOut(log);
			// While the test holds Sync, code that needs the same lock waits, so all three clicks
			// land before it can go on.
			lock (Boot.Server.Sync)
				foreach (string button in new[] { "mailTab", "reportsTab", "Back Button" })
					Assert.StartsWith("clicked", Boot.Run("click uiMail/" + button));
			// Answered lets the pending requests finish before the console is restored and the log
			// is checked.
			Assert.True(Boot.Answered());
			Console.SetOut(console);
			Assert.DoesNotContain("[exception]", log.ToString());
			Assert.Equal(GameManager.Instance.uiWindows.inbox, UIWindow.current);
			Tap("uiMail/Back Button");
			Assert.True(PlayerLoop.RunUntil(() => !GameManager.Instance.uiWindows.mail.gameObject.activeSelf, 10));
		}

		// A supply put on the hero runs out after its time; the report names it.
		[Fact]
		public void ASupplyThatRanOutIsReported()
		{
			Start();
			Tap("Profile Button");
			// Opens the supplies list for slot 1 and quick-equips its first listed supply.
			Tap("suppliesVisualParent/Supply 1");
			Tap("uiHeroCategorySuppliesWindow/itemsGrid/suppliesListingPrefab(Clone)#1/quickEquipButton");
			Tap("uiEquipSuppliesConfirmation/Continue Button");
			// The expiry produces one unread report, and by then the server has removed the supply
			// from slot 1.
			Assert.True(PlayerLoop.RunUntil(() => Game.Instance.UnreadReports == 1, 10));
			Assert.False(Mine(p => p.Supplies.Any(x => (int)x["slot"] == 1)));
			Tap("Mail Button");
			Tap("uiMail/reportsTab");
			Tap("Reports/grid/*");
			Boot.Shows("Report Details", "infoLabel: SupplyItem1 level 1 expired on");
		}

		[Fact]
		public void BlockAPlayerFromChatThenUnblockFromTheBlockedList()
		{
			GameManager gm = Start();
			using Device bob = new Device();
			// Bob's alliance gives his name the "<BRS>" prefix that the user menu and the blocked
			// list show.
			bob.Request("city.allianceHandler.createAlliance", new JsonObject { ["name"] = "Bears", ["acronym"] = "BRS" });
			bob.Request("chat.chatHandler.joinChannel", new JsonObject { ["channelId"] = "kingdomChannel" });
			bob.Request("chat.chatHandler.sendMessage", new JsonObject { ["channelId"] = "kingdomChannel", ["body"] = "hi" });
			Tap("Chat Preview");
			Tap("Kingdom Chat/Table/*");
			Assert.Contains("/userNameLabel: <BRS>" + bob.Player.Name, Show("uiUserMenu"));
			Tap("uiUserMenu/blockUserButton");
			Tap("generalModalWithConfirmation/okButton");
			Assert.True(gm.CheckIfUserIsBlocked(bob.Id));
			Assert.True(Mine(p => p.Blocked.ContainsKey(bob.Id)));
			// Once blocked, bob can no longer start a conversation with the player; the server
			// answers with a code other than 200.
			Assert.NotEqual(200, (int)bob.Request("city.messagesHandler.startConversation", new JsonObject { ["recipientId"] = Game.Instance.User.Id, ["subject"] = "Hi", ["body"] = "?" })["code"]);

			Tap("More Button");
			Tap("uiMoreMenu/contentGrid/Blocked Users Button");
			Assert.Contains("/" + bob.Player.Name + "/userName: <BRS>" + bob.Player.Name, Show("Blocked Users"));
			Tap("Blocked Users/grid/*/unblockButton");
			Tap("generalModalWithConfirmation/okButton");
			Assert.False(gm.CheckIfUserIsBlocked(bob.Id));
			Assert.False(Mine(p => p.Blocked.ContainsKey(bob.Id)));
			// The emptied list says that no one is blocked.
			Assert.True(PlayerLoop.RunUntil(() => gm.uiScripts.uiMoreWindows.windows.blockedUsers.GetComponent<UIBlockedUsers>().noBlockedUsersStatus.activeInHierarchy, 10));
		}

		[Fact]
		public void ProfileNameAvatarAndCountryFlag()
		{
			// Boot.Start(sideChoice: true) leaves the side choice open; here South is picked so
			// that the avatar change below is allowed.
			GameManager gm = Boot.Start(sideChoice: true);
			Tap("Select Player Side/South Side/Choose Button");
			Tap("Profile Button");
			Tap("User Profile/Change Name Button");
			Type("Change Name/Name Input", "Aragorn");
			Assert.Equal("Aragorn", Mine(p => p.Name));
			// A name the server accepts shows the mark_check sprite next to the input.
			Assert.Equal("mark_check", UnityEngine.Object.FindObjectOfType<UIChangeUserName>().showNameIsAcceptedSprite.spriteName);
			Tap("Change Name/Back Button");
			Assert.Contains("/userNameLabel: Aragorn", Show("User Profile"));

			Tap("User Profile/Change Avatar Button");
			Tap("User Profile/changeUserAvatarPanel/grid/Avatar 3");
			Assert.Equal(3, Mine(p => p.AvatarId));
			// The HUD avatar's sprite name ends in the chosen avatar id 3.
			Assert.Equal("2_avatar_3", gm.uiComponents.userAvatar.spriteName);

			Tap("User Profile/countryFlagButton");
			Tap("Country Flags/grid/France");
			Assert.Equal("FR", Mine(p => p.CountryCode));
			Assert.Equal("FR", gm.uiWindows.userProfile.GetComponent<UIUserProfile>().countryFlagButton.GetComponent<UISprite>().spriteName);
		}

		[Fact]
		public void ARefusedNameIsMarkedAndMoreAvatarsWaitForASide()
		{
			GameManager gm = Start();
			using Device bob = new Device();
			Tap("Profile Button");
			Tap("User Profile/Change Name Button");
			// Both a two-letter name and another player's existing name get mark_x, and the
			// player's name is left unchanged.
			foreach (string name in new[] { "Al", bob.Player.Name }) {
				Type("Change Name/Name Input", name);
				Assert.Equal("mark_x", UnityEngine.Object.FindObjectOfType<UIChangeUserName>().showNameIsAcceptedSprite.spriteName);
			}
			Assert.NotEqual(bob.Player.Name, Mine(p => p.Name));
			Tap("Change Name/Back Button");

			Tap("User Profile/Change Avatar Button");
			// With no side chosen, a second avatar only brings up the unlock info, and the avatar
			// id stays 1.
			Tap("User Profile/changeUserAvatarPanel/grid/Avatar 2");
			Assert.Contains("UnlockMoreAvatarsInfo", Show("generalModal"));
			Assert.Equal(1, Mine(p => p.AvatarId));
		}

		[Fact]
		public void ANewPlayerChoosesASideThenBuysTheItemAndChangesIt()
		{
			GameManager gm = Boot.Start(sideChoice: true);
			Assert.Equal(gm.uiWindows.selectPlayerSide, UIWindow.current);
			Tap("Select Player Side/North Side/Choose Button");
			Assert.Equal(PlayerSide.North, Game.Instance.User.PlayerSide);
			Assert.Equal((int)PlayerSide.North, Mine(p => p.Side));

			Tap("Profile Button");
			Tap("User Profile/Change Side Button");
			// Without the side-change item, the change-side window says it is missing, and
			// choosing a side sends the player to the store.
			Assert.Contains("ChangePlayerSideItemMissing", Show("Select Player Side"));
			Tap("Select Player Side/South Side/Choose Button");
			Assert.Equal(gm.uiWindows.items, UIWindow.current);
			Assert.Contains("/title: ChangePlayerSideItemName", Show("Store - Tab Content/1. Special/Grid/Item(Clone)#10"));
			// Buys the side-change item with the amount slider; buying it does not change the side
			// by itself.
			Tap("Store - Tab Content/1. Special/Grid/Item(Clone)#10/purchaseButton");
			Tap("uiBuyUserItemOverlay/More Items Slider/getItemButton");
			Assert.Equal(1, Mine(p => p.Item("41")));
			Assert.Equal((int)PlayerSide.North, Mine(p => p.Side));

			Tap("Profile Button");
			Tap("User Profile/Change Side Button");
			Assert.Contains("ChangePlayerSideUseItemInfo", Show("Select Player Side"));
			// With item "41" owned, choosing South uses it up and switches the side on both the
			// client and the server.
			Tap("Select Player Side/South Side/Choose Button");
			Assert.True(PlayerLoop.RunUntil(() => Game.Instance.User.PlayerSide == PlayerSide.South, 10));
			Assert.Equal((int)PlayerSide.South, Mine(p => p.Side));
			Assert.Equal(0, Mine(p => p.Item("41")));
			// The used item is gone after the game starts again too.
			Boot.Relaunch();
			Tap("Profile Button");
			Tap("User Profile/Change Side Button");
			Boot.Shows("Select Player Side", "ChangePlayerSideItemMissing");
		}

		[Fact]
		public void ClosingTheSideChoiceRunsWhatFollowsAChoice()
		{
			GameManager gm = Boot.Start(sideChoice: true);
			Tap("Select Player Side/Close Button");
			// Closing still records in PlayerPrefs that the choice was shown, but the side stays
			// None and no setSide is sent.
			Assert.Equal("true", PlayerPrefs.GetString("playerSideSelectionDisplayed"));
			Assert.Equal(PlayerSide.None, Game.Instance.User.PlayerSide);
			// Either onboarding or the daily rewards modal follows, as it would after a choice.
			Assert.True(gm.uiScripts.uiOnboardingHolder.curentOnboarding.gameObject.activeSelf || gm.uiWindows.dailyRewardsModal.gameObject.activeSelf);
			Assert.DoesNotContain("city.cityHandler.setSide", Routes());
		}

		[Fact]
		public void LeaderboardsShowTheLeadersAndTheRowsOfABoard()
		{
			Start();
			using Device bob = new Device();
			bob.Request("city.allianceHandler.createAlliance", new JsonObject { ["name"] = "Wolves", ["acronym"] = "WLF" });
			// Names ordered by server power, highest first, so players[0] is the leader the board
			// must show.
			string[] players = Server(s => s.Players.OrderByDescending(s.Power).Select(p => p.Name).ToArray());
			Tap("More Button");
			Tap("uiMoreMenu/contentGrid/Leaderboards Button");
			Assert.Contains("/Players/Power/leaderName: " + players[0], Show("Leaderboards"));
			Assert.Contains("/Alliances/Power/leaderName: <WLF>Wolves", Show("Leaderboards"));

			Tap("Leaderboards/Players/Power");
			string rows = Show("Leaderboard Details");
			Assert.Contains("/pageTitle: RankingsPower", rows);
			// The leader's row must come before the second player's row in the shown labels.
			Assert.True(rows.IndexOf(players[0]) < rows.IndexOf(players[1]));
			// The rank label is one-based and carries two spaces after the colon.
			Assert.Contains("/myRankLabel: MyRankLeaderboard :  " + (Array.IndexOf(players, Game.Instance.User.Name) + 1), rows);
			Tap("Leaderboard Details/Back Button");
			Tap("Leaderboards/Alliances/Power");
			// The alliance board loads after it opens, so the test waits for the Wolves row to
			// appear.
			Assert.True(PlayerLoop.RunUntil(() => Show("Leaderboard Details").Contains("/nameLabel: <WLF>Wolves"), 10), Show("Leaderboard Details"));
		}

		[Fact]
		public void FacebookAndGooglePlayModalsAnswerWithTheClientsNotices()
		{
			Start();
			Tap("More Button");
			Tap("uiMoreMenu/contentGrid/Connectivity Button");
			Assert.Contains("/windowTitle: Connectivity", Show("uiMoreWindows"));
			Tap("Facebook Signed Out/Connect Button");
			Tap("Facebook Modal/container/Intro/Connect Button");
			// Without accepting the terms, Connect shows the terms error; only the text before its
			// first "{" placeholder is compared.
			Assert.Contains(I2.Loc.ScriptLocalization.acceptPPandToSError.Split('{')[0], Show("Facebook Modal"));
			Tap("Facebook Modal/container/Intro/termsTogle");
			Tap("Facebook Modal/container/Intro/Connect Button");
			// Once the terms are accepted, the sign-in fails and the client shows
			// FailedConnectedFacebook.
			Assert.Contains("FailedConnectedFacebook", Notices());
			// The confirmation shows only after a sign-in, so its button's handler is called.
			Assert.StartsWith("called", Boot.Run("call UIFacebookModal ConfirmOnClick"));
			Boot.Answered();
			Assert.Contains("city.facebookHandler.selectAccount", Routes());
			// Confirming sends selectAccount but never connect.
			Assert.DoesNotContain("city.facebookHandler.connect", Routes());

			Tap("More Button");
			Tap("uiMoreMenu/contentGrid/Connectivity Button");
			Tap("Google Play Signed Out/Connect Button");
			Tap("Google Play Modal/container/Intro/termsTogle");
			Tap("Google Play Modal/container/Intro/Connect Button");
			// The Connect tap leaves declinedGooglePlayConnect set to 1 in PlayerPrefs.
			Assert.Equal(1, PlayerPrefs.GetInt("declinedGooglePlayConnect"));
			Assert.StartsWith("called", Boot.Run("call UIGooglePlayModal SwitchAccounts"));
			Boot.Answered();
			// Switching accounts shows the lose-account view, whose Continue fails, records
			// signOutGooglePlayConnect and never sends connect.
			Assert.True(GameManager.Instance.uiModals.GooglePlayModal.views.loseAccountView.activeSelf);
			Tap("Google Play Modal/container/Lose Account/Continue Button");
			Assert.Contains("FailedConnectedGooglePlay", Notices());
			Assert.Equal(1, PlayerPrefs.GetInt("signOutGooglePlayConnect"));
			Assert.DoesNotContain("city.googlePlayHandler.connect", Routes());
		}

		[Fact]
		public void ALinkedFacebookAccountIsDisconnectedFromTheConnectivityOptions()
		{
			Start();
			AccountTests.MyAccount();
			Tap("My Account/loggedOut/Create Account Button");
			Tap("signInOverlay/newAccount/termsTogle");
			// Registers an email account; the terms toggle must be on beforehand.
			AccountTests.Register("alice@example.com", "secret1");
			Tap("validationOverlay/Continue Button");
			// Giving the server's player an FbId directly links Facebook, and the next sign-in
			// picks it up.
			lock (Boot.Server.Sync)
				Me.FbId = "fb-alice";
			AccountTests.MyAccount();
			Tap("My Account/loggedIn/Logout Button");
			Tap("generalModalWithConfirmation/okButton");
			AccountTests.SignIn("alice@example.com", "secret1");
			Assert.True(Boot.InCity());
			// After signing in again, the client counts the account as signed in to Facebook.
			Assert.True(AccountManager.IsFbAuthentificated);

			Tap("More Button");
			Tap("uiMoreMenu/contentGrid/Connectivity Button");
			Assert.True(GameManager.Instance.uiScripts.uiMoreWindows.windows.connectivity.GetComponent<UIConnectivityOptions>().facebookOptions.loggedInState.activeSelf);
			Tap("Facebook Signed In/Disconnect Button");
			// Disconnecting clears the FbId on the server, clears the client flag, shows a notice
			// and switches to the logged-out options.
			Assert.Null(Mine(p => p.FbId));
			Assert.False(AccountManager.IsFbAuthentificated);
			Assert.Contains("Facebook account disconnected", Notices());
			Assert.True(GameManager.Instance.uiScripts.uiMoreWindows.windows.connectivity.GetComponent<UIConnectivityOptions>().facebookOptions.loggedOutState.activeSelf);
		}
	}
}
