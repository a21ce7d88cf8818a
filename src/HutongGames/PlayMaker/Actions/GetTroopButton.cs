/*
 * Waits for the first entry of troopListing, disables its UIDragScrollView, hooks a press handler
 * and finishes. A press sends buttonPressed, hides deactivateStateOnPress and unhooks the handler
 * a frame later.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

namespace HutongGames.PlayMaker.Actions
{
	[ActionCategory(ActionCategory.GUI)]
	public class GetTroopButton : FsmStateAction
	{
		public GameObject troopListing;
		public FsmOwnerDefault gameobj;
		private UIButton troopButton = null;
		public FsmGameObject deactivateStateOnPress;
		public FsmEvent buttonPressed;

		public GetTroopButton()
		{
			
		}
		
		public override void OnEnter()
		{
			GameManager.Instance.StartCoroutine(IOnEnter());
		}
		IEnumerator IOnEnter()
		{
			// Finish is called only after this wait, so the state stays active until troopListing
			// has at least one child.
			yield return new WaitUntil(() => troopListing.transform.childCount > 0);
			troopButton = troopListing.transform.GetChild(0).GetComponent<UIButton>();
			troopButton.GetComponent<UIDragScrollView>().enabled = false;
			EventDelegate.Add(troopButton.onClick, new EventDelegate.Callback (ButtonPressed));
			Finish();
		}
		public void ButtonPressed()
		{
			GameManager.Instance.StartCoroutine(IButtonPressed());
		}
		IEnumerator IButtonPressed()
		{
		
			yield return new WaitForEndOfFrame();
			Fsm.Event (buttonPressed);

			if (deactivateStateOnPress != null)
			{
				NGUITools.SetActive(deactivateStateOnPress.Value, false);
			}
			yield return new WaitForEndOfFrame();

			EventDelegate.Remove(troopButton.onClick, new EventDelegate.Callback (ButtonPressed));
			yield break;
		}
		
	}
}
