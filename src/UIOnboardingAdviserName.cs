/*
 * Fills the label with the localized step text. {NAME} becomes the north-side adviser name for
 * North or an unset (0) side, and the south-side name for any other side.
 */
using System;
using UnityEngine;

public class UIOnboardingAdviserName : MonoBehaviour {
    public UILabel label;

    private void OnEnable() {
        if ((Game.Instance.User.PlayerSide == PlayerSide.North) || (Game.Instance.User.PlayerSide == 0)) {
            this.label.text = I2.Loc.ScriptLocalization.OnboardingStep1Text2.Replace("{NAME}", I2.Loc.ScriptLocalization.NorthSideAdviserName);
        }
        else {
            this.label.text = I2.Loc.ScriptLocalization.OnboardingStep1Text2.Replace("{NAME}", I2.Loc.ScriptLocalization.SouthSideAdviserName);
        }
    }
}
