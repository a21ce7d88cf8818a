using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using I2.Loc;
using UnityEngine;
using SimpleJson;
using Facebook.Unity;

public partial class GameManager : MonoBehaviour
{
	private IEnumerator IGetJoinAlliances(string searchKey = null)
	{
        Response response = new Response();
		var joinAlliances = new List<Alliance>();
		yield return searchKey == null ? StartCoroutine(RequestManager.Instance.RequestGetJoinAlliances(response)) : StartCoroutine(RequestManager.Instance.RequestGetJoinAlliancesByName(searchKey, response));
		
		object alianceObjects;
		if (response.Message.TryGetValue("alliances", out alianceObjects))
		{
			var dataArray = (JSONArray)alianceObjects;
			dataArray.ForEach(dataObject =>
			{
				var alliance = new Alliance(dataObject);
				joinAlliances.Add(alliance);
			});
		}
		Game.Instance.Alliances = joinAlliances;
		if (UpdateJoinAlliances != null)
		{
			UpdateJoinAlliances(joinAlliances);
		}
		yield return null;
	}
	
	public void GetAllianceMembers()
	{
		StartCoroutine(IGetAllianceMembers());
	}
	
	public IEnumerator IGetAllianceMembers()
	{
		BlockUI();
		var response = new Response();
		yield return StartCoroutine(RequestManager.Instance.RequestAllianceMembers(response));

		var members = new List<AllianceMember>();
		object memberObjects;
		if (response.Message.TryGetValue("members", out memberObjects))
		{
			var dataArray = (JSONArray)memberObjects;
			dataArray.ForEach(dataObject =>
			{
				var member = new AllianceMember(dataObject);
				if (member.UserId == Game.Instance.User.Id)
				{
					member.IsHighlighted = true;
				}
				members.Add(member);
			});
		}
		if (UpdateAllianceMembers != null)
		{
			UpdateAllianceMembers(members);
		}

		UnBlockUI();
		yield return null;
	}

	public void GetLeaderboard(UILeaderboardButton.LeaderboardActionType action, UILeaderboardButton.LeaderboardRequestFor forWho)
	{
		StartCoroutine(IGetLeaderboard(action, forWho));
	}
	
	public void GetLeaderboardsLeaders()
	{
		StartCoroutine(IGetLeaderboardsLeaders());
	}

	private IEnumerator IGetLeaderboardsLeaders()
	{
		var response = new Response();
		yield return StartCoroutine(RequestManager.Instance.RequestLeaderboardsLeaders(response));
		if (response.Code == 200)
        {
	        if (UpdateLeaderboardsLeaders != null)
	        {
		        UpdateLeaderboardsLeaders(response.Message);
	        }
        }
        else
        {
	        UpdateLeaderboardsLeaders(new JSONClass());
        }
	}
	
