/*
 * A PlayMaker action that hooks the button on the current onboarding guide's target tile. When
 * that button is pressed later, it raises buttonPressed. The state finishes at once, and the
 * button listener stays registered until the press.
 */
using UnityEngine;
using System.Collections;

namespace HutongGames.PlayMaker.Actions
{

	[ActionCategory(ActionCategory.GUIControl)]
	public class NGUIPressDynamicButton : FsmStateAction
	{
		public GameObject gameobj;
		public UIButton button;
		public FsmGameObject deactivateStateOnPress;
		public FsmEvent buttonPressed;

		public override void OnEnter ()
		{
			// Later checks overwrite earlier ones, so if several guides are active the last one
			// checked wins. If none is active, the value from the inspector is used.
			if (GameManager.Instance.uiScripts.uiOnboardingHolder.buildGuide.gameObject.activeSelf) {
				gameobj = GameManager.Instance.uiScripts.uiOnboardingHolder.buildGuide.targetTile.gameObject;
			}

			if (GameManager.Instance.uiScripts.uiOnboardingHolder.upgradeGuide.gameObject.activeSelf) {
				gameobj = GameManager.Instance.uiScripts.uiOnboardingHolder.upgradeGuide.targetTile.gameObject;
			}

			if (GameManager.Instance.uiScripts.uiOnboardingHolder.researchGuide.gameObject.activeSelf) {
				gameobj = GameManager.Instance.uiScripts.uiOnboardingHolder.researchGuide.targetTile.gameObject;
			}

			if (GameManager.Instance.uiScripts.uiOnboardingHolder.trainGuide.gameObject.activeSelf) {
				gameobj = GameManager.Instance.uiScripts.uiOnboardingHolder.trainGuide.targetTile.gameObject;
			}

			if (GameManager.Instance.uiScripts.uiOnboardingHolder.speedUpGuide.gameObject.activeSelf) {
				gameobj = GameManager.Instance.uiScripts.uiOnboardingHolder.speedUpGuide.targetTile.gameObject;
			}

			// GetComponentInChildren also searches the tile object itself, so a button on the tile
			// root is found first.
			button = gameobj.GetComponentInChildren<UIButton> ();
			EventDelegate.Add (button.onClick, ButtonPressed);

			Finish ();
		}

		public void ButtonPressed ()
		{
			GameManager.Instance.StartCoroutine (IButtonPressed ());
		}

		/// <summary>
		/// Same deferred pattern: raise the event one frame after the click, hide the optional
		/// object, then unhook a frame later.
		/// </summary>
		IEnumerator IButtonPressed ()
		{
			yield return new WaitForEndOfFrame ();
			Fsm.Event (buttonPressed);

			if (deactivateStateOnPress != null) {
				NGUITools.SetActive (deactivateStateOnPress.Value, false);
			}

			yield return new WaitForEndOfFrame ();
			EventDelegate.Remove (button.onClick, ButtonPressed);
		}
	}
}
