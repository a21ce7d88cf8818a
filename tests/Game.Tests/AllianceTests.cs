// Jobs G1-G8 and J1: alliances (create, join, officers, members, profile, leave, gifts, store) and the wonder's titles.
using System;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Net.Sockets;
using System.Text.Json.Nodes;
using SPlayer = GameServer.Player;
using SAlliance = GameServer.Alliance;
using UnityEngine;
using Xunit;

namespace ClientTests
{
	public class AllianceTests
	{
		// A window of the alliance screens as its prefab would bring it: the component on an active object.
		static T Window<T>() where T : MonoBehaviour => new GameObject(typeof(T).Name).AddComponent<T>();

		// The rows a list window added under its grid (the grid's placeholder object stays inactive here).
		static T[] Rows<T>(Component grid) where T : Component =>
			grid.GetComponentsInChildren<T>(true).Where(c => c.gameObject != grid.gameObject && c.gameObject.activeSelf).ToArray();

		static SPlayer Me => Boot.Server.State.Find(Game.Instance.User.Id);

		static JsonObject CreateAlliance(Device device, string name) => device.Request("city.allianceHandler.createAlliance", new JsonObject { ["name"] = name, ["acronym"] = name.Substring(0, 3).ToUpper() });

		static void JoinAlliance(Device device, int allianceId) => device.Request("city.allianceHandler.join", new JsonObject { ["id"] = allianceId });

		static SAlliance Create(string name, string acronym)
		{
			UICreateAlliance form = Window<UICreateAlliance>();
			form.allianceName.text = name;
			form.AllianceNameChanged();
			form.allianceAcronym.text = acronym;
			form.AllianceAcronymChanged();
			PlayerLoop.Run(1f);
			form.Submit();
			PlayerLoop.RunUntil(() => Game.Instance.User.IsInAlliance, 5);
			lock (Boot.Server.Sync)
				return Boot.Server.State.Alliance(Me.AllianceId);
		}

		[Fact]
		public void CreateAnAlliance()
		{
			Boot.Start();
			SAlliance a = Create("Wolves", "WLF");
			Assert.NotNull(a);
			Assert.Equal("WLF", a.Acronym);
			Assert.Equal(Game.Instance.User.Id, a.LeaderId);
			Assert.Equal(a.Id, Game.Instance.User.AllianceId);
			Assert.Equal(5, Game.Instance.User.AllianceRank);
		}

		[Fact]
		public void TakenNamesAreRefusedBeforeSubmitting()
		{
			Boot.Start();
			using Device bob = new Device();
			CreateAlliance(bob, "Wolves");
			UICreateAlliance form = Window<UICreateAlliance>();
			form.allianceName.text = "wolves";
			form.AllianceNameChanged();
			PlayerLoop.Run(1f);
			Assert.Equal("[D8004CFF]" + I2.Loc.ScriptLocalization.AllianceNameTaken, form.allianceNameFeedback.text);
			form.allianceAcronym.text = "AB";
			form.AllianceAcronymChanged();
			PlayerLoop.Run(1f);
			Assert.Equal("[D8004CFF]" + I2.Loc.ScriptLocalization.TextTooShort, form.allianceAcronymFeedback.text);
			form.Submit();
			PlayerLoop.Run(0.5f);
			Assert.Single(Boot.Server.Requests, r => r.Route == "city.allianceHandler.createAlliance");
		}

		[Fact]
		public void FindAndJoinAnOpenAlliance()
		{
			Boot.Start();
			using Device bob = new Device();
			CreateAlliance(bob, "Bears");
			SPlayer leader = bob.Player;
			long gold = Me.Gold;
			Window<UIJoinAllianceTab>();
			PlayerLoop.RunUntil(() => Game.Instance.Alliances != null && Game.Instance.Alliances.Count > 0, 5);
			Assert.Equal("Bears", Game.Instance.Alliances.Single().Name);
			UIJoinAllianceItem row = Window<UIJoinAllianceItem>();
			row.allianceID = leader.AllianceId;
			row.JoinAlliance();
			Assert.True(PlayerLoop.RunUntil(() => Game.Instance.User.AllianceId == leader.AllianceId, 5));
			lock (Boot.Server.Sync)
			{
				Assert.Contains(Me.Id, Boot.Server.State.Alliance(leader.AllianceId).Members);
				Assert.Equal(gold + 100, Me.Gold);
			}
		}

