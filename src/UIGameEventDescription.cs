/*
 * Description block whose label text and button handler are set through two separate SetupVisuals
 * overloads.
 */
using UnityEngine;

public class UIGameEventDescription : UIGameEventBlock
{
	public UILabel textLabel;
	public UIButton button;
	
	public void SetupVisuals(EventDelegate.Callback onClick)
	{
		// Clearing first keeps repeated setup calls from stacking handlers.
		button.onClick.Clear ();
		
		EventDelegate.Add (button.onClick, onClick);
	}
	
	public void SetupVisuals(string text)
	{
		textLabel.text = text;
	}
}