	private IEnumerator IGetLeaderboard(UILeaderboardButton.LeaderboardActionType action, UILeaderboardButton.LeaderboardRequestFor forWho)
    {
        BlockUI();
		var response = new Response();
		var leaderboardHash = string.Empty;
		if (action == UILeaderboardButton.LeaderboardActionType.Power && forWho == UILeaderboardButton.LeaderboardRequestFor.Kingdom)
        {
	        leaderboardHash = "playersByPower";
        }
		if (action == UILeaderboardButton.LeaderboardActionType.Power && forWho == UILeaderboardButton.LeaderboardRequestFor.Alliance)
        {
	        leaderboardHash = "alliancesByPower";
        }
		if (action == UILeaderboardButton.LeaderboardActionType.ResourceGathered && forWho == UILeaderboardButton.LeaderboardRequestFor.Kingdom)
        {
	        leaderboardHash = "playersByResourcesGathered";
        }
		if (action == UILeaderboardButton.LeaderboardActionType.ResourceGathered && forWho == UILeaderboardButton.LeaderboardRequestFor.Alliance)
        {
	        leaderboardHash = "alliancesByResourcesGathered";
        }
		if (action == UILeaderboardButton.LeaderboardActionType.TroopsKilled && forWho == UILeaderboardButton.LeaderboardRequestFor.Kingdom)
        {
	        leaderboardHash = "playersByTroopsKilled";
        }
		if (action == UILeaderboardButton.LeaderboardActionType.TroopsKilled && forWho == UILeaderboardButton.LeaderboardRequestFor.Alliance)
        {
	        leaderboardHash = "alliancesByTroopsKilled";
        }
		if (action == UILeaderboardButton.LeaderboardActionType.MonstersKilled && forWho == UILeaderboardButton.LeaderboardRequestFor.Kingdom)
        {
	        leaderboardHash = "playersByMonstersKilled";
        }
		if (action == UILeaderboardButton.LeaderboardActionType.MonstersKilled && forWho == UILeaderboardButton.LeaderboardRequestFor.Alliance)
        {
	        leaderboardHash = "alliancesByMonstersKilled";
        }
		
		yield return StartCoroutine(RequestManager.Instance.RequestLeaderboard(leaderboardHash, response));

		var members = new List<AllianceMember>();
		object memberObjects;
		if (response.Message.TryGetValue("rows", out memberObjects))
		{
			var dataArray = (JSONArray)memberObjects;
			dataArray.ForEach(dataObject =>
			{
				var name = string.Empty;
				long value = 0;
				var playerId = 0;
				var avatarId = 0;
				uint rank = 0;
				var allianceId = 0;
				var allianceAcronym = string.Empty;
				var allianceStatus = string.Empty;
				var countryCode = "XX";
                var side = 0;
				object entryObject;
				if (dataObject.TryGetValue("name", out entryObject))
				{
					name = ConvertJson.ToString(entryObject);
				}
				if (dataObject.TryGetValue("value", out entryObject))
				{
					value = ConvertJson.ToInt64(entryObject);
				}
				if (dataObject.TryGetValue("allianceAcronym", out entryObject))
				{
					allianceAcronym = ConvertJson.ToString(entryObject);
				}
				if (dataObject.TryGetValue("id", out entryObject))
				{
					playerId = ConvertJson.ToInt32(entryObject);
				}
				if (dataObject.TryGetValue("avatarId", out entryObject))
				{
					avatarId = ConvertJson.ToInt32(entryObject);
				}
				if (dataObject.TryGetValue("rank", out entryObject))
				{
					rank = ConvertJson.ToUInt32(entryObject);
				}
				if (dataObject.TryGetValue("countryCode", out entryObject))
				{
					countryCode = ConvertJson.ToString(entryObject);
				}
				if (dataObject.TryGetValue("allianceStatus", out entryObject))
				{
					allianceStatus = ConvertJson.ToString(entryObject);
				}
				if (dataObject.TryGetValue("allianceId", out entryObject))
				{
					allianceId = ConvertJson.ToInt32(entryObject);
				}
                if (dataObject.TryGetValue("side", out entryObject))
                {
                    side = ConvertJson.ToInt32(entryObject);
                }

                var member = new AllianceMember(value, (!string.IsNullOrEmpty(allianceAcronym)) ? "<" + allianceAcronym + ">" + name : name, avatarId, playerId, rank, countryCode, allianceStatus, allianceId, side);
                if (forWho == UILeaderboardButton.LeaderboardRequestFor.Kingdom)
                {
                    if (name.Equals(Game.Instance.User.Name))
                    {
                        member.IsHighlighted = true;
                    }
				}
				else if (forWho == UILeaderboardButton.LeaderboardRequestFor.Alliance)
                {
                    if (playerId.Equals(Game.Instance.User.AllianceId))
                    {
                        member.IsHighlighted = true;
                    }
                }

                members.Add(member);
			});
		}
		if (UpdateLeaderboardDetails != null)
		{
			UpdateLeaderboardDetails(members);
		}
		UnBlockUI();
	}
	
	public void GetPlayersByPowerForLeaderboard()
	{
		StartCoroutine(IGetPlayersByPowerForLeaderboard());
	}
	