		[Fact]
		public void ApplyToAClosedAllianceAndAnswerAnInvitation()
		{
			Boot.Start();
			using Device bob = new Device();
			CreateAlliance(bob, "Bears");
			SPlayer leader = bob.Player;
			bob.Request("city.allianceHandler.setStatus", new JsonObject { ["status"] = "join" });
			UIJoinAllianceItem row = Window<UIJoinAllianceItem>();
			row.allianceID = leader.AllianceId;
			row.ApplyToAlliance();
			PlayerLoop.Run(0.5f);
			lock (Boot.Server.Sync)
				Assert.Contains(Me.Id, Boot.Server.State.Alliance(leader.AllianceId).Applications);
			Assert.False(Game.Instance.User.IsInAlliance);

			bob.Request("city.allianceHandler.allianceManagement", new JsonObject { ["action"] = "invite", ["userId"] = Me.Id });
			GameManager.Instance.OpenMail();
			UIInbox inbox = GameManager.Instance.uiScripts.uiInbox;
			Assert.True(PlayerLoop.RunUntil(() => inbox.conversations.Count == 1, 5));
			inbox.GetConversation(inbox.conversations[0].Id);
			GameManager.Instance.uiScripts.uiConversation.AcceptAllianceInvite();
			Assert.True(PlayerLoop.RunUntil(() => Game.Instance.User.AllianceId == leader.AllianceId, 5));
		}

		[Fact]
		public void OfficersInviteAndHandleApplications()
		{
			Boot.Start();
			SAlliance a = Create("Wolves", "WLF");
			using Device friend = new Device(), applicant = new Device();
			UIUserMenu menu = GameManager.Instance.uiWindows.userMenuOverlay.GetComponent<UIUserMenu>();
			menu.ShowUserMenu(1, "", friend.Player.Name, friend.Id);
			menu.InviteInAlliance();
			PlayerLoop.Run(0.5f);
			lock (Boot.Server.Sync)
				Assert.Contains(friend.Id, a.Invites);
			applicant.Request("city.allianceHandler.playerManagement", new JsonObject { ["action"] = "apply", ["allianceId"] = a.Id });

			UIManageAllianceWindow manage = Window<UIManageAllianceWindow>();
			manage.allianceInvitesWindow = GameManager.Instance.uiScripts.uiAllianceInvites.gameObject;
			EventDelegate.Add(manage.sentInvites.onClick, manage.OpenSentInvitesWindow);
			EventDelegate.Add(manage.applicants.onClick, manage.OpenApplicantsWindow);
			UIManageAllianceInvitesWindow list = GameManager.Instance.uiScripts.uiAllianceInvites;
			UICamera.Notify(manage.sentInvites.gameObject, "OnClick", null);
			PlayerLoop.Run(0.5f);
			UIAllianceInvitesListItem invite = Rows<UIAllianceInvitesListItem>(list.grid).Single();
			Assert.Equal(friend.Id, invite.Id);
			UICamera.Notify(invite.rejectButton.gameObject, "OnClick", null);
			PlayerLoop.Run(0.5f);
			lock (Boot.Server.Sync)
				Assert.Empty(a.Invites);

			UICamera.Notify(manage.applicants.gameObject, "OnClick", null);
			PlayerLoop.Run(0.5f);
			UIAllianceInvitesListItem application = Rows<UIAllianceInvitesListItem>(list.grid).Single();
			Assert.Equal(applicant.Id, application.Id);
			UICamera.Notify(application.inviteButton.gameObject, "OnClick", null);
			PlayerLoop.Run(0.5f);
			lock (Boot.Server.Sync)
				Assert.Equal(a.Id, applicant.Player.AllianceId);
		}

		[Fact]
		public void ManageMembersPromoteTransferAndKick()
		{
			Boot.Start();
			SAlliance a = Create("Wolves", "WLF");
			using Device bob = new Device(), carl = new Device();
			JoinAlliance(bob, a.Id);
			JoinAlliance(carl, a.Id);
			UIMembersView view = GameManager.Instance.uiScripts.uiMembersView;
			view.gameObject.SetActive(true);
			PlayerLoop.Run(0.5f);
			UIMemberStatsItem[] rows = Rows<UIMemberStatsItem>(view.grid).Where(r => r.allianceMember != null).ToArray();
			Assert.Equal(3, rows.Length);

			Window<UIAllianceProfile>();
			PlayerLoop.Run(0.3f);
			UIManageAllianceMemberModal modal = GameManager.Instance.uiModals.manageAllianceMemberModal;
			UIGeneralModalWithConfirmation confirm = GameManager.Instance.uiModals.generalModalWithConfirmation;
			rows.Single(r => r.allianceMember.UserId == bob.Id).ManageUser();
			modal.PromoteOrDemoteUser();
			UIAllianceChangeUserRankModal rank = GameManager.Instance.uiModals.changeAllianceUserRankModal;
			rank.RankPressed(rank.ranksButtons[2]);
			rank.SetRank();
			PlayerLoop.Run(0.5f);
			lock (Boot.Server.Sync)
				Assert.Equal(3, bob.Player.AllianceRank);

			modal.KickUser();
			UICamera.Notify(confirm.okButton.gameObject, "OnClick", null);
			PlayerLoop.Run(0.5f);
			lock (Boot.Server.Sync)
				Assert.DoesNotContain(bob.Id, a.Members);

			rows.Single(r => r.allianceMember.UserId == carl.Id).ManageUser();
			modal.TransferLeadershipToUser();
			UICamera.Notify(confirm.okButton.gameObject, "OnClick", null);
			PlayerLoop.Run(0.5f);
			lock (Boot.Server.Sync)
				Assert.Equal(carl.Id, a.LeaderId);
			Assert.Equal(4, Game.Instance.User.AllianceRank);
		}

