/*
 * After one end-of-frame wait on enable, hands the current-window marker back from the scroll view
 * to the city view if the scroll view still holds it.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class UICityScrollView : MonoBehaviour
{
    void OnEnable()
    {
        StartCoroutine(IDelay());
    }

    IEnumerator IDelay()
    {
        yield return new WaitForEndOfFrame();

        if (UIWindow.current == GameManager.Instance.uiWindows.cityScrollView)
            UIWindow.current = GameManager.Instance.uiWindows.cityView;
    }
}
