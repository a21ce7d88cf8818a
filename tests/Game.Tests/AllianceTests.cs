// Jobs G1-G8, B5 (helping members) and J1: alliances (create, join, officers, members, profile, leave, gifts, store, help)
// and the wonder's titles; each job starts from the HUD's alliance button.
using System;
using System.Linq;
using System.Reflection;
using System.Text.Json.Nodes;
using I2.Loc;
using SPlayer = GameServer.Player;
using SAlliance = GameServer.Alliance;
using UnityEngine;
using Xunit;

namespace ClientTests
{
	public class AllianceTests
	{
		// The rows a list window added under its grid (the grid's placeholder object stays inactive here).
		static T[] Rows<T>(Component grid) where T : Component =>
			Boot.Parts<T>(grid, true).Where(c => c.gameObject != grid.gameObject && c.gameObject.activeSelf).ToArray();

		/// <summary>
		/// The server-side player for the client's current user, so a test can compare what the
		/// client shows with what the server holds.
		/// </summary>
		static SPlayer Me => Boot.Server.State.Find(Game.Instance.User.Id);

		/// <summary>
		/// The lookup runs under the server's Sync lock, as the other server-state reads in this
		/// class do while the client is running.
		/// </summary>
		static SAlliance Alliance(int id) { lock (Boot.Server.Sync) return Boot.Server.State.Alliance(id); }

		/// <summary>
		/// The number of requests the server recorded for a route; tests use it to show that a
		/// refused tap sent nothing.
		/// </summary>
		static int Requests(string route) { lock (Boot.Server.Sync) return Boot.Server.Requests.Count(r => r.Route == route); }

		// A player's tap on the object at that path once it shows, then frames until the server's answer is handled.
		static void Tap(string path) => Boot.Tap(path);

		// A tap on one of a list's rows (they share their prefab's names).
		static void Tap(Component button) => Boot.Tap(button);

		// The list's rows once they are there.
		static T[] RowsShown<T>(Component grid, Func<T[], bool> there) where T : Component
		{
			// The rows are read again on each frame inside the predicate, so the array returned is
			// the one that finally passed the check; if the limit of 10 runs out, the assertion
			// fails and names the grid.
			T[] rows = null;
			Assert.True(PlayerLoop.RunUntil(() => there(rows = Rows<T>(grid)), 10), grid.name + " has not its rows");
			return rows;
		}

		/// <summary>
		/// Boot's show command gives a text dump of the object at that path, and the tests search
		/// it for "label: text" pieces.
		/// </summary>
		static string Show(string path) => Boot.Run("show " + path);

		// The HUD's alliance button: the join window for a player outside an alliance, else the alliance's profile.
		internal static void OpenAlliance() => Tap("Alliance Button");

		// The second player's alliance, made on the second device.
		static int Found(Device device, string name, string status = "open")
		{
			// The acronym is the first three letters, upper-cased: "Bears" gives "BEA" and "Cats"
			// gives "CAT", which is what the join list is later expected to show as "<BEA>Bears"
			// and "<CAT>Cats". A name shorter than three letters would throw here.
			device.Request("city.allianceHandler.createAlliance", new JsonObject { ["name"] = name, ["acronym"] = name.Substring(0, 3).ToUpper() });
			device.Request("city.allianceHandler.setStatus", new JsonObject { ["status"] = status });
			// The new alliance's id is read back from the founding device's player.
			return device.Player.AllianceId;
		}

		/// <summary>
		/// A direct server request from that device, not through the client's screens.
		/// </summary>
		static void Join(Device device, int allianceId) => device.Request("city.allianceHandler.join", new JsonObject { ["id"] = allianceId });

		// The create form of the join window, filled in and submitted as the player does.
		internal static SAlliance Create(string name, string acronym)
		{
			OpenAlliance();
			Boot.Type("Create Alliance/allianceName", name);
			Boot.Type("Create Alliance/allianceAcronym", acronym);
			UICreateAlliance form = (UICreateAlliance)Host.Commands.Live(typeof(UICreateAlliance));
			// Create is tapped only after both feedback sprites turn to "mark_check", since name
			// and acronym are checked asynchronously and the button refuses until then.
			Assert.True(PlayerLoop.RunUntil(() => form.allianceNameFeedbackSprite.spriteName == "mark_check" && form.allianceAcronymFeedbackSprite.spriteName == "mark_check", 10));
			Tap("Create Alliance/Create Button");
			// The server's record is returned only after the client sees the membership, so
			// callers can compare both sides.
			Assert.True(PlayerLoop.RunUntil(() => Game.Instance.User.IsInAlliance, 10));
			return Alliance(Game.Instance.User.AllianceId);
		}

