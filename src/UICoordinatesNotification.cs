/*
 * Writes k, x and y into the label, then activates the top menu's shared notification widget and
 * fades it in over 0.3 seconds; a Timer carries the matching fade-out.
 */
using UnityEngine;

public class UICoordinatesNotification : MonoBehaviour
{
    public UILabel outputLabel;    

    public void ShowCoordinatesNotification(string k, string x, string y)
    {
        var notifier = GameManager.Instance.uiScripts.uiKingdomViewTopMenu.coordinatesNotification.GetComponent<UIWidget>();

        outputLabel.text = "S: " + k + "   X: " + x + "   Y: " + y;

        NGUITools.SetActive(notifier.cachedGameObject, true);

        // Resetting alpha makes the fade-in start from fully transparent even if an earlier notice
        // is still visible.
        notifier.alpha = 0;
        TweenAlpha.Begin(notifier.cachedGameObject, 0.3f, 1, 0);

        var timer = new Timer(2f, false, () =>
        {
            TweenAlpha.Begin(notifier.cachedGameObject, 0.3f, 0, 0);

        }); StartCoroutine(timer.Start());        
        timer.Stop();
    }
}
