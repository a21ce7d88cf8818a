/*
 * Points block that shows either the default description layout or the title layout, switched
 * together so only one is active. It can also set the description text, which is reshaped for
 * right-to-left languages.
 */
using UnityEngine;
using SimpleJson;

public class UIGameEventPoints : UIGameEventBlock 
{
	public GameObject defaultParent;
	public GameObject titleParent;
	public UILabel defaultDescriptionLabel;
	public UIProgressBar eventProgressBar;

	public UILabel step1Points;
	public UILabel step2Points;
	public UILabel step3Points;

	public void SetUpVisuals(bool isDefault, string defaultDescription = null)
	{
		NGUITools.SetActive (defaultParent, isDefault);
		NGUITools.SetActive (titleParent, !isDefault);
		
		// A null description leaves the existing label text untouched.
		if(defaultDescription != null)
		{
			defaultDescriptionLabel.text = defaultDescription;

			if(I2.Loc.LocalizationManager.IsRight2Left)
			{
				defaultDescriptionLabel.text = I2.Loc.LocalizationManager.ApplyRTLfix(defaultDescriptionLabel.text, 40, false);
			}
		}
	}
}
