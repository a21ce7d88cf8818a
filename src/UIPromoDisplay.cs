/*
 * Shows one promotional pack at a time. ShowPromoPack activates the subscription window or the
 * regular pack window, enables the blocking overlay and fades the display in. HideWindow fades it
 * out and clears the current window so another pack can be shown.
 */
using System.Collections;
using UnityEngine;

public class UIPromoDisplay : MonoBehaviour {
    public bool IsPromoVisible;
    public UIPromoPack uiPromoPack;
    public UIAutoRenewableSubscriptionPromoPack autoRenewableSubscriptionPromoPack;
    public BoxCollider overlayCollider;
    private GameObject currentWindow;

    private void Awake() {
    }

    /// <summary>
    /// Waits until the end of the frame before starting the 0.4 s fade to full opacity.
    /// </summary>
    private IEnumerator EnableWindow() {
        this.IsPromoVisible = true;
        this.overlayCollider.enabled = true;
        yield return new WaitForEndOfFrame();
        TweenAlpha.Begin(base.gameObject, 0.4f, 1f, 0f);
    }

    private IEnumerator HideWindow() {
        this.overlayCollider.enabled = false;
        TweenAlpha.Begin(base.gameObject, 0.1f, 0f, 0f);
        yield return new WaitForSeconds(0.1f);
        if (this.currentWindow != null) {
            this.currentWindow.SetActive(false);
            // Clearing currentWindow lets the next ShowPromoPack call through; calls made while a
            // window is set are ignored.
            this.currentWindow = null;
        }
    }

    public void Hide() {
        this.IsPromoVisible = false;
        base.StartCoroutine(this.HideWindow());
    }

    public void ShowPromoPack(string promoPackName, IAPStoreProductAssetBundle sp) {
        if (this.currentWindow == null) {
            if (sp.IsAutoRenewableSubscription) {
                this.autoRenewableSubscriptionPromoPack.gameObject.SetActive(true);
                this.autoRenewableSubscriptionPromoPack.Set(promoPackName, sp, true);
                this.currentWindow = this.autoRenewableSubscriptionPromoPack.gameObject;
            }
            else {
                this.uiPromoPack.gameObject.SetActive(true);
                this.uiPromoPack.Set(promoPackName, sp, true);
                this.currentWindow = this.uiPromoPack.gameObject;
            }
            base.StartCoroutine(this.EnableWindow());
        }
    }
}
