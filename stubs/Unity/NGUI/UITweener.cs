// Replacement for NGUI's UITweener and its tweens (alpha, scale, position, color, height, rotation): keeps the values and does the work without drawing.
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Moves a value from "from" to "to" over duration seconds after delay, frame by frame, with an
/// easing method; Once stops at the end and runs onFinished, Loop restarts, PingPong turns around.
/// </summary>
public abstract class UITweener : MonoBehaviour
{
	public enum Method { Linear, EaseIn, EaseOut, EaseInOut, BounceIn, BounceOut }
	public enum Style { Once, Loop, PingPong }

	/// <summary>The tweener whose onFinished list is running.</summary>
	public static UITweener current;

	public Method method = Method.Linear;
	public Style style = Style.Once;
	public float delay = 0f;
	public float duration = 1f;
	public List<EventDelegate> onFinished = new List<EventDelegate>();

	bool mStarted = false;
	float mElapsed = 0f;
	float mAmountPerDelta = 1000f;
	float mFactor = 0f;

	/// <summary>Factor change per second; its sign is the direction of play.</summary>
	float amountPerDelta
	{
		get
		{
			float abs = duration > 0f ? 1f / duration : 1000f;
			if (Mathf.Abs(mAmountPerDelta) != abs) mAmountPerDelta = mAmountPerDelta < 0f ? -abs : abs;
			return mAmountPerDelta;
		}
	}

	void Update ()
	{
		float delta = Time.unscaledDeltaTime;
		if (!mStarted) { mStarted = true; mElapsed = 0f; delta = 0f; }
		mElapsed += delta;
		if (mElapsed < delay) return;
		if (mElapsed - delta < delay) delta = mElapsed - delay;

		mFactor += amountPerDelta * delta;
		if (style == Style.Loop)
		{
			if (mFactor > 1f) mFactor -= Mathf.Floor(mFactor);
		}
		else if (style == Style.PingPong)
		{
			if (mFactor > 1f) { mFactor = 1f - (mFactor - Mathf.Floor(mFactor)); mAmountPerDelta = -mAmountPerDelta; }
			else if (mFactor < 0f) { mFactor = -mFactor; mFactor -= Mathf.Floor(mFactor); mAmountPerDelta = -mAmountPerDelta; }
		}

		if (style == Style.Once && (duration == 0f || mFactor > 1f || mFactor < 0f))
		{
			mFactor = Mathf.Clamp01(mFactor);
			Sample(mFactor, true);
			enabled = false;
			if (current != this)
			{
				UITweener before = current;
				current = this;
				List<EventDelegate> list = onFinished;
				onFinished = new List<EventDelegate>();
				try { EventDelegate.Execute(list); }
				finally
				{
					// Keep the delegates, after any added while they ran.
					foreach (EventDelegate ed in list)
						if (ed != null && !onFinished.Contains(ed)) onFinished.Add(ed);
					current = before;
				}
			}
		}
		else Sample(mFactor, false);
	}

	/// <summary>Applies the value at factor (0..1) through the easing method.</summary>
	public void Sample (float factor, bool isFinished)
	{
		float val = Mathf.Clamp01(factor);
		switch (method)
		{
			case Method.EaseIn: val = 1f - Mathf.Sin(0.5f * Mathf.PI * (1f - val)); break;
			case Method.EaseOut: val = Mathf.Sin(0.5f * Mathf.PI * val); break;
			case Method.EaseInOut: val = val - Mathf.Sin(val * 2f * Mathf.PI) / (2f * Mathf.PI); break;
			case Method.BounceIn: val = BounceLogic(val); break;
			case Method.BounceOut: val = 1f - BounceLogic(1f - val); break;
		}
		OnUpdate(val, isFinished);
	}

	static float BounceLogic (float val)
	{
		if (val < 0.363636f) return 7.5685f * val * val;
		if (val < 0.727272f) { val -= 0.545454f; return 7.5625f * val * val + 0.75f; }
		if (val < 0.90909f) { val -= 0.818181f; return 7.5625f * val * val + 0.9375f; }
		val -= 0.9545454f;
		return 7.5625f * val * val + 0.984375f;
	}

	/// <summary>Plays towards "to" (forward) or back towards "from".</summary>
	public void Play (bool forward)
	{
		mAmountPerDelta = Mathf.Abs(amountPerDelta);
		if (!forward) mAmountPerDelta = -mAmountPerDelta;
		if (!enabled) { enabled = true; mStarted = false; }
	}

	public void PlayForward () { Play(true); }

	public void PlayReverse () { Play(false); }

	/// <summary>Goes back to the start of the current direction and shows it.</summary>
	public void ResetToBeginning ()
	{
		mStarted = false;
		mFactor = amountPerDelta < 0f ? 1f : 0f;
		Sample(mFactor, false);
	}

	protected abstract void OnUpdate (float factor, bool isFinished);

