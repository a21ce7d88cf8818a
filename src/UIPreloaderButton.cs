/*
 * Swaps a button's label for a preloader. SetPreloader fades the label out and the preloader in
 * over 0.1 s, and SetInitialState reverses both fades.
 */
using UnityEngine;

public class UIPreloaderButton : MonoBehaviour
{
    public UILabel buttonLabel;
    public GameObject preloader;

    public void SetPreloader()
    {
        // Zero alpha before activation keeps the preloader from showing fully opaque before its
        // fade begins.
        this.preloader.GetComponent<UIWidget>().alpha = 0.0f;
        NGUITools.SetActive(this.preloader, true);
        TweenAlpha.Begin(this.buttonLabel.cachedGameObject, 0.1f, 0.0f, 0.0f);
        TweenAlpha.Begin(this.preloader, 0.1f, 1f, 0.0f);
    }

    public void SetInitialState()
    {
        TweenAlpha.Begin(this.buttonLabel.cachedGameObject, 0.1f, 1f, 0.0f);
        TweenAlpha.Begin(this.preloader, 0.1f, 0.0f, 0.0f);
    }
}
