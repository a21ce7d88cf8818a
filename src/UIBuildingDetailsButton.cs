/*
 * Serializable groups of UI references for the building details view: the header's buttons, level
 * label and icon, one label and value row with its grid, and one root object per building type.
 * Because they are serializable, Unity shows each group's fields together in the inspector of a
 * component that holds them.
 */
using System;
using UnityEngine;
using UnityEngine.UI;
using I2.Loc;

[Serializable]
public class BuildingDetailsHeader
{
    public UIButton upgradeButton;
    public UIButton demolishButton;
    public UIButton requestHelpButton;
    public UIButton freeSpeedUpButton;
    public UIButton useSpeedUpButton;
    public UILabel buildingLevel;
    public UISprite buildingIcon;
    public UILabel upgradeButtonLabel;
}

[Serializable]
public class BuildingDetailsEntry
{
    public GameObject row;
    public GameObject grid;
    public UILabel name;
    public UILabel value;
}

[Serializable]
public class BuildingDetailsTypes
{
    public GameObject _default;
    public GameObject barracks;
    public GameObject university;
    public GameObject hospital;
    public GameObject vault;
    public GameObject castle;
    public GameObject watchtower;
    public GameObject marketplace;
    public GameObject goldMine;
    public GameObject embassy;
    public GameObject hallOfWar;
}
