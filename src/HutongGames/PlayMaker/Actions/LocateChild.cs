/*
 * A PlayMaker action that points the player at one row in a scrolling NGUI list during onboarding.
 * OnEnter picks the row from whichever build, train or research guide is active, sets child and a
 * scroll target, and hooks the row's button. OnUpdate scrolls until the panel's clip offset passes
 * the target, then finishes the state. It then puts an arrow and four surrounding widgets around
 * the row. A press of the row fires the buttonPressed event and unhooks the listener.
 */
using UnityEngine;
using System.Collections;

namespace HutongGames.PlayMaker.Actions
{

	[ActionCategory(ActionCategory.GUIControl)]
	public class LocateChild : FsmStateAction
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

		public UIButton button;

		public UIScrollView scrollView;
		public float scrollOffset;

		public GameObject directParent;

		public string troopName;

		public override void OnEnter ()
		{
			arrow.SetActive (false);
			scrollView = parent.GetComponent<UIScrollView> ();

			// Each active guide is checked in turn. The research check comes last, so it
			// overwrites directParent and the scroll offset set by an earlier match.
			if (GameManager.Instance.uiScripts.uiOnboardingHolder.buildGuide.gameObject.activeSelf) {
				SetForBuild ();
			}

			if (GameManager.Instance.uiScripts.uiOnboardingHolder.trainGuide.gameObject.activeSelf) {
				directParent = parent.transform.Find ("Troop Listing").gameObject;
				SetForTrain ();
			}

			if (GameManager.Instance.uiScripts.uiOnboardingHolder.researchGuide.gameObject.activeSelf) {
				directParent = parent.transform.Find (ResearchTypes.GetCategoryString (GameManager.Instance.uiScripts.uiOnboardingHolder.researchGuide.researchID)).gameObject;
				SetForResearch ();
			}
		}

		/// <summary>
		/// Until child is set, no scrolling happens. On the train path child is set later by a
		/// coroutine.
		/// </summary>
		public override void OnUpdate ()
		{
			if (scrollView != null && child != null) {
				HandleScroll ();
			}
		}

		void HandleScroll ()
		{
			// The scroll amount is scaled by frame time, so the speed stays the same at any frame
			// rate.
			scrollView.Scroll (Time.deltaTime * -3.0f);

			// The clip offset falls as the list scrolls, so the comparison uses the negated
			// target. After Finish, Scroll(0) stops further movement before the arrow is placed.
			if (scrollView.panel.clipOffset.y < -scrollOffset) {
				Finish ();
				scrollView.Scroll (0.0f);
				ShowArrow ();
			}
		}

		void SetForTrain ()
		{
			int troopTier = GameManager.Instance.uiScripts.uiOnboardingHolder.trainGuide.troopTier;
			int troopType = GameManager.Instance.uiScripts.uiOnboardingHolder.trainGuide.troopType;

			// This text has to match the row object's name exactly, because it is used in
			// Transform.Find.
			troopName = "Troop Tier: " + troopTier + " Type: " + troopType;

			if (parent != null) {
				scrollOffset = GetOffsetTrain (directParent, troopTier);

				GameManager.Instance.StartCoroutine (GetTrainChild ());
			}
		}

		IEnumerator GetTrainChild ()
		{
			// The train row may not exist yet when the state starts, so the coroutine polls each
			// frame until Find returns it.
			yield return new WaitUntil (() => directParent.transform.Find (troopName));

			child = directParent.transform.Find (troopName).gameObject;

			button = child.GetComponent<UIButton> ();
			EventDelegate.Add (button.onClick, ButtonPressed);
		}

		float GetOffsetTrain (GameObject currentParent, int index)
		{
			float result = 0.0f;

			// With cellHeight 100 and tier 5: (3 × 100) − 25 + 60 = 335. Tiers below 3 give a
			// small or negative target.
			float childHeight = (float)currentParent.GetComponent<UIGrid> ().cellHeight;
			int childrenToScroll = index - 2;

			result = (childrenToScroll * childHeight) - (childHeight * 0.25f) + 60.0f;
			return result;
		}

		void SetForBuild ()
		{
			string building = GameManager.Instance.uiScripts.uiOnboardingHolder.buildGuide.buildingName;
			int index = 0;

			if (parent != null) {
				if (BuildingsTypes.IsUrban (building.ToLower ())) {
					directParent = parent.transform.Find ("Urban").gameObject;
				} else {
					directParent = parent.transform.Find ("Rural").gameObject;
				}

				if (directParent != null) {
					for (int i = 0; i < directParent.transform.childCount; i++) {
						// Row names are normalised by replacing spaces with underscores and
						// converting to upper case, then matched by substring. If no row matches,
						// index stays 0 and the first row is used.
						string childName = directParent.transform.GetChild (i).gameObject.name.Replace (" ", "_").ToUpper ();
						if (childName.Contains (building)) {
							index = i;
							break;
						}
					}

					scrollOffset = GetOffsetBuild (directParent, index);

					child = directParent.transform.GetChild (index).gameObject;

					button = child.GetComponent<UIButton> ();
					EventDelegate.Add (button.onClick, ButtonPressed);
				}
			}
		}

