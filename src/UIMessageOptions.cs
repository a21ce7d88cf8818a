/*
 * Toggles the message options drop-down on each click and repositions its grid after every toggle.
 */
using UnityEngine;

public class UIMessageOptions : MonoBehaviour
{
	public UIMessageOptionsDropDown dropDown;

	private void ToggleDropDown ()
	{
		if (dropDown.gameObject.activeSelf)
			NGUITools.SetActive (dropDown.gameObject, false);
		else
			NGUITools.SetActive (dropDown.gameObject, true);

		dropDown.grid.Reposition ();
	}

	private void OnClick ()
	{
		ToggleDropDown ();
	}
}
