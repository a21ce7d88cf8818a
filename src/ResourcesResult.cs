/*
 * Holds one amount label for each of five resources, and is nested inside BattleReportDetails.
 */
using System;
using UnityEngine;

[Serializable]
public class ResourcesResult
{
	public UILabel stoneResourceAmoutLabel;
	public UILabel woodResourceAmoutLabel;
	public UILabel ironResourceAmoutLabel;
	public UILabel foodResourceAmoutLabel;
	public UILabel silverResourceAmoutLabel;
} // end ResourcesResult