		[Fact]
		public void CreateAnAllianceFromTheJoinWindow()
		{
			Boot.Start();
			SAlliance a = Create("Wolves", "WLF");
			Assert.Equal("WLF", a.Acronym);
			Assert.Equal(Game.Instance.User.Id, a.LeaderId);
			// The founder leads the alliance at rank 5, and a modal reports the gold notice.
			Assert.Equal(5, Game.Instance.User.AllianceRank);
			Assert.Contains("messageLabel: Notice100Gold", Show("generalModal"));
			OpenAlliance();
			Assert.Contains("allianceName: <WLF>Wolves", Show("allianceProfile"));
			Assert.Contains("allianceLeader: " + Game.Instance.User.Name, Show("allianceProfile"));
		}

		[Fact]
		public void TheCreateFormRefusesEmptyFieldsAndTakenNames()
		{
			Boot.Start();
			using Device bob = new Device();
			Found(bob, "Wolves");
			OpenAlliance();
			Boot.Type("Create Alliance/allianceName", "Bears");
			Tap("Create Alliance/Create Button");
			// An empty acronym beside a free name is caught by a modal before anything is sent.
			Boot.Shows("generalModal", "messageLabel: " + ScriptLocalization.FieldIsEmpty);
			// "wolves" differs from bob's "Wolves" only in case, and it is still reported as
			// taken.
			Boot.Type("Create Alliance/allianceName", "wolves");
			Boot.Type("Create Alliance/allianceAcronym", "BRS");
			Boot.Shows("Create Alliance", "allianceNameFeedback: [D8004CFF]" + ScriptLocalization.AllianceNameTaken);
			Boot.Type("Create Alliance/allianceAcronym", "AB");
			Boot.Shows("Create Alliance", "allianceAcronymFeedback: [D8004CFF]" + ScriptLocalization.TextTooShort);
			Tap("Create Alliance/Create Button");
			// A four-letter acronym beside a free name is refused too.
			Boot.Type("Create Alliance/allianceName", "Bears");
			Boot.Type("Create Alliance/allianceAcronym", "BRSX");
			UICreateAlliance form = (UICreateAlliance)Host.Commands.Live(typeof(UICreateAlliance));
			Assert.True(PlayerLoop.RunUntil(() => form.allianceNameFeedbackSprite.spriteName == "mark_check", 10));
			Boot.Shows("Create Alliance", "allianceAcronymFeedback: [D8004CFF]" + ScriptLocalization.TextTooLong);
			Tap("Create Alliance/Create Button");
			// In the end exactly one createAlliance request is on record, and the player is still
			// outside any alliance.
			Assert.Equal(1, Requests("city.allianceHandler.createAlliance"));
			Assert.False(Game.Instance.User.IsInAlliance);
		}

		[Fact]
		public void FindAnAllianceAndJoinItFromItsRow()
		{
			Boot.Start();
			using Device bob = new Device(), carl = new Device();
			Found(bob, "Bears");
			int cats = Found(carl, "Cats");
			// The gold is read before the join so the 100 gold the join pays can be checked.
			long gold = Me.Gold;
			OpenAlliance();
			string list = Show("joinAllianceTab/grid");
			Assert.Contains("<BEA>Bears", list);
			Assert.Contains("<CAT>Cats", list);
			// A two-letter search is refused, and no getByName request goes out; three letters are
			// accepted.
			Boot.Type("Search/inputBox", "ca");
			Boot.Refused("Search/searchButton");
			Assert.Equal(0, Requests("city.allianceHandler.getByName"));
			Boot.Type("Search/inputBox", "cat");
			Tap("Search/searchButton");
			list = Show("joinAllianceTab/grid");
			Assert.DoesNotContain("Bears", list);
			Tap("allianceRowPrefab(Clone)/joinButton");
			Assert.True(PlayerLoop.RunUntil(() => Game.Instance.User.AllianceId == cats, 10));
			lock (Boot.Server.Sync)
			{
				Assert.Contains(Me.Id, Boot.Server.State.Alliance(cats).Members);
				// The server holds the player as a member, and the player's gold has gone up by
				// exactly 100.
				Assert.Equal(gold + 100, Me.Gold);
			}
			// The alliance's gift level comes with the join.
			OpenAlliance();
			Assert.Contains("allianceGiftLevel: GiftLevel: 1", Show("allianceProfile"));
		}

