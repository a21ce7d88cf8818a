// Jobs L1-L4: options, language, push settings, help and navigation.
using System;
using System.Linq;
using UnityEngine;
using Xunit;

namespace ClientTests
{
	public class SettingsTests
	{
		static T Server<T>(Func<GameServer.State, T> read)
		{
			lock (Boot.Server.Sync)
				return read(Boot.Server.State);
		}

		static T Mine<T>(Func<GameServer.Player, T> read) => Server(s => read(s.Find(Game.Instance.User.Id)));

		static void Wait(float seconds = 0.5f) => PlayerLoop.Run(seconds);

		[Fact]
		public void OptionsToggleMusicSoundSnowAndSwitchLanguage()
		{
			GameManager gm = Boot.Start();
			UIOptions options = gm.uiScripts.uiOptions;
			options.gameObject.SetActive(true);
			PlayerLoop.RunFrame();
			Assert.True(options.soundOptions.musicToggle.toggle.value);
			// The snow toggle is not synced on opening (it shows off while snow is on), so it takes two taps to turn snow off.
			foreach (UIToggleButtons toggle in new[] { options.soundOptions.musicToggle, options.soundOptions.soundFxToggle, options.miscOptions.snowFXToggle, options.miscOptions.snowFXToggle })
				UICamera.Notify(toggle.toggle.gameObject, "OnClick", null);
			Assert.False(SoundManager.Instance.IsGameMusicOn);
			Assert.False(SoundManager.Instance.IsGameSFXOn);
			Assert.False(GameManager.IsSnowFXOn);
			Assert.Equal("False", PlayerPrefs.GetString("isGameMusicOn"));

			UILanguageButton spanish = new GameObject("Spanish").AddComponent<UILanguageButton>();
			spanish.realLanguage = "Spanish";
			UICamera.Notify(spanish.gameObject, "OnClick", null);
			Assert.Equal("Spanish", I2.Loc.LocalizationManager.CurrentLanguage);
			Assert.True(Boot.InCity());
		}

		[Fact]
		public void PushSettingsChangesAreSentWhenTheViewCloses()
		{
			Boot.Start();
			Assert.NotEmpty(Game.Instance.PushSettings);
			GameObject window = new GameObject("Push Settings");
			window.SetActive(false);
			UIPushSettingsView view = window.AddComponent<UIPushSettingsView>();
			view.table.gameObject.SetActive(true);
			window.SetActive(true);
			PlayerLoop.RunFrame();
			UIPushSettingsCategory category = view.table.transform.GetChild(0).GetComponent<UIPushSettingsCategory>();
			if (category.grid.transform.childCount == 0)
				category.AddItems();
			UIPushSettingsItem row = category.grid.transform.GetChild(0).GetComponent<UIPushSettingsItem>();
			row.offToggle.value = true;
			row.textToggle.value = row.textSoundToggle.value = false;
			row.ToggleSettingsChanged();
			view.gameObject.SetActive(false);
			Wait();
			Assert.Equal("off", Server(s => (string)s.Find(Game.Instance.User.Id).PushSettings[row.PushSettingItem.ItemId.ToString()]));
		}

		[Fact]
		public void HelpShowsTheServersFrequentlyAskedQuestions()
		{
			GameManager gm = Boot.Start();
			SimpleJson.JSONArray faq = null;
			Action<SimpleJson.JSONArray> onFaq = f => faq = f;
			GameManager.UpdateFrequentlyAskedQuestions += onFaq;
			try {
				gm.GetFrequentlyAskedQuestions();
				Assert.True(PlayerLoop.RunUntil(() => faq != null, 5));
			} finally {
				GameManager.UpdateFrequentlyAskedQuestions -= onFaq;
			}
			Assert.Equal(Boot.Server.Tables.List("faq").Count, faq.Count);
		}

		[Fact]
		public void SwitchToTheKingdomAndCopyTheCastleCoordinates()
		{
			GameManager gm = Boot.Start();
			gm.uiComponents.switchViewButton.GetComponent<UISwitchViewButton>().SwitchGameView();
			Assert.True(PlayerLoop.RunUntil(() => !GameManager.inCityView, 5));
			Vector2 castle = new Vector2(Game.Instance.User.X, Game.Instance.User.Y);
			gm.CopyCoordinates(castle);
			Assert.Equal(Game.Instance.Kingdoms.Get3DCoordinatesForChat(castle), UniPasteBoard.GetClipBoardString());
			Assert.Contains(Mine(p => p.K).ToString(), UniPasteBoard.GetClipBoardString());
		}
	}
}
