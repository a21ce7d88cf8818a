/*
 * On click, fades this arrow to zero alpha over one second, then deactivates the tweened object
 * when the fade finishes.
 */
using UnityEngine;

public class UINotifyArrow : MonoBehaviour
{

    #region Public Methods

    static EventDelegate.Callback cct;

    void OnClick()
    {
        TweenAlpha tw = TweenAlpha.Begin(this.gameObject, 1, 0);
        tw.onFinished.Add(new EventDelegate(delegate()
        {
            NGUITools.SetActive(UITweener.current.gameObject, false);
        }));
    }

    #endregion
}
