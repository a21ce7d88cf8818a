/*
 * Fills a grid with one button per chat language each time the panel is enabled, and removes those
 * buttons again when it is disabled.
 */
using UnityEngine;

public class UIChangeLanguageChat : MonoBehaviour
{
	public UIGrid	languageGrid;
	public GameObject languageButtonPrefab;
	
	void OnEnable ()
	{
		foreach (string language in Game.Instance.LanguageChatNames) {
			var instance = NGUITools.AddChild(languageGrid.gameObject, languageButtonPrefab);
			var widget = instance.GetComponent<UIWidget> ();
			var button = instance.GetComponent<UIChangeLanguageChatButton> ();
			
			instance.name = language;
			button.languageName.text = I2.Loc.ScriptLocalization.Get(language);
			button.realLanguage = language;

			// Stretches each button to this panel's width by anchoring both its left and right
			// edges here with zero offset.
			widget.leftAnchor.target = this.gameObject.transform;
			widget.leftAnchor.absolute = 0;
			
			widget.rightAnchor.target = this.gameObject.transform;
			widget.rightAnchor.absolute = 0;
		
			widget.ResetAnchors();
			widget.UpdateAnchors();
		}
		
		languageGrid.Reposition ();
	}
	
	void OnDisable ()
	{
		if (GameManager.isShuttingDown == false) {
			// Clearing matters because OnEnable always adds a fresh set, so leftovers would
			// duplicate buttons; this step is skipped while the game shuts down.
			for (int i = languageGrid.gameObject.transform.childCount - 1; i >= 0; i--) {
				Destroy (languageGrid.gameObject.transform.GetChild (i).gameObject);
			}
		}
	}
}
