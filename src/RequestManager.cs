/*
 * Wraps one Pomelo socket client in a singleton that is created on first use, and turns every
 * server call into a Unity coroutine. Init connects to the gate on BuildServer port 3014. Login
 * asks that gate for a connector host and port, replaces m_PomeloClient with a client connected
 * there, then sends the entry request, so Init has to run before Login and game requests come
 * after both. Each request method builds a JSONClass payload, sends it on a named route, and
 * yields until the reply callback copies the data into the caller's Response and sets a local
 * finished flag. These are iterator methods, so nothing is sent until the caller starts and
 * advances the coroutine; ManualRelease disposes the client and clears the reference so a later
 * Init can start again.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;
using SimpleJson;
using Pomelo.DotNetClient;
using Facebook.Unity;
using I2.Loc;
using System.Text.RegularExpressions;
using SecPlayerPrefs;
using System.Net.NetworkInformation;
using Batch;

/// <summary>
/// Holds the single live connection and the login state shared by the game. Callers reach it
/// through Instance; the private constructor means no other instance can be built.
/// </summary>
public class RequestManager {
	/// <summary>
	/// Number of seconds without a server heartbeat after which CheckForServerHeartbeat reports the
	/// link as stale.
	/// </summary>
	public readonly int RequestTimeout = 18;
	/// <summary>
	/// Limit, in seconds of summed Time.deltaTime, for the gate connect in Init and for each
	/// waiting phase of Login. It is not used by the ordinary request methods.
	/// </summary>
	public readonly int timePassedMax = 10;
	/// <summary>
	/// Backing field for Instance. It stays null until Instance is read for the first time.
	/// </summary>
	static private RequestManager m_Instance = null;
	/// <summary>
	/// Set to true inside Login's entry callback as soon as any entry reply arrives, whatever that
	/// reply says.
	/// </summary>
	public bool isLoggedIn = false;
	/// <summary>
	/// Recomputed by SetLoginType only after an entry reply to a Login call that received
	/// parameters.
	/// </summary>
	public LoginType loginType = LoginType.None;
	private string m_PushNotificationRegId = string.Empty;
	/// <summary>
	/// Private so the only way to get an instance is through the Instance property.
	/// </summary>
	private RequestManager() {
	}
	
	/// <summary>
	/// The first read creates the instance and every later read returns that same object.
	/// </summary>
	public static RequestManager Instance {
		get {
			if (m_Instance == null) {
				m_Instance = new RequestManager();
			}
			return m_Instance;
		}
	}

	/// <summary>
	/// Set to 200 by Init's connect callback. Nothing in this class writes a failure value to it.
	/// </summary>
	public static int gateResponseCode;
	/// <summary>
	/// Cleared at the start of each Init and set to true when constructing the gate client throws.
	/// </summary>
	public static bool connectionError = false;
	/// <summary>
	/// Holds the code from the latest gate queryEntry reply that carried one. Login sends the entry
	/// request only when this value is 200.
	/// </summary>
	public static int initResponseCode;
	private bool m_IsPushNotificationsRegistered;
	/// <summary>
	/// The current socket client. Init creates it for the gate, Login replaces it with a client
	/// bound to the connector, and ManualRelease disposes it and sets the field back to null.
	/// </summary>
	protected PomeloClient m_PomeloClient = null;

	/// <summary>
	/// Both sign-up flags are reset to false at the start of every Login and are not set anywhere
	/// else in this class.
	/// </summary>
	public bool fbIsSigningUp = false;
	public bool gpIsSigningUp = false;
	
	/// <summary>
	/// Compares the client's last heartbeat time with the local clock. For example, a heartbeat 20
	/// seconds ago gives 20, which is not below 18, so the result is false; a heartbeat 5 seconds
	/// ago gives true. With no client the result is false.
	/// </summary>
	public bool CheckForServerHeartbeat()
	{
		if (m_PomeloClient != null)
		{
			var difTime = (DateTime.Now - m_PomeloClient.getHeartbeatLastTime()).TotalSeconds;
			if (difTime < RequestTimeout)
			{
				return true;
			}
		}

		return false;
	}

	/// <summary>
	/// Returns true whenever a client object exists, whether or not it is connected or logged in.
	/// </summary>
	public bool CheckForPomeloClient()
	{
		if (m_PomeloClient != null)
		{
			return true;
		}
		return false;
	}

	/// <summary>
	/// Decides reachability from the last status of InternetReachabilityVerifier and sends nothing
	/// to the server. onFail runs whenever the network is not verified; onSuccess runs only when
	/// the network is verified and the game is not initialising.
	/// </summary>
	public void CheckConnectionToMasterServer(Action onFail = null,Action onSuccess = null)
	{
		bool isHaveInternet = (InternetReachabilityVerifier.Instance.status == InternetReachabilityVerifier.Status.NetVerified);

		if (!isHaveInternet)
		{
			// The no-internet modal is shown whatever the game state, and then onFail runs if one
			// was given.
			if (!GameManager.Instance.uiModals.noInternetConnectionModal.activeSelf)
				GameManager.Instance.uiModals.noInternetConnectionModal.SetActive(true);

			if (onFail != null)
				onFail();
		}
		else
		{
			// Hiding the modal waits until GameManager.isGameInit is true, so during start-up a
			// modal that is already open stays open even after the network comes back.
			if (GameManager.isGameInit)
				if (GameManager.Instance.uiModals.noInternetConnectionModal.activeSelf)
					GameManager.Instance.uiModals.noInternetConnectionModal.SetActive(false);

			// While GameManager.isInitialising is true the success callback is dropped rather than
			// run later.
			if (onSuccess != null && GameManager.isInitialising == false)
				onSuccess();
		}
	}

	/// <summary>
	/// Opens the gate connection and waits until its connect callback fires or 10 seconds of frame
	/// time have passed. The coroutine ends the same way in both cases, so callers read
	/// gateResponseCode and connectionError afterwards to learn the outcome.
	/// </summary>
	public IEnumerator Init() {
        // Cleared first so that a failure left over from an earlier Init does not carry into this
        // attempt.
        connectionError = false;
        bool finished = false;
        bool problem = false;
        try
        {

            // The null third argument gives this gate client no close handler, unlike the
            // connector client that Login creates.
            m_PomeloClient = new PomeloClient(GameManager.Instance.gameSettings.BuildServer, 3014, null);
        }
        catch (Exception)
        {
            // The constructor exception is swallowed here, and these flags are the only record of
            // the failure.
            problem = true;
            connectionError = true;

        }
        if (!problem)
        {
            Debug.Log("[NO PROBLEM]");
            // The callback records success only, and setting finished ends the wait loop early.
            m_PomeloClient.Connect(data => {
                gateResponseCode = 200;
                finished = true;
            });

            float timePassedForGateLogin = 0;

            // For example, at 60 frames per second deltaTime is about 0.0167, so with no reply the
            // loop gives up after roughly 600 frames.
            while (!finished && timePassedForGateLogin < timePassedMax)
            {
                timePassedForGateLogin += Time.deltaTime;
                yield return null;
            }
        }
        else
        {
            // When the client could not be built, the coroutine ends at once without waiting.
            yield break;
        }
    }


	/// <summary>
	/// Sends the email and password to the register route and waits frame by frame, with no time
	/// limit, until the reply is stored in response. m_PomeloClient must already exist or the
	/// request call throws.
	/// </summary>
	public IEnumerator CreateNewAccount(string email, string password, Response response) {
		JSONClass message = new JSONClass();
		message.Add("email", email);
		message.Add("password", password);

		bool finished = false;

		// The reply is stored as it arrives, so callers must inspect response to tell success from
		// an error code.
		m_PomeloClient.request("auth.authHandler.register", message, cityResponse => {
			response.Set(cityResponse);
			finished = true;
		});

		while (!finished) {
			yield return null;
		}
	}
	
	/// <summary>
	/// Sends an empty payload on the logOut route. It does not change isLoggedIn or the client;
	/// ManualRelease is the separate step that closes the connection.
	/// </summary>
	public IEnumerator LogOutAccount(Response response) {
		bool finished = false;

		JSONClass cityMessage = new JSONClass();

		m_PomeloClient.request("auth.authHandler.logOut", cityMessage, cityResponse => {
			response.Set(cityResponse);
			finished = true;
		});

		while (!finished) {
			yield return null;
		}
	}
	
	/// <summary>
	/// The account string goes out under the key email, and the reply is stored without checking
	/// it.
	/// </summary>
	public IEnumerator ForgotAccountPassword(string account, Response response) {
		bool finished = false;

		JSONClass cityMessage = new JSONClass();
		cityMessage.Add("email", account);

		m_PomeloClient.request("connector.accountHandler.resetPassword", cityMessage, cityResponse => {
			response.Set(cityResponse);
			finished = true;
		});
		while (!finished) {
			yield return null;
		}
	}

	/// <summary>
	/// Runs the whole sign-in sequence on the client created by Init: gate query, switch to the
	/// connector, collection of push and sign-in data, then the entry request. Each waiting phase
	/// is capped at timePassedMax seconds. On a gate failure or a timeout the coroutine ends
	/// without touching response, so callers should check whether response was filled. Nothing
	/// happens when m_PomeloClient is null.
	/// </summary>
	public IEnumerator Login(Response response, LoginParams loginParams = null) {
		if(m_PomeloClient!= null)
		{
			JSONClass loginMessage = new JSONClass();
			
			string newUid = string.Empty;
			
			// Generates an id for this install once and keeps it in SecurePlayerPrefs, so every
			// later login sends the same newUid. PlayerPrefs.Save then flushes Unity's preference
			// store to disk.
			if (SecurePlayerPrefs.HasKey ("newUid")) {
				newUid = SecurePlayerPrefs.GetString ("newUid");
			} else {
				newUid = Utils.GenerateUniqueCode();
				
				SecurePlayerPrefs.SetString ("newUid", newUid);
				PlayerPrefs.Save();
			}
			
			loginMessage.Add("newUid", newUid);
			// The device, language and version identifiers go into the entry payload. The gate
			// payload below carries its own copy of the ids.
			loginMessage.Add("appsFlyerUid", AppsFlyer.getAppsFlyerId());
			loginMessage.Add("deviceUniqueIdentifier", SystemInfo.deviceUniqueIdentifier.ToString());
			loginMessage.Add("systemLanguage", Application.systemLanguage.ToString());

			loginMessage.Add("clientVersion", LanraVexEnvironment.Instance.LanravexVersionName);
			// These completion flags are read by the wait loop below. fbFinished and gpFinished
			// start true and nothing in this method clears them, so the wait depends on the push
			// token callback and the connector connection.
			bool pomeloFinished = false;
			bool fbFinished = true;
			bool gpFinished = true;
			bool gcmFinished = true;
			bool gateFinished = false;
			fbIsSigningUp = false;
			gpIsSigningUp = false;
			// Out targets for the TryGetValue calls inside the gate callback.
			object host = null;
			object port = null;
			object code = null;

			// The gate payload identifies the build and device so the gate can answer with a
			// connector address.
			JSONClass gateMessage = new JSONClass();
			gateMessage.Add("clientVersion", LanraVexEnvironment.Instance.LanravexVersionName);
			gateMessage.Add("uid", SystemInfo.deviceUniqueIdentifier.ToString());
			gateMessage.Add("newUid", newUid);
			gateMessage.Add("bundleID", Application.identifier);
			gateMessage.Add("platformName", "android");

			// The gate reply decides whether login goes on. A 200 code with host and port moves
			// the session to a new client; any other outcome leaves the flags that make the later
			// checks skip the entry request.
			m_PomeloClient.request("gate.gateHandler.queryEntry", gateMessage, dataFromGate => {
				// A reply without a code returns early with both flags still false, so the wait
				// loop runs to its 10-second limit.
				if (!dataFromGate.TryGetValue("code", out code)) { return; }
				initResponseCode = ConvertJson.ToInt32(dataFromGate ["code"]);

				// A code other than 200 marks the connection phase as finished so the wait ends
				// early. The initResponseCode check further down then skips the entry request.
				if (initResponseCode != 200) {
					pomeloFinished = true;
					gateFinished = true;
					return;
				}

				// A missing host or port also returns early and leaves pomeloFinished false, so
				// the wait times out.
				if (!dataFromGate.TryGetValue("host", out host) || !dataFromGate.TryGetValue("port", out port)) { return; }
				string hostt = ConvertJson.ToString(host) == "localhost" ? "127.0.0.1" : ConvertJson.ToString(host);
				// The gate client is disconnected before the field is replaced with the connector
				// client.
				m_PomeloClient.disconnect(false);
				gateFinished = true;
				// Unlike the gate client, the connector client reports socket closes to
				// GameManager.OnSocketConnectionClosed. From here on every request in this class
				// goes through this client.
				m_PomeloClient = new PomeloClient(hostt, ConvertJson.ToInt32(port), GameManager.Instance.OnSocketConnectionClosed);
				// pomeloFinished is set only when this connection completes, and that is the main
				// thing the wait loop below waits for.
				m_PomeloClient.Connect(data => {
					pomeloFinished = true;
				});

			});

			loginMessage.Add("platformName", "android");
            // Looks up the Batch component on the PushManger object. A missing component is logged
            // and Batch setup is skipped, but login carries on.
            Batch.BatchPlugin batchPlugin = GameManager.Instance.uiScripts.PushManger.GetComponent<Batch.BatchPlugin>();

            if (batchPlugin == null)
            {
                Debug.LogError("Batch Plugin reference missing!");
            }

            
			// Push setup runs before StartPlugin, using the sender id and API key from
			// PushSettings, and only when Batch is switched on there.
			if(PushSettings.Instance.IsActiveBatch && batchPlugin != null)
			{
				batchPlugin.Push.GCMSenderID = PushSettings.Instance.GCMSenderID;

				Config batchConfig = new Config();
				batchConfig.AndroidAPIKey = PushSettings.Instance.BatchActiveKey;
				
				batchPlugin.Push.Setup();
				batchPlugin.StartPlugin(batchConfig);
			}

			// Cleared here so the wait loop also waits for the Firebase token callback.
			gcmFinished = false;
			// The callback adds its fields to loginMessage directly, so they reach the server only
			// if it runs before the entry request is sent. On failure no push fields are added.
			Singleton<FirebaseManager>.Instance.RequestToken((success, token) => {
				gcmFinished = true;
				if (success) {
					loginMessage.Add("pushNotificationId", token);
					loginMessage.Add("isFirebase", new JSONData(true));
				}
			});

			// Picks one sign-in mode, checking Facebook first, then Google Play, then email, then
			// a new account. With null parameters, or none of these set, no loginType is sent. The
			// Facebook branch reads the SDK's current access token, so the user must already be
			// signed in to Facebook.
			if (loginParams != null && loginParams.forceFbSignUp == true) {
				loginMessage.Add("loginType", "facebook");
				loginMessage.Add("loginId", AccessToken.CurrentAccessToken.UserId);
				loginMessage.Add("accessToken", AccessToken.CurrentAccessToken.TokenString);
				loginMessage.Add("windowLocationHref", FBcanvas.windowLocationHref);
			} else if (loginParams != null && loginParams.forceGooglePlay == true) {
				loginMessage.Add("loginType", "googlePlay");
				loginMessage.Add("loginId", loginParams.googleId);
				loginMessage.Add("accessToken", loginParams.accesToken);
			} else if (loginParams != null && loginParams.emailSignIn != null) {
				loginMessage.Add("loginType", "email");
				loginMessage.Add("email", loginParams.emailSignIn.em);
				loginMessage.Add("password", loginParams.emailSignIn.pas);
			} else if (loginParams != null && loginParams.startNewAccount == true) {
				loginMessage.Add("startNewAccount", new JSONData(true));
			}
			float timePassed = 0;
			// Besides the flags and the time limit, the loop also stops if m_PomeloClient becomes
			// null, for example after ManualRelease during login.
			while ((!gcmFinished || !fbFinished || !gpFinished || !pomeloFinished) && timePassed < timePassedMax && m_PomeloClient != null) {
				timePassed += Time.deltaTime;
				yield return null;
			}
			// Added only when both the key and the value are non-empty. This is read after the
			// wait, so a pair set during it is still included.
			if (!string.IsNullOrEmpty(Singleton<FirebaseManager>.Instance.NotificationKey) && !string.IsNullOrEmpty(Singleton<FirebaseManager>.Instance.NotificationValue)) {
				loginMessage.Add(Singleton<FirebaseManager>.Instance.NotificationKey, new JSONData(Singleton<FirebaseManager>.Instance.NotificationValue));
			}
			// For example, with 0.0167-second frames a loop that ran out of time leaves timePassed
			// just over 10, about 10.002, so the coroutine ends here without sending the entry
			// request.
			if (timePassed > timePassedMax || m_PomeloClient == null) {
				yield break;
			}
			// Only a 200 from the gate leads to the entry request. Any other code ends the
			// coroutine with response untouched.
			if (initResponseCode == 200) {
				bool loginFinished = false;
				// The entry reply is stored whatever it contains, and isLoggedIn becomes true as
				// soon as any reply arrives.
				m_PomeloClient.request("connector.entryHandler.entry", loginMessage, dataFromConnector => {
					response.Set(dataFromConnector);
					isLoggedIn = true;
					loginFinished = true;

					// loginType is recomputed only when parameters were given, so a login without
					// parameters keeps the earlier value.
					if (loginParams != null)
						SetLoginType(loginParams);
				});

				float timePass = 0f;

				// The wait for a slow entry reply stops after 10 seconds, but the callback can
				// still fire later and fill response and isLoggedIn.
				while (!loginFinished && timePass < timePassedMax) {
					timePass += Time.deltaTime;
					yield return null;
				}
			}
		}
		yield return null;
	}

	/// <summary>
	/// Maps the parameters to loginType, checking email first, then Facebook, then Google Play.
	/// startNewAccount on its own, or no flags at all, gives None.
	/// </summary>
	private void SetLoginType(LoginParams loginParams)
	{
		if (loginParams.emailSignIn != null)
		{
			loginType = LoginType.Email;
		}
		else if (loginParams.forceFbSignUp == true)
		{
			loginType = LoginType.Facebook;
		}
		else if (loginParams.forceGooglePlay == true)
		{
			loginType = LoginType.Googleplay;
		}
		else
		{
			loginType = LoginType.None;
		}
	}

	/// <summary>
	/// Registers the handler on whichever client is current. Login replaces the client after the
	/// gate step, so handlers added before that stay on the gate client. With no client yet, the
	/// call throws.
	/// </summary>
	public void On(string eventName, Action<JSONNode> action)
	{
		m_PomeloClient.on(eventName, action);
	}

	/// <summary>
	/// Requests the initial game state, adding configMd5 only when it is non-empty. It ends at once
	/// with response untouched when there is no client, and it stops waiting if the client is
	/// released during the request.
	/// </summary>
	public IEnumerator InitGame(Response response, String configMd5 = null) {

			if (m_PomeloClient == null)
			{
				yield break;
			}
			bool finished = false;

			JSONClass cityMessage = new JSONClass();
		if (!String.IsNullOrEmpty(configMd5))
		{
			cityMessage.Add("configMd5", configMd5);
		}

			m_PomeloClient.request("city.cityHandler.initGame", cityMessage, cityResponse => {
				response.Set(cityResponse);
				finished = true;
			});
			// The null check lets ManualRelease end this wait. In that case response is never set.
			while (!finished && m_PomeloClient != null) {
				yield return null;
			}
		
	}

	/// <summary>
	/// Uses the request overload that takes no message. Like InitGame, it ends early without a
	/// client and stops waiting if the client is released.
	/// </summary>
	public IEnumerator PostInitGame(Response response) {

			if (m_PomeloClient == null)
			{
				yield break;
			}
			bool finished = false;

			m_PomeloClient.request("city.cityHandler.postInitGame", cityResponse => {
				response.Set(cityResponse);
				finished = true;
			});
			while (!finished && m_PomeloClient != null) {
				yield return null;
			}
		
	}

	/// <summary>
	/// Both dates are formatted with a literal trailing Z and no time-zone conversion, so startDate
	/// and endDate should already be in UTC for the stamps to be correct. milestone is sent as a
	/// JSON number.
	/// </summary>
	public IEnumerator StartGoogleQuest(Response response, string questId, string eventId, DateTime startDate, DateTime endDate, int milestone) {
		bool finished = false;

		string startUnixTime = startDate.ToString("yyyy-MM-dd'T'HH:mm:ss.fff'Z'");
		string finishUnixTime = endDate.ToString("yyyy-MM-dd'T'HH:mm:ss.fff'Z'");

		JSONClass cityMessage = new JSONClass();
		cityMessage.Add("startAt", startUnixTime);
		cityMessage.Add("finishAt", finishUnixTime);
		cityMessage.Add("milestone", (float)milestone);
		cityMessage.Add("questId", questId);
		cityMessage.Add("eventId", eventId);

		m_PomeloClient.request("city.googleQuestsHandler.start", cityMessage, cityResponse => {
			response.Set(cityResponse);
			finished = true;
		});
		while (!finished) {
			yield return null;
		}
	}

	/// <summary>
	/// Sends only the quest id to the collect route and waits with no time limit.
	/// </summary>
	public IEnumerator ClaimGoogleQuestReward(Response response, string questId) {
		bool finished = false;

		JSONClass cityMessage = new JSONClass();
		cityMessage.Add("questId", questId);

		m_PomeloClient.request("city.googleQuestsHandler.collect", cityMessage, cityResponse => {
			response.Set(cityResponse);
			finished = true;
		});
		while (!finished) {
			yield return null;
		}
	}

	/// <summary>
	/// Sends an empty payload. The list of completed quests comes back in response.
	/// </summary>
	public IEnumerator GetCompletedQuests(Response response) {
		bool finished = false;

		JSONClass cityMessage = new JSONClass();

		m_PomeloClient.request("city.googleQuestsHandler.getCompletedQuests", cityMessage, cityResponse => {
			response.Set(cityResponse);
			finished = true;
		});
		while (!finished) {
			yield return null;
		}
	}
	
	/// <summary>
	/// skip goes out as the string True or False from bool.ToString, while the two step values go
	/// out as numbers.
	/// </summary>
	public IEnumerator LogOnboardingStep(int onboardingStep, int onboardingType, bool skip, Response response) {

		bool finished = false;
		JSONClass message = new JSONClass();

		message.Add("onboardingType", (float)onboardingType);
		message.Add("onboardingStep", (float)onboardingStep);
		message.Add("skip", skip.ToString());
		
		m_PomeloClient.request("city.trackingHandler.onboarding", message, cityResponse => {
			response.Set(cityResponse);
			finished = true;
		});
		while (!finished) {
			yield return null;
		}
	}

	/// <summary>
	/// Sends the tutorial type as a string and the step as a number on the tutorial tracking route.
	/// </summary>
	public IEnumerator LogTutorialStep(int tutorialStep, string tutorialType, Response response)
	{		
		bool finished = false;
	    JSONClass message = new JSONClass();

	    message.Add("type", tutorialType);
	    message.Add("step", (float)tutorialStep);

		m_PomeloClient.request("city.trackingHandler.tutorial", message, cityResponse => {
			response.Set(cityResponse);
			finished = true;
		});
		while (!finished) {
			yield return null;
		}
	}

	/// <summary>
	/// Uses the same route as LogMoreDetailsStorePack with an empty payload; the two calls differ
	/// only by the externalId key.
	/// </summary>
	public IEnumerator LogEnterStore(Response response)
	{		
		bool finished = false;
		JSONClass message = new JSONClass();
		
		m_PomeloClient.request("city.trackingHandler.store", message, cityResponse => {
			response.Set(cityResponse);
			finished = true;
		});
		while (!finished) {
			yield return null;
		}
	}

	/// <summary>
	/// Adds the pack's external id to the shared store tracking route.
	/// </summary>
	public IEnumerator LogMoreDetailsStorePack(Response response, string externalPackId)
	{
		bool finished = false;
		JSONClass message = new JSONClass();
		
		message.Add ("externalId", externalPackId);
		
		m_PomeloClient.request("city.trackingHandler.store", message, cityResponse => {
			response.Set(cityResponse);
			finished = true;
		});
		while (!finished) {
			yield return null;
		}
	}

	/// <summary>
	/// Joins a chat channel by id. The reply to the join goes into response.
	/// </summary>
	public IEnumerator ChatJoinChannel(string channelId, Response response)
	{
		bool finished = false;
		JSONClass message = new JSONClass();
		
		message.Add("channelId", channelId);
		
		m_PomeloClient.request("chat.chatHandler.joinChannel", message, data => {
			response.Set(data);
			finished = true;
		});

		while (!finished) {
			yield return null;
		}
	}

	/// <summary>
	/// Leaves the channel by id on the chat route; the payload has the same shape as
	/// ChatJoinChannel.
	/// </summary>
	public IEnumerator ChatLeaveChannel(string channelId, Response response)
	{
		bool finished = false;
		JSONClass message = new JSONClass();
		
		message.Add("channelId", channelId);
		
		m_PomeloClient.request("chat.chatHandler.leaveChannel", message, data => {
			response.Set(data);
			finished = true;
		});
		
		while (!finished) {
			yield return null;
		}
	}
	
	/// <summary>
	/// Sends the body text as given, together with the channel id.
	/// </summary>
	public IEnumerator ChatSendMessage(string channelId, string body, Response response)
	{
		bool finished = false;
		JSONClass message = new JSONClass();
		
		message.Add("channelId", channelId);
		message.Add("body", body);
		
		m_PomeloClient.request("chat.chatHandler.sendMessage", message, data => {
			response.Set(data);
			finished = true;
		});

		while (!finished) {
			yield return null;
		}
	}

	

	/// <summary>
	/// Reads the pending help requests from Game.Instance when the coroutine first runs, not when
	/// the caller creates it.
	/// </summary>
	public IEnumerator HelpAll(Response response) {
		bool finished = false;
		
		JSONClass message = new JSONClass();
		
		message.Add("helpRequests", Game.Instance.getHelpRequests());
		
		m_PomeloClient.request("city.cityHandler.helpAll", message, cityResponse => {
			response.Set(cityResponse);
			finished = true;
		});
		while (!finished) {
			yield return null;
		}
	}

	/// <summary>
	/// Uses the same route as HelpAll, but the caller chooses which help requests to send.
	/// </summary>
	public IEnumerator HelpUsers(JSONArray users, Response response) {
		bool finished = false;
		
		JSONClass message = new JSONClass();
		
		message.Add("helpRequests", users);
		
		m_PomeloClient.request("city.cityHandler.helpAll", message, cityResponse => {
			response.Set(cityResponse);
			finished = true;
		});
		while (!finished) {
			yield return null;
		}
	}

	/// <summary>
	/// Uses the same route as UseFreeSpeedUp and adds the index under the key slot.
	/// </summary>
	public IEnumerator UseFreeSpeedUpUpgrade(Response response, int index) {
		bool finished = false;
		JSONClass cityMessage = new JSONClass();
		cityMessage.Add("slot", new JSONData(index));

		m_PomeloClient.request("city.cityHandler.useFreeSpeedUp", cityMessage, cityResponse => {
			response.Set(cityResponse);
			finished = true;
		});
		while (!finished) {
			yield return null;
		}
	}

	/// <summary>
	/// Sends an empty payload, so no slot key reaches the route.
	/// </summary>
	public IEnumerator UseFreeSpeedUp(Response response) {
		bool finished = false;
		JSONClass cityMessage = new JSONClass();

		m_PomeloClient.request("city.cityHandler.useFreeSpeedUp", cityMessage, cityResponse => {
			response.Set(cityResponse);
			finished = true;
		});
		while (!finished) {
			yield return null;
		}
	}
	
	/// <summary>
	/// speedUpType is always sent, as an empty string when the caller gives none.
	/// </summary>
	public IEnumerator SendVideoAdWatchedSuccesseful(Response response, string speedUpType = "") {
        Debug.LogError("video ad>SendVideoAdWatchedSuccesseful. " + speedUpType);
        bool finished = false;
		JSONClass parameters = new JSONClass();
		
		parameters.Add("speedUpType", speedUpType);
		
		m_PomeloClient.request("city.cityHandler.rewardVideoAdd", parameters, cityResponse => {
			response.Set(cityResponse);
			finished = true;
		});
		while (!finished) {
			yield return null;
		}
	}
	
	/// <summary>
	/// Uses the shared useItem route with the item's Id and the march to recall. marchId is a
	/// 64-bit value wrapped in JSONData.
	/// </summary>
	public IEnumerator UseItemMarchRecall(Response response, ItemMarchRecall itemMarchRecall, ulong marchId) {
		
		string route = "city.cityHandler.useItem";
		JSONClass parameters = new JSONClass();
		
		parameters.Add("id", itemMarchRecall.Id);
		parameters.Add("marchId", new JSONData(marchId));
		
		bool finished = false;
		
		m_PomeloClient.request(route, parameters, data => {
			response.Set(data);
			finished = true;		
		});
		
		while (!finished) {
			yield return null;
		}
		
	}

	/// <summary>
	/// Sends the destination as a nested object whose x and y are strings made by float.ToString.
	/// </summary>
	public IEnumerator UseItemTeleport(Response response, string id, Vector2 ToPosition) {

		string route = "city.cityHandler.useItem";
		JSONClass parameters = new JSONClass();
		
		parameters.Add("id", id);
		parameters["destination"]["x"] = ToPosition.x.ToString();
		parameters["destination"]["y"] = ToPosition.y.ToString();

		bool finished = false;
		
		m_PomeloClient.request(route, parameters, data => {
			response.Set(data);
			finished = true;		
		});
		
		while (!finished) {
			yield return null;
		}
		
	}

	/// <summary>
	/// Sends the player's rating choice under the key rated as a plain string.
	/// </summary>
	public IEnumerator TrackRateMyApp(Response response, string option) {
		
		string route = "city.trackingHandler.rateMyApp";
		JSONClass parameters = new JSONClass();
		
		parameters.Add("rated", option);
		
		bool finished = false;
		
		m_PomeloClient.request(route, parameters, data => {
			response.Set(data);
			finished = true;
		});
		
		while (!finished) {
			yield return null;
		}
	}
	
	/// <summary>
	/// Builds the useItem payload from the item's runtime type. Speed-up items take their type
	/// string from timer, march speed-ups need a MarchTimer and add its MarchID, and name-change
	/// items send info as the new name. For example, an ItemMarchSpeedUp with a MarchTimer whose
	/// MarchID is 42 sends speedUpType marchSpeedUp and marchId 42; with any other timer both keys
	/// are left out.
	/// </summary>
	public IEnumerator UseItem(Response response, Item item, uint amount, QueueTimer timer = null, bool getAndUse = false, object info = null) {
		string speedUpType = string.Empty;
		ulong marchId = 0;
		
		// An ItemSpeedUp with no timer sends no speedUpType.
		if (item is ItemSpeedUp) {
			if (timer != null) {
				speedUpType = timer.GetStringType();
			}
		}
		else if (item is ItemMarchSpeedUp) {
			if (timer != null && timer is MarchTimer) {
				speedUpType = "marchSpeedUp";
				marchId = (timer as MarchTimer).MarchID;
			}
		}
		
		string route = "city.cityHandler.useItem";
		JSONClass parameters = new JSONClass();
		
		parameters.Add("id", new JSONData(item.Id));
		parameters.Add("amount", (float)amount);
		
		if (!string.IsNullOrEmpty(speedUpType)) {
			parameters.Add("speedUpType", speedUpType);
		}
		
		// marchId stays 0 unless the MarchTimer branch ran, and 0 means the key is left out.
		if (marchId != 0ul) {
			parameters.Add("marchId", new JSONData(marchId));
		}
		
		// info must not be null for name-change items, because ToString is called on it.
		if (item is ItemChangeName) {
			parameters.Add("name", new JSONData(info.ToString()));
		}
		
		// Adds spendGold as true only when getAndUse is set; otherwise the key is absent.
		if (getAndUse) {
			parameters.Add("spendGold", new JSONData(true));
		}
		
		bool finished = false;
		
		m_PomeloClient.request(route, parameters, data => {
			response.Set(data);
			finished = true;
		});
		
		while (!finished) {
			yield return null;
		}
	}
	
	/// <summary>
	/// Packs two lists of (item id, amount) pairs. An empty array leaves its key out, and a null
	/// array throws when its Length is read. For example, useItems {(3, 10)} with an empty buyItems
	/// sends items [{id 3, amount 10}] and no buyItems key.
	/// </summary>
	public IEnumerator PurchaseUseResourceItems(Response response, KeyValuePair<int, uint>[] useItems, KeyValuePair<int, uint>[] buyItems) {
		
		string route = "city.cityHandler.useItems";
		JSONClass parameters = new JSONClass();
		
		if (useItems.Length > 0) {
			
			JSONArray useItemsArray = new JSONArray();
			
			foreach(KeyValuePair<int, uint> useItem in useItems) {
				JSONClass itemObj = new JSONClass();
				itemObj.Add("id", (float)useItem.Key);
				itemObj.Add("amount", (float)useItem.Value);
				useItemsArray.Add(itemObj);
			}
			
			parameters.Add("items", useItemsArray);
		}
		
		if (buyItems.Length > 0) {
			
			JSONArray buyItemsArray = new JSONArray();
			
			foreach(KeyValuePair<int, uint> buyItem in buyItems) {
				JSONClass itemObj = new JSONClass();
				itemObj.Add("id", (float)buyItem.Key);
				itemObj.Add("amount", (float)buyItem.Value);
				buyItemsArray.Add(itemObj);
			}
			
			parameters.Add("buyItems", buyItemsArray);
		}
		
		bool finished = false;
		
		m_PomeloClient.request(route, parameters, data => {
			response.Set(data);
			finished = true;		
		});
		
		while (!finished) {
			yield return null;
		}
	}
	
	/// <summary>
	/// Buys from the default store, since no store key is sent. PurchaseAllianceStoreItem uses the
	/// same route with store set to alliance.
	/// </summary>
	public IEnumerator PurchaseItem(Response response, string id, uint amount) {
		
		string route = "city.storeItemsHandler.purchaseItem";
		JSONClass parameters = new JSONClass();
		
		parameters.Add("id", id);
		parameters.Add("amount", (float)amount);
		
		bool finished = false;
		
		m_PomeloClient.request(route, parameters, data => {
			response.Set(data);
			finished = true;
		});
		
		while (!finished) {
			yield return null;
		}
	}
	
    /// <summary>
    /// position is wrapped as a JSON string, while id and price are wrapped as integers.
    /// </summary>
    public IEnumerator PurchaseBlackMarketItem(Response response, int id, int price, string position) {

        string route = "city.blackMarketHandler.purchaseItem";
        JSONClass parameters = new JSONClass();

        parameters.Add("itemId", new JSONData(id));
        parameters.Add("price", new JSONData(price));
        parameters.Add("position", new JSONData(position));

        bool finished = false;

        m_PomeloClient.request(route, parameters, data => {
            response.Set(data);
            finished = true;
        });

        while (!finished) {
            yield return null;
        }
    }

    /// <summary>
    /// Sends the count as an integer on the black market refresh route.
    /// </summary>
    public IEnumerator RefreshBlackMarketItem(Response response, int count) {

        string route = "city.blackMarketHandler.refresh";
        JSONClass parameters = new JSONClass();

        parameters.Add("count", new JSONData(count));

        bool finished = false;

        m_PomeloClient.request(route, parameters, data => {
            response.Set(data);
            finished = true;

        });

        while (!finished) {
            yield return null;
        }
    }

    /// <summary>
    /// Sends an empty payload on the black market init route.
    /// </summary>
    public IEnumerator RequestNewBlackMarketItem(Response response) {

        string route = "city.blackMarketHandler.init";
        JSONClass parameters = new JSONClass();

        bool finished = false;

        m_PomeloClient.request(route, parameters, data => {
            response.Set(data);
            finished = true;

        });

        while (!finished) {
            yield return null;
        }
    }
	
	/// <summary>
	/// Same payload as PurchaseItem plus store alliance, which routes the purchase to the alliance
	/// store.
	/// </summary>
	public IEnumerator PurchaseAllianceStoreItem(Response response, string id, uint amount) {
		
		string route = "city.storeItemsHandler.purchaseItem";
		JSONClass parameters = new JSONClass();
		
		parameters.Add("id", id);
		parameters.Add("amount", (float)amount);
		parameters.Add("store", "alliance");
		
		bool finished = false;
		
		m_PomeloClient.request(route, parameters, data => {
			response.Set(data);
			finished = true;		
		});
		
		while (!finished) {
			yield return null;
		}
	}
	
	/// <summary>
	/// Sends the help type string on the requestHelp route.
	/// </summary>
	public IEnumerator RequestHelp(string type, Response response) {
		
		string route = "city.cityHandler.requestHelp";
		JSONClass parameters = new JSONClass();
		
		parameters.Add("type", type);
		
		bool finished = false;
		
		m_PomeloClient.request(route, parameters, data => {
			response.Set(data);
			finished = true;
		});
		
		while (!finished) {
			yield return null;
		}
	}
	
	/// <summary>
	/// skillPoints is nested as an object under skills, not turned into a string the way StartHeal
	/// does with troops.
	/// </summary>
	public IEnumerator AddSkillPoints(JSONClass skillPoints, Response response) {
		
		string route = "city.cityHandler.useHeroSkillPoints";
		JSONClass parameters = new JSONClass();
		
		parameters.Add("skills", skillPoints);
		
		bool finished = false;
		
		m_PomeloClient.request(route, parameters, data => {
			response.Set(data);
			finished = true;
		});
		
		while (!finished) {
			yield return null;
		}
	}
	
	/// <summary>
	/// Collects a city quest reward by quest id. The collect and start routes below all share this
	/// single-key payload.
	/// </summary>
	public IEnumerator CollectCityQuest(int questId, Response response) {
		
		string route = "city.cityHandler.collectQuest";
		JSONClass parameters = new JSONClass();
		
		parameters.Add("questId", (float)questId);
		
		bool finished = false;
		
		m_PomeloClient.request(route, parameters, data => {
			response.Set(data);
			finished = true;
		});
		
		while (!finished) {
			yield return null;
		}
	}

	/// <summary>
	/// Uses the daily variant of the collect route.
	/// </summary>
	public IEnumerator CollectDailyQuest(int questId, Response response) {
		
		string route = "city.cityHandler.collectDailyQuest";
		JSONClass parameters = new JSONClass();
		
		parameters.Add("questId", (float)questId);
		
		bool finished = false;
		
		m_PomeloClient.request(route, parameters, data => {
			response.Set(data);
			finished = true;
		});
		
		while (!finished) {
			yield return null;
		}
	}

	/// <summary>
	/// Starts a daily quest by id.
	/// </summary>
	public IEnumerator StartDailyQuest(int questId, Response response) {
		
		string route = "city.cityHandler.startDailyQuest";
		JSONClass parameters = new JSONClass();
		
		parameters.Add("questId", (float)questId);
		
		bool finished = false;
		
		m_PomeloClient.request(route, parameters, data => {
			response.Set(data);
			finished = true;
		});
		
		while (!finished) {
			yield return null;
		}
	}
	
	/// <summary>
	/// Collects an alliance quest reward by id.
	/// </summary>
	public IEnumerator CollectAllianceQuest(int questId, Response response) {
		
		string route = "city.cityHandler.collectAllianceQuest";
		JSONClass parameters = new JSONClass();
		
		parameters.Add("questId", (float)questId);
		
		bool finished = false;
		
		m_PomeloClient.request(route, parameters, data => {
			response.Set(data);
			finished = true;
		});
		
		while (!finished) {
			yield return null;
		}
	}

	/// <summary>
	/// Starts an alliance quest, with the route written inline rather than in a local variable.
	/// </summary>
	public IEnumerator StartAllianceQuest(int questId, Response response) {
		
		JSONClass parameters = new JSONClass();
		
		parameters.Add("questId", (float)questId);
		
		bool finished = false;
		
		m_PomeloClient.request("city.cityHandler.startAllianceQuest", parameters, data => {
			response.Set(data);
			finished = true;
		});
		
		while (!finished) {
			yield return null;
		}
	}

	/// <summary>
	/// Collects a VIP quest reward by id.
	/// </summary>
	public IEnumerator CollectVipQuest(int questId, Response response) {
		
		string route = "city.cityHandler.collectVipQuest";
		JSONClass parameters = new JSONClass();
		
		parameters.Add("questId", (float)questId);
		
		bool finished = false;
		
		m_PomeloClient.request(route, parameters, data => {
			response.Set(data);
			finished = true;
		});
		
		while (!finished) {
			yield return null;
		}
	}

	/// <summary>
	/// Starts a VIP quest by id.
	/// </summary>
	public IEnumerator StartVipQuest(int questId, Response response) {
		
		string route = "city.cityHandler.startVipQuest";
		JSONClass parameters = new JSONClass();
		
		parameters.Add("questId", (float)questId);
		
		bool finished = false;
		
		m_PomeloClient.request(route, parameters, data => {
			response.Set(data);
			finished = true;
		});
		
		while (!finished) {
			yield return null;
		}
	}

	/// <summary>
	/// Dismisses a city quest through the skipQuest route.
	/// </summary>
	public IEnumerator DismissCityQuest(int questId, Response response) {
		
		string route = "city.cityHandler.skipQuest";
		JSONClass parameters = new JSONClass();
		
		parameters.Add("questId", (float)questId);
		
		bool finished = false;
		
		m_PomeloClient.request(route, parameters, data => {
			response.Set(data);
			finished = true;
		});
		
		while (!finished) {
			yield return null;
		}
	}
	
	/// <summary>
	/// Sends the avatar type as an integer under avatarId.
	/// </summary>
	public IEnumerator ChangePlayerAvatar(int avatarType, Response response) {
		
		string route = "city.cityHandler.changePlayerAvatar";
		JSONClass parameters = new JSONClass();
		
		parameters.Add("avatarId", new JSONData(avatarType));
		
		bool finished = false;
		
		m_PomeloClient.request(route, parameters, data => {
			response.Set(data);
			finished = true;
		});
		
		while (!finished) {
			yield return null;
		}
	}
	
	/// <summary>
	/// Sends the chosen side as an integer on the setSide route.
	/// </summary>
	public IEnumerator SetPlayerSide(int side, Response response) {
		
		JSONClass parameters = new JSONClass();
		
		parameters.Add("side", new JSONData(side));
		
		bool finished = false;
		
		m_PomeloClient.request("city.cityHandler.setSide", parameters, data => {
			response.Set(data);
			finished = true;
		});
		
		while (!finished) {
			yield return null;
		}
	}
	
	/// <summary>
	/// Each flag is added only when true, so a plain collect sends an empty payload.
	/// </summary>
	public IEnumerator CollectDailyReward(Response response, bool videoAd = false, bool facebookLike = false, bool autoClose = false) {
		
		string route = "city.cityHandler.collectDailyBonus";
		JSONClass parameters = new JSONClass();
		
		if (videoAd) {
			parameters.Add("videoAd", new JSONData(videoAd));
		}
		
		if (facebookLike) {
			parameters.Add("facebookLike", new JSONData(facebookLike));
		}
		
		if (autoClose) {
			parameters.Add("autoClose", new JSONData(autoClose));
		}
		
		bool finished = false;
		
		m_PomeloClient.request(route, parameters, data => {
			response.Set(data);
			finished = true;
		});
		
		while (!finished) {
			yield return null;
		}
	}
	
	/// <summary>
	/// tier, type and amount are sent as ulong JSONData values rather than as floats.
	/// </summary>
	public IEnumerator Train(uint tier, uint type, uint amount, Response response) {
		
		string route = "city.cityHandler.startTrain";
		JSONClass parameters = new JSONClass();
		
		parameters.Add("tier", new JSONData((ulong)tier));
		parameters.Add("type", new JSONData((ulong)type));
		parameters.Add("amount", new JSONData((ulong)amount));
		
		bool finished = false;
		
		m_PomeloClient.request(route, parameters, data => {
			response.Set(data);
			finished = true;
		});
		
		while (!finished) {
			yield return null;
		}
	}
	
	/// <summary>
	/// Starts a building through the startUpgrade route with tile, type and index sent as slot. It
	/// stops waiting if the client is released.
	/// </summary>
	public IEnumerator CreateBuilding(Response response, int tileId, int buildingTypeId
	                                  ,int index) {
		
		bool finished = false;
		
		JSONClass cityMessage = new JSONClass();

		cityMessage.Add("tile_id", new JSONData(tileId));
		cityMessage.Add("type_id", new JSONData(buildingTypeId));
		cityMessage.Add("slot", new JSONData(index));
		m_PomeloClient.request("city.cityHandler.startUpgrade", cityMessage, cityResponse => {
			response.Set(cityResponse);
			finished = true;
		});
		while (!finished && m_PomeloClient != null) {
			yield return null;
		}
	}
	
	/// <summary>
	/// Sends tile, type, level and realTime as integers. Like CreateBuilding, it stops waiting when
	/// the client becomes null.
	/// </summary>
	public IEnumerator InstantBuild(Response response, int tileId, int buildingTypeId, int level, int realTime) {
		
		bool finished = false;
		
		JSONClass cityMessage = new JSONClass();
		
		cityMessage.Add("tile_id", new JSONData(tileId));
		cityMessage.Add("type_id", new JSONData(buildingTypeId));
		cityMessage.Add("level", new JSONData(level));
		cityMessage.Add("realTime", new JSONData(realTime));
		m_PomeloClient.request("city.cityHandler.instantBuild", cityMessage, cityResponse => {
			response.Set(cityResponse);
			finished = true;
		});
		while (!finished && m_PomeloClient != null) {
			yield return null;
		}
	}
	
	/// <summary>
	/// Sends the tile id as a number on the instantDemolish route.
	/// </summary>
	public IEnumerator InstantDemolish(int tileId, Response response){
		 
		string route = "city.cityHandler.instantDemolish";
		JSONClass parameters = new JSONClass();
		
		parameters.Add("tileId", (float)tileId);
		
		bool finished = false;
		
		m_PomeloClient.request(route, parameters, data => {
			response.Set(data);
			finished = true;
		});
		
		while (!finished) {
			yield return null;
		}
	}

	/// <summary>
	/// Unlike most methods here, this waits in 0.1-second steps with WaitForSeconds and gives up
	/// after about 6 seconds, so response may still be empty when it ends. For example, with no
	/// reply time reaches 6 after about 60 steps.
	/// </summary>
	public IEnumerator UnsubscribeOnMapZone(JSONArray array, Response response, bool isLastUnsubscribe = false) {

		string route = "map.mapHandler.unSubscribe";
		JSONClass parameters = new JSONClass();
		
		parameters.Add("zones", array);

		// The lastUnsubscribe flag is added only when requested.
		if (isLastUnsubscribe)
		{
			parameters.Add("lastUnsubscribe", new JSONData(true));
			Debug.Log("map-------lu");

		}
		
		bool finished = false;
		
		m_PomeloClient.request(route, parameters, data => {
			
			response.Set(data);
			finished = true;
			
		});

		float time = 0;

		while (!finished && time < 6) {
			time += 0.1f;
			yield return new WaitForSeconds(0.1f);
		}
	}

	/// <summary>
	/// Mirrors UnsubscribeOnMapZone: the same zone array shape and the same 6-second wait in
	/// 0.1-second steps.
	/// </summary>
	public IEnumerator SubscribeOnMapZone(JSONArray array, Response response, bool isFirstSubscribe = false) {
		
		string route = "map.mapHandler.subscribe";
		JSONClass parameters = new JSONClass();

		parameters.Add("zones", array);

		// firstSubscribe is sent only for the first subscription.
		if(isFirstSubscribe)
		{
			parameters.Add("firstSubscribe", new JSONData(true));
			Debug.Log("map-------fs");
		}

		bool finished = false;

		m_PomeloClient.request(route, parameters, data => {
			
			response.Set(data);
			finished = true;
			
		});

		float time = 0;

		while (!finished && time < 6) {
			time += 0.1f;
			yield return new WaitForSeconds(0.1f);
		}
	}

	
	/// <summary>
	/// Recalls a gathering march by its 64-bit id through the goHome route.
	/// </summary>
	public IEnumerator StartGatheringRecall(ulong gatheringId, Response response){
		
		string route = "city.cityHandler.goHome";
		JSONClass parameters = new JSONClass();
		
		parameters.Add("gatheringId", new JSONData(gatheringId));
		
		bool finished = false;
		
		m_PomeloClient.request(route, parameters, data => {
			response.Set(data);
			finished = true;
		});
		
		while (!finished) {
			yield return null;
		}
	}
	
	/// <summary>
	/// The caller's JSON is the whole payload, so it must already hold every field the route needs.
	/// </summary>
	public IEnumerator StartMarch(JSONClass marchJson, Response response){
		
		string route = "city.cityHandler.startMarch";

		bool finished = false;
		
		m_PomeloClient.request(route, marchJson, data => {
			response.Set(data);
			finished = true;
		});
		
		while (!finished) {
			yield return null;
		}
	}
	
	/// <summary>
	/// The settings node is nested under pushNotificationSettings as it was given.
	/// </summary>
	public IEnumerator ChangePushNotificationSettings(Response response, JSONNode pushSettings)
	{
		bool finished = false;
		JSONClass parameters = new JSONClass();
		
		parameters.Add("pushNotificationSettings", pushSettings);
		
		m_PomeloClient.request("city.cityHandler.changePushNotificationSettings", parameters, pushSettingsResponse => {
			response.Set(pushSettingsResponse);
			finished = true;
		});
		while (!finished) {
			
			yield return null;
		}
	}
	
	/// <summary>
	/// Sends an empty payload on releaseReinforcements.
	/// </summary>
	public IEnumerator SendReinforcementsHome(Response response){
		
		string route = "city.cityHandler.releaseReinforcements";
		JSONClass parameters = new JSONClass();

		bool finished = false;
		
		m_PomeloClient.request(route, parameters, data => {
			response.Set(data);
			finished = true;
		});
		
		while (!finished) {
			yield return null;
		}
	}
	
	/// <summary>
	/// Sends the target coordinates as numbers and returns the embassy information in response.
	/// </summary>
	public IEnumerator CheckTargetEmbassy(uint x, uint y, Response response){
		
		string route = "city.cityHandler.getTargetEmbassy";
		JSONClass parameters = new JSONClass();

		parameters.Add("x", (float)x);
		parameters.Add("y", (float)y);
		
		bool finished = false;
		
		m_PomeloClient.request(route, parameters, data => {
			response.Set(data);
			finished = true;
		});
		
		while (!finished) {
			yield return null;
		}
	}
	
	/// <summary>
	/// For example, playerID 17 sends playerId 17, while a playerID of 0 or less sends kingdomId
	/// instead, which is 0 unless the caller gives one.
	/// </summary>
	public IEnumerator RecallReinforcements(int playerID, Response response, int kingdomId = 0) {
		string route = "city.cityHandler.recallReinforcements";
		JSONClass parameters = new JSONClass();

		if (playerID > 0) {
			parameters.Add("playerId", (float)playerID);
		}
		else {
			parameters.Add("kingdomId", (float)kingdomId);
		}
		
		bool finished = false;
		
		m_PomeloClient.request(route, parameters, data => {
			response.Set(data);
			finished = true;
		});
		
		while (!finished) {
			yield return null;
		}
	}
	
	/// <summary>
	/// Like StartMarch, the caller's JSON is sent as the whole payload.
	/// </summary>
	public IEnumerator StartRally(JSONClass marchJson, Response response){
		
		string route = "city.cityHandler.startRally";
		
		bool finished = false;
		
		m_PomeloClient.request(route, marchJson, data => {
			response.Set(data);
			finished = true;
		});
		
		while (!finished) {
			yield return null;
		}
	}
	
	/// <summary>
	/// Sends an empty payload on cancelRally.
	/// </summary>
	public IEnumerator CancelStartRally(Response response){
		
		string route = "city.cityHandler.cancelRally";
		JSONClass parameters = new JSONClass();
		
		bool finished = false;
		
		m_PomeloClient.request(route, parameters, data => {
			response.Set(data);
			finished = true;
		});
		
		while (!finished) {
			yield return null;
		}
	}
	
	/// <summary>
	/// Sends the knight id as a number on hireKnight.
	/// </summary>
	public IEnumerator HireKnight(uint knightID, Response response){
		
		string route = "city.cityHandler.hireKnight";
		JSONClass parameters = new JSONClass();
		
		parameters.Add("knightId", (float)knightID);
		
		bool finished = false;
		
		m_PomeloClient.request(route, parameters, data => {
			response.Set(data);
			finished = true;
		});
		
		while (!finished) {
			yield return null;
		}
	}
	
	/// <summary>
	/// Fetches the leaders of all leaderboards with an empty payload.
	/// </summary>
	public IEnumerator RequestLeaderboardsLeaders(Response response) {
		
		string route = "city.leaderboardHandler.getLeaderboards";
		JSONClass parameters = new JSONClass();
		
		bool finished = false;
		
		m_PomeloClient.request(route, parameters, data => {
			response.Set(data);
			finished = true;
		});
		
		while (!finished) {
			yield return null;
		}
	}
	
	/// <summary>
	/// The ranking requests below each send an empty payload on their own leaderboard route.
	/// </summary>
	public IEnumerator RequestPlayersByPower(Response response) {
		
		string route = "city.leaderboardHandler.getPlayersByPower";
		JSONClass parameters = new JSONClass();
		
		bool finished = false;
		
		m_PomeloClient.request(route, parameters, data => {
			response.Set(data);
			finished = true;
		});
		
		while (!finished) {
			yield return null;
		}
	}
	
	/// <summary>
	/// Fetches a single leaderboard, selected by name under the key type.
	/// </summary>
	public IEnumerator RequestLeaderboard(string name, Response response) {
		
		string route = "city.leaderboardHandler.getLeaderboard";
		JSONClass parameters = new JSONClass();
		
		parameters.Add("type", name);
		
		bool finished = false;
		
		m_PomeloClient.request(route, parameters, data => {
			response.Set(data);
			finished = true;
		});
		
		while (!finished) {
			yield return null;
		}
	}
	
	/// <summary>
	/// Fetches the alliance power ranking.
	/// </summary>
	public IEnumerator RequestAlliancesByPower(Response response) {
		
		string route = "city.leaderboardHandler.getAlliancesByPower";
		JSONClass parameters = new JSONClass();
		
		bool finished = false;
		
		m_PomeloClient.request(route, parameters, data => {
			response.Set(data);
			finished = true;
		});
		
		while (!finished) {
			yield return null;
		}
	}
	
	/// <summary>
	/// Fetches the player ranking by resources gathered.
	/// </summary>
	public IEnumerator RequestPlayersByResourcesGathered(Response response) {
		
		string route = "city.leaderboardHandler.getPlayersByResourcesGathered";
		JSONClass parameters = new JSONClass();
		
		bool finished = false;
		
		m_PomeloClient.request(route, parameters, data => {
			response.Set(data);
			finished = true;
		});
		
		while (!finished) {
			yield return null;
		}
	}
	
	/// <summary>
	/// Fetches the alliance ranking by resources gathered.
	/// </summary>
	public IEnumerator RequestAlliancesByResourcesGathered(Response response) {
		
		string route = "city.leaderboardHandler.getAlliancesByResourcesGathered";
		JSONClass parameters = new JSONClass();
		
		bool finished = false;
		
		m_PomeloClient.request(route, parameters, data => {
			response.Set(data);
			finished = true;
		});
		
		while (!finished) {
			yield return null;
		}
	}
	
	/// <summary>
	/// Fetches the player ranking by troops killed.
	/// </summary>
	public IEnumerator RequestPlayersByTroopsKilled(Response response) {
		
		string route = "city.leaderboardHandler.getPlayersByTroopsKilled";
		JSONClass parameters = new JSONClass();
		
		bool finished = false;
		
		m_PomeloClient.request(route, parameters, data => {
			response.Set(data);
			finished = true;
		});
		
		while (!finished) {
			yield return null;
		}
	}
	
	/// <summary>
	/// Fetches the alliance ranking by troops killed.
	/// </summary>
	public IEnumerator RequestAlliancesByTroopsKilled(Response response) {
		
		string route = "city.leaderboardHandler.getAlliancesByTroopsKilled";
		JSONClass parameters = new JSONClass();
		
		bool finished = false;
		
		m_PomeloClient.request(route, parameters, data => {
			response.Set(data);
			finished = true;
		});
		
		while (!finished) {
			yield return null;
		}
	}
	
	/// <summary>
	/// Marks a conversation as read by its id.
	/// </summary>
	public IEnumerator ReadConversation(int conversationId, Response response) {
		
		string route = "city.messagesHandler.readConversation";
		JSONClass parameters = new JSONClass();
		
		parameters.Add("conversationId", (float)conversationId);
		
		bool finished = false;
		
		m_PomeloClient.request(route, parameters, data => {
			response.Set(data);
			finished = true;
		});
		
		while (!finished) {
			yield return null;
		}
	}

	/// <summary>
	/// Marks a system message as read by its id.
	/// </summary>
	public IEnumerator ReadSystemMessage(int messageId, Response response) {
		
		string route = "city.messagesHandler.readSystemMessage";
		JSONClass parameters = new JSONClass();
		
		parameters.Add("messageId", (float)messageId);
		
		bool finished = false;
		
		m_PomeloClient.request(route, parameters, data => {
			response.Set(data);
			finished = true;
		});
		
		while (!finished) {
			yield return null;
		}
	}
	
	/// <summary>
	/// recipientId is wrapped as an integer, and subject and body are sent as given.
	/// </summary>
	public IEnumerator StartConversation(int recipientId, string subject, string body, Response response) {
		
		string route = "city.messagesHandler.startConversation";
		JSONClass parameters = new JSONClass();
		
		parameters.Add("recipientId", new JSONData(recipientId));
		parameters.Add("subject", subject);
		parameters.Add("body", body);
		
		bool finished = false;
		
		m_PomeloClient.request(route, parameters, data => {
			response.Set(data);
			finished = true;
		});
		
		while (!finished) {
			yield return null;
		}
	}

	/// <summary>
	/// This route takes conversation_id with an underscore, unlike the conversationId key used by
	/// ReadConversation and LeaveConversation.
	/// </summary>
	public IEnumerator ReplyToConversation(int conversationId, string body, Response response) {
		
		string route = "city.messagesHandler.replyToConversation";
		JSONClass parameters = new JSONClass();
		
		parameters.Add("conversation_id", (float)conversationId);
		parameters.Add("body", body);
		
		bool finished = false;
		
		m_PomeloClient.request(route, parameters, data => {
			response.Set(data);
			finished = true;
		});
		
		while (!finished) {
			yield return null;
		}
	}

	/// <summary>
	/// Blocks a user by id on the messages route.
	/// </summary>
	public IEnumerator BlockUser(int userId, Response response) {
		
		string route = "city.messagesHandler.blockUser";
		JSONClass parameters = new JSONClass();
		
		parameters.Add("userId", (float)userId);
		
		bool finished = false;
		
		m_PomeloClient.request(route, parameters, data => {
			response.Set(data);
			finished = true;
		});
		
		while (!finished) {
			yield return null;
		}
	}
	
	/// <summary>
	/// Unblocks a user, using the same payload as BlockUser.
	/// </summary>
	public IEnumerator UnblockUser(int userId, Response response) {
		
		string route = "city.messagesHandler.unblockUser";
		JSONClass parameters = new JSONClass();
		
		parameters.Add("userId", (float)userId);
		
		bool finished = false;
		
		m_PomeloClient.request(route, parameters, data => {
			response.Set(data);
			finished = true;
		});
		
		while (!finished) {
			yield return null;
		}
	}

	/// <summary>
	/// Sends the new alliance's name and acronym.
	/// </summary>
	public IEnumerator CreateAlliance(string allianceName, string allianceAcronym, Response response) {
		
		string route = "city.allianceHandler.createAlliance";
		JSONClass parameters = new JSONClass();
		
		parameters.Add("name", allianceName);
		parameters.Add("acronym", allianceAcronym);
		
		bool finished = false;
		
		m_PomeloClient.request(route, parameters, data => {
			response.Set(data);
			finished = true;
		});
		
		while (!finished) {
			yield return null;
		}
	}

	/// <summary>
	/// Removes a member by id.
	/// </summary>
	public IEnumerator KickAllianceMember(int memberId, Response response) {
		
		string route = "city.allianceHandler.kick";
		JSONClass parameters = new JSONClass();
		
		parameters.Add("memberId", (float)memberId);
		
		bool finished = false;
		
		m_PomeloClient.request(route, parameters, data => {
			response.Set(data);
			finished = true;
		});
		
		while (!finished) {
			yield return null;
		}
	}

	/// <summary>
	/// Sends the member id and the new rank, both as numbers.
	/// </summary>
	public IEnumerator SetAllianceUserRank(int memberId, int newRank, Response response) {
		
		string route = "city.allianceHandler.setUserRank";
		JSONClass parameters = new JSONClass();
		
		parameters.Add("memberId", (float)memberId);
		parameters.Add("newRank", (float)newRank);
		
		bool finished = false;
		
		m_PomeloClient.request(route, parameters, data => {
			response.Set(data);
			finished = true;
		});
		
		while (!finished) {
			yield return null;
		}
	}

	/// <summary>
	/// Sends the status string as given.
	/// </summary>
	public IEnumerator SetAllianceStatus(string status, Response response) {
		
		string route = "city.allianceHandler.setStatus";
		JSONClass parameters = new JSONClass();
		
		parameters.Add("status", status);
		
		bool finished = false;
		
		m_PomeloClient.request(route, parameters, data => {
			response.Set(data);
			finished = true;
		});
		
		while (!finished) {
			yield return null;
		}
	}
	
	/// <summary>
	/// Sends an empty payload on the leave route.
	/// </summary>
	public IEnumerator LeaveAlliance(Response response) {
		
		string route = "city.allianceHandler.leave";
		JSONClass parameters = new JSONClass();
		
		bool finished = false;
		
		m_PomeloClient.request(route, parameters, data => {
			response.Set(data);
			finished = true;
		});
		
		while (!finished) {
			yield return null;
		}
	}
	
	/// <summary>
	/// Checks an acronym before creation; the server's verdict arrives in response.
	/// </summary>
	public IEnumerator CheckAllianceAcronym(string allianceAcronym, Response response) {
		
		string route = "city.allianceHandler.checkAcronym";
		JSONClass parameters = new JSONClass();
		
		parameters.Add("acronym", allianceAcronym);
		
		bool finished = false;
		
		m_PomeloClient.request(route, parameters, data => {
			response.Set(data);
			finished = true;
		});
		
		while (!finished) {
			yield return null;
		}
	}
	
	/// <summary>
	/// Checks an alliance name, with the same pattern as CheckAllianceAcronym.
	/// </summary>
	public IEnumerator CheckAllianceName(string name, Response response) {
		
		string route = "city.allianceHandler.checkName";
		JSONClass parameters = new JSONClass();
		
		parameters.Add("name", name);
		
		bool finished = false;
		
		m_PomeloClient.request(route, parameters, data => {
			response.Set(data);
			finished = true;
		});
		
		while (!finished) {
			yield return null;
		}
	}
	
	/// <summary>
	/// Joins by numeric alliance id. The overload below uses the same route with an acronym
	/// instead.
	/// </summary>
	public IEnumerator RequestJoinAlliance(int id, Response response) {
		
		string route = "city.allianceHandler.join";
		JSONClass parameters = new JSONClass();
		
		parameters.Add("id", (float)id);
		
		bool finished = false;
		
		m_PomeloClient.request(route, parameters, data => {
			response.Set(data);
			finished = true;
		});
		
		while (!finished) {
			yield return null;
		}
	}

	/// <summary>
	/// Joins by acronym under the key allianceAcronym.
	/// </summary>
	public IEnumerator RequestJoinAlliance(string allianceAcronym, Response response) {
		
		string route = "city.allianceHandler.join";
		JSONClass parameters = new JSONClass();
		
		parameters.Add("allianceAcronym", allianceAcronym);
		
		bool finished = false;
		
		m_PomeloClient.request(route, parameters, data => {
			response.Set(data);
			finished = true;
		});
		
		while (!finished) {
			yield return null;
		}
	}

	/// <summary>
	/// Uses the cityHandler route rather than allianceHandler to fetch the player's alliance.
	/// </summary>
	public IEnumerator RequestGetAlliance(Response response) {
		
		string route = "city.cityHandler.getAlliance";
		JSONClass parameters = new JSONClass();
		
		bool finished = false;
		
		m_PomeloClient.request(route, parameters, data => {
			response.Set(data);
			finished = true;
		});
		
		while (!finished) {
			yield return null;
		}
	}
	
	/// <summary>
	/// Fetches the list of alliances that can be joined.
	/// </summary>
	public IEnumerator RequestGetJoinAlliances(Response response) {
		
		string route = "city.cityHandler.getAlliances";
		JSONClass parameters = new JSONClass();
		
		bool finished = false;
		
		m_PomeloClient.request(route, parameters, data => {
			response.Set(data);
			finished = true;
		});
		
		while (!finished) {
			yield return null;
		}
	}
	
	/// <summary>
	/// Searches alliances by name, sent under the key name.
	/// </summary>
	public IEnumerator RequestGetJoinAlliancesByName(string key, Response response) {
		
		string route = "city.allianceHandler.getByName";
		JSONClass parameters = new JSONClass();
		
		parameters.Add("name", key);
		
		bool finished = false;
		
		m_PomeloClient.request(route, parameters, data => {
			response.Set(data);
			finished = true;
		});
		
		while (!finished) {
			yield return null;
		}
	}
	
	/// <summary>
	/// Fetches the member list through the cityHandler route.
	/// </summary>
	public IEnumerator RequestAllianceMembers(Response response) {
		
		string route = "city.cityHandler.getAllianceMembers";
		JSONClass parameters = new JSONClass();
		
		bool finished = false;
		
		m_PomeloClient.request(route, parameters, data => {
			response.Set(data);
			finished = true;
		});
		
		while (!finished) {
			yield return null;
		}
	}

	/// <summary>
	/// Collects one alliance gift by id.
	/// </summary>
	public IEnumerator CollectAllianceGift(uint id, Response response) {
		
		string route = "city.allianceHandler.collectGift";
		JSONClass parameters = new JSONClass();
		
		parameters.Add("id", (float)id);
		
		bool finished = false;
		
		m_PomeloClient.request(route, parameters, data => {
			response.Set(data);
			finished = true;
		});
		
		while (!finished) {
			yield return null;
		}
	}

	/// <summary>
	/// Collects every gift with an empty payload.
	/// </summary>
	public IEnumerator CollectAllAllianceGifts(Response response) {
		
		string route = "city.allianceHandler.collectAllGifts";
		JSONClass parameters = new JSONClass();
		
		bool finished = false;
		
		m_PomeloClient.request(route, parameters, data => {
			response.Set(data);
			finished = true;
		});
		
		while (!finished) {
			yield return null;
		}
	}

	/// <summary>
	/// Clears one gift by id.
	/// </summary>
	public IEnumerator ClearAllianceGift(uint id, Response response) {
		
		string route = "city.allianceHandler.clearGift";
		JSONClass parameters = new JSONClass();
		
		parameters.Add("id", (float)id);
		
		bool finished = false;
		
		m_PomeloClient.request(route, parameters, data => {
			response.Set(data);
			finished = true;
		});
		
		while (!finished) {
			yield return null;
		}
	}

	/// <summary>
	/// Sends an empty payload on the clearExpiredGifts route.
	/// </summary>
	public IEnumerator ClearOpenAndExpiredGifts(Response response) {
		
		string route = "city.allianceHandler.clearExpiredGifts";
		JSONClass parameters = new JSONClass();
		
		bool finished = false;
		
		m_PomeloClient.request(route, parameters, data => {
			response.Set(data);
			finished = true;
		});
		
		while (!finished) {
			yield return null;
		}
	}
	
	/// <summary>
	/// kingdomId is a string here, while AssignWonderTitle takes it as an int.
	/// </summary>
	public IEnumerator RequestGetWonderTitles(string kingdomId, Response response) {
		
		string route = "city.wonderHandler.getTitles";
		JSONClass parameters = new JSONClass();
		
		parameters.Add("kingdomId", kingdomId);
		
		bool finished = false;
		
		m_PomeloClient.request(route, parameters, data => {
			response.Set(data);
			finished = true;
		});
		
		while (!finished) {
			yield return null;
		}
	}

	/// <summary>
	/// The three ids are wrapped as integers.
	/// </summary>
	public IEnumerator AssignWonderTitle(int kingdomId, int userId, int titleId, Response response) {
		
		string route = "city.wonderHandler.assignTitle";
		JSONClass parameters = new JSONClass();
		
		parameters.Add("kingdomId", new JSONData(kingdomId));
		parameters.Add("userId", new JSONData(userId));
		parameters.Add("titleId", new JSONData(titleId));
		
		bool finished = false;
		
		m_PomeloClient.request(route, parameters, data => {
			response.Set(data);
			finished = true;
		});
		
		while (!finished) {
			yield return null;
		}
	}
	
	/// <summary>
	/// Changes the player name through the changePlayerName route.
	/// </summary>
	public IEnumerator SetUserName(string name, Response response) {
		
		string route = "city.cityHandler.changePlayerName";
		JSONClass parameters = new JSONClass();
		
		parameters.Add("name", name);
		
		bool finished = false;
		
		m_PomeloClient.request(route, parameters, data => {
			response.Set(data);
			finished = true;
		});
		
		while (!finished) {
			yield return null;
		}
	}
	
	/// <summary>
	/// Sends an empty payload.
	/// </summary>
	public IEnumerator CollectSecretGift(Response response) {
		
		string route = "city.cityHandler.collectSecretGift";
		JSONClass parameters = new JSONClass();
		
		bool finished = false;
		
		m_PomeloClient.request(route, parameters, data => {
			response.Set(data);
			finished = true;
		});
		
		while (!finished) {
			yield return null;
		}
	}
	
	/// <summary>
	/// troops is turned into a JSON string by ToString instead of being nested, and instant is sent
	/// as a boolean.
	/// </summary>
	public IEnumerator StartHeal(Response response, JSONClass troops, bool instantHeal) {
		bool finished = false;
		
		JSONClass cityMessage = new JSONClass();
		
		cityMessage.Add("troops", troops.ToString());
		cityMessage.Add("instant", new JSONData(instantHeal));
		
		m_PomeloClient.request("city.cityHandler.startHeal", cityMessage, cityResponse => {
			response.Set(cityResponse);
			finished = true;
		});
		while (!finished) {
			yield return null;
		}
	}


	/// <summary>
	/// Leaves a conversation by its id.
	/// </summary>
	public IEnumerator LeaveConversation(int conversationId, Response response) {
		
		bool finished = false;
		
		JSONClass parameters = new JSONClass();
		
		parameters.Add("conversationId", (float)conversationId);

		m_PomeloClient.request("city.messagesHandler.leaveConversation", parameters, reportsResponse => {
			response.Set(reportsResponse);
			finished = true;
		});
		while (!finished) {
			yield return null;
		}
	}


	/// <summary>
	/// Fetches the inbox with an empty payload.
	/// </summary>
	public IEnumerator GetInbox(Response response) {
		bool finished = false;
		
		JSONClass inboxMessage = new JSONClass();
		
		m_PomeloClient.request("city.cityHandler.getInbox", inboxMessage, inboxResponse => {
			response.Set(inboxResponse);
			finished = true;
		});
		while (!finished) {
			yield return null;
		}
	}

	/// <summary>
	/// Deletes the given message ids, with type choosing which message kind they belong to.
	/// </summary>
	public IEnumerator DeleteMessages(JSONArray messageIds, string type, Response response) {
		bool finished = false;
		
		JSONClass message = new JSONClass();

		message.Add("ids", messageIds);
		message.Add("type", type);
		
		m_PomeloClient.request("city.messagesHandler.deleteMessages", message, cityResponse => {
			response.Set(cityResponse);
			finished = true;
		});
		while (!finished) {
			yield return null;
		}
	}

	/// <summary>
	/// Fetches the FAQ content.
	/// </summary>
	public IEnumerator GetFrequentlyAskedQuestions(Response response) {
		bool finished = false;
		
		JSONClass faqMessage = new JSONClass();
		
		m_PomeloClient.request("city.cityHandler.getFaq", faqMessage, faqResponse => {
			response.Set(faqResponse);
			finished = true;
		});
		while (!finished) {
			yield return null;
		}
	}

	/// <summary>
	/// Fetches the player's reports.
	/// </summary>
	public IEnumerator GetReports(Response response) {
		bool finished = false;
		
		JSONClass reportMessage = new JSONClass();
		
		m_PomeloClient.request("city.cityHandler.getReports", reportMessage, reportsResponse => {
			response.Set(reportsResponse);
			finished = true;
		});
		while (!finished) {
			yield return null;
		}
	}
	
	/// <summary>
	/// Marks a report as read, with its id wrapped as an integer.
	/// </summary>
	public IEnumerator ReadReport(int reportId, Response response) {
		
		string route = "city.messagesHandler.readReport";
		JSONClass parameters = new JSONClass();
		
		parameters.Add("reportId", new JSONData(reportId));

		bool finished = false;
		
		m_PomeloClient.request(route, parameters, data => {
			response.Set(data);
			finished = true;

		});
		
		while (!finished) {
			yield return null;
		}
	}
	
	/// <summary>
	/// Splits a display price into number and currency before validation, then sends both with the
	/// payment id.
	/// </summary>
	public IEnumerator ValidateFacebookTransaction(string paymentId, string productPrice, Response response) {

		string route = "city.paymentsHandler.validateTransaction";
		JSONClass parameters = new JSONClass();

		parameters.Add("paymentId", paymentId);

		// For example, $4.99 gives price 4.99. The second replace removes digits and dots, leaving
		// $ for the currency, which then passes through ApplyRTLfix.
		string price = Regex.Replace(productPrice, "[^0-9.]", string.Empty).Trim();
		string currency = LocalizationManager.ApplyRTLfix(Regex.Replace(productPrice, "[0-9.]", string.Empty).Trim());

		parameters.Add("price", price);
		parameters.Add("currencyCode", currency);

		bool finished = false;

		m_PomeloClient.request(route, parameters, data => {
			response.Set(data);
			finished = true;
		});

		while (!finished) {
			yield return null;
		}
	}
	
	/// <summary>
	/// Sends the purchase data and signature, a price and currency split the same way as in the
	/// Facebook variant, and the product id, all on the shared validation route.
	/// </summary>
	public IEnumerator ValidateAndroidTransaction(string purchaseData, string signature, string productPrice, string productId, Response response) {

		string route = "city.paymentsHandler.validateTransaction";
		JSONClass parameters = new JSONClass();
		
		parameters.Add("purchaseData", purchaseData);
		parameters.Add("signature", signature);
		
		string price = Regex.Replace(productPrice, "[^0-9.]", string.Empty).Trim();
		string currency = LocalizationManager.ApplyRTLfix(Regex.Replace(productPrice, "[0-9.]", string.Empty).Trim());
		
		parameters.Add("price", price);
		parameters.Add("currencyCode", currency);
		
		parameters.Add("productId", productId);
		
		bool finished = false;
		
		m_PomeloClient.request(route, parameters, data => {
			response.Set(data);
			finished = true;
		});
		
		while (!finished) {
			yield return null;
		}
	}
	
	/// <summary>
	/// Only the price is stripped to digits and dots. The currency code comes from the caller
	/// unchanged.
	/// </summary>
	public IEnumerator ValidateIOSTransaction(string receipt, string productPrice, string currencyCode, string productId, Response response) {
		
		string route = "city.paymentsHandler.validateTransaction";
		JSONClass parameters = new JSONClass();

		parameters.Add("receipt", receipt);
		
		string price = Regex.Replace(productPrice, "[^0-9.]", string.Empty).Trim();
		
		parameters.Add("price", price);
		parameters.Add("currencyCode", currencyCode);		
		parameters.Add("productId", productId);
		
		bool finished = false;
		
		m_PomeloClient.request(route, parameters, data => {
			response.Set(data);
			finished = true;
		});
		
		while (!finished) {
			yield return null;
		}
	}

	/// <summary>
	/// Links a Facebook account by user id and access token.
	/// </summary>
	public IEnumerator LinkFacebookAccount(Response response, string facebookUserId, string facebookAccessToken) {
		
		string route = "city.facebookHandler.connect";
		JSONClass parameters = new JSONClass();
		
		parameters.Add("facebookUserId", facebookUserId);
		parameters.Add("facebookAccessToken", facebookAccessToken);
		
		bool finished = false;
		
		m_PomeloClient.request(route, parameters, data => {
			response.Set(data);
			finished = true;
		});
		
		while (!finished) {
			yield return null;
		}
	}
	
	/// <summary>
	/// Sends an empty payload to unlink Facebook.
	/// </summary>
	public IEnumerator DisconnectFacebookAccount(Response response) {
		
		string route = "city.facebookHandler.disconnect";
		JSONClass parameters = new JSONClass();
		
		bool finished = false;
		
		m_PomeloClient.request(route, parameters, data => {
			response.Set(data);
			finished = true;
		});
		
		while (!finished) {
			yield return null;
		}
	}
	
	/// <summary>
	/// Sends the chosen account id under the key account.
	/// </summary>
	public IEnumerator ChooseFacebookLinkAccount(Response response, string selectedAccountId) {
		
		string route = "city.facebookHandler.selectAccount";
		JSONClass parameters = new JSONClass();

		parameters.Add("account", selectedAccountId);
		
		bool finished = false;
		
		m_PomeloClient.request(route, parameters, data => {
			response.Set(data);
			finished = true;
		});
		
		while (!finished) {
			yield return null;
		}
	}

	/// <summary>
	/// Sets the referral code through the facebookHandler route.
	/// </summary>
	public IEnumerator SetReferrer(Response response, string refferalCode) {
		
		string route = "city.facebookHandler.setReferrer";
		JSONClass parameters = new JSONClass();
		
		parameters.Add("referralCode", refferalCode);
		
		bool finished = false;
		
		m_PomeloClient.request(route, parameters, data => {
			response.Set(data);
			finished = true;
		});
		
		while (!finished) {
			yield return null;
		}
	}

	/// <summary>
	/// Fetches referrals with an empty payload.
	/// </summary>
	public IEnumerator GetReferrals(Response response) {
		
		string route = "city.facebookHandler.getReferrals";
		JSONClass parameters = new JSONClass();

		bool finished = false;
		
		m_PomeloClient.request(route, parameters, data => {
			response.Set(data);
			finished = true;
		});
		
		while (!finished) {
			yield return null;
		}
	}

	/// <summary>
	/// Links a Google Play account by user id and access token, mirroring LinkFacebookAccount.
	/// </summary>
	public IEnumerator LinkGooglePlayAccount(Response response, string googlePlayUserId, string googlePlayAccessToken) {
		
		string route = "city.googlePlayHandler.connect";
		JSONClass parameters = new JSONClass();
		
		parameters.Add("googlePlayUserId", googlePlayUserId);
		parameters.Add("googlePlayAccessToken", googlePlayAccessToken);
		
		bool finished = false;
		
		m_PomeloClient.request(route, parameters, data => {
			response.Set(data);
			finished = true;
		});
		
		while (!finished) {
			yield return null;
		}
	}
	
	/// <summary>
	/// Unlinks Google Play with an empty payload.
	/// </summary>
	public IEnumerator DisconnectGooglePlayAccount(Response response) {
		
		string route = "city.googlePlayHandler.disconnect";
		JSONClass parameters = new JSONClass();
		
		bool finished = false;
		
		m_PomeloClient.request(route, parameters, data => {
			response.Set(data);
			finished = true;
		});
		
		while (!finished) {
			yield return null;
		}
	}
	
	/// <summary>
	/// Sends the chosen account id under the key account.
	/// </summary>
	public IEnumerator ChooseGooglePlayLinkAccount(Response response, string selectedAccountId) {
		
		string route = "city.googlePlayHandler.selectAccount";
		JSONClass parameters = new JSONClass();
		
		parameters.Add("account", selectedAccountId);
		
		bool finished = false;
		
		m_PomeloClient.request(route, parameters, data => {
			response.Set(data);
			finished = true;
		});
		
		while (!finished) {
			yield return null;
		}
	}
	
	/// <summary>
	/// Sends an empty payload on switchAccount.
	/// </summary>
	public IEnumerator SwitchGooglePlayAccount(Response response) {
		
		string route = "city.googlePlayHandler.switchAccount";
		JSONClass parameters = new JSONClass();
		
		bool finished = false;
		
		m_PomeloClient.request(route, parameters, data => {
			response.Set(data);
			finished = true;
		});
		
		while (!finished) {
			yield return null;
		}
	}

	/// <summary>
	/// The caller's node is sent as the whole payload.
	/// </summary>
	public IEnumerator SetFBReferrer(JSONNode data, Response response) {
		bool finished = false;
		m_PomeloClient.request("city.facebookHandler.logInviteRequest", data, cityResponse => {
			response.Set(cityResponse);
			finished = true;
		});
		while (!finished) {
			yield return null;
		}
	}

	/// <summary>
	/// Fetches the gold-sent record with an empty payload.
	/// </summary>
	public IEnumerator RequestGoldSent(Response response) {
		
		string route = "city.facebookHandler.getGoldSent";
		JSONClass parameters = new JSONClass();
		
		bool finished = false;
		
		m_PomeloClient.request(route, parameters, data => {
			response.Set(data);
			finished = true;
		});
		
		while (!finished) {
			yield return null;
		}
	}
	
	/// <summary>
	/// Sends the recipient list and the sender's display name.
	/// </summary>
	public IEnumerator SendGold(JSONArray users, string myFBUserName, Response response) {
		bool finished = false;
		
		JSONClass message = new JSONClass();
		
		message.Add("fbUsers", users);
		message.Add("fbName", myFBUserName);
		
		m_PomeloClient.request("city.facebookHandler.sendGold", message, cityResponse => {
			response.Set(cityResponse);
			finished = true;
		});
		while (!finished) {
			yield return null;
		}
	}

	/// <summary>
	/// Collects received gold with an empty payload.
	/// </summary>
	public IEnumerator CollectGoldReceived(Response response) {
		
		string route = "city.facebookHandler.collectGoldReceived";
		JSONClass parameters = new JSONClass();
		
		bool finished = false;
		
		m_PomeloClient.request(route, parameters, data => {
			response.Set(data);
			finished = true;
		});
		
		while (!finished) {
			yield return null;
		}
	}
	
	/// <summary>
	/// Fetches the alliance event history.
	/// </summary>
	public IEnumerator GetAllianceEventHistory(Response response) {
		
		string route = "city.allianceHandler.getEventsHistory";
		JSONClass parameters = new JSONClass();
		
		bool finished = false;
		
		m_PomeloClient.request(route, parameters, data => {
			response.Set(data);
			finished = true;
		});
		
		while (!finished) {
			yield return null;
		}
	}
	
	/// <summary>
	/// Fetches the player's own event history through the cityHandler route.
	/// </summary>
	public IEnumerator GetUserEventHistory(Response response) {
		
		string route = "city.cityHandler.getEventsHistory";
		JSONClass parameters = new JSONClass();
		
		bool finished = false;
		
		m_PomeloClient.request(route, parameters, data => {
			response.Set(data);
			finished = true;
		});
		
		while (!finished) {
			yield return null;
		}
	}
	
	/// <summary>
	/// Fetches the kingdom event history.
	/// </summary>
	public IEnumerator GetKvKEventHistory(Response response) {
		
		string route = "city.cityHandler.getKingdomEventsHistory";
		JSONClass parameters = new JSONClass();
		
		bool finished = false;
		
		m_PomeloClient.request(route, parameters, data => {
			response.Set(data);
			finished = true;
		});
		
		while (!finished) {
			yield return null;
		}
	}
	
	/// <summary>
	/// Fetches the alliance event members.
	/// </summary>
	public IEnumerator GetAllianceEventMembers(Response response) {
		
		string route = "city.allianceHandler.eventMembers";
		JSONClass parameters = new JSONClass();
		
		bool finished = false;
		
		m_PomeloClient.request(route, parameters, data => {
			response.Set(data);
			finished = true;
		});
		
		while (!finished) {
			yield return null;
		}
	}
	
	/// <summary>
	/// Fetches the alliance members for the kingdom-versus-kingdom event.
	/// </summary>
	public IEnumerator GetAllianceKVKEventMembers(Response response) {
		
		string route = "city.allianceHandler.kvkEventMembers";
		JSONClass parameters = new JSONClass();
		
		bool finished = false;
		
		m_PomeloClient.request(route, parameters, data => {
			response.Set(data);
			finished = true;
		});
		
		while (!finished) {
			yield return null;
		}
	}

	/// <summary>
	/// Sends the coupon code for validation.
	/// </summary>
	public IEnumerator ConsumeCoupon(Response response, string couponCode) {
		
		string route = "city.couponsHandler.validate";
		JSONClass parameters = new JSONClass();
		
		parameters.Add("code", couponCode);
		
		bool finished = false;
		
		m_PomeloClient.request(route, parameters, data => {
			response.Set(data);
			finished = true;
		});
		
		while (!finished) {
			yield return null;
		}
	}

	/// <summary>
	/// Collects the daily subscription reward for the given pack id.
	/// </summary>
	public IEnumerator CollectDailySubscription(Response response, string packId) {
		
		string route = "city.cityHandler.collectDailySubscription";
		JSONClass parameters = new JSONClass();
		
		parameters.Add("packId", packId);
		
		bool finished = false;
		
		m_PomeloClient.request(route, parameters, data => {
			response.Set(data);
			finished = true;
		});
		
		while (!finished) {
			yield return null;
		}
	}

	/// <summary>
	/// The stats object is sent as the whole payload.
	/// </summary>
	public IEnumerator SendGooglePlayerStats(JSONClass stats, Response response) {
		bool finished = false;
		
		m_PomeloClient.request("city.trackingHandler.logGooglePlayServices", stats, data => {
			response.Set(data);
			finished = true;
		});
		
		while (!finished) {
			yield return null;
		}
	}

	/// <summary>
	/// The route switches to the alliance handler when isAlliance is true; the payload is the same
	/// either way.
	/// </summary>
	public IEnumerator SetCountryCode(string countryCode, Response response, bool isAlliance = false) {
		
		string route = "city.cityHandler.setCountryCode";

		if(isAlliance)
		{
			route = "city.allianceHandler.setCountryCode";
		}

		JSONClass parameters = new JSONClass();
		
		parameters.Add("code", countryCode);
		
		bool finished = false;
		
		m_PomeloClient.request(route, parameters, data => {
			
			response.Set(data);
			finished = true;
			
		});
		
		while (!finished) {
			
			yield return null;
			
		}
	}

	/// <summary>
	/// Releases the client's callbacks, disposes it, clears GameManager.isGameInit and nulls the
	/// field, so Init has to run again before any request. Coroutines still waiting on a reply keep
	/// looping unless their loop also checks for a null client.
	/// </summary>
	public void ManualRelease()
	{
		if (m_PomeloClient != null)
		{
			m_PomeloClient.ReleaseCallback();
			m_PomeloClient.Dispose();
			GameManager.isGameInit = false;

			m_PomeloClient = null;
		}
	}

	/// <summary>
	/// Fetches the alliance invites with an empty payload.
	/// </summary>
	public IEnumerator GetAllianceInvites(Response response) {
		
		string route = "city.allianceHandler.invites";
		JSONClass parameters = new JSONClass();
		
		bool finished = false;
		
		m_PomeloClient.request(route, parameters, data => {
			response.Set(data);
			finished = true;
		});
		
		while (!finished) {
			yield return null;
		}
	}

	/// <summary>
	/// Fetches the alliance applications with an empty payload.
	/// </summary>
	public IEnumerator GetAllianceApplications(Response response) {
		
		string route = "city.allianceHandler.applications";
		JSONClass parameters = new JSONClass();
		
		bool finished = false;
		
		m_PomeloClient.request(route, parameters, data => {
			response.Set(data);
			finished = true;
		});
		
		while (!finished) {
			yield return null;
		}
	}
	
	/// <summary>
	/// Sends an action string and an alliance id, and the action chooses the operation.
	/// </summary>
	public IEnumerator AlliancePlayerManagement(string action, int allianceId, Response response) {
		
		string route = "city.allianceHandler.playerManagement";
		JSONClass parameters = new JSONClass();
		
		parameters.Add("action", action);
		parameters.Add("allianceId", (float)allianceId);
		
		bool finished = false;
		
		m_PomeloClient.request(route, parameters, data => {
			response.Set(data);
			finished = true;
		});
		
		while (!finished) {
			yield return null;
		}
	}
	
	/// <summary>
	/// Sends an action string and a user id on the allianceManagement route.
	/// </summary>
	public IEnumerator AllianceMemberManagement(string action, int userId, Response response) {
		
		string route = "city.allianceHandler.allianceManagement";
		JSONClass parameters = new JSONClass();
		
		parameters.Add("action", action);
		parameters.Add("userId", (float)userId);
		
		bool finished = false;
		
		m_PomeloClient.request(route, parameters, data => {
			response.Set(data);
			finished = true;
		});
		
		while (!finished) {
			yield return null;
		}
	}

	/// <summary>
	/// slot is left out when it is 0, so the default call sends only coordinate, avatar and name.
	/// </summary>
	public IEnumerator SaveBookmark(Response response, int coordinates, int avatar, string name, int slot = 0) {
		bool finished = false;

		JSONClass cityMessage = new JSONClass();

		cityMessage.Add("coordinate", new JSONData(coordinates));
		cityMessage.Add("avatar", new JSONData(avatar));
		cityMessage.Add("name", new JSONData(name));

		if (slot != 0) {
			cityMessage.Add("slot", new JSONData(slot));
		}

		m_PomeloClient.request("city.bookmarkHandler.save", cityMessage, cityResponse => {
			response.Set(cityResponse);
			finished = true;
		});
		while (!finished) {
			yield return null;
		}
	}

	/// <summary>
	/// Deletes the bookmark in the given slot.
	/// </summary>
	public IEnumerator DeleteBookmark(int slot, Response response) {
		bool finished = false;

		JSONClass cityMessage = new JSONClass();

		cityMessage.Add("slot", new JSONData(slot));
		
		m_PomeloClient.request("city.bookmarkHandler.delete", cityMessage, cityResponse => {
			response.Set(cityResponse);
			finished = true;
		});
		while (!finished) {
			yield return null;
		}
	}

	/// <summary>
	/// Upgrades an equipment piece by its id.
	/// </summary>
	public IEnumerator UpgradeEquipment(Response response, int equipmentId) {
		bool finished = false;

		JSONClass cityMessage = new JSONClass();

		cityMessage.Add("equipmentId", (float)equipmentId);
		
		m_PomeloClient.request("city.heroHandler.upgradeEquipment", cityMessage, cityResponse => {
			response.Set(cityResponse);
			finished = true;
		});
		while (!finished) {
			yield return null;
		}
	}

	/// <summary>
	/// Sends the equipment id and slot as numbers.
	/// </summary>
	public IEnumerator EquipEquipment(Response response, int equipmentId, int slotId) {
		bool finished = false;

		JSONClass cityMessage = new JSONClass();

		cityMessage.Add("equipmentId", (float)equipmentId);
		cityMessage.Add("slot", (float)slotId);
		
		m_PomeloClient.request("city.heroHandler.equip", cityMessage, cityResponse => {
			response.Set(cityResponse);
			finished = true;
		});
		while (!finished) {
			yield return null;
		}
	}

	/// <summary>
	/// Uses the same payload shape as EquipEquipment on the unequip route.
	/// </summary>
	public IEnumerator UnequipEquipment(Response response, int equipmentId, int slotId) {
		bool finished = false;

		JSONClass cityMessage = new JSONClass();

		cityMessage.Add("equipmentId", (float)equipmentId);
		cityMessage.Add("slot", (float)slotId);
		
	    m_PomeloClient.request("city.heroHandler.unequip", cityMessage, cityResponse => {
			response.Set(cityResponse);
			finished = true;
		});

		while (!finished) {
			yield return null;
		}
	}

	/// <summary>
	/// Sends the supply id, level and slot as integers.
	/// </summary>
	public IEnumerator EquipSupplyIEnum(Response _response, int _supplyId, int _supplyLevel, int _supplySlot) {
        bool finished = false;

        JSONClass cityMessage = new JSONClass();

        cityMessage.Add("id", new JSONData(_supplyId));
        cityMessage.Add("level", new JSONData(_supplyLevel));
        cityMessage.Add("slot", new JSONData(_supplySlot));

        m_PomeloClient.request("city.heroHandler.equipSupply", cityMessage, cityResponse => {
            _response.Set(cityResponse);
            finished = true;
        });
        while (!finished) {
            yield return null;
        }
    }

    /// <summary>
    /// Unequips by slot only.
    /// </summary>
    public IEnumerator UnequipSupplyIEnum(Response _response, int _supplySlot) {
        bool finished = false;

        JSONClass cityMessage = new JSONClass();

        cityMessage.Add("slot", new JSONData(_supplySlot));

        m_PomeloClient.request("city.heroHandler.unequipSupply", cityMessage, cityResponse => {
            _response.Set(cityResponse);
            finished = true;
        });

        while (!finished) {
            yield return null;
        }
    }

    /// <summary>
    /// Sends the supply id and the target level.
    /// </summary>
    public IEnumerator UpgradeSupply(Response _response, int _supplyId, int _nextLevel) {
        bool finished = false;

        JSONClass cityMessage = new JSONClass();

        cityMessage.Add("id", new JSONData(_supplyId));
        cityMessage.Add("level", new JSONData(_nextLevel));

        m_PomeloClient.request("city.heroHandler.upgradeSupply", cityMessage, cityResponse => {
            _response.Set(cityResponse);
            finished = true;
        });
        while (!finished) {
            yield return null;
        }
    }

	/// <summary>
	/// Nests equipment and skills under preset, beside type, name and slot.
	/// </summary>
	public IEnumerator SaveHeroPreset(Response response, string presetType, string presetName, int presetSlot, JSONClass skillPreses, JSONClass equipmentPreset) {
		bool finished = false;
		
		JSONClass message = new JSONClass();
		
		message.Add("type", presetType);
		message.Add("name", presetName);
		message.Add("slot", (float)presetSlot);
		
		JSONClass preset = new JSONClass();
		
		preset.Add("equipment", equipmentPreset);
		preset.Add("skills", skillPreses);
		
		message.Add("preset", preset);
		
		m_PomeloClient.request("city.presetsHandler.save", message, cityResponse => {
			response.Set(cityResponse);
			finished = true;
		});
		
		while (!finished) {
			yield return null;
		}
	}
	

	/// <summary>
	/// hero is added as 1 only when lordActive; otherwise the preset holds only troops.
	/// </summary>
	public IEnumerator SaveMarchPreset(Response response, string presetType ,string presetName, int presetSlot, JSONClass marchPreset, bool lordActive) {
		bool finished = false;

		JSONClass message = new JSONClass();

		message.Add("type", presetType);
		message.Add("name", presetName);
		message.Add("slot", (float)presetSlot);

		JSONClass preset = new JSONClass();

		preset.Add("troops", marchPreset);
		if(lordActive)
			preset.Add("hero", 1f);

		message.Add("preset", preset);

		m_PomeloClient.request("city.presetsHandler.save", message, cityResponse => {
			response.Set(cityResponse);
			finished = true;
		});

		while (!finished) {
			yield return null;
		}
	}

	/// <summary>
	/// Uses the shared useItem route with the item's Id and the preset slot.
	/// </summary>
	public IEnumerator UseItemEquipHeroPreset (Response response, ItemEquipHeroPreset itemEquipHeroPreset, int slotIndex) {

		string route = "city.cityHandler.useItem";
		JSONClass parameters = new JSONClass();

		parameters.Add("id", itemEquipHeroPreset.Id);
		parameters.Add("slot", (float)slotIndex);

		bool finished = false;

		m_PomeloClient.request(route, parameters, data => {
			response.Set(data);
			finished = true;		
		});

		while (!finished) {
			yield return null;
		}
	}

	/// <summary>
	/// Same payload shape as UseItemEquipHeroPreset, with the reset item's Id.
	/// </summary>
	public IEnumerator UseItemResetHeroPreset (Response response, ItemResetHeroPreset itemResetHeroPreset, int slotIndex) {

		string route = "city.cityHandler.useItem";
		JSONClass parameters = new JSONClass();

		parameters.Add("id", itemResetHeroPreset.Id);
		parameters.Add("slot", (float)slotIndex);

		bool finished = false;

		m_PomeloClient.request(route, parameters, data => {
			response.Set(data);
			finished = true;		
		});

		while (!finished) {
			yield return null;
		}
	}


	/// <summary>
	/// Same payload shape again, with the march preset reset item.
	/// </summary>
	public IEnumerator UseItemResetMarchPreset (Response response, ItemResetMarchPreset itemResetMarchPreset, int slotIndex) {

		string route = "city.cityHandler.useItem";
		JSONClass parameters = new JSONClass();

		parameters.Add("id", itemResetMarchPreset.Id);
		parameters.Add("slot", (float)slotIndex);

		bool finished = false;

		m_PomeloClient.request(route, parameters, data => {
			response.Set(data);
			finished = true;		
		});

		while (!finished) {
			yield return null;
		}
	}

	/// <summary>
	/// Sends the research id under researchType together with the target level.
	/// </summary>
	public IEnumerator Research(int researchId, int level, Response response) {
		bool finished = false;

		JSONClass cityMessage = new JSONClass();

		cityMessage.Add("researchType", (float)researchId);
		cityMessage.Add("level", (float)level);

		m_PomeloClient.request("city.researchHandler.start", cityMessage, cityResponse => {
			response.Set(cityResponse);
			finished = true;
		});
		while (!finished) {
			yield return null;
		}
	}

	/// <summary>
	/// Adds the gold cost and realTime to the research payload for an instant completion.
	/// </summary>
	public IEnumerator InstantResearch(int researchId, int level, int realTime, int gold, Response response) {
		bool finished = false;
		
		JSONClass cityMessage = new JSONClass();
		
		cityMessage.Add("researchType", (float)researchId);
		cityMessage.Add("level", (float)level);
		cityMessage.Add("goldCost", (float)gold);
		cityMessage.Add("realTime", (float)realTime);
		
		m_PomeloClient.request("city.researchHandler.instantResearch", cityMessage, cityResponse => {
			response.Set(cityResponse);
			finished = true;
		});
		while (!finished) {
			yield return null;
		}
	}
}
