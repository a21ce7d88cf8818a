// The start: the account, connectivity, chat, mail, profile, ranking and friends windows of the scene.
using System;
using System.Reflection;
using UnityEngine;

namespace Host
{
	public static partial class Scene
	{
		// The connection-lost modal and the kicked panel; the account screens; the chat window's chatroom pages (a table
		// in a scroll view each; the alliance page carries UIAllianceChat) and the HUD's chat preview; the mail window's
		// views beside the mail window (a panel with its script each) and their rows; the user menu.
		static void Social(GameManager gm, Transform root)
		{
			Transform prefabs = Root("Social Prefabs", false).transform;
			// The connection-lost modal: its reconnect button (with its label) starts the game again; the kicked
			// panel's try-again button does the same.
			UIConnectionLostModal connectionLost = gm.uiModals.noInternetConnectionModal.AddComponent<UIConnectionLostModal>();
			connectionLost.reconnectButtonLabel.transform.SetParent(connectionLost.reconnectButton.transform, false);
			Wire(connectionLost.reconnectButton.gameObject, connectionLost, "Reconnect");
			OnTap(gm.uiModals.uiKickedFromServer.actualPanel.transform, "Try Again Button", gm.uiModals.uiKickedFromServer, "TryAgain");

			// The account screens: views of the sign-in overlay, and the account window of the options.
			UIAccountOverlay accounts = gm.uiWindows.signInOverlay.GetComponent<UIAccountOverlay>();
			UIAccountSignIn signIn = accounts.signIn.GetComponent<UIAccountSignIn>();
			UINewAccount newAccount = accounts.newAccount.GetComponent<UINewAccount>();
			UIResetPassword reset = accounts.forgotPassword.GetComponent<UIResetPassword>();
			foreach (MonoBehaviour form in new MonoBehaviour[] { signIn, newAccount, reset })
				foreach (FieldInfo field in form.GetType().GetFields())
					if (field.GetValue(form) is UIInput input) {
						input.gameObject.SetActive(true);
						input.label = Child(input.transform, "Label").AddComponent<UILabel>();
					}
			OnTap(accounts.signIn.transform, "Log In Button", signIn, "LogIn");
			OnTap(accounts.signIn.transform, "New Game Button", signIn, "StartNewAccount");
			OnTap(accounts.signIn.transform, "Facebook Button", signIn, "SubmitFacebook");
			OnTap(accounts.signIn.transform, "Google Play Button", signIn, "SubmitGooglePlay");
			OnTap(accounts.signIn.transform, "Forgot Password Button", accounts, "OpenView", accounts.forgotPassword);
			newAccount.termsTogle.gameObject.SetActive(true);
			OnTap(accounts.newAccount.transform, "Submit Button", newAccount, "Submit");
			OnTap(newAccount.validationOverlay.transform, "Continue Button", newAccount, "ContinueGame");
			OnTap(accounts.forgotPassword.transform, "Back Button", accounts, "OpenView", accounts.signIn);
			Wire(reset.actionButton.gameObject, reset, "GoResetAccountPassword");
			Connectivity(gm, prefabs);

			UIChat chat = gm.uiScripts.uiChat;
			gm.uiWindows.chat = chat.GetComponent<UIPanel>();
			chat.messageInput.label = Child(chat.messageInput.transform, "Label").AddComponent<UILabel>();
			chat.messageInput.gameObject.SetActive(true);
			EventDelegate.Add(chat.messageInput.onSubmit, new EventDelegate(chat, "SubmitChatMessage"));
			OnTap(chat.transform, "Send Button", chat, "SubmitChatMessage");
			OnTap(chat.transform, "Close Button", chat, "HidePanel");
			ChatEntry rooms = chat.chatEntry;
			rooms.kingdomChatScrollView = Page(chat.transform, "Kingdom Chat", out rooms.kingdomChatTable);
			rooms.languageChatScrollView = Page(chat.transform, "Language Chat", out rooms.languageChatTable);
			rooms.allianceChatScrollView = Page(chat.transform, "Alliance Chat", out rooms.allianceChatTable);
			rooms.allianceChatScrollView.AddComponent<UIAllianceChat>().messagesTable = rooms.allianceChatTable.GetComponent<UITable>();
			rooms.languageChatScrollView.SetActive(false);
			rooms.allianceChatScrollView.SetActive(false);
			rooms.prefab = Child(prefabs, "chatMessage");
			rooms.prefab.AddComponent<UIWidget>();
			rooms.prefab.AddComponent<UIChatMessage>();
			// The HUD's chat preview: one page per chatroom, side by side in a paged view; a tap opens the chat window. The
			// window's tabs show their page, and the kingdom and language tabs bring their chatroom to the preview's middle.
			UIChatPreview preview = gm.uiScripts.uiChatPreview;
			preview.name = "Chat Preview";
			gm.uiComponents.chatPreview = preview.gameObject;
			preview.gameObject.AddComponent<UIPanel>();
			preview.gameObject.AddComponent<UIScrollView>().movement = UIScrollView.Movement.Horizontal;
			preview.gameObject.AddComponent<NotAnActiveWindow>();
			preview.gameObject.AddComponent<UIWindowButton>().window = gm.uiWindows.chat;
			preview.GetComponent<UIWindowButton>().action = UIWindowButton.Action.Show;
			preview.viewHolder.gameObject.SetActive(true);
			GameObject[] pages = { preview.kingdomChatHolder, preview.allianceChatHolder, preview.languageChatHolder };
			for (int i = 0; i < pages.Length; i++) {
				pages[i].transform.SetParent(preview.viewHolder.transform, false);
				pages[i].transform.localPosition = new Vector3(i * 400f, 0f, 0f);
				pages[i].SetActive(pages[i] != preview.allianceChatHolder);
			}
			Tab(chat.kingdomChatToggle, rooms.kingdomChatScrollView, preview.viewHolder, preview.kingdomChatHolder);
			Tab(chat.allianceChatToggle, rooms.allianceChatScrollView, null, null);
			chat.allianceChatToggle.gameObject.AddComponent<UIButton>();
			Tab(chat.languageChatToggle, rooms.languageChatScrollView, preview.viewHolder, preview.languageChatHolder);
			chat.kingdomChatToggle.startsActive = true;
			// The language page's button opens the list of language chatrooms; its back button goes back to the chat.
			UIChangeLanguageChat languages = View<UIChangeLanguageChat>(root, "Chat Languages", out UIPanel languageList);
			languages.languageGrid.gameObject.SetActive(true);
			languages.languageButtonPrefab = Child(prefabs, "Language");
			languages.languageButtonPrefab.AddComponent<UIWidget>();
			languages.languageButtonPrefab.AddComponent<UIChangeLanguageChatButton>();
			Opens(Child(rooms.languageChatScrollView.transform, "Change Language Button"), languageList);
			Opens(Child(languages.transform, "Back Button"), null, UIWindowButton.Action.GoBack);

			UIMail mail = gm.uiScripts.uiMail;
			gm.uiWindows.mail = mail.GetComponent<UIPanel>();
			mail.mailView.inbox = (gm.uiScripts.uiInbox = View<UIInbox>(root, "Inbox", out gm.uiWindows.inbox)).gameObject;
			mail.mailView.conversation = (gm.uiScripts.uiConversation = View<UIConversation>(root, "Conversation View", out _)).gameObject;
			mail.mailView.compose = (gm.uiScripts.uiCompose = View<UICompose>(root, "Compose", out _)).gameObject;
			mail.mailView.reports = View<UIReports>(root, "Reports", out gm.uiWindows.reports).gameObject;
			mail.mailView.reportDetails = ReportDetails(View<UIReportDetails>(root, "Report Details", out _), prefabs).gameObject;
			gm.uiWindows.messageOverlay = View<UIMessageOverlay>(root, "Message Overlay", out _).GetComponent<UIPanel>();
			// The HUD's mail button opens the mail window; its tabs show the inbox and the reports; its delete button
			// deletes the selected mails.
			gm.uiComponents.unreadMail.name = "Mail Button";
			Wire(gm.uiComponents.unreadMail, gm, "OpenMail");
			// Its badge counts the unread mails, reports and system messages.
			gm.uiComponents.unreadMail.AddComponent<UIUnreadMessages>().unreadMessagesLabel = Child(Child(gm.uiComponents.unreadMail.transform, "Badge").AddComponent<UIWidget>().transform, "Count").AddComponent<UILabel>();
			foreach (UIToggle tab in new[] { mail.mailTab, mail.reportsTab }) {
				tab.gameObject.SetActive(true);
				tab.group = 2;
				Opens(tab.gameObject, tab == mail.mailTab ? gm.uiWindows.inbox : gm.uiWindows.reports);
			}
			mail.deleteMessagesButtonLabel.transform.SetParent(Child(mail.transform, "Delete Button").AddComponent<UIButton>().transform, false);
			// A mail row (and a report row) is a button with its selection check box; system messages have rows of their own.
			UIInbox inbox = gm.uiScripts.uiInbox;
			inbox.messageGameObject.grid.SetActive(true);
			inbox.messageGameObject.prefab = Row<UIInboxMessage>(prefabs, "Mail").gameObject;
			inbox.messageGameObject.systemMessagePrefab = Row<UISystemMessage>(prefabs, "System Mail").gameObject;
			UIReports reports = mail.mailView.reports.GetComponent<UIReports>();
			reports.reportGameObject.grid.SetActive(true);
			GameObject report = Row<UIReportMessage>(prefabs, "Report").gameObject;
			foreach (FieldInfo field in typeof(BattleReportEntry).GetFields())
				if (field.Name.EndsWith("Prefab"))
					field.SetValue(reports.reportGameObject, report);
			// The conversation: its messages, the reply field and send button, and the options drop-down.
			UIConversation conversation = gm.uiScripts.uiConversation;
			conversation.conversationGameObject.prefab = Row<UIConversationMessage>(prefabs, "My Message").gameObject;
			conversation.conversationGameObject.altPrefab = Row<UIConversationMessage>(prefabs, "Their Message").gameObject;
			GameObject messages = conversation.conversationGameObject.grid;
			messages.AddComponent<UIWidget>();
			messages.AddComponent<UITable>();
			messages.SetActive(true);
			conversation.replyInput.gameObject.SetActive(true);
			conversation.replyInput.gameObject.AddComponent<BoxCollider>();
			conversation.replyInput.label = Child(conversation.replyInput.transform, "Label").AddComponent<UILabel>();
			Wire(conversation.sendMessageButton.gameObject, conversation, "SendReply");
			conversation.replyArea.SetActive(true);
			UIMessageOptionsDropDown dropDown = conversation.dropDown;
			foreach (UIButton option in new[] { dropDown.leaveConversationButton, dropDown.deleteMessagesButton, dropDown.blockUserButton, dropDown.unblockUserButton })
				option.transform.SetParent(dropDown.grid.transform, false);
			dropDown.grid.gameObject.SetActive(true);
			dropDown.deleteMessagesButton.gameObject.SetActive(true);
			Child(conversation.transform, "Options Button").AddComponent<UIMessageOptions>().dropDown = dropDown;
			// The mail window and its views go back; the general message modal's close button hides it.
			foreach (GameObject view in new[] { mail.gameObject, mail.mailView.conversation, mail.mailView.compose, mail.mailView.reportDetails, gm.uiWindows.messageOverlay.gameObject })
				Opens(Child(view.transform, "Back Button"), null, UIWindowButton.Action.GoBack);
			ModalButton(gm.uiModals.generalModal.transform, "Close Button", gm.uiModals.generalModal.gameObject, UIModalButton.ModalAction.Hide);
			// The compose window: recipient, subject and body, and its send button.
			UICompose compose = gm.uiScripts.uiCompose;
			foreach (UIInput field in new[] { compose.playerNameInput, compose.subjectInput, compose.messageInput }) {
				field.gameObject.SetActive(true);
				field.label = Child(field.transform, "Label").AddComponent<UILabel>();
			}
			Wire(compose.sendMessageButton.gameObject, compose, "StartConversation");

			// The user menu (a player tapped in chat, mail or a ranking): message, block, unblock, alliance actions.
			UIUserMenu menu = gm.uiScripts.uiUserMenu;
			gm.uiWindows.userMenuOverlay = menu.GetComponent<UIPanel>();
			Wire(menu.blockUserButton.gameObject, menu, "BlockUser");
			Wire(menu.unblockUserButton.gameObject, menu, "UnblockUser");
			Wire(menu.joinAllianceButton.gameObject, menu, "JoinAlliance");
			Wire(menu.applyToAllianceButton.gameObject, menu, "ApplyToAlliance");
			Wire(menu.inviteInAllianceButton.gameObject, menu, "InviteInAlliance");
			OnTap(menu.transform, "Message Button", menu, "ComposeMessage");
			OnTap(menu.transform, "Copy Button", menu, "CopyMessage");
			Opens(Child(menu.transform, "Back Button"), null, UIWindowButton.Action.GoBack);

			Profile(gm, root, prefabs);
			Rankings(gm, root, prefabs);
			Friends(gm, root, prefabs);
		}

