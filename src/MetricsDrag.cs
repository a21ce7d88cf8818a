/*
 * Logs at most one "Drag" metric per touch or mouse press on the city or kingdom view. Update arms
 * the resetedCount flag once no finger is down and the left mouse button is up. The first Changed
 * drag after that clears the flag, but only while the matching view is active, so later drag
 * changes in the same press are ignored.
 */
using UnityEngine;

public class MetricsDrag : MonoBehaviour
{
    public enum DragView
    {
        None,
        City,
        Kingdom
    }

    public DragView m_Type;

    /// <summary>
    /// The flag starts false, so a drag already in progress when the component starts is not
    /// counted until all input is released.
    /// </summary>
    private bool resetedCount = false;

    public Vector2 lastPosition = Vector2.zero;

    private void OnDrag(DragGesture gesture)
    {
        if (gesture.State == GestureRecognitionState.Changed && resetedCount)
        {
            if (m_Type == DragView.City)
            {
                // If the view is inactive the flag stays set, so a later change in the same press
                // can still log once the view is shown.
                if (GameManager.Instance.uiComponents.cityScrollView.activeInHierarchy)
                {
                    MetricsManagerHandler.Log_ActionCityView(new string[] { "Drag" });
                    resetedCount = false;
                }
            }
            else if (m_Type == DragView.Kingdom)
            {
                if (GameManager.Instance.uiComponents.kingdomView.activeInHierarchy)
                {
                    MetricsManagerHandler.Log_ActionKingdomView(new string[] { "Drag" });
                    resetedCount = false;
                }
            }
        }
    }

    /// <summary>
    /// Euclidean distance between two points, e.g. (0,0) and (3,4) gives 5.
    /// </summary>
    private float GetDistance(Vector2 a, Vector2 b)
    {
        return Mathf.Sqrt(Mathf.Pow(a.x - b.x , 2) + Mathf.Pow(a.y - b.y, 2));
    }

    private void Update()
    {
        // Re-arming needs no touches and no held left mouse button, so each separate press can log
        // one drag.
        if(Input.touches.Length == 0 && !Input.GetMouseButton(0) && !resetedCount)
        {
            resetedCount = true;
        }
    }

}