		[Fact]
		public void ProfileShowsTheAllianceAndTheLeaderChangesItsSettings()
		{
			Boot.Start();
			SAlliance a = Create("Wolves", "WLF");
			UIAllianceProfile profile = Window<UIAllianceProfile>();
			PlayerLoop.Run(0.5f);
			Assert.Equal("<WLF>Wolves", profile.allianceName.text);
			Assert.Equal(Game.Instance.User.Name, profile.allianceLeader.text);

			UIAllianceRecruitment recruitment = new GameObject("Recruitment").AddComponent<UIAllianceRecruitment>();
			string[] names = { "Open", "Join", "Closed" };
			for (int i = 0; i < 3; i++)
			{
				recruitment.toggles[i].gameObject.name = names[i];
				recruitment.toggles[i].gameObject.SetActive(true);
			}
			PlayerLoop.Run(1.5f);
			UICamera.Notify(recruitment.toggles[2].gameObject, "OnClick", null);
			PlayerLoop.Run(0.5f);
			lock (Boot.Server.Sync)
				Assert.Equal("closed", a.Status);

			UICamera.Notify(profile.countryFlagButton.gameObject, "OnClick", null);
			UICountryFlagSelection flag = new GameObject("DE").AddComponent<UICountryFlagSelection>();
			flag.Set(new CountryInfo { countryCode = "DE", countryName = "Germany" });
			UICamera.Notify(flag.gameObject, "OnClick", null);
			PlayerLoop.Run(0.5f);
			lock (Boot.Server.Sync)
				Assert.Equal("DE", a.CountryCode);
		}

		[Fact]
		public void LeaveTheAlliance()
		{
			Boot.Start();
			SAlliance a = Create("Wolves", "WLF");
			using Device bob = new Device();
			JoinAlliance(bob, a.Id);
			GameManager.Instance.LeaveAlliance();
			Assert.True(PlayerLoop.RunUntil(() => !Game.Instance.User.IsInAlliance, 5));
			lock (Boot.Server.Sync)
			{
				Assert.DoesNotContain(Me.Id, a.Members);
				Assert.Equal(bob.Id, a.LeaderId);
			}
		}

		[Fact]
		public void TheWonderKingCannotLeave()
		{
			Boot.Start();
			Create("Wolves", "WLF");
			lock (Boot.Server.Sync)
				Boot.Server.Kings[Me.K] = Me;
			GameManager.Instance.LeaveAlliance();
			PlayerLoop.Run(0.5f);
			Assert.True(Game.Instance.User.IsInAlliance);
			Assert.True(PlayerLoop.RunUntil(() => Boot.Run("show _UINotification").Contains(I2.Loc.ScriptLocalization.ErrorWonderKingCannotLeaveAlliance), 10));
		}

		[Fact]
		public void OpenAndClearAllianceGifts()
		{
			Boot.Start();
			SAlliance a = Create("Wolves", "WLF");
			lock (Boot.Server.Sync)
			{
				Boot.Server.GiveAllianceGift(Me, 1);
				Boot.Server.GiveAllianceGift(Me, 2);
			}
			Assert.True(PlayerLoop.RunUntil(() => Game.Instance.PlayerAllianceGifts.Count == 2, 5));
			UIAllianceGifts window = GameManager.Instance.uiScripts.uiAllianceGifts;
			window.gameObject.SetActive(true);
			PlayerLoop.Run(0.3f);
			UIAllianceGift[] gifts = Rows<UIAllianceGift>(window.grid);
			Assert.Equal(2, gifts.Length);
			int items = Me.Item("1");
			UICamera.Notify(gifts[0].openGiftButton.gameObject, "OnClick", null);
			PlayerLoop.Run(0.5f);
			Assert.False(gifts[0].isAvailable);
			lock (Boot.Server.Sync)
				Assert.Equal(items + 1, Me.Item("1"));
			UICamera.Notify(window.clearButton.gameObject, "OnClick", null);
			PlayerLoop.Run(0.5f);
			Assert.Single(Game.Instance.PlayerAllianceGifts);
			lock (Boot.Server.Sync)
				Assert.Single(Me.AllianceGifts);
		}

