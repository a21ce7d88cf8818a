/*
 * On an NGUI click, finds the link in this object's UILabel at the last hit point and opens it;
 * nothing happens if there is no link there.
 */
using UnityEngine;

public class OpenURLOnClick : MonoBehaviour {
	private void OnClick() {
		UILabel label = GetComponent<UILabel>();
		if (label != null) {
			string url = label.GetUrlAtPosition(UICamera.lastHit.point);
			if (!string.IsNullOrEmpty(url)) {
				Application.OpenURL(url);
			}
		}
	}
}
