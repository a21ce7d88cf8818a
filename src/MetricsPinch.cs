/*
 * Logs at most one "Zoom" metric per touch or mouse press on the city or kingdom view. Update
 * re-arms the flag once all input is released. The first Changed pinch while the matching view is
 * active logs the event and clears the flag.
 */
using UnityEngine;

public class MetricsPinch : MonoBehaviour {

    public enum PinchView
    {
        None,
        City,
        Kingdom
    }

    public PinchView m_Type;

    /// <summary>
    /// Starts false, so a pinch already in progress at start-up is only counted after all input has
    /// been released.
    /// </summary>
    private bool resetedCount = false;

    private void OnPinch(PinchGesture gesture)
    {
        if (gesture.State == GestureRecognitionState.Changed && resetedCount)
        {
            
            if (m_Type == PinchView.City)
            {
                // While the view is inactive the flag is kept, so a later change in the same pinch
                // can still log.
                if (GameManager.Instance.uiComponents.cityScrollView.activeInHierarchy)
                {
                    MetricsManagerHandler.Log_ActionCityView(new string[] { "Zoom" });
                    resetedCount = false;
                }
            }
            else if (m_Type == PinchView.Kingdom)
            {
                if (GameManager.Instance.uiComponents.kingdomView.activeInHierarchy)
                {
                    MetricsManagerHandler.Log_ActionKingdomView(new string[] { "Zoom" });
                    resetedCount = false;
                }
            }
        }
    }

    private void Update()
    {
        // Re-arming needs no touches and no held left mouse button.
        if (Input.touches.Length == 0 && !Input.GetMouseButton(0) && !resetedCount)
        {
            resetedCount = true;
        }
    }
}
