/*
 * Sets a reward's label and icon from an Item's title and sprite, or from given strings.
 */
using UnityEngine;

public class UIMonsterReward : MonoBehaviour
{
	public UILabel label;
	public UISprite icon;
	
	public void Set (Item item)
	{
		label.text = item.GetTitle ();
		icon.spriteName = item.GetIconSpriteName ();
	}

	public void Set (string text, string spriteName)
	{
		label.text = text;
		icon.spriteName = spriteName;
	}
}
