/*
 * Renders one daily-reward tile in one of three states: ready to collect, collected, or locked.
 * Each state toggles the lock, collected and dark overlay sprites and writes the day label, item
 * icon and title.
 */
using UnityEngine;

public class UIDailyReward : MonoBehaviour 
{
	public UISprite borderSprite;
	public UISprite topOverlaySprite;
	public UISprite bottomOverlaySprite;
	public UISprite backgroundSprite;
    public UILabel dayLabel;
    public UISprite dayBackgroundSprite;
    public UISprite rewardIconSprite;
    public UILabel rewardLabel;
    public UISprite rewardLock;
    public UISprite rewardCollected;
    public UILabel rewardCollectedDoubleText;
    public UISprite darkOverlay;

    private UIButton activeButton;

    /// <summary>
    /// Deactivates the lock, collected mark and dark overlay, and tints the tile yellow. It then
    /// wires the button's click to the rewards modal's CollectDailyReward. EventDelegate.Set
    /// replaces any click handlers already on the button.
    /// </summary>
    public void SetToCollect(Item item, int day)
    {
        activeButton = this.gameObject.GetComponent<UIButton>();
        NGUITools.SetActive(rewardLock.gameObject, false);
        NGUITools.SetActive(rewardCollected.gameObject, false);
        NGUITools.SetActive (darkOverlay.gameObject, false);
        borderSprite.color = new Color (1f, 1f, 0f);
		// Colour channels are divided by 255 to fit Unity's 0–1 range. For example, 157/255 gives
		// an alpha of about 0.62.
		backgroundSprite.color = new Color (215f/255f, 235f/255f, 22f/255f, 157f/255f);
		topOverlaySprite.color = new Color (188f/255f, 183f/255f, 22f/255f, 157f/255f);
		bottomOverlaySprite.color = new Color (1f, 237f/255f, 0f, 205f/255f);
        // Joins the localized Day word and the number with a space, so day 3 reads "Day 3" in
        // English.
        dayLabel.text = I2.Loc.ScriptLocalization.Day + " " + day;
        rewardIconSprite.spriteName = item.GetIconSpriteName();
        rewardLabel.text = item.GetTitle();

        EventDelegate.Set(activeButton.onClick, GameManager.Instance.uiScripts.uiDailyRewardsModal.CollectDailyReward);
    }

    /// <summary>
    /// Disables the button and shows the collected mark with its doubled-reward text hidden. The
    /// tint from SetToCollect is not changed here.
    /// </summary>
    public void SetCollected(Item item, int day)
    {
        this.gameObject.GetComponent<UIButton>().isEnabled = false;
        NGUITools.SetActive(rewardCollected.gameObject, true);
        NGUITools.SetActive(rewardCollectedDoubleText.gameObject, false);
        NGUITools.SetActive (darkOverlay.gameObject, true);
        dayLabel.text = I2.Loc.ScriptLocalization.Day + " " + day;
        rewardIconSprite.spriteName = item.GetIconSpriteName();
        rewardLabel.text = item.GetTitle();
    }

    /// <summary>
    /// Leaves the button's enabled state and click handler as they were, and only switches on the
    /// lock and dark overlay.
    /// </summary>
    public void SetLocked(Item item, int day)
    {
        NGUITools.SetActive(rewardLock.gameObject, true);
        NGUITools.SetActive(rewardCollected.gameObject, false);
        NGUITools.SetActive (darkOverlay.gameObject, true);
        dayLabel.text = I2.Loc.ScriptLocalization.Day + " " + day;
        rewardIconSprite.spriteName = item.GetIconSpriteName();
        rewardLabel.text = item.GetTitle();
    }
}