		// The HUD's mail button, then a tap on the inbox row of the newest conversation.
		static void OpenNewestConversation()
		{
			UIInbox inbox = GameManager.Instance.uiScripts.uiInbox;
			// The conversation count before the tap, to tell a newly arrived conversation from
			// ones already there.
			int count = inbox.conversations.Count;
			Tap("Mail Button");
			// && binds tighter than ||: with no conversations before, only a new one ends the
			// wait; with some before, the inbox being open is enough as well.
			Assert.True(PlayerLoop.RunUntil(() => inbox.conversations.Count > count || count > 0 && inbox.gameObject.activeInHierarchy, 10));
			// The newest row is taken as the greatest "conversation_" name in string order, among
			// the grid's children.
			string row = inbox.messageGameObject.grid.transform.Cast<Transform>().Select(t => t.name).Where(n => n.StartsWith("conversation_")).Max();
			Tap(inbox.messageGameObject.grid.name + "/" + row);
		}

		[Fact]
		public void ApplyToAClosedAllianceAndAnswerInvitations()
		{
			Boot.Start();
			using Device bob = new Device(), carl = new Device();
			// bears takes applications ("join") and cats is "closed"; the apply tap ends in bears'
			// applications.
			int bears = Found(bob, "Bears", "join");
			int cats = Found(carl, "Cats", "closed");
			OpenAlliance();
			Tap("allianceRowPrefab(Clone)/applyButton");
			Assert.Contains(Me.Id, Alliance(bears).Applications);
			Assert.False(Game.Instance.User.IsInAlliance);

			// carl invites the player straight through the server, which brings an invitation
			// conversation to the inbox.
			carl.Request("city.allianceHandler.allianceManagement", new JsonObject { ["action"] = "invite", ["userId"] = Me.Id });
			OpenNewestConversation();
			// The invitation, its only message, is marked read as it shows.
			Assert.True(PlayerLoop.RunUntil(() => Boot.Server.Requests.Any(r => r.Route == "city.messagesHandler.readConversation"), 10));
			Tap("invitationButtonsArea/Reject");
			// Rejecting removes the player from cats' invite list; accepting bob's invitation
			// later makes the player a member of bears.
			Assert.DoesNotContain(Me.Id, Alliance(cats).Invites);
			bob.Request("city.allianceHandler.allianceManagement", new JsonObject { ["action"] = "invite", ["userId"] = Me.Id });
			OpenNewestConversation();
			Tap("invitationButtonsArea/Accept");
			Assert.True(PlayerLoop.RunUntil(() => Game.Instance.User.AllianceId == bears, 10));
		}

		[Fact]
		public void ApplyingToAFullListIsRefused()
		{
			Boot.Start();
			using Device bob = new Device();
			int bears = Found(bob, "Bears", "join");
			// Fifty made-up applicant ids, 10000 to 10049, fill the application list before the
			// player applies.
			lock (Boot.Server.Sync)
				Boot.Server.State.Alliance(bears).Applications.AddRange(Enumerable.Range(10000, 50));
			OpenAlliance();
			Tap("allianceRowPrefab(Clone)/applyButton");
			Assert.True(PlayerLoop.RunUntil(() => Show("_UINotification").Contains(ScriptLocalization.AllianceApplicationListFullErrorText), 10));
			// The apply is refused with a notification, and the player's id never enters the list.
			Assert.DoesNotContain(Me.Id, Alliance(bears).Applications);
		}

		// Another player's castle on the map, dx tiles east of the player's.
		static void Neighbour(Device device, int dx)
		{
			lock (Boot.Server.Sync)
			{
				device.Player.X = Me.X + dx;
				device.Player.Y = Me.Y;
			}
		}

