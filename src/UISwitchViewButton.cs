/*
 * Toggles between the city and kingdom views and keeps the switch button's icon and label in step.
 * From the special pack window, SwitchGameView opens the kingdom view at once. Otherwise
 * IToggleGameView waits a frame and flips whichever view is on top, or it closes all windows and
 * reopens the active view. IOpenCityView and IOpenKingdomView hide one view, show the other, set
 * GameManager.inCityView, swap the top menus and clear the window history. Window open and close
 * events re-run ICheckSwitchButtonState.
 */
using System.Collections;
using UnityEngine;

public class UISwitchViewButton : MonoBehaviour
{
    /// <summary>
    /// True only when the city view is the active view and the current window is the city view or
    /// its scroll view.
    /// </summary>
    private bool isCityViewActive
    {
        get
        {
            // The casts make these comparisons use UnityEngine.Object equality.
            if ((Object)GameManager.activeView == (Object)GameManager.Instance.uiWindows.cityView)
            {
                if ((Object)UIWindow.current == (Object)GameManager.Instance.uiWindows.cityView)
                {
                    return true;
                }
                if ((Object)UIWindow.current == (Object)GameManager.Instance.uiWindows.cityScrollView)
                {
                    return true;
                }
            }

            return false;
        }
    }

    private bool isKingdomViewActive
    {
        get
        {
            return (Object)GameManager.activeView == (Object)GameManager.Instance.uiWindows.kingdomView && (Object)UIWindow.current == (Object)GameManager.Instance.uiWindows.kingdomView;
        }
    }

    public void SwitchGameView()
    {
        // Ignored while the kingdom top menu is fading.
        if (GameManager.Instance.uiScripts.uiKingdomViewTopMenu.IsAnimatingFade)
            return;
        // After closing the tutorial(yurt center, castle, and university), the main UI is restored, but the top panel is not.
        // In such a case, switching to the cityview would lead to the window manager thinking that we're in the main UI(if isVisible was true). The top panel wouldn't be preserved in such a case.
        // Fixed by making sure that the toggle function was called first.
        // Still switching to the world view is fine because once we switch to the cityview, a CloseAll call is made. (Improving performance too).
        if (!GameManager.inCityView && GameManager.Instance.uiScripts.uiKingdomViewTopMenu != null && !GameManager.Instance.uiScripts.uiKingdomViewTopMenu.IsMainUiVisible)
        {
            GameManager.Instance.uiScripts.uiKingdomViewTopMenu.InstantToggleFullScreen();
        }

        // From the special pack window the kingdom view opens without IToggleGameView's extra
        // frame wait.
        if (UIWindow.current == GameManager.Instance.uiWindows.specialPackDisplay)
        {
            CellSubscriptionManager.unsubscribeOnEnableOrDisable = true;
            KingdomGridHandler.refreshOnEnable = true;

            this.OpenKingdomView();
        }
        else
            this.StartCoroutine(this.IToggleGameView());
    }

    public IEnumerator IToggleGameView()
    {
        yield return new WaitForEndOfFrame();
        CellSubscriptionManager.unsubscribeOnEnableOrDisable = true;
        // During onboarding the cell subscription count restarts at zero.
        if (GameManager.isOnboardingActive)
            GameManager.onboardingCellsSubscriptionNr = 0;

        if (this.isCityViewActive)
        {
            KingdomGridHandler.refreshOnEnable = true;
            this.OpenKingdomView();
        }
        else if (this.isKingdomViewActive)
        {
            this.OpenCityView();
        }
        else
        {
            // When neither view is on top, every window is closed and the active view is reopened,
            // so this press returns to the current view instead of switching; e.g. with the
            // kingdom view active and a panel open, the kingdom view reopens.
            UIWindow.CloseAll();
            UIWindow.ShowClean();
            NGUITools.SetActiveChildren(GameManager.Instance.uiWindows.windowHolder.cachedGameObject, false);

            if ((Object)GameManager.activeView != (Object)GameManager.Instance.uiWindows.kingdomView)
            {
                this.OpenCityView();
            }
            else
            {
                this.OpenKingdomView();
            }
        }
    }

    public void OpenCityView()
    {
        this.StartCoroutine(this.IOpenCityView());
    }

    public IEnumerator IOpenCityView()
    {
        // The home indicator is hidden before the frame wait; IOpenKingdomView shows it again at
        // its end.
        GameManager.Instance.uiScripts.uiMapHomeIndicator.gameObject.SetActive(false);
        yield return new WaitForEndOfFrame();

        UIWindow.Hide(GameManager.Instance.uiWindows.kingdomView);
        UIWindow.Show(GameManager.Instance.uiWindows.cityView);

        NGUITools.SetActive(GameManager.Instance.uiComponents.kingdomView, false);

        GameManager.inCityView = true;
        this.SetKingdomViewState();

        NGUITools.SetActive(GameManager.Instance.uiComponents.cityViewTopMenu, true);
        NGUITools.SetActive(GameManager.Instance.uiComponents.kingdomViewTopMenu, false);

        NGUITools.SetActive(GameManager.Instance.uiComponents.highlightRecommendedQuest, true);

        UIWindow.mHistory.Clear();
        MetricsManagerHandler.Log_ActionCityView("Bottom Menu", "City View Button Pressed");
    }

