/*
 * Fills one row with two labels and an icon sprite, optionally switching the icon's atlas first.
 */
using UnityEngine;
using I2.Loc;

public class UIRowListing : MonoBehaviour
{
    public UILabel leftLabel;
    public UILabel rightLabel;
    public UISprite icon;

    public void Set( string leftText, string rightText, string spriteName ) {
        leftLabel.text = leftText;
        rightLabel.text = rightText;
        icon.spriteName = spriteName;
        // Only the left label gets the right-to-left fix, applied after its text is set.
        if (LocalizationManager.IsRight2Left) {
            leftLabel.text = LocalizationManager.ApplyRTLfix(leftLabel.text);
        }

    }
    public void Set( string leftText, string rightText, string spriteName, UIAtlas atlas ) {
        leftLabel.text = leftText;
        rightLabel.text = rightText;
        icon.atlas = atlas;
        icon.spriteName = spriteName;
        if (LocalizationManager.IsRight2Left) {
            leftLabel.text = LocalizationManager.ApplyRTLfix(leftLabel.text);
        }
    }
}