		[Fact]
		public void OfficersInvitePlayersAndHandleApplicationsAndInvites()
		{
			Boot.Start();
			SAlliance a = Create("Wolves", "WLF");
			using Device ann = new Device(), ben = new Device(), cid = new Device(), dan = new Device();
			// cid lives two tiles east and dan two tiles west, so the kingdom map can reach both
			// castles from the player's.
			Neighbour(cid, 2);
			Neighbour(dan, -2);
			MapTests.OpenKingdom();
			foreach (Device invited in new[] { cid, dan }) {
				MapTests.Tap(invited.Player.X, invited.Player.Y);
				Tap("twoButtonsContainer/Invite");
			}
			// Invites from map taps are kept in the order they were sent: cid first, then dan.
			Assert.Equal(new[] { cid.Id, dan.Id }, Alliance(a.Id).Invites);
			foreach (Device applicant in new[] { ann, ben })
				applicant.Request("city.allianceHandler.playerManagement", new JsonObject { ["action"] = "apply", ["allianceId"] = a.Id });
			OpenAlliance();
			Tap("allianceProfile/manageAllianceButton");
			Tap("Manage Alliance/applicants");
			string rows = Boot.Shows("uiAllianceInvites/grid", "LordOfPlayerName: " + ben.Player.Name);
			Assert.Contains("LordOfPlayerName: " + ann.Player.Name, rows);
			// The applicant's row shows the coordinates as X modulo 512 and Y modulo 1024.
			Assert.Contains("KingdomCoord: X: " + ann.Player.X % 512 + " Y: " + ann.Player.Y % 1024, rows);
			Tap(InviteRow(ann.Id).inviteButton);
			// Accepting ann's application makes her a member; rejecting ben's empties the list and
			// leaves him outside any alliance.
			Assert.Equal(a.Id, ann.Player.AllianceId);
			Tap(InviteRow(ben.Id).rejectButton);
			Assert.Empty(Alliance(a.Id).Applications);
			Assert.Equal(0, ben.Player.AllianceId);
			// ann, made an officer, sends dan's invite again.
			lock (Boot.Server.Sync)
				ann.Player.AllianceRank = 3;
			ann.Request("city.allianceHandler.allianceManagement", new JsonObject { ["action"] = "invite", ["userId"] = dan.Id });

			// The management windows' Back button is found under their transform and tapped as a
			// component.
			Tap(GameManager.Instance.uiWindows.allianceManagementWindows.transform.Find("Back"));
			Tap("Manage Alliance/sentInvites");
			// A sent invite's row tells who sent it and when it runs out.
			Assert.True(PlayerLoop.RunUntil(() => Show("uiAllianceInvites/grid") is string sent && sent.Contains("invitedByLabel: Invited by " + Game.Instance.User.Name)
				&& sent.Contains("invitedByLabel: Invited by " + ann.Player.Name) && sent.Contains("expiresAtLabel: Expires in: \n6d 23:"), 10));
			// Rejecting cid's row withdraws that invite, while dan's stays: the server and the
			// window both end with dan's invite only.
			Tap(InviteRow(cid.Id).rejectButton);
			Tap(InviteRow(dan.Id).inviteButton);
			Assert.Equal(new[] { dan.Id }, Alliance(a.Id).Invites);
			Assert.Single(Rows<UIAllianceInvitesListItem>(GameManager.Instance.uiScripts.uiAllianceInvites.grid));
		}

		static UIAllianceInvitesListItem InviteRow(int id) =>
			Rows<UIAllianceInvitesListItem>(GameManager.Instance.uiScripts.uiAllianceInvites.grid).Single(r => r.Id == id);

		// The profile's members button, then the manage button of that member's row.
		static void ManageMember(int userId)
		{
			OpenAlliance();
			Tap("menuHolderGrid/Members");
			UIMembersView view = GameManager.Instance.uiScripts.uiMembersView;
			// ?. passes over rows that have no member, and the wait lasts until the member's row
			// is there before its button is tapped.
			Tap(RowsShown<UIMemberStatsItem>(view.grid, rows => rows.Any(r => r.allianceMember?.UserId == userId)).Single(r => r.allianceMember?.UserId == userId).button);
		}

