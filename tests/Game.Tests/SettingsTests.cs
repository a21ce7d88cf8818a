// Jobs L1-L4: options, language, push settings, support and the rate and update prompts, going to coordinates.
using System;
using System.Linq;
using UnityEngine;
using Xunit;

namespace ClientTests
{
	public class SettingsTests
	{
		/// <summary>
		/// Runs the read on the server's record of the signed-in player while holding the server's
		/// lock, and returns its result.
		/// </summary>
		static T Mine<T>(Func<GameServer.Player, T> read)
		{
			lock (Boot.Server.Sync)
				return read(Boot.Server.State.Find(Game.Instance.User.Id));
		}

		/// <summary>
		/// Both helpers hand off to the quest tests' versions; the default time scale of 0.001
		/// makes timed steps pass quickly.
		/// </summary>
		static GameManager Start(double timeScale = 0.001, System.Action<GameServer.Server> setUp = null) => QuestTests.Start(timeScale, setUp);

		static void Click(string path) => QuestTests.Click(path);

		// The HUD's More button, then the menu's entry for that window.
		static void OpenMore(string window)
		{
			Click("More Button");
			Click(window + " Button");
		}

		[Fact]
		public void OptionsToggleSoundAndSnowAndTheLanguageListSwitchesTheLanguage()
		{
			Start();
			OpenMore("Options");
			// The language entry shows the current language's own name.
			Boot.Shows("uiMoreWindows", "Options/Language Button/currentLanguage: English");
			// The snow toggle is not synced on opening (it shows off while snow is on), so it takes two taps to turn snow off.
			foreach (string toggle in new[] { "musicToggle", "soundFxToggle", "snowFXToggle", "snowFXToggle" })
				Click("Options/" + toggle + "/toggle");
			// Each toggle turns its feature off, and the music choice is stored as the string
			// "False".
			Assert.False(SoundManager.Instance.IsGameMusicOn);
			Assert.False(SoundManager.Instance.IsGameSFXOn);
			Assert.False(GameManager.IsSnowFXOn);
			Assert.Equal("False", PlayerPrefs.GetString("isGameMusicOn"));

			Click("Options/Language Button");
			Assert.Contains("Grid/German/Label: German", Boot.Run("show Language"));
			// A new language restarts the client, so it must come back to the city before the
			// options show the Spanish name.
			Click("Language/Grid/Spanish");
			Assert.True(Boot.InCity());
			OpenMore("Options");
			Boot.Shows("uiMoreWindows", "currentLanguage: Español");
		}

		[Fact]
		public void PushSettingsChangedInTheirViewAreSentWhenItCloses()
		{
			Start();
			OpenMore("Notifications");
			UIPushSettingsItem[] rows = GameManager.Instance.uiScripts.uiMoreWindows.GetComponentsInChildren<UIPushSettingsItem>();
			// The first category's list shows exactly as many rows as the player has settings in
			// that category.
			Assert.Equal(Game.Instance.PushSettings.Count(p => p.CategoryId == rows[0].PushSettingItem.CategoryId), rows.Length);
			// Clone#1 and Clone#2 are the first category's first and second settings; the off
			// toggle stores "off" and the text toggle "textOnly", as the checks below show.
			Click("Notifications/table/Push Category(Clone)#1/grid/Push Setting(Clone)#1/offToggle");
			Click("Notifications/table/Push Category(Clone)#1/grid/Push Setting(Clone)#2/textToggle");
			Click("uiMoreWindows/Back Button");
			// Nothing is sent until the back button closes the view, so the server's copy is
			// polled.
			Assert.True(PlayerLoop.RunUntil(() => Mine(p => (string)p.PushSettings[rows[0].PushSettingItem.ItemId.ToString()]) == "off", 10));
			Assert.Equal("textOnly", Mine(p => (string)p.PushSettings[rows[1].PushSettingItem.ItemId.ToString()]));
		}

