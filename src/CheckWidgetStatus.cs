/*
 * Polls the widget's visibility every frame while enabled and mirrors each change onto the
 * container's active state.
 */
using System.Collections;
using UnityEngine;

public class CheckWidgetStatus : MonoBehaviour
{
    [SerializeField]
	protected UIWidget widget;
    [SerializeField]
    protected GameObject container;

    /// <summary>
    /// Starts false, so a widget already hidden on enable triggers no SetActive call.
    /// </summary>
    private bool lastStatus;

    private void OnEnable()
    {
        StartCoroutine(checkIenum());
    }

    private void OnDisable()
    {
        StopAllCoroutines();
    }

    private IEnumerator checkIenum()
    {
        while (true)
        {
            if (lastStatus != widget.isVisible)
            {
                lastStatus = widget.isVisible;
                NGUITools.SetActive(container, widget.isVisible);
            }
            yield return null;
        }
    }    
}
