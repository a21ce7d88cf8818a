/*
 * Holds the labels, sprites and loot grid references that a monster report view fills in,
 * including a loot item template and its holder object.
 */
using System;
using UnityEngine;

[Serializable]
public class MonsterReportDetails
{
	public GameObject firstKillStatus;
	public UILabel monsterName;
	public UILabel monsterLocation;
	public UISprite monsterIcon;
	public UILabel powerLost;
	public UILabel injuredTroops;
	public UILabel totalTroops;
	public UILabel remainingTroops;
	public UIGrid lootItemsGrid;
    public UILabel messageBody;
    public GameObject lootHolder;
	public UIMonsterReportLootItem reportLootItem;
} // end MonsterReportDetails