		[Fact]
		public void SupportListsTheServersQuestionsAndOpensTheirAnswers()
		{
			Start();
			OpenMore("Support");
			// The questions come from the server, so their rows appear only after a reply.
			Assert.True(PlayerLoop.RunUntil(() => Boot.Run("show Support").Contains("FAQ(Clone)/questionLabel"), 10));
			string[] questions = Boot.Server.Tables.List("faq").Select(f => (string)f["question"]).ToArray();
			// Every label, in order, is one of the server's FAQ questions.
			Assert.Equal(questions.Select(q => "questionLabel: " + q), Boot.Run("show Support").Split('\n').Where(l => l.Contains("questionLabel")).Select(l => l.Substring(l.IndexOf("questionLabel"))));
			// The second row opens the second question, questions[1].
			Click("faqGrid/FAQ(Clone)#2");
			Assert.Contains("questionLabel: " + questions[1], Boot.Run("show faqOverlay"));
			Assert.False(GameManager.Instance.uiComponents.fullScreenPreloader.activeSelf);
			// The More menu's link entries open their pages.
			System.IO.TextWriter console = Console.Out;
			// Console output is captured while the link entries are tapped, since each opened page
			// is only seen as an "Application.OpenURL" line in that output.
			System.IO.StringWriter log = new System.IO.StringWriter();
			Console.SetOut(log);
			foreach (string link in new[] { "Website", "Forum", "More Games" })
				OpenMore(link);
			Console.SetOut(console);
			UIMoreMenu menu = GameManager.Instance.uiScripts.uiMoreMenu;
			foreach (string url in new[] { menu.lanravexWebsiteUrl, menu.lanravexForumUrl, menu.playStoreUrl })
				Assert.Contains("Application.OpenURL: " + url, log.ToString());
		}

		[Fact]
		public void TheRatePromptSendsTheAnswerAndStopsOnceRated()
		{
			Start();
			Click("More Button");
			Assert.True(GameManager.Instance.uiScripts.uiMoreMenu.rateMyAppButton.activeSelf);
			Click("rateMyAppButton");
			// "Remind me later" stores "later" and keeps the prompt wanted; only "rated" stores
			// "yes" and stops it.
			Boot.Run("call MNRateUsPopup Tap REMIND");
			Assert.True(PlayerLoop.RunUntil(() => Mine(p => p.RatedApp) == "later", 10));
			Assert.True(GameManager.shouldShowRateMyApp);
			Click("rateMyAppButton");
			Boot.Run("call MNRateUsPopup Tap RATED");
			Assert.True(PlayerLoop.RunUntil(() => Mine(p => p.RatedApp) == "yes", 10));
			Boot.Answered();
			Assert.False(GameManager.shouldShowRateMyApp);
			// The menu closed and opened again offers the rating no more.
			Click("uiMoreMenu/Back Button");
			Click("More Button");
			Assert.False(GameManager.Instance.uiScripts.uiMoreMenu.rateMyAppButton.activeSelf);

			// The server asks no more at the next start.
			Click("Options Button");
			Click("Options/Language Button");
			Click("Language/Grid/English");
			Assert.True(Boot.InCity());
			Assert.False(GameManager.shouldShowRateMyApp);
		}

		[Fact]
		public void AClientOlderThanTheServerWantsIsAskedToUpdate()
		{
			Start();
			// The server's wanted version is raised after the first start, so only the restart
			// through the language list meets it.
			Boot.Server.ClientVersion = "1.1";
			OpenMore("Options");
			Click("Options/Language Button");
			Click("Language/Grid/English");
			Assert.True(PlayerLoop.RunUntil(() => MNPopup.Shown != null, 10));
			// While the update popup is up the game does not finish starting; tapping its first
			// button closes it.
			Assert.False(GameManager.isGameInit);
			Boot.Run("call MNPopup Tap 0");
			Assert.Null(MNPopup.Shown);
		}

