/*
 * Leaders block with a title, subtitle, footer and reward grid. A null text keeps the label's
 * current value, and the button is left with only the handler passed in.
 */
using UnityEngine;
using I2.Loc;

public class UIGameEventEventLeaders : UIGameEventBlock
{
	public GameObject rowPrefab;
	public UIGameEventRewardDisplay rewardDisplay;
	public UILabel titleLabel;
	public UILabel subtitleLabel;
	public UILabel footerLabel;
	public UIButton button;
	
	public void SetupVisuals(string title, string subtitle, string footer, EventDelegate.Callback onClick)
	{
		if (title != null)
		{
			titleLabel.text = title;
		}
		
		if (subtitle != null)
		{
			subtitleLabel.text = subtitle;

			if(LocalizationManager.IsRight2Left)
			{
				// In right-to-left languages, the localization library reshapes the subtitle for
				// display.
				subtitleLabel.text = LocalizationManager.ApplyRTLfix(subtitleLabel.text, 40, false);
			}
		}
		
		if (footer != null)
		{
			footerLabel.text = footer;
		}
		
		button.onClick.Clear ();
		
		EventDelegate.Add (button.onClick, onClick);
	}
	
	public override float BlockHeight 
	{ 
		get
		{
			// Height grows with the reward grid: 417 plus one cell per reward. For example, 3
			// rewards at a cell height of 100 give 717.
			return 417f + rewardDisplay.grid.transform.childCount * rewardDisplay.grid.cellHeight;
		}
	}
}
