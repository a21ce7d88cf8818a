// Stand-in for Unity's coroutine scheduler, yield instructions and Invoke timers, stepped by PlayerLoop.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
	public class YieldInstruction { }

	public sealed class WaitForSeconds : YieldInstruction
	{
		internal readonly float m_Seconds;
		public WaitForSeconds(float seconds) { m_Seconds = seconds; }
	}
	public sealed class WaitForEndOfFrame : YieldInstruction { }
	public sealed class WaitForFixedUpdate : YieldInstruction { }

	public abstract class CustomYieldInstruction : IEnumerator
	{
		public abstract bool keepWaiting { get; }
		public object Current => null;
		public bool MoveNext() => keepWaiting;
		public virtual void Reset() { }
	}
	public sealed class WaitUntil : CustomYieldInstruction
	{
		readonly Func<bool> m_Predicate;
		public WaitUntil(Func<bool> predicate) { m_Predicate = predicate; }
		public override bool keepWaiting => !m_Predicate();
	}
	public sealed class WaitWhile : CustomYieldInstruction
	{
		readonly Func<bool> m_Predicate;
		public WaitWhile(Func<bool> predicate) { m_Predicate = predicate; }
		public override bool keepWaiting => m_Predicate();
	}
	/// <summary>
	/// The end time is fixed when the object is built and is never reset, so a cached instance
	/// yielded a second time finishes at once. Unity's version instead starts counting when it is
	/// first checked and resets after it finishes, so one instance can be reused.
	/// </summary>
	public class WaitForSecondsRealtime : CustomYieldInstruction
	{
		readonly float m_Until;
		public WaitForSecondsRealtime(float time) { m_Until = Time.realtimeSinceStartup + time; }
		public override bool keepWaiting => Time.realtimeSinceStartup < m_Until;
	}

	public sealed class Coroutine : YieldInstruction
	{
		internal MonoBehaviour m_Owner;
		internal IEnumerator m_Root;
		internal string m_Method;
		internal readonly Stack<IEnumerator> m_Stack = new Stack<IEnumerator>();
		internal object m_Wait;          // what the routine yielded last
		internal int m_ReadyFrame;       // earliest frame it may go on
		internal float m_ResumeTime;
		internal bool m_Done;
	}

	internal static class Coroutines
	{
		static readonly List<Coroutine> s_All = new List<Coroutine>();

		internal static void Clear() { foreach (Coroutine c in s_All) c.m_Done = true; s_All.Clear(); }

		internal static Coroutine Start(MonoBehaviour owner, IEnumerator routine, string method)
		{
			if (routine == null) { Debug.LogError("StartCoroutine: routine is null"); return null; }
			if (Object.IsNull(owner) || !owner.gameObject.activeInHierarchy)
			{
				Debug.LogError($"Coroutine couldn't be started because the the game object '{owner?.name}' is inactive!");
				return null;
			}
			Coroutine c = new Coroutine { m_Owner = owner, m_Root = routine, m_Method = method };
			c.m_Stack.Push(routine);
			s_All.Add(c);
			Step(c);
			return c;
		}

		internal static void Stop(MonoBehaviour owner, Func<Coroutine, bool> match)
		{
			foreach (Coroutine c in s_All.Where(c => c.m_Owner == (object)owner && match(c)).ToArray()) Finish(c);
		}
		static void Finish(Coroutine c) { c.m_Done = true; s_All.Remove(c); }

		// Runs the routine until it yields something to wait for (nested IEnumerators run in place).
		static void Step(Coroutine c)
		{
			while (!c.m_Done)
			{
				IEnumerator top = c.m_Stack.Peek();
				bool more;
				try { more = top.MoveNext(); }
				catch (Exception e) { Debug.LogException(e, c.m_Owner); Finish(c); return; }
				if (c.m_Done) return;
				if (!more)
				{
					c.m_Stack.Pop();
					if (c.m_Stack.Count == 0) { Finish(c); return; }
					continue;
				}
				object y = top.Current;
				if (y is IEnumerator nested) { c.m_Stack.Push(nested); continue; }
				if (y is Coroutine other && (other.m_Done || other == c)) continue;
				c.m_Wait = y;
				// Code run between frames belongs to the coming frame's waits.
				c.m_ReadyFrame = Time.frameCount + ((y is WaitForEndOfFrame ? PlayerLoop.s_InEndOfFrame : PlayerLoop.s_InFrame) ? 1 : 0);
				if (y is WaitForSeconds w) c.m_ResumeTime = Time.time + w.m_Seconds;
				return;
			}
		}

		static bool Ready(Coroutine c, bool endOfFrame)
		{
			if (c.m_Done || Time.frameCount < c.m_ReadyFrame) return false;
			switch (c.m_Wait)
			{
				case WaitForEndOfFrame _: return endOfFrame;
				case WaitForSeconds _: return !endOfFrame && Time.time >= c.m_ResumeTime;
				case Coroutine other: return !endOfFrame && other.m_Done;
				case AsyncOperation op: return !endOfFrame && op.isDone;
				// Any other yielded value, including null and WaitForFixedUpdate, resumes on the
				// next frame tick. Unity resumes WaitForFixedUpdate after the physics step
				// instead.
				default: return !endOfFrame;
			}
		}

		// Resumes every routine whose wait is over (endOfFrame: those waiting for WaitForEndOfFrame).
		internal static void Tick(bool endOfFrame)
		{
			foreach (Coroutine c in s_All.ToArray())
			{
				if (c.m_Done) continue;
				if (Object.IsNull(c.m_Owner) || !c.m_Owner.gameObject.activeInHierarchy) { Finish(c); continue; }
				if (Ready(c, endOfFrame)) Step(c);
			}
		}
	}

	internal static class Invokes
	{
		sealed class Entry { public MonoBehaviour owner; public string method; public float time, repeat; }
		static readonly List<Entry> s_All = new List<Entry>();

		internal static void Clear() => s_All.Clear();
		internal static void Add(MonoBehaviour owner, string method, float delay, float repeat) =>
			s_All.Add(new Entry { owner = owner, method = method, time = Time.time + Math.Max(0, delay), repeat = repeat });
		internal static void Cancel(MonoBehaviour owner, string method) => s_All.RemoveAll(e => e.owner == (object)owner && (method == null || e.method == method));
		internal static bool IsInvoking(MonoBehaviour owner, string method) => s_All.Any(e => e.owner == (object)owner && (method == null || e.method == method));

		internal static void Tick()
		{
			foreach (Entry e in s_All.ToArray())
			{
				if (!s_All.Contains(e) || Time.time < e.time) continue;
				if (Object.IsNull(e.owner)) { s_All.Remove(e); continue; }
				if (e.repeat > 0) e.time += e.repeat; else s_All.Remove(e);
				if (!Lifecycle.Call(e.owner, e.method)) Debug.LogError($"Trying to Invoke method: {e.owner.GetType().Name}.{e.method} couldn't be called.");
			}
		}
	}
}
