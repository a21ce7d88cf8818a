/*
 * Sets up one watch-ad offer row for a queue timer, showing either the free-ad button and texts or
 * the normal button with the time the ad would cut.
 */
using System;
using UnityEngine;

public class UIVideoAdItem : MonoBehaviour
{
	public UIButton normalButton;
	public UIButton freeButton;

	public UILabel title;
	public UILabel description;

	public void Set(QueueTimer queueTimer, bool freeAd)
	{
		UIButton button = freeAd ? freeButton : normalButton;
		UILabel buttonLabel = button.GetComponentInChildren<UILabel>();

		NGUITools.SetActive(normalButton.gameObject, !freeAd);
		NGUITools.SetActive(freeButton.gameObject, freeAd);

        if (freeAd)
        {
            title.text = I2.Loc.ScriptLocalization.WatchAdFreeTitle;
            description.text = I2.Loc.ScriptLocalization.WatchAdFreeDescription;
            buttonLabel.text = I2.Loc.ScriptLocalization.Free + " " + I2.Loc.ScriptLocalization.WatchAdButton;
        }
        else
        {
            float effectivenessPower = Game.Instance.VideoAdsSpeedupPercent * queueTimer.TimeLeft;
            title.text = I2.Loc.ScriptLocalization.WatchAdTitle;
            // Time cut is VideoAdsSpeedupPercent times time left, clamped into
            // VideoAdsMinTimer..VideoAdsMaxTimer, truncated to int, then capped at time left; with
            // factor 0.25, min 60 and max 600, 100 s left gives 60 and 30 s left gives 30.
            description.text = I2.Loc.ScriptLocalization.WatchAdDescription.Replace("{TIME}", " [b]" + Utils.FormatTime(Mathf.Min(queueTimer.TimeLeft, (int)Mathf.Max(Mathf.Min(effectivenessPower, Game.Instance.VideoAdsMaxTimer), Game.Instance.VideoAdsMinTimer))) + "[/b]");
            buttonLabel.text = I2.Loc.ScriptLocalization.WatchAdButton;
        }

	}
}
