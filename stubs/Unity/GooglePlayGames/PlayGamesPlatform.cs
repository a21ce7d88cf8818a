// Stand-in for Google Play Games (GooglePlayGames): no Play Games service here; the player is never signed in.
using System;
using GooglePlayGames.BasicApi;
using UnityEngine;

namespace GooglePlayGames.BasicApi
{
	public enum CommonStatusCodes { SuccessCached = -1, Success = 0, SignInRequired = 4, InternalError = 8 }

	public struct PlayGamesClientConfiguration
	{
		public bool IsRequestingAuthCode { get; private set; }

		public class Builder
		{
			bool requestAuthCode;
			public Builder RequestServerAuthCode(bool forceRefresh) { requestAuthCode = true; return this; }
			public PlayGamesClientConfiguration Build() => new PlayGamesClientConfiguration { IsRequestingAuthCode = requestAuthCode };
		}
	}

	// Values are only present (Has…) for a signed-in player, so here none are.
	public class PlayerStats
	{
		public float AvgSessonLength { get; }
		public int DaysSinceLastPlayed { get; }
		public int NumberOfPurchases { get; }
		public int NumberOfSessions { get; }
		public float SessPercentile { get; }
		public float SpendPercentile { get; }
		public float SpendProbability { get; }
		public float ChurnProbability { get; }
		public bool HasAvgSessonLength() => false;
		public bool HasDaysSinceLastPlayed() => false;
		public bool HasNumberOfPurchases() => false;
		public bool HasNumberOfSessions() => false;
		public bool HasSessPercentile() => false;
		public bool HasSpendPercentile() => false;
		public bool HasChurnProbability() => false;
		public bool HasSpendProbability() => false;
	}
}

namespace GooglePlayGames
{
	public class PlayGamesPlatform
	{
		static PlayGamesPlatform s_Instance;
		PlayGamesClientConfiguration config;

		public static bool DebugLogEnabled { get; set; }
		public static PlayGamesPlatform Instance => s_Instance ?? (s_Instance = new PlayGamesPlatform());

		public static void InitializeInstance(PlayGamesClientConfiguration configuration) { Instance.config = configuration; }
		public static void ModifyConfiguration(PlayGamesClientConfiguration configuration) { Instance.config = configuration; }
		public static PlayGamesPlatform Activate()
		{
			if (DebugLogEnabled) Debug.Log("PlayGamesPlatform activated (no Play Games service: not signed in)");
			return Instance;
		}

		/// <summary>
		/// Always false in this stub, so callers always see a signed-out player, unlike the plugin
		/// after a successful sign-in.
		/// </summary>
		public bool IsAuthenticated() => false;
		public string GetUserId() => "0";
		public string GetUserDisplayName() => "";
		public string GetServerAuthCode() => null;
		public void GetAnotherServerAuthCode(bool reAuthenticate, Action<string> callback) => PlayerLoop.Post(() => callback(null));
		/// <summary>
		/// Answers SignInRequired and an empty PlayerStats on a later frame; the plugin fetches the
		/// player's real stats.
		/// </summary>
		public void GetPlayerStats(Action<CommonStatusCodes, PlayerStats> callback) =>
			PlayerLoop.Post(() => callback(CommonStatusCodes.SignInRequired, new PlayerStats()));
		public void SignOut()
		{
			if (DebugLogEnabled) Debug.Log("PlayGamesPlatform: SignOut (was not signed in)");
		}
	}
}