		// The More menu's entries for the connectivity options, blocked users and my account (windows of the More
		// window's listing, Scene.Settings); the Facebook and Google Play modals with their views.
		static void Connectivity(GameManager gm, Transform prefabs)
		{
			UIMoreMenu more = gm.uiScripts.uiMoreMenu;
			more.contentGrid.gameObject.SetActive(true);
			MoreWindows windows = gm.uiScripts.uiMoreWindows.windows;
			foreach ((GameObject window, string name) in new[] { (windows.connectivity, "Connectivity"), (windows.blockedUsers, "Blocked Users"), (windows.myAccount, "My Account") })
				OpensMoreWindow(Child(more.contentGrid.transform, name + " Button"), more, window);

			// The connectivity options: connect (the sign-in modal) when signed out, disconnect when signed in.
			UIConnectivityOptions connectivity = windows.connectivity.AddComponent<UIConnectivityOptions>();
			connectivity.facebookOptions.loggedInState.name = "Facebook Signed In";
			connectivity.facebookOptions.loggedOutState.name = "Facebook Signed Out";
			connectivity.facebookOptions.loggedInUserName.transform.SetParent(connectivity.facebookOptions.loggedInState.transform, false);
			connectivity.googlePlayOptions.loggedInState.name = "Google Play Signed In";
			connectivity.googlePlayOptions.loggedOutState.name = "Google Play Signed Out";
			ModalButton(connectivity.facebookOptions.loggedOutState.transform, "Connect Button", gm.uiModals.facebookModal.gameObject);
			OnTap(connectivity.facebookOptions.loggedInState.transform, "Disconnect Button", gm, "DisconnectFacebookAccount");
			ModalButton(connectivity.googlePlayOptions.loggedOutState.transform, "Connect Button", gm.uiModals.GooglePlayModal.gameObject);
			OnTap(connectivity.googlePlayOptions.loggedInState.transform, "Disconnect Button", gm, "DisconnectGooglePlayAccount");
			// The HUD's button that offers the sign-in not yet linked (the client wires its click).
			gm.uiScripts.uiConnectivityButton.gameObject.SetActive(true);

			// The Facebook modal: intro (terms and connect), account chooser and confirmation, each a view of its container.
			UIFacebookModal facebook = gm.uiModals.facebookModal;
			facebook.name = "Facebook Modal";
			UIFacebookConnectModalView facebookViews = facebook.views;
			facebookViews.introView.name = "Intro";
			facebookViews.selectAccountView.name = "Select Account";
			facebookViews.confirmView.name = "Confirm";
			Views(facebook.container, facebookViews);
			Into(facebook.fBIntroView, facebookViews.introView.transform);
			Into(facebook.fbSelectAccountView, facebookViews.selectAccountView.transform);
			Into(facebook.fbConfirmView, facebookViews.confirmView.transform);
			OnTap(facebookViews.introView.transform, "Connect Button", facebook, "IntroButtonOnClick");
			OnTap(facebookViews.selectAccountView.transform, "Mobile Account Button", facebook, "SelectMobileAccountOnClick");
			OnTap(facebookViews.selectAccountView.transform, "Facebook Account Button", facebook, "SelectFacebookAccountOnClick");
			OnTap(facebookViews.confirmView.transform, "Confirm Button", facebook, "ConfirmOnClick");
			EventDelegate.Add(ModalButton(facebook.transform, "Close Button", facebook.gameObject, UIModalButton.ModalAction.Hide).onClick, new EventDelegate(facebook, "OnCloseModal"));
			// The Google Play modal: intro, new game, switch account and lose account views.
			UIGooglePlayModal googlePlay = gm.uiModals.GooglePlayModal;
			googlePlay.name = "Google Play Modal";
			UIGooglePlayConnectModalView googlePlayViews = googlePlay.views;
			googlePlayViews.introView.name = "Intro";
			googlePlayViews.newGameView.name = "New Game";
			googlePlayViews.switchAccountView.name = "Switch Account";
			googlePlayViews.loseAccountView.name = "Lose Account";
			Views(googlePlay.container, googlePlayViews);
			Into(googlePlay.gpIntroView, googlePlayViews.introView.transform);
			googlePlay.switchLabelDesc.transform.SetParent(googlePlayViews.switchAccountView.transform, false);
			OnTap(googlePlayViews.introView.transform, "Connect Button", googlePlay, "IntroButtonOnClick");
			OnTap(googlePlayViews.switchAccountView.transform, "Switch Button", googlePlay, "SwitchAccounts");
			OnTap(googlePlayViews.loseAccountView.transform, "Continue Button", googlePlay, "Login");
			EventDelegate.Add(ModalButton(googlePlay.transform, "Close Button", googlePlay.gameObject, UIModalButton.ModalAction.Hide).onClick, new EventDelegate(googlePlay, "OnCloseModal"));

			// My account: signed in (details, secure the account, sign in to another, log out) or signed out (create an
			// account, sign in).
			UIMyAccount account = windows.myAccount.AddComponent<UIMyAccount>();
			foreach (Component detail in new Component[] { account.secureAccountButton.transform, account.playerName, account.userEmail, account.facebookAccount, account.googleplayAccount, account.userAvatar })
				detail.transform.SetParent(account.loggedIn.transform, false);
			Wire(account.secureAccountButton, account, "SecureAccount");
			OnTap(account.loggedIn.transform, "Sign In Button", account, "SignInAccount");
			OnTap(account.loggedIn.transform, "Logout Button", account, "Logout");
			OnTap(account.loggedOut.transform, "Create Account Button", account, "SecureAccount");
			OnTap(account.loggedOut.transform, "Sign In Button", account, "SignInAccount");

			// Blocked users: one row a player, with its unblock button.
			UIBlockedUsers blocked = windows.blockedUsers.AddComponent<UIBlockedUsers>();
			blocked.grid.gameObject.SetActive(true);
			UIBlockedUser blockedRow = Row<UIBlockedUser>(prefabs, "Blocked User");
			blockedRow.unblockButton.gameObject.SetActive(true);
			blocked.blockedUserPrefab = blockedRow.gameObject;
		}

