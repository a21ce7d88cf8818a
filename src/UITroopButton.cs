/*
 * Holds a troop button's labels, sprites and locked flag; it contains no logic.
 */
using UnityEngine;

public class UITroopButton : MonoBehaviour
{
	public UILabel troopAmount;
	public UILabel troopName;
	public UISprite troopIcon;
	public UISprite lockedBackgroundSprite;
    public UISprite lockedSprite;
    public bool isLocked;
}
