/*
 * Builds the mail window's report list from a JSON array of reports and opens a report's details
 * when its row is clicked. OnEnable requests reports and subscribes OnUpdateReports to
 * GameManager.UpdateReports. Each update wipes the grid, instantiates one row per known report
 * type, fills in its title and subtitle, and records the parsed report in a per-type dictionary
 * keyed by that row. A row's button click calls a Get*Report handler, which looks up the clicked
 * GameObject in its dictionary and passes the report to the shared UIReportDetails. OnDisable
 * unsubscribes and clears rows and dictionaries, so the list is rebuilt every time it is shown.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using SimpleJson;
using I2.Loc;

/// <summary>
/// Inspector-set prefabs for each kind of report row, plus the grid they are spawned under;
/// OnUpdateReports picks the prefab from the report's type string.
/// </summary>
[System.Serializable]
public class BattleReportEntry
{
	public GameObject battleReportPrefab;
	public GameObject basicReportPrefab;
	public GameObject inviteReportPrefab;
	public GameObject eventReportPrefab;
	public GameObject rallyReportPrefab;
	public GameObject allianceEventPrizeReportPrefab;
	public GameObject grid;
}

public class UIReports : MonoBehaviour
{
	/// <summary>
	/// Each spawned row has its left and right anchors pinned to this object with zero offset, so
	/// every row matches its width.
	/// </summary>
	public GameObject anchorObject;
	/// <summary>
	/// Shown only when an update delivers an empty array.
	/// </summary>
	public GameObject noReportsContainer;

	public BattleReportEntry reportGameObject;

	private UIGrid reportGrid;

	private UIPanel reportPanel;

	private UIScrollView reportScrollView;

	/// <summary>
	/// Shared details view that every click handler hands its report to; found in Awake through the
	/// mail view.
	/// </summary>
	private UIReportDetails reportsScript;

	/// <summary>
	/// One map per report class, each keyed by the row GameObject created for that report; click
	/// handlers find the clicked row here, and ClearElements empties all thirteen maps.
	/// </summary>
	private Dictionary<GameObject, BattleReport> battleReportDetails = new Dictionary<GameObject, BattleReport>();
	private Dictionary<GameObject, GatherReport> gatherReportDetails = new Dictionary<GameObject, GatherReport>();
	private Dictionary<GameObject, ScoutReport> scoutReportDetails = new Dictionary<GameObject, ScoutReport>();
	private Dictionary<GameObject, TradeReport> tradeReportDetails = new Dictionary<GameObject, TradeReport>();
	private Dictionary<GameObject, KingTaxReport> kingTaxReportDetails = new Dictionary<GameObject, KingTaxReport>();
	private Dictionary<GameObject, EventPrizeReport> eventPrizeReportDetails = new Dictionary<GameObject, EventPrizeReport>();
	private Dictionary<GameObject, InviteReport> inviteReportDetails = new Dictionary<GameObject, InviteReport>();
	private Dictionary<GameObject, MonsterReport> monsterReportDetails = new Dictionary<GameObject, MonsterReport>();
	private Dictionary<GameObject, ShieldExpirationReport> shieldExpirationReportDetails = new Dictionary<GameObject, ShieldExpirationReport>();
	private Dictionary<GameObject, AllianceGiftLevelReport> allianceGiftLevelReportDetails = new Dictionary<GameObject, AllianceGiftLevelReport>();
	private Dictionary<GameObject, AllianceEventPrizeReport> allianceEventPrizeReportDetails = new Dictionary<GameObject, AllianceEventPrizeReport>();
	private Dictionary<GameObject, KingdomPassExpiredRaport> kingdomPassExpiredReportDetails = new Dictionary<GameObject, KingdomPassExpiredRaport>();
	private Dictionary<GameObject, SupplyExpirationReport> supplyExpirationReportDetails = new Dictionary<GameObject, SupplyExpirationReport>();

	/// <summary>
	/// Caches components once; the grid's custom sort is set here, so every later Reposition orders
	/// rows with it.
	/// </summary>
	void Awake()
	{
		reportGrid = reportGameObject.grid.GetComponent<UIGrid>();
		reportScrollView = GetComponent<UIScrollView>();
		reportsScript = GameManager.Instance.uiScripts.uiMail.mailView.reportDetails.GetComponent<UIReportDetails>();
		reportPanel = GetComponent<UIPanel>();
		reportGrid.onCustomSort = UIInbox.SortByNameReversed;
	}

	/// <summary>
	/// Sets the mail mode to reports, requests reports and subscribes the handler that builds the
	/// rows; OnDisable removes this subscription.
	/// </summary>
	void OnEnable()
	{
		GameManager.Instance.uiScripts.uiMail.activeType = "report";
		GameManager.Instance.GetReports();
		GameManager.UpdateReports += OnUpdateReports;
		
		// this is needed in case the conversation was deleted and will never be opened again
		if (UIWindow.current.gameObject == GameManager.Instance.uiScripts.uiMail.mailView.conversation)
		{
			NGUITools.SetActive(GameManager.Instance.uiScripts.uiMail.mailView.conversation, false);
			UIWindow.mHistory.Pop();
		}
		
		// this is needed in case the new mail compose window was never closed
		if (UIWindow.current.gameObject == GameManager.Instance.uiScripts.uiMail.mailView.compose)
		{
			NGUITools.SetActive(GameManager.Instance.uiScripts.uiMail.mailView.compose, false);
			UIWindow.mHistory.Pop();
		}
		
		// The report panel becomes the current window only after the checks above have compared
		// against the window that was current before.
		UIWindow.current = reportPanel;
	}

	/// <summary>
	/// Destroys every row under the grid and empties all report maps. The while loop relies on each
	/// NGUITools.Destroy detaching the child at once, otherwise childCount would not drop. During
	/// shutdown the rows are left alone, but the maps are still cleared.
	/// </summary>
	void ClearElements()
	{
		if(!GameManager.isShuttingDown)
		{
			while (reportGameObject.grid.transform.childCount > 0)
			{
				NGUITools.Destroy(reportGameObject.grid.transform.GetChild(0).gameObject);
			}
		}
		battleReportDetails.Clear();
		gatherReportDetails.Clear();
		scoutReportDetails.Clear();
		tradeReportDetails.Clear();
		kingTaxReportDetails.Clear();
		eventPrizeReportDetails.Clear();
		inviteReportDetails.Clear();
		monsterReportDetails.Clear();
		shieldExpirationReportDetails.Clear();
		allianceGiftLevelReportDetails.Clear();
		allianceEventPrizeReportDetails.Clear();
		kingdomPassExpiredReportDetails.Clear();
		supplyExpirationReportDetails.Clear();
	}

	/// <summary>
	/// Undoes OnEnable: resets the mail lists, unsubscribes so that no update builds rows while
	/// hidden, discards all rows, then passes the mail window to UIWindow.CheckAndHideWindow.
	/// </summary>
	void OnDisable()
	{
		GameManager.Instance.uiScripts.uiMail.ResetLists();
		GameManager.UpdateReports -= OnUpdateReports;
		ClearElements();
		UIWindow.CheckAndHideWindow(GameManager.Instance.uiWindows.mail);
	}

	/// <summary>
	/// Click handler for rally and attack rows. UIButton.current is the clicked row's button and
	/// its GameObject is the map key; a row missing from the map is ignored.
	/// </summary>
	public void GetBattleReport()
	{
		GameObject tempGameObject = UIButton.current.gameObject;
		BattleReport battleReport;
		if (battleReportDetails.TryGetValue(tempGameObject, out battleReport))
		{
			reportsScript.ShowBattleReport(battleReport);
		}
	}

	public void GetGatherReport()
	{
		GameObject tempGameObject = UIButton.current.gameObject;
		GatherReport gatherReport;
		if (gatherReportDetails.TryGetValue(tempGameObject, out gatherReport))
		{
			reportsScript.ShowGatherReport(gatherReport);
		}
	}

	public void GetShieldDeactivatedReport()
	{
		GameObject tempGameObject = UIButton.current.gameObject;
		ShieldExpirationReport shieldExpirationReport;
		if (shieldExpirationReportDetails.TryGetValue(tempGameObject, out shieldExpirationReport))
		{
			reportsScript.ShowShieldReport(shieldExpirationReport);
		}
	}

	public void GetSupplyExpirationReport()
	{
		var tempGameObject = UIButton.current.gameObject;
		SupplyExpirationReport supplyExpirationReport;
		if (supplyExpirationReportDetails.TryGetValue(tempGameObject, out supplyExpirationReport))
		{
			reportsScript.ShowSupplyReport(supplyExpirationReport);
		}
	}
	
	/// <summary>
	/// Runs the lookup in a coroutine, so the details view opens at the end of the frame in which
	/// the click happened.
	/// </summary>
	public void GetAllianceGiftLevelReport()
	{
		StartCoroutine(IGetAllianceGiftLevelReport());		
	}
	
	IEnumerator IGetAllianceGiftLevelReport()
	{
		// The clicked object is read before the yield, because UIButton.current belongs to the
		// click being dispatched and may not refer to this button a frame later.
		GameObject selectedReport = UIButton.current.gameObject;
		yield return new WaitForEndOfFrame();
		AllianceGiftLevelReport chosenReport;
		if (allianceGiftLevelReportDetails.TryGetValue(selectedReport, out chosenReport))
		{
			reportsScript.ShowAllianceGiftLevelReport(chosenReport);
		}
	}

	public void GetAllianceEventPrizeReport()
	{
		StartCoroutine(IGetAllianceEventPrizeReport());		
	}
	
	IEnumerator IGetAllianceEventPrizeReport()
	{
		GameObject selectedReport = UIButton.current.gameObject;
		yield return new WaitForEndOfFrame();
		AllianceEventPrizeReport chosenReport;
		if (allianceEventPrizeReportDetails.TryGetValue(selectedReport, out chosenReport))
		{
			reportsScript.ShowAllianceEventPrizeReport(chosenReport);
		}
	}

	public void GetInviteReport()
	{
		StartCoroutine(IGetInviteReport());		
	}
	
	IEnumerator IGetInviteReport()
	{
		GameObject selectedReport = UIButton.current.gameObject;
		yield return new WaitForEndOfFrame();
		InviteReport chosenReport;
		if (inviteReportDetails.TryGetValue(selectedReport, out chosenReport))
		{
			reportsScript.ShowInviteReport(chosenReport);
		}
	}
	
	public void GetTradeReport()
	{
		StartCoroutine(IGetTradeReport());
	}
	
	IEnumerator IGetTradeReport()
	{
		GameObject selectedReport =  UIButton.current.gameObject;
		yield return new WaitForEndOfFrame();
		TradeReport chosenReport;
		if (tradeReportDetails.TryGetValue(selectedReport , out chosenReport))
		{
			reportsScript.ShowTradeReport(chosenReport);
		}
	}

	public void GetKingTaxReport()
	{
		StartCoroutine(IGetKingTaxReport());
	}
	
	IEnumerator IGetKingTaxReport()
	{
		GameObject selectedReport = UIButton.current.gameObject;
		yield return new WaitForEndOfFrame();
		KingTaxReport chosenReport;
		if (kingTaxReportDetails.TryGetValue(selectedReport , out chosenReport))
		{
			reportsScript.ShowKingTaxReport(chosenReport);
		}
	}
	
	public void GetEventPrizeReport()
	{
		StartCoroutine(IGetEventPrizeReport());		
	}
	
	IEnumerator IGetEventPrizeReport()
	{
		GameObject selectedReport = UIButton.current.gameObject;
		yield return new WaitForEndOfFrame();
		EventPrizeReport chosenReport;
		if (eventPrizeReportDetails.TryGetValue(selectedReport, out chosenReport))
		{
			reportsScript.ShowEventPrizeReport(chosenReport);
		}
	}
	
	public void GetScoutReport()
	{
		StartCoroutine(IGetScoutReport());
	}

	public IEnumerator IGetScoutReport()
	{
		GameObject selectedReport =  UIButton.current.gameObject;
		yield return new WaitForEndOfFrame();
		ScoutReport chosenReport;
		if (scoutReportDetails.TryGetValue(selectedReport , out chosenReport))
		{
			reportsScript.ShowScoutReport(chosenReport);
		}
	}

	/// <summary>
	/// Monster rows use the battle prefab but are stored in their own map, so their clicks route
	/// here and not to GetBattleReport.
	/// </summary>
	public void GetMonsterReport()
	{
		StartCoroutine(IGetMonsterReport());		
	}

	public IEnumerator IGetMonsterReport()
	{
		GameObject selectedReport = UIButton.current.gameObject;
		yield return new WaitForEndOfFrame();
		MonsterReport chosenReport;
		if (monsterReportDetails.TryGetValue(selectedReport, out chosenReport))
		{
			reportsScript.ShowMonsterReport(chosenReport);
		}
	}
	
	public void GetKingdomPassExpiredReport()
	{
		StartCoroutine(IGetKingdomPassExpiredReport());		
	}
	
	public IEnumerator IGetKingdomPassExpiredReport()
	{
		GameObject selectedReport = UIButton.current.gameObject;
		yield return new WaitForEndOfFrame();
		KingdomPassExpiredRaport chosenReport;
		if (kingdomPassExpiredReportDetails.TryGetValue(selectedReport, out chosenReport))
		{
			reportsScript.ShowKingdomPassExpiredReport(chosenReport);
		}
	}
	
	/// <summary>
	/// Rebuilds the whole list from the array. Old rows and mappings go first, so rows never
	/// accumulate across updates, and the mail's message list is reset before rows are added back
	/// to it.
	/// </summary>
	void OnUpdateReports(JSONArray reportsArray)
	{
		ClearElements();
		GameManager.Instance.uiScripts.uiMail.ResetLists();

		// The placeholder is visible exactly when the array is empty.
		if (reportsArray.Count > 0)
		{
			NGUITools.SetActive(noReportsContainer, false);
		}
		else
		{
			NGUITools.SetActive(noReportsContainer, true);
		}

		foreach (JSONNode eventJson in reportsArray)
		{
			Report baseReport = null;
			string reportType = ConvertJson.ToString(eventJson.GetValue("type"));
			
			GameObject reportPrefab = null;
			string messageTitle = string.Empty;
			string messageSubtitle = string.Empty;
			
			// The first pass chooses only the prefab; unknown types are skipped before any row is
			// instantiated.
			switch (reportType)
			{
				case ("rally"):
					reportPrefab = reportGameObject.rallyReportPrefab;
					break;
				// Monster attacks share the battle prefab, which carries the attackStatus label
				// filled in below.
				case ("monsterAttack"):
				case ("attack"):
					reportPrefab = reportGameObject.battleReportPrefab;
					break;
				case ("gather"):
				case ("scout"):
				case ("trade"):
				case ("kingTax"):
				case ("shieldDeactivated"):
				case ("allianceGiftLevel"):
				case ("kingdomPassExpired"):
				case ("supplyExpired"):
					reportPrefab = reportGameObject.basicReportPrefab;
					break;
				case ("acceptedInvite"):
					reportPrefab = reportGameObject.inviteReportPrefab;
					break;
				case ("eventPrize"):
					reportPrefab = reportGameObject.eventReportPrefab;
					break;
				case ("allianceEventPrize"):
					reportPrefab = reportGameObject.allianceEventPrizeReportPrefab;
					break;
				default:
					continue;
			}
			
			// Instantiates the row under the grid; the prefab must carry UIReportMessage, UIWidget
			// and UIButton, since all three are used below.
			GameObject newReport = NGUITools.AddChild(reportGameObject.grid, reportPrefab);
			UIReportMessage newReportUI = newReport.GetComponent<UIReportMessage>();
			UIWidget newReportWidget = newReport.GetComponent<UIWidget>();

			// Zero absolute offsets on both sides stretch the row exactly between the anchor
			// object's edges.
			newReportWidget.leftAnchor.target = anchorObject.transform;
			newReportWidget.leftAnchor.absolute = 0;
			
			newReportWidget.rightAnchor.target = anchorObject.transform;
			newReportWidget.rightAnchor.absolute = 0;
			
			// Applies the new anchor targets now instead of waiting for NGUI's next anchor update.
			newReportWidget.ResetAndUpdateAnchors();

			// The second pass parses the report class for the type, builds the title and subtitle,
			// registers the row in its map and wires the click handler.
			switch (reportType)
			{
				case ("rally"):
				case ("attack"):
					// Rally and attack both parse as BattleReport and share GetBattleReport.
					BattleReport battleReport = new BattleReport(eventJson);
					baseReport = battleReport;

					Vector2 reportCoordinates = new Vector2(battleReport.BattleCoordinates.GetValue("x").ToInt32(),
					                                        battleReport.BattleCoordinates.GetValue("y").ToInt32());
				
					// If the target's display grid position is the war zone centre, the wonder's
					// name replaces the coordinates in the title.
					string targetCoordinates = Game.Instance.Kingdoms.GetKingdomDisplayGridPosition(reportCoordinates) == WarZone.GetCenterDisplayCoordinates() ? ScriptLocalization.WonderName : Game.Instance.Kingdoms.GetDisplayCoordinatesWithKingdomString(reportCoordinates);
					bool isGathering = battleReport.TargetType == ReportTargetType.Gathering;
					// An empty defender name at the centre also shows the wonder's name; otherwise
					// the alliance acronym is joined directly to the defender name with no
					// separator.
					string battleUserName = string.Equals(battleReport.DefenderName,string.Empty) && Game.Instance.Kingdoms.GetKingdomDisplayGridPosition(reportCoordinates) == WarZone.GetCenterDisplayCoordinates() ? ScriptLocalization.WonderName : battleReport.DefenderAllianceAcronym + battleReport.DefenderName;
					if (reportType == "rally")
					{
						messageTitle = ScriptLocalization.RallyMessageTitle + " " + targetCoordinates;
						messageSubtitle = battleReport.AttackerAllianceAcronym + battleReport.AttackerName + " " + ScriptLocalization.Attacked + " " + battleUserName;
					}
					else
					{
						// Gathering targets use the gathering templates. In both branches, when
						// AttackerId equals the current user, the HaveBeenAttacked template gets
						// the defender's name; otherwise the HaveAttacked template gets the
						// attacker's acronym and name.
						if (isGathering)
						{
							messageTitle = ScriptLocalization.BattleAt + " " + targetCoordinates;
							messageSubtitle = battleReport.AttackerId == Game.Instance.User.Id ? ScriptLocalization.HaveBeenAttackedGatheringReportSubTitle.Replace("{PLAYER_NAME}", battleUserName) : ScriptLocalization.HaveAttackedGatheringReportSubTitle.Replace("{PLAYER_NAME}", battleReport.AttackerAllianceAcronym + battleReport.AttackerName);
						}
						else
						{
							messageTitle = ScriptLocalization.BattleAt + " " + targetCoordinates;
							messageSubtitle = battleReport.AttackerId == Game.Instance.User.Id ? ScriptLocalization.HaveBeenAttackedReportSubTitle.Replace("{PLAYER_NAME}", battleUserName) : ScriptLocalization.HaveAttackedReportSubTitle.Replace("{PLAYER_NAME}", battleReport.AttackerAllianceAcronym + battleReport.AttackerName);	
						}
					}
				
					// NGUI color markup wraps the upper-cased word in [RRGGBBAA]...[-]. Victory
					// and Draw each get their own tag, and any other result shows as defeat.
					newReportUI.attackStatus.text = battleReport.IsWinner == BattleResult.Victory ? "[B5E121FF]" + ScriptLocalization.Victory.ToUpper() + "[-]" : (battleReport.IsWinner == BattleResult.Draw ? "[FFA71EFF]" + ScriptLocalization.Draw.ToUpper() + "[-]" : "[D8004CFF]" + ScriptLocalization.Defeat.ToUpper() + "[-]");					
					battleReportDetails.Add(newReport, battleReport);
					EventDelegate.Add(newReport.GetComponent<UIButton>().onClick, GetBattleReport);
					break;
				
				case("gather"):
					GatherReport gatherReport = new GatherReport(eventJson);
					baseReport = gatherReport;
					messageTitle = ScriptLocalization.ResourceGatheringReportTitle;
					
					// TileLevel 0 selects the no-resource text. Otherwise TileLevel 3, for
					// example, gives the localized Level, then 3, then the tile name at index
					// (int)TileType in kingdomTileNames.
					if (gatherReport.TileLevel == 0)
					{
						messageSubtitle = ScriptLocalization.NoResourceGatheringReportText;
					}
					else
					{
						messageSubtitle = ScriptLocalization.Level + " " + gatherReport.TileLevel + " " + ResourcesTypes.kingdomTileNames[(int)gatherReport.TileType];
					}
					gatherReportDetails.Add(newReport, gatherReport);
					EventDelegate.Add(newReport.GetComponent<UIButton>().onClick, GetGatherReport);
					break;
				
				case ("scout"):
					ScoutReport scoutReport = new ScoutReport(eventJson);
					baseReport = scoutReport;
					// Scouting at the centre shows the wonder's name in the title, and also as the
					// player name when no scouted name is given.
					bool scoutedWonder = Game.Instance.Kingdoms.GetKingdomDisplayGridPosition(scoutReport.ScoutCoordinates) == WarZone.GetCenterDisplayCoordinates();
					bool isAntiScout = scoutReport.IsAntiscout;
					bool isScouter = scoutReport.ScouterUserId == Game.Instance.User.Id;
					bool scoutingGathering = scoutReport.TargetType == ReportTargetType.Gathering;

					string scoutCoordinates = scoutedWonder ? ScriptLocalization.WonderName : Game.Instance.Kingdoms.GetDisplayCoordinatesWithKingdomString(scoutReport.ScoutCoordinates);
					string playerName = string.Equals(scoutReport.ScoutedUserName, string.Empty) && scoutedWonder ? ScriptLocalization.WonderName : scoutReport.ScoutedUserName;
					messageTitle = (isAntiScout ? ScriptLocalization.AntiScoutScoutAt : ScriptLocalization.ScoutAt) +  " "+ scoutCoordinates;
					
					// The scouter gets the HaveScouted texts, while the scouted side gets the tile
					// variant when the target was a gathering tile; anti-scout reports use the
					// AntiScout variants in every branch.
					if (isScouter)
					{
						if (isAntiScout)
						{
							messageSubtitle = ScriptLocalization.AntiScoutHaveScouted;	
						}
						else
						{
							messageSubtitle = ScriptLocalization.HaveScouted; 
						}
					}
					else	
					{
						if (isAntiScout)
						{
							messageSubtitle = scoutingGathering ? ScriptLocalization.AntiScoutTileHaveBeenScoutedReportTitle : ScriptLocalization.AntiScoutHaveBeenScoutedReportTitle;
						}
						else
						{
							messageSubtitle = scoutingGathering ? ScriptLocalization.TileHaveBeenScoutedReportTitle : ScriptLocalization.HaveBeenScoutedReportTitle ;
						}
					}

					// If the scouted name is the current user's, {PLAYER_NAME} becomes the
					// scouter's name, otherwise the scouted name; templates without that
					// placeholder are left unchanged by Replace.
					if (playerName == Game.Instance.User.Name)
					{
						messageSubtitle = messageSubtitle.Replace("{PLAYER_NAME}", scoutReport.ScouterUserName);
					}			
					else
					{
						messageSubtitle = messageSubtitle.Replace("{PLAYER_NAME}", playerName);
					}
					
					scoutReportDetails.Add(newReport, scoutReport);
					EventDelegate.Add(newReport.GetComponent<UIButton>().onClick, GetScoutReport);
					break;
				
				case ("trade"):
					TradeReport tradeReport = new TradeReport(eventJson);
					baseReport = tradeReport;
					// When the current user is the sender, the delivered title is used and
					// {PLAYER} gets the receiver's name; otherwise the received title is used with
					// the sender's name.
					messageTitle = tradeReport.SenderUserId == Game.Instance.User.Id ? ScriptLocalization.ResourcesDelivered : ScriptLocalization.ResourcesReceived;
					messageSubtitle = tradeReport.SenderUserId == Game.Instance.User.Id ? ScriptLocalization.ResourcesDeliveredMessage.Replace("{PLAYER}", tradeReport.ReceiverUserName) : ScriptLocalization.ResourcesReceivedMessage.Replace("{PLAYER}", tradeReport.SenderUserName);
					tradeReportDetails.Add(newReport, tradeReport);
					EventDelegate.Add(newReport.GetComponent<UIButton>().onClick, GetTradeReport);
					break;
				
				case ("kingTax"):
					KingTaxReport kingReport = new KingTaxReport(eventJson);
					baseReport = kingReport;
					messageTitle = ScriptLocalization.ReportKingTaxTitle;
					messageSubtitle = string.Empty;
					kingTaxReportDetails.Add(newReport, kingReport);
					EventDelegate.Add(newReport.GetComponent<UIButton>().onClick, GetKingTaxReport);
					break;

				case ("acceptedInvite"):
					InviteReport inviteReport = new InviteReport(eventJson);
					baseReport = inviteReport;
					messageTitle = ScriptLocalization.InvitedFriendJoinReportTitle;
					messageSubtitle = ScriptLocalization.InvitedFriendJoinReportSubtitle;
					inviteReportDetails.Add(newReport, inviteReport);
					EventDelegate.Add(newReport.GetComponent<UIButton>().onClick, GetInviteReport);
					break;
				
				case ("eventPrize"):
					EventPrizeReport eventPrize = new EventPrizeReport(eventJson);
					baseReport = eventPrize;
					// Position 0 selects the general prize texts; any other position selects the
					// Top100 texts.
					if (eventPrize.Position == 0)
					{
						messageTitle = ScriptLocalization.EventPrizeMessageTitle;
						messageSubtitle = ScriptLocalization.EventPrizeMessageSubtitle;
					}
					else
					{
						messageTitle = ScriptLocalization.EventPrizeMessageTitleTop100;
						messageSubtitle = ScriptLocalization.EventPrizeMessageSubtitleTop100;
					}
					eventPrizeReportDetails.Add(newReport, eventPrize);
					EventDelegate.Add(newReport.GetComponent<UIButton>().onClick, GetEventPrizeReport);
					break;
					
				case ("monsterAttack"):
					MonsterReport monsterReport = new MonsterReport(eventJson);
					baseReport = monsterReport;
					// Only the title depends on IsFirstKill; the subtitle is the monster's name
					// and level either way.
					if (monsterReport.IsFirstKill == true)
					{
						messageTitle = ScriptLocalization.FirstKillMessageTitle;
						messageSubtitle = monsterReport.MonsterName + " " + ScriptLocalization.Level + " " + monsterReport.MonsterLevel;
					}
					else
					{
						messageTitle = ScriptLocalization.MonsterReportTitle;
						messageSubtitle = monsterReport.MonsterName + " " + ScriptLocalization.Level + " " + monsterReport.MonsterLevel;
					}
				
					// Monster results have no draw: HasWon true shows victory, anything else shows
					// defeat.
					newReportUI.attackStatus.text = monsterReport.HasWon==true ? "[B5E121FF]" + ScriptLocalization.Victory.ToUpper() + "[-]" : "[D8004CFF]" + ScriptLocalization.Defeat.ToUpper() + "[-]";
					monsterReportDetails.Add(newReport, monsterReport);
					EventDelegate.Add(newReport.GetComponent<UIButton>().onClick, GetMonsterReport);
					break;
				
				case ("shieldDeactivated"):
					ShieldExpirationReport shieldExpirationReport = new ShieldExpirationReport(eventJson);
					baseReport = shieldExpirationReport;
					messageTitle = ScriptLocalization.ShieldDeactivatedReportTitle;
					// ShieldDuration 0 selects the no-shield-type description. Otherwise {TIME}
					// gets the old shield duration, and {TIMESTAMP} gets the universal time
					// followed by " GMT" and a line break. A newline and the localized reason
					// follow; the reason's key is the prefix plus ReasonType passed through
					// UppercaseFirst.
					messageSubtitle = (shieldExpirationReport.ShieldDuration == 0 ? ScriptLocalization.ShieldDeactivatedReportDescriptionNoShieldType : ScriptLocalization.ShieldDeactivatedReportDescription
						.Replace("{TIME}", shieldExpirationReport.ShieldDuration.FormatTimeFriendly())
							.Replace("{TIMESTAMP}", shieldExpirationReport.Timestamp.FormatTimeToUniversalFromString() + " GMT" +System.Environment.NewLine)) 
						+ "\n"
						+ ScriptLocalization.Get("ShieldDeactivatedReportReason" + shieldExpirationReport.ReasonType.UppercaseFirst());

					// These replacements reach only placeholders that remain, so the new shield
					// duration fills {TIME} only where the earlier step left one, for instance
					// when ShieldDuration was 0 and that step was skipped.
					if (shieldExpirationReport.HasAttacked)
					{
						messageSubtitle = messageSubtitle.Replace("{PLAYER_NAME}", shieldExpirationReport.DefenderName);
					}
					if (shieldExpirationReport.NewShield)
					{
						messageSubtitle = messageSubtitle.Replace("{TIME}", shieldExpirationReport.NewShieldDuration.FormatTimeFriendly());
					}
					shieldExpirationReportDetails.Add(newReport, shieldExpirationReport);
					EventDelegate.Add(newReport.GetComponent<UIButton>().onClick, GetShieldDeactivatedReport);
					break;

				case ("supplyExpired"):
					var supplyExpirationReport = new SupplyExpirationReport(eventJson);
					baseReport = supplyExpirationReport;
					// The item name comes from a localization key built from the id: SupplyId 7
					// gives key SupplyItem7, whose text fills {ITEM_NAME}.
					messageTitle = ScriptLocalization.SupplyExpiredMessageTitle.Replace("{ITEM_NAME}", ScriptLocalization.Get($"SupplyItem{supplyExpirationReport.SupplyId}"));
					messageSubtitle = ScriptLocalization.SupplyExpiredMessageSubtitle;
					supplyExpirationReportDetails.Add(newReport, supplyExpirationReport);
					EventDelegate.Add(newReport.GetComponent<UIButton>().onClick, GetSupplyExpirationReport);
					break;

				case ("allianceGiftLevel"):
					AllianceGiftLevelReport allianceGiftLevelReport = new AllianceGiftLevelReport(eventJson);
					baseReport = allianceGiftLevelReport;
					messageTitle = ScriptLocalization.AllianceGiftLevelIncreasedHeader;
					messageSubtitle = ScriptLocalization.AllianceGiftLevelIncreasedContent;
					allianceGiftLevelReportDetails.Add(newReport, allianceGiftLevelReport);
					EventDelegate.Add(newReport.GetComponent<UIButton>().onClick, GetAllianceGiftLevelReport);
					break;
				case ("allianceEventPrize"):
					AllianceEventPrizeReport allianceEventPrizeReport = new AllianceEventPrizeReport(eventJson);
					baseReport = allianceEventPrizeReport;
					// IsTop10Prize switches both the title and the subtitle to their Top10
					// versions.
					messageTitle = allianceEventPrizeReport.IsTop10Prize ? ScriptLocalization.AllianceEventPrizeMessageTitleTop10 : ScriptLocalization.AlianceEventPrizeMessageTitle;
					messageSubtitle = allianceEventPrizeReport.IsTop10Prize ? ScriptLocalization.AllianceEventPrizeMessageSubtitleTop10 : ScriptLocalization.AllianceEventPrizeMessageSubtitle;
					allianceEventPrizeReportDetails.Add(newReport, allianceEventPrizeReport);
					EventDelegate.Add(newReport.GetComponent<UIButton>().onClick, GetAllianceEventPrizeReport);
					break;
				case ("kingdomPassExpired"):
					KingdomPassExpiredRaport kingdomPassExpiredReport = new KingdomPassExpiredRaport(eventJson);
					baseReport = kingdomPassExpiredReport;
					messageTitle = ScriptLocalization.KingdomPassExpiredReportTitle;
					messageSubtitle = ScriptLocalization.KingdomPassExpiredReportSubtitle;
					kingdomPassExpiredReportDetails.Add(newReport, kingdomPassExpiredReport);
					EventDelegate.Add(newReport.GetComponent<UIButton>().onClick, GetKingdomPassExpiredReport);
					break;
				default:
					continue;
			}

			// Every created row joins the mail's report message list, which was reset at the top
			// of this method.
			GameManager.Instance.uiScripts.uiMail.reportMessages.Add(newReportUI);

			// The row name carries the timestamp; the grid applies the custom comparer set in
			// Awake when it repositions.
			newReport.name = "report_" + baseReport.Timestamp;
			// An unread report shows the unread state, anything else the read state.
			if (!baseReport.IsRead)
			{
				newReportUI.SetUnreadState();
			}
			else
			{
				newReportUI.SetReadState();		
			}
			
			// Hands the texts, timestamp and parsed report to the row for display.
			newReportUI.SetMessageData(messageTitle, messageSubtitle, baseReport.Timestamp, baseReport);
						
			// Resets the scroll view after each added row.
			reportScrollView.ResetPosition();
		}
		// Sorts and lays out the rows once, after all have been added.
		reportGrid.Reposition();
		// Releases the UI block; this also runs for an empty array, where the loop simply doesn't
		// execute.
		GameManager.Instance.UnBlockUI();
	}
}
