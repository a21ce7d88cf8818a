// Replacement for NGUI's UIToggle: keeps the values and does the work without drawing.
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// A checkbox or radio button: a click flips it; turning one on turns off the others of its group;
/// every change runs onChange with <see cref="current"/> set.
/// </summary>
public class UIToggle : UIWidgetContainer
{
	static readonly List<UIToggle> list = new List<UIToggle>();

	/// <summary>The toggle whose onChange list is running.</summary>
	public static UIToggle current;

	/// <summary>Toggles with the same non-zero group are radio buttons.</summary>
	public int group = 0;
	public UIWidget activeSprite;
	public bool startsActive = false;
	public bool optionCanBeNone = false;
	public List<EventDelegate> onChange = new List<EventDelegate>();

	bool mIsActive = true;
	bool mStarted = false;

	public bool value
	{
		get { return mStarted ? mIsActive : startsActive; }
		set
		{
			if (!mStarted) startsActive = value;
			else if (group == 0 || value || optionCanBeNone) Set(value, true);
		}
	}

	void OnEnable () { list.Add(this); }

	void OnDisable () { list.Remove(this); }

	/// <summary>Applies the starting state and runs onChange once, as NGUI does.</summary>
	void Start ()
	{
		if (mStarted) return;
		mIsActive = !startsActive;
		mStarted = true;
		Set(startsActive, true);
	}

	/// <summary>NGUI's click message: flips the value.</summary>
	void OnClick ()
	{
		if (enabled) value = !value;
	}

	public void Set (bool state, bool notify)
	{
		if (!mStarted)
		{
			mIsActive = state;
			startsActive = state;
			if (activeSprite != null) activeSprite.alpha = state ? 1f : 0f;
			return;
		}
		if (mIsActive == state) return;
		if (group != 0 && state)
		{
			for (int i = 0, imax = list.Count; i < imax; )
			{
				UIToggle tg = list[i];
				if (tg != this && tg.group == group) tg.Set(false, true);
				if (list.Count != imax) { imax = list.Count; i = 0; }
				else ++i;
			}
		}
		mIsActive = state;
		if (activeSprite != null) activeSprite.alpha = state ? 1f : 0f;
		if (notify && current == null)
		{
			current = this;
			try { EventDelegate.Execute(onChange); }
			finally { current = null; }
		}
	}
}
