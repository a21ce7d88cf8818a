/*
 * Holds which building menu to open and exposes it as the enum's explicit integer code.
 */
using UnityEngine;
using SimpleJson;

public class UIOpenBuildingDetailsButton : MonoBehaviour {

	public BuildingMenu buildingMenu = BuildingMenu.Barracks;

	public enum BuildingMenu
	{
		Hospital = 12,
		Barracks = 10,
        University = 11
    };

	public int buildingType
	{

		get 
		{ 
			return (int)buildingMenu;
		}
	}
}
