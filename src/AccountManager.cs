/*
 * Keeps the player's login state in static fields: two social-authentication flags and an email
 * string, any one of which makes IsLoggedIn return true. Account creation, email sign-in and
 * new-account start are handed to GameManager. Both logout paths send a request through
 * GameManager, and only on an OK response do they clear window history and two stored keys, end
 * any Facebook or social session, and show a clean window. A failed logout only shows a localized
 * error.
 */
using System;
using UnityEngine;
using Facebook.Unity;
using I2.Loc;

public class AccountManager
{
	#region Social
	/// <summary>
	/// The backing fields are public, so code can write them directly and skip the properties, as
	/// ResetData does.
	/// </summary>
	public static bool mIsFBAuthentificated = false;
    public static bool mIsGPAuthentificated = false;       
    
    
    public static bool IsFbAuthentificated
    {
        get
        {
            return mIsFBAuthentificated;
        }
        set
        {
            mIsFBAuthentificated = value;
        }
    }

    public static bool IsGPAuthentificated
    {
        get
        {
            return mIsGPAuthentificated;
        }
        set
        {
            mIsGPAuthentificated = value;
        }
    }
    #endregion
    
	public static string accountEmail = string.Empty; //empty means no account

	/// <summary>
	/// Clears all three login markers, after which IsLoggedIn returns false.
	/// </summary>
	public static void ResetData()
	{
		accountEmail = string.Empty; 
		mIsFBAuthentificated = false;
		mIsGPAuthentificated = false;
	}

	public static void CreateNewAccount(string email, string password, Action<Response> callback)
	{
		GameManager.Instance.CreateNewAccount(email, password, callback);
	}
	
	/// <summary>
	/// Takes no callback, so what follows the sign-in is left to GameManager.InitGame.
	/// </summary>
	public static void SignInAccount(string email, string password)
	{
		LoginParams loginData = new LoginParams();
		loginData.SetForEmailSignIn(email, password);
		GameManager.Instance.InitGame(loginData, true);
	}
	
	/// <summary>
	/// Unlike LogOutOfAccount, this shows the clean window before resetting history, then opens the
	/// sign-in view of the account overlay.
	/// </summary>
	public static void LogOutOfAccountWithWindow()
	{
		Action<Response> logoutAccountCallback = delegate(Response response) 
		{
			if (response.Code == (int)Response.ResponseCode.OK) 
			{
				UIWindow.ShowClean(null, true);

				UIAccountOverlay accountOverlay = GameManager.Instance.uiWindows.signInOverlay.GetComponent<UIAccountOverlay>();
				accountOverlay.OpenView(accountOverlay.signIn);
				// Replacing the list discards every panel recorded before the logout.
				UIWindow.mHistory = new BetterList<UIPanel>();
				// Both keys are removed so the next login does not read values left by this one.
				if(PlayerPrefs.HasKey("PresetIndex"))
				{
					PlayerPrefs.DeleteKey("PresetIndex");
				}
				if(PlayerPrefs.HasKey("playerSideSelectionDisplayed"))
				{
					PlayerPrefs.DeleteKey("playerSideSelectionDisplayed");
				}
				// The Facebook session and the other social sign-in are each ended only if
				// currently active.
				if(Facebook.Unity.FB.IsLoggedIn)
				{
					GameManager.Instance.RemovePermissionsAndLogout(AccessToken.CurrentAccessToken);
				}

                if (GameManager.Instance.isSocialAuthenticated)
                    GameManager.Instance.SocialSignOut();
            }
			else
			{
				// On any non-OK code nothing is cleared and a localized error is shown.
				UINotification.Instance.Show(ScriptLocalization.ActionNotCompleted, ScriptLocalization.PleaseTryAgainLater, "error_icon");
			}
		};
		
		GameManager.Instance.LogOutAccount(logoutAccountCallback);
	}
	
	/// <summary>
	/// Same cleanup as LogOutOfAccountWithWindow, but history and keys are cleared before the clean
	/// window is shown and no sign-in view is opened.
	/// </summary>
	public static void LogOutOfAccount()
	{
		Action<Response> logoutAccountCallback = delegate(Response response) 
		{
			if (response.Code == (int)Response.ResponseCode.OK) 
			{
				UIWindow.mHistory = new BetterList<UIPanel>();
				if(PlayerPrefs.HasKey("PresetIndex"))
				{
					PlayerPrefs.DeleteKey("PresetIndex");
				}
				if(PlayerPrefs.HasKey("playerSideSelectionDisplayed"))
				{
					PlayerPrefs.DeleteKey("playerSideSelectionDisplayed");
				}
				UIWindow.ShowClean(null, true);
				if(Facebook.Unity.FB.IsLoggedIn)
				{
					GameManager.Instance.RemovePermissionsAndLogout(AccessToken.CurrentAccessToken);
				}

                if (GameManager.Instance.isSocialAuthenticated)
                    GameManager.Instance.SocialSignOut();
            }
			else
			{
				UINotification.Instance.Show(ScriptLocalization.ActionNotCompleted, ScriptLocalization.PleaseTryAgainLater, "error_icon");
			}
		};	
		
		GameManager.Instance.LogOutAccount(logoutAccountCallback);
	}

	/// <summary>
	/// Clears the same history and stored keys as a logout, then starts the game with new-account
	/// parameters at once, without waiting for any server response.
	/// </summary>
	public static void StartNewAccount()
	{
		LoginParams loginData = new LoginParams();
		loginData.SetForNewAccount();
		
		UIWindow.mHistory = new BetterList<UIPanel>();
		
		if(PlayerPrefs.HasKey("PresetIndex"))
		{
			PlayerPrefs.DeleteKey("PresetIndex");
		}
		if(PlayerPrefs.HasKey("playerSideSelectionDisplayed"))
		{
			PlayerPrefs.DeleteKey("playerSideSelectionDisplayed");
		}
		
		GameManager.Instance.InitGame(loginData, true);
	}
	
	public static bool IsLoggedIn()
	{
		// Example: both flags false with any non-empty email gives true; both flags false with an
		// empty or null email gives false.
		if(AccountManager.mIsFBAuthentificated || AccountManager.mIsGPAuthentificated || ! string.IsNullOrEmpty(accountEmail))
		{
			return true;
		}
		return false;
	} 
}