	public IEnumerator IGetPlayersByPowerForLeaderboard()
	{
		BlockUI();
		var response = new Response();
		yield return StartCoroutine(RequestManager.Instance.RequestPlayersByPower(response));

		var members = new List<AllianceMember>();
		object memberObjects;
		if (response.Message.TryGetValue("rows", out memberObjects))
		{
			var dataArray = (JSONArray)memberObjects;
			dataArray.ForEach(dataObject =>
			{
				var name = string.Empty;
				int value = 0;
				var playerId = 0;
				var avatarId = 0;
				uint rank = 0;
				var allianceId = 0;
				var allianceAcronym = string.Empty;
				var allianceStatus = string.Empty;
				var countryCode = "XX";
                var side = 0;
				object entryObject;
				if (dataObject.TryGetValue("name", out entryObject))
				{
					name = ConvertJson.ToString(entryObject);
				}
				if (dataObject.TryGetValue("power", out entryObject))
				{
					value = ConvertJson.ToInt32(entryObject);
				}
				if (dataObject.TryGetValue("allianceAcronym", out entryObject))
				{
					allianceAcronym = ConvertJson.ToString(entryObject);
				}
				if (dataObject.TryGetValue("id", out entryObject))
				{
					playerId = ConvertJson.ToInt32(entryObject);
				}
				if (dataObject.TryGetValue("avatarId", out entryObject))
				{
					avatarId = ConvertJson.ToInt32(entryObject);
				}
				if (dataObject.TryGetValue("rank", out entryObject))
				{
					rank = ConvertJson.ToUInt32(entryObject);
				}
				if (dataObject.TryGetValue("countryCode", out entryObject))
				{
					countryCode = ConvertJson.ToString(entryObject);
				}
				if (dataObject.TryGetValue("allianceStatus", out entryObject))
				{
					allianceStatus = ConvertJson.ToString(entryObject);
				}
				if (dataObject.TryGetValue("allianceId", out entryObject))
				{
					allianceId = ConvertJson.ToInt32(entryObject);
				}
                if (dataObject.TryGetValue("side", out entryObject))
                {
                    side = ConvertJson.ToInt32(entryObject);
                }

                var member = new AllianceMember(value, (!string.IsNullOrEmpty(allianceAcronym)) ? "<" + allianceAcronym + ">" + name : name, avatarId, playerId, rank, countryCode, allianceStatus, allianceId, side);
                if (name.Equals(Game.Instance.User.Name))
                {
	                member.IsHighlighted = true;
				}
                members.Add(member);
			});
		}
		if (UpdateLeaderboardDetails != null)
		{
			UpdateLeaderboardDetails(members);
		}
		UnBlockUI();
	}
	
	public void GetAlliancesByPowerForLeaderboard()
	{
		StartCoroutine(IGetAlliancesByPowerForLeaderboard());
	}
	
	public IEnumerator IGetAlliancesByPowerForLeaderboard()
	{
		BlockUI();
		var response = new Response();
		yield return StartCoroutine(RequestManager.Instance.RequestAlliancesByPower(response));

		var members = new List<AllianceMember>();
		object memberObjects;
		if (response.Message.TryGetValue("rows", out memberObjects))
		{
			var dataArray = (JSONArray)memberObjects;
			dataArray.ForEach(dataObject =>
			{
				var name = string.Empty;
				int value = 0;
				var acronym = string.Empty;
				object entryObject;
				if (dataObject.TryGetValue("name", out entryObject))
				{
					name = ConvertJson.ToString(entryObject);
				}
				if (dataObject.TryGetValue("power", out entryObject))
				{
					value = ConvertJson.ToInt32(entryObject);
				}
				if (dataObject.TryGetValue("acronym", out entryObject))
				{
					acronym = ConvertJson.ToString(entryObject);
				}

				var member = new AllianceMember(value, !string.IsNullOrEmpty(acronym) ? "<" + acronym + ">" + name : name);
                members.Add(member);
			});
		}
		
		members.Sort((x, y) => y.Value.CompareTo(x.Value));
		
		if (UpdateLeaderboardDetails != null)
		{
			UpdateLeaderboardDetails(members);
		}
		UnBlockUI();
	}

    public void SendChatMessage(string channelId, string body)
    {
        StartCoroutine(IChatSendMessage(channelId, body));
    }
    
    #region actions
    public static event Action<ChatMessage> UpdateChatMessage;
    public static event Action<List<ChatMessage>> UpdateChatHistory;
    #endregion
    
    #region routines