		[Fact]
		public void ManageMembersPromoteKickAndTransferLeadership()
		{
			Boot.Start();
			SAlliance a = Create("Wolves", "WLF");
			using Device bob = new Device(), carl = new Device();
			Join(bob, a.Id);
			Join(carl, a.Id);
			OpenAlliance();
			Tap("menuHolderGrid/Members");
			string list = Boot.Shows("uiMembersView/grid", "nameLabel: " + carl.Player.Name);
			Assert.Contains("nameLabel: " + bob.Player.Name, list);
			// A member who joined without a promotion is shown with "Rank 1 - " before the name.
			Assert.Contains("nameLabel: Rank 1 - ", list);
			// The members by power; the members to reinforce, whose row's button opens the reinforcement modal.
			OpenAlliance();
			Tap("menuHolderGrid/Member Stats");
			Boot.Shows("Member Stats/grid", "nameLabel: " + carl.Player.Name);
			OpenAlliance();
			Tap("menuHolderGrid/Reinforce");
			UIMemberReinforceView reinforce = GameManager.Instance.uiWindows.allianceMembersViews.GetComponent<UIMemberManager>().ReinforceView.GetComponent<UIMemberReinforceView>();
			Tap(RowsShown<UIMemberStatsItem>(reinforce.grid, rows => rows.Any(r => r.allianceMember?.UserId == bob.Id)).Single(r => r.allianceMember?.UserId == bob.Id).button);
			// The reinforce list's row button opens the reinforcement status modal.
			Assert.True(GameManager.Instance.uiModals.reinforceStatusModal.gameObject.activeSelf);

			ManageMember(bob.Id);
			Tap("manageAllianceMemberModal/promoteOrDemoteButton");
			Tap("changeAllianceUserRankModal/Rank 3");
			Tap("changeAllianceUserRankModal/Set Rank");
			Assert.Equal(3, bob.Player.AllianceRank);
			Boot.Shows("uiMembersView/grid", "nameLabel: Rank 3 - ");

			ManageMember(carl.Id);
			Tap("manageAllianceMemberModal/kickButton");
			Tap("generalModalWithConfirmation/okButton");
			Assert.Equal(0, carl.Player.AllianceId);

			ManageMember(bob.Id);
			Tap("manageAllianceMemberModal/transferLeadership");
			Tap("generalModalWithConfirmation/okButton");
			Assert.Equal(bob.Id, Alliance(a.Id).LeaderId);
			// After the transfer, bob leads the alliance, and the old leader drops to rank 4.
			Assert.Equal(4, Game.Instance.User.AllianceRank);
		}

		[Fact]
		public void ARankMustBeChosenBeforeSettingIt()
		{
			Boot.Start();
			SAlliance a = Create("Wolves", "WLF");
			using Device bob = new Device();
			Join(bob, a.Id);
			ManageMember(bob.Id);
			Tap("manageAllianceMemberModal/promoteOrDemoteButton");
			// Set Rank tapped with no rank chosen shows a modal and sends no setUserRank request.
			Tap("changeAllianceUserRankModal/Set Rank");
			Assert.Contains("subTitleLabel: " + ScriptLocalization.PleaseSelectNewRankFirst, Show("generalModal"));
			Assert.Equal(0, Requests("city.allianceHandler.setUserRank"));
		}

		[Fact]
		public void ProfileRecruitmentAndFlagOfTheAlliance()
		{
			Boot.Start();
			SAlliance a = Create("Wolves", "WLF");
			OpenAlliance();
			Assert.Contains("members: 1", Show("allianceProfile"));
			Tap("allianceProfile/manageAllianceButton");
			Tap("Manage Alliance/allianceRecruitment");
			Tap("Recruitment/Closed");
			// Each recruitment tab sets the server's alliance status: "closed", then "join".
			Assert.Equal("closed", Alliance(a.Id).Status);
			Tap("Recruitment/Join");
			Assert.Equal("join", Alliance(a.Id).Status);

			OpenAlliance();
			Tap("allianceProfile/countryFlagButton");
			Tap("grid/Germany");
			// The flag tap reaches the server as country code "DE", and the profile's flag sprite
			// then reads "DE".
			Assert.True(PlayerLoop.RunUntil(() => Alliance(a.Id).CountryCode == "DE", 10));
			Assert.Equal("DE", ((UIAllianceProfile)Host.Commands.Live(typeof(UIAllianceProfile))).countryFlag.spriteName);

			Tap("menuHolderGrid/Mail All");
			Assert.True(GameManager.Instance.uiScripts.uiCompose.gameObject.activeInHierarchy);
		}

