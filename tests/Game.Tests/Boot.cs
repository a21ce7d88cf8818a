// Boots the client the way host/ does, against the game server stand-in run in-process on a free loopback port.
using System;
using System.Globalization;
using System.IO;
using System.Linq;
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
			if (!sideChoice && Game.Instance.User.PlayerSide == PlayerSide.None)
				Tap("Select Player Side/Close Button");
			return gm;
		}

		// The client started again on the same device (its PlayerPrefs kept) against the same server.
		public static GameManager Relaunch()
		{
			PlayerLoop.Reset();
			Pomelo.DotNetClient.PomeloClient.Unanswered = 0;
			CultureInfo.CurrentCulture = CultureInfo.CurrentUICulture = CultureInfo.InvariantCulture;
			// The client's statics, as a new process has them.
			GameManager.isGameInit = GameManager.isMailOpen = UIChangeCountryFlagModal.isAllianceCountryFlagSelector = false;
			GameManager.inCityView = true;
			foreach (string cells in new[] { "m_SubscribedCells", "cachedResources" })
				((System.Collections.IList)typeof(CellSubscriptionManager).GetField(cells, System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Static).GetValue(null)).Clear();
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

		// A player's tap on the object at the path once a player could tap it (shown, and on), then frames until the
		// client has the answers to what it sent.
		public static void Tap(string path) => Until(() => Host.Commands.Untappable(path), () => Run("click " + path), "clicked");

		public static void Tap(Component target) => Until(() => Host.Commands.Untappable(target.gameObject), () => Host.Commands.Click(target.gameObject), "clicked");

		// Typing into the field at the path (and submitting it) once it is shown, then frames until it is answered.
		public static void Type(string path, string text) => Until(() => Host.Commands.Untappable(path), () => Run("input " + path + " " + text), "typed");

		// A player waits until the object shows, and acts once it has been drawn (its scripts have started).
		static void Until(Func<string> refused, Func<string> act, string done)
		{
			string result = refused();
			if (result != null) {
				Assert.True(PlayerLoop.RunUntil(() => (result = refused()) == null, 10), result);
				PlayerLoop.RunFrame();
			}
			Assert.StartsWith(done, act());
			Answered();
		}

		// Runs the player loop until every request the client sent has its answer handled and the UI is not blocked, for a
		// few frames (so the coroutines that wait on an answer have gone on with it).
		public static bool Answered()
		{
			int quiet = 0;
			return PlayerLoop.RunUntil(() => (Pomelo.DotNetClient.PomeloClient.Unanswered <= 0 && !GameManager.Instance.uiComponents.fullScreenPreloader.activeSelf ? ++quiet : quiet = 0) > 3, 10);
		}

		// A tap a player cannot make: the object at the path shows, but it is off, so nothing happens.
		public static void Refused(string path)
		{
			PlayerLoop.RunUntil(() => Host.Commands.Untappable(path)?.EndsWith(" is off") != false, 10);
			Assert.EndsWith(" is off", Run("click " + path));
		}

		// Runs the player loop for a span of game time (which a busy machine's slow frames stretch in wall time).
		public static void Span(float seconds)
		{
			float end = Time.time + seconds;
			PlayerLoop.RunUntil(() => Time.time >= end, 30);
		}

		// The parts of that kind under the object, shown ones only unless asked (the generic lookup would add a blank part to
		// a scene placeholder that has none, which a wait then counts).
		public static T[] Parts<T>(Component under, bool hidden = false) => under.GetComponentsInChildren(typeof(T), hidden).Cast<T>().ToArray();

		// The labels under the object at the path, once they include the text.
		public static string Shows(string path, string text)
		{
			string shown = null;
			Assert.True(PlayerLoop.RunUntil(() => (shown = Run("show " + path)).Contains(text), 10), shown);
			return shown;
		}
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
