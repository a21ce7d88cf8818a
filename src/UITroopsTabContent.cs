/*
 * Fills the barracks view when this tab is shown and clears it when the tab is hidden.
 */
using UnityEngine;

public class UITroopsTabContent : MonoBehaviour
{
    void OnEnable()
    {
		GameManager.Instance.uiScripts.uiBarracks.SetBarracks();
    }

    void OnDisable()
    {
        GameManager.Instance.uiScripts.uiBarracks.ClearView();
    }
}
