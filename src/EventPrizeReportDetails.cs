/*
 * Holds the row prefab, grid, widgets and position label for the resource list of an event prize
 * report.
 */
using System;
using UnityEngine;

[Serializable]
public class EventPrizeReportDetails
{
	public GameObject rowPrefab;
	public UIWidget resourceWidget;
	public UIGrid resourceGrid;
	public UIWidget resourceHeaderWidget;
	public UILabel positionLabel;
} // end EventPrizeReportDetails
