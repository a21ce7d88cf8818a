// The start: the alliance windows of the scene.
using System;
using System.Reflection;
using UnityEngine;

namespace Host
{
	public static partial class Scene
	{
		// The alliance windows, opened from the HUD's alliance button: the join window (its list with the search and
		// the create form), the profile with its menu (members, manage, gifts, store, help, trade, mail all, leave),
		// the member and rank modals, the manage window with its invites and recruitment pages (the flag modal is the
		// social scene's); the invitation buttons of a conversation; the marketplace's member list and the
		// send-resources window with one selector per resource.
		static void Alliance(GameManager gm)
		{
			Transform root = gm.transform;
			ButtonTo(root, "Alliance Button", gm, "LaunchJoinAllianceOrAllianceWindow");

			// The join window shows the alliances' list (a pooled row per alliance) above its search and the create form.
			UIPanel join = gm.uiWindows.joinAlliance;
			UIJoinAllianceTab tab = gm.uiWindows.joinAllianceTab.GetComponent<UIJoinAllianceTab>();
			tab.transform.SetParent(join.transform, false);
			tab.gameObject.SetActive(true);
			tab.grid.gameObject.SetActive(true);
			InfiniteListPopulator list = tab.gameObject.AddComponent<InfiniteListPopulator>();
			list.table = tab.grid.gameObject.AddComponent<UITable>();
			UIJoinAllianceItem row = tab.allianceRowPrefab.GetComponent<UIJoinAllianceItem>();
			InfiniteItemBehavior pooled = row.gameObject.AddComponent<InfiniteItemBehavior>();
			pooled.panel = tab.GetComponent<UIPanel>();
			pooled.listPopulator = list;
			Wired(row.joinButton, row, "JoinAlliance");
			Wired(row.applyButton, row, "ApplyToAlliance");
			list.itemPrefab = row.transform;
			UISearchAlliance search = Child(tab.transform, "Search").AddComponent<UISearchAlliance>();
			search.joinView = tab;
			search.inputBox.gameObject.SetActive(true);
			search.searchButton.gameObject.SetActive(true);
			UICreateAlliance create = Child(join.transform, "Create Alliance").AddComponent<UICreateAlliance>();
			foreach (UILabel text in new[] { create.allianceName, create.allianceAcronym }) {
				UIInput input = text.gameObject.AddComponent<UIInput>();
				input.label = text;
				EventDelegate.Add(input.onChange, new EventDelegate(create, text == create.allianceName ? "AllianceNameChanged" : "AllianceAcronymChanged"));
			}
			ButtonTo(create.transform, "Create Button", create, "Submit");
			UIModalButton closePromo = Child(gm.uiModals.joinAlliancePromo.transform, "Close").AddComponent<UIModalButton>();
			closePromo.mAction = UIModalButton.ModalAction.Hide;
			closePromo.view = gm.uiModals.joinAlliancePromo.gameObject;

			// The profile's menu; its windows open from it.
			UIAllianceProfile profile = gm.uiWindows.allianceProfile.GetComponent<UIAllianceProfile>();
			Transform menu = profile.menuHolderGrid.transform;
			menu.gameObject.SetActive(true);
			profile.countryFlagButton.gameObject.SetActive(true);
			UIMemberManager members = gm.uiWindows.allianceMembersViews.GetComponent<UIMemberManager>();
			WindowButton(ButtonTo(menu, "Members", members, "SetMemberView"), gm.uiWindows.allianceMembersViews);
			GameObject manageWindow = Child(root, "Manage Alliance");
			manageWindow.SetActive(false);
			WindowButton(profile.manageAllianceButton, manageWindow.AddComponent<UIPanel>());
			UIAllianceGifts gifts = gm.uiScripts.uiAllianceGifts;
			WindowButton(ButtonTo(menu, "Gifts", null, null), gifts.GetComponent<UIPanel>());
			GameObject storeWindow = Child(root, "Alliance Store");
			storeWindow.SetActive(false);
			WindowButton(ButtonTo(menu, "Store", null, null), storeWindow.AddComponent<UIPanel>());
			UIHelpRequestsView help = gm.uiScripts.uiHelpRequestView;
			gm.uiWindows.helpRequests = help.GetComponent<UIPanel>();
			WindowButton(ButtonTo(menu, "Help", null, null), gm.uiWindows.helpRequests);
			ButtonTo(menu, "Trade", profile, "TradeResources");
			ButtonTo(menu, "Mail All", profile, "MailAll");
			ButtonTo(menu, "Leave", gm, "LeaveAlliance");
			UISetCountryFlag allianceFlag = profile.countryFlag.gameObject.AddComponent<UISetCountryFlag>();
			allianceFlag.flag = profile.countryFlag;
			allianceFlag.isAlliance = true;

			// The members list: its pages (members, a rank's privileges) are under the view holder; member rows' button
			// manages the member; the rank header rows carry no flag or avatar.
			members.viewHolder.SetActive(true);
			UIMembersView view = gm.uiScripts.uiMembersView;
			view.transform.SetParent(members.viewHolder.transform, false);
			view.GetComponent<UIPanel>();
			members.MemberView = view.gameObject;
			UIAllianceRankDescription ranks = gm.uiWindows.allianceRankPrivileges.GetComponent<UIAllianceRankDescription>();
			ranks.transform.SetParent(members.viewHolder.transform, false);
			members.AllianceRankPrivilegesDescription = ranks.gameObject;
			view.grid.gameObject.SetActive(true);
			UIMemberStatsItem member = view.rowPrefab.GetComponent<UIMemberStatsItem>();
			member.gameObject.AddComponent<UIWidget>();
			Wired(member.button, member, "ManageUser");
			view.lastSeenRowPrefab = view.rowPrefab;
			UIMemberStatsItem header = view.headerPrefab.GetComponent<UIMemberStatsItem>();
			header.gameObject.AddComponent<UIWidget>();
			header.countryFlag = null;
			header.avatar = null;
			// Its other pages, opened from the profile's menu: the members by power, and the members to reinforce (a row's
			// button sends reinforcements to the member's castle).
			UIMembersStats stats = Child(members.viewHolder.transform, "Member Stats").AddComponent<UIMembersStats>();
			UIMemberReinforceView reinforce = Child(members.viewHolder.transform, "Reinforce").AddComponent<UIMemberReinforceView>();
			members.MembersStats = stats.gameObject;
			members.ReinforceView = reinforce.gameObject;
			foreach ((GameObject page, GameObject rowPrefab, GameObject headerPrefab, UIGrid grid) in new[] { (stats.gameObject, stats.rowPrefab, stats.headerPrefab, stats.grid), (reinforce.gameObject, reinforce.rowPrefab, reinforce.headerPrefab, reinforce.grid) }) {
				page.SetActive(false);
				grid.gameObject.SetActive(true);
				rowPrefab.AddComponent<UIWidget>();
				UIMemberStatsItem pageHeader = headerPrefab.AddComponent<UIWidget>().gameObject.AddComponent<UIMemberStatsItem>();
				pageHeader.countryFlag = null;
				pageHeader.avatar = null;
			}
			UIMemberStatsItem reinforceRow = reinforce.rowPrefab.AddComponent<UIMemberStatsItem>();
			reinforceRow.button.gameObject.SetActive(true);
			reinforceRow.buttonLabel.transform.SetParent(reinforceRow.button.transform, false);
			WindowButton(ButtonTo(menu, "Member Stats", members, "SetMemberStatsView"), gm.uiWindows.allianceMembersViews);
			WindowButton(ButtonTo(menu, "Reinforce", members, "SetReinforceView"), gm.uiWindows.allianceMembersViews);
			UIManageAllianceMemberModal manageMember = gm.uiModals.manageAllianceMemberModal;
			Wired(manageMember.goToButton, manageMember, "GoToUser");
			Wired(manageMember.giftButton, manageMember, "GiftUser");
			Wired(manageMember.messageButton, manageMember, "MessageUser");
			Wired(manageMember.promoteOrDemoteButton, manageMember, "PromoteOrDemoteUser");
			Wired(manageMember.kickButton, manageMember, "KickUser");
			Wired(manageMember.transferLeadership, manageMember, "TransferLeadershipToUser");
			UIAllianceChangeUserRankModal rank = gm.uiModals.changeAllianceUserRankModal;
			for (int i = 0; i < rank.ranksButtons.Length; i++) {
				UIButton button = rank.ranksButtons[i];
				button.name = "Rank " + (i + 1);
				button.GetComponent<UIRankDisplay>();
				EventDelegate pressed = new EventDelegate(rank, "RankPressed");
				pressed.parameters[0].value = button;
				EventDelegate.Add(button.onClick, pressed);
			}
			ButtonTo(rank.transform, "Set Rank", rank, "SetRank");

			// The manage window opens its pages in the management windows: the recruitment choices and the
			// invites/applications list.
			UIManageAllianceWindow manage = manageWindow.AddComponent<UIManageAllianceWindow>();
			Labelled(Wired(manage.allianceRecruitment, manage, "OpenAllianceStatusWindow"), "Recruitment");
			Labelled(Wired(manage.applicants, manage, "OpenApplicantsWindow"), "Applicants");
			Labelled(Wired(manage.sentInvites, manage, "OpenSentInvitesWindow"), "Sent Invites");
			Transform pages = gm.uiWindows.allianceManagementWindows.transform;
			manage.subWindowTitle.transform.SetParent(pages, false);
			manage.allianceManagementContent.transform.SetParent(pages, false);
			manage.allianceManagementContent.SetActive(true);
			UIAllianceRecruitment recruitment = Child(manage.allianceManagementContent.transform, "Recruitment").AddComponent<UIAllianceRecruitment>();
			recruitment.gameObject.SetActive(false);
			string[] statuses = { "Open", "Join", "Closed" };
			for (int i = 0; i < recruitment.toggles.Length; i++) {
				recruitment.toggles[i].name = statuses[i];
				recruitment.toggles[i].group = 1;
				recruitment.toggles[i].gameObject.SetActive(true);
				Labelled(recruitment.toggles[i], statuses[i]);
			}
			manage.allianceStatusWindow = recruitment.gameObject;
			UIManageAllianceInvitesWindow invites = gm.uiScripts.uiAllianceInvites;
			invites.transform.SetParent(manage.allianceManagementContent.transform, false);
			manage.allianceInvitesWindow = invites.gameObject;
			invites.grid.gameObject.SetActive(true);
			invites.counterLabel.transform.SetParent(invites.headerContainer.transform, false);
			invites.noInvitesLabel.transform.SetParent(invites.noInvitesContainer.transform, false);
			UIAllianceInvitesListItem invite = invites.inviteListLitem.GetComponent<UIAllianceInvitesListItem>();
			invite.gameObject.AddComponent<UIWidget>();
			invite.inviteButton.gameObject.SetActive(true);
			invite.rejectButton.gameObject.SetActive(true);

			// The gifts window: a row per gift (open, then clear), clear-all and collect-all; the HUD's gifts badge is on.
			gm.uiScripts.uiAllianceGiftsNotify.gameObject.SetActive(true);
			gifts.grid.gameObject.SetActive(true);
			gifts.clearButton.gameObject.SetActive(true);
			ButtonTo(gifts.transform, "Collect All", gifts, "CollectAllGifts");
			UIAllianceGift gift = gifts.giftPrefab.GetComponent<UIAllianceGift>();
			gift.gameObject.AddComponent<UIWidget>();
			gift.openGiftButton.gameObject.SetActive(true);
			gifts.giftInfoPrefab.AddComponent<UIWidget>();

			// The store: a row per item, its tap opens the buy overlay (the one of the item windows).
			UIAllianceStore store = storeWindow.AddComponent<UIAllianceStore>();
			store.buyItemOverlay = gm.uiScripts.uiBuyUserItemOverlay;
			store.grid.gameObject.SetActive(true);
			store.allianceItemPrefab.GetComponent<UIAllianceStoreItem>().allianceStore = store;
			store.allianceItemPrefab.AddComponent<UIButton>();

			// The help requests: a row per request with its help button; the HUD's help-all button helps them all.
			help.grid.gameObject.SetActive(true);
			UIHelpRequest request = help.prefab.GetComponent<UIHelpRequest>();
			request.gameObject.AddComponent<UIWidget>();
			Wired(request.helpButton, request, "HelpUser");
			EventDelegate.Add(gm.uiComponents.helpAllButton.AddComponent<UIButton>().onClick, new EventDelegate(help, "HelpAllUsers"));

			// Each window goes back with its back button.
			foreach (UIPanel window in new[] { join, gm.uiWindows.allianceProfile, gm.uiWindows.allianceMembersViews, manageWindow.GetComponent<UIPanel>(),
				gm.uiWindows.allianceManagementWindows, gifts.GetComponent<UIPanel>(), storeWindow.GetComponent<UIPanel>(), gm.uiWindows.helpRequests })
				Child(window.transform, "Back").AddComponent<UIWindowButton>().action = UIWindowButton.Action.GoBack;

			// A conversation's invitation buttons.
			UIConversation conversation = gm.uiScripts.uiConversation;
			ButtonTo(conversation.invitationButtonsArea.transform, "Accept", conversation, "AcceptAllianceInvite");
			ButtonTo(conversation.invitationButtonsArea.transform, "Reject", conversation, "RejectAllianceInvite");

			// Trade: the marketplace's page of the building window lists the members, a row's button sends resources.
			UIMembersViewMarketplace market = gm.uiScripts.uiBuildingDetails.contentType.marketplace.GetComponent<UIMembersViewMarketplace>();
			market.grid.gameObject.SetActive(true);
			UIMemberStatsItem ally = market.rowPrefab.GetComponent<UIMemberStatsItem>();
			ally.gameObject.AddComponent<UIWidget>();
			ally.button.gameObject.SetActive(true);
			gm.uiWindows.sendResources = gm.uiScripts.uiSendResources.GetComponent<UIPanel>();
			UISendResources send = gm.uiScripts.uiSendResources;
			send.resourceSelectors = new System.Collections.Generic.List<UIResourceSelector>();
			foreach (UIResourceSelector.ResourceTypes type in Enum.GetValues(typeof(UIResourceSelector.ResourceTypes)))
			{
				UIResourceSelector resource = Child(send.transform, type.ToString()).AddComponent<UIResourceSelector>();
				resource.resourceType = type;
				resource.slider = Child(resource.transform, "Slider").AddComponent<UISlider>();
				resource.input.gameObject.SetActive(true);
				foreach (Component part in new Component[] { resource.slider, resource.slider.thumb, resource.slider.backgroundWidget })
					part.gameObject.AddComponent<BoxCollider>();
				send.resourceSelectors.Add(resource);
			}
			send.startMarchButton.gameObject.SetActive(true);
		}

		// A button of a window, on and calling its handler as the prefab wires it.
		static UIButton Wired(UIButton button, MonoBehaviour target, string method)
		{
			button.gameObject.SetActive(true);
			EventDelegate.Add(button.onClick, new EventDelegate(target, method));
			return button;
		}

		// A new button under parent, calling target's method (none: it only opens a window).
		static UIButton ButtonTo(Transform parent, string name, MonoBehaviour target, string method)
		{
			UIButton button = Labelled(Child(parent, name).AddComponent<UIButton>(), name);
			if (target != null)
				EventDelegate.Add(button.onClick, new EventDelegate(target, method));
			return button;
		}

		// A label on the button, with its text.
		static T Labelled<T>(T button, string text) where T : Component
		{
			Child(button.transform, "Label").AddComponent<UILabel>().text = text;
			return button;
		}

		// The button also shows that window, as a window button of the prefab does.
		static void WindowButton(UIButton button, UIPanel window)
		{
			UIWindowButton open = button.gameObject.AddComponent<UIWindowButton>();
			open.window = window;
			open.action = UIWindowButton.Action.Show;
		}
	}
}
