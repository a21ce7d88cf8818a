using UnityEngine;



public class UITroopDetailContainer : MonoBehaviour
{
    public UILabel troopName;
    public UILabel troopAmount;

    public void Set(string name, uint amount)
    {
        this.troopName.text = name;
        this.troopAmount.text = Utils.FormatNumber(amount);
    }
}
