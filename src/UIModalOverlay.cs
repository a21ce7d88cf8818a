/*
 * Clicking the overlay calls UIModal.Instance.HideAll to close the open modals.
 */
using UnityEngine;

public class UIModalOverlay : MonoBehaviour
{
	private void OnClick()
	{
		UIModal.Instance.HideAll ();
	}
}
