/*
 * Queries an NTP server for the local clock's correction offset, and either returns it or adds it
 * to the current UTC time. The server is picked at random from ntpServers once, when the class is
 * first used, and every query goes to it on port 123 with a five-second timeout. Any failure is
 * logged and gives a zero offset, so GetTime then returns the device clock unchanged.
 */
using System;
using System.Net.Sockets;
using UnityEngine;
using GuerrillaNtp;

public class NTPTime {
	
	public static string ntpServer = "pool.ntp.org";

	public static string[] ntpServers = {
		"0.aolt.pool.ntp.org",
		"1.aolt.pool.ntp.org", 
		"2.aolt.pool.ntp.org",
		"3.aolt.pool.ntp.org"
	};
	private static string selectedPool = ntpServers[UnityEngine.Random.Range(0, ntpServers.Length)];
	
	public static TimeSpan GetOffset () {
		TimeSpan offset = TimeSpan.Zero;
		
		try {
			using (NtpClient ntpClient = new NtpClient (selectedPool, 123)) {
				ntpClient.Timeout = TimeSpan.FromSeconds (5);
				
				NtpPacket ntpPacket = ntpClient.Query ();
				
				offset = ntpPacket.CorrectionOffset;
			}
		}
		catch (Exception ex) { 
			Debug.LogError("[Exception]: " + ex);
		}

		return offset;
	}

	public static DateTime GetTime () {
		TimeSpan offset = TimeSpan.Zero;
		
		try {
			using (NtpClient ntpClient = new NtpClient (selectedPool, 123)) {
				ntpClient.Timeout = TimeSpan.FromSeconds (5);
				
				NtpPacket ntpPacket = ntpClient.Query ();
				
				offset = ntpPacket.CorrectionOffset;
			}
		}
		catch (Exception ex) { 
			Debug.LogError("[Exception]: " + ex);
		}

		DateTime currentTime = DateTime.UtcNow + offset;

		return currentTime;
		
	}
}
