// Stand-in for HOTween (Holoville.HOTween): tweens public fields/properties of any object over frames, with sequences, loops, eases and callbacks.
using System;
using System.Collections.Generic;
using System.Reflection;
using Holoville.HOTween.Core;
using UnityEngine;

namespace Holoville.HOTween
{
	/// <summary>
	/// Only eight eases exist in this stub; HOTween's EaseType also has out-sine, elastic, bounce
	/// and other curves.
	/// </summary>
	public enum EaseType { Linear, EaseInSine, EaseInQuad, EaseOutQuad, EaseInOutQuad, EaseInCubic, EaseOutCubic, EaseOutBack }
	public enum LoopType { Restart, Yoyo }

	public class TweenEvent
	{
		internal TweenEvent(ABSTweenComponent tween, object[] parms) { this.tween = tween; this.parms = parms; }
		public ABSTweenComponent tween { get; }
		public object[] parms { get; }
	}

	public static class HOTween
	{
		/// <summary>
		/// All three flags are ignored in this stub, which only makes sure the driver object
		/// exists; HOTween uses them to set up its own instance.
		/// </summary>
		public static void Init(bool p_permanentInstance, bool p_renameInstanceToCountTweens, bool p_allowOverloading) => TweenDriver.Ensure();

		public static Tweener To(object p_target, float p_duration, TweenParms p_parms)
		{
			Tweener t = new Tweener(p_target, p_duration);
			p_parms.Apply(t);
			t.Play();
			return t;
		}

		public static Tweener To(object p_target, float p_duration, string p_propName, object p_endVal, bool p_isRelative = false, EaseType p_easeType = EaseType.EaseOutQuad, float p_delay = 0) =>
			To(p_target, p_duration, new TweenParms().Prop(p_propName, p_endVal, p_isRelative).Ease(p_easeType).Delay(p_delay));

		public static int Kill(string p_id) => ForId(p_id, t => t.Kill());
		public static int Complete(string p_id) => ForId(p_id, t => t.Complete());

		static int ForId(string id, Action<ABSTweenComponent> act)
		{
			List<ABSTweenComponent> found = TweenDriver.s_Tweens.FindAll(t => t.id == id);
			found.ForEach(act);
			return found.Count;
		}

		internal static float Ease(EaseType ease, float t)
		{
			switch (ease)
			{
				case EaseType.Linear: return t;
				case EaseType.EaseInSine: return 1 - (float)Math.Cos(t * Math.PI / 2);
				case EaseType.EaseInQuad: return t * t;
				case EaseType.EaseInOutQuad: return t < 0.5f ? 2 * t * t : -1 + (4 - 2 * t) * t;
				case EaseType.EaseInCubic: return t * t * t;
				case EaseType.EaseOutCubic: return (t - 1) * (t - 1) * (t - 1) + 1;
				case EaseType.EaseOutBack: { const float s = 1.70158f; t -= 1; return t * t * ((s + 1) * t + s) + 1; }
				default: return t * (2 - t);
			}
		}
	}

	public class Tweener : ABSTweenComponent
	{
		internal class Prop { public string name; public object end; public bool relative; public Action<float> apply; }
		internal readonly List<Prop> props = new List<Prop>();
		internal EaseType easeType = EaseType.EaseOutQuad;
		readonly float duration;

		internal Tweener(object target, float duration) { this.target = target; this.duration = duration; }
		internal override float Duration => duration;

		internal override void Goto(float t)
		{
			float f = HOTween.Ease(easeType, duration > 0 ? t / duration : 1);
			foreach (Prop p in props)
			{
				if (p.apply == null) p.apply = Setup(p);   // start values are taken when the tween first runs
				p.apply(f);
			}
		}

