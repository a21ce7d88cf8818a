/*
 * Runs the Facebook account-linking popup as a small state machine kept in status. OnEnable shows
 * the intro, select-account or confirm view according to status, so a flow in progress reopens
 * where it stopped. The intro button requires the terms toggle, logs in through GameManager and
 * sends the access token to FacebookLinkAccount. ShowConnectWindow treats a response without a
 * "facebook" entry as a finished link, and one with it as a conflict, filling the select view with
 * that account's name, power and kingdom. Choosing an account leads to the confirm view, and
 * ConfirmOnClick sends the choice back through the same callbacks. Failure logs out of Facebook,
 * and closing without a link also clears AccountManager.IsFbAuthentificated.
 */
using UnityEngine;
using Facebook.Unity;
using SimpleJson;
using System;

/// <summary>
/// Roots of the three views, which OnEnable and ShowModal show one at a time.
/// </summary>
[Serializable]
public class UIFacebookConnectModalView{
    public GameObject introView;
    public GameObject selectAccountView;
    public GameObject confirmView;

}

/// <summary>
/// Holds the terms toggle read by IntroButtonOnClick and the label that switches between its normal
/// and error text.
/// </summary>
[Serializable]
public class FBIntroView{
    public UIToggle termsTogle;
    public UILabel termsTogleLabel;
}

/// <summary>
/// Widgets of the confirm view, filled by ShowConfirmWindow for the chosen account.
/// </summary>
[Serializable]
public class FBConfirmView{
    public UILabel title;
    public UILabel info1;
    public UILabel info2;
	public UILabel sourceName;
	public UISprite sourceIcon;
}

/// <summary>
/// Side-by-side labels for the local and the Facebook account, filled by SetInfoSelectScreen.
/// </summary>
[Serializable]
public class FBSelectAccountView{
    public UILabel mobileUsername;
	public UILabel facebookName;
    public UILabel mobilePower;
    public UILabel facebookPower;
	public UILabel mobileKingdom;
	public UILabel facebookKingdom;
}

public class UIFacebookModal : MonoBehaviour {
    public GameObject container;
    public FBIntroView fBIntroView;
    public FBConfirmView fbConfirmView;
    public FBSelectAccountView fbSelectAccountView;
    public UIFacebookConnectModalView views;

    public bool isConnectedToFacebook = false;
    /// <summary>
    /// Current step of the linking flow; OnEnable and ShouldShowPanel read it, and the step
    /// handlers write it.
    /// </summary>
    public FacebookConnectionStatus status;
    /// <summary>
    /// The account the user picked, kept so a reopened confirm view and ConfirmOnClick use the same
    /// choice.
    /// </summary>
    private bool isMobileAccount;
    /// <summary>
    /// Holds the linked account's data from a conflict response between views; a field stays empty
    /// when the response lacks it.
    /// </summary>
    private string facebookName = string.Empty;
    private string facebookPower = string.Empty;
    private string facebookKingdom = string.Empty;
    JSONNode selectedAccounts;
    /// <summary>
    /// Becomes true once any link response arrives; if the modal is then closed without a finished
    /// link, OnCloseModal shows the failure notification.
    /// </summary>
    private bool showConnectionFailed = false;


    private bool isActive = false;
    /// <summary>
    /// Hides every view, then shows one according to status; any status other than SelectAccount or
    /// Confirm restarts at the intro and sets status to Ready.
    /// </summary>
    public void OnEnable () {
        isActive = true;
        isConnectedToFacebook = false;
        showConnectionFailed = false;
        NGUITools.SetActiveChildren(container, false);  
        
        switch (status){

            case FacebookConnectionStatus.SelectAccount:
                NGUITools.SetActive(views.selectAccountView, true);
                SetInfoSelectScreen();                        
                break;

            case FacebookConnectionStatus.Confirm:
                ShowConfirmWindow(isMobileAccount);
                break;

            default:
                NGUITools.SetActive(views.introView, true);
                SetTermsInitValueTogle();
                status = FacebookConnectionStatus.Ready;
                break;

        }
        
    }

    void OnDisable()
    {
        isActive = false;
    }

    /// <summary>
    /// True only while the modal is closed and the flow stopped at account selection or
    /// confirmation, so a caller can reopen it at that step.
    /// </summary>
    public bool ShouldShowPanel()
    {   
        return !isActive && (status == FacebookConnectionStatus.SelectAccount || status == FacebookConnectionStatus.Confirm);
    }

    /// <summary>
    /// Without the terms accepted, only the label changes to its error form. After a login, the UI
    /// is blocked before the link request; the response handlers unblock it, except on the
    /// scene-reload path.
    /// </summary>
    public void IntroButtonOnClick(){
        if (fBIntroView.termsTogle.value){

			GameManager.Instance.CallFBLogin((bool isLoginSuccesful) => 
			{
				if (isLoginSuccesful)
				{  GameManager.Instance.GetFBUserName();
					GameManager.Instance.BlockUI();
					GameManager.Instance.FacebookLinkAccount(AccessToken.CurrentAccessToken.UserId,AccessToken.CurrentAccessToken.TokenString, () => ShowFailedConnectWindow(),(json, reloadScene) => ShowConnectWindow(json, reloadScene));
				} 
				else
				{
					ShowFailedConnectWindow();
				}
			});
            
        } else {
            SetTermsErrorValues();
        }
    }

