/*
 * A PlayMaker action for the research guide's category step. It finds the category child named
 * after the guide's research type, hooks its button, and surrounds it with an arrow and four
 * widgets. If the research type is None, it closes the guide. Finish is called on every path, so
 * the button listener and the coroutines keep running after the state ends.
 */
using UnityEngine;
using System.Collections;

namespace HutongGames.PlayMaker.Actions
{

	[ActionCategory(ActionCategory.GUIControl)]
	public class NGUIPressResearchCategory : FsmStateAction
	{
		public GameObject parent;
		public GameObject child;
		public GameObject arrow;
		public FsmGameObject deactivateStateOnPress;
		public FsmEvent buttonPressed;

		[Header("Colliders")]
		public UIWidget left;
		public UIWidget right;
		public UIWidget bottom;
		public UIWidget top;

		UIButton button;

		public override void OnEnter ()
		{
			if (GameManager.Instance.uiScripts.uiOnboardingHolder.researchGuide.gameObject.activeSelf) {

				// With no research type there is no category to find, so the guide object is
				// switched off. The state still finishes at the end of OnEnter.
				if (GameManager.Instance.uiScripts.uiOnboardingHolder.researchGuide.researchID != ResearchTypes.Type.None) {
					string category = ResearchTypes.GetCategoryString (GameManager.Instance.uiScripts.uiOnboardingHolder.researchGuide.researchID);
					// The child's name must match the category string, or Find returns null and
					// gameObject throws.
					child = parent.transform.Find (category).gameObject;

					button = child.GetComponent<UIButton> ();
					EventDelegate.Add (button.onClick, ButtonPressed);
					ShowArrow ();
				} else {
					GameManager.Instance.uiScripts.uiOnboardingHolder.researchGuide.gameObject.SetActive (false);
				}
			}
			Finish ();
		}

		void ShowArrow ()
		{
			if (arrow == null) {
				return;
			}

			GameManager.Instance.StartCoroutine (SetCollidersAnchors ());

			// The arrow shows here before it is placed, so it can appear at its old position for a
			// frame. It is activated again once the anchors are set.
			arrow.SetActive (true);

			if (child.transform.localPosition.y < -350.0f) {
				arrow.GetComponent<UISprite> ().spriteName = "arrow_down";
				GameManager.Instance.StartCoroutine (SetArrowPosition (false, () => arrow.SetActive (true)));
			} else {
				arrow.GetComponent<UISprite> ().spriteName = "arrow_up";
				GameManager.Instance.StartCoroutine (SetArrowPosition (true, () => arrow.SetActive (true)));
			}
		}

		/// <summary>
		/// Places the arrow the same way as in LocateChild: centred on the child, inset by half the
		/// width difference on each side, in a 126-unit band below the child (isUp) or above it.
		/// </summary>
		IEnumerator SetArrowPosition (bool isUp, System.Action onCompleted)
		{
			yield return new WaitForEndOfFrame ();

			UISprite arrowSprite = arrow.GetComponent<UISprite> ();
			UIWidget childWidget = child.GetComponent<UIWidget> ();
			int anchorLength = (childWidget.width / 2) - (arrowSprite.width / 2);

			arrowSprite.leftAnchor.target = child.transform;
			arrowSprite.rightAnchor.target = child.transform;
			arrowSprite.leftAnchor.absolute = anchorLength;
			arrowSprite.rightAnchor.absolute = -anchorLength;
			arrowSprite.topAnchor.target = child.transform;
			arrowSprite.bottomAnchor.target = child.transform;
			arrowSprite.topAnchor.relative = isUp ? 0.0f : 1.0f;
			arrowSprite.bottomAnchor.relative = isUp ? 0.0f : 1.0f;
			arrowSprite.topAnchor.absolute = isUp ? 0 : +126;
			arrowSprite.bottomAnchor.absolute = isUp ? -126 : 0;
			arrowSprite.ResetAndUpdateAnchors ();

			if (onCompleted != null) {
				onCompleted ();
			}
		}

		/// <summary>
		/// Unlike LocateChild, only the facing edge of the top and bottom widgets is anchored;
		/// their left and right anchors stay unchanged.
		/// </summary>
		IEnumerator SetCollidersAnchors ()
		{
			yield return new WaitForEndOfFrame ();

			left.rightAnchor.target = child.transform;
			left.rightAnchor.absolute = 0;
			left.rightAnchor.relative = 0.0f;

			right.leftAnchor.target = child.transform;
			right.leftAnchor.absolute = 0;
			right.leftAnchor.relative = 1.0f;

			bottom.topAnchor.target = child.transform;
			bottom.topAnchor.absolute = 0;
			bottom.topAnchor.relative = 0.0f;

			top.bottomAnchor.target = child.transform;
			top.bottomAnchor.absolute = 0;
			top.bottomAnchor.relative = 1.0f;

			left.ResetAndUpdateAnchors ();
			right.ResetAndUpdateAnchors ();
			bottom.ResetAndUpdateAnchors ();
			top.ResetAndUpdateAnchors ();
		}

		public void ButtonPressed ()
		{
			GameManager.Instance.StartCoroutine (IButtonPressed ());
		}

		IEnumerator IButtonPressed ()
		{
			yield return new WaitForEndOfFrame ();
			Fsm.Event (buttonPressed);

			if (deactivateStateOnPress != null) {
				NGUITools.SetActive (deactivateStateOnPress.Value, false);
			}

			yield return new WaitForEndOfFrame ();

			// The button is set only on the research path, so the null check covers presses after
			// the None branch.
			if (button != null) {
				EventDelegate.Remove (button.onClick, ButtonPressed);
			}
		}
	}
}