    public void OpenKingdomView()
    {
        this.StartCoroutine(this.IOpenKingdomView());
    }

    public IEnumerator IOpenKingdomView()
    {
        yield return new WaitForEndOfFrame();

        UIWindow.Hide(GameManager.Instance.uiWindows.cityView);
        UIWindow.ShowClean(GameManager.Instance.uiWindows.kingdomView);
        NGUITools.SetActive(GameManager.Instance.uiComponents.cityView, false);

        GameManager.inCityView = false;
        this.SetCityViewState();

        NGUITools.SetActive(GameManager.Instance.uiComponents.cityViewTopMenu, false);
        NGUITools.SetActive(GameManager.Instance.uiComponents.kingdomViewTopMenu, true);

        NGUITools.SetActive(GameManager.Instance.uiComponents.highlightRecommendedQuest, false);

        UIWindow.mHistory.Clear();
        GameManager.Instance.uiScripts.uiMapHomeIndicator.gameObject.SetActive(true);
        MetricsManagerHandler.Log_ActionCityView("Bottom Menu", "Kingdom View Button Pressed");
    }

    /// <summary>
    /// Sets the world icon and the Kingdom label; IOpenCityView calls it, so in the city view the
    /// button names the kingdom.
    /// </summary>
    public void SetKingdomViewState()
    {
        GameManager.Instance.uiComponents.switchViewButton.GetComponentInChildren<UISprite>().spriteName = "world_view_icon";
        GameManager.Instance.uiComponents.switchViewButton.GetComponentInChildren<UILabel>().text = I2.Loc.ScriptLocalization.Kingdom;
    }

    /// <summary>
    /// Mirror of SetKingdomViewState, called from IOpenKingdomView.
    /// </summary>
    public void SetCityViewState()
    {
        GameManager.Instance.uiComponents.switchViewButton.GetComponentInChildren<UISprite>().spriteName = "kingdom_view_icon";
        GameManager.Instance.uiComponents.switchViewButton.GetComponentInChildren<UILabel>().text = I2.Loc.ScriptLocalization.City;
    }

    ////// EVENTS JOB //////

    public void OnEnable()
    {
        // Subscribed here and removed in OnDisable, so button checks run only while the button is
        // enabled.
        UIWindow.OpenWindow += this.OnWindowOpen;
        UIWindow.CloseWindow += this.OnWindowClose;
    }

    public void OnDisable()
    {
        UIWindow.OpenWindow -= this.OnWindowOpen;
        UIWindow.CloseWindow -= this.OnWindowClose;
    }

    public void CheckSwitchButtonState()
    {
        this.StartCoroutine(this.ICheckSwitchButtonState());
    }

    /// <summary>
    /// The end-of-frame wait lets the open or close finish first. Branches are tried in order:
    /// kingdom active under another window sets the Kingdom label; city active under another window
    /// sets the City label unless that window is the special pack display; kingdom on top sets
    /// City; city on top reactivates the city scroll view and sets Kingdom.
    /// </summary>
    private IEnumerator ICheckSwitchButtonState()
    {
        yield return new WaitForEndOfFrame();

        if ((Object)GameManager.activeView == (Object)GameManager.Instance.uiWindows.kingdomView && (Object)UIWindow.current != (Object)GameManager.Instance.uiWindows.kingdomView)
        {
            this.SetKingdomViewState();
        }
        else if ((Object)GameManager.activeView == (Object)GameManager.Instance.uiWindows.cityView && (Object)UIWindow.current != (Object)GameManager.Instance.uiWindows.cityView)
        {
            if ((Object)UIWindow.current != (Object)GameManager.Instance.uiWindows.specialPackDisplay)
                this.SetCityViewState();
        }
        else if (this.isKingdomViewActive)
        {
            this.SetCityViewState();
        }
        else if (this.isCityViewActive)
        {
            NGUITools.SetActive(GameManager.Instance.uiComponents.cityScrollView, true);
            this.SetKingdomViewState();
        }
    }

    /// <summary>
    /// Open and close both ignore the panel and re-run the same check.
    /// </summary>
    private void OnWindowOpen(UIPanel activeWindow)
    {
        this.CheckSwitchButtonState();
    }

    private void OnWindowClose(UIPanel closedWindow)
    {
        this.CheckSwitchButtonState();
    }
}
