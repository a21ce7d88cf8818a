/*
 * Holds the labels, icon, slider, input and button of one troop-training panel for assignment in
 * the inspector. It has no behaviour of its own.
 */
using UnityEngine;

[System.Serializable]
public class TrainTroopsDisplay
{
	public UILabel name;
	public UILabel troopStrong;
	public UILabel troopWeak;
	public UILabel upkeep;
	public UILabel type;
	public UISprite troopIcon;
	public UISlider amountSlider;
	public GameObject resourceGrid;

	public UILabel foodResourceAmount;
	public UILabel woodResourceAmount;
	public UILabel ironResourceAmount;
	public UILabel stoneResourceAmount;
	public UILabel silverResourceAmount;
	public UILabel trainDuration;
	public UIInput amount;
	public UIButton trainButton;
}
