/*
 * Shows one bonus row: its name from Bonuses.Names and its current value cut to a whole number,
 * followed by a percent sign.
 */
using UnityEngine;
using System;
using I2.Loc;

public class UIBuffBonus : MonoBehaviour {
	
	public UILabel bonusNameLabel;
	public UILabel bonusValueLabel;
	
	public int bonusId; 
	
	public void Set(int bonusId)
	{
		this.bonusId = bonusId;
        bonusNameLabel.text = Bonuses.Names[bonusId];
        bonusValueLabel.text = Utils.FormatNumber((long)(int)Game.Instance.Bonuses.GetBonusValue((Bonuses.Type)bonusId, true)) + "%";
	}
	
}
