/*
 * Holds every NGUI reference a scout report uses, grouped by section. The sections are the info
 * labels, then resources, estimated troops, hero, injured troops, healing troops, reinforcing
 * troops, reinforcing players, rallied troops and buildings. Most sections pair a UIWidget
 * container with a UIGrid for rows, and one rowPrefab field sits at the top. The [Header] and
 * [Space(10)] attributes only group and space the fields in the Unity inspector and change nothing
 * at run time.
 */
using System;
using UnityEngine;

[Serializable]
public class ScoutReportDetails
{
	public GameObject rowPrefab;
	public UILabel infoLabelHeader;
	public UILabel infoLabelContent;
	
	[Space(10)]
	[Header("Resources")]
	public UIWidget resourceWidget;
	public UIGrid resourceGrid;
	public UIWidget resourceHeaderWidget;
	
	[Space(10)]
	[Header("Estimated Troops")]
	public UIWidget estimatedTroopsWidget;
	public UIGrid estimatedTroopsGrid;
	public UILabel estimatedTroopsTotalLabel;
	
	[Space(10)]
	[Header("Hero Level")]
	public UIWidget heroLevelWidget;
	public UILabel heroStatusLabel;
	public UILabel heroNameLabel;
	public UILabel heroLevelLabel;
	public UISprite heroAvatarIcon;
	
	[Space(10)]
	[Header("Injured Troops")]
	public UIWidget injuredTroopsWidget;
	public UIGrid injuredTroopsGrid;
	public UILabel injuredHeaderEstimatedLabel;
	
	[Space(10)]
	[Header("Healing Troops")]
	public UIWidget healingTroopsWidget;
	public UIGrid healingTroopsGrid;
	public UILabel healingHeaderEstimatedLabel;
	
	[Space(10)]
	[Header("Reinforcing Troops")]
	public UIWidget reinforcingTroopsWidget;
	public UIGrid reinforcingTroopsGrid;
	public UILabel reinforcingHeaderEstimatedLabel;
	
	[Space(10)]
	[Header("Reinforcing Players")]
	public UIWidget reinforcingPlayersWidget;
	public UIGrid reinforcingPlayersGrid;
	public UILabel reinforcingPlayersHeaderEstimatedLabel;
	
	[Space(10)]
	[Header("Rallied Troops")]
	public UIWidget ralliedTroopsWidget;
	public UIGrid ralliedTroopsGrid;
	public UILabel ralliedHeaderEstimatedLabel;
	
	[Space(10)]
	[Header("Buildings")]
	public UIWidget buildingsWidget;
	public UIGrid buildingsGrid;
	public UILabel buildingsCountLabel;
	
} // end ScoutReportDetails