		[Fact]
		public void OnlyTheLeaderChangesTheFlagAndOfficersManage()
		{
			Boot.Start();
			using Device bob = new Device();
			int bears = Found(bob, "Bears");
			OpenAlliance();
			// Joining bob's open alliance makes the player a plain member, not its leader.
			Tap("allianceRowPrefab(Clone)/joinButton");
			OpenAlliance();
			UIAllianceProfile profile = (UIAllianceProfile)Host.Commands.Live(typeof(UIAllianceProfile));
			Assert.False(profile.countryFlagButton.isEnabled);
			Assert.False(profile.manageAllianceButton.gameObject.activeSelf);
			// For a plain member the flag button is disabled and refuses the tap, so the flag
			// window never opens, and the manage button is hidden.
			Boot.Refused("allianceProfile/countryFlagButton");
			Assert.False(GameManager.Instance.uiComponentsSpecific.changeCountryFlag.gameObject.activeSelf);
		}

		[Fact]
		public void LeaveTheAllianceFromTheProfile()
		{
			Boot.Start();
			SAlliance a = Create("Wolves", "WLF");
			using Device bob = new Device();
			Join(bob, a.Id);
			OpenAlliance();
			Tap("menuHolderGrid/Leave");
			Assert.False(Game.Instance.User.IsInAlliance);
			Assert.DoesNotContain(Me.Id, Alliance(a.Id).Members);
			// Leadership passes to bob, the only member left after the founder leaves.
			Assert.Equal(bob.Id, Alliance(a.Id).LeaderId);
			Assert.True(PlayerLoop.RunUntil(() => Show("_UINotification").Contains("description: " + ScriptLocalization.LeaveAllianceSuccess), 10));
			OpenAlliance();
			// Outside an alliance, the alliance button opens the join window again.
			Assert.True(GameManager.Instance.uiWindows.joinAlliance.gameObject.activeSelf);
		}

		[Fact]
		public void TheWonderKingCannotLeave()
		{
			Boot.Start();
			Create("Wolves", "WLF");
			lock (Boot.Server.Sync)
				Boot.Server.Kings[Me.K] = Me;
			OpenAlliance();
			Tap("menuHolderGrid/Leave");
			Assert.True(Game.Instance.User.IsInAlliance);
			Assert.True(PlayerLoop.RunUntil(() => Show("_UINotification").Contains(ScriptLocalization.ErrorWonderKingCannotLeaveAlliance), 10));
		}

		[Fact]
		public void OpenClearAndCollectAllianceGifts()
		{
			Boot.Start();
			SAlliance a = Create("Wolves", "WLF");
			using Device bob = new Device();
			Join(bob, a.Id);
			lock (Boot.Server.Sync)
			{
				// The alliance holds 90 gift points before bob's two gifts arrive.
				a.GiftPoints = 90;
				Boot.Server.GiveAllianceGift(bob.Player, 1);
				Boot.Server.GiveAllianceGift(bob.Player, 2);
			}
			Assert.True(PlayerLoop.RunUntil(() => Game.Instance.PlayerAllianceGifts.Count == 2, 10));
			// The first gift's points raise the gift level: every member has the report.
			Assert.True(PlayerLoop.RunUntil(() => Game.Instance.UnreadReports == 1 && Game.Instance.AllianceGiftLevel == 2, 10));
			lock (Boot.Server.Sync)
				Assert.Equal(2, (int)Me.Reports.Single(r => (string)r["type"] == "allianceGiftLevel")["details"]["level"]);
			OpenAlliance();
			Tap("menuHolderGrid/Gifts");
			UIAllianceGifts window = GameManager.Instance.uiScripts.uiAllianceGifts;
			UIAllianceGift[] gifts = RowsShown<UIAllianceGift>(window.grid, rows => rows.Length == 2);
			// Both gifts are listed with their points; the order is sorted as text because the
			// rows may show in any order.
			Assert.Equal(new[] { "10 Gift Points", "20 Gift Points" }, gifts.Select(g => g.giftPoints.text).OrderBy(t => t));
			int items = Me.Item("1");
			Tap(gifts[0].openGiftButton);
			Assert.False(gifts[0].isAvailable);
			// Opening a gift takes the row out of the available ones and adds one of item "1".
			Assert.Equal(items + 1, Me.Item("1"));
			string opened = gifts[0].giftPoints.text;
			Tap("uiAllianceGifts/Collect All");
			Assert.True(gifts[1].isAvailable);
			// Without an active VIP level, Collect All leaves the other gift unopened and sends no
			// collectAllGifts request.
			Assert.Equal(0, Requests("city.allianceHandler.collectAllGifts"));

			// After a restart the opened gift shows its reward; at VIP 4, active, Collect All opens the other one.
			lock (Boot.Server.Sync) {
				Me.VipLevel = 4;
				// VIP 4 with an expiry a day ahead counts as active; the relaunch makes the client
				// load that state again.
				Me.VipExpire = DateTime.UtcNow.AddDays(1);
			}
			Boot.Relaunch();
			OpenAlliance();
			Tap("menuHolderGrid/Gifts");
			window = GameManager.Instance.uiScripts.uiAllianceGifts;
			UIAllianceGift row = RowsShown<UIAllianceGift>(window.grid, rows => rows.Length == 2).Single(g => g.giftPoints.text == opened);
			// After the restart, the opened gift's row names its reward, the title of item "1".
			Assert.Equal(Game.Instance.Items.GetItem("1").GetTitle(), row.giftRewards.text);
			Tap(row.clearGiftButton);
			// Clearing the opened gift removes it from both the window and the server's gift list.
			Assert.Single(Rows<UIAllianceGift>(window.grid));
			lock (Boot.Server.Sync)
				Assert.Single(Me.AllianceGifts);
			Tap("uiAllianceGifts/Collect All");
			Assert.True(PlayerLoop.RunUntil(() => Me.Item("1") == items + 2, 10));
		}

