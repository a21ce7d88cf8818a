/*
 * Serializable group holding the urban buildings grid root and one warning label for each of nine
 * urban building types.
 */
using System;
using UnityEngine;

[Serializable]
public class UrbanBuildings
{
	public GameObject gridHolder;
	public UILabel houseWarningLabel;
	public UILabel barracksWarningLabel;
	public UILabel universityWarningLabel;
	public UILabel hospitalWarningLabel;
	public UILabel storehouseWarningLabel;
	public UILabel watchtowerWarningLabel;
	public UILabel marketplaceWarningLabel;
	public UILabel embassyWarningLabel;
	public UILabel hallOfWarWarningLabel;
}