    /// <summary>
    /// Activates the modal holder, shows only the given sub-view and shows this object through
    /// UIModal.
    /// </summary>
    public void ShowModal(GameObject subModal){
        GameManager.Instance.uiComponents.uiModalHolder.SetActive(true);
        NGUITools.SetActiveChildren(container, false);  
        NGUITools.SetActive(subModal, true);
        UIModal.Instance.Show(gameObject);        
    }

    /// <summary>
    /// Status becomes Cancel in every case; without a finished link, the Facebook session is also
    /// dropped and the connectivity options are refreshed.
    /// </summary>
    public void OnCloseModal(){
        status = FacebookConnectionStatus.Cancel;
        if(!isConnectedToFacebook){
            AccountManager.IsFbAuthentificated = false;
            GameManager.Instance.uiScripts.uiMoreWindows.windows.connectivity.GetComponent<UIConnectivityOptions>().RefreshFacebookOptions();
            // Logs out only when the SDK has been initialised and reports a logged-in user.
            if (FB.IsInitialized && FB.IsLoggedIn)
			{
                GameManager.Instance.RemovePermissionsAndLogout(AccessToken.CurrentAccessToken);
            }
            if(showConnectionFailed){
                UINotification.Instance.Show(I2.Loc.ScriptLocalization.FailedConnectedFacebook, I2.Loc.ScriptLocalization.FacebookFailToConnectfulInfo1, "error_icon");
            }
        }
    }

    public void SelectMobileAccountOnClick(){
        ShowConfirmWindow(true);
    }

    public void SelectFacebookAccountOnClick(){
        ShowConfirmWindow(false);
    }

    /// <summary>
    /// Sends "mobile" or "facebook" as the account to keep; the response goes through the same
    /// handlers as the first link request, so a further conflict shows the select view again.
    /// </summary>
    public void ConfirmOnClick(){
		GameManager.Instance.BlockUI();
		GameManager.Instance.StartCoroutine(GameManager.Instance.IChooseFacebookLinkAccount(isMobileAccount ? "mobile" :"facebook", ()=> ShowFailedConnectWindow(), (json, reloadScene) => ShowConnectWindow(json, reloadScene)));
    }

    /// <summary>
    /// Unblocks the UI, reports the failure, restores the plain window state, and removes the
    /// Facebook permissions and login.
    /// </summary>
    private void ShowFailedConnectWindow()
    {
        GameManager.Instance.UnBlockUI();
        status = FacebookConnectionStatus.Failed;
        UINotification.Instance.Show(I2.Loc.ScriptLocalization.FailedConnectedFacebook, I2.Loc.ScriptLocalization.FacebookFailToConnectfulInfo1, "error_icon");
        UIWindow.ShowClean();        
        GameManager.Instance.RemovePermissionsAndLogout(AccessToken.CurrentAccessToken);
    }

    /// <summary>
    /// Records the choice and status first, so reopening the modal through OnEnable returns to this
    /// view, then fills the confirm widgets for the chosen side.
    /// </summary>
    private void ShowConfirmWindow(bool isMobile){        
        status = FacebookConnectionStatus.Confirm;
        isMobileAccount = isMobile;
        ShowModal(views.confirmView);

        if(isMobile){//Mobile Account
            fbConfirmView.sourceIcon.spriteName = "mobile_round_icon";
            fbConfirmView.title.text = I2.Loc.ScriptLocalization.SelectAccountMobileConfirm;
            fbConfirmView.sourceName.text = Game.Instance.User.Name;
            fbConfirmView.info1.text = I2.Loc.ScriptLocalization.SelectAccountMobileInfo1;
            fbConfirmView.info2.text = I2.Loc.ScriptLocalization.SelectAccountMobileFacebookInfo2;
        } else {
            fbConfirmView.sourceIcon.spriteName = "fb_icon_round";
            fbConfirmView.title.text = I2.Loc.ScriptLocalization.SelectAccountFacebookConfirm;
            fbConfirmView.sourceName.text = facebookName;
            fbConfirmView.info1.text = I2.Loc.ScriptLocalization.SelectAccountFacebookInfo1;
            fbConfirmView.info2.text = I2.Loc.ScriptLocalization.SelectAccountConnectivityInfo2;
        }
    }

