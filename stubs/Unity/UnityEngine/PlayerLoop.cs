// Stand-in for Unity's player loop and Time: the host and the tests drive frames with RunFrame/Run/RunUntil.
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using System.Threading;

namespace UnityEngine
{
	public static class Time
	{
		internal static readonly Stopwatch s_Clock = Stopwatch.StartNew();
		public static float deltaTime { get; internal set; }
		public static float unscaledDeltaTime { get; internal set; }
		public static float time { get; internal set; }
		public static float unscaledTime { get; internal set; }
		public static float timeSinceLevelLoad => time;
		public static float realtimeSinceStartup => (float)s_Clock.Elapsed.TotalSeconds;
		public static int frameCount { get; internal set; }
		public static float timeScale { get; set; } = 1;
		public static float fixedDeltaTime { get; set; } = 0.02f;
	}

	public static class PlayerLoop
	{
		static readonly ConcurrentQueue<Action> s_Posted = new ConcurrentQueue<Action>();
		internal static readonly List<MonoBehaviour> s_Active = new List<MonoBehaviour>();
		internal static readonly List<MonoBehaviour> s_StartPending = new List<MonoBehaviour>();
		static readonly List<(Object obj, float time)> s_Destroy = new List<(Object, float)>();
		internal static bool s_InFrame, s_InEndOfFrame;
		static double s_LastFrame = -1;
		const double FrameSeconds = 1.0 / 60;

		// When on, a new component's null serialized engine references get blank placeholders (see Placeholders).
		public static bool PlaceholdersEnabled = true;
		// Which placeholder components start active (as drawn widgets are in a scene); the rest start inactive.
		public static Func<Type, bool> PlaceholderActive = t => false;

		// Destroys the placeholders that no serialized field reaches any more (see Placeholders.Sweep).
		public static void DropUnusedPlaceholders() => Placeholders.Sweep();

		// Queues an action for the main thread; it runs at the start of the next frame. Safe from any thread.
		public static void Post(Action action) { if (action != null) s_Posted.Enqueue(action); }

		internal static void QueueDestroy(Object obj, float delay) => s_Destroy.Add((obj, Time.time + delay));

		public static void RunFrame()
		{
			double now = Time.s_Clock.Elapsed.TotalSeconds;
			float raw = s_LastFrame < 0 ? (float)FrameSeconds : (float)(now - s_LastFrame);
			s_LastFrame = now;
			Time.unscaledDeltaTime = Math.Min(raw, 0.1f);
			Time.deltaTime = Time.unscaledDeltaTime * Time.timeScale;
			Time.unscaledTime += Time.unscaledDeltaTime;
			Time.time += Time.deltaTime;

			s_InFrame = true;
			while (s_Posted.TryDequeue(out Action a))
			{
				try { a(); } catch (Exception e) { Debug.LogException(e); }
			}
			RunStarts();
			foreach (MonoBehaviour mb in s_Active.ToArray())
				if (mb.m_OnEnableCalled && mb.m_Started) Lifecycle.Call(mb, "Update");
			Coroutines.Tick(false);
			Invokes.Tick();
			foreach (MonoBehaviour mb in s_Active.ToArray())
				if (mb.m_OnEnableCalled && mb.m_Started) Lifecycle.Call(mb, "LateUpdate");
			s_InEndOfFrame = true;
			Coroutines.Tick(true);
			s_InEndOfFrame = false;
			foreach (var d in s_Destroy.Where(d => d.time <= Time.time).ToArray())
			{
				s_Destroy.Remove(d);
				if (!Object.IsNull(d.obj)) d.obj.DestroyNow();
			}
			Time.frameCount++;
			s_InFrame = false;
		}

		static void RunStarts()
		{
			while (s_StartPending.Count > 0)
			{
				MonoBehaviour[] batch = s_StartPending.ToArray();
				s_StartPending.Clear();
				foreach (MonoBehaviour mb in batch)
					if (!mb.m_Started && mb.m_OnEnableCalled && !mb.m_Destroyed)
					{
						mb.m_Started = true;
						Lifecycle.Call(mb, "Start");
					}
			}
		}

		// Runs frames in real time (about 60 per second) for the given number of seconds.
		public static void Run(float seconds) => RunUntil(() => false, seconds);

		// Runs frames until cond() is true or the timeout passes; returns cond().
		public static bool RunUntil(Func<bool> cond, float timeoutSeconds)
		{
			Stopwatch sw = Stopwatch.StartNew();
			while (!cond())
			{
				if (sw.Elapsed.TotalSeconds >= timeoutSeconds) return false;
				double start = sw.Elapsed.TotalSeconds;
				RunFrame();
				double left = FrameSeconds - (sw.Elapsed.TotalSeconds - start);
				if (left > 0) Thread.Sleep(TimeSpan.FromSeconds(left));
			}
			return true;
		}

		// Destroys every object and forgets all queued work, so a test can boot the client again.
		public static void Reset()
		{
			foreach (GameObject g in GameObject.LiveObjects())
				if (g.transform.parent == null) g.DestroyNow();
			GameObject.ClearRegistry();
			s_Active.Clear(); s_StartPending.Clear(); s_Destroy.Clear();
			while (s_Posted.TryDequeue(out _)) { }
			Coroutines.Clear(); Invokes.Clear();
			Time.time = Time.unscaledTime = 0; Time.frameCount = 0; Time.timeScale = 1;
			s_LastFrame = -1; s_InFrame = s_InEndOfFrame = false;
			Application.s_QuitRequested = false;
		}
	}
}
