/*
 * Hooks a press handler onto the UIButton of gameobj's object and finishes at once. At the end of
 * the press frame, the action sends buttonPressed and hides deactivateStateOnPress; one frame
 * later it removes the handler.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

namespace HutongGames.PlayMaker.Actions
{
	[ActionCategory(ActionCategory.GUI)]
	public class NGUIPressButton : FsmStateAction
	{
		public FsmOwnerDefault gameobj;
		private UIButton but = null;
		public FsmGameObject deactivateStateOnPress;
		public FsmEvent buttonPressed;

		public NGUIPressButton()
		{ 

		}

		public override void OnEnter()
		{

				but = gameobj.GameObject.Value.GetComponent<UIButton>();
				EventDelegate.Add(but.onClick, new EventDelegate.Callback (ButtonPressed));
		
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

			// In C#, delegates for the same method on the same instance compare equal, so this new
			// delegate names the handler added in OnEnter.
			EventDelegate.Remove(but.onClick, new EventDelegate.Callback (ButtonPressed));
			yield break;
		}
	}
}
