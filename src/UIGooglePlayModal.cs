/*
 * Runs a pop-up that links the player's progress to a Google Play account. OnEnable uses `status`
 * to choose which sub-view to show. The intro's terms toggle must be on before authentication
 * starts. The sign-in result goes to GooglePlayLoginCallback, which either restarts the game with
 * Google credentials or asks GameManager to link the account. ConnectLogic then routes to a
 * new-game view, a switch-account view or straight to success. ShowConnectWindow and
 * ShowFailedConnectWindow end every path with a notification, and `status` carries the pending
 * step across disable and enable cycles.
 */
using UnityEngine;
using System;
using SimpleJson;
using I2.Loc;

public class UIGooglePlayModal : MonoBehaviour
{
	public GameObject container;
	public UIGooglePlayConnectModalView views;
	public GPIntroView gpIntroView;
	public bool isConnectedToGooglePlay = false;
	public string googlePlayUserID;
	public UILabel switchLabelDesc;
	/// <summary>
	/// Survives OnDisable, so setting it before the modal reopens makes OnEnable resume at that
	/// step.
	/// </summary>
	public GooglePlayConnectionStatus status = GooglePlayConnectionStatus.Ready;

	/// <summary>
	/// Cleared in OnDisable, so ShouldShowPanel reports true only while the modal is hidden.
	/// </summary>
	private bool IsActive = true;
	private bool closeOnboarding = false;
	private JSONNode selectedAccounts = null;
	/// <summary>
	/// Set once a sign-in result needs linking; if the modal closes before ShowConnectWindow marks
	/// it connected, OnCloseModal shows the failure notice.
	/// </summary>
	private bool showConnectionFailed = false;
	/// <summary>
	/// Only a link attempt sets this; ShowConnectWindow later copies it into googlePlayUserID and
	/// PlayerPrefs.
	/// </summary>
	private string googleplayTempUserId;

	private string googleplayName;
	private string googleplayKingdom;

	public void OnEnable()
	{
		IsActive = true;
		isConnectedToGooglePlay = false;
		showConnectionFailed = false;
		NGUITools.SetActiveChildren(container, false);
		// Ready, Succes, Failed and Cancel all fall to the default, which shows the intro with the
		// terms toggle cleared and status reset to Ready.
		switch (status) {
			case GooglePlayConnectionStatus.NewGame:
				NGUITools.SetActive (views.newGameView, true);
				break;
			case GooglePlayConnectionStatus.SwitchAccount:
				NGUITools.SetActive (views.switchAccountView, true);
				SetInfoForSwitch ();
				break;
			case GooglePlayConnectionStatus.LoseAccount:
				NGUITools.SetActive (views.loseAccountView, true);
				break;
			default:
				NGUITools.SetActive (views.introView, true);
				SetTermsInitValueTogle ();
				status = GooglePlayConnectionStatus.Ready;
				break;
		}
	}

	void OnDisable()
	{
		IsActive = false;
	}

	public bool ShouldShowPanel()
	{
		// For example, status SwitchAccount after the modal was disabled gives true, so a caller
		// can reopen the pending step.
		return !IsActive && (status == GooglePlayConnectionStatus.NewGame || status == GooglePlayConnectionStatus.LoseAccount || status == GooglePlayConnectionStatus.SwitchAccount);
	}

	public bool isConnecting()
	{
		return status == GooglePlayConnectionStatus.NewGame || status == GooglePlayConnectionStatus.LoseAccount || status == GooglePlayConnectionStatus.SwitchAccount;
	}

	public void GooglePlayLoginCallback(string userId, string tokenId, bool isLogin)
	{
		// Empty userId and tokenId together count as a failed sign-in.
		if(!string.IsNullOrEmpty(tokenId) || !string.IsNullOrEmpty(userId))
		{
			if(!isLogin)
			{
				showConnectionFailed = true;
				googleplayTempUserId = userId;
				// A result matching the already known id is treated as connected without a scene
				// reload; any other id must first be linked through GameManager.
				if(this.googlePlayUserID == userId)
				{
					ShowConnectWindow(false);
				}
				else 
				{
					GameManager.Instance.GooglePlayLinkAccount(userId, tokenId, new System.Action(ShowFailedConnectWindow), new System.Action<SimpleJson.JSONNode, bool>(ConnectLogic));
				}
			}
			else 
			{
				// An actual login restarts the game with these Google credentials instead of
				// linking.
				LoginParams paramsg = new LoginParams();
				paramsg.SetGoogleInfo(userId, tokenId);
				AccountManager.IsGPAuthentificated = true;
				GameManager.Instance.InitGame(paramsg, true);
			}
		}
		else 
		{
			ShowFailedConnectWindow();
		}
	}

