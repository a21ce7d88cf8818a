using UnityEngine;
using UnityEngine.SceneManagement;

public class UILanguageButton : MonoBehaviour {

	#region Public Variables
	public UILabel languageName;
	public string realLanguage;
	#endregion

	#region Private Functions
	void OnClick () {
        bool wasRightToLeft = I2.Loc.LocalizationManager.IsRight2Left;
        bool isRightToLeft = I2.Loc.LocalizationManager.IsRTL(I2.Loc.LocalizationManager.GetLanguageCode(realLanguage));

        if (I2.Loc.LocalizationManager.HasLanguage(this.realLanguage))
        {
            I2.Loc.LocalizationManager.CurrentLanguage = this.realLanguage;

            // NOTE: need this to format the text in the gameplay scene based on right-to-left or not.
            Game.Instance.Bonuses.RefreshBonusesNames();

            UIWindow.ShowClean(null, true);

		if (isRightToLeft || wasRightToLeft) {
			// have to restart the game due to switching from center vertical alignment to bottom alignment, and probably also causing glitches
			// load the scene from main menu, don't need to bother with gameplay
			SceneManager.LoadScene ("Start Scene");
		} else {
			GameManager.Instance.InitGame(null, true);
		}
        
        }
	}
	#endregion
}
