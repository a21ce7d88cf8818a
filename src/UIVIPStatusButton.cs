/*
 * Set shows either the active or the inactive status label and picks the button text from the
 * matching localization key. It writes timeLeft, empty by default, into the active label.
 */
using System;
using UnityEngine;

public class UIVIPStatusButton : MonoBehaviour
{
    public string buttonLabelActiveKey;
    public string buttonLabelInactiveKey;
	public UILabel buttonLabel;
	public UILabel activeStatusLabel;
    public UILabel inactiveStatusLabel;
	public void Set(Boolean activeState, String timeLeft = "")
	{
        NGUITools.SetActive(activeStatusLabel.gameObject, activeState);
        NGUITools.SetActive(inactiveStatusLabel.gameObject, !activeState);

        buttonLabel.text = I2.Loc.ScriptLocalization.Get(activeState ? buttonLabelActiveKey : buttonLabelInactiveKey);
        activeStatusLabel.text = timeLeft;
	}
}
