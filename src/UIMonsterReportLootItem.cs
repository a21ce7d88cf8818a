/*
 * Fills one loot entry's label and icon, either from given strings or from an Item's title and
 * icon sprite.
 */
using UnityEngine;

public class UIMonsterReportLootItem : MonoBehaviour 
{
	public UILabel label;
	public UISprite icon;

	public void Set (string labelText, string spriteName)
	{
		label.text = labelText;
		icon.spriteName = spriteName;
	}

	public void Set (Item item)
	{
		label.text = item.GetTitle ();
		icon.spriteName = item.GetIconSpriteName ();
	}
}
