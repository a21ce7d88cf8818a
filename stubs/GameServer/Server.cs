// Stand-in for the game's server: TCP line framing (one JSON object per line), sessions, heartbeats, timers and SNTP.
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Text.Encodings.Web;
using System.Text.Json;
using System.Text.Json.Nodes;

namespace GameServer;

public delegate JsonObject Route(Session s, JsonObject body);

public partial class Server
{
	static readonly JsonSerializerOptions JsonOut = new() { Encoder = JavaScriptEncoder.UnsafeRelaxedJsonEscaping };
	const int HeartbeatMs = 3000;

	public readonly object Sync = new();
	public State State { get; private set; }
	public Tables Tables { get; private set; }
	public double TimeScale { get; private set; } = 1;
	public readonly DateTime Started = DateTime.UtcNow;
	public int Port { get; private set; }
	public int NtpPort { get; private set; }
	/// The oldest client version the gate lets in (--client-version); an older client is told to update (code 2003).
	public string ClientVersion;
	public Action<string> Log = line => Console.WriteLine(line);
	/// Every request handled: route and body, for tests and the log.
	public readonly List<(string Route, JsonObject Body)> Requests = new();

	readonly Dictionary<string, Route> m_Routes = new();
	readonly List<Session> m_Sessions = new();
	readonly List<(Session To, string Line)> m_Outbox = new();
	readonly List<Job> m_Jobs = new();
	TcpListener m_Listener;
	UdpClient m_Ntp;
	Timer m_Heartbeat, m_Ticker;
	volatile bool m_Running;

	public Server(string tablesPath = null)
	{
		Tables = Tables.Load(tablesPath ?? Path.Combine(AppContext.BaseDirectory, "tables.json"));
		State = new State(this);
		RegisterAccountRoutes();
		RegisterCityRoutes();
		RegisterMapRoutes();
		RegisterSocialRoutes();
	}

	/// Listens on 127.0.0.1:port (0 = any free port) and answers SNTP on ntpPort (-1 = the same number); returns the TCP port.
	public int Start(int port, double timeScale, int ntpPort = -1)
	{
		TimeScale = timeScale;
		m_Listener = new TcpListener(IPAddress.Loopback, port);
		m_Listener.Start();
		Port = ((IPEndPoint)m_Listener.LocalEndpoint).Port;
		NtpPort = ntpPort < 0 ? Port : ntpPort;
		m_Ntp = new UdpClient(new IPEndPoint(IPAddress.Loopback, NtpPort));
		NtpPort = ((IPEndPoint)m_Ntp.Client.LocalEndPoint).Port;
		m_Running = true;
		new Thread(AcceptLoop) { IsBackground = true, Name = "server accept" }.Start();
		new Thread(NtpLoop) { IsBackground = true, Name = "server sntp" }.Start();
		m_Heartbeat = new Timer(_ => Broadcast("{\"route\":\"heartbeat\"}"), null, HeartbeatMs, HeartbeatMs);
		m_Ticker = new Timer(_ => Tick(), null, 50, 50);
		Log($"[server] listening on 127.0.0.1:{Port}, SNTP on udp 127.0.0.1:{NtpPort}, time scale {TimeScale}");
		return Port;
	}

	public void Stop()
	{
		m_Running = false;
		m_Heartbeat?.Dispose();
		m_Ticker?.Dispose();
		m_Listener?.Stop();
		m_Ntp?.Close();
		lock (Sync)
			foreach (var s in m_Sessions.ToArray())
				s.Close();
	}

	/// Scales a table duration (seconds) by the time-scale option.
	public double Scaled(double seconds) => seconds * TimeScale;

	public void On(string route, Route handler) => m_Routes[route] = handler;

	/// Queues a push to every connection of the player; sent after the current reply.
	public void Push(Player p, string route, JsonNode body)
	{
		if (p == null) return;
		foreach (var s in m_Sessions.Where(s => s.Player == p))
			Push(s, route, body);
	}

	public void Push(Session s, string route, JsonNode body) =>
		m_Outbox.Add((s, new JsonObject { ["route"] = route, ["body"] = body?.DeepClone() ?? new JsonObject() }.ToJsonString(JsonOut)));

	public void PushAll(Func<Session, bool> to, string route, JsonNode body)
	{
		foreach (var s in m_Sessions.Where(to))
			Push(s, route, body);
	}

	// ---- timers ----

	/// Starts a job that runs `finish` (under the lock) after `seconds` real seconds (already scaled).
	public Job Schedule(double seconds, Action<Job> finish)
	{
		var job = new Job { Start = DateTime.UtcNow, End = DateTime.UtcNow.AddSeconds(Math.Max(0, seconds)), Finish = finish };
		m_Jobs.Add(job);
		return job;
	}

	void Tick()
	{
		lock (Sync)
		{
			var now = DateTime.UtcNow;
			foreach (var job in m_Jobs.Where(j => !j.Done && j.End <= now).ToList())
			{
				job.Done = true;
				try { job.Finish(job); }
				catch (Exception e) { Log("[server] timer failed: " + e); }
			}
			m_Jobs.RemoveAll(j => j.Done);
			Flush();
		}
	}

	// ---- connections ----

	void AcceptLoop()
	{
		while (m_Running)
		{
			TcpClient tcp;
			try { tcp = m_Listener.AcceptTcpClient(); }
			catch { return; }
			var s = new Session(this, tcp);
			lock (Sync) m_Sessions.Add(s);
			new Thread(() => ReadLoop(s)) { IsBackground = true, Name = "server session " + s.Id }.Start();
		}
	}