    public void JoinChannel(string channelId)
    {
        if (channelId == "kingdomChannel")
        {
            if (Game.Instance.KingdomChatStartedJoin)
            {
                return;
            }
            Game.Instance.KingdomChatStartedJoin = true;
        }
        else if (channelId.IndexOf("alliance") != -1)
        {
            if (Game.Instance.AllianceChatStartedJoin)
            {
                return;
            }
            Game.Instance.AllianceChatStartedJoin = true;
        }
        else if (channelId.IndexOf("language") != -1)
        {
            if (Game.Instance.LanguageChatStartedJoin)
            {
                return;
            }
            Game.Instance.LanguageChatStartedJoin = true;
        }

        StartCoroutine(IJoinChannel(channelId));
    }

    public void LeaveChannel(string channelId)
    {
        StartCoroutine(ILeaveChannel(channelId));
    }
    
    private IEnumerator IJoinChannel(string channelId)
    {
        BlockUI();
        yield return new WaitUntil(() => isGameInit);
        var response = new Response();
        yield return StartCoroutine(m_RequestManager.ChatJoinChannel(channelId, response));
        if (response.Code == 500)
        {
            Debug.LogError("FAILED to join: " + channelId + " " + response.Message);
        }
        else
        {
            var history = new List<ChatMessage>();
            if (channelId == "kingdomChannel")
            {
                Game.Instance.KingdomChatHistory = new List<ChatMessage>();
                history = Game.Instance.KingdomChatHistory;
            }
            else if (channelId.IndexOf("alliance") != -1)
            {
                Game.Instance.AllianceChatHistory = new List<ChatMessage>();
                history = Game.Instance.AllianceChatHistory;
            }
            else
            {
                Game.Instance.LanguageChatHistory = new List<ChatMessage>();
                history = Game.Instance.LanguageChatHistory;
            }
            object historyObject;
            if (response.Message.TryGetValue("channelHistory", out historyObject))
            {
                var rawResults = (JSONNode)historyObject;
                for (int i = 0; i < rawResults.Count; ++i)
                {
                    var chatMessage = new ChatMessage(rawResults[i]);
                    history.Add(chatMessage);
                }
                if (UpdateChatHistory != null) 
                    UpdateChatHistory(history);
            }
            if (channelId == "kingdomChannel")
            {
                Game.Instance.IsKingdomChatJoined = true;
            }
            else if (channelId.IndexOf("alliance") != -1)
            {
                Game.Instance.IsAllianceChatJoined = true;
            }
            else if (channelId.IndexOf("language") != -1)
            {
                Game.Instance.IsLanguageChatJoined = true;
            }
        }
        
        if (channelId == "kingdomChannel")
            Game.Instance.KingdomChatStartedJoin = false;
        else if (channelId.IndexOf("alliance") != -1)
            Game.Instance.AllianceChatStartedJoin = false;
        else if (channelId.IndexOf("language") != -1)
            Game.Instance.LanguageChatStartedJoin = false;
        
        UnBlockUI();
    }
    
    private IEnumerator ILeaveChannel(string channelId)
    {
        BlockUI();
        var response = new Response();
        yield return StartCoroutine(m_RequestManager.ChatLeaveChannel(channelId, response));
        UnBlockUI();
    }

    private IEnumerator IChatSendMessage(string channelId, string body)
    {
        BlockUI();
        var response = new Response();
        yield return StartCoroutine(m_RequestManager.ChatSendMessage(channelId, body, response));
        UnBlockUI();
    }
    #endregion
    
    #region manage UI Eventss
    public void UpdateEventsInterface()
    {
        NGUITools.SetActive(uiComponents.eventsButton, Game.Instance.GameEvents.Count > 0);
        NGUITools.SetActive(uiComponents.jumpToKvKButton, Game.Instance.GameEvents.Any(x => x.GameEventType == GameEvent.EventType.KVKEvent));
    }
    #endregion

    #region FB
    public void CheckFBInitStatus()
    {
        if (!FB.IsInitialized) CallFBInit();
    }

    private void CallFBInit()
    {
	    FB.Init(OnInitComplete, OnHideUnity, null);
    }

    private void OnInitComplete()
    {
        CallFBLogin(obj => {
            Debug.Log("FB.Init completed: Is user logged in? " + obj);
            if (obj)
            {
                GetFBUserName();
            }
        });
    }
    
