/*
 * Holds inspector references to an NGUI scroll view, its content transform and panel, and a zoom
 * camera object, beside Unity callbacks.
 */
using UnityEngine;

public class CheckCamera : MonoBehaviour
{
    [SerializeField] UIScrollView scrollView;
    [SerializeField] Transform scrollContent;
    [SerializeField] GameObject zoomCamera;
    [SerializeField] UIPanel scrollPanel;

    // Use this for initialization
    void Awake()
    {
        
    }

    void Start()
    {
    }

    void OnDragFinished()
    {
    }

    void Update()
    {
    }
}
