/*
 * Serializable group holding the rural buildings grid root and five per-building warning labels.
 */
using System;
using UnityEngine;

[Serializable]
public class RuralBuildings
{
	public GameObject gridHolder;
	public UILabel farmWarningLabel;
	public UILabel lumberCampWarningLabel;
	public UILabel ironMineWarningLabel;
	public UILabel quarryWarningLabel;
	public UILabel goldMineWarningLabel;
}