	/// <summary>Gets or adds the tween on go and starts it from the beginning.</summary>
	public static T Begin<T> (GameObject go, float duration, float delay = 0f) where T : UITweener
	{
		T comp = go.GetComponent<T>();
		if (comp == null) comp = go.AddComponent<T>();
		comp.mStarted = false;
		comp.mFactor = 0f;
		comp.duration = duration;
		comp.delay = delay;
		comp.mAmountPerDelta = duration > 0f ? Mathf.Abs(1f / duration) : 1000f;
		comp.style = Style.Once;
		comp.onFinished.Clear();
		comp.enabled = true;
		return comp;
	}

	/// <summary>A zero-length tween jumps to its end at once.</summary>
	protected void FinishIfInstant ()
	{
		if (duration > 0f) return;
		Sample(1f, true);
		enabled = false;
	}
}

/// <summary>Tweens the alpha of the widget or panel on the object (or the first one below it).</summary>
public class TweenAlpha : UITweener
{
	public float from = 1f;
	public float to = 1f;

	UIRect mRect;
	bool mCached;
	float mValue = 1f;

	public float value
	{
		get { Cache(); return mRect != null ? mRect.alpha : mValue; }
		set { Cache(); mValue = value; if (mRect != null) mRect.alpha = value; }
	}

	void Cache ()
	{
		if (mCached) return;
		mCached = true;
		UIRect[] rects = GetComponents<UIRect>();
		mRect = rects.Length > 0 ? rects[0] : GetComponentInChildren<UIRect>();
	}

	protected override void OnUpdate (float factor, bool isFinished) { value = Mathf.Lerp(from, to, factor); }

	public static TweenAlpha Begin (GameObject go, float duration, float alpha, float delay = 0f)
	{
		TweenAlpha comp = Begin<TweenAlpha>(go, duration, delay);
		comp.from = comp.value;
		comp.to = alpha;
		comp.FinishIfInstant();
		return comp;
	}
}

/// <summary>Tweens the object's local scale.</summary>
public class TweenScale : UITweener
{
	public Vector3 from = Vector3.one;
	public Vector3 to = Vector3.one;

	public Vector3 value { get { return transform.localScale; } set { transform.localScale = value; } }

	protected override void OnUpdate (float factor, bool isFinished) { value = from * (1f - factor) + to * factor; }

	public static TweenScale Begin (GameObject go, float duration, Vector3 scale)
	{
		TweenScale comp = Begin<TweenScale>(go, duration);
		comp.from = comp.value;
		comp.to = scale;
		comp.FinishIfInstant();
		return comp;
	}
}

/// <summary>Tweens the object's local position.</summary>
public class TweenPosition : UITweener
{
	public Vector3 from;
	public Vector3 to;

	public Vector3 value { get { return transform.localPosition; } set { transform.localPosition = value; } }

	protected override void OnUpdate (float factor, bool isFinished) { value = from * (1f - factor) + to * factor; }

	public static TweenPosition Begin (GameObject go, float duration, Vector3 pos)
	{
		TweenPosition comp = Begin<TweenPosition>(go, duration);
		comp.from = comp.value;
		comp.to = pos;
		comp.FinishIfInstant();
		return comp;
	}
}

/// <summary>Tweens the color of the widget on the object.</summary>
public class TweenColor : UITweener
{
	public Color from = Color.white;
	public Color to = Color.white;

	UIWidget mWidget;
	bool mCached;
	Color mValue = Color.white;

	public Color value
	{
		get { Cache(); return mWidget != null ? mWidget.color : mValue; }
		set { Cache(); mValue = value; if (mWidget != null) mWidget.color = value; }
	}

	void Cache ()
	{
		if (mCached) return;
		mCached = true;
		UIWidget[] ws = GetComponents<UIWidget>();
		mWidget = ws.Length > 0 ? ws[0] : null;
	}

	protected override void OnUpdate (float factor, bool isFinished) { value = Color.Lerp(from, to, factor); }

	public static TweenColor Begin (GameObject go, float duration, Color color)
	{
		TweenColor comp = Begin<TweenColor>(go, duration);
		comp.from = comp.value;
		comp.to = color;
		comp.FinishIfInstant();
		return comp;
	}
}

/// <summary>Tweens the height of the widget on the object.</summary>
public class TweenHeight : UITweener
{
	public int from = 100;
	public int to = 100;

	UIWidget mWidget;

	public int value
	{
		get { if (mWidget == null) mWidget = GetComponent<UIWidget>(); return mWidget.height; }
		set { if (mWidget == null) mWidget = GetComponent<UIWidget>(); mWidget.height = value; }
	}

	protected override void OnUpdate (float factor, bool isFinished) { value = Mathf.RoundToInt(from * (1f - factor) + to * factor); }

	public static TweenHeight Begin (UIWidget widget, float duration, int height)
	{
		TweenHeight comp = Begin<TweenHeight>(widget.gameObject, duration);
		comp.mWidget = widget;
		comp.from = widget.height;
		comp.to = height;
		comp.FinishIfInstant();
		return comp;
	}
}

/// <summary>Tweens the object's local rotation between two sets of Euler angles.</summary>
public class TweenRotation : UITweener
{
	public Vector3 from;
	public Vector3 to;

	protected override void OnUpdate (float factor, bool isFinished)
	{
		transform.localRotation = Quaternion.Euler(from * (1f - factor) + to * factor);
	}
}
