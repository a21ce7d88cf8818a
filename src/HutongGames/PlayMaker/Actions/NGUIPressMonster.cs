/*
 * Hooks a press handler onto the UIModalButton of the tile held in
 * Game.Instance.ClosestLowLevelMonster, which NGUICenterOnMonster refreshes, and finishes. A press
 * sends buttonPressed, hides deactivateStateOnPress and unhooks the handler, with a frame between
 * steps.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

namespace HutongGames.PlayMaker.Actions
{
	[ActionCategory(ActionCategory.GUI)]
	public class NGUIPressMonster : FsmStateAction
	{
		private UIModalButton but = null;
		public FsmGameObject deactivateStateOnPress;
		public FsmEvent buttonPressed;
		
		public NGUIPressMonster()
		{
			
		}
		
		public override void OnEnter()
		{
			
			// Precondition: when the state is entered, ClosestLowLevelMonster holds a tile that
			// has a UIModalButton.
			but = Game.Instance.ClosestLowLevelMonster.gameObject.GetComponent<UIModalButton>();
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
			
			EventDelegate.Remove(but.onClick, new EventDelegate.Callback (ButtonPressed));
			yield break;
		}
	}
}
