/*
 * Header row in the boost menu that shows a category title on its label.
 */
using UnityEngine;
using I2.Loc;
public class UIBoostCategory : MonoBehaviour
{
	public UILabel categoryLabel;

	public void Set( string _category )
	{
		categoryLabel.text = _category;
	}
}