		[Fact]
		public void BuyFromTheAllianceStoreWithLoyaltyPoints()
		{
			Boot.Start();
			Create("Wolves", "WLF");
			lock (Boot.Server.Sync)
			{
				Me.AlliancePoints = 300;
				// Refresh pushes the new points to the client, which the wait below needs before
				// the store is opened.
				Boot.Server.Refresh(Me, "alliancePoints");
			}
			Assert.True(PlayerLoop.RunUntil(() => Game.Instance.AlliancePoints == 300, 10));
			OpenAlliance();
			Tap("menuHolderGrid/Store");
			UIAllianceStore store = GameObject.Find("Alliance Store").GetComponent<UIAllianceStore>();
			UIMoreItemsSlider slider = GameManager.Instance.uiScripts.uiBuyUserItemOverlay.moreItemsSlider;
			int[] had = { Me.Item("1"), Me.Item("2") };
			foreach (string cost in new[] { "50", "200" }) {
				Tap(Rows<UIAllianceStoreItem>(store.grid).Single(r => r.cost.text == cost));
				Tap(slider.getItemButton);
			}
			// Buying the 50 and the 200 items costs 250 of the 300 points, leaving 50, and adds
			// one of each item.
			Assert.Equal(50, Game.Instance.AlliancePoints);
			Assert.Equal(new[] { had[0] + 1, had[1] + 1 }, new[] { Me.Item("1"), Me.Item("2") });
			Assert.Contains("AlliancePoints: [b]50[/b]", Show("Alliance Store"));

			UIAllianceStoreItem dear = Rows<UIAllianceStoreItem>(store.grid).Single(r => r.cost.text == "300");
			// At 50 points the 300-cost item shows its cost in red, its get-item button refuses
			// the tap, and only the two earlier purchase requests are on record.
			Assert.Equal(Color.red, dear.cost.color);
			Tap(dear);
			Boot.Refused("uiBuyUserItemOverlay/More Items Slider/getItemButton");
			Assert.Equal(2, Requests("city.storeItemsHandler.purchaseItem"));
		}

		[Fact]
		public void TradingNeedsAMarketplace()
		{
			Boot.Start();
			Create("Wolves", "WLF");
			OpenAlliance();
			Tap("menuHolderGrid/Trade");
			Assert.True(PlayerLoop.RunUntil(() => Show("_UINotification").Contains("title: " + ScriptLocalization.NoTradeHouseTitle), 10));
			// Without a marketplace the notification shows, and the building details window stays
			// closed.
			Assert.False(GameManager.Instance.uiWindows.buildingDetails.gameObject.activeSelf);
		}

