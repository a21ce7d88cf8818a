/*
 * Fills one row of the subscription details table as a bonus, perk or daily item. Each form sets
 * the multiplier badge's visibility and text, the prize name, the icon and the border. The forms
 * differ only in where the icon comes from.
 */
using UnityEngine;

public class UiAutoRenewableSubscriptionMoreDetailsRowItem : MonoBehaviour {
	[SerializeField]
	protected UILabel prizeName;

	[SerializeField]
	protected GameObject multiplierObject;

	[SerializeField]
	protected UILabel multiplierText;

	[SerializeField]
	protected UISprite icon;

	[SerializeField]
	protected UISprite border;

	[SerializeField]
	public UIWidget widget;

	public void SetBonuseItem(
		bool _showMultiplier,
		string _multiplierValue,
		string _prizeName,
		int _id,
		bool _showBorder) {
		NGUITools.SetActive(multiplierObject, _showMultiplier);
		multiplierText.text = _multiplierValue;
		prizeName.text = _prizeName;

		var imageDetails = Game.Instance.Bonuses.GetBonusImageDetails(_id);
		if (imageDetails != null) {
			icon.atlas = imageDetails.atlas.Reference;
			icon.spriteName = imageDetails.imageName;
		}
		else if (_prizeName.Contains("Gold")) {
			icon.atlas = TextureHandler.Instance.gameAtlas.Reference;
			icon.spriteName = "gold_l";
		}

		NGUITools.SetActive(border.gameObject, _showBorder);
	}

	public void SetPerkItem(
		bool _showMultiplier,
		string _multiplierValue,
		string _prizeName,
		int _id,
		bool _showBorder) {
		NGUITools.SetActive(multiplierObject, _showMultiplier);
		multiplierText.text = _multiplierValue;
		prizeName.text = _prizeName;

		var imageDetails = Game.Instance.Perks.GetPerkImageDetails(_id);
		// A perk with no image details keeps whatever icon the row had before.
		if (imageDetails != null) {
			icon.atlas = imageDetails.atlas.Reference;
			icon.spriteName = imageDetails.imageName;
		}

		NGUITools.SetActive(border.gameObject, _showBorder);
	}

	public void SetDailyItem(
		bool _showMultiplier,
		string _multiplierValue,
		string _prizeName,
		bool _showBorder,
		string _icon) {
		NGUITools.SetActive(multiplierObject, _showMultiplier);
		multiplierText.text = _multiplierValue;
		prizeName.text = _prizeName;
		// Only the sprite name changes, so the icon's current atlas must contain it.
		icon.spriteName = _icon;
		NGUITools.SetActive(border.gameObject, _showBorder);
	}

	/// <summary>
	/// Stretches the row across the target with 20 units of inset on each side.
	/// </summary>
	public void SetAbsolutePosition(Transform _target) {
		widget.leftAnchor.target = _target;
		widget.leftAnchor.absolute = 20;
		widget.rightAnchor.target = _target;
		widget.rightAnchor.absolute = -20;
		widget.ResetAndUpdateAnchors();
	}
}