    private void OnHideUnity(bool isGameShown)
    {
        
    }

    public void CallFBLogin(Action<bool> callbackLogin)
    {
        if (FB.IsInitialized)
        {
            if (!FB.IsLoggedIn)
                FBLoginLogic(callbackLogin);
            else callbackLogin.Fire(true);
        }
        else
        {
            FB.Init(() => FBLoginLogic(callbackLogin));
        }
    }

    public void FBLoginLogic(Action<bool> callback)
    {
        var perms = new List<string>(){"public_profile", "email"};

        FB.LogInWithReadPermissions(perms, resultFirstCall => {
            Debug.LogError("Facebook first call error: " + resultFirstCall.Error);

            if (FB.IsLoggedIn)
            {
                callback.Fire(true);
            }
            else if (resultFirstCall.AccessToken != null)
            {
                FB.API("me/permissions?access_token=" + resultFirstCall.AccessToken.TokenString, Facebook.Unity.HttpMethod.DELETE, deleteResult => {
                    Debug.LogError("Permissions deleted : " + deleteResult.RawResult);

                    FB.LogInWithReadPermissions(perms, resultSecondCall => {
                        Debug.LogError("Facebook second call error: " + resultSecondCall.Error);

                        if (FB.IsLoggedIn)
                        {
                            callback.Fire(true);
                        }
                        else
                        {
                            callback.Fire(false);
                        }

                    });
                });
            }
            else
            {
                callback.Fire(false);
            }
        });
    }

    private void CallFBLoginForPublish()
    {
	    var perms = new List<string>(){"publish_actions"};
	    FB.LogInWithPublishPermissions(perms, LoginCallback);
    }
    
    public void GetFBUserName()
    {
	    if (string.IsNullOrEmpty(Game.Instance.FBUserName))
		    FB.API("me?fields=name", Facebook.Unity.HttpMethod.GET, GetNameAPICallback);
    }
    
    private void GetNameAPICallback(IGraphResult result)
    {
	    if (result.Error != null)
	    {
		    if (currentRetries < 2)
		    {
			    FB.API("me?fields=name", Facebook.Unity.HttpMethod.GET, GetNameAPICallback);
			    currentRetries++;
		    }
		    return;
	    }
	    var response = SimpleJson.JSON.Parse(result.RawResult);
	    var name = ConvertJson.ToString(response.GetValue("name"));
	    Game.Instance.FBUserName = name;
    }
    
    private void LoginCallback(ILoginResult result)
    {
	    if (result.Error != null)
	    {
		    lastResponse = "Error Response:\n" + result.Error;
	    }
	    else if (!FB.IsLoggedIn)
	    {
		    lastResponse = "Login cancelled by Player";
	    }
	    else
	    {
		    lastResponse = "Login was successful!";
		    CheckFBInitStatus();
		    GetFBUserName();
	    }
    }

    public void CallFBLogout()
    {
        FB.LogOut();
    }
    
    public void RemovePermissionsAndLogout(AccessToken token)
    {
	    if (token != null)
	    {
		    if (token.ExpirationTime > DateTime.UtcNow)
		    {
			    FB.API("me/permissions?access_token=" + token.TokenString, Facebook.Unity.HttpMethod.DELETE, result => {
				    Debug.LogError("Permissions deleted : " + result.RawResult);
			    });
		    }
	    }

	    FB.LogOut();
    }
    
    public void LogInWithFacebook(LoginParams loginParams)
    {
        if (FB.IsInitialized)
        {
            if (!FB.IsLoggedIn)
            {
                FBLoginLogic((obj) =>
                {
                    if (obj)
                    {
                        InitGame(loginParams, true);
                    }
                    else
                    {
                        UINotification.Instance.Show(ScriptLocalization.FailedConnectedFacebook, ScriptLocalization.FacebookFailToConnectfulInfo1, "error_icon");
                    }
                });
            }
            else
            {
                InitGame(loginParams, true);
            }
        }
        else
        {
            FB.Init(() => {
                FBLoginLogic((obj) =>
                {
                    if (obj)
                    {
                        InitGame(loginParams, true);
                    }
                    else
                    {
                        UINotification.Instance.Show(ScriptLocalization.FailedConnectedFacebook, ScriptLocalization.FacebookFailToConnectfulInfo1, "error_icon");
                    }
                });
            });
        }
    }
    #endregion
    
