// Replacement for NGUI's UIButton, UIButtonColor, UIEventListener and UICamera: keeps the values and does the work without drawing.
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

/// <summary>Base of NGUI's interactive containers (grids, buttons, toggles, bars).</summary>
public class UIWidgetContainer : MonoBehaviour
{
}

/// <summary>Colors the widget on this object by state (normal, hover, pressed, disabled).</summary>
public class UIButtonColor : UIWidgetContainer
{
	public enum State { Normal, Hover, Pressed, Disabled }

	public Color hover = new Color(225f / 255f, 200f / 255f, 150f / 255f, 1f);
	public Color pressed = new Color(183f / 255f, 163f / 255f, 123f / 255f, 1f);
	public Color disabledColor = Color.grey;

	protected State mState = State.Normal;
	protected bool mInitDone = false;
	protected UIWidget mWidget;
	Color mDefaultColor;

	/// <summary>The widget's color in the normal state.</summary>
	public Color defaultColor
	{
		get { if (!mInitDone) OnInit(); return mDefaultColor; }
		set { if (!mInitDone) OnInit(); mDefaultColor = value; SetState(mState, true); }
	}

	public State state { get { return mState; } set { SetState(value, false); } }

	protected virtual void OnInit ()
	{
		mInitDone = true;
		mWidget = GetComponent<UIWidget>();
		mDefaultColor = mWidget != null ? mWidget.color : Color.white;
	}

	/// <summary>Remembers the state and gives the widget that state's color.</summary>
	public virtual void SetState (State state, bool instant)
	{
		if (!mInitDone) OnInit();
		mState = state;
		if (mWidget == null) return;
		switch (state)
		{
			case State.Hover: mWidget.color = hover; break;
			case State.Pressed: mWidget.color = pressed; break;
			case State.Disabled: mWidget.color = disabledColor; break;
			default: mWidget.color = mDefaultColor; break;
		}
	}
}

/// <summary>A button: a click runs its onClick list while it is enabled; the sprite follows the state.</summary>
public class UIButton : UIButtonColor
{
	/// <summary>The button whose onClick list is running.</summary>
	public static UIButton current;

	public List<EventDelegate> onClick = new List<EventDelegate>();

	[SerializeField] bool mIsEnabled = true;
	string mNormalSprite;
	UISprite mSprite;

	/// <summary>Whether clicks are accepted (a collider the client turned off refuses them too); disabling shows the disabled state.</summary>
	public bool isEnabled
	{
		get { return enabled && mIsEnabled && GetComponents<Collider>().All(c => c.enabled); }
		set
		{
			if (isEnabled == value) return;
			mIsEnabled = value;
			foreach (Collider c in GetComponents<Collider>()) c.enabled = value;
			SetState(value ? State.Normal : State.Disabled, false);
		}
	}

	/// <summary>The sprite shown in the normal state.</summary>
	public string normalSprite
	{
		get { if (!mInitDone) OnInit(); return mNormalSprite; }
		set
		{
			if (!mInitDone) OnInit();
			mNormalSprite = value;
			if (mSprite != null && mState == State.Normal) mSprite.spriteName = value;
		}
	}

	protected override void OnInit ()
	{
		base.OnInit();
		mSprite = mWidget as UISprite;
		if (mSprite != null && mNormalSprite == null) mNormalSprite = mSprite.spriteName;
	}

	public override void SetState (State state, bool instant)
	{
		base.SetState(state, instant);
		if (mSprite != null && state == State.Normal && !string.IsNullOrEmpty(mNormalSprite)) mSprite.spriteName = mNormalSprite;
	}

	/// <summary>NGUI's click message: runs onClick with <see cref="current"/> set.</summary>
	public virtual void OnClick ()
	{
		if (current != null || !isEnabled) return;
		current = this;
		try { EventDelegate.Execute(onClick); }
		finally { current = null; }
	}
}

/// <summary>Delegates fired by the NGUI messages that reach this object.</summary>
public class UIEventListener : MonoBehaviour
{
	public delegate void VoidDelegate(GameObject go);

	public VoidDelegate onClick;

	void OnClick () { if (onClick != null) onClick(gameObject); }
}

/// <summary>NGUI's event source. Without a screen, input arrives as messages sent with <see cref="Notify"/>.</summary>
public class UICamera : MonoBehaviour
{
	/// <summary>The last thing a raycast hit.</summary>
	public static RaycastHit lastHit;

	/// <summary>Nothing is drawn, so no widget lies under a screen point.</summary>
	public static bool Raycast (Vector3 inPos) { return false; }

	/// <summary>
	/// Sends the message to every component of the object, as NGUI delivers a tap ("OnClick"). Unlike
	/// NGUI it does not skip inactive objects: scene placeholders stay inactive until the client
	/// activates them, so the caller (the player) decides what can be tapped.
	/// </summary>
	public static void Notify (GameObject go, string funcName, object obj)
	{
		if (go != null) go.SendMessage(funcName, obj, SendMessageOptions.DontRequireReceiver);
		if (funcName == "OnClick") Input.s_PressedFrame = Time.frameCount;
	}
}
