/*
 * On click, deactivates the view and, if configured, also destroys it.
 */
using UnityEngine;

public class UICloseButton : MonoBehaviour
{
	public GameObject view;
	public bool destroyOnClose = false;

	public void OnClick ()
	{
		view.SetActive (false);
		
		if(destroyOnClose) {
			Destroy(view);
		}
	}
}
