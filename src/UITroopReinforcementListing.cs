using UnityEngine;



public class UITroopReinforcementListing : MonoBehaviour
{
    public UISprite troopIcon;
    public UILabel troopName;
    public UILabel troopAmount;
    public UISprite background;
}