		[Fact]
		public void BuyFromTheAllianceStoreWithLoyaltyPoints()
		{
			Boot.Start();
			Create("Wolves", "WLF");
			lock (Boot.Server.Sync)
			{
				Me.AlliancePoints = 120;
				Boot.Server.Refresh(Me, "alliancePoints");
			}
			Assert.True(PlayerLoop.RunUntil(() => Game.Instance.AlliancePoints == 120, 5));
			UIAllianceStore store = Window<UIAllianceStore>();
			store.grid.gameObject.SetActive(true);
			UIAllianceStoreItem row = Rows<UIAllianceStoreItem>(store.grid).Single(r => r.cost.text == "50");
			int had = Me.Item("1");
			UICamera.Notify(row.gameObject, "OnClick", null);
			PlayerLoop.RunFrame();
			UIMoreItemsSlider slider = GameManager.Instance.uiScripts.uiBuyUserItemOverlay.moreItemsSlider;
			slider.slider.value = 1;
			UICamera.Notify(slider.getItemButton.gameObject, "OnClick", null);
			PlayerLoop.Run(0.5f);
			Assert.Equal(20, Game.Instance.AlliancePoints);
			lock (Boot.Server.Sync)
				Assert.Equal(had + 2, Me.Item("1"));
		}

		// The kingdom view opened with the switch button, then a tap on the tile at x/y (the tile becomes active).
		static WorldTile TapOnMap(int x, int y)
		{
			if (GameManager.inCityView)
			{
				GameManager.Instance.uiComponents.switchViewButton.GetComponent<UISwitchViewButton>().SwitchGameView();
				Assert.True(PlayerLoop.RunUntil(() => !GameManager.inCityView && CellSubscriptionManager.GetSubscribedCellsCount() > 0, 10));
				PlayerLoop.Run(0.3f);
			}
			WorldTile tile = KingdomGridHandler.Instance.GetWorldTile(new Vector2(x, y));
			GameManager.Instance.activeKingdomTile = tile;
			return tile;
		}

		[Fact]
		public void TheKingSeesTheWonderAndGivesATitle()
		{
			Boot.Start();
			using Device bob = new Device();
			lock (Boot.Server.Sync)
			{
				Me.X = 770;
				Me.Y = 512;
				bob.Player.X = 772;
				bob.Player.Y = 512;
				typeof(GameServer.Server).GetMethod("TakeWonder", BindingFlags.NonPublic | BindingFlags.Instance)
					.Invoke(Boot.Server, new object[] { new GameServer.March { Owner = Me, ToX = 768, ToY = 512 } });
			}
			GameManager.Instance.InitGame(null, true);
			Assert.True(Boot.InCity());
			Assert.Contains(Game.Instance.User.MyWonderTitles, t => t.Key == 1 && t.Value == 1);

			TapOnMap(768, 512);
			GameObject details = new GameObject("Wonder Tile Details");
			details.AddComponent<UIPanel>();
			details.AddComponent<WonderTileDetailsWindow>().OpenTitlesView();
			UIWonder wonder = GameManager.Instance.uiWindows.uiWonderView.GetComponent<UIWonder>();
			Assert.True(PlayerLoop.RunUntil(() => wonder.kingNameLabel.text.EndsWith(Game.Instance.User.Name), 5));

			TapOnMap(772, 512);
			GameManager.Instance.uiModals.kingdomTileDetails.GetComponent<KingdomTileDetailsWindow>().AssignTitle();
			UIWonderAssignTitles titles = GameManager.Instance.uiWindows.uiWonderAssignTitlesView.GetComponent<UIWonderAssignTitles>();
			PlayerLoop.Run(0.5f);
			UIWonderTitleItem title = Rows<UIWonderTitleItem>(titles.grid).First();
			UICamera.Notify(title.assignButton.gameObject, "OnClick", null);
			PlayerLoop.Run(0.5f);
			lock (Boot.Server.Sync)
				Assert.Contains(Boot.Server.Titles[1], t => t.Key != 1 && t.Value == bob.Id);
		}
	}
}
