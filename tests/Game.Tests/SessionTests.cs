// Job A1: start the game, load the city, lose the server and reconnect.
using System.Linq;
using UnityEngine;
using Xunit;

namespace ClientTests
{
	public class SessionTests
	{
		[Fact]
		public void StartLoadsTheCityTheServerMade()
		{
			Boot.Start();
			Assert.True(GameManager.inCityView);
			GameServer.Player player = Boot.Server.State.Players.Single();
			Assert.Equal(player.Id, Game.Instance.User.Id);
			for (int grid = 0; grid < player.Buildings.Length; grid++)
				Assert.Equal(player.Buildings[grid]?.Type ?? 0, GameManager.buildingTiles[grid]?.Type ?? 0);
			Assert.Equal(BuildingsTypes.CASTLE, GameManager.buildingTiles[0].Type);
			Assert.True(Game.Instance.getResource(ResourcesTypes.FOOD).Amount > 0);
			Assert.Contains("Level/Label: " + GameManager.buildingTiles[0].Level, Boot.Run("show Tile 0"));
		}

		[Fact]
		public void ResumingReusesTheCachedConfig()
		{
			Boot.Start();
			string cached = PlayerPrefs.GetString("config");
			Assert.NotEmpty(cached);
			GameManager.Instance.InitGame(null, true);
			Assert.True(Boot.InCity());
			Assert.Contains(Boot.Server.Requests, r => r.Route == "city.cityHandler.initGame" && r.Body["configMd5"] != null);
			Assert.Equal(cached, PlayerPrefs.GetString("config"));
			Assert.NotNull(GameManager.buildingTiles[0]);
		}

		[Fact]
		public void LosingTheServerShowsTheKickPanelAndTryAgainReconnects()
		{
			GameManager gm = Boot.Start();
			int port = Boot.Server.Port;
			Boot.Server.Stop();
			UIKickedFromServer kicked = gm.uiModals.uiKickedFromServer;
			Assert.True(PlayerLoop.RunUntil(() => !GameManager.isGameInit && kicked.gameObject.activeSelf, 30));
			Boot.StartServer(port);
			Assert.True(PlayerLoop.RunUntil(() => gm.HasInternetConnection(), 10));
			kicked.TryAgain();
			Assert.True(Boot.InCity());
			Assert.False(kicked.gameObject.activeSelf);
		}
	}
}
