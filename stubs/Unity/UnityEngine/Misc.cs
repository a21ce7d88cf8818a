// Stand-in for Unity's platform statics (Debug, Application, Screen, SystemInfo, Input, Physics, GUI): a console, an Android-like device, no input.
using System;
using System.IO;
using System.Linq;
using System.Security.Cryptography;
using System.Text;

namespace UnityEngine
{
	public static class Debug
	{
		/// <summary>
		/// Always false in this stub; Unity gives true in the Editor and in development builds.
		/// </summary>
		public static bool isDebugBuild => false; // a release player
		static void Write(string prefix, object message)
		{
			string text = prefix + (message ?? "Null");
			lock (typeof(Debug)) Console.Out.WriteLine(text);
		}
		public static void Log(object message) => Write("", message);
		/// <summary>
		/// The context object is ignored here; Unity uses it to highlight that object in the Editor
		/// console.
		/// </summary>
		public static void Log(object message, Object context) => Write("", message);
		public static void LogWarning(object message) => Write("[warning] ", message);
		public static void LogWarning(object message, Object context) => Write("[warning] ", message);
		public static void LogError(object message) => Write("[error] ", message);
		public static void LogError(object message, Object context) => Write("[error] ", message);
		public static void LogException(Exception exception) => Write("[exception] ", OneLine(exception));
		public static void LogException(Exception exception, Object context) => Write("[exception] ", OneLine(exception) + (Object.IsNull(context) ? "" : $" (on {context.name})"));
		// Type, message and the innermost frame outside the runtime libraries, on one line.
		static string OneLine(Exception e)
		{
			string text = $"{e.GetType().Name}: {e.Message}";
			for (Exception inner = e.InnerException; inner != null; e = inner, inner = inner.InnerException) text += $" -> {inner.GetType().Name}: {inner.Message}";
			string[] frames = (e.StackTrace ?? "").Split('\n').Select(f => f.Trim()).Where(f => f.Length > 0).ToArray();
			string frame = frames.FirstOrDefault(f => !f.StartsWith("at System.") && !f.StartsWith("at Microsoft.")) ?? frames.FirstOrDefault();
			return frame != null ? text + " " + frame : text;
		}
	}

	public enum RuntimePlatform { OSXEditor = 0, OSXPlayer = 1, WindowsPlayer = 2, WindowsEditor = 7, IPhonePlayer = 8, Android = 11, LinuxPlayer = 13, WebGLPlayer = 17 }
	public enum SystemLanguage { Arabic = 1, Chinese = 6, Dutch = 9, English = 10, French = 14, German = 15, Italian = 21, Japanese = 22, Korean = 23, Polish = 27, Portuguese = 28, Russian = 30, Spanish = 34, Turkish = 37, Unknown = 42 }
	public enum NetworkReachability { NotReachable, ReachableViaCarrierDataNetwork, ReachableViaLocalAreaNetwork }

	public static class Application
	{
		internal static bool s_QuitRequested;
		public static bool isQuitRequested => s_QuitRequested;
		/// <summary>
		/// Always Android in this stub, whatever machine runs it; Unity reports the platform it
		/// actually runs on.
		/// </summary>
		public static RuntimePlatform platform => RuntimePlatform.Android;
		public static bool isPlaying => true;
		public static string identifier { get; set; } = "com.standin.client";
		public static string version { get; set; } = "1.0";
		public static SystemLanguage systemLanguage { get; set; } = SystemLanguage.English;
		public static NetworkReachability internetReachability => NetworkReachability.ReachableViaLocalAreaNetwork;
		public static int targetFrameRate { get; set; } = -1;
		public static string dataPath => AppContext.BaseDirectory;
		public static string persistentDataPath
		{
			get { string p = Path.Combine(Directory.GetCurrentDirectory(), "persistent"); Directory.CreateDirectory(p); return p; }
		}
		/// <summary>
		/// This stub only logs the URL; Unity opens it.
		/// </summary>
		public static void OpenURL(string url) => Debug.Log("Application.OpenURL: " + url);
		public static void Quit() { s_QuitRequested = true; Debug.Log("Application.Quit"); }
	}

	public static class SleepTimeout { public const int NeverSleep = -1, SystemSetting = -2; }

	public static class Screen
	{
		/// <summary>
		/// Size and dpi are fixed in this stub; Unity reports the real screen.
		/// </summary>
		public static int width => 1280;
		public static int height => 720;
		public static float dpi => 320;
		public static Rect safeArea => new Rect(0, 0, width, height);
		public static int sleepTimeout { get; set; } = SleepTimeout.SystemSetting;
	}

