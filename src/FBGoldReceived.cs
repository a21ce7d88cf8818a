/*
 * Records one gold gift from a friend, built either from a server JSON entry or locally from a
 * sender id.
 */
using SimpleJson;
using System;
using System.Globalization;
using UnityEngine;

public class FBGoldReceived
{
	private string m_SenderId;

	private int m_TimeLeft;

	private string m_Timestamp;

	private DateTime m_ExpireTime;

	private bool m_IsCollected;

	public string SenderId
	{
		get
		{
			return this.m_SenderId;
		}
	}

	public int TimeLeft
	{
		get
		{
			return this.m_TimeLeft;
		}
		set
		{
			this.m_TimeLeft = value;
		}
	}

	public DateTime ExpireTime
	{
		get
		{
			return this.m_ExpireTime;
		}
	}

	public bool IsCollected
	{
		get
		{
			return this.m_IsCollected;
		}
	}

	public FBGoldReceived()
	{
	}

	public FBGoldReceived(JSONNode json)
	{     
		this.m_SenderId = ConvertJson.ToString(DictionaryExtensions.GetValue(json, "senderId"));
		this.m_TimeLeft = ConvertJson.ToInt32(DictionaryExtensions.GetValue(json, "timeLeft"));
		this.m_Timestamp = ConvertJson.ToString(DictionaryExtensions.GetValue(json, "sentOn"));
		string str = ConvertJson.ToString(DictionaryExtensions.GetValue(json, "collected"));
		// Only the exact text yes marks the gift collected; anything else, including a missing
		// value, leaves it uncollected.
		this.m_IsCollected = str == "yes" ? true : false;
		DateTime localTimeFromUTC;
		// The sentOn stamp must have milliseconds and a trailing Z; the parse keeps it in UTC, and
		// on failure ExpireTime stays at the default DateTime.
		if (DateTime.TryParseExact(this.m_Timestamp, "yyyy-MM-dd'T'HH:mm:ss.fff'Z'", CultureInfo.InvariantCulture, DateTimeStyles.AssumeUniversal | DateTimeStyles.AdjustToUniversal, out localTimeFromUTC))
		{
			this.m_ExpireTime = localTimeFromUTC.AddHours(24.0);
		}
	}

	/// <summary>
	/// A locally made gift expires 24 hours after now in UTC, matching the UTC basis of the JSON
	/// path.
	/// </summary>
	public FBGoldReceived(string senderId)
	{
		this.m_SenderId = senderId;
		this.m_TimeLeft = 0;
		this.m_IsCollected = false;
		this.m_ExpireTime = DateTime.UtcNow.AddHours(24.0);
	}
}
