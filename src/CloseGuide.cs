/*
 * On each left click, casts a ray from the main camera and closes the current onboarding guide
 * when the first collider hit has the same name as this GameObject.
 */
using UnityEngine;

public class CloseGuide : MonoBehaviour
{
    private void Update()
    {
        if (Input.GetMouseButtonDown(0))
        {
            Ray ray = Camera.main.ScreenPointToRay(Input.mousePosition);
            RaycastHit hit;
            if (Physics.Raycast(ray, out hit))
            {
                // Objects are matched by name, not by reference, so any collider with the same
                // name also closes the guide.
                if (hit.collider.name == gameObject.name)
                {
                    GameManager.Instance.uiScripts.uiOnboardingHolder.currentGuide.CloseGuide();
                }
            }
        }
    }
}
