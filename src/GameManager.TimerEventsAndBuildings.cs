/*
 * Wires server timer events and the city-view building actions of the game manager.
 * DefineGameEventDelegatesTimers registers handlers that rebuild the building, research, training
 * and healing timers from pushed JSON, flip the matching in-progress flags and queue icons, and
 * mirror help counts into the shared Game.Instance.UserHelpRequests array. The tile methods work
 * on the parallel buildingTiles and cityTiles arrays, indexed by tile id, to pick sprites,
 * indicators, upgrade arrows and quest highlights. The create, instant-build, demolish and
 * speed-up coroutines act on activeTileId and wrap their RequestManager call in BlockUI and
 * UnBlockUI.
 */
using I2.Loc;
using SimpleJson;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public partial class GameManager : MonoBehaviour
{
	public void DefineGameEventDelegatesTimers()
	{
		// Starts at 1, so builders 1 to MAX_BUILDERS-1 get handlers. Builder 1 listens on
		// unsuffixed names such as "onRefreshUpgradeTimer", and builder 2 on
		// "onRefreshUpgrade2Timer" and "onUpgrade2TimerFinished".
		for (int i = 1; i < Game.MAX_BUILDERS; i++)
		{
			string postfix = (i != 1) ? i.ToString() : string.Empty;
			// A for-loop variable is shared by every closure made in the loop, so without this
			// copy each handler would read the final value of i, MAX_BUILDERS, when it fires.
			int buildingIndex = i;
			m_RequestManager.On("onRefreshUpgrade" + postfix + "Timer", delegate(JSONNode data)
			{
				OnRefreshTimerUpdate(Game.Instance.BuildingTimers[buildingIndex], data);
			});
			m_RequestManager.On("onUpgrade" + postfix + "TimerFinished", delegate(JSONNode data)
			{
				OnFinishUpgradeTimer(Game.Instance.BuildingTimers[buildingIndex], data);
			});
		}
		m_RequestManager.On("onRefreshResearchTimer", delegate(JSONNode data)
		{
			// The timer rebuild and UI changes are passed to ScheduleTask instead of running
			// inside the event handler.
			ScheduleTask(new Task(delegate
			{
				SetResearchTimer(new ResearchTimer(data));
				// A refreshed timer with no time left means research has already ended, so the
				// window stack is cleared and the research-available marker is shown again.
				if (Game.Instance.ResearchTimer.TimeLeft <= 0)
				{
					UIWindow.ShowClean(null, true);
					isResearchInProgress = false;
					Instance.uiScripts.uiQueue.SetResearchAvailable();
				}
				else
				{
					isResearchInProgress = true;
					Instance.uiScripts.uiQueue.DestroyResearchAvailable();
				}
				object value;
				// A missing helps_requested counts as 1 and a missing helps_received as 0. A
				// payload with neither field therefore still yields (1, 0), which passes the check
				// below and creates a help entry.
				int helpsRequested = data.TryGetValue("helps_requested", out value) ? ConvertJson.ToInt32(value) : 1;
				int helpsReceived = (!data.TryGetValue("helps_received", out value)) ? 0 : ConvertJson.ToInt32(value);
				JSONArray userHelpRequests = Game.Instance.UserHelpRequests;
				bool updated = false;
				// Looks for the current user's entry of type "research" and overwrites its counts
				// in place. Only the first match is changed because of the break.
				foreach (JSONNode current in userHelpRequests)
				{
					if (current.TryGetValue("userId", out value))
					{
						int userId = ConvertJson.ToInt32(value);
						if (userId == Game.Instance.User.Id && current.TryGetValue("type", out value))
						{
							string type = ConvertJson.ToString(value);
							if (type == "research")
							{
								current["helps_requested"] = helpsRequested.ToString();
								current["helps_received"] = helpsReceived.ToString();
								updated = true;
								break;
							}
						}
					}
				}
				// Appends an entry only when none matched and at least one count is non-zero, so
				// (0, 0) adds nothing. "what" and "level" come from the research timer set at the
				// top of this task.
				if (!updated && (helpsRequested != 0 || helpsReceived != 0))
				{
					updated = true;
					JSONClass helpRequest = new JSONClass();
					helpRequest["helps_requested"] = helpsRequested.ToString();
					helpRequest["playerName"] = m_GameInstance.User.Name;
					helpRequest["helps_received"] = helpsReceived.ToString();
					helpRequest["type"] = "research";
					helpRequest["userId"] = Game.Instance.User.Id.ToString();
					helpRequest["what"] = m_GameInstance.ResearchTimer.TypeId.ToString();
					helpRequest["level"] = m_GameInstance.ResearchTimer.Level.ToString();
					userHelpRequests.Add(helpRequest);
				}
				if (updated)
				{
					// The array is assigned back and the view callback is raised only when an
					// entry was changed or added.
					Game.Instance.UserHelpRequests = userHelpRequests;
					if (UpdateHelpRequestsView != null)
					{
						UpdateHelpRequestsView();
					}
				}
				SetResearchIndicatorForAvailableResearch();
			}));
		});
		// The flag, timer expiry and queue marker change at once in the handler, while the
		// indicator refresh, notification and achievement run later through the scheduled task.
		m_RequestManager.On("onFinishResearchTimer", delegate
		{
			isResearchInProgress = false;
			Game.Instance.ResearchTimer.ExpireTimer();
			Instance.uiScripts.uiQueue.SetResearchAvailable();
			ScheduleTask(new Task(delegate
			{
				SetResearchIndicatorForAvailableResearch();
				UINotification.Instance.Show(ScriptLocalization.ResearchCompleted, ScriptLocalization.ResearchCompletedNotificationDescription, "research_icon");
				Instance.UnlockAchievement("ACHIEVEMENT_ID_PLACEHOLDER");
			}));
		});
		m_RequestManager.On("onFinishTrainTimer", delegate
		{
			isTrainingTroopsInProgress = false;
			Game.Instance.TrainTimer.ExpireTimer();
			Instance.uiScripts.uiQueue.SetTrainAvailable();
			ScheduleTask(new Task(delegate
			{
				UINotification.Instance.Show(ScriptLocalization.Train, ScriptLocalization.TrainCompleted, "train_icon");
			}));
		});
		m_RequestManager.On("onRefreshTrainTimer", delegate(JSONNode data)
		{
			// The payload is bound to a local that the scheduled closure reads once it runs.
			JSONNode trainTimerJson = data;
			ScheduleTask(new Task(delegate
			{
				SetTrainTimer(new TrainTroopsTimer(trainTimerJson));
				if (m_GameInstance.TrainTimer.TimeLeft <= 0)
				{
					UIWindow.ShowClean(null, true);
					isTrainingTroopsInProgress = false;
					Instance.uiScripts.uiQueue.SetTrainAvailable();
				}
				else
				{
					isTrainingTroopsInProgress = true;
					Instance.uiScripts.uiQueue.DestroyTrainAvailable();
				}
			}));
		});
		m_RequestManager.On("onRefreshHealTroopsTimer", delegate(JSONNode data)
		{
			JSONNode healTroopsJson = data;
			ScheduleTask(new Task(delegate
			{
				SetHealTroopsTimer(new HealTroopsTimer(healTroopsJson));
				object value;
				// Same defaults and matching as the research handler, but for type "healTroops".
				// The new entry carries no "what" or "level" fields.
				int helpsRequested = data.TryGetValue("helps_requested", out value) ? ConvertJson.ToInt32(value) : 1;
				int helpsReceived = (!data.TryGetValue("helps_received", out value)) ? 0 : ConvertJson.ToInt32(value);
				JSONArray userHelpRequests = Game.Instance.UserHelpRequests;
				bool updated = false;
				foreach (JSONNode current in userHelpRequests)
				{
					if (current.TryGetValue("userId", out value))
					{
						int userId = ConvertJson.ToInt32(value);
						if (userId == Game.Instance.User.Id && current.TryGetValue("type", out value))
						{
							string type = ConvertJson.ToString(value);
							if (type == "healTroops")
							{
								current["helps_requested"] = helpsRequested.ToString();
								current["helps_received"] = helpsReceived.ToString();
								updated = true;
								break;
							}
						}
					}
				}
				if (!updated && (helpsRequested != 0 || helpsReceived != 0))
				{
					updated = true;
					JSONClass helpRequest = new JSONClass();
					helpRequest["helps_requested"] = helpsRequested.ToString();
					helpRequest["helps_received"] = helpsReceived.ToString();
					helpRequest["playerName"] = m_GameInstance.User.Name;
					helpRequest["type"] = "healTroops";
					helpRequest["userId"] = Game.Instance.User.Id.ToString();
					userHelpRequests.Add(helpRequest);
				}
				if (updated)
				{
					// Unlike the research path, writing back the array and refreshing the view is
					// deferred again in a further task.
					ScheduleTask(new Task(delegate
					{
						Game.Instance.UserHelpRequests = userHelpRequests;
						if (UpdateHelpRequestsView != null)
						{
							UpdateHelpRequestsView();
						}
					}));
				}
				// This reads HealTimer after SetHealTroopsTimer above has replaced it. No time
				// left clears the windows and marks healing as not in progress.
				if (m_GameInstance.HealTimer.TimeLeft <= 0)
				{
					UIWindow.ShowClean(null, true);
					isHealingTroopsInProgress = false;
				}
				else
				{
					isHealingTroopsInProgress = true;
				}
			}));
		});
		m_RequestManager.On("onFinishHealTroopsTimer", delegate
		{
			isHealingTroopsInProgress = false;
			Game.Instance.HealTimer.ExpireTimer();
			ScheduleTask(new Task(delegate
			{
				UINotification.Instance.Show("Heal Finished", "You have finished healing the injured troops", "heal_icon");
			}));
		});
	}

	/// <summary>
	/// The flag keeps a second call from stacking another popup. It is set here and not cleared in
	/// this method.
	/// </summary>
	public void GoUpdateAppNativePopup()
	{
		if (!isUpdateVersionPopUpVisible)
		{
			isUpdateVersionPopUpVisible = true;
			string description = ScriptLocalization.UpdateAvailableDescription;
			string descriptionIOS = ScriptLocalization.UpdateAvailableDescriptioniOS;
			// The iOS description goes into the third slot and the rest are empty, and
			// ActiveStoreText picks the text for the running platform.
			OSSpecificString storeText = new OSSpecificString(description, string.Empty, descriptionIOS, string.Empty, string.Empty);
			MNPopup popup = new MNPopup(ScriptLocalization.UpdateAvailableTitle, storeText.ActiveStoreText);
			popup.AddAction(ScriptLocalization.UpdateAvailableOk, OpenUpdateUrl);
			popup.Show();
		}
	}

	public void OnGoUpdateAppNativePopup(MNDialogResult result)
	{
		switch (result)
		{
		case MNDialogResult.ACTION_2:
			break;
		case MNDialogResult.ACTION_3:
			break;
		case MNDialogResult.ACTION_4:
			break;
		}
	}

	/// <summary>
	/// ACTION_2 and ACTION_4 ("yes" and "no") stop further rate prompts, while ACTION_3 ("later")
	/// tracks the choice and leaves shouldShowRateMyApp as it was. The tracking response is never
	/// read.
	/// </summary>
	private void OnRatePopUpClose(MNDialogResult result)
	{
		Response response = new Response();
		switch (result)
		{
		case MNDialogResult.ACTION_2:
			shouldShowRateMyApp = false;
			StartCoroutine(m_RequestManager.TrackRateMyApp(response, "yes"));
			break;
		case MNDialogResult.ACTION_3:
			StartCoroutine(m_RequestManager.TrackRateMyApp(response, "later"));
			break;
		case MNDialogResult.ACTION_4:
			shouldShowRateMyApp = false;
			StartCoroutine(m_RequestManager.TrackRateMyApp(response, "no"));
			break;
		}
	}

	public void StartGoogleQuest(string questId, string eventId, DateTime startDate, DateTime endDate, int milestone)
	{
		StartCoroutine(IStartGoogleQuest(questId, eventId, startDate, endDate, milestone));
	}

	/// <summary>
	/// Waits for the request coroutine to finish before reading the response. Code 200 logs success
	/// and ends, and any other code logs the code and, if present, the message.
	/// </summary>
	private IEnumerator IStartGoogleQuest(string questId, string eventId, DateTime startDate, DateTime endDate, int milestone)
	{
		Response response = new Response();
		yield return StartCoroutine(m_RequestManager.StartGoogleQuest(response, questId, eventId, startDate, endDate, milestone));
		if (response.Code == 200)
		{
			UnityEngine.Debug.Log("START GOOGLE QUEST SUCCESFUL");
			yield break;
		}
		UnityEngine.Debug.LogError("FAILED GOOGLE QUEST START; CODE:" + response.Code);
		if (response.Message != null)
		{
			UnityEngine.Debug.LogError("----- MESSAGE: " + response.Message);
		}
	}

	public void ClaimGoogleQuestReward(string questId)
	{
		StartCoroutine(IClaimGoogleQuestReward(questId));
	}

	/// <summary>
	/// A reward counts as claimed only on code 200, which also shows the general modal. Every other
	/// code just logs an error.
	/// </summary>
	private IEnumerator IClaimGoogleQuestReward(string questId)
	{
		Response response = new Response();
		yield return StartCoroutine(m_RequestManager.ClaimGoogleQuestReward(response, questId));
		if (response.Code == 200)
		{
			UnityEngine.Debug.Log("CLAIMED GOOGLE QUEST REWARD SUCCESFUL");
			ShowGeneralModal(ScriptLocalization.Get("GoogleQuests"), string.Empty, ScriptLocalization.Get("GoogleQuestRewardCollected"), true);
		}
		else
		{
			UnityEngine.Debug.LogError("FAILED GOOGLE QUEST CLAIM REWARD");
		}
	}

	/// <summary>
	/// With hideExisting true, open modals are hidden before the general modal is shown. Otherwise
	/// it is shown over them.
	/// </summary>
	public void ShowGeneralModal(string title, string subtitle, string description, bool hideExisting = true)
	{
		uiModals.generalModal.SetValues(title, subtitle, description);
		if (hideExisting)
		{
			UIModal.Instance.HideExistingAndShow(uiModals.generalModal.gameObject, 0f);
		}
		else
		{
			UIModal.Instance.Show(uiModals.generalModal.gameObject, 0f, true);
		}
	}

	/// <summary>
	/// refreshCycles counts down on every call, even when nothing is subscribed. The subscribers
	/// run first and are dropped only when the counter reaches exactly 0: with refreshCycles at 2,
	/// the first call keeps them and the second runs and clears them.
	/// </summary>
	public void CallUpdatePlayerItems()
	{
		refreshCycles--;
		if (UpdatePlayerItemsViews != null)
		{
			UpdatePlayerItemsViews();
			if (refreshCycles == 0)
			{
				UpdatePlayerItemsViews = null;
			}
		}
	}

	/// <summary>
	/// One-shot queue: every pending handler runs once and the delegate is then cleared, so
	/// handlers must be added again for the next call.
	/// </summary>
	public void CallQueuedUpdates()
	{
		if (QueuedUpdates != null)
		{
			QueuedUpdates();
			QueuedUpdates = null;
		}
	}

	public void UpdateUnreadMessagesDelegates()
	{
		if (UpdateUnreadMessages != null)
		{
			// Passes one total of unread conversations, reports and system messages, for example 2
			// + 3 + 0 = 5.
			UpdateUnreadMessages(Game.Instance.UnreadConversations + Game.Instance.UnreadReports + Game.Instance.UnreadSystemMessages);
		}
	}

	public void SetUpgradeArrowsForAvailableUpgrade()
	{
		for (int i = 0; i < buildingTiles.Length; i++)
		{
			Building building = buildingTiles[i];
			if (building != null && !(cityTiles[i] == null))
			{
				UISprite levelSprite = cityTiles[i].transform.Find("Level").GetComponent<UISprite>();
				// The arrow sprite needs all three: a free builder (GetFreeBuilder returns 0 when
				// none is free), requirements met for the next level, and that level not above
				// constructionMaxLevel. The sprite is only reassigned when it differs.
				if (Game.Instance.GetFreeBuilder() != 0 && Game.Instance.areConstructionRequirementsMet(building.Type, building.Level + 1) && building.Level + 1 <= Game.constructionMaxLevel)
				{
					if (!levelSprite.spriteName.Equals("level_display_panel_arrow"))
					{
						levelSprite.spriteName = "level_display_panel_arrow";
					}
				}
				else if (!levelSprite.spriteName.Equals("level_display_panel"))
				{
					levelSprite.spriteName = "level_display_panel";
				}
			}
		}
	}

	/// <summary>
	/// Only players whose hero is below level 3 are nudged. A running countdown is stopped first so
	/// each call restarts the full delay.
	/// </summary>
	public void BugUserForInput()
	{
		if (Game.Instance.HeroHandler.Hero.Level < 3)
		{
			if (bugUserRefrenceCoroutine != null)
			{
				StopCoroutine(bugUserRefrenceCoroutine);
			}
			bugUserRefrenceCoroutine = StartCoroutine(BugUserForInputIE());
		}
	}

	public IEnumerator BugUserForInputIE()
	{
		// Thirty one-second waits, about 30 seconds in all, before the prompt is considered.
		int timer = 30;
		while (timer > 0)
		{
			yield return new WaitForSeconds(1f);
			timer--;
		}
		// The arrow waits until no onboarding or guide is active, and the hero level is checked
		// again because it may have risen meanwhile.
		yield return new WaitUntil(() => !isOnboardingActive && !isGuideActive);
		if (Game.Instance.HeroHandler.Hero.Level < 3)
		{
			Instance.uiComponents.highlightRecommendedQuest.GetComponent<UIRecommendedQuest>().ShowQuestArrow();
		}
	}

	/// <summary>
	/// Returns false as soon as any occupied tile other than index 2, holding a building not of
	/// type 15, can still reach its next level within constructionMaxLevel. An empty city returns
	/// true.
	/// </summary>
	public bool BuildingsMaxLevelReached()
	{
		bool result = true;
		for (int i = 0; i < buildingTiles.Length; i++)
		{
			Building building = buildingTiles[i];
			if (building != null && !(cityTiles[i] == null) && building.Type != 15 && i != 2 && building.Level + 1 <= Game.constructionMaxLevel)
			{
				result = false;
				break;
			}
		}
		return result;
	}

	/// <summary>
	/// Among buildings of the type, the last one in scan order that reaches the running maxLevel
	/// wins; failing that, the last at or above the running highestLevel. With maxLevel 5 and
	/// levels 3 then 7 in tile order, 3 is chosen first and then 7 replaces it, since 7 raises
	/// maxLevel.
	/// </summary>
	public void HighlighBuilding(int buildingType, int maxLevel)
	{
		Transform transform = null;
		int highestLevel = 1;
		int tileIndex = 0;
		bool found = false;
		for (int i = 0; i < cityTiles.Length; i++)
		{
			if (buildingTiles[i] != null && buildingTiles[i].Type == buildingType)
			{
				found = true;
				if (maxLevel <= buildingTiles[i].Level)
				{
					maxLevel = buildingTiles[i].Level;
					tileIndex = i;
				}
				else if (highestLevel <= buildingTiles[i].Level)
				{
					highestLevel = buildingTiles[i].Level;
					tileIndex = i;
				}
			}
		}
		if (found)
		{
			transform = cityTiles[tileIndex].transform;
			uiScripts.uiQuestHelper.ScrollView(transform);
			uiScripts.uiQuestHelper.HighlightTile(transform.gameObject, true);
		}
		else
		{
			// With no such building, the first empty tile tagged "Urban" is used if the type is in
			// urbanBuildings, otherwise the first empty "Rural" tile. The method returns quietly
			// when none is empty.
			string tag = (Array.IndexOf(uiScripts.uiQuestHelper.urbanBuildings, buildingType) != -1) ? "Urban" : "Rural";
			for (int j = 0; j < cityTiles.Length; j++)
			{
				if (cityTiles[j].CompareTag(tag) && buildingTiles[j] == null)
				{
					transform = cityTiles[j].transform;
					break;
				}
			}
			if (transform == null)
			{
				return;
			}
			uiScripts.uiQuestHelper.ScrollView(transform);
			uiScripts.uiQuestHelper.HighlightTile(transform.gameObject);
		}
	}

	/// <summary>
	/// Chooses the tile exactly as HighlighBuilding does, but also starts an Upgrade guide on an
	/// existing building, or a Build guide on an empty tile. The empty tile gets no highlight.
	/// </summary>
	public void GuideBuildingUpgrade(int buildingType, int maxLevel)
	{
		Transform transform = null;
		int highestLevel = 1;
		int tileIndex = 0;
		bool found = false;
		for (int i = 0; i < cityTiles.Length; i++)
		{
			if (buildingTiles[i] != null && buildingTiles[i].Type == buildingType)
			{
				found = true;
				if (maxLevel <= buildingTiles[i].Level)
				{
					maxLevel = buildingTiles[i].Level;
					tileIndex = i;
				}
				else if (highestLevel <= buildingTiles[i].Level)
				{
					highestLevel = buildingTiles[i].Level;
					tileIndex = i;
				}
			}
		}
		if (found)
		{
			transform = cityTiles[tileIndex].transform;
			uiScripts.uiQuestHelper.ScrollView(transform);
			uiScripts.uiQuestHelper.HighlightTile(transform.gameObject, true);
			uiScripts.uiOnboardingHolder.SetQuestGuide(UIQuestGuide.GuideType.Upgrade, transform, buildingType);
		}
		else
		{
			string tag = (Array.IndexOf(uiScripts.uiQuestHelper.urbanBuildings, buildingType) != -1) ? "Urban" : "Rural";
			for (int j = 0; j < cityTiles.Length; j++)
			{
				if (cityTiles[j].CompareTag(tag) && buildingTiles[j] == null)
				{
					transform = cityTiles[j].transform;
					break;
				}
			}
			if (!(transform == null))
			{
				uiScripts.uiQuestHelper.ScrollView(transform);
				uiScripts.uiOnboardingHolder.SetQuestGuide(UIQuestGuide.GuideType.Build, transform, buildingType);
			}
		}
	}

	/// <summary>
	/// Every type-12 building gets the heal indicator, shown only when the injured-troops list is
	/// non-null and non-empty.
	/// </summary>
	private void SetHospitalIndicatorForInjuredTroops()
	{
		bool active = true;
		if (Game.Instance.UserInjuredTroops == null || Game.Instance.UserInjuredTroops.Count == 0)
		{
			active = false;
		}
		Building building = null;
		for (int i = 0; i < cityTiles.Length; i++)
		{
			Building tileBuilding = Game.Instance.GetBuilding(i);
			building = tileBuilding;
			if (tileBuilding == null || building.Type != 12)
			{
				continue;
			}
			UISprite indicator = cityTiles[i].transform.Find("Indicator Sprite").GetComponent<UISprite>();
			indicator.spriteName = "heal_troops_notification";
			NGUITools.SetActive(indicator.gameObject, active);
		}
	}

	private void SetRallyIndicator()
	{
		// Counts rallies and defensive rallies whose Minutes lie from 5 to 15 inclusive. Only the
		// first type-17 tile is updated because of the break.
		int rallyCount = (from x in Game.Instance.Rallies
		where x.Value.Minutes >= 5 && x.Value.Minutes <= 15
		select x).Count();
		int defensiveRallyCount = (from x in Game.Instance.DefensiveRallies
		where x.Value.Minutes >= 5 && x.Value.Minutes <= 15
		select x).Count();
		bool active = (rallyCount + defensiveRallyCount > 0) ? true : false;
		Building building = null;
		for (int i = 0; i < cityTiles.Length; i++)
		{
			Building tileBuilding = Game.Instance.GetBuilding(i);
			building = tileBuilding;
			if (tileBuilding == null || building.Type != 17)
			{
				continue;
			}
			UISprite indicator = cityTiles[i].transform.Find("Indicator Sprite").GetComponent<UISprite>();
			indicator.spriteName = "rally_on_notification";
			NGUITools.SetActive(indicator.gameObject, active);
			break;
		}
	}

	/// <summary>
	/// isFinished shows the name and level. Otherwise the animator is hidden and the scaffold is
	/// shown. The level tiers then set both sprites: below 5 gives "_1", 5–9 "_2", 10–14 "_3",
	/// 15–19 "_4", exactly 20 "_5" and 21 or more "_6", so level 12 gives the lowercased StringId
	/// plus "_3".
	/// </summary>
	public void SetBuildingTile(Building building, int tileId, bool isFinished, bool force = false)
	{
		UICityTile cityTile = cityTiles[tileId].transform.Find("Collider").GetComponent<UICityTile>();
		NGUITools.SetActive(cityTile.level, true);
		UISprite buildingIcon = cityTile.buildingIcon;
		Animator animator = cityTile.animator;
		UIButton uiButton = cityTile.uiButton;
		GameObject scaffoldFx = cityTile.scaffoldFx;
		UIWindowButton windowButton = cityTile.windowButton;
		UILabel levelLabel = cityTile.level.transform.Find("Label").GetComponent<UILabel>();
		// Adds the RTL helper only once, so repeated calls on the same tile don't stack
		// components.
		if (levelLabel.GetComponent<ArabicHelper>() == null)
		{
			levelLabel.gameObject.AddComponent<ArabicHelper>().shouldFixRTL = true;
		}
		NGUITools.SetActive(cityTile.level, true);
		if (isFinished)
		{
			cityTile.nameHolder.SetActive(true);
			cityTile.buildingName.text = building.Name;
			if (building.Type == 2)
			{
				UITexture wallsTexture = cityTiles[tileId].transform.Find("Texture").GetComponent<UITexture>();
				wallsTexture.mainTexture = TextureHandler.GetWallsTexture(building.Level);
				NGUITools.SetActive(scaffoldFx, false);
				// For type 2 this level-based button sprite is overwritten by the tier block
				// below, which runs for every building.
				uiButton.normalSprite = building.StringId.ToLower() + "_" + building.Level;
			}
			else
			{
				// A finished building other than type 2 shows the scaffold only when force is set,
				// as StartCreateBuilding does for a fresh level-1 build.
				NGUITools.SetActive(scaffoldFx, force);
				if (LocalizationManager.IsRight2Left)
				{
					levelLabel.transform.rotation = Quaternion.identity;
				}
			}
			levelLabel.text = building.Level.ToString();
		}
		else
		{
			animator.gameObject.SetActive(false);
			NGUITools.SetActive(scaffoldFx, true);
		}
		string spriteName;
		if (building.Level < 5)
		{
			UISprite icon = buildingIcon;
			spriteName = building.StringId.ToLower() + "_1";
			uiButton.normalSprite = spriteName;
			icon.spriteName = spriteName;
		}
		else if (building.Level >= 5 && building.Level < 10)
		{
			UISprite icon = buildingIcon;
			spriteName = building.StringId.ToLower() + "_2";
			uiButton.normalSprite = spriteName;
			icon.spriteName = spriteName;
		}
		else if (building.Level >= 10 && building.Level < 15)
		{
			UISprite icon = buildingIcon;
			spriteName = building.StringId.ToLower() + "_3";
			uiButton.normalSprite = spriteName;
			icon.spriteName = spriteName;
		}
		else if (building.Level >= 15 && building.Level < 20)
		{
			UISprite icon = buildingIcon;
			spriteName = building.StringId.ToLower() + "_4";
			uiButton.normalSprite = spriteName;
			icon.spriteName = spriteName;
		}
		else if (building.Level == 20)
		{
			UISprite icon = buildingIcon;
			spriteName = building.StringId.ToLower() + "_5";
			uiButton.normalSprite = spriteName;
			icon.spriteName = spriteName;
		}
		else if (building.Level >= 21)
		{
			UISprite icon = buildingIcon;
			spriteName = building.StringId.ToLower() + "_6";
			uiButton.normalSprite = spriteName;
			icon.spriteName = spriteName;
		}
		// Type-specific side effects run after the sprites: types 12, 11 and 17 refresh their
		// indicators, and type 1 handles connectivity, beginner teleports at level 6 and level-up
		// tracking.
		switch (building.Type)
		{
		case 12:
			SetHospitalIndicatorForInjuredTroops();
			break;
		case 11:
			SetResearchIndicatorForAvailableResearch();
			break;
		case 17:
			SetRallyIndicator();
			break;
		case 1:
			uiScripts.uiConnectivityButton.HandleConnectivity();
			if (building.Level == 6)
			{
				m_GameInstance.Items.RemoveBeginnerTeleports();
			}
			// The stored level makes castle level-up tracking fire once per level change. If no
			// level is stored yet, the first call stores it and tracks it.
			if (PlayerPrefs.HasKey("lastLevelUpCastle"))
			{
				int lastLevel = PlayerPrefs.GetInt("lastLevelUpCastle");
				if (lastLevel != building.Level)
				{
					PlayerPrefs.SetInt("lastLevelUpCastle", building.Level);
					MobileAppTrackerHandler.TrackCastleLevelUp(building.Level);
				}
			}
			else
			{
				PlayerPrefs.SetInt("lastLevelUpCastle", building.Level);
				MobileAppTrackerHandler.TrackCastleLevelUp(building.Level);
			}
			break;
		}
		// Existing click handlers are removed, and the window button is pointed at the building
		// details window.
		uiButton.onClick.Clear();
		windowButton.window = uiWindows.buildingDetails;
	}

	public void CreateBuilding(int buildingType)
	{
		StartCoroutine(StartCreateBuilding(buildingType));
	}

	/// <summary>
	/// Gives up before any request when GetFreeBuilder returns 0. The builder index is sent with
	/// the request and later tags the upgrade timer.
	/// </summary>
	private IEnumerator StartCreateBuilding(int buildingType)
	{
		Response response = new Response();
		BlockUI();
		int index = Game.Instance.GetFreeBuilder();
		if (index == 0)
		{
			UnBlockUI();
			yield break;
		}
		yield return StartCoroutine(m_RequestManager.CreateBuilding(response, activeTileId, buildingType, index));
		// A throwaway building made with tile -1 supplies the string id and type. The start-build
		// metric is logged whatever the response code.
		Building newBuilding = BuildingFactory.make(buildingType, -1);
		string buildingStringID = newBuilding.StringId;
		MetricsManagerHandler.Log_StartBuild(buildingStringID, "Level " + ((buildingTiles[activeTileId] == null) ? 0 : buildingTiles[activeTileId].Level));
		if (response.Code == 200)
		{
			UIWindow.ShowClean(null, true);
			if (response.Message.TryGetValue("upgradeTimer", out object value))
			{
				// Only a level-1 timer, a brand-new construction, draws the tile at once as
				// finished with the scaffold forced on.
				UpgradeBuildingTimer upgradeBuildingTimer = new UpgradeBuildingTimer((JSONNode)value, (byte)index);
				SetUpgradeTimer(upgradeBuildingTimer);
				if (upgradeBuildingTimer.Level == 1)
				{
					SetBuildingTile(newBuilding, upgradeBuildingTimer.TileId, true, true);
				}
			}
			// The builder-available marker is removed only once this build has used the last free
			// builder.
			if (Game.Instance.GetFreeBuilder() == 0)
			{
				uiScripts.uiQueue.DestroyBuildingAvailable();
			}
			switch (newBuilding.Type)
			{
			case 11:
				Game.Instance.hasUniversityBuilding = true;
				break;
			case 4:
				Game.Instance.hasStorehouseBuilding = true;
				break;
			case 13:
				Game.Instance.hasWatchtowerBuilding = true;
				break;
			case 14:
				Game.Instance.hasMarketplaceBuilding = true;
				break;
			case 15:
				Game.Instance.hasGoldMineBuilding = true;
				break;
			case 16:
				Game.Instance.hasEmbassyBuilding = true;
				break;
			case 17:
				Game.Instance.hasHallOfWarBuilding = true;
				break;
			}
		}
		UnBlockUI();
	}

	public void InstantBuild(int buildingType)
	{
		StartCoroutine(StartInstantBuild(buildingType));
	}

	/// <summary>
	/// Targets level 1 on an empty tile or the current level + 1. The base construction time is
	/// adjusted by bonuses and then sent to the server.
	/// </summary>
	private IEnumerator StartInstantBuild(int buildingType)
	{
		BlockUI();
		Response response = new Response();
		int level = 1;
		if (buildingTiles[activeTileId] != null)
		{
			level = buildingTiles[activeTileId].Level + 1;
		}
		int realTime = m_GameInstance.Requirements.getTimeNeeded(Requirements.RequirementType.Construction, buildingType, level);
		realTime = m_GameInstance.Bonuses.GetConstructionRealTime(realTime);
		yield return StartCoroutine(m_RequestManager.InstantBuild(response, activeTileId, buildingType, level, realTime));
		SoundManager.Instance.PlayCompleteActionSound();
		// Success is judged by a "building" key in the reply, not by the response code, and the
		// completion sound plays either way. The gold cost is worked out locally and used only for
		// the metric.
		if (response.Message.TryGetValue("building", out object buildingObject))
		{
			int goldNeeded = m_GameInstance.InstantBuildCosts.getGoldNeeded(realTime);
			Building building = BuildingFactory.make(buildingType, activeTileId);
			building.Level = level;
			buildingTiles[activeTileId] = building;
			// A building on tile 0 reaching level 6 also requests a new black market item.
			if (building.Tile == 0 && building.Level == 6)
			{
				RequestNewBlackMarketItem(true, null);
			}
			MetricsManagerHandler.Log_InstantBuild(buildingTiles[activeTileId].StringId, "Level " + level, goldNeeded);
			m_GameInstance.AddBuilding(building);
			SetBuildingTile(building, activeTileId, true, false);
			UINotification.Instance.Show(ScriptLocalization.BuildingCompleted, building.Name + " " + ScriptLocalization.Level + " " + building.Level, "construction_icon");
			UIWindow.ShowClean(null, true);
			uiScripts.uiQueue.SetBuildingAvailable();
		}
		UnBlockUI();
	}

	public void InstantDemolish()
	{
		StartCoroutine(IInstantDemolish());
	}

	/// <summary>
	/// Code 200 releases the embassy troops locally. Any other code shows a retry-later
	/// notification.
	/// </summary>
	private IEnumerator ISendReinforcementsHome()
	{
		Response response = new Response();
		yield return StartCoroutine(RequestManager.Instance.SendReinforcementsHome(response));
		if (response.Code == 200)
		{
			Game.Instance.EmbassyDetails.ReleaseTroops();
		}
		else
		{
			UINotification.Instance.Show(ScriptLocalization.ActionNotCompleted, ScriptLocalization.PleaseTryAgainLater, "error_icon");
		}
		yield return null;
	}

	/// <summary>
	/// An embassy (type 16) sends its reinforcements home first. Any code except 500 counts as
	/// success, and the type-13 check must run before DemolishBuilding changes the tile.
	/// </summary>
	private IEnumerator IInstantDemolish()
	{
		BlockUI();
		Response response = new Response();
		if (m_GameInstance.GetBuilding(activeTileId).Type == 16)
		{
			yield return StartCoroutine(ISendReinforcementsHome());
		}
		yield return StartCoroutine(m_RequestManager.InstantDemolish(activeTileId, response));
		if (response.Code != 500)
		{
			if (m_GameInstance.GetBuilding(activeTileId).Type == 13)
			{
				NGUITools.SetActive(uiComponents.incomingMarchButton, false);
			}
			Game.Instance.DemolishBuilding(activeTileId);
			buildingTiles[activeTileId] = null;
			GameObject tile = cityTiles[activeTileId];
			UICityTile[] tileComponents = tile.GetComponentsInChildren<UICityTile>(true);
			// The first UICityTile found under the tile, inactive children included, is reset to
			// the empty state.
			tileComponents[0].SetTileEmpty();
			MetricsManagerHandler.Log_ActionCityView("Demolish", "Instant Demolish OK button");
			UIWindow.ShowClean(null, true);
		}
		UnBlockUI();
	}

	public void UseFreeSpeedUp(QueueTimer timer = null)
	{
		StartCoroutine(StartUseFreeSpeedUp(timer));
	}

	/// <summary>
	/// An UpgradeBuildingTimer uses the builder-specific request with its Index. A null or any
	/// other timer uses the general one. Any code except 500 closes the building details window,
	/// but only if it is the current window.
	/// </summary>
	private IEnumerator StartUseFreeSpeedUp(QueueTimer timer = null)
	{
		Response response = new Response();
		BlockUI();
		if (timer != null && timer is UpgradeBuildingTimer)
		{
			yield return StartCoroutine(m_RequestManager.UseFreeSpeedUpUpgrade(response, ((UpgradeBuildingTimer)timer).Index));
		}
		else
		{
			yield return StartCoroutine(m_RequestManager.UseFreeSpeedUp(response));
		}
		if (response.Code != 500)
		{
			if (UIWindow.current == uiWindows.buildingDetails)
			{
				UIWindow.ShowClean(null, true);
			}
		}
		UnBlockUI();
	}

	/// <summary>
	/// The arguments go to IUseItem unchanged, with false as its fourth argument.
	/// </summary>
	public void UseItem(Item item, uint amount, QueueTimer timer = null, object info = null)
	{
		Item selectedItem = item;
		uint selectedAmount = amount;
		QueueTimer selectedTimer = timer;
		object selectedInfo = info;
		StartCoroutine(IUseItem(selectedItem, selectedAmount, selectedTimer, false, selectedInfo));
	}
}
