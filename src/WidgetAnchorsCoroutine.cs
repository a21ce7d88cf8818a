/*
 * Waits until the end of the frame, then repositions the grid list holding the given widget and
 * scrolls its scroll view back to the start, using a coroutine on any MonoBehaviour found in the
 * scene.
 */
using UnityEngine;
using System.Collections;

public class WidgetAnchorsCoroutine
{
    private MonoBehaviour monoHelper;
    private UIWidget widget;
    private Coroutine anchorsRoutine;

    public WidgetAnchorsCoroutine()
    {
        monoHelper = GameObject.FindObjectOfType<MonoBehaviour>();
    }

    public void Stop()
    {
        if (anchorsRoutine != null)
        {
            monoHelper.StopCoroutine(anchorsRoutine);
        }
    }

    public void Start(UIWidget _widget)
    {
        widget = _widget;
        anchorsRoutine = monoHelper.StartCoroutine(IStartCoroutine());
    }

    IEnumerator IStartCoroutine()
    {
        // Expects the widget's parent to carry UICustomGridList and its grandparent UIScrollView.
        var parent = widget.transform.parent.transform;

        yield return new WaitForEndOfFrame();

        parent.GetComponent<UICustomGridList>().Reposition();
        parent.transform.parent.GetComponent<UIScrollView>().SetDragAmount(0, 0, false);

    }
}