		// The profile (the HUD's Profile Button opens it, Scene.Store): name, avatar grid, country flag, side; the
		// change-name window, the country list modal and the side selection panel.
		static void Profile(GameManager gm, Transform root, Transform prefabs)
		{
			UIUserProfile profile = gm.uiWindows.userProfile.GetComponent<UIUserProfile>();
			// The avatar grid: one item an avatar type.
			UISelectUserAvatar avatars = profile.changeUserAvatarPanel.gameObject.AddComponent<UISelectUserAvatar>();
			gm.uiScripts.uiSelectUserAvatar = avatars;
			avatars.grid.gameObject.SetActive(true);
			for (int i = 1; i < Enum.GetValues(typeof(User.AvatarType)).Length; i++) {
				GameObject item = Child(avatars.grid.transform, "Avatar " + i);
				item.AddComponent<UIWidget>();
				item.AddComponent<UIUserAvatar>();
			}
			OnTap(profile.transform, "Change Avatar Button", profile, "ShowChangeAvatarPanel");
			OnTap(profile.changeUserAvatarPanel.transform, "Close Button", profile, "HideChangeAvatarPanel");
			// The flag button shows the player's flag and opens the country list.
			profile.countryFlagButton.SetActive(true);
			UISprite flag = profile.countryFlagButton.AddComponent<UISprite>();
			profile.countryFlagButton.AddComponent<UIButton>();
			profile.countryFlagButton.AddComponent<UISetCountryFlag>().flag = flag;
			UIChangeCountryFlagModal flags = gm.uiComponentsSpecific.changeCountryFlag.gameObject.AddComponent<UIChangeCountryFlagModal>();
			flags.name = "Country Flags";
			flags.grid.gameObject.SetActive(true);
			flags.countrySelection = Row<UICountryFlagSelection>(prefabs, "Country").gameObject;
			// The country detection wakes at once (its list of countries names the flag atlas's sprites).
			CountryDetection countries = gm.uiComponentsSpecific.countryDetection;
			countries.transform.SetParent(Root("_Country Detection").transform, false);
			countries.gameObject.SetActive(true);
			foreach (CountryInfo country in countries.countryData.countryInfo)
				flags.flagAtlas.spriteList.Add(new UISpriteData { name = country.countryCode });
			// The change-name window: the name field (its label is the field the window reads), the check mark and send.
			UIChangeUserName rename = View<UIChangeUserName>(root, "Change Name", out UIPanel renameWindow);
			Opens(Child(profile.transform, "Change Name Button"), renameWindow);
			UIInput nameInput = Child(rename.transform, "Name Input").AddComponent<UIInput>();
			rename.inputFieldLabel.transform.SetParent(nameInput.transform, false);
			nameInput.label = rename.inputFieldLabel;
			EventDelegate.Add(nameInput.onChange, new EventDelegate(rename, "OnValueChanged"));
			EventDelegate.Add(nameInput.onSubmit, new EventDelegate(rename, "SubmitName"));
			OnTap(rename.transform, "Submit Button", rename, "SubmitName");
			Opens(Child(rename.transform, "Back Button"), null, UIWindowButton.Action.GoBack);
			// The side selection is the selectPlayerSide panel: a button a side, the item's info, and its close button.
			UISelectPlayerSide side = gm.uiWindows.selectPlayerSide.gameObject.AddComponent<UISelectPlayerSide>();
			gm.uiScripts.uiSelectPlayerSide = side;
			side.name = "Select Player Side";
			side.chooseNorthSide.name = "North Side";
			side.chooseSouthSide.name = "South Side";
			foreach (UISelectPlayerSideButton button in new[] { side.chooseNorthSide, side.chooseSouthSide }) {
				button.gameObject.SetActive(true);
				button.gameObject.AddComponent<UIWidget>();
				button.button.name = "Choose Button";
				button.button.gameObject.SetActive(true);
			}
			side.skipProcess.name = "Close Button";
			side.skipProcess.gameObject.SetActive(true);
			side.useItemInfo.transform.SetParent(side.changeStateHolder.transform, false);
			side.buyItemButton.transform.SetParent(side.changeStateHolder.transform, false);
			Child(profile.transform, "Change Side Button").AddComponent<UIChangePlayerSideButton>();
		}

