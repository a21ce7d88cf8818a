using UnityEngine;

/// <summary>
/// Attaching this script to a button is a flexible way to show a sub-tab on customer demand
/// </summary>
public class UIItemsSubTabButton : MonoBehaviour 
{
    // === Local variables ===
    public SubTabButton         subTabButton;
    public ParentTab            parentTab;

    // === Enums ===
    public enum SubTabButton
    {
        Special = 0,
        Resources,
        SpeedUps,
        War,
        Treasures
    }

    public enum ParentTab
    {
        Store = 0,
        MyItems
    }
}