		/// <summary>
		/// Only float, Vector3, Color and Quaternion members are tweened here; any other type logs
		/// a warning and the tween leaves it unchanged, while HOTween also tweens types such as int
		/// and Vector2.
		/// </summary>
		Action<float> Setup(Prop p)
		{
			const BindingFlags flags = BindingFlags.Public | BindingFlags.Instance;
			PropertyInfo pi = target.GetType().GetProperty(p.name, flags);
			FieldInfo fi = pi == null ? target.GetType().GetField(p.name, flags) : null;
			if (pi == null && fi == null) { Debug.LogWarning($"HOTween: {target.GetType().Name} has no property '{p.name}'"); return f => { }; }
			Type type = pi != null ? pi.PropertyType : fi.FieldType;
			Func<object> get = () => pi != null ? pi.GetValue(target) : fi.GetValue(target);
			Action<object> set = v => { if (pi != null) pi.SetValue(target, v); else fi.SetValue(target, v); };
			object from = get();
			if (type == typeof(float))
			{
				float a = (float)from, b = Convert.ToSingle(p.end) + (p.relative ? a : 0);
				return f => set(a + (b - a) * f);
			}
			if (type == typeof(Vector3))
			{
				Vector3 a = (Vector3)from, b = (Vector3)p.end + (p.relative ? a : Vector3.zero);
				return f => set(a + (b - a) * f);
			}
			if (type == typeof(Color))
			{
				Color a = (Color)from, b = (Color)p.end + (p.relative ? a : new Color(0, 0, 0, 0));
				return f => set(a + (b - a) * f);
			}
			if (type == typeof(Quaternion))
			{
				Vector3 e = ((Quaternion)from).eulerAngles;
				Vector3 a = new Vector3(Angle(e.x), Angle(e.y), Angle(e.z));
				Vector3 b = p.end is Quaternion q ? q.eulerAngles : (Vector3)p.end;
				if (p.relative) b += a;
				return f => set(Quaternion.Euler(a + (b - a) * f));
			}
			Debug.LogWarning($"HOTween: can't tween '{p.name}' of type {type.Name}");
			return f => { };
		}

		static float Angle(float a) => a > 180 ? a - 360 : a;
	}

	public class Sequence : ABSTweenComponent
	{
		internal readonly SequenceLine line = new SequenceLine();

		public Sequence() { }
		public Sequence(SequenceParms p_parms) { p_parms.Apply(this); }

		internal override float Duration => line.duration;
		internal override void Goto(float t) => line.Goto(t);
		internal override bool Targets(object o) => line.Targets(o);
		internal override bool TargetDestroyed() => line.TargetDestroyed();

		public float Append(ABSTweenComponent p_twMember)
		{
			line.Insert(line.duration, p_twMember.FullDuration, p_twMember);
			return line.duration;
		}
		public float AppendInterval(float p_duration)
		{
			line.Insert(line.duration, p_duration, null);
			return line.duration;
		}
	}

	public abstract class ABSTweenComponentParms<T> where T : ABSTweenComponentParms<T>
	{
		string id;
		int loops = 1;
		LoopType loopType = LoopType.Restart;
		bool autoKill = true;
		float delay;
		protected Action onComplete;

		public T Id(string p_id) { id = p_id; return (T)this; }
		public T Loops(int p_loops, LoopType p_loopType) { loops = p_loops; loopType = p_loopType; return (T)this; }
		public T AutoKill(bool p_active) { autoKill = p_active; return (T)this; }
		public T Delay(float p_delay) { delay = p_delay; return (T)this; }
		public T OnComplete(TweenDelegate.TweenCallback p_function) { onComplete = () => p_function(); return (T)this; }

		internal virtual void Apply(ABSTweenComponent t)
		{
			if (id != null) t.id = id;
			t.loops = loops; t.loopType = loopType; t.autoKill = autoKill; t.delay = delay;
			if (onComplete != null) t.onComplete = onComplete;
		}
	}

	public class TweenParms : ABSTweenComponentParms<TweenParms>
	{
		readonly List<Tweener.Prop> props = new List<Tweener.Prop>();
		EaseType easeType = EaseType.EaseOutQuad;

		public TweenParms Prop(string p_propName, object p_endVal) => Prop(p_propName, p_endVal, false);
		public TweenParms Prop(string p_propName, object p_endVal, bool p_isRelative)
		{
			props.Add(new Tweener.Prop { name = p_propName, end = p_endVal, relative = p_isRelative });
			return this;
		}
		public TweenParms Ease(EaseType p_easeType) { easeType = p_easeType; return this; }

		internal override void Apply(ABSTweenComponent t)
		{
			base.Apply(t);
			Tweener tw = (Tweener)t;
			tw.easeType = easeType;
			tw.props.AddRange(props);
		}
	}

	public class SequenceParms : ABSTweenComponentParms<SequenceParms>
	{
		public SequenceParms OnComplete(TweenDelegate.TweenCallbackWParms p_function, params object[] p_funcParms)
		{
			onComplete = null;
			parmsCallback = (p_function, p_funcParms);
			return this;
		}
		(TweenDelegate.TweenCallbackWParms fn, object[] parms) parmsCallback;

		internal override void Apply(ABSTweenComponent t)
		{
			base.Apply(t);
			if (parmsCallback.fn != null) { var c = parmsCallback; t.onComplete = () => c.fn(new TweenEvent(t, c.parms)); }
		}
	}
}
