/*
 * Hooks a press handler onto the UIButton of the owner object and finishes at once, so the button
 * stays armed after the state ends. A later press sends buttonPressed, hides
 * deactivateStateOnPress and unhooks the handler, with a frame between those steps.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

namespace HutongGames.PlayMaker.Actions
{
	[ActionCategory(ActionCategory.GUI)]
	public class GetEmptyTile: FsmStateAction
	{

		public FsmOwnerDefault gameObj;
		private UIButton tileButton = null;
		public FsmGameObject deactivateStateOnPress;
		public FsmEvent buttonPressed;

		public GetEmptyTile()
		{

		}

		public override void OnEnter()
		{
				tileButton = Fsm.GetOwnerDefaultTarget(gameObj).GetComponent<UIButton>();
				EventDelegate.Add(tileButton.onClick, new EventDelegate.Callback (ButtonPressed));
		
			Finish();
		}
		public void ButtonPressed()
		{
			GameManager.Instance.StartCoroutine(IButtonPressed());
		}
		/// <summary>
		/// Runs on GameManager.Instance, so it keeps running after this action has finished.
		/// </summary>
		IEnumerator IButtonPressed()
		{

			yield return new WaitForEndOfFrame();
			Fsm.Event (buttonPressed);

			if (deactivateStateOnPress != null)
			{
				NGUITools.SetActive(deactivateStateOnPress.Value, false);
			}
			yield return new WaitForEndOfFrame();

			EventDelegate.Remove(tileButton.onClick, new EventDelegate.Callback (ButtonPressed));
			yield break;
		}
	}
}
