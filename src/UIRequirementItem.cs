/*
 * Holds references to one requirement row's label, icons and action button.
 */
using UnityEngine;

public class UIRequirementItem : MonoBehaviour
{
	public UILabel label;
	public UISprite icon;
	public UISprite statusIcon;
	public UIButton actionButton;
}
