// Stand-in for GuerrillaNtp: a real SNTP query over UDP, sent to NtpClient.HostOverride (this machine) instead of the host the caller names.
using System;
using System.Net;
using System.Net.Sockets;

namespace GuerrillaNtp
{
	public class NtpClient : IDisposable
	{
		// Replaces the caller's host (and port, when non-zero) so no query leaves this machine.
		public static string HostOverride = "127.0.0.1";
		public static int PortOverride;

		readonly UdpClient socket = new UdpClient();
		readonly string host;
		readonly int port;

		/// <summary>
		/// When HostOverride is null or empty the caller's host is used, and a zero PortOverride
		/// keeps the caller's port; GuerrillaNtp itself queries the endpoint it is given.
		/// </summary>
		public NtpClient(string host, int port)
		{
			this.host = string.IsNullOrEmpty(HostOverride) ? host : HostOverride;
			this.port = PortOverride != 0 ? PortOverride : port;
		}

		public TimeSpan Timeout { get; set; } = TimeSpan.FromSeconds(1);

		public NtpPacket Query()
		{
			NtpPacket request = NtpPacket.CreateRequest();
			socket.Client.ReceiveTimeout = (int)Timeout.TotalMilliseconds;
			socket.Connect(host, port);
			socket.Send(request.Bytes, request.Bytes.Length);
			IPEndPoint from = null;
			byte[] reply = socket.Receive(ref from);   // throws SocketException (TimedOut) when nothing answers
			NtpPacket response = new NtpPacket(reply) { DestinationTimestamp = DateTime.UtcNow };
			if (reply.Length < 48 || response.Mode != 4 || response.OriginTimestamp != request.TransmitTimestamp)
				throw new InvalidOperationException("Invalid SNTP reply from " + host + ":" + port);
			return response;
		}

		public void Dispose() => socket.Dispose();
	}

	public class NtpPacket
	{
		const ulong Tps = TimeSpan.TicksPerSecond;
		static readonly DateTime Epoch = new DateTime(1900, 1, 1, 0, 0, 0, DateTimeKind.Utc);

		public NtpPacket(byte[] bytes) { Bytes = bytes; }
		public byte[] Bytes { get; }
		public int Mode => Bytes[0] & 7;
		public DateTime OriginTimestamp => Read(24);
		public DateTime ReceiveTimestamp => Read(32);
		public DateTime TransmitTimestamp => Read(40);
		public DateTime DestinationTimestamp { get; set; }

		// ((T2 - T1) + (T3 - T4)) / 2
		public TimeSpan CorrectionOffset =>
			TimeSpan.FromTicks(((ReceiveTimestamp - OriginTimestamp) + (TransmitTimestamp - DestinationTimestamp)).Ticks / 2);

		internal static NtpPacket CreateRequest()
		{
			NtpPacket p = new NtpPacket(new byte[48]);
			p.Bytes[0] = (4 << 3) | 3;   // version 4, client mode
			p.Write(40, DateTime.UtcNow);
			return p;
		}

		DateTime Read(int offset)
		{
			ulong v = 0;
			for (int i = 0; i < 8; i++) v = (v << 8) | Bytes[offset + i];
			return Epoch.AddTicks((long)(v >> 32) * TimeSpan.TicksPerSecond + (long)((v & 0xFFFFFFFF) * Tps >> 32));
		}

		void Write(int offset, DateTime time)
		{
			long ticks = (time - Epoch).Ticks;
			ulong v = ((ulong)(ticks / TimeSpan.TicksPerSecond) << 32) | ((ulong)(ticks % TimeSpan.TicksPerSecond) << 32) / Tps;
			for (int i = 7; i >= 0; i--) { Bytes[offset + i] = (byte)v; v >>= 8; }
		}
	}
}