		// The leaderboards window: a button a board (kingdom and alliance), each opening the details window's rows.
		static void Rankings(GameManager gm, Transform root, Transform prefabs)
		{
			UILeaderboards boards = View<UILeaderboards>(root, "Leaderboards", out UIPanel boardsWindow);
			UILeaderboardDetails details = View<UILeaderboardDetails>(root, "Leaderboard Details", out UIPanel detailsWindow);
			details.grid.gameObject.SetActive(true);
			details.rowPrefab = Row<UIMemberStatsItem>(prefabs, "Leaderboard Row").gameObject;
			Opens(Child(details.transform, "Back Button"), null, UIWindowButton.Action.GoBack);
			foreach (GameObject grid in new[] { boards.kingdomViewGrid, boards.allianceViewGrid }) {
				grid.SetActive(true);
				foreach (UILeaderboardButton.LeaderboardActionType type in Enum.GetValues(typeof(UILeaderboardButton.LeaderboardActionType))) {
					UILeaderboardButton button = Child(grid.transform, type.ToString()).AddComponent<UILeaderboardButton>();
					button.leaderboardActionType = type;
					button.leaderboardRequestFor = grid == boards.kingdomViewGrid ? UILeaderboardButton.LeaderboardRequestFor.Kingdom : UILeaderboardButton.LeaderboardRequestFor.Alliance;
					button.window = detailsWindow;
				}
			}
			boards.kingdomViewGrid.name = "Players";
			boards.allianceViewGrid.name = "Alliances";
			Opens(Child(gm.uiScripts.uiMoreMenu.contentGrid.transform, "Leaderboards Button"), boardsWindow);
		}

