/*
 * Lists either the alliance's sent invites or its received applications, one
 * UIAllianceInvitesListItem row per JSON entry. Set clears the grid, stores the mode and asks
 * GameManager for the matching list. UpdateView is subscribed to GameManager.UpdateAllianceInvites
 * only while the window is enabled, and it builds the rows and the counter.
 */
using I2.Loc;
using SimpleJson;
using UnityEngine;

public class UIManageAllianceInvitesWindow : MonoBehaviour {
	public GameObject inviteListLitem;
	public GameObject noInvitesContainer;
	public UILabel noInvitesLabel;
	public UIGrid grid;
	public UIScrollView scrollView;
	public GameObject headerContainer;
	public UILabel counterLabel;

	private bool isInvitesWindow; // If the window is invites window, then gets the sent invites: Else the applications

	void OnEnable() {
		GameManager.UpdateAllianceInvites += UpdateView;
	}

	void OnDisable() {
		if (noInvitesContainer.activeSelf) {
			NGUITools.SetActive(noInvitesContainer, false);
		}

		// Unsubscribes so a disabled window does not keep building rows.
		GameManager.UpdateAllianceInvites -= UpdateView;
	}

	public void Set(bool isInvitesWindow = false) {
		Utils.ClearChildren(grid.transform);
		this.isInvitesWindow = isInvitesWindow;

		if (isInvitesWindow) {
			GameManager.Instance.GetAllianceInvites();
		}
		else {
			GameManager.Instance.GetAllianceApplications();
		}


		// Activating the window runs OnEnable, which subscribes UpdateView.
		if (!base.gameObject.activeSelf) {
			NGUITools.SetActive(base.gameObject, true);
		}
	}

	/// <summary>
	/// JSON that is not an array is shown as the empty state. The counter shows the count over a
	/// fixed 20, for example 3 rows give "3/20". Rows are added without clearing the grid, so Set
	/// is what empties it between fetches.
	/// </summary>
	public void UpdateView(JSONNode json) {
		var array = json as JSONArray;
		if (array != null) {
			var enumerator = array.GetEnumerator();
			NGUITools.SetActive(noInvitesContainer, array.Count == 0);
			NGUITools.SetActive(headerContainer, !(array.Count == 0));
			if (array.Count != 0) {
				if (isInvitesWindow) {
					counterLabel.text = ScriptLocalization.AllianceInvitesCounter + " " + array.Count + "/20";
				}
				else {
					counterLabel.text = ScriptLocalization.AllianceApplicationsCounter + " " + array.Count + "/20";
				}
			}
			else {
				noInvitesLabel.text = isInvitesWindow
					? ScriptLocalization.NoInvites
					: ScriptLocalization.NoApplications;
			}

			while (enumerator.MoveNext()) {
				var gameObject = AddRow(inviteListLitem);
				gameObject.GetComponent<UIAllianceInvitesListItem>().Set((JSONNode) enumerator.Current);
			}

			grid.Reposition();
		}
		else {
			NGUITools.SetActive(noInvitesContainer, true);
			NGUITools.SetActive(headerContainer, false);
		}
	}

	GameObject AddRow(GameObject prefab) {
		// Anchors the row's sides to the scroll view so each row spans its width.
		var gameObject = NGUITools.AddChild(grid.gameObject, prefab);
		var component = gameObject.GetComponent<UIWidget>();
		component.leftAnchor.target = scrollView.transform;
		component.rightAnchor.target = scrollView.transform;
		component.ResetAndUpdateAnchors();
		return gameObject;
	}
}
