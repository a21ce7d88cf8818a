using System.Collections;
using UnityEngine;

[AddComponentMenu("LanraVex/Window Button")]
public class UIWindowButton : MonoBehaviour
{
    public UIPanel window;
    public bool eraseHistory;
    public Action action = Action.Hide;
    public bool hideLauncher = true;
    public bool executeOnEndOfFrame = true;

    private void Start()
    {
        UIPanel panel = NGUITools.FindInParents<UIPanel>(this.gameObject);
        if (panel != null && panel.GetComponent<NotAnActiveWindow>() == null)
            UIWindow.Add(panel);
    }

    private IEnumerator HandleWindowsOnEndOfFrame()
    {
        if (executeOnEndOfFrame)
            yield return new WaitForEndOfFrame();

        switch (action)
        {
            case Action.Show:
                if (window != null)
                {
                    if (eraseHistory)
                        UIWindow.Close();
                    UIWindow.Show(window, this.hideLauncher);
                }
                break;

            case Action.Hide:
                UIWindow.Close();
                break;

            case Action.GoBack:
                UIWindow.GoBack();
                break;

            case Action.ShowClean:
                UIWindow.ShowClean(window, this.hideLauncher);
                break;
        }
        yield return null;
    }

    public void OnClick()
    {
        try
        {
            // Avoid TutorialOverlay errors in case Hide/GoBack are not yelded
            this.StartCoroutine(this.HandleWindowsOnEndOfFrame());
        }
        catch
        {
        }
    }

    public enum Action
    {
        /// <summary>
        /// Show the specified window.
        /// </summary>
        Show,

        /// <summary>
        /// Hide the specified window, and close it.
        /// </summary>
        Hide,

        /// <summary>
        /// Go back to the previous window.
        /// </summary>
        GoBack,

        /// <summary>
        /// Show the window, and close all the others.
        /// </summary>
        ShowClean
    }
}
