/*
 * Holds the defender-side labels of a battle report, with the same fields as
 * ReportAttackerDetails: troop figures, coordinates, power and a hero sub-block. It is nested
 * inside BattleReportDetails.
 */
using System;
using UnityEngine;

[Serializable]
public class ReportDefenderDetails
{
	public UILabel name;
	public UILabel coordinates;
	public UILabel power;
	public UILabel troopsLost;
	public UILabel totalTroops;
	public UILabel troopsKilled;
	public UILabel troopsSurvived;
	public UILabel troopsWounded;
	public UILabel armyLabel;
	
	public UILabel heroNameLabel;
	public UILabel heroLevelLabel;
	public UILabel heroXPLabel;
	public GameObject heroDetailsHolder;
	public UILabel heroHeaderLabel;

} // end ReportDefenderDetails
