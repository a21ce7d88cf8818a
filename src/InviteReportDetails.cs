/*
 * Holds the label, grid, row prefab and widget that an invite report uses.
 */
using System;
using UnityEngine;

[Serializable]
public class InviteReportDetails
{
	public UILabel infoLabel;
	public UIGrid grid;
	public GameObject prefab;
    public UIWidget widget;
    public UILabel rewardTitle;
} // end InviteReportDetails
