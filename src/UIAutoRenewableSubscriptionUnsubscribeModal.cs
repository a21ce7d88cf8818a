/*
 * Shows as a modal with the same overlay fade as the info modal. Each time it is enabled, it also
 * puts the localized Android unsubscribe text in the label and resets the scroll view.
 */
using UnityEngine;

public class UIAutoRenewableSubscriptionUnsubscribeModal : MonoBehaviour {
	[SerializeField]
	protected UIScrollView scrollView;

	[SerializeField]
	protected GameObject overlay;

	[SerializeField]
	protected UILabel label;

	void OnEnable() {
		label.text = I2.Loc.ScriptLocalization.autoRenewableSubscriptionUnsubscribeInfoAndroid;
		scrollView.ResetPosition();
	}

	public void Show() {
		UIModal.Instance.Show(gameObject, 0);
		TweenAlpha.Begin(overlay, 0.2f, 0.7f);
	}
}
