// Stand-in for InternetReachabilityVerifier: NetVerified while a TCP connect to the game server (CheckHost:CheckPort) succeeds, Offline when not; re-checks every few seconds.
using System;
using System.Collections;
using System.Net.Sockets;
using UnityEngine;

public class InternetReachabilityVerifier : MonoBehaviour
{
	public enum Status { Offline, PendingVerification, Error, Mismatch, NetVerified }
	public delegate void StatusChangedDelegate(Status newStatus);

	public static string CheckHost = "127.0.0.1";
	public static int CheckPort = 3014;
	public static float CheckInterval = 5f;

	public static InternetReachabilityVerifier Instance { get; private set; }
	public StatusChangedDelegate statusChangedDelegate;
	Status m_Status = Status.PendingVerification;

	public Status status
	{
		get { return m_Status; }
		private set
		{
			if (value == m_Status) return;
			m_Status = value;
			statusChangedDelegate?.Invoke(value);
		}
	}

	void Awake() { Instance = this; }
	void OnEnable() { StartCoroutine(Verify()); }

	IEnumerator Verify()
	{
		while (true)
		{
			string host = CheckHost;
			int port = CheckPort;
			System.Threading.Tasks.Task<bool> probe = System.Threading.Tasks.Task.Run(() => Probe(host, port));
			while (!probe.IsCompleted) yield return null;
			// Only NetVerified and Offline are set here; Error and Mismatch, which the real
			// verifier can report, never occur.
			status = probe.Result ? Status.NetVerified : Status.Offline;
			yield return new WaitForSeconds(CheckInterval);
		}
	}

	static bool Probe(string host, int port)
	{
		try
		{
			using (TcpClient client = new TcpClient())
				return client.ConnectAsync(host, port).Wait(TimeSpan.FromSeconds(3)) && client.Connected;
		}
		catch (Exception) { return false; }
	}
}
