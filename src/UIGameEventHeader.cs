/*
 * Header block that sets the title and button caption when they are not null and rebinds the goto
 * button to one handler. It then shows either the kill layout or the default layout, never both.
 */
using UnityEngine;
using SimpleJson;

public class UIGameEventHeader : UIGameEventBlock
{
	public UILabel titleLabel;
	public UIButton gotoButton;

	public GameObject defaultHolder, killHolder;

	public void SetupVisuals(string title, string buttonTitle, EventDelegate.Callback onClick, bool isKillState)
	{
		if (title != null)
		{
			titleLabel.text = title;
		}
		
		if (buttonTitle != null)
		{
			// The caption is written to the first UILabel found under the button.
			gotoButton.GetComponentInChildren<UILabel>().text = buttonTitle;
		}
		
		gotoButton.onClick.Clear ();
		EventDelegate.Add (gotoButton.onClick, onClick);

		NGUITools.SetActive (killHolder, isKillState);
		NGUITools.SetActive (defaultHolder, !isKillState);
	}
}
