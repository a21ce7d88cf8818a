/*
 * Fills one row of the promo item grid: an icon, a name label, a multiplier label and a separator.
 * Set takes a sprite name directly. SetLeftSide and SetRightSide look up the icon from bonus or
 * perk image data by id and format the multiplier differently.
 */
using UnityEngine;

public class UIPromoPackItemListing : MonoBehaviour {
	[SerializeField] UISprite itemIcon;
	[SerializeField] UILabel itemName;
	[SerializeField] UILabel itemMultiplier;

	public GameObject separator;

	public void Set (string icon, string name, string multiplier, Color32 textColor) {
		// Both labels get the same text color.
		itemMultiplier.color = itemName.color = textColor;

		itemIcon.spriteName = icon;
		itemName.text = name;
		itemMultiplier.text = multiplier + " x";
	}

	public void SetLeftSide (int _id, bool _isPerk, string _icon, string _name, string _multiplierValue, string _multiplierSign, Color32 _textColor) {
		itemMultiplier.color = itemName.color = _textColor;
		setIcon(_id, _isPerk, _icon);	
		itemName.text = _name;
		// For example, the value "10" and the sign "%" produce "10 %".
		itemMultiplier.text = string.Format("{0} {1}", _multiplierValue, _multiplierSign);
	}

	public void SetRightSide (int _id, bool _isPerk, string _icon, string _name, string _multiplier, Color32 _textColor) {
		itemMultiplier.color = itemName.color = _textColor;
		setIcon(_id, _isPerk, _icon);
		itemName.text = _name;
		itemMultiplier.text = _multiplier + " x";
	}

	void setIcon(int _id, bool _isPerk, string _icon) {
		// A negative id means the given sprite name is used with whatever atlas the icon already
		// has.
		if (_id >= 0) {
			if (_isPerk == false) {
				itemIcon.atlas = Game.Instance.Bonuses.GetBonusImageDetails(_id).atlas.Reference;
				itemIcon.spriteName = Game.Instance.Bonuses.GetBonusImageDetails(_id).imageName;
			} else {
				itemIcon.atlas = Game.Instance.Perks.GetPerkImageDetails(_id).atlas.Reference;
				itemIcon.spriteName = Game.Instance.Perks.GetPerkImageDetails(_id).imageName;
			}

		} else {
			itemIcon.spriteName = _icon;
		}
	}
}
