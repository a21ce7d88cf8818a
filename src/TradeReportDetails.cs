/*
 * Holds the row prefab, grid and widgets for the resource list of a trade report.
 */
using System;
using UnityEngine;

[Serializable]
public class TradeReportDetails
{
	public GameObject rowPrefab;
	public UIWidget resourceWidget;
	public UIGrid resourceGrid;
	public UIWidget resourceHeaderWidget;
} // end TradeReportDetails