		[Fact]
		public void HelpAllianceMembersFromTheHelpRequests()
		{
			Boot.Start(1);
			SAlliance a = Create("Wolves", "WLF");
			using Device bob = new Device(), carl = new Device();
			foreach (Device member in new[] { bob, carl }) {
				Join(member, a.Id);
				// Each member starts an upgrade and asks for help with it, which makes the
				// help-all button appear for the player.
				member.Request("city.cityHandler.startUpgrade", new JsonObject { ["tile_id"] = 3, ["type_id"] = 5, ["slot"] = 1 });
				member.Request("city.cityHandler.requestHelp", new JsonObject { ["type"] = "upgrade" });
			}
			Assert.True(PlayerLoop.RunUntil(() => GameManager.Instance.uiComponents.helpAllButton.activeSelf, 10));
			OpenAlliance();
			Tap("menuHolderGrid/Help");
			UIHelpRequestsView view = GameManager.Instance.uiScripts.uiHelpRequestView;
			Boot.Shows("uiHelpRequestView/grid", "userName: " + bob.Player.Name);
			// The row's detail text names the house at level 4.
			Boot.Shows("uiHelpRequestView/grid", "helpRequestDetailsLabel: " + ScriptLocalization.HelpRequestBuilding.Replace("{Building}", BuildingsTypes.names[BuildingsTypes.HOUSE]).Replace("{Level}", "4"));
			Tap(Rows<UIHelpRequest>(view.grid).Single(r => r.userId == bob.Id).helpButton);
			lock (Boot.Server.Sync)
				Assert.Equal(1, (int)bob.Player.Builders[1].Info["helps_received"]);
			Tap("helpAllButton");
			lock (Boot.Server.Sync)
			{
				Assert.Equal(1, (int)carl.Player.Builders[1].Info["helps_received"]);
				// With both members helped, the player has 20 alliance points, and the help-all
				// button hides once no requests are left.
				Assert.Equal(20, Me.AlliancePoints);
			}
			Assert.False(GameManager.Instance.uiComponents.helpAllButton.activeSelf);
		}

		// J1: the player takes the wonder with a rally; its titles window shows him king; an ally's castle by the wonder
		// tapped, its assign title button, a title's row: the ally holds that title.
		[Fact]
		public void TheKingSeesTheWonderAndGivesATitle()
		{
			Boot.Start();
			using Device bob = RallyTests.Ally();
			lock (Boot.Server.Sync)
				(bob.Player.X, bob.Player.Y) = (770, 512);
			RallyTests.TakeTheWonder();
			MapTests.Tap(768, 512);
			RallyTests.Click("Wonder Tile Details/ownedButtonsHolder/Titles");
			Boot.Shows("Wonder", "kingNameLabel: " + I2.Loc.ScriptLocalization.Get("TheKing") + ": <WLF>" + Game.Instance.User.Name);
			RallyTests.Click("Wonder/Back");
			MapTests.Tap(770, 512);
			RallyTests.Click("kingdomTileDetails/assignTitleButton");
			UIWonderAssignTitles titles = GameManager.Instance.uiWindows.uiWonderAssignTitlesView.GetComponent<UIWonderAssignTitles>();
			Assert.True(PlayerLoop.RunUntil(() => Boot.Parts<UIWonderTitleItem>(titles.grid).Any(), 10));
			UIWonderTitleItem title = Boot.Parts<UIWonderTitleItem>(titles.grid).First();
			RallyTests.Tap(title.assignButton);
			lock (Boot.Server.Sync)
				Assert.Contains(Boot.Server.Titles[1], t => t.Key != 1 && t.Value == bob.Id);
			Assert.True(PlayerLoop.RunUntil(() => Boot.Parts<UIWonderTitleItem>(titles.grid).Any(t => t.assignedPlayerLabel.text == "<WLF>" + bob.Player.Name), 10));
			Boot.Shows("_UINotification", "<WLF> " + bob.Player.Name + " is now");
			// The ally's castle now shows its title, and offers no other.
			RallyTests.Click("Assign Titles/Back");
			MapTests.Tap(770, 512);
			int given;
			lock (Boot.Server.Sync)
				given = Boot.Server.Titles[1].Single(t => t.Value == bob.Id).Key;
			Boot.Shows("kingdomTileDetails", "wonderTitleLabel: " + I2.Loc.ScriptLocalization.Get("The" + (WonderTitleKind)given).ToUpper());
			// Holding a title, bob's castle no longer offers the assign title button.
			Assert.False(GameManager.Instance.uiModals.kingdomTileDetails.GetComponent<KingdomTileDetailsWindow>().assignTitleButton.gameObject.activeSelf);
		}
	}
}
