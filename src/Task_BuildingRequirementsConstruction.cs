/*
 * Holds scene references the Unity inspector fills in for a building panel: a requirements section
 * with a connect button and label, a rewards row and grid, and a header with time labels, two
 * buttons and an icon.
 */
using I2.Loc;
using System;
using UnityEngine;

[Serializable]
public class RequirementsItem
{
    public GameObject row;
    public GameObject fbRow;
    public GameObject grid;

    public GameObject fbConnectButton;
    public UILabel fbLabel;
}

[Serializable]
public class Rewards
{
    public GameObject row;
    public GameObject grid;
}

[Serializable]
public class BuildingRequirementsHeader
{
    public UILabel originalTime;
    public UILabel realTime;
    public UIButton buildButton;
    public UILabel buildButtonLabel;
    public UIButton instantBuildButton;
    public UILabel instantBuildButtonLabel;
    public UILabel instantBuildCostButtonLabel;
    public UISprite buildingIcon;
}
