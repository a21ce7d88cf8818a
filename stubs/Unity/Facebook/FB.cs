// Stand-in for the Facebook SDK (Facebook.Unity): no Facebook here. Init succeeds, nobody is logged in, login answers an error, Graph calls answer an error.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace Facebook.Unity
{
	public enum HttpMethod { GET, POST, DELETE }
	public delegate void InitDelegate();
	public delegate void HideUnityDelegate(bool isUnityShown);
	public delegate void FacebookDelegate<T>(T result) where T : IResult;

	public interface IResult
	{
		string Error { get; }
		string RawResult { get; }
	}
	public interface IGraphResult : IResult { }
	public interface ILoginResult : IResult { AccessToken AccessToken { get; } }

	public class AccessToken
	{
		public static AccessToken CurrentAccessToken { get; internal set; }
		public string TokenString { get; internal set; }
		public string UserId { get; internal set; }
		public DateTime ExpirationTime { get; internal set; }
	}

	class Result : IGraphResult, ILoginResult
	{
		public Result(string error) { Error = error; RawResult = "{\"error\":{\"message\":\"" + error + "\"}}"; }
		public string Error { get; }
		public string RawResult { get; }
		public AccessToken AccessToken => null;
	}

	public static class FB
	{
		const string Unavailable = "Facebook is not available";

		public static bool IsInitialized { get; private set; }
		public static bool IsLoggedIn => AccessToken.CurrentAccessToken != null;

		// Callbacks arrive on a later frame, as from the SDK.
		public static void Init(InitDelegate onInitComplete = null, HideUnityDelegate onHideUnity = null, string authResponse = null)
		{
			IsInitialized = true;
			if (onInitComplete != null) PlayerLoop.Post(() => onInitComplete());
		}

		/// <summary>
		/// Login never succeeds in this stub: the callback gets an error result whose AccessToken
		/// is null, where the SDK would show a login dialog.
		/// </summary>
		public static void LogInWithReadPermissions(IEnumerable<string> permissions = null, FacebookDelegate<ILoginResult> callback = null) => Answer(callback, "Login: " + Unavailable);
		public static void LogInWithPublishPermissions(IEnumerable<string> permissions = null, FacebookDelegate<ILoginResult> callback = null) => Answer(callback, "Login: " + Unavailable);
		public static void LogOut() { AccessToken.CurrentAccessToken = null; }

		public static void API(string query, HttpMethod method, FacebookDelegate<IGraphResult> callback = null, IDictionary<string, string> formData = null) =>
			Answer(callback, method + " " + query + ": " + Unavailable);

		/// <summary>
		/// Only logged here; the SDK would send a purchase app event.
		/// </summary>
		public static void LogPurchase(float logPurchase, string currency = null, Dictionary<string, object> parameters = null) =>
			Debug.Log($"FB: LogPurchase {logPurchase} {currency} dropped");

		static void Answer<T>(FacebookDelegate<T> callback, string error) where T : IResult
		{
			if (callback != null) PlayerLoop.Post(() => callback((T)(IResult)new Result(error)));
		}
	}
}