    private void ShowConnectWindow(JSONNode json, bool reloadScene = false) {
        // Set first, so closing the modal from this point reports a failure unless the link
        // completes.
        showConnectionFailed = true;
        selectedAccounts = json;

        object value;
        // No response, or no "facebook" entry, means there is no conflicting account and the link
        // is done.
        if (json == null || !json.TryGetValue("facebook", out value)){

            isConnectedToFacebook = true;            
            status = FacebookConnectionStatus.Succes;
            GameManager.Instance.uiScripts.uiMoreWindows.windows.connectivity.GetComponent<UIConnectivityOptions>().RefreshFacebookOptions();
            // With reloadScene, the game is reinitialised instead of the UI being unblocked here.
            if (reloadScene)
            {                
                GameManager.Instance.InitGame(null,true);
            } 
            else
            {
                AccountManager.IsFbAuthentificated = true;
                GameManager.Instance.uiScripts.uiMoreWindows.windows.connectivity.GetComponent<UIConnectivityOptions>().RefreshFacebookOptions();
                GameManager.Instance.UnBlockUI();                
            }
            UINotification.Instance.Show(I2.Loc.ScriptLocalization.SuccesfulConnectedFacebook, I2.Loc.ScriptLocalization.ConnectedSuccesfulInfo1, "fb_icon_round");
            UIWindow.ShowClean();
           

            
        } else {
            // Conflict case: fields are cleared first so values from an earlier response cannot
            // remain when this one lacks them.
            ShowModal(views.selectAccountView);
            GameManager.Instance.UnBlockUI();
            facebookName = string.Empty;
            facebookPower = string.Empty;
            facebookKingdom = string.Empty;
            status = FacebookConnectionStatus.SelectAccount;
            if (selectedAccounts["facebook"].TryGetValue("name", out value))
            {
                facebookName = ConvertJson.ToString(value);
            }
            if (selectedAccounts["facebook"].TryGetValue("power", out value))
            {
                facebookPower = Utils.FormatNumber(ConvertJson.ToInt32(value));
            }
			// A missing or null kingdom leaves facebookKingdom empty, which SetInfoSelectScreen
			// shows as a blank label.
			if (selectedAccounts["facebook"].TryGetValue("k",out value)&& value != null)
			{
				facebookKingdom = ConvertJson.ToString(value);
			}
			SetInfoSelectScreen();
        }
    }

    /// <summary>
    /// Fills both columns; an empty facebookKingdom skips the kingdom-name lookup, otherwise it is
    /// parsed as an int and turned into a display name.
    /// </summary>
    private void SetInfoSelectScreen() {
		string _facebookKd = facebookKingdom == string.Empty ? string.Empty : Game.Instance.Kingdoms.GetDisplayKingdomName(ConvertJson.ToInt32(facebookKingdom));
		string _mobileKd = Game.Instance.User.DisplayKingdomId.ToString();
        fbSelectAccountView.mobileUsername.text = Game.Instance.User.Name;
        fbSelectAccountView.facebookName.text = facebookName;
        fbSelectAccountView.mobilePower.text = Utils.FormatNumber(Game.Instance.User.Power);
        fbSelectAccountView.facebookPower.text = facebookPower;
		fbSelectAccountView.mobileKingdom.text = _mobileKd;
        fbSelectAccountView.facebookKingdom.text = _facebookKd == string.Empty ? string.Empty : _facebookKd;
    }

    /// <summary>
    /// Resets the toggle to unchecked and builds the label with NGUI markup: the localized text is
    /// wrapped in a color tag, and its {ToS} and {PP} placeholders become underlined url links that
    /// close and reopen that color around themselves.
    /// </summary>
    private void SetTermsInitValueTogle(){
        fBIntroView.termsTogle.value = false;
        fBIntroView.termsTogleLabel.text = "[2F0B0BFF]" +
        I2.Loc.ScriptLocalization.acceptPPandToS.Replace("{ToS}", "[-][url=http://www.game.example/terms_of_use.html][u][213FAAFF]" + I2.Loc.ScriptLocalization.TermsOfService + "[-][/u][/url][2F0B0BFF]")
        .Replace("{PP}", "[-][url=http://www.game.example/privacy_policy.html][u][213FAAFF]" + I2.Loc.ScriptLocalization.PrivacyPolicy + "[-][/u][/url][2F0B0BFF]")+
        "[-]";
    }

    /// <summary>
    /// Builds the same label from the error text with a different color, and leaves the toggle
    /// value unchanged.
    /// </summary>
    private void SetTermsErrorValues(){
        fBIntroView.termsTogleLabel.text = "[FF3535FF]" +
        I2.Loc.ScriptLocalization.acceptPPandToSError.Replace("{ToS}", "[-][url=http://www.game.example/terms_of_use.html][u][213FAAFF]" + I2.Loc.ScriptLocalization.TermsOfService + "[-][/u][/url][FF3535FF]")
        .Replace("{PP}", "[-][url=http://www.game.example/privacy_policy.html][u][213FAAFF]" + I2.Loc.ScriptLocalization.PrivacyPolicy + "[-][/u][/url][FF3535FF]")+
        "[-]";
    }

}
