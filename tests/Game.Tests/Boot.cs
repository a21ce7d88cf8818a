// Boots the client the way host/ does, against the game server stand-in run in-process on a free loopback port.
using System;
using System.Globalization;
using System.IO;
using System.Net.Sockets;
using System.Text.Json.Nodes;
using GameServer;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace ClientTests
{
	public static class Boot
	{
		public static Server Server;

		public static Server StartServer(int port = 0, double timeScale = 0.001)
		{
			Server = new Server { Log = line => { } };
			int bound = Server.Start(port, timeScale);
			Pomelo.DotNetClient.PomeloClient.PortOverride = bound;
			InternetReachabilityVerifier.CheckPort = bound;
			InternetReachabilityVerifier.CheckInterval = 0.5f;
			GuerrillaNtp.NtpClient.PortOverride = Server.NtpPort;
			return Server;
		}

		// A new server (set up by setUp before anyone logs in) and a new install of the client (empty PlayerPrefs),
		// started as the player starts it; the first side choice is closed as the player closes it, unless the test
		// is about it.
		public static GameManager Start(double timeScale = 0.001, Action<Server> setUp = null, bool sideChoice = false)
		{
			Server?.Stop();
			PlayerPrefs.Path = Path.Combine(Path.GetTempPath(), "game-tests-" + Guid.NewGuid() + ".json");
			StartServer(0, timeScale);
			setUp?.Invoke(Server);
			GameManager gm = Relaunch();
			if (!sideChoice && gm.uiWindows.selectPlayerSide.gameObject.activeInHierarchy)
				Assert.StartsWith("clicked", Run("click Select Player Side/Close Button"));
			return gm;
		}

		// The client started again on the same device (its PlayerPrefs kept) against the same server.
		public static GameManager Relaunch()
		{
			PlayerLoop.Reset();
			CultureInfo.CurrentCulture = CultureInfo.CurrentUICulture = CultureInfo.InvariantCulture;
			// The client's statics, as a new process has them.
			GameManager.isGameInit = GameManager.isMailOpen = UIChangeCountryFlagModal.isAllianceCountryFlagSelector = false;
			UIWindow.mHistory.Clear();
			UIWindow.mFading.Clear();
			UIWindow.SetActiveWindow(null);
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

	// A second player's device: logs in over its own connection and sends requests as that client would.
	public sealed class Device : IDisposable
	{
		readonly TcpClient m_Tcp = new TcpClient("127.0.0.1", Boot.Server.Port);
		readonly StreamReader m_Reader;
		readonly StreamWriter m_Writer;
		int m_NextId;
		public readonly int Id;

		public Device(string uid = null)
		{
			m_Reader = new StreamReader(m_Tcp.GetStream());
			m_Writer = new StreamWriter(m_Tcp.GetStream()) { AutoFlush = true };
			Id = (int)Request("connector.entryHandler.entry", new JsonObject { ["newUid"] = uid ?? Guid.NewGuid().ToString() })["user"]["id"];
		}

		public GameServer.Player Player { get { lock (Boot.Server.Sync) return Boot.Server.State.Find(Id); } }

		public JsonObject Request(string route, JsonObject body)
		{
			int id = ++m_NextId;
			m_Writer.Write(new JsonObject { ["id"] = id, ["route"] = route, ["body"] = body }.ToJsonString() + "\n");
			while (true) {
				JsonObject packet = JsonNode.Parse(m_Reader.ReadLine()).AsObject();
				if (packet["id"] != null && (int)packet["id"] == id)
					return packet["body"].AsObject();
			}
		}

		public void Dispose() => m_Tcp.Close();
	}
}
