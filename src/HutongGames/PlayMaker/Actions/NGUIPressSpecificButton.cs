/*
 * A PlayMaker action for the upgrade step of a guide. If the upgrade button is visible, it hooks
 * that button plus the free and speed-up buttons. Otherwise it ends the guide right away. An
 * upgrade press advances to NextStep after a frame, and a free or speed-up press unhooks all three
 * buttons and raises EndGuide immediately.
 */
using UnityEngine;
using System.Collections;

namespace HutongGames.PlayMaker.Actions
{

	[ActionCategory(ActionCategory.GUIControl)]
	public class NGUIPressSpecificButton : FsmStateAction
	{
		public UIButton upgradeButton;
		public UIButton freeButton;
		public UIButton speedUpButton;
		public FsmGameObject deactivateStateOnPress;
		public FsmEvent NextStep;
		public FsmEvent EndGuide;

		public override void OnEnter ()
		{
			if (upgradeButton.gameObject.activeSelf) {
				EventDelegate.Add (upgradeButton.onClick, ButtonPressed);
				// Free and speed-up share one handler, so either of them ends the guide the same
				// way.
				EventDelegate.Add (freeButton.onClick, OnSpeedUpPressed);
				EventDelegate.Add (speedUpButton.onClick, OnSpeedUpPressed);
			} else {
				Fsm.Event (EndGuide);
			}

			Finish ();
		}

		public void ButtonPressed ()
		{
			GameManager.Instance.StartCoroutine (IButtonPressed ());
		}

		public void OnSpeedUpPressed ()
		{
			EventDelegate.Remove (upgradeButton.onClick, ButtonPressed);
			EventDelegate.Remove (freeButton.onClick, OnSpeedUpPressed);
			EventDelegate.Remove (speedUpButton.onClick, OnSpeedUpPressed);
			Fsm.Event (EndGuide);
		}

		IEnumerator IButtonPressed ()
		{
			yield return new WaitForEndOfFrame ();
			Fsm.Event (NextStep);

			if (deactivateStateOnPress != null) {
				NGUITools.SetActive (deactivateStateOnPress.Value, false);
			}

			yield return new WaitForEndOfFrame ();
			// All three listeners are removed together, so neither path leaves a stale handler on
			// the other buttons.
			EventDelegate.Remove (upgradeButton.onClick, ButtonPressed);
			EventDelegate.Remove (freeButton.onClick, OnSpeedUpPressed);
			EventDelegate.Remove (speedUpButton.onClick, OnSpeedUpPressed);
		}
	}
}
