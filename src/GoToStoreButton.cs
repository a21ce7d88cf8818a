/*
 * On an NGUI click, shows the store window that the game manager holds.
 */
using UnityEngine;

public class GoToStoreButton : MonoBehaviour
{

    public void OnClick()
    {
        UIWindow.Show(GameManager.Instance.uiWindows.store, true);
    }
}