		// The friends windows of the More menu: the Gold Mine (gifts to Facebook friends) and refer a friend (enter a
		// friend's code; the list of players who entered the player's code).
		static void Friends(GameManager gm, Transform root, Transform prefabs)
		{
			UIGoldMineWindow mine = gm.uiScripts.uiGoldMineWindow;
			mine.name = "Gold Mine";
			UIPanel mineWindow = mine.gameObject.AddComponent<UIPanel>();
			foreach (Component part in new Component[] { mine.status.connectButton, mine.status.inviteButton, mine.giftAllButton })
				part.gameObject.SetActive(true);
			mine.status.connectButton.gameObject.AddComponent<UIModalButton>().view = gm.uiModals.facebookModal.gameObject;
			Wire(mine.giftAllButton.gameObject, mine, "GiftAll");
			mine.playingFriendsDisplay.grid.gameObject.SetActive(true);
			mine.playingFriendsDisplay.prefab = Row<UIFBFriendListing>(prefabs, "Facebook Friend").gameObject;
			Opens(Child(gm.uiScripts.uiMoreMenu.contentGrid.transform, "Gold Mine Button"), mineWindow);

			UIReferAFriend refer = View<UIReferAFriend>(root, "Refer A Friend", out UIPanel referWindow);
			foreach (Component part in new Component[] { refer.shareButton, refer.copyCode, refer.friendReferralCode, refer.verifyCode })
				part.gameObject.SetActive(true);
			refer.verifyCode.gameObject.AddComponent<BoxCollider>();
			refer.friendReferralCode.label = Child(refer.friendReferralCode.transform, "Label").AddComponent<UILabel>();
			refer.referrerState.transform.SetParent(refer.withReferrerState.transform, false);
			refer.referrerState.gameObject.SetActive(true);
			refer.rewardGrid.gameObject.SetActive(true);
			refer.rewardPrefab = Row<UIGameEventPrizeListing>(prefabs, "Reward").gameObject;
			UIReferralsList referrals = View<UIReferralsList>(root, "Referrals", out UIPanel referralsWindow);
			referrals.uiReferAFriend = refer;
			referrals.grid.gameObject.SetActive(true);
			referrals.noReferralsMessage.transform.SetParent(referrals.noReferrals.transform, false);
			UIReferralListing referral = Row<UIReferralListing>(prefabs, "Referral");
			referral.mailButton.gameObject.SetActive(true);
			referrals.prefab = referral.gameObject;
			Opens(Child(refer.transform, "Referrals Button"), referralsWindow);
			Opens(Child(gm.uiScripts.uiMoreMenu.contentGrid.transform, "Refer A Friend Button"), referWindow);
			// The HUD's collect-gold button (shown while friends' gifts wait) and its window.
			gm.uiComponents.collectGoldButton = gm.uiScripts.uiCollectGoldButton.gameObject;
			gm.uiWindows.collectGold = gm.uiScripts.uiCollectGold.GetComponent<UIPanel>();
		}

