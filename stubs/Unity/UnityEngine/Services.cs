// Stand-in for Unity's scene loading, UnityEvent, WWW (loopback-only HTTP), Social, Ads, Analytics and Android JNI: no outside services.
using System;
using System.Collections.Generic;
using System.Net;
using System.Net.Http;
using System.Threading.Tasks;

namespace UnityEngine.SceneManagement
{
	// No scenes exist: loading one only logs its name.
	public static class SceneManager
	{
		/// <summary>
		/// Loading by name only writes a log line here, so the current objects stay as they are,
		/// while Unity replaces the loaded scene.
		/// </summary>
		public static void LoadScene(string sceneName) => Debug.Log("SceneManager.LoadScene: " + sceneName);
		public static AsyncOperation LoadSceneAsync(string sceneName) { LoadScene(sceneName); return new AsyncOperation(); }
	}
}

namespace UnityEngine.Events
{
	public delegate void UnityAction();
	public class UnityEvent
	{
		readonly List<UnityAction> m_Calls = new List<UnityAction>();
		public void AddListener(UnityAction call) => m_Calls.Add(call);
		public void Invoke() { foreach (UnityAction a in m_Calls.ToArray()) a(); }
	}
}

namespace UnityEngine
{
	// HTTP for loopback addresses only; any other host answers an error without touching the network.
	public sealed class WWW : CustomYieldInstruction, IDisposable
	{
		static readonly HttpClient s_Http = new HttpClient { Timeout = TimeSpan.FromSeconds(10) };
		readonly Task<byte[]> m_Task;

		public WWW(string url)
		{
			this.url = url;
			if (Uri.TryCreate(url, UriKind.Absolute, out Uri uri) && (uri.IsLoopback || (IPAddress.TryParse(uri.Host, out IPAddress ip) && IPAddress.IsLoopback(ip))))
				m_Task = s_Http.GetByteArrayAsync(uri);
			else
				error = "Cannot resolve destination host (only loopback is reachable)";
		}
		public string url { get; }
		public override bool keepWaiting => !isDone;
		public bool isDone => m_Task == null || m_Task.IsCompleted;
		/// <summary>
		/// A failed loopback request leaves error null until bytes, text or texture is read,
		/// because only the bytes getter copies the fault's message; Unity's WWW sets error as soon
		/// as the request is done.
		/// </summary>
		public string error { get; private set; }
		public byte[] bytes
		{
			get
			{
				if (m_Task == null || !m_Task.IsCompleted) return new byte[0];
				if (m_Task.IsFaulted) { error = m_Task.Exception.GetBaseException().Message; return new byte[0]; }
				return m_Task.Result;
			}
		}
		public string text => System.Text.Encoding.UTF8.GetString(bytes);
		public Texture2D texture { get { Texture2D t = new Texture2D(2, 2); t.LoadImage(bytes); return t; } }
		public static string EscapeURL(string s) => WebUtility.UrlEncode(s);
		public void Dispose() { }
	}

	// The social platform in use; the stand-in user never signs in.
	public static class Social
	{
		public static SocialPlatforms.ISocialPlatform Active { get; set; } = new SocialPlatforms.Local();
		public static SocialPlatforms.ILocalUser localUser => Active.localUser;
		public static void ReportProgress(string achievementID, double progress, Action<bool> callback) => Active.ReportProgress(achievementID, progress, callback);
		public static void ReportScore(long score, string board, Action<bool> callback) => Active.ReportScore(score, board, callback);
		public static void LoadAchievements(Action<SocialPlatforms.IAchievement[]> callback) => Active.LoadAchievements(callback);
		public static void ShowAchievementsUI() => Active.ShowAchievementsUI();
		public static void ShowLeaderboardUI() => Active.ShowLeaderboardUI();
	}

	// No Java VM: static fields and calls answer default values.
	public class AndroidJavaObject : IDisposable
	{
		public AndroidJavaObject(string className, params object[] args) { }
		public T Call<T>(string methodName, params object[] args) => default;
		public void Call(string methodName, params object[] args) { }
		public T GetStatic<T>(string fieldName) => default;
		public T CallStatic<T>(string methodName, params object[] args) => default;
		public void Dispose() { }
	}
	public class AndroidJavaClass : AndroidJavaObject
	{
		public AndroidJavaClass(string className) : base(className) { }
	}
	public static class AndroidJNI
	{
		public static int AttachCurrentThread() => 0;
	}
}

namespace UnityEngine.SocialPlatforms
{
	public interface ILocalUser
	{
		bool authenticated { get; }
		void Authenticate(Action<bool> callback);
	}
	public interface IAchievement
	{
		string id { get; }
		bool completed { get; }
	}
	public interface ISocialPlatform
	{
		ILocalUser localUser { get; }
		void ReportProgress(string achievementID, double progress, Action<bool> callback);
		void ReportScore(long score, string board, Action<bool> callback);
		void LoadAchievements(Action<IAchievement[]> callback);
		void ShowAchievementsUI();
		void ShowLeaderboardUI();
	}

	// Unity's default platform where no service exists: nobody signs in, every request answers false.
	public sealed class Local : ISocialPlatform, ILocalUser
	{
		public ILocalUser localUser => this;
		public bool authenticated => false;
		public void Authenticate(Action<bool> callback) => callback?.Invoke(false);
		public void ReportProgress(string achievementID, double progress, Action<bool> callback) => callback?.Invoke(false);
		public void ReportScore(long score, string board, Action<bool> callback) => callback?.Invoke(false);
		public void LoadAchievements(Action<IAchievement[]> callback) => callback?.Invoke(new IAchievement[0]);
		public void ShowAchievementsUI() => Debug.Log("Social: achievements UI is not available");
		public void ShowLeaderboardUI() => Debug.Log("Social: leaderboard UI is not available");
	}
}

namespace UnityEngine.Advertisements
{
	public enum ShowResult { Failed, Skipped, Finished }
	public class ShowOptions
	{
		public Action<ShowResult> resultCallback { get; set; }
	}
	// No ads: nothing is ever ready, and showing one answers Failed.
	public static class Advertisement
	{
		public static bool IsReady(string placementId) => false;
		public static void Show(string placementId, ShowOptions options) => options?.resultCallback?.Invoke(ShowResult.Failed);
	}
}

namespace UnityEngine.Analytics
{
	public enum AnalyticsResult { Ok }
	// Events are logged and dropped.
	public static class Analytics
	{
		public static AnalyticsResult Transaction(string productId, decimal amount, string currency)
		{
			Debug.Log($"Analytics.Transaction {productId} {amount} {currency}");
			return AnalyticsResult.Ok;
		}
		public static AnalyticsResult CustomEvent(string customEventName, IDictionary<string, object> eventData)
		{
			Debug.Log($"Analytics.CustomEvent {customEventName} ({eventData?.Count ?? 0} values)");
			return AnalyticsResult.Ok;
		}
	}
}

namespace UnityEngine.UI
{
	// Only `using UnityEngine.UI;` lines refer to this namespace; this type makes it exist.
	public static class NamespacePlaceholder { }
}
