// Stand-in for HOTween's core (Holoville.HOTween.Core): tween timing, loops, callbacks and the hidden driver that steps tweens each frame.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace Holoville.HOTween.Core
{
	public class TweenDelegate
	{
		public delegate void TweenCallback();
		public delegate void TweenCallbackWParms(TweenEvent p_callbackData);
	}

	// Base of every tween and sequence (DOTween's stand-in builds on it too).
	public abstract class ABSTweenComponent
	{
		public string id = "";
		public int loops = 1;
		internal LoopType loopType = LoopType.Restart;
		internal float delay;
		internal bool autoKill = true;
		internal Action onComplete;
		internal object target;
		internal float time;
		internal bool isPaused = true;

		internal abstract float Duration { get; }
		internal abstract void Goto(float t);   // t in [0, Duration], one loop, forward
		internal virtual bool Targets(object o) => target == o;
		internal virtual bool TargetDestroyed() => target is UnityEngine.Object u && u == null;
		internal bool Infinite => loops < 0;
		internal float FullDuration => delay + Duration * Math.Max(1, loops);

		public void Play() { isPaused = false; TweenDriver.Add(this); }
		public void Pause() { isPaused = true; }
		public void Kill() { isPaused = true; TweenDriver.Remove(this); }
		public bool IsTweening(object p_target) => !isPaused && Targets(p_target);
		public void Complete()
		{
			Seek(Infinite ? delay + Duration : FullDuration);
			Finish();
		}

		// Puts the tween at time t counted from its start (delay and loops included).
		internal void Seek(float t)
		{
			float lt = t - delay, d = Duration;
			if (lt < 0) return;
			int n;
			if (!Infinite && lt >= d * Math.Max(1, loops)) { n = Math.Max(1, loops) - 1; lt = d; }
			else if (d <= 0) { n = 0; lt = 0; }
			else { n = (int)(lt / d); lt -= n * d; }
			Goto(loopType == LoopType.Yoyo && n % 2 == 1 ? d - lt : lt);
		}

		// Advances by dt; true once it has completed.
		internal bool Step(float dt)
		{
			if (isPaused) return false;
			time += dt;
			Seek(time);
			if (Infinite || time < FullDuration) return false;
			Finish();
			return true;
		}

		internal void Finish()
		{
			isPaused = true;
			if (autoKill) TweenDriver.Remove(this);
			onComplete?.Invoke();
		}
	}

	// Children placed one after another on a time line (sequences of both tween libraries).
	internal class SequenceLine
	{
		internal class Item { public float start; public ABSTweenComponent tween; public bool started, done; }
		internal readonly List<Item> items = new List<Item>();
		internal float duration;

		internal void Insert(float start, float length, ABSTweenComponent tween)
		{
			if (tween != null) { TweenDriver.Remove(tween); items.Add(new Item { start = start, tween = tween }); }
			duration = Math.Max(duration, start + length);
		}
		internal void Shift(float by)
		{
			foreach (Item i in items) i.start += by;
			duration += by;
		}

		// Later children rewind first (so a shared property ends at the right value), then the reached ones play up to t.
		internal void Goto(float t)
		{
			for (int k = items.Count - 1; k >= 0; k--)
				if (items[k].started && items[k].start > t) { items[k].tween.Goto(0); items[k].done = false; }
			foreach (Item i in items)
			{
				if (i.start > t) continue;
				float end = i.tween.FullDuration;
				i.started = true;
				i.tween.Seek(Math.Min(t - i.start, end));
				if (t - i.start >= end && !i.done) { i.done = true; i.tween.onComplete?.Invoke(); }
				else if (t - i.start < end) i.done = false;
			}
		}
		internal bool Targets(object o) => items.Exists(i => i.tween.Targets(o));
		internal bool TargetDestroyed() => items.Exists(i => i.tween.TargetDestroyed());
	}

	// Hidden MonoBehaviour that steps all playing tweens every frame.
	internal class TweenDriver : MonoBehaviour
	{
		static TweenDriver s_Instance;
		internal static readonly List<ABSTweenComponent> s_Tweens = new List<ABSTweenComponent>();

		internal static void Ensure()
		{
			if (s_Instance != null) return;
			GameObject go = new GameObject("HOTween");
			DontDestroyOnLoad(go);
			s_Instance = go.AddComponent<TweenDriver>();
		}
		internal static void Add(ABSTweenComponent t)
		{
			Ensure();
			if (!s_Tweens.Contains(t)) s_Tweens.Add(t);
		}
		internal static void Remove(ABSTweenComponent t) => s_Tweens.Remove(t);

		void Update()
		{
			foreach (ABSTweenComponent t in s_Tweens.ToArray())
			{
				if (!s_Tweens.Contains(t)) continue;
				if (t.TargetDestroyed()) { Remove(t); continue; }
				try { t.Step(Time.deltaTime); }
				catch (Exception e) { Remove(t); Debug.LogException(e); }
			}
		}
	}
}
