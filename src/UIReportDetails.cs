/*
 * Fills and shows the mail panel that displays one report in detail, with one public Show method
 * per report kind. Each Show method hides every child of reportsDetailsHolder, turns on the holder
 * for its kind, stores the report in currentReport and opens the panel through UIWindow.Show. It
 * then writes the shared title and subtitle and that holder's labels and generated rows. Row lists
 * are built with AddScoutRow or NGUITools.AddChild, and section sizes are forced through
 * SetupModuleAnchors. When the component is enabled it uses currentReport to mark an unread report
 * as read after a short timer and to fade the battle holder in; OnDisable stops both timers.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;


public class UIReportDetails : MonoBehaviour {
	/// <summary>
	/// Parent of every per-kind holder. Each Show method deactivates all of its children first, so
	/// only the holder switched on afterwards stays visible.
	/// </summary>
	public GameObject reportsDetailsHolder;
	/// <summary>
	/// Shared header labels written by every Show method. Methods that have no subtitle set
	/// reportDetails to empty so text from the previously shown report does not remain.
	/// </summary>
	public UILabel reportTitle;
	public UILabel reportDetails;
	public UIWidget battleReportHolder;
	public UIWidget gatherReportHolder;
	public UIWidget scoutReportHolder;
	public UIWidget tradeReportHolder;
	public UIWidget inviteReportHolder;
	public UIWidget eventPrizeReportHolder;
	public UIWidget monsterReportHolder;
	public UIWidget allianceGiftLevelReportHolder;
	public UIWidget allianceEventPrizeReportHolder;
	public UIWidget kingTaxReportHolder;
	public UIWidget shieldDeactivateReportHolder;
	public UIWidget supplyExpirationReportHolder;
	public UIWidget kingdomPassExpiredReportHolder;
	/// <summary>
	/// Shown for battle and monster reports and for scout reports where the user was not the
	/// target. Every other Show method hides it, and only those three paths write goToMapCoords.
	/// </summary>
	public GameObject goToMapButton;
	/// <summary>
	/// Only ShowBattleReport turns this on, and it does so after UIWindow.Show. OnEnable and most
	/// other Show methods switch it off. Clicking it copies battleReportCoords.
	/// </summary>
	public GameObject copyCoordonateButton;
	public BattleReportDetails battleReport;
	public GatherReportDetails gatherReport;
	public ScoutReportDetails scoutReport;
	public TradeReportDetails tradeReport;
	public InviteReportDetails inviteReport;
	public AllianceGiftLevelReportDetails allianceGiftLevelReport;
	public AllianceEventPrizeReportDetails allianceEventPrizeReport;
	public EventPrizeReportDetails eventPrizeReport;
	public MonsterReportDetails monsterReport;
	/// <summary>
	/// Uses the trade report's detail type, so ShowKingTaxReport fills the same kind of grid, row
	/// prefab and widgets as ShowTradeReport.
	/// </summary>
	public TradeReportDetails kingTaxReport;
	public ShieldDeactivateReportDetails shieldDeactivateReport;
	public KingdomPassExpiredReportDetails kingdomPassExpiredReport;
	public SupplyExpirationReportDetails supplyExpiredReport;
	
	/// <summary>
	/// Created in OnEnable only when the current report is unread, and stopped in OnDisable under
	/// the same condition.
	/// </summary>
	private Timer timeToMarkAsRead;
	/// <summary>
	/// Drives the delayed fade-in of the battle holder started in OnEnable; stopped in OnDisable
	/// when set.
	/// </summary>
	private Timer timeToShowMessages;
	/// <summary>
	/// Last report shown. Every Show method assigns it before calling UIWindow.Show, and OnEnable,
	/// OnDisable and IReadReport read it. It stays null until the first Show call, which is why
	/// OnEnable checks for null.
	/// </summary>
	private Report currentReport;
	/// <summary>
	/// Display x, y and kingdom (as z), truncated to ints by GoToMap. Only the battle, scout and
	/// monster paths write it; any other report leaves the previous value in place.
	/// </summary>
	private Vector3 goToMapCoords = Vector3.zero;
	/// <summary>
	/// Battle coordinates of the last battle report shown, handed to GameManager.CopyCoordinates by
	/// the copy button.
	/// </summary>
	private Vector2 battleReportCoords = Vector2.zero;

	public void GoToMap(){
		GameManager.Instance.GoToMapCoordinates((int)goToMapCoords.x, (int)goToMapCoords.y, (int)goToMapCoords.z);
	}
	public void CopyCoordinates()
	{ 
		GameManager.Instance.CopyCoordinates(battleReportCoords);
	}
	
	/// <summary>
	/// Works out from the report and the user's id which side the user is on, whether the
	/// defender's tile is the wonder and whether the target was a gathering tile. It then fills the
	/// header, banner, resources, items and both army columns, and finally passes these flags to
	/// SetupBattleVisuals to show or hide sections. Coordinates in the report are JSON nodes whose
	/// x and y values are read as ints.
	/// </summary>
	public void ShowBattleReport(BattleReport report){
		Vector2 defenderPos = new Vector2(report.DefenderCoordinates.GetValue("x").ToInt32(), report.DefenderCoordinates.GetValue("y").ToInt32());
		// The defender's tile counts as the wonder when its kingdom display grid position equals
		// WarZone's centre display coordinates.
		bool isWonder = Game.Instance.Kingdoms.GetKingdomDisplayGridPosition(defenderPos) == WarZone.GetCenterDisplayCoordinates();
		bool isAttackOnTile = (report.TargetType == ReportTargetType.Gathering);
		
		int itemsGainedCount = 0;
		bool lostAllTroops = false;
		// True when a gathering tile was hit, the user is among the defenders, and the defenders
		// have no survivors, e.g. 500 initial minus 500 lost gives 0.
		bool isAttackedGathering = (isAttackOnTile && report.DefenderMembers.ContainsKey((uint)Game.Instance.User.Id) && (report.DefenderInitialTroopsAmount - report.DefenderTroopsLostAmount == 0));
		// True when the user is among the attackers and the attackers have no survivors, e.g. 800
		// initial minus 800 lost gives 0.
		bool isAttacking = ((report.AttackerInitialTroopsAmount - report.AttackerTroopsLostAmount == 0) && report.AttackerMembers.ContainsKey((uint)Game.Instance.User.Id));
		// Either case switches to the lost-all-troops view. The detail filling below is skipped,
		// and SetupBattleVisuals shows lostAllTroopsWidget in place of the army, resource, hero
		// and details sections.
		if (isAttacking || isAttackedGathering)
		{
			lostAllTroops = true;
		}


		// Battle reports always offer the map jump; which position it targets is chosen further
		// down.
		NGUITools.SetActive (goToMapButton,true);
		
		//Show only battle report panel
		NGUITools.SetActiveChildren(reportsDetailsHolder, false);
		NGUITools.SetActive(battleReportHolder.gameObject,true);
		//Show rally details

		EventDelegate battleDetailsDelegate = new EventDelegate(GameManager.Instance.uiScripts.rallyMembersInformationOverlay, "DisplayRallyDetails");
		battleDetailsDelegate.parameters[0].value = report;
		EventDelegate.Set(battleReport.battleDetailsButton.onClick, battleDetailsDelegate);

		
		// A wonder defender may arrive without a name. In that case the localized wonder name
		// replaces the empty acronym-plus-name string.
		string defenderName = report.DefenderName == string.Empty && isWonder ? I2.Loc.ScriptLocalization.WonderName : report.DefenderAllianceAcronym + report.DefenderName;
		currentReport = report;
		
		
		// Opens the report panel only after currentReport has been set, so OnEnable reads the new
		// report if opening the panel enables this component.
		UIWindow.Show(GameManager.Instance.uiScripts.uiMail.mailView.reportDetails.GetComponent<UIPanel>(), true);

		// The title and the copy button use BattleCoordinates, not the attacker's or defender's
		// own coordinates, which are read further below.
		Vector2 attackerBattlePos = new Vector2(report.BattleCoordinates.GetValue("x").ToInt32(), report.BattleCoordinates.GetValue("y").ToInt32());
		battleReportCoords = attackerBattlePos;
		NGUITools.SetActive(copyCoordonateButton,true);
		if (report.IsRallyReport) {
			reportTitle.text = I2.Loc.ScriptLocalization.RallyMessageTitle + " " + Game.Instance.Kingdoms.GetDisplayCoordinatesWithKingdomString(attackerBattlePos);
				}
		else
		{
			// String concatenation binds before the conditional. A wonder battle therefore gets
			// the wonder header alone, and any other battle gets the battle-at text followed by
			// kingdom and coordinates.
			reportTitle.text = isWonder ? I2.Loc.ScriptLocalization.WonderBattleReportHeader : I2.Loc.ScriptLocalization.BattleAt + " " + Game.Instance.Kingdoms.GetDisplayCoordinatesWithKingdomString(attackerBattlePos);
		}

		if (isWonder){
			reportDetails.text = report.AttackerAllianceAcronym + report.AttackerName + " " + I2.Loc.ScriptLocalization.Attacked + " " + I2.Loc.ScriptLocalization.WonderName;
		} else if (isAttackOnTile){
			// For a gathering-tile attack, a user among the attackers gets the template filled
			// with defenderName. Anyone else gets the template filled with the attacker's acronym
			// and name.
			reportDetails.text = report.AttackerMembers.ContainsKey((uint)Game.Instance.User.Id) ? I2.Loc.ScriptLocalization.HaveBeenAttackedGatheringReportSubTitle.Replace("{PLAYER_NAME}", defenderName) : I2.Loc.ScriptLocalization.HaveAttackedGatheringReportSubTitle.Replace("{PLAYER_NAME}", report.AttackerAllianceAcronym + report.AttackerName);
		} else {
			// Same choice for attacks on anything other than a tile or the wonder, using the
			// non-gathering templates.
			reportDetails.text = report.AttackerMembers.ContainsKey((uint)Game.Instance.User.Id) ? I2.Loc.ScriptLocalization.HaveBeenAttackedReportSubTitle.Replace("{PLAYER_NAME}", defenderName) : I2.Loc.ScriptLocalization.HaveAttackedReportSubTitle.Replace("{PLAYER_NAME}", report.AttackerAllianceAcronym + report.AttackerName);
		}
		
		MemoryManagedUISprite banner  = battleReport.battleBanner.GetComponent<MemoryManagedUISprite>();
		// Only an attacker win selects the won banner; a draw and a defender win both use the
		// defeat sprite.
		banner.spriteName = (report.IsWinner == BattleResult.Attacker)? "attackWon" : "attackDefeat";
		banner.Setup();
		
		if(report.IsRallyReport){
			// Rally reports prefix the result with the rally text. Victory, draw and defeat are
			// judged from the attacker's result, whichever side the user is on.
			battleReport.battleStatusLabel.text = I2.Loc.ScriptLocalization.RallyMessage + ": " + ((report.IsWinner == BattleResult.Attacker) ? I2.Loc.ScriptLocalization.Victory : (report.IsWinner == BattleResult.Draw) ? I2.Loc.ScriptLocalization.Draw : I2.Loc.ScriptLocalization.Defeat);
		}
    else{
			battleReport.battleStatusLabel.text = (report.IsWinner == BattleResult.Attacker)? I2.Loc.ScriptLocalization.Victory : (report.IsWinner == BattleResult.Draw) ? I2.Loc.ScriptLocalization.Draw : I2.Loc.ScriptLocalization.Defeat;
		}


		
		Vector2 attackerPos = new Vector2(report.AttackerCoordinates.GetValue("x").ToInt32(), report.AttackerCoordinates.GetValue("y").ToInt32());
    // The map button points at the other side: users among the attackers jump to the defender's
    // position, and everyone else jumps to the attacker's position.
    if (report.AttackerMembers.ContainsKey((uint)Game.Instance.User.Id)){
			goToMapCoords = Game.Instance.Kingdoms.GetDisplayCoordinatesWithKingdomVector(defenderPos);
		} else {
			goToMapCoords = Game.Instance.Kingdoms.GetDisplayCoordinatesWithKingdomVector(attackerPos);
		}
		
		// Everything up to SetupBattleVisuals is skipped in the lost-all-troops case, so those
		// labels keep the text from any earlier battle report.
		if(!lostAllTroops)
		{
			if(!isWonder){
				// Wonder battles fill no resource labels. ResourcesResult is keyed "1" to "5", and
				// when it has no children all five labels show 0.
				if(report.ResourcesResult.HasChildNodes()){
					// Sign flip: a defender sees the amounts as losses. For example, 1200 stone is
					// passed to FormatNumber as -1200, while attackers and other viewers see
					// positive values.
					int normal = (report.DefenderMembers.ContainsKey((uint)Game.Instance.User.Id)) ? -1 : 1;
					
					battleReport.resources.stoneResourceAmoutLabel.text = Utils.FormatNumber(normal * report.ResourcesResult["1"].ToInt32());
					battleReport.resources.woodResourceAmoutLabel.text = Utils.FormatNumber(normal * report.ResourcesResult["2"].ToInt32());
					battleReport.resources.ironResourceAmoutLabel.text = Utils.FormatNumber(normal * report.ResourcesResult["3"].ToInt32());
					battleReport.resources.foodResourceAmoutLabel.text = Utils.FormatNumber(normal * report.ResourcesResult["4"].ToInt32());
					battleReport.resources.silverResourceAmoutLabel.text = Utils.FormatNumber(normal * report.ResourcesResult["5"].ToInt32());
					
					
				} else {
					
					battleReport.resources.stoneResourceAmoutLabel.text 	= "0";
					battleReport.resources.woodResourceAmoutLabel.text 	= "0";
					battleReport.resources.ironResourceAmoutLabel.text 	= "0";
					battleReport.resources.foodResourceAmoutLabel.text 	= "0";
					battleReport.resources.silverResourceAmoutLabel.text 	= "0";
				}
			}

			SimpleJson.JSONArray itemList = null;
             
			// The item list comes from the side the user is on, with attackers checked first. If
			// neither applies, itemList stays null and itemsGainedCount stays 0, which makes
			// SetupBattleVisuals hide the items widget.
			if(report.AttackerItemsGained != null && report.AttackerMembers.ContainsKey((uint)Game.Instance.User.Id))
			{
				itemsGainedCount = report.AttackerItemsGained != null ? (report.AttackerItemsGained as SimpleJson.JSONArray).Count : 0;
				itemList = report.AttackerItemsGained as SimpleJson.JSONArray;
			}
			else if( report.DefenderItemsGained !=null && report.DefenderMembers.ContainsKey((uint)Game.Instance.User.Id))
			{
				itemsGainedCount = report.DefenderItemsGained != null ? (report.DefenderItemsGained as SimpleJson.JSONArray).Count : 0;
				itemList = report.DefenderItemsGained as SimpleJson.JSONArray;
			}


			// Rows from the previous battle report are removed before new ones are added, even
			// when there are no items this time.
			Utils.ClearChildren(battleReport.ItemsGainedGrid.transform);
			if(itemList != null)
			{
				foreach(SimpleJson.JSONNode node in itemList)
				{
					GameObject itemRow = NGUITools.AddChild( battleReport.ItemsGainedGrid.gameObject, battleReport.itemRowPrefab);
					
					string itemId     = ConvertJson.ToString( node.GetValue("id") );
					// The GetItem result is used directly, so each id in the list must be known to
					// Game.Instance.Items.
					Item item 	      = Game.Instance.Items.GetItem(itemId);
					string itemTitle  = item.GetTitle();
					int    itemAmount = ConvertJson.ToInt32( node.GetValue("amount"));
					
					UIRowListing row  = itemRow.GetComponent<UIRowListing>();
					row.Set(itemTitle, Utils.FormatNumber(itemAmount), item.GetIconSpriteName());
					// Each row is stretched to the items widget with 50 and -50 offsets. The grid
					// lays all rows out once after the loop.
					Utils.StretchWidget(itemRow.GetComponent<UIWidget>(), battleReport.itemsGainedWidget.transform,50,-50);
				}
				battleReport.ItemsGainedGrid.Reposition();
			}
			
			// ATTACKER NAME & COORDINATE SECTION
			battleReport.attackerDetails.name.text = report.AttackerAllianceAcronym + report.AttackerName;
			// NGUI color tags give the caption and the coordinates separate colors. The attacker's
			// own position is shown here, not the battle position.
			battleReport.attackerDetails.coordinates.text = "[FFFFAAFF]"+ I2.Loc.ScriptLocalization.KingdomCoord+"[-] [2DA3DA]" + Game.Instance.Kingdoms.GetDisplayCoordinatesWithKingdomString(attackerPos) + "[-]";
		
			 // The coordinate label may carry a button that opens those coordinates. The component
			 // is optional, hence the null check.
			 UIModalCoordonatesButton tmpButton =  battleReport.attackerDetails.coordinates.GetComponent<UIModalCoordonatesButton>();
            if (tmpButton != null)
            {
                tmpButton.SetCoordinates(Game.Instance.Kingdoms.GetDisplayCoordinatesWithKingdomVector(attackerPos));
            }
			
			// ATTACKER POWER - TROOPS - HERO SECTION
			
			battleReport.attackerDetails.power.text = I2.Loc.ScriptLocalization.Power+": " + (report.AttackerPowerLost > 0 ? "-" : string.Empty)  + Utils.FormatNumberKilo(report.AttackerPowerLost);
			// Survived is initial minus lost, e.g. 1000 sent and 350 lost shows 650. The
			// attacker's wounded count is always written as 0.
			battleReport.attackerDetails.totalTroops.text = Utils.FormatNumber(report.AttackerInitialTroopsAmount);
			battleReport.attackerDetails.troopsLost.text = Utils.FormatNumber(report.AttackerTroopsLostAmount);
			battleReport.attackerDetails.troopsKilled.text = Utils.FormatNumber(report.AttackerTroopsLostAmount);
			battleReport.attackerDetails.troopsWounded.text = 0 + string.Empty;
			battleReport.attackerDetails.troopsSurvived.text = Utils.FormatNumber(report.AttackerInitialTroopsAmount- report.AttackerTroopsLostAmount);
			
			// Without a hero only the name label changes; the XP and level labels are left as they
			// were, and SetupBattleVisuals hides the hero holder.
			if(report.AttackerHasHero){
				battleReport.attackerDetails.heroNameLabel.text = I2.Loc.ScriptLocalization.LordName.Replace("{NAME}", report.AttackerName);
				battleReport.attackerDetails.heroXPLabel.text = Utils.FormatNumber(report.AttackerHeroXpEarned);
				battleReport.attackerDetails.heroLevelLabel.text = report.AttackerHeroLevel.ToString();

			}else{
				battleReport.attackerDetails.heroNameLabel.text = I2.Loc.ScriptLocalization.NoLord;
			}
			
			// In rallies the RallySide string decides which column belongs to the user. The value
			// "attacker" labels this column as the user's army and lord, and any other value
			// labels it as the enemy's.
			if(report.IsRallyReport){
				battleReport.attackerDetails.armyLabel.text 	  = report.RallySide == "attacker" ? I2.Loc.ScriptLocalization.YourArmy : I2.Loc.ScriptLocalization.EnemyArmy;
				battleReport.attackerDetails.heroHeaderLabel.text = report.RallySide == "attacker" ? I2.Loc.ScriptLocalization.YourLord : I2.Loc.ScriptLocalization.EnemyLord;
			}else{
				// Outside rallies, membership of the user's id in AttackerMembers decides between
				// your and enemy labels.
				battleReport.attackerDetails.armyLabel.text 	  = !report.AttackerMembers.ContainsKey((uint)Game.Instance.User.Id) ? I2.Loc.ScriptLocalization.EnemyArmy : I2.Loc.ScriptLocalization.YourArmy;
				battleReport.attackerDetails.heroHeaderLabel.text = (!report.AttackerMembers.ContainsKey((uint)Game.Instance.User.Id) ? I2.Loc.ScriptLocalization.EnemyLord : I2.Loc.ScriptLocalization.YourLord);
			}
			
			// DEFENDER NAME & COORDINATE SECTION
			battleReport.defenderDetails.name.text = isWonder ? I2.Loc.ScriptLocalization.WonderName : report.DefenderAllianceAcronym + report.DefenderName;
			// Same color-tagged layout as the attacker line, using the defender's position.
			battleReport.defenderDetails.coordinates.text = "[FFFFAAFF]"+ I2.Loc.ScriptLocalization.KingdomCoord+"[-] [2DA3DA]" + Game.Instance.Kingdoms.GetDisplayCoordinatesWithKingdomString(defenderPos) + "[-]";

            UIModalCoordonatesButton tmpButtonD = battleReport.defenderDetails.coordinates.GetComponent<UIModalCoordonatesButton>();
            if (tmpButtonD != null)
            {
                tmpButtonD.SetCoordinates(Game.Instance.Kingdoms.GetDisplayCoordinatesWithKingdomVector(defenderPos));
            }

            // DEFENDER POWER - TROOPS - HERO SECTION
			
			battleReport.defenderDetails.power.text = I2.Loc.ScriptLocalization.Power+": " + (report.DefenderPowerLost > 0 ? "-" : string.Empty)  +  Utils.FormatNumberKilo(report.DefenderPowerLost);
			// Unlike the attacker column, the defender's killed and wounded counts come from their
			// own report fields.
			battleReport.defenderDetails.totalTroops.text = Utils.FormatNumber(report.DefenderInitialTroopsAmount);
			battleReport.defenderDetails.troopsLost.text = Utils.FormatNumber(report.DefenderTroopsLostAmount);
			battleReport.defenderDetails.troopsKilled.text = Utils.FormatNumber(report.DefenderTroopsKilledAmount);
			battleReport.defenderDetails.troopsWounded.text = Utils.FormatNumber(report.DefenderTroopsWoundedAmount);
			battleReport.defenderDetails.troopsSurvived.text = Utils.FormatNumber(report.DefenderInitialTroopsAmount- report.DefenderTroopsLostAmount);

			if(report.DefenderHasHero){
				battleReport.defenderDetails.heroNameLabel.text = I2.Loc.ScriptLocalization.LordName.Replace("{NAME}", report.DefenderName);
				battleReport.defenderDetails.heroXPLabel.text = Utils.FormatNumber(report.DefenderHeroXpEarned);
				battleReport.defenderDetails.heroLevelLabel.text = report.DefenderHeroLevel.ToString();
			}else{
				battleReport.defenderDetails.heroNameLabel.text = I2.Loc.ScriptLocalization.NoLord;
			}
			
			if(report.IsRallyReport){
				battleReport.defenderDetails.armyLabel.text 	  = report.RallySide == "attacker" ? I2.Loc.ScriptLocalization.EnemyArmy : I2.Loc.ScriptLocalization.YourArmy;
				battleReport.defenderDetails.heroHeaderLabel.text = report.RallySide == "attacker" ? I2.Loc.ScriptLocalization.EnemyLord : I2.Loc.ScriptLocalization.YourLord;
			}else{
				// At the wonder the defender column is always labelled as the enemy's, even if the
				// user's id is among the defenders.
				battleReport.defenderDetails.armyLabel.text 	  = ( !report.DefenderMembers.ContainsKey((uint)Game.Instance.User.Id) || isWonder) ? I2.Loc.ScriptLocalization.EnemyArmy : I2.Loc.ScriptLocalization.YourArmy;
				battleReport.defenderDetails.heroHeaderLabel.text = ( !report.DefenderMembers.ContainsKey((uint)Game.Instance.User.Id) || isWonder) ? I2.Loc.ScriptLocalization.EnemyLord : I2.Loc.ScriptLocalization.YourLord;
			}
			
		}
    
		// Runs on both paths, so the lost-all-troops layout is applied even though the detail
		// labels were not refreshed.
		SetupBattleVisuals(lostAllTroops, report.IsWinner, isWonder, isAttackOnTile, report.AttackerHasHero, report.DefenderHasHero, itemsGainedCount);
		
	}
	
	/// <summary>
	/// Switches battle sections on or off and sizes them from the flags computed in
	/// ShowBattleReport. It only touches visibility, size, anchors and color; all text is written
	/// beforehand.
	/// </summary>
	private void SetupBattleVisuals(bool lostAllTroops, BattleResult isWinner, bool isWonder, bool isAttackOnTile, bool attackerHasHero, bool defenderHasHero, int itemsGainedCount){
		//Item module anchoring

		bool itemsGained = false;

		if (itemsGainedCount != 0) {
			itemsGained = true;
				}
		
		// With lostAllTroops every detail section and the details button are hidden and only
		// lostAllTroopsWidget shows; otherwise it is the reverse.
		NGUITools.SetActive(battleReport.attackerNameWidget.gameObject,!lostAllTroops);
		NGUITools.SetActive(battleReport.defenderNameWidget.gameObject,!lostAllTroops);
		NGUITools.SetActive(battleReport.troopsLostWidget.gameObject,!lostAllTroops);
		NGUITools.SetActive(battleReport.yourArmyWidget.gameObject,!lostAllTroops);
		NGUITools.SetActive(battleReport.opponentArmyWidget.gameObject,!lostAllTroops);
		NGUITools.SetActive(battleReport.resourceWidget.gameObject,!lostAllTroops);
		NGUITools.SetActive(battleReport.yourHeroWidget.gameObject,!lostAllTroops);
		NGUITools.SetActive(battleReport.opponentHeroWidget.gameObject,!lostAllTroops);
		NGUITools.SetActive(battleReport.battleDetailsButton.gameObject,!lostAllTroops);
		NGUITools.SetActive(battleReport.lostAllTroopsWidget.gameObject,lostAllTroops);
		
		NGUITools.SetActive (battleReport.itemsGainedWidget.gameObject, itemsGained);

		if(itemsGained)
		{
			// Item section height is 55 per item plus 55, e.g. 3 items give 220.
			SetupModuleAnchors(battleReport.itemsGainedWidget, (itemsGainedCount * 55) + 55);
			battleReport.itemsGainedWidget.UpdateAnchors();
			
		}
		else
		{
			// Here itemsGainedCount is 0, so SetupModuleAnchors collapses the widget to zero
			// height and alpha 0.
			SetupModuleAnchors(battleReport.itemsGainedWidget, itemsGainedCount);
			battleReport.itemsGainedWidget.UpdateAnchors();
		}
		
		
		// Status sprite color: one color for an attacker win, another for a draw and a third
		// otherwise, each with alpha 190/255.
		Color color = (isWinner == BattleResult.Attacker) ? new Color(75f/255f,137f/255f,33f/255f,190f/255f) : (isWinner == BattleResult.Draw) ? new Color(255f,135f/255f,0f/255f,190f/255f) : new Color(255f,0f/255f,0f/255f,190f/255f);
		battleReport.battleStatusSprite.color = color;
		
		if(!lostAllTroops)
		{
			
			// The resource section is 392 high with top offset -30. For wonder and gathering-tile
			// battles it collapses to 0 and is hidden.
			SetupModuleAnchors(battleReport.resourceWidget, (isWonder || isAttackOnTile) ? 0 : 392, true, -30);
			NGUITools.SetActive (battleReport.attackerDetails.heroDetailsHolder.gameObject, attackerHasHero);
			NGUITools.SetActive (battleReport.defenderDetails.heroDetailsHolder.gameObject, defenderHasHero);
					
		}
	}
	
	/// <summary>
	/// Shows a gathering return. It sizes the item section before writing text, treats tile level 0
	/// as an empty gather, lists any gained items, and fills the single resource row with name,
	/// amount and icon.
	/// </summary>
	public void ShowGatherReport(GatherReport report){

		bool itemsGained = false;
		
		NGUITools.SetActive (goToMapButton, false);





		//Show only gather report detail
		NGUITools.SetActiveChildren(reportsDetailsHolder, false);
		NGUITools.SetActive(gatherReportHolder.gameObject,true);
		
		// ItemsObject counts as items only when it casts to a JSONArray. Anything else leaves node
		// null and the item section at height 0.
		SimpleJson.JSONArray node = report.ItemsObject as SimpleJson.JSONArray;
		if(node != null){
			itemsGained = true;
		}
		// Height is 55 per item plus 55, with top offset -10 and side offsets 17 and -17, e.g. 2
		// items give 165.
		SetupModuleAnchors(gatherReport.itemsGainedWidget, itemsGained ? node.Count * 55 + 55 : 0, true, -10, 17, -17);
		gatherReport.itemsGainedWidget.UpdateAnchors();
		
		bool gatherOwnerEmpty = false;
		
		currentReport = report;
		
		UIWindow.Show(GameManager.Instance.uiScripts.uiMail.mailView.reportDetails.GetComponent<UIPanel>(), true);
		
		reportTitle.text = I2.Loc.ScriptLocalization.ResourceGatheringReportTitle;
		
		// Tile level 0 means nothing was gathered. Both texts show the no-resource message, and
		// the resource and item sections are hidden further down.
		if(report.TileLevel == 0)
		{
			reportDetails.text = I2.Loc.ScriptLocalization.NoResourceGatheringReportText;
			gatherReport.infoLabel.text = I2.Loc.ScriptLocalization.NoResourceGatheringReportText;
			gatherOwnerEmpty = true;
		}
		else
		{
	
			// The subtitle is the level followed by the tile name, looked up by using TileType as
			// an index into kingdomTileNames.
			reportDetails.text = I2.Loc.ScriptLocalization.Level+" "+report.TileLevel+" "+ ResourcesTypes.kingdomTileNames[(int)report.TileType];
			// A zero TilePosition gets the generic return message. Otherwise the real-kingdom
			// position is converted to a grid position and inserted for {COORDINATES}, with color
			// tags closed and reopened around it.
			gatherReport.infoLabel.text = report.TilePosition != Vector3.zero ? "[FFFFAAFF]" + I2.Loc.ScriptLocalization.GatherReturnMessageCoordinate.Replace("{COORDINATES}", "[-][2DA3DA]" + Game.Instance.Kingdoms.GetDisplayCoordinatesWithKingdomString(Game.Instance.Kingdoms.GetGridPositionFromRealKingdom((int)report.TilePosition.x, (int)report.TilePosition.y, (int)report.TilePosition.z)) + "[-][FFFFAAFF]") + "[-]" : "[FFFFAAFF]"+I2.Loc.ScriptLocalization.GatherReturnMessage + "[-]";

			 UIModalCoordonatesButton tmpButton = gatherReport.infoLabel.GetComponent<UIModalCoordonatesButton>();
            if (tmpButton != null)
            {
                // The coordinate button gets the same converted position as the label text.
                tmpButton.SetCoordinates(Game.Instance.Kingdoms.GetDisplayCoordinatesWithKingdomVector(Game.Instance.Kingdoms.GetGridPositionFromRealKingdom((int)report.TilePosition.x, (int)report.TilePosition.y, (int)report.TilePosition.z)));
            }
		}
		
		// Old item rows are cleared even when this report has none.
		Utils.ClearChildren(gatherReport.ItemsGainedGrid.transform);
		if(node != null)
		{
			
			foreach(SimpleJson.JSONNode item in node)
			{
				GameObject itemRow = NGUITools.AddChild( gatherReport.ItemsGainedGrid.gameObject, gatherReport.itemsPrefab);
				
				string itemId     = ConvertJson.ToString( item.GetValue("id") );
				Item itemData 	  = Game.Instance.Items.GetItem(itemId);
				string itemTitle  = itemData.GetTitle();
				int    itemAmount = ConvertJson.ToInt32( item.GetValue("amount"));
				
				UIRowListing row  = itemRow.GetComponent<UIRowListing>();
				row.Set(itemTitle, Utils.FormatNumber(itemAmount), itemData.GetIconSpriteName());
				Utils.StretchWidget(itemRow.GetComponent<UIWidget>(), gatherReport.itemsGainedWidget.transform,50,-50);
			}
			gatherReport.ItemsGainedGrid.Reposition();
		}
		
		// SHOW - HIDE SECTIONS INSIDE HOLDER
		NGUITools.SetActive(gatherReport.resourcesWidget.gameObject, !gatherOwnerEmpty);
		// Items stay hidden for an empty gather even if the report carried an item list.
		NGUITools.SetActive(gatherReport.itemsGainedWidget.gameObject, !gatherOwnerEmpty);
		
		gatherReport.resourceRow.leftLabel.text = report.ResourceName;

		// For right-to-left languages the resource name is passed through ApplyRTLfix before it is
		// displayed.
		if (I2.Loc.LocalizationManager.IsRight2Left)
		{
			gatherReport.resourceRow.leftLabel.text = I2.Loc.LocalizationManager.ApplyRTLfix(gatherReport.resourceRow.leftLabel.text);
		}
		
		gatherReport.resourceRow.rightLabel.text = Utils.FormatNumber(report.ResourceAmount);
		// The icon name is the tile's gather resource type, lowercased, followed by "_s".
		gatherReport.resourceRow.icon.spriteName = ResourcesTypes.GetMapGatherResourceType(report.TileType).ToString().ToLower()+"_s";
	}
	
	/// <summary>
	/// Lists traded resources. Comparing the user's id with SenderUserId decides between delivered
	/// and received wording and whose name fills {PLAYER}.
	/// </summary>
	public void ShowTradeReport(TradeReport report){

		// Existing rows are destroyed one at a time from index 0 until the grid is empty.
		while(tradeReport.resourceGrid.transform.childCount > 0){
			NGUITools.Destroy(tradeReport.resourceGrid.transform.GetChild(0).gameObject);
		}

		NGUITools.SetActive (goToMapButton, false);

		//Show only trade report detail
		NGUITools.SetActiveChildren(reportsDetailsHolder, false);
		NGUITools.SetActive(tradeReportHolder.gameObject,true);
		NGUITools.SetActive(copyCoordonateButton,false);
		
		currentReport = report;
		
		UIWindow.Show(GameManager.Instance.uiScripts.uiMail.mailView.reportDetails.GetComponent<UIPanel>(), true);
		
		reportTitle.text = report.SenderUserId == Game.Instance.User.Id ? I2.Loc.ScriptLocalization.ResourcesDelivered : I2.Loc.ScriptLocalization.ResourcesReceived;
		reportDetails.text =  report.SenderUserId == Game.Instance.User.Id ? I2.Loc.ScriptLocalization.ResourcesDeliveredMessage.Replace("{PLAYER}", report.ReceiverUserName) : I2.Loc.ScriptLocalization.ResourcesReceivedMessage.Replace("{PLAYER}", report.SenderUserName);
		
		object value;
		int resourcesCount = 0; 
		// Resource keys are the strings "1" to "5". Only keys present in TradedResources produce a
		// row, and resourcesCount counts those rows for the height set below.
		for(int i =1; i <= 5 ; ++i)
		{
			
			if(report.TradedResources.TryGetValue(i+string.Empty, out value))
			{
				
				resourcesCount++;
				GameObject row = AddScoutRow(tradeReport.resourceGrid, tradeReport.rowPrefab, tradeReport.resourceGrid.transform.parent.GetComponent<UIWidget>());
				UIRowListing cell = row.GetComponent<UIRowListing>();
				// ResourcesTypes.names and GetMapGatherResourceType are both indexed by the same
				// resource number i.
				cell.Set(ResourcesTypes.names[i],  Utils.FormatNumber(ConvertJson.ToInt32(value)),ResourcesTypes.GetMapGatherResourceType(i).ToString().ToLower()+"_s");
				
			}
			
		}
		
		
		tradeReport.resourceGrid.Reposition();
		// Reposition lays out the grid immediately, and repositionNow asks the grid for another
		// layout pass on its next update.
		tradeReport.resourceGrid.repositionNow = true;
		
		
		// Writes the same height and anchor offsets five times, each followed by
		// ResetAndUpdateAnchors. Height is 60 per row plus 100, e.g. 3 resources give 280; the
		// header stays at 52.
		for(int i=0; i < 5; ++i){
			tradeReport.resourceWidget.height = resourcesCount * 60 + 100;
			tradeReport.resourceWidget.topAnchor.absolute = -10;
			tradeReport.resourceWidget.leftAnchor.absolute = -3;
			tradeReport.resourceWidget.rightAnchor.absolute = 3;
			tradeReport.resourceWidget.ResetAndUpdateAnchors();
			
			tradeReport.resourceHeaderWidget.height = 52;
			tradeReport.resourceHeaderWidget.topAnchor.absolute = -10;
			tradeReport.resourceHeaderWidget.leftAnchor.absolute = -3;
			tradeReport.resourceHeaderWidget.rightAnchor.absolute = 3;
			tradeReport.resourceHeaderWidget.ResetAndUpdateAnchors();
		}
		
		
		
	} 

	/// <summary>
	/// Follows the same flow as ShowTradeReport with a fixed title and subtitle. The taxed amounts
	/// are read from TradedResources, keyed "1" to "5".
	/// </summary>
	public void ShowKingTaxReport(KingTaxReport report){
		
		while(kingTaxReport.resourceGrid.transform.childCount > 0){
			NGUITools.Destroy(kingTaxReport.resourceGrid.transform.GetChild(0).gameObject);
		}
		
		NGUITools.SetActive (goToMapButton, false);
		
		//Show only king tax report detail
		NGUITools.SetActiveChildren(reportsDetailsHolder, false);
		NGUITools.SetActive(kingTaxReportHolder.gameObject,true);
		NGUITools.SetActive(copyCoordonateButton,false);
		
		currentReport = report;
		
		UIWindow.Show(GameManager.Instance.uiScripts.uiMail.mailView.reportDetails.GetComponent<UIPanel>(), true);
		

		reportTitle.text = I2.Loc.ScriptLocalization.ReportKingTaxTitle;
		reportDetails.text =  I2.Loc.ScriptLocalization.ReportKingTaxSubtitle;
		
		object value;
		int resourcesCount = 0; 
		for(int i =1; i <= 5 ; ++i)
		{
			
			if(report.TradedResources.TryGetValue(i+string.Empty, out value))
			{
				
				resourcesCount++;
				GameObject row = AddScoutRow(kingTaxReport.resourceGrid, kingTaxReport.rowPrefab, kingTaxReport.resourceGrid.transform.parent.GetComponent<UIWidget>());
				UIRowListing cell = row.GetComponent<UIRowListing>();
				cell.Set(ResourcesTypes.names[i],  Utils.FormatNumber(ConvertJson.ToInt32(value)),ResourcesTypes.GetMapGatherResourceType(i).ToString().ToLower()+"_s");
				
			}
			
		}
		
		
		kingTaxReport.resourceGrid.Reposition();
		kingTaxReport.resourceGrid.repositionNow = true;
		
		
		for(int i=0; i < 5; ++i){
			// Same formula as the trade report: 60 per row plus 100, so a tax report with no
			// resource rows is still 100 high.
			kingTaxReport.resourceWidget.height = resourcesCount * 60 + 100;
			kingTaxReport.resourceWidget.topAnchor.absolute = -10;
			kingTaxReport.resourceWidget.leftAnchor.absolute = -3;
			kingTaxReport.resourceWidget.rightAnchor.absolute = 3;
			kingTaxReport.resourceWidget.ResetAndUpdateAnchors();
			
			kingTaxReport.resourceHeaderWidget.height = 52;
			kingTaxReport.resourceHeaderWidget.topAnchor.absolute = -10;
			kingTaxReport.resourceHeaderWidget.leftAnchor.absolute = -3;
			kingTaxReport.resourceHeaderWidget.rightAnchor.absolute = 3;
			kingTaxReport.resourceHeaderWidget.ResetAndUpdateAnchors();
		}
		
	}
	
	/// <summary>
	/// Shows an individual event prize. It clears the prize grid, picks general or ranked texts
	/// from Position, and adds one row per prize entry.
	/// </summary>
	public void ShowEventPrizeReport(EventPrizeReport report){
		while(eventPrizeReport.resourceGrid.transform.childCount > 0){
			NGUITools.Destroy(eventPrizeReport.resourceGrid.transform.GetChild(0).gameObject);
		}
		
		NGUITools.SetActive (goToMapButton, false);
		
		
		//Show only event prize report detail
		NGUITools.SetActiveChildren(reportsDetailsHolder, false);
		NGUITools.SetActive(eventPrizeReportHolder.gameObject, true);
		NGUITools.SetActive(copyCoordonateButton,false);
		currentReport = report;
		
		UIWindow.Show(GameManager.Instance.uiScripts.uiMail.mailView.reportDetails.GetComponent<UIPanel>(), true);

		// Position 0 selects the general prize texts. Any other position uses the top-100 texts
		// and a rank label, e.g. position 7 shows "#7 " followed by the place-rewards text.
		if (report.Position == 0)
		{
			reportTitle.text = I2.Loc.ScriptLocalization.EventPrizeMessageTitle;
			reportDetails.text =  I2.Loc.ScriptLocalization.EventPrizeMessageSubtitle;
			eventPrizeReport.positionLabel.text = I2.Loc.ScriptLocalization.Prizes;
		}
		else
		{
			reportTitle.text = I2.Loc.ScriptLocalization.EventPrizeMessageTitleTop100;
			reportDetails.text =  I2.Loc.ScriptLocalization.EventPrizeMessageSubtitleTop100;
			eventPrizeReport.positionLabel.text = "#" + report.Position + " " + I2.Loc.ScriptLocalization.PlaceRewards;
		}
		
		// Each prize is cast to a JSON node holding id and amount, and its id must be known to
		// Game.Instance.Items.
		foreach(object item in report.Prizes)
		{
			GameObject row = AddScoutRow(eventPrizeReport.resourceGrid, eventPrizeReport.rowPrefab, eventPrizeReport.resourceGrid.transform.parent.GetComponent<UIWidget>());
			UIRowListing cell = row.GetComponent<UIRowListing>();
			SimpleJson.JSONNode node = (SimpleJson.JSONNode)item;
			string itemId     = ConvertJson.ToString( node.GetValue("id") );
			Item itemData 	  = Game.Instance.Items.GetItem(itemId);
			string itemTitle  = itemData.GetTitle();
			int    itemAmount = ConvertJson.ToInt32( node.GetValue("amount"));
			cell.Set(itemTitle,  Utils.FormatNumber(itemAmount),itemData.GetIconSpriteName());	
		}
		

		eventPrizeReport.resourceGrid.Reposition();
		eventPrizeReport.resourceGrid.repositionNow = true;
		
	}
	
	
	/// <summary>
	/// Prepares the scout holder before any data is written. It clears all eight row grids, decides
	/// from the scout research level and the kind of scout which sections are visible, and chains
	/// anchors so visible sections stack under one another.
	/// </summary>
	private void SetupScoutVisuals(bool iWasScouted, bool iScouted, int currentScoutResearchLvl, bool hasLord, bool isWonder, bool isTileScout, bool isAntiscout){
		
		Utils.ClearChildren(scoutReport.estimatedTroopsGrid.transform);
		Utils.ClearChildren(scoutReport.resourceGrid.transform);
		Utils.ClearChildren(scoutReport.buildingsGrid.transform);
		Utils.ClearChildren(scoutReport.injuredTroopsGrid.transform);
		Utils.ClearChildren(scoutReport.healingTroopsGrid.transform);
		Utils.ClearChildren(scoutReport.reinforcingTroopsGrid.transform);
		Utils.ClearChildren(scoutReport.reinforcingPlayersGrid.transform);
		Utils.ClearChildren(scoutReport.ralliedTroopsGrid.transform);
		
		NGUITools.SetActiveChildren(reportsDetailsHolder, false);
		NGUITools.SetActive(scoutReportHolder.gameObject,true);
		
		// The map button is offered unless the user was the one scouted.
		NGUITools.SetActive(goToMapButton,!iWasScouted);
		// Visibility thresholds on the research level: rallied and both reinforcing sections from
		// 4, lord details from 6, injured and healing from 7, buildings from 9. All of them need
		// iScouted and are off for anti-scout reports. Tile scouts drop the rallied, injured,
		// healing and reinforcing sections, and the wonder drops rallied, injured, healing and
		// buildings.
		NGUITools.SetActive(scoutReport.ralliedTroopsWidget.gameObject,((currentScoutResearchLvl >= 4) && iScouted && !isWonder && !isTileScout && !isAntiscout));
		NGUITools.SetActive(scoutReport.injuredTroopsWidget.gameObject,(currentScoutResearchLvl >= 7) && iScouted && !isWonder && !isTileScout && !isAntiscout);
		NGUITools.SetActive(scoutReport.healingTroopsWidget.gameObject,(currentScoutResearchLvl >= 7) && iScouted && !isWonder && !isTileScout && !isAntiscout);
		NGUITools.SetActive(scoutReport.buildingsWidget.gameObject,(currentScoutResearchLvl >= 9) && iScouted && !isWonder && !isAntiscout);
		NGUITools.SetActive(scoutReport.heroLevelWidget.gameObject,(currentScoutResearchLvl >= 6) && iScouted && !isAntiscout);
		NGUITools.SetActive(scoutReport.reinforcingTroopsWidget.gameObject,((currentScoutResearchLvl >= 4)) && iScouted && !isTileScout && !isAntiscout);
		NGUITools.SetActive(scoutReport.reinforcingPlayersWidget.gameObject,(currentScoutResearchLvl >= 4) && iScouted && !isTileScout && !isAntiscout);
		NGUITools.SetActive(scoutReport.heroAvatarIcon.gameObject,hasLord && (currentScoutResearchLvl >= 6) && iScouted && !isAntiscout);
		NGUITools.SetActive(scoutReport.heroLevelLabel.gameObject,hasLord && (currentScoutResearchLvl >= 6) && iScouted && !isAntiscout);
		NGUITools.SetActive(scoutReport.heroStatusLabel.gameObject,hasLord && (currentScoutResearchLvl >= 6) && iScouted && !isAntiscout);
		NGUITools.SetActive(scoutReport.resourceWidget.gameObject,!isTileScout && !isAntiscout);
		NGUITools.SetActive(scoutReport.estimatedTroopsWidget.gameObject,!isAntiscout);
		
		
		// SETS FIXED ANCHORS TO ESTIMATED TROOPS/RESOURCES TO BE ABLE TO ACUMULATE IT ON REINFORCED TROOPS
		if(iScouted){
			
			if(isTileScout)
			{
				scoutReport.estimatedTroopsWidget.topAnchor.target = scoutReport.infoLabelContent.cachedTransform;
				scoutReport.estimatedTroopsWidget.bottomAnchor.target = scoutReport.infoLabelContent.cachedTransform;
				scoutReport.estimatedTroopsWidget.topAnchor.absolute = -20;
				scoutReport.estimatedTroopsWidget.bottomAnchor.absolute = -120;
			}
			else
			{
				scoutReport.estimatedTroopsWidget.topAnchor.target = scoutReport.resourceWidget.transform;
				scoutReport.estimatedTroopsWidget.bottomAnchor.target = scoutReport.resourceWidget.transform;
			}

			
			// Reinforcing troops sit under the lowest visible section: estimated troops at level 5
			// or below, the hero widget at level 6 or at the wonder, and the healing widget from 7
			// on. Each target gets top -20 and bottom -120.
			if(currentScoutResearchLvl <= 5)
			{ 
				scoutReport.reinforcingTroopsWidget.topAnchor.target = scoutReport.estimatedTroopsWidget.cachedTransform;
				scoutReport.reinforcingTroopsWidget.bottomAnchor.target = scoutReport.estimatedTroopsWidget.cachedTransform;
				
				scoutReport.reinforcingTroopsWidget.topAnchor.absolute = -20;
				scoutReport.reinforcingTroopsWidget.bottomAnchor.absolute = -120;
			}               
			else if(currentScoutResearchLvl < 7 || isWonder){
				scoutReport.reinforcingTroopsWidget.topAnchor.target = scoutReport.heroLevelWidget.cachedTransform;
				scoutReport.reinforcingTroopsWidget.bottomAnchor.target = scoutReport.heroLevelWidget.cachedTransform;
				
				scoutReport.reinforcingTroopsWidget.topAnchor.absolute = -20;
				scoutReport.reinforcingTroopsWidget.bottomAnchor.absolute = -120;
			}else{
				scoutReport.reinforcingTroopsWidget.topAnchor.target = scoutReport.healingTroopsWidget.cachedTransform;
				scoutReport.reinforcingTroopsWidget.bottomAnchor.target = scoutReport.healingTroopsWidget.cachedTransform;
				
				scoutReport.reinforcingTroopsWidget.topAnchor.absolute = -20;
				scoutReport.reinforcingTroopsWidget.bottomAnchor.absolute = -120;
			}
			scoutReport.reinforcingTroopsWidget.ResetAndUpdateAnchors();
			
			scoutReport.resourceWidget.alpha = scoutReport.estimatedTroopsWidget.alpha = 1;
		}else{
			// The scouted player's copy keeps the resource and estimated troop sections active but
			// with zero alpha and height.
			scoutReport.resourceWidget.alpha = scoutReport.estimatedTroopsWidget.alpha = 0;
			scoutReport.resourceWidget.height = scoutReport.estimatedTroopsWidget.height = 0;
			
		}
		
		
		// The wonder shows no resource or estimated troop data, so all three widgets are collapsed
		// by calling SetupModuleAnchors with 0.
		if(isWonder)
		{
			SetupModuleAnchors(scoutReport.estimatedTroopsWidget, 0);
			SetupModuleAnchors(scoutReport.resourceWidget, 0);
			SetupModuleAnchors(scoutReport.resourceHeaderWidget, 0);
		}
		
		
		
	}
	
	/// <summary>
	/// Sizes and anchors one section. With isHeight, param is the widget height; otherwise it is
	/// the bottom anchor offset. Top, left and right offsets are written on each of fifteen passes,
	/// each followed by ResetAndUpdateAnchors.
	/// </summary>
	private void SetupModuleAnchors(UIWidget widget, int param , bool isHeight = true, int topAnchor = -10, int leftAnchor = -3, int rightAnchor = 3){
		for(int i = 0; i < 15;++i)
		{
			if(isHeight)
				widget.height = param;
			else
				widget.bottomAnchor.absolute = param;
			widget.topAnchor.absolute = topAnchor;
			widget.leftAnchor.absolute = leftAnchor;
			widget.rightAnchor.absolute = rightAnchor;
			widget.ResetAndUpdateAnchors();
		}
		// A height of 0 hides the widget by zeroing its top offset and alpha. Every other call
		// sets alpha to 1, including the bottom-anchor form with values such as -110.
		if(param == 0 && isHeight)
		{
			widget.topAnchor.absolute = 0;
			widget.alpha  = 0;
		}
		else
			widget.alpha  =1;
	}
	
	/// <summary>
	/// Fills a scout report in the order the layout needs. SetupScoutVisuals first clears grids and
	/// sets visibility and anchors, then the header texts are written, and for the scouter each
	/// section gets its rows followed by a SetupModuleAnchors call sized from its row count. How
	/// much detail appears depends on the current level of Game.Instance.Researches[10].
	/// </summary>
	public void ShowScoutReport(ScoutReport report){
		
		bool noTroops = true;
		bool noReinforcingTroops = true;
		bool noRalliedTroops = true;
		
		// Read when the report is opened, so an older report is displayed according to the user's
		// present level.
		int currentResearchLvl = Game.Instance.Researches[10].CurrentLevel;
		
		bool iWasScouted = (report.ScoutedUserId == Game.Instance.User.Id);
		bool iScouted = (report.ScouterUserId == Game.Instance.User.Id);
		bool isWonder = Game.Instance.Kingdoms.GetKingdomDisplayGridPosition(report.ScoutCoordinates) == WarZone.GetCenterDisplayCoordinates();
		bool isAttackOnTile = (report.TargetType == ReportTargetType.Gathering);
		bool isAntiscout = report.IsAntiscout;
		
		// A hero level above 0 is taken to mean a lord was present.
		bool isLordPresent = report.HeroLevel > 0;
		
		SetupScoutVisuals(iWasScouted, iScouted, currentResearchLvl, isLordPresent, isWonder, isAttackOnTile, isAntiscout);
		
		
		
		// From level 7 the reinforcing and rallied totals lose their "~ " estimate prefix; from
		// level 5 the estimated troop total loses it too.
		if(currentResearchLvl >= 7)
		{
			noReinforcingTroops = false;
			noRalliedTroops = false;
		}
		
		if(currentResearchLvl >= 5 )
		{
			noTroops = false;
		}
		
		
		
		if(!iWasScouted)
		{
			goToMapCoords = Game.Instance.Kingdoms.GetDisplayCoordinatesWithKingdomVector(report.ScoutCoordinates);
		}
		
		currentReport = report;
		
		UIWindow.Show(GameManager.Instance.uiScripts.uiMail.mailView.reportDetails.GetComponent<UIPanel>(), true);
	
		// At the wonder the title shows the wonder name instead of coordinates, and an empty
		// scouted name becomes the wonder name.
		string scoutCoords = isWonder ? I2.Loc.ScriptLocalization.WonderName : Game.Instance.Kingdoms.GetDisplayCoordinatesWithKingdomString(report.ScoutCoordinates);
		string scoutedName = (report.ScoutedUserName == string.Empty && isWonder) ? I2.Loc.ScriptLocalization.WonderName : report.ScoutedUserName;
		string reportTitleString = (isAntiscout ? I2.Loc.ScriptLocalization.AntiScoutScoutAt : I2.Loc.ScriptLocalization.ScoutAt) + " " + scoutCoords;
		string reportDescriptionString;
		// Four description templates: scouter or scouted, each in a normal and an anti-scout form.
		// The scouted side also picks the tile variant for gathering targets.
		if(iScouted){
			if(isAntiscout){
				reportDescriptionString = I2.Loc.ScriptLocalization.AntiScoutHaveScouted;
			}else{
				reportDescriptionString = I2.Loc.ScriptLocalization.HaveScouted;
			}
		}else{
			if(isAntiscout){
				reportDescriptionString = isAttackOnTile ? I2.Loc.ScriptLocalization.AntiScoutTileHaveBeenScoutedReportTitle : I2.Loc.ScriptLocalization.AntiScoutHaveBeenScoutedReportTitle;
			}else{
				reportDescriptionString = isAttackOnTile ? I2.Loc.ScriptLocalization.TileHaveBeenScoutedReportTitle : I2.Loc.ScriptLocalization.HaveBeenScoutedReportTitle;
			}
		}
		
		// {PLAYER_NAME} names the other party. If the scouted name equals the user's own name, the
		// scouter's name is used; otherwise the scouted name is.
		if(scoutedName == Game.Instance.User.Name){
			reportDescriptionString = reportDescriptionString.Replace("{PLAYER_NAME}", report.ScouterUserName);
		}else{
			reportDescriptionString = reportDescriptionString.Replace("{PLAYER_NAME}", scoutedName);
		}
		
		
		reportTitle.text = reportTitleString;
		reportDetails.text = reportDescriptionString;
		
		
		if(iScouted)
		{
			string resultMessage = isAntiscout ? I2.Loc.ScriptLocalization.AntiScoutScoutReturnedInformation : I2.Loc.ScriptLocalization.ScoutReturnedInformation; 
			// With no acronym the name is shown alone. Otherwise the acronym is put in angle
			// brackets before the name, e.g. acronym X and name Y become "<X>Y".
			if(string.IsNullOrEmpty(report.ScoutedAllianceAcronym)){
				scoutReport.infoLabelContent.text = resultMessage.Replace("{PLAYER_NAME}", report.ScoutedAllianceAcronym + report.ScoutedUserName);
			} else {
				scoutReport.infoLabelContent.text = resultMessage.Replace("{PLAYER_NAME}", "<" + report.ScoutedAllianceAcronym + ">" + report.ScoutedUserName);
			}

			scoutReport.infoLabelHeader.text = isAntiscout ? I2.Loc.ScriptLocalization.AntiScoutScoutReturnedSubTitle : I2.Loc.ScriptLocalization.ScoutReturnedSubTitle; 
			
			// Resources and the estimated troop total are filled only for non-wonder,
			// non-anti-scout reports that include resource data.
			if(!isWonder && (report.ScoutedResources != null) && !(isAntiscout))
			{
				object value;
				int resourcesCount = 0; 
				for(int i =1; i <= 5 ; ++i)
				{
					
					// Same "1" to "5" key scheme as the trade report; missing resources simply get
					// no row.
					if(report.ScoutedResources.TryGetValue(i+string.Empty, out value))
					{
						
						resourcesCount++;
						GameObject row = AddScoutRow(scoutReport.resourceGrid, scoutReport.rowPrefab, scoutReport.resourceGrid.transform.parent.GetComponent<UIWidget>());
						UIRowListing cell = row.GetComponent<UIRowListing>();
						
						// Scouted amounts are read as 64-bit integers, unlike trade and tax
						// amounts.
						cell.Set(ResourcesTypes.names[i],  Utils.FormatNumber(ConvertJson.ToInt64(value)),ResourcesTypes.GetMapGatherResourceType(i).ToString().ToLower()+"_s");
						
					}
					
				}
				
				scoutReport.resourceGrid.Reposition();
				scoutReport.resourceGrid.repositionNow = true;
				
				
				// Resource section is 60 per row plus 70 with top -30, e.g. 4 rows give 310. The
				// header is fixed at 52 and estimated troops start at 100.
				SetupModuleAnchors(scoutReport.resourceWidget, resourcesCount * 60 + 70, true, -30);
				SetupModuleAnchors(scoutReport.resourceHeaderWidget, 52);
				
				SetupModuleAnchors(scoutReport.estimatedTroopsWidget, 100);
				scoutReport.estimatedTroopsTotalLabel.text = ((noTroops) ? "~ " : string.Empty) + Utils.FormatNumber(report.ScoutedEstimatedTroopsNumber);
					
			}
			
			// Reinforcing troops start at 100 high. From level 7 their rows replace that with 60
			// per row plus 100.
			SetupModuleAnchors(scoutReport.reinforcingTroopsWidget, 100);
			scoutReport.reinforcingHeaderEstimatedLabel.text = ((noReinforcingTroops) ? "~ " : string.Empty) + Utils.FormatNumber(report.ScoutedEstimatedReinforcedTroopsNumber);
			if(currentResearchLvl >= 7)
			{
				Dictionary<string, string> troopTypes;
				// Level 10 and above lists advanced troop types with a tier numeral icon derived
				// from each troop name. Levels 7 to 9 list basic types with the generic attack
				// icon.
				if(currentResearchLvl >= 10){
					troopTypes = report.GetTroopsTypesAdvanced(report.ScoutedReinforcedTroops);
				}else{
					troopTypes = report.GetTroopsTypesBasic(report.ScoutedReinforcedTroops);
				}
				int valCount = 0;
				foreach(KeyValuePair<string, string> kv in troopTypes)
				{
					valCount++;
					GameObject row = AddScoutRow(scoutReport.reinforcingTroopsGrid, scoutReport.rowPrefab, scoutReport.reinforcingTroopsGrid.transform.parent.GetComponent<UIWidget>());
					UIRowListing cell = row.GetComponent<UIRowListing>();
					if(currentResearchLvl < 10){
						cell.Set(kv.Key, kv.Value, "attack_icon");
					}else{
						int tier = TroopTypes.GetTierFromName(kv.Key);
						cell.Set(kv.Key, kv.Value, tier + "_roman_small", TextureHandler.Instance.uiAtlas.Reference);
					}
				}
				
				scoutReport.reinforcingTroopsGrid.Reposition();
				scoutReport.reinforcingTroopsGrid.repositionNow = true;
				SetupModuleAnchors(scoutReport.reinforcingTroopsWidget, valCount * 60 + 100);
			}
			
			// The reinforcing player count is always shown; the individual names are listed from
			// level 7, one row each with the reinforce icon.
			SetupModuleAnchors(scoutReport.reinforcingPlayersWidget, 100);
			scoutReport.reinforcingPlayersHeaderEstimatedLabel.text 			= Utils.FormatNumber(report.ScoutedReinforcingPlayersCount);
			if(currentResearchLvl >= 7)
			{
				int valCount = 0;
				foreach(string ally in report.ScoutedReinforcingPlayers)
				{
					valCount++;
					GameObject row = AddScoutRow(scoutReport.reinforcingPlayersGrid, scoutReport.rowPrefab, scoutReport.reinforcingPlayersGrid.transform.parent.GetComponent<UIWidget>());
					UIRowListing cell = row.GetComponent<UIRowListing>();
					cell.Set(ally, string.Empty,"reinforce_icon");
				}
				
				scoutReport.reinforcingPlayersGrid.Reposition();
				scoutReport.reinforcingPlayersGrid.repositionNow = true;
				SetupModuleAnchors(scoutReport.reinforcingPlayersWidget, valCount * 60 + 100);
				
				
			}
				// Rallied troops get the same estimate and row treatment as reinforcements, but
				// their rows are skipped at the wonder even at level 7 or above.
				SetupModuleAnchors(scoutReport.ralliedTroopsWidget, 100);
				scoutReport.ralliedHeaderEstimatedLabel.text = ((noRalliedTroops) ? "~ " : string.Empty) + Utils.FormatNumber(report.ScoutedEstimatedRalliedTroopsNumber);
				if(!isWonder && currentResearchLvl >= 7){
					Dictionary<string, string> troopTypes;
					if(currentResearchLvl >= 10){
						troopTypes = report.GetTroopsTypesAdvanced(report.ScoutedRalliedTroops);
					}else{
						troopTypes = report.GetTroopsTypesBasic(report.ScoutedRalliedTroops);
					}
					int valCount = 0;
					foreach(KeyValuePair<string, string> kv in troopTypes)
					{
						valCount++;
						GameObject row = AddScoutRow(scoutReport.ralliedTroopsGrid, scoutReport.rowPrefab, scoutReport.ralliedTroopsGrid.transform.parent.GetComponent<UIWidget>());
						UIRowListing cell = row.GetComponent<UIRowListing>();
						if(currentResearchLvl < 10){
							cell.Set(kv.Key, kv.Value, "attack_icon");
						}else{
							int tier = TroopTypes.GetTierFromName(kv.Key);
							cell.Set(kv.Key, kv.Value, tier + "_roman_small", TextureHandler.Instance.uiAtlas.Reference);
						}
					}
					
					scoutReport.ralliedTroopsGrid.Reposition();
					scoutReport.ralliedTroopsGrid.repositionNow = true;
					SetupModuleAnchors(scoutReport.ralliedTroopsWidget, valCount * 60 + 100);
				}
			
			
			// Estimated troop rows start at level 3: basic types at levels 3 and 4, advanced types
			// from 5. Tier icons also replace the attack icon from level 5.
			if(!isWonder && currentResearchLvl >= 3){
				Dictionary<string, string> troopTypes;
				if(currentResearchLvl == 3 || currentResearchLvl == 4){
					troopTypes = report.GetTroopsTypesBasic(report.Troops);
				}else{
					troopTypes = report.GetTroopsTypesAdvanced(report.Troops);
				}
				int valCount = 0;
				foreach(KeyValuePair<string, string> kv in troopTypes)
				{
					valCount++;
					GameObject row = AddScoutRow(scoutReport.estimatedTroopsGrid, scoutReport.rowPrefab, scoutReport.estimatedTroopsGrid.transform.parent.GetComponent<UIWidget>());
					UIRowListing cell = row.GetComponent<UIRowListing>();
					if(currentResearchLvl < 5){
						cell.Set(kv.Key, kv.Value, "attack_icon");
					}else{
						int tier = TroopTypes.GetTierFromName(kv.Key);
						cell.Set(kv.Key, kv.Value, tier + "_roman_small", TextureHandler.Instance.uiAtlas.Reference);
					}
				}
				
				scoutReport.estimatedTroopsGrid.Reposition();
				scoutReport.estimatedTroopsGrid.repositionNow = true;
				SetupModuleAnchors(scoutReport.estimatedTroopsWidget, valCount * 60 + 100);	
			}
			
			if(currentResearchLvl >= 6){
				if(isLordPresent){
					// The avatar sprite name joins "avatar_" with the defender's avatar id.
					scoutReport.heroAvatarIcon.spriteName = "avatar_" + report.DefenderAvatarId;
					scoutReport.heroLevelLabel.text       = I2.Loc.ScriptLocalization.Level + ": " + report.HeroLevel.ToString();
					scoutReport.heroNameLabel.text        = I2.Loc.ScriptLocalization.LordName.Replace("{NAME}", report.ScoutedUserName);
				}else{
					scoutReport.heroNameLabel.text = I2.Loc.ScriptLocalization.NoLord;
				}
			}
			
			// Level 7 shows only approximate injured and healing totals, and both sections use a
			// fixed bottom offset of -110.
			if(currentResearchLvl >= 7)
			{
				//set injured estimated numbers here
				scoutReport.injuredHeaderEstimatedLabel.text = "~ " + Utils.FormatNumber(report.ScoutedEstimatedInjuredTroopsNumber);
				SetupModuleAnchors(scoutReport.injuredTroopsWidget, -110, false);
				//set healing estimated numbers here
				scoutReport.healingHeaderEstimatedLabel.text = "~ " + Utils.FormatNumber(report.ScoutedEstimatedHealingTroopsNumber);
				SetupModuleAnchors(scoutReport.healingTroopsWidget, -110, false);
			}
			
			// From level 8 exact rows follow. The header shows "0" when there are no types and the
			// total without "~ " otherwise. The bottom offset grows with the rows, e.g. 2 rows
			// give -10 - (120 + 110) = -240.
			if(!isWonder && currentResearchLvl >= 8){
				Dictionary<string, string> injuredTypes = report.GetTroopsInjuredTypes();
				if(injuredTypes.Count == 0){
					scoutReport.injuredHeaderEstimatedLabel.text = "0";
				}else{
					scoutReport.injuredHeaderEstimatedLabel.text = Utils.FormatNumber(report.ScoutedEstimatedInjuredTroopsNumber);
				}
				int valCount = 0;
				foreach(KeyValuePair<string, string> kv in injuredTypes)
				{
					valCount++;
					GameObject row = AddScoutRow(scoutReport.injuredTroopsGrid, scoutReport.rowPrefab, scoutReport.injuredTroopsGrid.transform.parent.GetComponent<UIWidget>());
					UIRowListing cell = row.GetComponent<UIRowListing>();
					int tier = TroopTypes.GetTierFromName(kv.Key);
					cell.Set(kv.Key, kv.Value, tier + "_roman_small", TextureHandler.Instance.uiAtlas.Reference);
				}
				
				scoutReport.injuredTroopsGrid.Reposition();
				scoutReport.injuredTroopsGrid.repositionNow = true;
				SetupModuleAnchors(scoutReport.injuredTroopsWidget, -10 - (valCount * 60 + 110), false);
				
				Dictionary<string, string> healingTypes = report.GetTroopsHealingTypes();
				if(healingTypes.Count == 0){
					scoutReport.healingHeaderEstimatedLabel.text = "0";
				}else{
					scoutReport.healingHeaderEstimatedLabel.text = Utils.FormatNumber(report.ScoutedEstimatedHealingTroopsNumber);
				}
				
				
				int valCountHealing = 0;
				foreach(KeyValuePair<string, string> kv in healingTypes)
				{
					valCountHealing++;
					GameObject row = AddScoutRow(scoutReport.healingTroopsGrid, scoutReport.rowPrefab, scoutReport.healingTroopsGrid.transform.parent.GetComponent<UIWidget>());
					UIRowListing cell = row.GetComponent<UIRowListing>();
					int tier = TroopTypes.GetTierFromName(kv.Key);
					cell.Set(kv.Key, kv.Value, tier + "_roman_small", TextureHandler.Instance.uiAtlas.Reference);
				}
				
				scoutReport.healingTroopsGrid.Reposition();
				scoutReport.healingTroopsGrid.repositionNow = true;
				SetupModuleAnchors(scoutReport.healingTroopsWidget, -10 - (valCountHealing * 60 + 110), false);
			}
			
			// Buildings are listed from level 9 outside the wonder, sorted alphabetically by row
			// object name.
			if(!isWonder && currentResearchLvl >= 9){
				object value;
				int valCount = 0; 
				
				if((SimpleJson.JSONNode)report.Buildings != null){
					scoutReport.buildingsGrid.sorting = UIGrid.Sorting.Alphabetic;
					foreach(SimpleJson.JSONNode building in report.Buildings){
						int bType = 0, bLevel = 0;
						
						// A missing type or level stays 0, and buildings with level 0 get no row.
						if(building.TryGetValue("type", out value)){
							bType = ConvertJson.ToInt32(value);
						}
						if(building.TryGetValue("level", out value)){
							bLevel = ConvertJson.ToInt32(value);
						}

						if (bLevel > 0) {
							valCount++;
							var newRow 		= AddScoutRow (scoutReport.buildingsGrid, scoutReport.rowPrefab, scoutReport.buildingsGrid.transform.parent.GetComponent<UIWidget>());
							var cell 		= newRow.GetComponent<UIRowListing> ();
				
							// The row object name sets the alphabetic order: "A" for urban before
							// "B" for others, then a letter from the type (65 + type), then one
							// that falls as the level rises (80 - level), so higher levels sort
							// first within a type. For example, urban type 2 at level 3 is named
							// "ACM".
							string objectName= (BuildingsTypes.IsUrban (bType) ? "A" : "B") + (char)(65 + bType) + (char)(80 - bLevel);
							cell.gameObject.name = objectName;
					
							cell.Set (BuildingsTypes.names [bType], bLevel.ToString(), "construction_icon");
						}
					}
				}
				
				scoutReport.buildingsGrid.Reposition();
				scoutReport.buildingsGrid.repositionNow = true;
				// The building section grows downward through its bottom offset of -10 - (rows ×
				// 60 + 110), e.g. 5 rows give -420.
				SetupModuleAnchors(scoutReport.buildingsWidget, -10 - (valCount * 60 + 110), false);
			}
			
		} else {
			// The scouted player's copy only gets a message naming the scouter, with the same
			// acronym formatting as above, and a header chosen by the anti-scout and tile flags.
			string reportMessage = isAntiscout ? 
				(isAttackOnTile ? I2.Loc.ScriptLocalization.AntiScoutTileHaveBeenScoutedReportTitle : I2.Loc.ScriptLocalization.AntiScoutHaveBeenScoutedReportTitle) : 
				(isAttackOnTile ? I2.Loc.ScriptLocalization.TileHaveBeenScoutedReportTitle : I2.Loc.ScriptLocalization.HaveBeenScoutedReportTitle);
			
			if(string.IsNullOrEmpty(report.ScouterAllianceAcronym)){
				scoutReport.infoLabelContent.text = reportMessage.Replace("{PLAYER_NAME}", report.ScouterAllianceAcronym + report.ScouterUserName);
			} else {
				scoutReport.infoLabelContent.text = reportMessage.Replace("{PLAYER_NAME}", "<" + report.ScouterAllianceAcronym + ">" + report.ScouterUserName);
			}
			scoutReport.infoLabelHeader.text = isAntiscout ? (isAttackOnTile ? I2.Loc.ScriptLocalization.AntiScoutTileHaveBeenScoutedReportMessage : I2.Loc.ScriptLocalization.AntiScoutHaveBeenScoutedReportMessage) : I2.Loc.ScriptLocalization.HaveBeenScoutedReportMessage;
		}

	}


	
	/// <summary>
	/// Shows a fixed text only. Apart from storing the report in currentReport, none of its fields
	/// are read.
	/// </summary>
	public void ShowAllianceGiftLevelReport(AllianceGiftLevelReport report){
		
		NGUITools.SetActive (goToMapButton, false);
		
		//Show only alliance gift level report detail
		NGUITools.SetActiveChildren(reportsDetailsHolder, false);
		NGUITools.SetActive(allianceGiftLevelReportHolder.gameObject,true);
		NGUITools.SetActive(copyCoordonateButton,false);
		
		currentReport = report;
		
		UIWindow.Show(GameManager.Instance.uiScripts.uiMail.mailView.reportDetails.GetComponent<UIPanel>(), true);

		reportTitle.text = I2.Loc.ScriptLocalization.AllianceGiftLevelIncreasedHeader;
		reportDetails.text = string.Empty;
		allianceGiftLevelReport.infoLabel.text = I2.Loc.ScriptLocalization.AllianceGiftLevelIncreasedContent; 
	}
	
	/// <summary>
	/// Shows an alliance event prize. The top-10 flag switches the title, subtitle and message, and
	/// adds the rank to the reward title.
	/// </summary>
	public void ShowAllianceEventPrizeReport(AllianceEventPrizeReport report){
		
		NGUITools.SetActive (goToMapButton, false);
		
		//Show only alliance event prize report detail
		NGUITools.SetActiveChildren(reportsDetailsHolder, false);
		NGUITools.SetActive(allianceEventPrizeReportHolder.gameObject,true);
		NGUITools.SetActive(copyCoordonateButton,false);
		currentReport = report;
		
		UIWindow.Show(GameManager.Instance.uiScripts.uiMail.mailView.reportDetails.GetComponent<UIPanel>(), true);

		reportTitle.text = report.IsTop10Prize ? I2.Loc.ScriptLocalization.AllianceEventPrizeMessageTitleTop10 : I2.Loc.ScriptLocalization.AlianceEventPrizeMessageTitle;
		reportDetails.text = report.IsTop10Prize ? I2.Loc.ScriptLocalization.AllianceEventPrizeMessageSubtitleTop10 : I2.Loc.ScriptLocalization.AllianceEventPrizeMessageSubtitle;
		allianceEventPrizeReport.infoLabel.text = report.IsTop10Prize ? I2.Loc.ScriptLocalization.AllianceEventPrizeTop10Message : I2.Loc.ScriptLocalization.AllianceEventPrizeMessage;
		allianceEventPrizeReport.RewardTitle.text = I2.Loc.ScriptLocalization.Rewards + (report.IsTop10Prize ? " #" + report.Rank : string.Empty);
		
		// Only the first reward entry is shown. Its type selects the gift entry, and both values
		// are read as unsigned ints.
		uint rewardType = ((SimpleJson.JSONNode)report.Rewards)[0].GetValue("type").ToUInt32();
		uint amount     = ((SimpleJson.JSONNode)report.Rewards)[0].GetValue("amount").ToUInt32();
		AllianceGiftItem gift;
		// Unknown reward types leave the icon, name and amount labels showing whatever they last
		// held.
		if(Game.AllianceGifts.TryGetValue(rewardType, out gift)){
			allianceEventPrizeReport.icon.spriteName = gift.Icon;
			// Reward type 100 puts the amount into the gift name through {AMOUNT} and clears the
			// amount label. Other types show the name and amount separately.
			if(rewardType == 100){
				allianceEventPrizeReport.name.text = gift.Name.Replace("{AMOUNT}", Utils.FormatNumber(amount));
				allianceEventPrizeReport.amount.text = string.Empty;
			}else{
				allianceEventPrizeReport.amount.text = Utils.FormatNumber(amount);
				allianceEventPrizeReport.name.text = gift.Name;
			}
		}
	}
	/// <summary>
	/// Explains why a shield ended. It builds a description from the shield duration and timestamp,
	/// a reason text from a localization key derived from ReasonType, and an icon chosen by the
	/// same reason type.
	/// </summary>
	public void ShowShieldReport(ShieldExpirationReport report){
		
		NGUITools.SetActive (goToMapButton, false);
		
		//Show only shield report detail
		NGUITools.SetActiveChildren(reportsDetailsHolder, false);
		NGUITools.SetActive(shieldDeactivateReportHolder.gameObject,true);
		NGUITools.SetActive(copyCoordonateButton,false);
		currentReport = report;

		UIWindow.Show(GameManager.Instance.uiScripts.uiMail.mailView.reportDetails.GetComponent<UIPanel>(), true);
		
		reportTitle.text = I2.Loc.ScriptLocalization.ShieldDeactivatedReportTitle;
		reportDetails.text = string.Empty;



		// A shield duration of 0 uses the description without times. Otherwise {TIME} gets the
		// friendly duration and {TIMESTAMP} the report time in universal format followed by "
		// GMT".
		string reportDescriptionMessage = report.ShieldDuration == 0 ? I2.Loc.ScriptLocalization.ShieldDeactivatedReportDescriptionNoShieldType : I2.Loc.ScriptLocalization.ShieldDeactivatedReportDescription.Replace("{TIME}", Utils.FormatTimeFriendly(report.ShieldDuration)).Replace("{TIMESTAMP}", Utils.FormatTimeToUniversalFromString(report.Timestamp) + " GMT");
		// The reason text is looked up by a key built from "ShieldDeactivatedReportReason" and
		// ReasonType passed through Utils.UppercaseFirst, so each reason type needs a matching
		// localization key.
		string reasonMessage = I2.Loc.ScriptLocalization.Get("ShieldDeactivatedReportReason" + Utils.UppercaseFirst(report.ReasonType));
		// {PLAYER_NAME} is filled only when the user attacked, and {TIME} only when a new shield
		// was granted; otherwise those placeholders stay in the text as written.
		if(report.HasAttacked){
			reasonMessage = reasonMessage.Replace("{PLAYER_NAME}", report.DefenderName);
		}
		if(report.NewShield){
			reasonMessage = reasonMessage.Replace("{TIME}", Utils.FormatTimeFriendly(report.NewShieldDuration));
		}
		// Icon per reason: attack, scout and rally use their own name plus "_icon", joinRally
		// shares the rally icon, and unknown reasons fall back to the advisor sprite.
		switch(report.ReasonType){
			case "attack":
			case "scout":
			case "rally":
				shieldDeactivateReport.icon.spriteName = report.ReasonType + "_icon";
				break;
			case "joinRally":
				shieldDeactivateReport.icon.spriteName = "rally_icon";
				break;
			case "reinforcements":
				shieldDeactivateReport.icon.spriteName = "reinforce_icon";
				break;
			case "replaced":
				shieldDeactivateReport.icon.spriteName = "peaceShield";
				break;
			default:
				shieldDeactivateReport.icon.spriteName = "advisor_circle";
				break;
		}
		shieldDeactivateReport.infoLabel.text = reportDescriptionMessage; 
		shieldDeactivateReport.reasonLabel.text = Utils.UppercaseFirst(reasonMessage); 
	}


    /// <summary>
    /// Shows an expired supply item. The subtitle is cleared, and the item name, level and
    /// timestamp fill the title and body.
    /// </summary>
    public void ShowSupplyReport(SupplyExpirationReport _report)
    {
        NGUITools.SetActiveChildren(reportsDetailsHolder, false);
        NGUITools.SetActive(goToMapButton, false);
        reportDetails.text = string.Empty;
        NGUITools.SetActive(copyCoordonateButton, false);

        NGUITools.SetActive(supplyExpirationReportHolder.gameObject, true);

        currentReport = _report;

        UIWindow.Show(GameManager.Instance.uiScripts.uiMail.mailView.reportDetails.GetComponent<UIPanel>(), true);

        // The item name comes from the localization key "SupplyItem" followed by the supply id,
        // e.g. id 3 reads key "SupplyItem3". It fills {ITEM_NAME} in both the title and the body.
        reportTitle.text = I2.Loc.ScriptLocalization.SupplyExpiredMessageTitle.Replace("{ITEM_NAME}", I2.Loc.ScriptLocalization.Get(string.Format("SupplyItem{0}", _report.SupplyId)));
        supplyExpiredReport.icon.spriteName = UIHeroSupplies.GetIconSupplySprite(_report.SupplyId);
        // {LEVEL} gets the formatted level, and {TIMESTAMP} gets the universal-format time with "
        // GMT" appended.
        supplyExpiredReport.infoLabel.text = I2.Loc.ScriptLocalization.SupplyExpiredMessage.Replace("{ITEM_NAME}", I2.Loc.ScriptLocalization.Get(string.Format("SupplyItem{0}", _report.SupplyId))).Replace("{LEVEL}", Utils.FormatNumber(_report.Level)).Replace("{TIMESTAMP}", Utils.FormatTimeToUniversalFromString(_report.Timestamp) + " GMT") ;
    }

    	/// <summary>
    	/// Shows an expired kingdom pass with the tile position it refers to, as color-tagged text
    	/// and on an optional coordinate button.
    	/// </summary>
    	public void ShowKingdomPassExpiredReport(KingdomPassExpiredRaport report){

		NGUITools.SetActive (goToMapButton, false);
		
		//Show only kingdom pass report detail
		NGUITools.SetActiveChildren(reportsDetailsHolder, false);
		NGUITools.SetActive(kingdomPassExpiredReportHolder.gameObject,true);
		NGUITools.SetActive(copyCoordonateButton,false);
		
		currentReport = report;
		
		UIWindow.Show(GameManager.Instance.uiScripts.uiMail.mailView.reportDetails.GetComponent<UIPanel>(), true);
		
		reportTitle.text = I2.Loc.ScriptLocalization.KingdomPassExpiredReportTitle;
		reportDetails.text = I2.Loc.ScriptLocalization.KingdomPassExpiredReportSubtitle;
		
		// TilePosition is a real-kingdom position. It is converted to a grid position before being
		// formatted for the label and for the button.
		kingdomPassExpiredReport.reasonLabel.text = "[FFFFAAFF]" + I2.Loc.ScriptLocalization.KingdomPassExpiredReportMessage + "[-] [2DA3DA]" + Game.Instance.Kingdoms.GetDisplayCoordinatesWithKingdomString(Game.Instance.Kingdoms.GetGridPositionFromRealKingdom((int)report.TilePosition.x, (int)report.TilePosition.y, (int)report.TilePosition.z)) + "[-]";
		
		UIModalCoordonatesButton tmpButton = kingdomPassExpiredReport.reasonLabel.GetComponent<UIModalCoordonatesButton>();
		if (tmpButton != null)
		{
			tmpButton.SetCoordinates(Game.Instance.Kingdoms.GetDisplayCoordinatesWithKingdomVector(Game.Instance.Kingdoms.GetGridPositionFromRealKingdom((int)report.TilePosition.x, (int)report.TilePosition.y, (int)report.TilePosition.z)));
		}
	}
	/// <summary>
	/// Shows that an invited friend joined. It chooses the body by whether the user sent the
	/// invite, then lists a gold row and any reward items.
	/// </summary>
	public void ShowInviteReport(InviteReport report){
		
		NGUITools.SetActive (goToMapButton, false);
		
		//Show only invite report detail
		NGUITools.SetActiveChildren(reportsDetailsHolder, false);
		NGUITools.SetActive(inviteReportHolder.gameObject,true);
		NGUITools.SetActive(copyCoordonateButton,false);
		
		currentReport = report;
		
		UIWindow.Show(GameManager.Instance.uiScripts.uiMail.mailView.reportDetails.GetComponent<UIPanel>(), true);

		reportTitle.text = I2.Loc.ScriptLocalization.InvitedFriendJoinReportTitle;
		reportDetails.text = I2.Loc.ScriptLocalization.InvitedFriendJoinReportSubtitle;
		// If the user sent the invite, the body names the friend who joined; otherwise it names
		// the inviter. In both cases {GOLD_AMOUNT} comes from the referral gold for the report's
		// castle level, not from GoldAmount.
		inviteReport.infoLabel.text = report.SenderUserId == Game.Instance.User.Id ? I2.Loc.ScriptLocalization.InvitedFriendJoinReportBody.Replace("{FRIEND_NAME}", report.ReceiverUserName).Replace("{GOLD_AMOUNT}", Utils.FormatNumber(Game.Instance.GetReferalGoldForLevel((uint)report.CastleLevel))) : I2.Loc.ScriptLocalization.InvitedFriendJoinReportBodyReffered.Replace("{FRIEND_NAME}", report.SenderUserName).Replace("{GOLD_AMOUNT}", Utils.FormatNumber(Game.Instance.GetReferalGoldForLevel((uint)report.CastleLevel)));
		
		// Destroys every existing row before any new rows are added.
		while(inviteReport.grid.transform.childCount > 0){
			NGUITools.Destroy(inviteReport.grid.transform.GetChild(0).gameObject);
		}
		
		// The gold row built from GoldAmount always comes first. Reward item rows follow when
		// RewardItems is not null, under a title that names the castle level.
		GameObject row = AddScoutRow( inviteReport.grid, inviteReport.prefab, inviteReport.grid.transform.parent.GetComponent<UIWidget>());
		UIRowListing cell = row.GetComponent<UIRowListing>();
		cell.Set("Gold", Utils.FormatNumber(report.GoldAmount), "gold_s");
		
		if(report.RewardItems != null){
			inviteReport.rewardTitle.text = I2.Loc.ScriptLocalization.CastleRewardsTitle.Replace("{LEVEL}", report.CastleLevel.ToString());
			
			foreach(object reward in report.RewardItems)	{
				GameObject rewardRow = AddScoutRow( inviteReport.grid, inviteReport.prefab, inviteReport.grid.transform.parent.GetComponent<UIWidget>());
				UIRowListing rewardCell = rewardRow.GetComponent<UIRowListing>();
				
				SimpleJson.JSONNode node = (SimpleJson.JSONNode)reward;
				string itemId     = ConvertJson.ToString( node.GetValue("id") );
				Item itemData 	  = Game.Instance.Items.GetItem(itemId);
				string itemTitle  = itemData.GetTitle();
				int    itemAmount = ConvertJson.ToInt32( node.GetValue("amount"));
				rewardCell.Set(itemTitle,  Utils.FormatNumber(itemAmount), itemData.GetIconSpriteName());	
			}
			
		}else{
			inviteReport.rewardTitle.text = I2.Loc.ScriptLocalization.Rewards;
		}
		
		inviteReport.grid.Reposition();
		inviteReport.grid.repositionNow = true;
	} 
	
	/// <summary>
	/// Shows a monster fight. It sets the map target, picks texts by first kill and outcome, fills
	/// the troop figures and icon, and lists loot plus an XP row after a win.
	/// </summary>
	public void ShowMonsterReport(MonsterReport report){
		
		NGUITools.SetActive (goToMapButton, true);
		
		//Show only monster report detail
		NGUITools.SetActiveChildren(reportsDetailsHolder, false);
		NGUITools.SetActive(monsterReportHolder.gameObject,true);
		NGUITools.SetActive(copyCoordonateButton,false);
		currentReport = report;
		
		UIWindow.Show(GameManager.Instance.uiScripts.uiMail.mailView.reportDetails.GetComponent<UIPanel>(), true);

		// Monster locations carry only x and y, so the user's display kingdom id is used as the
		// kingdom for the map jump and for the coordinate button.
		goToMapCoords = new Vector3(report.Location.x, report.Location.y, (float)Game.Instance.User.DisplayKingdomId);

		// Loot rows from the previous monster report are destroyed before anything else is filled.
		while(monsterReport.lootItemsGrid.transform.childCount > 0){
			NGUITools.Destroy(monsterReport.lootItemsGrid.transform.GetChild(0).gameObject);
		}
		
		// A first kill gets its own title and status marker. Otherwise the title is the generic
		// monster one and the body depends on HasWon, with a win reusing the first-kill message
		// text.
		if (report.IsFirstKill)
		{
			reportTitle.text = I2.Loc.ScriptLocalization.FirstKillMessageTitle;
			reportDetails.text = report.MonsterName + " " + I2.Loc.ScriptLocalization.Level + " " + report.MonsterLevel;
			monsterReport.messageBody.text = I2.Loc.ScriptLocalization.FirstKillMessage.Replace("{LEVEL}", report.MonsterLevel.ToString());
			
			
			NGUITools.SetActive(monsterReport.firstKillStatus, true);
		}
		else
		{
			NGUITools.SetActive(monsterReport.firstKillStatus, false);
			reportTitle.text = I2.Loc.ScriptLocalization.MonsterReportTitle;
			reportDetails.text = report.MonsterName + " " + I2.Loc.ScriptLocalization.Level + " " + report.MonsterLevel;
			
			if (report.HasWon)
			{
				monsterReport.messageBody.text = I2.Loc.ScriptLocalization.FirstKillMessage.Replace("{LEVEL}", report.MonsterLevel.ToString());
			}
			else
			{
				monsterReport.messageBody.text = I2.Loc.ScriptLocalization.MonsterReportDefeatMessage.Replace("{LEVEL}", report.MonsterLevel.ToString());
			}
		}
		
		monsterReport.monsterName.text = report.MonsterName + " " + I2.Loc.ScriptLocalization.Level + " " + report.MonsterLevel;
		monsterReport.monsterLocation.text = "X: " + report.Location.x + "  Y: " + report.Location.y;

		UIModalCoordonatesButton tmpButton = monsterReport.monsterLocation.GetComponent<UIModalCoordonatesButton>();
		if (tmpButton != null)
		{
			tmpButton.SetCoordinates(new Vector3((int)report.Location.x, (int)report.Location.y, Game.Instance.User.DisplayKingdomId));
		}
		
		// The monster kind is derived from the level. A kind outside the three cases leaves the
		// icon sprite name empty.
		MonsterCacheResource.MonsterType monsterType = Game.Instance.Monsters.GetMonsterType(report.MonsterLevel);
		
		string monsterIconName = string.Empty;
			
		switch(monsterType)
		{
			case MonsterCacheResource.MonsterType.Dragon:
				monsterIconName = "dragon_monster";
				break;
			case MonsterCacheResource.MonsterType.Wraith:
				monsterIconName = "wraith_monster";
				break;
			case MonsterCacheResource.MonsterType.Ogre:
				monsterIconName = "ogre_monster";
				break;
		}
		
		monsterReport.monsterIcon.spriteName = monsterIconName;
		
		// Each figure is a color-tagged caption and value. Power lost always gets a "-" prefix,
		// and the wounded figure shows TroopsLost.
		monsterReport.powerLost.text = "[FFFFAAFF]" + I2.Loc.ScriptLocalization.Power + ": [-][D8004CFF] -" + Utils.FormatNumber(report.PowerLost) + "[-]";
		monsterReport.injuredTroops.text = "[FFFFAAFF]" + I2.Loc.ScriptLocalization.Wounded + ": [-][D8004CFF]" + Utils.FormatNumber(report.TroopsLost) + "[-]";
		monsterReport.totalTroops.text = "[FFFFAAFF]" + I2.Loc.ScriptLocalization.Troops + ": [-][D8004CFF]" + Utils.FormatNumber(report.TroopsSent) + "[-]";
		monsterReport.remainingTroops.text = "[FFFFAAFF]" + I2.Loc.ScriptLocalization.Survived + ": [-][D8004CFF]" + Utils.FormatNumber(report.TroopsRemaining) + "[-]";
		
		// Loot appears only after a win: one row per loot item, followed by an XP row that uses
		// the "xp_l" sprite.
		if (report.HasWon)
		{
			NGUITools.SetActive(monsterReport.lootHolder, true);
			
			for (int i = 0; i < report.LootItems.Count; ++i)
			{
				Item item = Game.Instance.Items.GetItem(ConvertJson.ToString(report.LootItems[i].GetValue("id")));
				
				GameObject lootObj = NGUITools.AddChild(monsterReport.lootItemsGrid.gameObject, monsterReport.reportLootItem.gameObject);
				UIMonsterReportLootItem itemScript = lootObj.GetComponent<UIMonsterReportLootItem>();
				itemScript.Set(item);
			}
			
			GameObject lootXpObj = NGUITools.AddChild(monsterReport.lootItemsGrid.gameObject, monsterReport.reportLootItem.gameObject);
			UIMonsterReportLootItem itemXPScript = lootXpObj.GetComponent<UIMonsterReportLootItem>();
			itemXPScript.Set(Utils.FormatNumber(report.Xp) + " " + I2.Loc.ScriptLocalization.XPResource, "xp_l");
			
			monsterReport.lootItemsGrid.Reposition();
			monsterReport.lootItemsGrid.repositionNow = true;
		}
		else
		{
			NGUITools.SetActive( monsterReport.lootHolder , false);
		}
	}
	
	
	/// <summary>
	/// Instantiates prefab under the grid and stretches the row horizontally to anchorObject, inset
	/// 15 units on each side. Callers pass the grid's parent widget as the anchor and still have to
	/// reposition the grid after adding all rows.
	/// </summary>
	private GameObject AddScoutRow(UIGrid grid, GameObject prefab, UIWidget anchorObject){
		GameObject newRow = NGUITools.AddChild( grid.gameObject, prefab);
		
		UIWidget widget		               = newRow.GetComponent<UIWidget>();
		widget.leftAnchor.target 		   = anchorObject.transform;
		widget.leftAnchor.absolute 		   = 15;
		widget.rightAnchor.target   	   = anchorObject.transform;
		widget.rightAnchor.absolute 	   = -15;
		widget.ResetAndUpdateAnchors();
		return newRow;
	}
	
	
	/// <summary>
	/// Runs on each enable. It records the report id as the mail view's active message, closes the
	/// quick action, and starts a 0.5 timer that marks an unread report as read. It then hides the
	/// copy button and fades the battle holder in once the 0.1 timer fires.
	/// </summary>
	void OnEnable(){
		
		if(currentReport != null)
			GameManager.Instance.uiScripts.uiMail.activeMessageId = currentReport.Id;
		
		GameManager.Instance.uiScripts.uiMail.CloseQuickAction();
		
		if(currentReport != null && !currentReport.IsRead){
			timeToMarkAsRead = new Timer(0.5f, false , () => {
				MarkReportAsRead();
			});
			
			StartCoroutine(timeToMarkAsRead.Start());
		}
		
		// Hidden on every enable; ShowBattleReport turns it back on only after calling
		// UIWindow.Show.
		NGUITools.SetActive (copyCoordonateButton,false);
		
		// Alpha is reset to 0 before the timer starts, so the battle holder fades in again each
		// time the panel opens.
		battleReportHolder.alpha = 0f;
		timeToShowMessages = new Timer (0.1f, false, () => {
			
			TweenAlpha.Begin( battleReportHolder.cachedGameObject, 0.2f, 1f, 0f);
		});
		
		// Logs which report type was opened, only when there is a current report.
		if(currentReport!=null)
			MetricsManagerHandler.Log_ActionCityView(new string[] {"Mail" , "Open Report "+currentReport.Type+" Details"});
		
		StartCoroutine(timeToShowMessages.Start());
		
	}
	
	/// <summary>
	/// Stops the pending mark-as-read timer when the report is still unread and the fade timer when
	/// it exists, then passes the mail window to UIWindow.CheckAndHideWindow.
	/// </summary>
	void OnDisable()
	{
		if(currentReport != null && !currentReport.IsRead && timeToMarkAsRead != null){
			timeToMarkAsRead.Stop();
		}
		
		if(timeToShowMessages != null)
			timeToShowMessages.Stop();
		
		UIWindow.CheckAndHideWindow(GameManager.Instance.uiWindows.mail);
	}


    /// <summary>
    /// Called by the OnEnable timer; runs the read request as a coroutine on this component.
    /// </summary>
    private void MarkReportAsRead()
    {
        StartCoroutine(IReadReport());
    }
	
    /// <summary>
    /// Waits on RequestManager.ReadReport for currentReport's id. The id is read when the coroutine
    /// starts, after the 0.5 timer, so it belongs to whichever report is current at that moment.
    /// </summary>
    private IEnumerator IReadReport()
    {
        Response response = new Response();

        yield return StartCoroutine(RequestManager.Instance.ReadReport(currentReport.Id, response));
    }
}
