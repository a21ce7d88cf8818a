/*
 * Shows this object as a modal and fades its overlay to 0.7 alpha over 0.2 seconds; the scroll
 * view is reset each time it is enabled.
 */
using UnityEngine;

public class UIAutoRenewableSubscriptionInfoModal : MonoBehaviour {

	[SerializeField]
	protected UIScrollView scrollView;

	[SerializeField]
	protected GameObject overlay;

	void OnEnable() {
		scrollView.ResetPosition();
	}

	public void Show() {
		UIModal.Instance.Show(gameObject, 0);
		TweenAlpha.Begin(overlay, 0.2f, 0.7f);
	}
}
