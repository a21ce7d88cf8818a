/*
 * Shows one menu button that prompts the player to link the sign-in service not yet linked, with
 * that service's icon and click handler. HandleConnectivity picks the service, and the two Set
 * methods rewire the button. The showing flags make a Set call return early when its service is
 * already shown.
 */
using UnityEngine;

public class UIConnectivityMenuButton : MonoBehaviour
{
    public GameObject facebookIcon;
    public GameObject googlePlayIcon;
    public UIButton connectivityButton;

    private bool showingFacebook;
    private bool showingGooglePlay;

    public void HandleConnectivity()
    {
        // Once the first building tile reaches level 15, the button is hidden and no link state is
        // checked.
        if (GameManager.buildingTiles[0] != null && GameManager.buildingTiles[0].Level >= 15)
        {
            NGUITools.SetActive(connectivityButton.gameObject, false);
            return;
        }

        if (!AccountManager.IsFbAuthentificated && !AccountManager.IsGPAuthentificated)
        {
            // With neither service linked, the game's priority setting decides which one is
            // offered; with only one linked, the other one is offered.
            if (Game.Instance.ConnectivityBehaviour == Game.ConnectivityPriority.Facebook)
                SetFacebookActive();
            else
                SetGooglePlayActive();
        }
        else if (!AccountManager.IsGPAuthentificated)
        {
            SetGooglePlayActive();
        }
        else if (!AccountManager.IsFbAuthentificated)
        {
            SetFacebookActive();
        }
        else
        {
            Debug.LogError("The user is connected to both services, disabling the button");
            DisableButton();
        }
    }

    public void DisableButton()
    {
        NGUITools.SetActive(connectivityButton.gameObject, false);

        // Clearing both flags lets the next Set call show and rewire the button again.
        showingFacebook = false;
        showingGooglePlay = false;
    }

    public void SetGooglePlayActive()
    {
        if (showingGooglePlay)
            return;

        showingGooglePlay = true;
        showingFacebook = false;

        // Activate icon and modify UIButton behaviour
        NGUITools.SetActive(connectivityButton.gameObject, true);
        NGUITools.SetActive(googlePlayIcon, true);
        NGUITools.SetActive(facebookIcon, false);

        // Old handlers are removed so that a click opens the connectivity window and then only the
        // Google Play modal.
        connectivityButton.onClick.Clear();
        EventDelegate.Set(connectivityButton.onClick, () =>
        {
            GameManager.Instance.uiScripts.uiMoreMenu.OpenWindow(GameManager.Instance.uiScripts.uiMoreWindows.windows.connectivity);
            UIModal.Instance.Show(GameManager.Instance.uiModals.GooglePlayModal.gameObject);
        });
    }

    public void SetFacebookActive()
    {
        if (showingFacebook)
            return;

        showingGooglePlay = false;
        showingFacebook = true;

        //Activate icon and modify UIButton behaviour
        NGUITools.SetActive(connectivityButton.gameObject, true);
        NGUITools.SetActive(facebookIcon, true);
        NGUITools.SetActive(googlePlayIcon, false);

        connectivityButton.onClick.Clear();
        // A click opens the connectivity window in the more menu and then the Facebook modal on
        // top of it.
        EventDelegate.Set(connectivityButton.onClick, () =>
        {
            GameManager.Instance.uiScripts.uiMoreMenu.OpenWindow(GameManager.Instance.uiScripts.uiMoreWindows.windows.connectivity);
            UIModal.Instance.Show(GameManager.Instance.uiModals.facebookModal.gameObject);
        });
    }
}
