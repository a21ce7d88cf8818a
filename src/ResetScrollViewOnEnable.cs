/*
 * Resets the assigned NGUI scroll view to its start position whenever this object is enabled,
 * either at once or, by default, at the end of that frame.
 */
using UnityEngine;
using System.Collections;

public class ResetScrollViewOnEnable : MonoBehaviour
{

	public UIScrollView scrollView;

	public bool resetAtEndOfFrame = true;

	// Use this for initialization
	public void OnEnable () {
		if (!resetAtEndOfFrame)
		{
			ResetPos ();
		}
		else
		{
			StartCoroutine (IResetPos ());
		}
	}

	public void ResetPos()
	{
		if (scrollView != null) {
			scrollView.ResetPosition();
		}
	}

	IEnumerator IResetPos ()
	{
		yield return new WaitForEndOfFrame ();
		ResetPos ();
	}
}
