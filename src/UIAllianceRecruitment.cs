/*
 * Keeps a group of toggles in step with the selected alliance's status and posts a new status to
 * the server when the player turns a toggle on. Start turns on the toggle whose object name,
 * lowercased, equals the status. hasOpenedMenu blocks requests until the OnEnable coroutine clears
 * it after one second, or until a toggle turns on.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class UIAllianceRecruitment : MonoBehaviour {
	[SerializeField]
	public UIToggle[] toggles = new UIToggle[3];

	string allianceStatus;
	bool hasOpenedMenu;

	void Start() {
		hasOpenedMenu = true;
		for (var i = 0; i < toggles.Length; i++) {
			EventDelegate.Set(toggles[i].onChange, ToggleAllianceStatus);
			if (toggles[i].gameObject.name.ToLower() == AllianceStatus())
				toggles[i].value = true;
			else
				toggles[i].value = false;
		}
	}

	void OnEnable() {
		StartCoroutine(UglyHack());
	}

	string AllianceStatus() {
		return UIAllianceProfile.selectedAlliance.Status;
	}

	//This uglyness is to make sure that this UI part does not post a change request to the server due to opening the UI
	IEnumerator UglyHack() {
		yield return new WaitForSeconds(1.0f);

		hasOpenedMenu = false;
	}

	public void ToggleAllianceStatus() {
		// Only a toggle turning on can post, so the toggle switched off in the same change never
		// sends a request.
		if (!hasOpenedMenu && UIToggle.current.value) {
			SetAllianceStatus(UIToggle.current.gameObject.name.ToLower());
		}

		// The first turn-on seen while hasOpenedMenu is true only clears the flag, and every later
		// turn-on posts.
		if (UIToggle.current.value)
			hasOpenedMenu = false;
	}

	public void SetAllianceStatus(string status) {
		StartCoroutine(ISetAllianceStatus(status));
	}

	IEnumerator ISetAllianceStatus(string status) {
		GameManager.Instance.BlockUI();
		var response = new Response();
		yield return StartCoroutine(RequestManager.Instance.SetAllianceStatus(status, response));

		GameManager.Instance.UnBlockUI();
	}
}
