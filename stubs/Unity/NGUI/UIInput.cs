// Replacement for NGUI's UIInput: keeps the values and does the work without drawing.
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// A text field: holds its value (shown on its label, or the default text when empty); setting the
/// value runs onChange, <see cref="Submit"/> runs onSubmit, both with <see cref="current"/> set.
/// </summary>
public class UIInput : MonoBehaviour
{
	/// <summary>The input whose onChange or onSubmit list is running.</summary>
	public static UIInput current;

	/// <summary>The input being typed into.</summary>
	static UIInput selection;

	public UILabel label;
	public List<EventDelegate> onSubmit = new List<EventDelegate>();
	public List<EventDelegate> onChange = new List<EventDelegate>();

	[SerializeField] string mValue = "";
	string mDefaultText = "";
	bool mDoInit = true;

	/// <summary>The label's text at start is the text shown while the value is empty.</summary>
	void Init ()
	{
		if (!mDoInit || label == null) return;
		mDoInit = false;
		mDefaultText = label.text;
	}

	public string defaultText
	{
		get { Init(); return mDefaultText; }
		set { Init(); mDefaultText = value; UpdateLabel(); }
	}

	public string value
	{
		get { Init(); return mValue; }
		set
		{
			Init();
			if (value == null) value = "";
			if (mValue == value) return;
			mValue = value;
			UpdateLabel();
			ExecuteOnChange();
		}
	}

	public bool isSelected
	{
		get { return selection == this; }
		set
		{
			if (value) selection = this;
			else if (selection == this) selection = null;
		}
	}

	void Start () { Init(); UpdateLabel(); }

	void OnDisable () { if (selection == this) selection = null; }

	void UpdateLabel ()
	{
		if (label != null) label.text = string.IsNullOrEmpty(mValue) ? mDefaultText : mValue;
	}

	void ExecuteOnChange ()
	{
		if (current != null) return;
		current = this;
		try { EventDelegate.Execute(onChange); }
		finally { current = null; }
	}

	/// <summary>Runs onSubmit, as pressing return does.</summary>
	public void Submit ()
	{
		if (current != null) return;
		current = this;
		try { EventDelegate.Execute(onSubmit); }
		finally { current = null; }
	}
}