		// The report details: each report's parts (a battle's sides and resources too) sit in its holder, the holders in
		// reportsDetailsHolder, one holder shown at a time; the monster's loot row is a prefab; a scout
		// section's grid sits in its widget (its rows' anchor), and a gather report's amount row in its resources widget.
		static UIReportDetails ReportDetails(UIReportDetails details, Transform prefabs)
		{
			details.reportsDetailsHolder.SetActive(true);
			foreach ((object parts, UIWidget holder) in new (object, UIWidget)[] { (details.battleReport, details.battleReportHolder),
				(details.battleReport.resources, details.battleReportHolder), (details.battleReport.attackerDetails, details.battleReportHolder),
				(details.battleReport.defenderDetails, details.battleReportHolder), (details.gatherReport, details.gatherReportHolder),
				(details.scoutReport, details.scoutReportHolder), (details.tradeReport, details.tradeReportHolder), (details.inviteReport, details.inviteReportHolder),
				(details.eventPrizeReport, details.eventPrizeReportHolder), (details.monsterReport, details.monsterReportHolder),
				(details.allianceGiftLevelReport, details.allianceGiftLevelReportHolder), (details.allianceEventPrizeReport, details.allianceEventPrizeReportHolder),
				(details.kingTaxReport, details.kingTaxReportHolder), (details.shieldDeactivateReport, details.shieldDeactivateReportHolder),
				(details.supplyExpiredReport, details.supplyExpirationReportHolder), (details.kingdomPassExpiredReport, details.kingdomPassExpiredReportHolder) }) {
				Into(parts, holder.transform);
				holder.transform.SetParent(details.reportsDetailsHolder.transform, false);
			}
			details.monsterReport.reportLootItem.transform.SetParent(prefabs, false);
			details.gatherReport.resourceRow.transform.SetParent(details.gatherReport.resourcesWidget.transform, false);
			foreach (FieldInfo field in typeof(ScoutReportDetails).GetFields())
				if (field.GetValue(details.scoutReport) is UIGrid grid)
					grid.transform.SetParent(((UIWidget)typeof(ScoutReportDetails).GetField(field.Name.Replace("Grid", "Widget")).GetValue(details.scoutReport)).transform, false);
			details.scoutReport.rowPrefab = Child(prefabs, "Report Row");
			details.scoutReport.rowPrefab.AddComponent<UIWidget>();
			details.scoutReport.rowPrefab.AddComponent<UIRowListing>();
			return details;
		}

