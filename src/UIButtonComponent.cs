/*
 * On click, enables, disables or toggles the target behaviour according to the chosen action, and
 * does nothing when no target is set.
 */
using System;
using UnityEngine;

public class UIButtonComponent : MonoBehaviour
{
	public enum Action
	{
		Enable,
		Disable,
		Toggle,
	}

	public MonoBehaviour target;
	/// <summary>
	/// Disable is the default when no action is chosen.
	/// </summary>
	public Action action = Action.Disable;
	
	void Awake ()
	{
	}

	void OnClick ()
	{
		if ((target != null))
		{
			if ((action == Action.Disable))
			{
				target.enabled = false;
				return;
			}
			else if ((action == Action.Enable))
			{
				target.enabled = true;
				return;
			}
			else
				target.enabled = !target.enabled;
		}
	}
}