    #region GooglePlay
#if UNITY_ANDROID
    #region social methods
    
	public void ActivateGooglePlayPlatform()
    {
	    var config = new GooglePlayGames.BasicApi.PlayGamesClientConfiguration.Builder().RequestServerAuthCode(false).Build();
	    GooglePlayGames.PlayGamesPlatform.InitializeInstance(config);
	    GooglePlayGames.PlayGamesPlatform.DebugLogEnabled = true;
	    GooglePlayGames.PlayGamesPlatform.Activate();
    }
    
    public void ModifyConfiguration(bool forceInit)
    {
	    var config = new GooglePlayGames.BasicApi.PlayGamesClientConfiguration.Builder().RequestServerAuthCode(forceInit).Build();
	    GooglePlayGames.PlayGamesPlatform.ModifyConfiguration(config);
    }

    void GetGooglePlayerStats()
    {
	    var id = new JSONData(GooglePlayGames.PlayGamesPlatform.Instance.GetUserId());
	    GooglePlayGames.PlayGamesPlatform.Instance.GetPlayerStats((rc, details) => {
		    if (rc <= GooglePlayGames.BasicApi.CommonStatusCodes.Success)
		    {
			    if (details.HasAvgSessonLength())
			    {
				    stats.Add("averageSessionLength", new JSONData(details.AvgSessonLength));
			    }

			    if (details.HasChurnProbability())
			    {
				    stats.Add("churnProbability", new JSONData(details.ChurnProbability));
			    }

			    if (details.HasDaysSinceLastPlayed())
			    {
				    stats.Add("daysSinceLastPlayed", new JSONData(details.DaysSinceLastPlayed));
			    }

			    if (details.HasNumberOfPurchases())
			    {
				    stats.Add("numberOfPurchases", new JSONData(details.NumberOfPurchases));
			    }

			    if (details.HasNumberOfSessions())
			    {
				    stats.Add("numberOfSessions", new JSONData(details.NumberOfSessions));
			    }

			    if (details.HasSessPercentile())
			    {
				    stats.Add("sessionPercentile", new JSONData(details.SessPercentile));
			    }

			    if (details.HasSpendPercentile())
			    {
				    stats.Add("spendPercentile", new JSONData(details.SpendPercentile));
			    }

			    if (details.HasSpendProbability())
			    {
				    stats.Add("spendProbability", new JSONData(details.SpendProbability));
			    }
			    
			    ScheduleTask(new Task(() =>
			    {
				    StartCoroutine(ISendGooglePlayerStats());
			    }));
			}
		});	
	    
	    stats.Add("googlePlayId", id);
    }

    IEnumerator ISendGooglePlayerStats()
    {
	    Response response = new Response();
	    yield return StartCoroutine(RequestManager.Instance.SendGooglePlayerStats(stats, response));
		
	    yield return null;
    }

    public void SocialAuthenticate(bool isLogin = false, bool forceToken = false, Action<bool> callback = null)
    {
	    if (isSocialAuthenticated || mAuthenticating)
	    {
		    Debug.LogWarning("Ignoring repeated call to Authenticate().");
		    return;
	    }
	    
	    Debug.LogWarning("TRY G CONNECT");
	    
	    mAuthenticating = true;
	    
	    ModifyConfiguration(forceToken);
	    
	    Social.localUser.Authenticate((bool success) => {
		    mAuthenticating = false;
		    LoginResult(success);
		    if (success)
		    {
			    GetGooglePlayerStats();
			    string userId = GooglePlayGames.PlayGamesPlatform.Instance.GetUserId ();
				string tokenId = GooglePlayGames.PlayGamesPlatform.Instance.GetServerAuthCode ();
			    Debug.LogError("[GPGS] user id and token is: " + userId + " token: " + (string.IsNullOrEmpty(tokenId) ? "none" : "received"));
			    
			    if (string.IsNullOrEmpty (tokenId))
			    {
				    GooglePlayGames.PlayGamesPlatform.Instance.GetAnotherServerAuthCode (false, token=> {
					    Debug.LogError("[GPGS] second token is: " + userId + " token: " + (string.IsNullOrEmpty(token) ? "none" : "received"));
					    ScheduleTask(new Task(() =>
					    {
						    if (string.IsNullOrEmpty (token))
						    {
							    uiModals.GooglePlayModal.ShowFailedConnectWindow();
						    }
						    else
						    {
							    uiModals.GooglePlayModal.GooglePlayLoginCallback (userId, token, isLogin);
						    }
					    }));
				    });
			    }
			    else
			    {
				    uiModals.GooglePlayModal.GooglePlayLoginCallback (userId, tokenId, isLogin);
			    }
		    }
		    if (callback != null)
		    {
			    callback.Fire(success);
		    }
	    });
    }

