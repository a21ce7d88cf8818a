/*
 * Each frame, sets this object's UIRect alpha from the scroll view's local Y. Inside
 * yStartFade..yStopFade the alpha runs from startAlphaValue to stopAlphaValue by the fraction of that range covered; below the range it is
 * startAlphaValue and above it stopAlphaValue.
 */
using UnityEngine;

public class ContainerScrollFader : MonoBehaviour {
    private UIRect thisRect;

    public void OnEnable() {
        thisRect = GetComponent<UIRect>();
    }

    public GameObject scrollView;

    public int yStartFade;
    public int yStopFade = 71;
    public float startAlphaValue;
    public float stopAlphaValue = 1f;

    [SerializeField]
    public FadeType fadeType;

    public enum FadeType {
        FadeIn,
        FadeOut
    }

    void Update() {
        if (scrollView.transform.localPosition.y >= yStartFade && scrollView.transform.localPosition.y <= yStopFade) {
            // With the defaults 0 and 71, a Y of 35.5 gives alpha 0.5.
            float alphaDifference = ((scrollView.transform.localPosition.y - yStartFade) / (yStopFade - yStartFade));
            SetContainerAlpha(Mathf.Lerp(startAlphaValue, stopAlphaValue, alphaDifference));
        }
        else if (scrollView.transform.localPosition.y <= yStartFade) {
            SetContainerAlpha(startAlphaValue);
        }
        else if (scrollView.transform.localPosition.y >= yStopFade) {
            SetContainerAlpha(stopAlphaValue);
        }
    }

    void SetContainerAlpha(float a) {
        // Writes only when the value differs, so an unchanged alpha is not reassigned every frame.
        if (thisRect != null && thisRect.alpha != a) {
            thisRect.alpha = a;
        }
    }
}