		float GetOffsetBuild (GameObject currentParent, int index)
		{
			float result = 0.0f;

			float childHeight = (float)currentParent.GetComponent<UIGrid> ().cellHeight;
			int childrenToScroll = index - 3;

			// With cellHeight 100 and index 5: (2 × 100) − 75 + 90 = 215.
			result = (childrenToScroll * childHeight) - (childHeight * 0.75f) + 90.0f;
			Debug.LogWarning (string.Format ("Index: {0}, childrenToScroll: {1}, childHeight: {2}, offset: {3}", index, childrenToScroll, childHeight, result));
			return result;
		}

		void SetForResearch ()
		{
			ResearchTypes.Type researchId = GameManager.Instance.uiScripts.uiOnboardingHolder.researchGuide.researchID;
			int id = 0;
			int index = 0;

			if (directParent != null) {
				for (int i = 0; i < directParent.transform.childCount; i++) {
					UIResearchItem reseach = directParent.transform.GetChild (i).gameObject.GetComponent<UIResearchItem> ();

					if (reseach != null && researchId == reseach.researchType) {
						// The number before the first '.' in the row's name drives the scroll
						// offset, while index picks the row. A name without a numeric prefix makes
						// Convert.ToInt32 throw.
						id = System.Convert.ToInt32 (reseach.gameObject.name.Split ('.') [0]);
						index = i;
						break;
					}
				}

				scrollOffset = GetOffsetResearch (directParent, id);

				child = directParent.transform.GetChild (index).gameObject;

				button = child.GetComponent<UIButton> ();
				EventDelegate.Add (button.onClick, ButtonPressed);
			}
		}

		float GetOffsetResearch (GameObject currentParent, int index)
		{
			float result = 0.0f;

			// Row height is fixed here instead of read from a UIGrid. For id 3: (2 × 203) − 152.25
			// + 90 = 343.75.
			int childHeight = 203;

			result = ((index - 1) * childHeight) - (childHeight * 0.75f) + 90.0f;
			return result;
		}

		void ShowArrow ()
		{
			if (arrow == null) {
				return;
			}

			GameManager.Instance.StartCoroutine (SetCollidersAnchors ());

			// Rows lower than −350 in local y get a down arrow placed above them; others get an up
			// arrow placed below them.
			if (child.transform.localPosition.y < -350.0f) {
				arrow.GetComponent<UISprite> ().spriteName = "arrow_down";
				GameManager.Instance.StartCoroutine (SetArrowPosition (false, () => arrow.SetActive (true)));
			} else {
				arrow.GetComponent<UISprite> ().spriteName = "arrow_up";
				GameManager.Instance.StartCoroutine (SetArrowPosition (true, () => arrow.SetActive (true)));
			}
		}


		/// <summary>
		/// Waits one frame so the widget sizes are current. The arrow is centred horizontally by
		/// insetting both side anchors. For a child 300 wide and an arrow 60 wide, anchorLength is
		/// 120, so the arrow spans 120–180. Vertically it takes a 126-unit band just below the
		/// child's bottom edge (isUp) or just above its top edge.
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
		/// Anchors the four widgets against the child's edges. Left ends at the child's left edge,
		/// right starts at its right edge, and bottom and top meet its bottom and top edges and
		/// share its width.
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
			bottom.leftAnchor.target = child.transform;
			bottom.rightAnchor.target = child.transform;
			bottom.topAnchor.absolute = 0;
			bottom.topAnchor.relative = 0.0f;
			bottom.leftAnchor.absolute = 0;
			bottom.rightAnchor.absolute = 0;

			top.bottomAnchor.target = child.transform;
			top.leftAnchor.target = child.transform;
			top.rightAnchor.target = child.transform;
			top.bottomAnchor.absolute = 0;
			top.bottomAnchor.relative = 1.0f;
			top.leftAnchor.absolute = 0;
			top.rightAnchor.absolute = 0;

			left.ResetAndUpdateAnchors ();
			right.ResetAndUpdateAnchors ();
			bottom.ResetAndUpdateAnchors ();
			top.ResetAndUpdateAnchors ();
		}

		public void ButtonPressed ()
		{
			GameManager.Instance.StartCoroutine (IButtonPressed ());
		}

		/// <summary>
		/// The event is raised a frame after the click. The listener is removed only one more frame
		/// later, after the FSM has moved on.
		/// </summary>
		IEnumerator IButtonPressed ()
		{
			yield return new WaitForEndOfFrame ();
			Fsm.Event (buttonPressed);

			// Only the FsmGameObject wrapper is null-checked, not its Value.
			if (deactivateStateOnPress != null) {
				NGUITools.SetActive (deactivateStateOnPress.Value, false);
			}

			yield return new WaitForEndOfFrame ();
			EventDelegate.Remove (button.onClick, ButtonPressed);
		}
	}
}