	public static class SystemInfo
	{
		static string s_Id;
		// A stable id per machine (settable, e.g. to play a second device).
		public static string deviceUniqueIdentifier
		{
			get => s_Id ??= Convert.ToHexString(SHA1.HashData(Encoding.UTF8.GetBytes(Environment.MachineName + "/" + Environment.UserName))).ToLowerInvariant();
			// Unity's property is read-only; this stub also accepts a value.
			set => s_Id = value;
		}
		public static string deviceModel => "Stand-in Device";
		public static string operatingSystem => "Android OS 10 / API-29";
	}

	public enum KeyCode { None = 0, Escape = 27, R = 114 }
	public struct Touch
	{
		public Vector2 position { get; set; }
	}

	// No keys; the pointer is where the last finger touched (the FingerGestures stand-in sets it), and a tap
	// (UICamera.Notify "OnClick") presses the first mouse button for the frame that follows.
	public static class Input
	{
		internal static Vector3 s_MousePosition;
		internal static int s_PressedFrame = -1;
		public static Vector3 mousePosition => s_MousePosition;
		/// <summary>
		/// A held button is never reported in this stub, even on the frame GetMouseButtonDown is
		/// true; Unity reports it while the button is held.
		/// </summary>
		public static bool GetMouseButton(int button) => false;
		public static bool GetMouseButtonDown(int button) => button == 0 && Time.frameCount == s_PressedFrame;
		public static bool GetKeyDown(KeyCode key) => false;
		public static Touch[] touches => new Touch[0];
		public static int touchCount => 0;
	}

	public struct RaycastHit
	{
		public Collider collider { get; set; }
		public Vector3 point { get; set; }
	}

	// No physics simulation. A ray (cast along z, as the client's orthographic cameras do) hits the enabled box
	// collider of an active object, on a layer of the mask, whose bounds hold the ray's x and y; the nearest wins.
	public static class Physics
	{
		public static bool Raycast(Ray ray, out RaycastHit hitInfo, float maxDistance, int layerMask)
		{
			hitInfo = default;
			BoxCollider hit = null;
			foreach (GameObject go in GameObject.LiveObjects())
				if (go.activeInHierarchy && (layerMask & (1 << go.layer)) != 0)
					foreach (BoxCollider box in go.GetComponents<BoxCollider>())
					{
						Bounds b = box.bounds;
						if (box.enabled && ray.origin.x >= b.min.x && ray.origin.x <= b.max.x && ray.origin.y >= b.min.y && ray.origin.y <= b.max.y
							&& (hit == null || b.center.z < hit.bounds.center.z))
							hit = box;
					}
			if (hit == null) return false;
			hitInfo = new RaycastHit { collider = hit, point = new Vector3(ray.origin.x, ray.origin.y, hit.bounds.min.z) };
			return true;
		}
		/// <summary>
		/// maxDistance is never read in this stub, so a hit can lie at any distance; Unity ignores
		/// colliders beyond it.
		/// </summary>
		public static bool Raycast(Ray ray, out RaycastHit hitInfo, float maxDistance) => Raycast(ray, out hitInfo, maxDistance, ~0);
		public static bool Raycast(Ray ray, out RaycastHit hitInfo) => Raycast(ray, out hitInfo, float.PositiveInfinity, ~0);
	}

	public enum TextAnchor { UpperLeft, UpperCenter, UpperRight, MiddleLeft, MiddleCenter, MiddleRight, LowerLeft, LowerCenter, LowerRight }
	public enum FontStyle { Normal, Bold, Italic, BoldAndItalic }

	// Immediate-mode GUI: nothing is drawn and no button is ever pressed.
	public class GUIStyle { public TextAnchor alignment { get; set; } }
	public class GUISkin { public GUIStyle label { get; } = new GUIStyle(); }
	public static class GUI
	{
		public static GUISkin skin { get; } = new GUISkin();
		public static Color color { get; set; } = Color.white;
		public static bool enabled { get; set; } = true;
		public static bool changed { get; set; }
		public static void Label(Rect position, string text) { }
		public static bool Button(Rect position, string text) => false;
	}
	public static class Gizmos
	{
		public static Color color { get; set; }
		public static void DrawIcon(Vector3 center, string name) { }
	}
}
