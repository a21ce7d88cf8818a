/*
 * A titled block laid out by its callers through anchors: the top follows a target with a given
 * offset, the bottom sits 10 below its target, and the sides are inset 40 from their target.
 */
using UnityEngine;

public class UIAutoRenewableSubscriptionMoreDetailsBlock : MonoBehaviour {

	[SerializeField]
	protected UILabel name;

	[SerializeField]
	protected UIWidget widget;

	[SerializeField]
	public UIGrid grid;

	public void SetName(string _name) {
		name.text = _name;
	}

	public void SetTopAnchor(Transform _target, int _offset) {
		widget.topAnchor.target = _target;
		widget.topAnchor.absolute = _offset;
		// Only the top anchor is reset here, without an immediate update, unlike the horizontal
		// setter.
		widget.ResetAnchors();
	}

	public void SetHorizontalAnchors(Transform _target) {
		widget.leftAnchor.target = _target;
		widget.leftAnchor.absolute = 40;
		widget.rightAnchor.target = _target;
		widget.rightAnchor.absolute = -40;
		widget.ResetAndUpdateAnchors();
	}

	public void SetBottomAnchor(Transform _target) {
		widget.bottomAnchor.target = _target;
		widget.bottomAnchor.absolute = -10;
		widget.ResetAnchors();
	}

}
