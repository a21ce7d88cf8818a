/*
 * Displays one item as a name label, a quantity label and a three-layer icon.
 */
using UnityEngine;

public class UIDisplayAmountItem : MonoBehaviour {
	
	public UILabel label;
	public UILabel amount;
	public UISprite icon;
    public UISprite iconBackground;
    public UISprite iconBorder;

    /// <summary>
    /// Omitted arguments default to empty strings, which blank the quantity text and clear the
    /// icon, background and border sprite names.
    /// </summary>
    public void SetItem(string name, string quantity = "", string iconName = "", string iconBackgroundName = "", string borderName = "")
    {
        label.text = name;
        amount.text = quantity;
        icon.spriteName = iconName;
        iconBackground.spriteName = iconBackgroundName;
        iconBorder.spriteName = borderName;
    }
}
