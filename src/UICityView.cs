/*
 * Marks the city panel as the active view and, one frame-end later, switches on the city scroll
 * view if it is inactive.
 */
using UnityEngine;
using System.Collections;

public class UICityView : MonoBehaviour
{

    public GameObject cityScrollView;
    UIPanel cityPanel;
    public GameObject[] tiles = new GameObject[53];
    public Building[] buildings = new Building[53];

    void Awake()
    {
        cityPanel = GetComponent<UIPanel>();
    }

    void OnEnable ()
    {
        GameManager.activeView = cityPanel;

        StartCoroutine(IEnableCityScrollView());
    }

    IEnumerator IEnableCityScrollView()
    {
        yield return new WaitForEndOfFrame();

        if (!cityScrollView.activeSelf)
			NGUITools.SetActive(cityScrollView, true);
    }

    /// <summary>
    /// Starts a new end-of-frame coroutine every frame, so the scroll view is switched back on
    /// within a frame whenever anything deactivates it.
    /// </summary>
    void Update()
    {
        StartCoroutine(IEnableCityScrollView());
    }
}
