/*
 * Timer block that writes one string to both points titles and shows or hides the component title.
 */
using UnityEngine;
using SimpleJson;

public class UIGameEventTimer : UIGameEventBlock
{
	public UILabel componentTitle;
	public UILabel eventTimerTitle;
	public UILabel eventTimer;
	public UILabel eventPoints;
	public UILabel eventPointsTitle;

	public void SetupVisuals(string pointsTitle, bool useComponentTitle)
	{
		componentTitle.text = eventPointsTitle.text = pointsTitle;
		NGUITools.SetActive (componentTitle.gameObject, useComponentTitle);

		// With the title hidden, -65 raises the block by 65 in SetLayout and shrinks the space it
		// takes up by the same amount.
		topOffset = useComponentTitle ? 0 : -65;
	}
}
