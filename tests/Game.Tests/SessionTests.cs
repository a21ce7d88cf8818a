// Job A1: start the game, load the city, lose the server and reconnect from the connection-lost modal or the kicked panel.
using System.Linq;
using UnityEngine;
using Xunit;

namespace ClientTests
{
	public class SessionTests
	{
		/// <summary>
		/// After a plain start the server holds exactly one player, and the client's city must
		/// mirror it tile by tile; an empty tile counts as type 0 on both sides, so a building on
		/// only one side fails the loop.
		/// </summary>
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
			// The castle's level shown on tile 0's label must be the one the client holds for that
			// tile.
			Assert.Contains("Level/Label: " + GameManager.buildingTiles[0].Level, Boot.Run("show Tile 0"));
			// No blank twin: each of the client's scripts the scene wires is the one a `call` on its type reaches.
			GameManager gm = GameManager.Instance;
			// Only fields holding a component from the client's own assembly are checked; engine
			// components, plain objects and nulls in these four holders are skipped.
			foreach (object holder in new object[] { gm.uiScripts, gm.uiWindows, gm.uiModals, gm.uiComponents })
				foreach (System.Reflection.FieldInfo field in holder.GetType().GetFields())
					if (field.GetValue(holder) is Component c && c.GetType().Assembly == typeof(GameManager).Assembly)
						Assert.Same(c, Host.Commands.Live(c.GetType()));
		}

		[Fact]
		public void LosingTheServerShowsTheConnectionLostModalWhoseReconnectStartsAgain()
		{
			GameManager gm = Boot.Start();
			// Kept so the end can show that the restart reused the stored config and did not
			// replace it.
			string config = PlayerPrefs.GetString("config");
			int port = Boot.Server.Port;
			Boot.Server.Stop();
			UIConnectionLostModal modal = gm.uiModals.noInternetConnectionModal.GetComponent<UIConnectionLostModal>();
			Assert.True(PlayerLoop.RunUntil(() => modal.gameObject.activeSelf, 10));
			Assert.True(PlayerLoop.RunUntil(() => Boot.Run("show noInternetConnectionModal").Contains("reconnectButtonLabel: Reconnect ("), 10));
			// The reconnect label carries a countdown and its button stays off until it runs out,
			// which can take up to the twelve seconds polled next.
			Assert.False(modal.reconnectButton.isEnabled);
			Assert.True(PlayerLoop.RunUntil(() => modal.reconnectButton.isEnabled, 12));
			// The new server takes the old port, so the client reaches it with its existing
			// settings.
			Boot.StartServer(port);
			SocialTests.Tap("noInternetConnectionModal/reconnectButton");
			Assert.True(Boot.InCity());
			Assert.False(modal.gameObject.activeSelf);
			// The restart's init request carries the hash of the cached config.
			Assert.Contains(Boot.Server.Requests, r => r.Route == "city.cityHandler.initGame" && r.Body["configMd5"] != null);
			Assert.Equal(config, PlayerPrefs.GetString("config"));
		}

		[Fact]
		public void TheKickedPanelsTryAgainReconnects()
		{
			GameManager gm = Boot.Start();
			int port = Boot.Server.Port;
			Boot.Server.Stop();
			UIKickedFromServer kicked = gm.uiModals.uiKickedFromServer;
			// The kicked panel comes only after the client has dropped its initialised state, so
			// this can take up to thirty seconds.
			Assert.True(PlayerLoop.RunUntil(() => !GameManager.isGameInit && kicked.actualPanel.activeInHierarchy, 30));
			Boot.StartServer(port);
			// Try Again is tapped only once the client sees the server again.
			Assert.True(PlayerLoop.RunUntil(() => gm.HasInternetConnection(), 10));
			SocialTests.Tap("uiKickedFromServer/actualPanel/Try Again Button");
			Assert.True(Boot.InCity());
			Assert.False(kicked.gameObject.activeSelf);
		}
	}
}
