// Boots the client the way host/ does, against the game server stand-in run in-process on a free loopback port.
using System;
using System.Globalization;
using System.IO;
using GameServer;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace ClientTests
{
	public static class Boot
	{
		public static Server Server;

		public static Server StartServer(int port = 0)
		{
			Server = new Server { Log = line => { } };
			int bound = Server.Start(port, 0.001);
			Pomelo.DotNetClient.PomeloClient.PortOverride = bound;
			InternetReachabilityVerifier.CheckPort = bound;
			InternetReachabilityVerifier.CheckInterval = 0.5f;
			GuerrillaNtp.NtpClient.PortOverride = Server.NtpPort;
			return Server;
		}

		// A new server and a new install of the client (empty PlayerPrefs), started as the player starts it.
		public static GameManager Start()
		{
			Server?.Stop();
			PlayerLoop.Reset();
			CultureInfo.CurrentCulture = CultureInfo.CurrentUICulture = CultureInfo.InvariantCulture;
			PlayerPrefs.Path = Path.Combine(Path.GetTempPath(), "game-tests-" + Guid.NewGuid() + ".json");
			GameManager.isGameInit = false;
			StartServer();
			GameManager gm = Host.Scene.Build();
			Assert.True(InCity(), "the client did not reach its city");
			return gm;
		}

		// Runs the player loop until a start that is queued or under way has brought the client into its city.
		public static bool InCity(float seconds = 20)
		{
			PlayerLoop.RunFrame();
			return PlayerLoop.RunUntil(() => GameManager.isGameInit && !GameManager.isInitialising && Game.Instance.User != null, seconds);
		}

		public static string Run(string command) => Host.Commands.Run(command);
	}
}
