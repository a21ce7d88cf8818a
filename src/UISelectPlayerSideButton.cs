/*
 * Shows one side-choice button in one of two states. Selected means disabled and faded to half
 * opacity, available means enabled and fully opaque, each reached by a 0.1 second alpha tween.
 */
using UnityEngine;

public class UISelectPlayerSideButton : MonoBehaviour
{
    public UIButton button;

    public void SetSelected()
    {
        button.isEnabled = false;
        TweenAlpha.Begin(this.gameObject, 0.1f, 0.5f);
    }

    public void SetActive()
    {
        button.isEnabled = true;
        TweenAlpha.Begin(this.gameObject, 0.1f, 1f);
    }
}