		// A chat tab shows its page while it is on; a tab with a preview page centres the preview on it.
		static void Tab(UIToggle tab, GameObject page, UICenterOnChild preview, GameObject previewPage)
		{
			tab.gameObject.SetActive(true);
			tab.group = 1;
			EventDelegate.Add(tab.onChange, () => {
				page.SetActive(tab.value);
				if (tab.value && preview != null)
					preview.CenterOn(previewPage.transform);
			});
		}

		// A row prefab (a widget with its button and script); the check box of a mail row can be ticked.
		static T Row<T>(Transform prefabs, string name) where T : MonoBehaviour
		{
			GameObject row = Child(prefabs, name);
			row.AddComponent<UIWidget>();
			row.AddComponent<UIButton>();
			T script = row.AddComponent<T>();
			if (script is UIInboxMessage message)
				message.toggle.gameObject.SetActive(true);
			return script;
		}

		// Each view of a modal's view set becomes a child of its container.
		static void Views(GameObject container, object views)
		{
			container.SetActive(true);
			foreach (FieldInfo field in views.GetType().GetFields())
				((GameObject)field.GetValue(views)).transform.SetParent(container.transform, false);
		}

		// The parts (labels, sprites, toggles) a view's script looks up sit in that view.
		static void Into(object parts, Transform view)
		{
			foreach (FieldInfo field in parts.GetType().GetFields())
				if (field.GetValue(parts) is Component part) {
					part.transform.SetParent(view, false);
					part.gameObject.SetActive(true);
				}
		}

		// A button that calls the target's method (with those arguments) when tapped, as a prefab's button is wired.
		static void OnTap(Transform parent, string name, MonoBehaviour target, string method, params object[] args)
		{
			EventDelegate call = new EventDelegate(target, method);
			for (int i = 0; i < args.Length; i++)
				call.parameters[i].value = args[i];
			EventDelegate.Add(Child(parent, name).AddComponent<UIButton>().onClick, call);
		}

		// A button that shows (or hides) a modal.
		static UIModalButton ModalButton(Transform parent, string name, GameObject modal, UIModalButton.ModalAction action = UIModalButton.ModalAction.Show)
		{
			UIModalButton button = Child(parent, name).AddComponent<UIModalButton>();
			button.view = modal;
			button.mAction = action;
			button.delayModal = 0f;
			return button;
		}
	}
}
