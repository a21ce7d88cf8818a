// Replacement for the Pomelo client: one JSON object per line over TCP, callbacks delivered on the main thread.
using System;
using System.Collections.Generic;
using System.IO;
using System.Net.Sockets;
using System.Text;
using System.Threading;
using SimpleJson;
using UnityEngine;

namespace Pomelo.DotNetClient
{
	public class PomeloClient : IDisposable
	{
		/// <summary>
		/// The heartbeat period is fixed at three seconds here, while Pomelo takes its heartbeat
		/// interval from the server's handshake.
		/// </summary>
		const int HeartbeatSeconds = 3;
		// Tests run the server stand-in on a free port; 0 keeps the port the client asks for.
		public static int PortOverride;
		// Requests whose answer has not yet reached its callback on the main thread (the tests wait until none is left).
		public static int Unanswered;

		readonly string m_Host;
		readonly int m_Port;
		Action<bool> m_OnClose;
		TcpClient m_Tcp;
		StreamWriter m_Writer;
		System.Threading.Timer m_Heartbeat;
		int m_NextId;
		bool m_Closed;
		bool m_Released;
		long m_LastBeatTicks = DateTime.Now.Ticks;
		readonly object m_Lock = new object();
		readonly Dictionary<int, Action<JSONNode>> m_Callbacks = new Dictionary<int, Action<JSONNode>>();
		readonly Dictionary<string, List<Action<JSONNode>>> m_Events = new Dictionary<string, List<Action<JSONNode>>>();

		public PomeloClient(string host, int port, Action<bool> onClose)
		{
			m_Host = host;
			m_Port = PortOverride > 0 ? PortOverride : port;
			m_OnClose = onClose;
		}

		public void Connect(Action<JSONNode> callback)
		{
			Thread reader = new Thread(() => Run(callback));
			reader.IsBackground = true;
			reader.Name = "Pomelo " + m_Host + ":" + m_Port;
			reader.Start();
		}

		public void request(string route, Action<JSONNode> action)
		{
			request(route, new JSONClass(), action);
		}

		public void request(string route, JSONNode msg, Action<JSONNode> action)
		{
			int id;
			lock (m_Lock)
			{
				id = ++m_NextId;
				if (action != null && !m_Closed)
				{
					m_Callbacks[id] = action;
					Interlocked.Increment(ref Unanswered);
				}
			}
			Send("{\"id\":" + id + ",\"route\":\"" + route + "\",\"body\":" + (msg ?? new JSONClass()).ToString() + "}");
		}

		public void on(string eventName, Action<JSONNode> action)
		{
			lock (m_Lock)
			{
				List<Action<JSONNode>> list;
				if (!m_Events.TryGetValue(eventName, out list))
					m_Events[eventName] = list = new List<Action<JSONNode>>();
				list.Add(action);
			}
		}

		public DateTime getHeartbeatLastTime()
		{
			return new DateTime(Interlocked.Read(ref m_LastBeatTicks));
		}

		// Closes the connection; with notify the close callback still runs, as on a drop.
		public void disconnect(bool notify)
		{
			if (Close() && notify)
				PostClose();
		}

		public void ReleaseCallback()
		{
			lock (m_Lock)
			{
				m_Released = true;
				m_OnClose = null;
				Interlocked.Add(ref Unanswered, -m_Callbacks.Count);
				m_Callbacks.Clear();
				m_Events.Clear();
			}
		}

		public void Dispose()
		{
			Close();
		}

		void Run(Action<JSONNode> connected)
		{
			StreamReader reader;
			try
			{
				TcpClient tcp = new TcpClient();
				tcp.NoDelay = true;
				tcp.Connect(m_Host, m_Port);
				NetworkStream stream = tcp.GetStream();
				reader = new StreamReader(stream, new UTF8Encoding(false));
				lock (m_Lock)
				{
					if (m_Closed) { tcp.Close(); return; }
					m_Tcp = tcp;
					m_Writer = new StreamWriter(stream, new UTF8Encoding(false));
					m_Writer.AutoFlush = true;
				}
			}
			catch (Exception e)
			{
				Debug.LogWarning("[Pomelo] connect to " + m_Host + ":" + m_Port + " failed: " + e.Message);
				if (Close())
					PostClose();
				return;
			}
			Stamp();
			m_Heartbeat = new System.Threading.Timer(_ => Send("{\"route\":\"heartbeat\"}"), null, HeartbeatSeconds * 1000, HeartbeatSeconds * 1000);
			Deliver(connected, new JSONClass());
			try
			{
				string line;
				while ((line = reader.ReadLine()) != null)
				{
					Stamp();
					if (line.Trim().Length > 0)
						Dispatch(line);
				}
			}
			catch (Exception e)
			{
				if (!m_Closed)
					Debug.LogWarning("[Pomelo] connection lost: " + e.Message);
			}
			if (Close())
				PostClose();
		}

		void Dispatch(string line)
		{
			JSONNode packet;
			try { packet = JSON.Parse(line); }
			catch (Exception e) { Debug.LogError("[Pomelo] bad packet: " + e.Message); return; }
			JSONNode body = packet.ContainsKey("body") ? packet["body"] : new JSONClass();
			if (packet.ContainsKey("id"))
			{
				int id = int.Parse(packet["id"].Value);
				Action<JSONNode> callback;
				lock (m_Lock)
				{
					if (m_Callbacks.TryGetValue(id, out callback))
						m_Callbacks.Remove(id);
				}
				if (callback != null)
					PlayerLoop.Post(() => { Interlocked.Decrement(ref Unanswered); if (!m_Released) callback(body); });
				return;
			}
			string route = packet["route"].Value;
			if (route == "heartbeat")
				return;
			List<Action<JSONNode>> handlers;
			lock (m_Lock)
			{
				if (!m_Events.TryGetValue(route, out handlers))
					return;
				handlers = new List<Action<JSONNode>>(handlers);
			}
			foreach (Action<JSONNode> handler in handlers)
				Deliver(handler, body);
		}

		void Deliver(Action<JSONNode> callback, JSONNode body)
		{
			if (callback != null)
				PlayerLoop.Post(() => { if (!m_Released) callback(body); });
		}

		void PostClose()
		{
			PlayerLoop.Post(() =>
			{
				Action<bool> onClose = m_OnClose;
				if (!m_Released && onClose != null)
					onClose(false);
			});
		}

		void Send(string line)
		{
			lock (m_Lock)
			{
				if (m_Writer == null || m_Closed)
					return;
				try { m_Writer.Write(line + "\n"); }
				catch (Exception e) { Debug.LogWarning("[Pomelo] send failed: " + e.Message); }
			}
		}

		void Stamp()
		{
			Interlocked.Exchange(ref m_LastBeatTicks, DateTime.Now.Ticks);
		}

		// Returns true for the call that actually closed the connection.
		bool Close()
		{
			lock (m_Lock)
			{
				if (m_Closed)
					return false;
				m_Closed = true;
				Interlocked.Add(ref Unanswered, -m_Callbacks.Count);
				m_Callbacks.Clear();
				if (m_Heartbeat != null)
					m_Heartbeat.Dispose();
				if (m_Tcp != null)
					m_Tcp.Close();
				return true;
			}
		}
	}
}
