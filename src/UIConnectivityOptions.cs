/*
 * Drives the settings panel that shows Facebook and Google Play login states. On enable it
 * refreshes both sections, records the social sign-in state and polls it every second through
 * Repeat. If a recorded signed-in state is later found signed out, it sets a Google Play sign-out
 * flag and removes the connection keys from PlayerPrefs. Polling stops on disable.
 */
using System;
using UnityEngine;

[Serializable]
public class FacebookOption
{
	public GameObject loggedInState;
	public GameObject loggedOutState;

	public UILabel loggedInUserName;
}

[Serializable]
public class GooglePlayOptions
{
	public GameObject loggedInState;
	public GameObject loggedOutState;
}

public class UIConnectivityOptions : MonoBehaviour
{
	public FacebookOption facebookOptions;
	public GooglePlayOptions googlePlayOptions;

	/// <summary>
	/// Nullable, so Repeat does nothing until a state has been recorded.
	/// </summary>
	private bool? initialGoogleSignInState;

	public void RefreshGooglePlayOptions ()
	{
		// Re-records the baseline, so later polls compare against the current state.
		initialGoogleSignInState = GameManager.Instance.isSocialAuthenticated;
		
		NGUITools.SetActive (googlePlayOptions.loggedInState, AccountManager.IsGPAuthentificated);
		NGUITools.SetActive (googlePlayOptions.loggedOutState, !AccountManager.IsGPAuthentificated);
		GameManager.Instance.uiScripts.uiConnectivityButton.HandleConnectivity ();
	}
	
	public void RefreshFacebookOptions ()
	{
		NGUITools.SetActive (facebookOptions.loggedInState, AccountManager.IsFbAuthentificated);
		NGUITools.SetActive (facebookOptions.loggedOutState, !AccountManager.IsFbAuthentificated);
		GameManager.Instance.uiScripts.uiConnectivityButton.HandleConnectivity ();

		// The name line is updated only when logged in with a known name; otherwise it keeps its
		// previous text.
		if ((AccountManager.IsFbAuthentificated && !string.IsNullOrEmpty(Game.Instance.FBUserName))) {
			facebookOptions.loggedInUserName.text = "You are logged in as " + Game.Instance.FBUserName; 
		}
	}

	private void Repeat ()
	{
		if ((initialGoogleSignInState != null) && (initialGoogleSignInState.Value != GameManager.Instance.isSocialAuthenticated) && (initialGoogleSignInState.Value)) {
			Debug.Log ("signout");
			PlayerPrefs.SetInt ("signOutGooglePlayConnect", 1);
			PlayerPrefs.DeleteKey ("googlePlayConnected");
			PlayerPrefs.DeleteKey ("googleProgressSaved");

			PlayerPrefs.Save ();
		}
	}
	
	private void OnEnable ()
	{
		RefreshFacebookOptions ();
		RefreshGooglePlayOptions ();
		initialGoogleSignInState = GameManager.Instance.isSocialAuthenticated;
		InvokeRepeating ("Repeat", 0.001f, 1);
	}
	
	private void OnDisable ()
	{
		CancelInvoke ("Repeat");
	}
}
