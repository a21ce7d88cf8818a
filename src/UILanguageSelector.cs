/*
 * Builds one button per language entry each time it is enabled and destroys them on disable, so
 * the list never holds duplicates. Each button stores the language key and shows its localized
 * name, falling back to the entry's value when the localization is empty.
 */
using UnityEngine;
using I2.Loc;

public class UILanguageSelector : MonoBehaviour {

	#region Public Variables
	public UIGrid languageGrid;
	public GameObject languageButtonPrefab;
	#endregion

	#region UnityFunctions
	void OnEnable () {
        foreach (var entry in GameManager.Instance.uiScripts.uiOptions.languageNameList)
        {
			GameObject button = NGUITools.AddChild(languageGrid.gameObject, this.languageButtonPrefab);
			UIWidget widget = button.GetComponent <UIWidget> ();
            UILanguageButton languageButton = button.GetComponent <UILanguageButton>();
            button.name = entry.Key;
            languageButton.languageName.text = string.IsNullOrEmpty(ScriptLocalization.Get(entry.Key)) ? entry.Value : 
                ScriptLocalization.Get(entry.Key);
            languageButton.realLanguage = entry.Key;
			// Anchors stretch each button across this object's width with zero margins.
			widget.leftAnchor.target = gameObject.transform;
			widget.leftAnchor.absolute = 0;
			widget.rightAnchor.target = gameObject.transform;
			widget.rightAnchor.absolute = 0;
			widget.ResetAnchors ();
			widget.UpdateAnchors ();
		}
		languageGrid.Reposition ();
	}

	void OnDisable () {
		if (!GameManager.isShuttingDown) {
			// Children are destroyed from the last index down; this is skipped while the game is
			// shutting down.
			for (int i = languageGrid.gameObject.transform.childCount - 1; i >= 0; i--) {
				Destroy (languageGrid.gameObject.transform.GetChild (i).gameObject);
			}
		}
	}

	#endregion
}
