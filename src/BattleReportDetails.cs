/*
 * Bundles the NGUI references a battle report view needs: the widget sections, the battle banner
 * and status, and an item row prefab with its grid. It also holds nested resource, attacker and
 * defender groups. Being [Serializable], it is edited as one nested block in the Unity inspector.
 */
using System;
using UnityEngine;

[Serializable]
public class BattleReportDetails
{
	public GameObject itemRowPrefab;
	public UIWidget itemsGainedWidget;
	public UIWidget resourceWidget;
	public UIWidget attackerNameWidget;
	public UIWidget defenderNameWidget;
	public UIWidget troopsLostWidget;
	public UIWidget yourArmyWidget;
	public UIWidget opponentArmyWidget;
	public UIWidget yourHeroWidget;
	public UIWidget opponentHeroWidget;
	public UIWidget lostAllTroopsWidget;
	public GameObject battleBanner;
	public UISprite battleStatusSprite;
	public UILabel battleStatusLabel;
	public UIGrid ItemsGainedGrid;
	public ResourcesResult resources;
	public ReportAttackerDetails attackerDetails;
	public ReportDefenderDetails defenderDetails;
	public UIButton battleDetailsButton;
} // end BattleReportDetails