	public void IntroButtonOnClick()
	{
		// Authentication only starts with the toggle on; otherwise the label is redrawn with the
		// error text.
		if(gpIntroView.termsTogle.value)
		{
			closeOnboarding = false;
			GameManager.Instance.SocialAuthenticate(false, true, null);
		}
		else 
		{
			SetTermsErrorValues();
		}
	}

	public void ShowModal(GameObject subModal)
	{
		GameManager.Instance.uiComponents.uiModalHolder.SetActive(true);
		// Hiding every sub-view first leaves exactly one visible.
		NGUITools.SetActiveChildren(container, false);
		NGUITools.SetActive(subModal, true);
		UIModal.Instance.Show(gameObject, 0f, true);
	}

	public void SwitchAccounts()
	{
		// Without a login or a known Google id there is nothing to switch, so the lose-account
		// warning is shown instead.
		if(AccountManager.IsLoggedIn() || this.googlePlayUserID != string.Empty)
		{
			this.Login();
		}
		else 
		{				
			this.status = GooglePlayConnectionStatus.LoseAccount;
			ShowModal(this.views.loseAccountView);
			return;
		}
	}

	public void Login()
	{
		// Show Block
		GameManager.Instance.BlockUI();
		// The UI stays blocked until one of these callbacks unblocks it or reloads the game.
		GameManager.Instance.StartCoroutine(GameManager.Instance.ISwitchGooglePlayAccount(new System.Action(ShowFailedConnectWindow), new System.Action<bool>(ShowConnectWindow)));
	}

	private void ConnectLogic(JSONNode json, bool reloadScene = false)
	{
		selectedAccounts = json;

		object gp;
		// A missing "googlePlay" entry means no other account is linked: with a known id the
		// player is offered a new game, otherwise linking succeeds directly.
		if(json == null || !json.TryGetValue("googlePlay", out gp))
		{
			if(this.googlePlayUserID != string.Empty)
			{
				ShowModal(this.views.newGameView);
			 	this.status = GooglePlayConnectionStatus.NewGame;
				GameManager.Instance.UnBlockUI();
			}
			else 
			{
				ShowConnectWindow(reloadScene);
			}
		}
		else
		{
			object value;
			if(selectedAccounts["googlePlay"].TryGetValue("name", out value))
			{
				googleplayName = ConvertJson.ToString(value);
			}

			// The kingdom "k" is read only when present and non-null, so the previous value is
			// kept otherwise.
			if(selectedAccounts["googlePlay"].TryGetValue("k", out value) && value != null)
			{
				googleplayKingdom = ConvertJson.ToString(value);
			}
			SetInfoForSwitch();
			ShowModal(this.views.switchAccountView);
			GameManager.Instance.UnBlockUI();
			this.status = GooglePlayConnectionStatus.SwitchAccount;
		}
	}

	public void ShowFailedConnectWindow()
	{
		GameManager.Instance.UnBlockUI();
		// Failure also signs out of the social service so the next attempt starts unauthenticated.
		this.status = GooglePlayConnectionStatus.Failed;
		UINotification.Instance.Show(ScriptLocalization.FailedConnectedGooglePlay, ScriptLocalization.GooglePlayFailToConnectfulInfo1, "error_icon");
		UIWindow.ShowClean(null, true);
		GameManager.Instance.SocialSignOut();
	}

