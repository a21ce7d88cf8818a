/*
 * A confirmation popup with optional submit, cancel and cover buttons. Start wires each button
 * that is present to a click handler and copies the text fields into their labels, so those fields
 * must be set before Start runs. Every click fades the popup out and reports SUBMIT or CANCEL to
 * the delegate given by SetClickDelegate. The object is destroyed once the fade ends, and
 * OnDestroy unhooks the listeners.
 */
using System;
using System.Collections;
using UnityEngine;

[AddComponentMenu("Tools/NGUI/Interaction/Ex/Popup")]
public class UIPopUp : MonoBehaviour {
    public bool enableCoverCancel = true;
    public UIEventListener submitButton;
    public UIEventListener cancelButton;
    public UIEventListener coverButton;
    public UILabel mainLabel;
    private ClickDelegate _popupDelegate;
    public string mainText;
    public UILabel submitLabel;
    public UILabel cancelLabel;
    public string submitText = "ok";
    public string cancelText = "cancel";

    /// <summary>
    /// Fades every child widget to transparent white over 0.5 s with ease-out. It then destroys the
    /// popup after the same delay, so the object lives exactly as long as the fade.
    /// </summary>
    private void animateDestroy() {
        UIWidget[] componentsInChildren = base.GetComponentsInChildren<UIWidget>();
        Color u = new Color(1f, 1f, 1f, 0f);
        float time = 0.5f;
        int index = 0;
        int length = componentsInChildren.Length;
        while (index < length) {
            UIWidget widget = componentsInChildren[index];
            TweenColor color2 = TweenColor.Begin(widget.gameObject, time, u);
            color2.method = UITweener.Method.EaseOut;
            color2.Play(true);
            index++;
        }
        base.StartCoroutine(this.OnAnimateDestroyFinished(time));
    }

    /// <summary>
    /// With no delegate set, clicks still close the popup but report nothing.
    /// </summary>
    private void callDelegte(UIPopupState state) {
        if (this._popupDelegate != null) {
            this._popupDelegate(state);
        }
    }

    private IEnumerator OnAnimateDestroyFinished(float time) {
        yield return new WaitForSeconds(time);
        UnityEngine.Object.Destroy(base.gameObject);
    }

    private void onCancelClicked(GameObject go) {
        this.animateDestroy();
        this.callDelegte(UIPopupState.CANCEL);
    }

    /// <summary>
    /// When cover cancel is enabled, a click outside counts as cancel if the popup has a cancel
    /// button. On a single-button popup it counts as submit.
    /// </summary>
    private void onCoverClicked(GameObject go) {
        if (this.enableCoverCancel) {
            this.animateDestroy();
            if (this.cancelButton != null) {
                this.callDelegte(UIPopupState.CANCEL);
            }
            else {
                this.callDelegte(UIPopupState.SUBMIT);
            }
        }
    }

    private void onSubmitClicked(GameObject go) {
        // The delegate runs right away, not after the fade, so the popup still exists while it
        // runs.
        this.animateDestroy();
        this.callDelegte(UIPopupState.SUBMIT);
    }

    private void OnDestroy() {
        // Clears the click handlers so the button listeners no longer point at this destroyed
        // popup.
        if (this.submitButton != null) {
            this.submitButton.onClick = null;
        }
        if (this.cancelButton != null) {
            this.cancelButton.onClick = null;
        }
        if (this.coverButton != null) {
            this.coverButton.onClick = null;
        }
        this.submitButton = null;
        this.cancelButton = null;
        this.coverButton = null;
        this.mainLabel = null;
        this.submitLabel = null;
        this.cancelLabel = null;
    }

    public void SetClickDelegate(ClickDelegate del) {
        this._popupDelegate = del;
    }

    private void Start() {
        if (this.submitButton) {
            this.submitButton.onClick = new UIEventListener.VoidDelegate(this.onSubmitClicked);
        }
        if (this.cancelButton) {
            this.cancelButton.onClick = new UIEventListener.VoidDelegate(this.onCancelClicked);
        }
        if (this.coverButton) {
            this.coverButton.onClick = new UIEventListener.VoidDelegate(this.onCoverClicked);
        }
        if (this.mainLabel) {
            this.mainLabel.text = this.mainText;
        }
        if (this.submitLabel) {
            this.submitLabel.text = this.submitText;
        }
        if (this.cancelLabel) {
            this.cancelLabel.text = this.cancelText;
        }
    }
}
