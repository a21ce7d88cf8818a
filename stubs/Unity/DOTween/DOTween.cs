// Stand-in for DOTween (DG.Tweening): transform tweens and sequences, run over frames by the HOTween stand-in's driver.
using System;
using Holoville.HOTween;
using Holoville.HOTween.Core;
using UnityEngine;

namespace DG.Tweening
{
	/// <summary>
	/// Only three eases exist in this stub; DOTween's Ease has many more, such as InOutSine and
	/// OutBack.
	/// </summary>
	public enum Ease { Linear, InQuad, OutQuad }
	public delegate void TweenCallback();

	public abstract class Tween : ABSTweenComponent { }

	public class Tweener : Tween
	{
		readonly float duration;
		readonly Func<Action<float>> setup;
		Action<float> apply;
		internal Ease ease = Ease.OutQuad;

		internal Tweener(Transform target, float duration, Func<Action<float>> setup)
		{
			this.target = target; this.duration = duration; this.setup = setup;
			Play();   // DOTween tweens start by themselves
		}
		internal override float Duration => duration;
		internal override void Goto(float t)
		{
			if (apply == null) apply = setup();
			float f = duration > 0 ? t / duration : 1;
			apply(ease == Ease.Linear ? f : HOTween.Ease(ease == Ease.InQuad ? EaseType.EaseInQuad : EaseType.EaseOutQuad, f));
		}
	}

	public class Sequence : Tween
	{
		readonly SequenceLine line = new SequenceLine();

		internal Sequence() { Play(); }
		internal override float Duration => line.duration;
		internal override void Goto(float t) => line.Goto(t);
		internal override bool Targets(object o) => line.Targets(o);
		internal override bool TargetDestroyed() => line.TargetDestroyed();

		public Sequence Append(Tween t) { line.Insert(line.duration, t.FullDuration, t); return this; }
		public Sequence PrependInterval(float interval) { line.Shift(interval); return this; }
	}

	public static class DOTween
	{
		public static Sequence Sequence() => new Sequence();
	}

	public static class TweenSettingsExtensions
	{
		public static T SetDelay<T>(this T t, float delay) where T : Tween { t.delay = delay; return t; }
		public static T SetLoops<T>(this T t, int loops) where T : Tween { t.loops = loops; return t; }
		/// <summary>
		/// A Sequence keeps its timing unchanged here because only a Tweener takes the ease, while
		/// DOTween eases a whole Sequence too.
		/// </summary>
		public static T SetEase<T>(this T t, Ease ease) where T : Tween { if (t is Tweener tw) tw.ease = ease; return t; }
		public static T OnComplete<T>(this T t, TweenCallback action) where T : Tween { t.onComplete = () => action(); return t; }
	}

	public static class ShortcutExtensions
	{
		public static Tweener DOLocalMove(this Transform target, Vector3 endValue, float duration) =>
			new Tweener(target, duration, () => { Vector3 a = target.localPosition; return f => target.localPosition = a + (endValue - a) * f; });

		// Shakes the scale by punch, vibrato times, each swing back scaled by elasticity, fading out to the start scale.
		public static Tweener DOPunchScale(this Transform target, Vector3 punch, float duration, int vibrato = 10, float elasticity = 1) =>
			new Tweener(target, duration, () =>
			{
				Vector3 a = target.localScale;
				return f =>
				{
					float s = Mathf.Sin(f * vibrato * Mathf.PI);
					target.localScale = a + punch * (s * (s < 0 ? elasticity : 1) * (1 - f));
				};
			}).SetEase(Ease.Linear);
	}
}
