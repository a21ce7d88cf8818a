/*
 * Alliance management menu that shows its buttons by the user's alliance rank and opens subwindows
 * inside a shared management window.
 */
using UnityEngine;

public class UIManageAllianceWindow : MonoBehaviour {
	[Header("Buttons")]
	public UIButton allianceRecruitment;

	public UIButton applicants;
	public UIButton sentInvites;

	[Header("Target subwindows")]
	public GameObject allianceStatusWindow;

	public GameObject allianceInvitesWindow;

	public UIGrid grid;

	public GameObject allianceManagementContent;
	public UILabel subWindowTitle;

	void OnEnable() {
		SetVisuals();
	}

	void SetVisuals() {
		//Hide items based on user alliance rank
		NGUITools.SetActive(allianceRecruitment.gameObject, Game.Instance.User.AllianceRank >= 5);
		NGUITools.SetActive(applicants.gameObject, Game.Instance.User.AllianceRank >= 4);
		NGUITools.SetActive(sentInvites.gameObject, Game.Instance.User.AllianceRank >= 4);

		// The grid is repositioned so the buttons that stay visible close up the gaps.
		grid.Reposition();
	}

	/// <summary>
	/// Hides every subwindow, shows the management window, then opens the chosen subwindow. Any
	/// subwindow whose name differs from the status window's must carry
	/// UIManageAllianceInvitesWindow.
	/// </summary>
	public void OpenWindow(GameObject subwindow, bool isInvitesWindow = false) {
		NGUITools.SetActiveChildren(allianceManagementContent, false);
		UIWindow.Show(GameManager.Instance.uiWindows.allianceManagementWindows, true);
		if (subwindow.name != allianceStatusWindow.name) {
			subwindow.GetComponent<UIManageAllianceInvitesWindow>().Set(isInvitesWindow);
		}
		else {
			NGUITools.SetActive(subwindow, true);
		}

		// The title is copied from the clicked button's label, so UIButton.current must be set, as
		// it is during a button click.
		var label = UIButton.current.gameObject.GetComponentInChildren<UILabel>();
		if (label != null) {
			var title = label.text;
			subWindowTitle.text = title;
		}
	}

	public void OpenSentInvitesWindow() {
		OpenWindow(allianceInvitesWindow, true);
	}

	public void OpenApplicantsWindow() {
		OpenWindow(allianceInvitesWindow);
	}

	public void OpenAllianceStatusWindow() {
		OpenWindow(allianceStatusWindow);
	}
}