		[Fact]
		public void TheKingdomViewCentresOnTheCastleTheLandmarksAndTypedCoordinates()
		{
			Start();
			MapTests.OpenKingdom();
			Transform map = KingdomGridHandler.Instance.scrollView.transform;
			Click("Castle Button");
			Boot.Shows("kingdomViewTopMenu", $"outputLabel: S: 1   X: {Game.Instance.User.DisplayCoordinates.x}   Y: {Game.Instance.User.DisplayCoordinates.y}");
			// The map's scroll view sits at the negated world position of the centred cell.
			Assert.Equal(-GridHelperClass.Instance.GridToWorld(Game.Instance.User.X, Game.Instance.User.Y), map.localPosition);
			// The landmark button goes through the kingdom's four landmarks, then starts over.
			foreach (Landmark landmark in Game.KingdomLandmarks.Append(Game.KingdomLandmarks[0])) {
				// The list plus its first entry again: after the last landmark the next tap
				// returns to the first.
				Click("Landmark Button");
				Boot.Shows("kingdomViewTopMenu", $"X: {landmark.DisplayCoordinates.x}   Y: {landmark.DisplayCoordinates.y}");
			}
			Click("War Zone Button");
			Boot.Shows("kingdomViewTopMenu", $"X: {WarZone.GetCenterDisplayCoordinates().x}   Y: {WarZone.GetCenterDisplayCoordinates().y}");
			Assert.Equal(-GridHelperClass.Instance.GridToWorld(WarZone.GetCenterGridCoordinates(Game.Instance.User.KingdomId)), map.localPosition);

			Click("Go To Button");
			Boot.Type("Go To Coordinates/xInput", "100");
			Boot.Type("Go To Coordinates/yInput", "200");
			Click("Go Button");
			Boot.Shows("kingdomViewTopMenu", "outputLabel: S: 1   X: 100   Y: 200");
			// No kingdom was typed, and the label shows S: 1, so the expected position uses
			// kingdom 1.
			Assert.Equal(-GridHelperClass.Instance.GridToWorld(Game.Instance.Kingdoms.GetGridPosition(100, 200, 1)), map.localPosition);
		}

		[Fact]
		public void GoingToCoordinatesWantsAllThreeFieldsAndAKnownKingdom()
		{
			Start();
			MapTests.OpenKingdom();
			Click("Go To Button");
			Boot.Type("Go To Coordinates/xInput", "100");
			// With only x given the window stays open with an error.
			Click("Go Button");
			Boot.Shows("Go To Coordinates", "errorOutput: " + I2.Loc.ScriptLocalization.EnterValidCoordinates);
			Boot.Type("Go To Coordinates/yInput", "200");
			// Kingdom 9 is refused in a general modal, and the map's output label never appears,
			// so the view did not move.
			Boot.Type("Go To Coordinates/kingdomInput", "9");
			Click("Go Button");
			Boot.Shows("generalModal", "messageLabel: " + I2.Loc.ScriptLocalization.TeleportToNonExistentKingdomErrorMessage);
			Assert.DoesNotContain("outputLabel", Boot.Run("show kingdomViewTopMenu"));
			// The player opens it again, types a lone minus, then gives up: the close button takes the window away.
			Click("Go To Button");
			// A lone minus is not a number and gets the same error as a missing field.
			Boot.Type("Go To Coordinates/xInput", "-");
			Boot.Type("Go To Coordinates/yInput", "200");
			Click("Go Button");
			Boot.Shows("Go To Coordinates", "errorOutput: " + I2.Loc.ScriptLocalization.EnterValidCoordinates);
			Click("Go To Coordinates/Close Button");
			// The search includes inactive objects, so the window is still found once it is
			// closed.
			Assert.True(PlayerLoop.RunUntil(() => !GameManager.Instance.GetComponentInChildren<UIModalGoToCoordinates>(true).gameObject.activeSelf, 10));
		}
	}
}