	void ReadLoop(Session s)
	{
		try
		{
			string line;
			while ((line = s.Reader.ReadLine()) != null)
				if (line.Trim().Length > 0)
					Handle(s, line);
		}
		catch (Exception e) when (e is IOException || e is ObjectDisposedException) { }
		lock (Sync)
		{
			m_Sessions.Remove(s);
		}
		s.Close();
	}

	void Handle(Session s, string line)
	{
		JsonObject packet;
		try { packet = JsonNode.Parse(line).AsObject(); }
		catch (Exception e) { Log("[server] bad packet: " + e.Message); return; }
		string route = J.S(packet["route"]);
		if (route == "heartbeat" || packet["id"] == null)
			return;
		var body = packet["body"] as JsonObject ?? new JsonObject();
		JsonObject reply;
		lock (Sync)
		{
			Requests.Add((route, body));
			if (!m_Routes.TryGetValue(route, out var handler))
			{
				Log("[server] unknown route " + route + " " + body.ToJsonString(JsonOut));
				reply = new JsonObject { ["code"] = 500, ["error"] = "unknown route" };
			}
			else
			{
				try { reply = handler(s, body) ?? new JsonObject(); }
				catch (Exception e)
				{
					Log("[server] " + route + " failed: " + e);
					reply = new JsonObject { ["code"] = 500, ["error"] = e.Message };
				}
			}
			if (!reply.ContainsKey("code"))
				reply["code"] = 200;
			Log($"[server] {route} -> {J.I(reply["code"])}");
			s.Send(new JsonObject { ["id"] = packet["id"].DeepClone(), ["body"] = reply }.ToJsonString(JsonOut));
			Flush();
		}
	}

	void Flush()
	{
		var lines = m_Outbox.ToList();
		m_Outbox.Clear();
		foreach (var (to, text) in lines)
			to.Send(text);
	}

	void Broadcast(string line)
	{
		lock (Sync)
			foreach (var s in m_Sessions)
				s.Send(line);
	}

	// ---- SNTP (RFC 4330 server reply) ----

	void NtpLoop()
	{
		while (m_Running)
		{
			try
			{
				var from = new IPEndPoint(IPAddress.Any, 0);
				byte[] req = m_Ntp.Receive(ref from);
				if (req.Length < 48) continue;
				var now = DateTime.UtcNow;
				var rep = new byte[48];
				rep[0] = (byte)((req[0] & 0x38) | 4);     // LI 0, client's version, server mode
				rep[1] = 1;                                // stratum
				rep[2] = req[2];
				rep[3] = 0xEC;                             // precision 2^-20
				Encoding.ASCII.GetBytes("LOCL").CopyTo(rep, 12);
				WriteNtpTime(rep, 16, now);
				Array.Copy(req, 40, rep, 24, 8);          // origin = client's transmit time
				WriteNtpTime(rep, 32, now);
				WriteNtpTime(rep, 40, DateTime.UtcNow);
				m_Ntp.Send(rep, rep.Length, from);
			}
			catch (Exception) when (!m_Running) { return; }
			catch (SocketException) { }
		}
	}

	static void WriteNtpTime(byte[] b, int offset, DateTime time)
	{
		long ticks = (time - new DateTime(1900, 1, 1, 0, 0, 0, DateTimeKind.Utc)).Ticks;
		ulong v = ((ulong)(ticks / TimeSpan.TicksPerSecond) << 32) | ((ulong)(ticks % TimeSpan.TicksPerSecond) << 32) / TimeSpan.TicksPerSecond;
		for (int i = 7; i >= 0; i--) { b[offset + i] = (byte)v; v >>= 8; }
	}
}

/// One client connection; Player is set by the connector's entry.
public class Session
{
	static int s_NextId;
	readonly TcpClient m_Tcp;
	readonly StreamWriter m_Writer;
	public readonly int Id = Interlocked.Increment(ref s_NextId);
	public readonly Server Server;
	public readonly StreamReader Reader;
	public Player Player;
	public readonly HashSet<string> Channels = new();
	public readonly HashSet<int> Zones = new();

	public Session(Server server, TcpClient tcp)
	{
		Server = server;
		m_Tcp = tcp;
		var stream = tcp.GetStream();
		Reader = new StreamReader(stream, new UTF8Encoding(false));
		m_Writer = new StreamWriter(stream, new UTF8Encoding(false)) { AutoFlush = true };
	}

	public void Send(string line)
	{
		lock (m_Writer)
		{
			try { m_Writer.Write(line + "\n"); }
			catch (Exception e) when (e is IOException || e is ObjectDisposedException) { }
		}
	}

	public void Close()
	{
		try { m_Tcp.Close(); } catch (ObjectDisposedException) { }
	}
}

/// A running timer (build, research, train, heal, march...): finishes at End unless sped up or cancelled.
public class Job
{
	public DateTime Start, End;
	public Action<Job> Finish;
	public bool Done;
	public JsonObject Info = new();
	public int TimeLeft => (int)Math.Ceiling(Math.Max(0, (End - DateTime.UtcNow).TotalSeconds));
	public int RealTime => Math.Max(1, (int)Math.Ceiling((End - Start).TotalSeconds));
	public void Cancel() => Done = true;
	/// Takes seconds off (scaled) — a speed-up; the finish runs on the next tick when it reaches zero.
	public void SpeedUp(double seconds) => End = End.AddSeconds(-seconds);
}
