/*
 * Button that shows, hides, or swaps a modal view through UIModal.Instance according to mAction,
 * using delayModal and darkOverlay. It then runs its onClick delegates.
 */
using System.Collections.Generic;
using UnityEngine;

public class UIModalButton : MonoBehaviour
{
	public enum ModalAction
	{
		Show,
		Hide,
		HideExistingAndShow
	}

	[SerializeField]
	public ModalAction mAction;
	public List<EventDelegate> onClick = new List<EventDelegate>();
	public bool darkOverlay			= false;
	public GameObject view;
    public float delayModal         = 0.6f;

    public void OnClick()
	{
		switch( mAction )
		{
			case ModalAction.Show:
            // Only the Show action clears GameManager.Instance.ExecuteAfterHideAll; the other
            // actions leave it as it is.
            GameManager.Instance.ExecuteAfterHideAll = GameManager.QueueAction.None;
            UIModal.Instance.Show(view, delayModal, darkOverlay);
				break;
			case ModalAction.Hide:
            UIModal.Instance.Hide(view, delayModal);
            break;
			case ModalAction.HideExistingAndShow:
            UIModal.Instance.HideExistingAndShow(view, delayModal, darkOverlay);
            break;
		}
		// The extra delegates run after the modal call, whatever the action.
		EventDelegate.Execute( onClick );
	}
}
