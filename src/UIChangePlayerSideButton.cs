/*
 * On click, marks the player side window as opened from the user profile and then shows it, so the
 * flag is set before the window appears.
 */
using UnityEngine;

public class UIChangePlayerSideButton : MonoBehaviour
{
    void OnClick()
    {
        GameManager.Instance.uiScripts.uiSelectPlayerSide.openFromUserProfile = true;
        UIWindow.Show(GameManager.Instance.uiWindows.selectPlayerSide, false);
    }

}