    private void LoginResult(bool result)
    {
	    ScheduleTask(new Task(() =>
	    {
		    if (result)
		    {
			    uiScripts.uiMoreWindows.windows.connectivity.GetComponent<UIConnectivityOptions>().RefreshGooglePlayOptions();
			    PlayerPrefs.SetInt ("googlePlayConnected", 1);
			    PlayerPrefs.DeleteKey("declinedGooglePlayConnect");
			    PlayerPrefs.DeleteKey("signOutGooglePlayConnect");
		    }
		    else 
		    {
			    PlayerPrefs.DeleteKey("googlePlayConnected");
			    PlayerPrefs.SetInt ("declinedGooglePlayConnect", 1);
			    Debug.LogWarning("Failed to sign in with Google Play Games.");
		    }
		    PlayerPrefs.Save();
	    }));
    }

    void ProcessAuthentication(bool success)
    {
	    if (success)
	    {
		    Debug.Log("Authenticated, checking achievements");
		    mAuthenticating = false;
		    // Request loaded achievements, and register a callback to process them
		    Social.LoadAchievements(ProcessLoadedAchievements);
	    }
	    else
	    {
		    Debug.Log("Failed to authenticate");
	    }
    }

	public bool isSocialAuthenticated
	{
		get { return Social.Active.localUser.authenticated; }
	}
	
	public bool isSocialAuthenticating
	{
		get { return mAuthenticating; }
	}
	
	public void UnlockAchievement(string achId)
    {
		if (isSocialAuthenticated)
		{
			if (!mUnlockedAchievements.ContainsKey(achId))
			{
				UnityEngine.Social.ReportProgress(achId, 100.0f, (bool success) => { });
				mUnlockedAchievements[achId] = true;
			}
		}
	}
	
	public void PostToLeaderboard(string leaderboardHash, long score)
	{
		if (isSocialAuthenticated)
		{
			UnityEngine.Social.ReportScore(score, leaderboardHash, (bool success) => { });
		}
	}

	public void ShowLeaderboardUI()
	{
		if (isSocialAuthenticated)
		{
			UnityEngine.Social.ShowLeaderboardUI();
		}
	}
	
	public void ShowAchievementsUI()
	{
		if (isSocialAuthenticated)
		{
			UnityEngine.Social.ShowAchievementsUI();
		}
	}

	public void SocialSignOut()
    {
        GooglePlayGames.PlayGamesPlatform.Instance.SignOut();
        uiScripts.uiMoreWindows.windows.connectivity.GetComponent<UIConnectivityOptions>().RefreshGooglePlayOptions();
        mAuthenticating = false;
        uiScripts.uiConnectivityButton.HandleConnectivity();
        AccountManager.IsGPAuthentificated = false;
        PlayerPrefs.SetInt ("signOutGooglePlayConnect", 1);
        SecPlayerPrefs.SecurePlayerPrefs.DeleteKey("googlePlayConnected");
        PlayerPrefs.DeleteKey("googleProgressSaved");
        PlayerPrefs.Save();
	}
	
	void ProcessLoadedAchievements (UnityEngine.SocialPlatforms.IAchievement[] achievements)
	{
		if (achievements.Length != 0)
        {
			foreach (var achievement in achievements)
			{
				if (achievement.completed)
				{
					mUnlockedAchievements.Add(achievement.id, achievement.completed);
				}
			}
		}
	}
	#endregion
#endif
	#endregion
}
