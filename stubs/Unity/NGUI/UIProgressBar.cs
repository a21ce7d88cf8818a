// Replacement for NGUI's UIProgressBar, UISlider and UIScrollBar: keeps the values and does the work without drawing.
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// A 0..1 value shown by a foreground widget over a background; after start, every change runs
/// onChange with <see cref="current"/> set.
/// </summary>
public class UIProgressBar : UIWidgetContainer
{
	/// <summary>The bar whose onChange list is running.</summary>
	public static UIProgressBar current;

	public UIWidget foregroundWidget;
	public UIWidget backgroundWidget;
	public Transform thumb;
	public List<EventDelegate> onChange = new List<EventDelegate>();

	[SerializeField] protected float mValue = 1f;
	bool mStarted = false;

	public float value
	{
		get { return mValue; }
		set { Set(value, true); }
	}

	/// <summary>The alpha of the bar's widgets.</summary>
	public float alpha
	{
		get { return foregroundWidget != null ? foregroundWidget.alpha : backgroundWidget != null ? backgroundWidget.alpha : 1f; }
		set
		{
			if (foregroundWidget != null) foregroundWidget.alpha = value;
			if (backgroundWidget != null) backgroundWidget.alpha = value;
		}
	}

	protected void Set (float input, bool notify)
	{
		float val = Mathf.Clamp01(input);
		if (mValue == val) return;
		mValue = val;
		if (mStarted)
		{
			if (notify && gameObject.activeInHierarchy && enabled) ExecuteOnChange();
			ForceUpdate();
		}
	}

	void ExecuteOnChange ()
	{
		if (current != null) return;
		current = this;
		try { EventDelegate.Execute(onChange); }
		finally { current = null; }
	}

	protected void Start ()
	{
		mStarted = true;
		ExecuteOnChange();
		ForceUpdate();
	}

	/// <summary>Shows the value: a filled foreground sprite gets it as its fill amount.</summary>
	public void ForceUpdate ()
	{
		UIBasicSprite fg = foregroundWidget as UIBasicSprite;
		if (fg != null && fg.type == UIBasicSprite.Type.Filled) fg.fillAmount = value;
	}
}

/// <summary>A progress bar the player drags.</summary>
public class UISlider : UIProgressBar
{
}

/// <summary>A progress bar that shows and sets a scroll view's position.</summary>
public class UIScrollBar : UISlider
{
}
