/*
 * Fills the about screen's version label each time it is enabled, joining the localized label with
 * the version name and code.
 */
using UnityEngine;
using I2.Loc;

public class UIAbout : MonoBehaviour 
{
	public string privacyPolicyUrl;
	public string termsOfUseUrl;
	public UILabel versionInfo;
	
	void OnEnable()
	{
		versionInfo.text = ScriptLocalization.GameVersion + ": " + GameManager.Instance.gameSettings.LanravexVersionName + "+" + GameManager.Instance.gameSettings.LanravexVersionCode;
	}
}
