/*
 * Switches a rank entry between selected, check shown without overlay, and normal, overlay shown
 * without check.
 */
using UnityEngine;

public class UIRankDisplay : MonoBehaviour {

    public GameObject check;
    public GameObject darkOverlay;

    public void SetSelected()
    {
        check.SetActive(true);
        darkOverlay.SetActive(false);
    }

    public void SetNormal()
    {
        check.SetActive(false);
        darkOverlay.SetActive(true);
    }
}