	public void OnCloseModal()
	{
		// Closing always records Cancel, but the cleanup only runs when ShowConnectWindow was
		// never reached.
		this.status = GooglePlayConnectionStatus.Cancel;
		if(!isConnectedToGooglePlay)
		{
			AccountManager.IsGPAuthentificated = false;
			// Update the values of toggles and connection settings display
			GameManager.Instance.uiScripts.uiMoreWindows.windows.connectivity.GetComponent<UIConnectivityOptions>().RefreshGooglePlayOptions();
			if(GameManager.Instance.isSocialAuthenticated)
			{
				GameManager.Instance.SocialSignOut();
			}

			if(showConnectionFailed)
			{
				UINotification.Instance.Show(ScriptLocalization.FailedConnectedGooglePlay, ScriptLocalization.GooglePlayFailToConnectfulInfo1, "error_icon");
			}
		}
	}

	public void ShowConnectWindow(bool reloadScene)
	{
		isConnectedToGooglePlay = true;
		AccountManager.IsGPAuthentificated = true;
		googlePlayUserID = googleplayTempUserId;
		// Stores the linked id under "googleProgressSaved" and saves at once.
		PlayerPrefs.SetString("googleProgressSaved", googleplayTempUserId);
		PlayerPrefs.Save();
		// Update the values of toggles and connection settings display
		GameManager.Instance.uiScripts.uiMoreWindows.windows.connectivity.GetComponent<UIConnectivityOptions>().RefreshGooglePlayOptions();

		// Update the scene to with the current account
		if(reloadScene)
		{
			// Reinitialising the game takes over the screen, so only the other branch unblocks the
			// UI.
			GameManager.Instance.InitGame(null, true);
		}
		else 
		{
			GameManager.Instance.UnBlockUI();
		}

		this.status = GooglePlayConnectionStatus.Succes;

		// Open pop-up with succesfully connected
		UINotification.Instance.Show(ScriptLocalization.SuccesfulConnectedGooglePlay, ScriptLocalization.ConnectedSuccesfulInfo1 , "google_play_services_button");
		UIWindow.ShowClean(null, true);

		GameManager.Instance.CheckCompletedAchievments();
		// Onboarding is closed only when the user's Power exceeds 37.
		if(Game.Instance.User.Power > 37)
		{
			SkipOnboarding.CloseOnboarding();
		}
	}

	private void SetInfoForSwitch()
	{
		// Shows the raw kingdom number as its display name, leaves an empty value as is, then
		// fills both placeholders.
		string kingdomName = googleplayKingdom == string.Empty? string.Empty : Game.Instance.Kingdoms.GetDisplayKingdomName(ConvertJson.ToInt32(googleplayKingdom));
		switchLabelDesc.text = ScriptLocalization.ConnectToGoogleOtherAccountDescription.Replace("{PLAYER_NAME}", googleplayName).Replace("{FRONT_NUMBER}", kingdomName);
	}

	private void SetTermsInitValueTogle()
	{
		gpIntroView.termsTogle.value = false;
		// Each link is wrapped in NGUI url and colour tags; every [-] pops the colour so the
		// surrounding text resumes its own colour after the link.
		gpIntroView.termsTogleLabel.text = "[2F0B0BFF]" + ScriptLocalization.acceptPPandToS.Replace("{ToS}", "[-][url=http://www.game-site.example/terms_of_use.html][u][213FAAFF]" + ScriptLocalization.TermsOfService + "[-][/u][/url][2F0B0BFF]").Replace("{PP}", "[-][url=http://www.game-site.example/privacy_policy.html][u][213FAAFF]" + ScriptLocalization.PrivacyPolicy + "[-][/u][/url][2F0B0BFF]") + "[-]";
	}

	private void SetTermsErrorValues()
	{
		// Same markup as the initial label, but with the error text and colour.
		gpIntroView.termsTogleLabel.text = "[FF3535FF]" + ScriptLocalization.acceptPPandToSError.Replace("{ToS}", "[-][url=http://www.game-site.example/terms_of_use.html][u][213FAAFF]" + ScriptLocalization.TermsOfService + "[-][/u][/url][FF3535FF]").Replace("{PP}", "[-][url=http://www.game-site.example/privacy_policy.html][u][213FAAFF]" + ScriptLocalization.PrivacyPolicy + "[-][/u][/url][FF3535FF]") + "[-]";
	}
}

/// <summary>
/// The last three values are the pending steps that ShouldShowPanel and isConnecting check.
/// </summary>
public enum GooglePlayConnectionStatus
{
	Ready,
	Succes,
	Failed,
	Cancel,
	NewGame,
	SwitchAccount,
	LoseAccount
}
