/*
 * Holds the references for a gather report: its section widgets, a resource row, an info label and
 * icon, and an item grid with its prefab.
 */
using System;
using UnityEngine;

[Serializable]
public class GatherReportDetails
{
	public UIWidget itemsGainedWidget;
	public UIWidget resourcesWidget;
	public UIWidget materialsWidget;
	[Space(10)]
	public UIRowListing resourceRow;

	public UILabel infoLabel;
	public UISprite icon;

	[Space(10)]
	public UIGrid ItemsGainedGrid;
	public GameObject itemsPrefab;
}
