/*
 * One entry in a troop selection list, showing a troop's icon and name, its selected count, and
 * the remaining count (total minus selected). Set fills every field; the UpdateAmounts overloads
 * refresh the counts, optionally with a new total. Tier and Type are read-only after Set.
 */
using System;

using UnityEngine;

public class UIInjuredTroopButton : MonoBehaviour
{
	public UILabel troopRemainingAmount;
	public UILabel troopSelectedAmount;
	public UILabel troopName;
	public UISprite troopIcon;

	public uint totalAmount;
	public uint selectedAmount;
	private uint tier;
	private uint type;

	public uint Tier
	{
		get { return tier; }
	}

	public uint Type
	{
		get { return type; }
	}
	
	public void Set( uint totalAmount, uint selectedAmount, uint tier, uint type, string troopName, string iconName )
	{
		this.tier = tier;
		this.type = type;

		this.totalAmount = totalAmount;
		this.selectedAmount = selectedAmount;
		troopIcon.spriteName = iconName;
		this.troopName.text = troopName;

		troopSelectedAmount.text = Utils.FormatNumber( this.selectedAmount );
		// Callers must keep selectedAmount at or below totalAmount, because the uint difference
		// cannot go negative. Example: a total of 10 with 3 selected shows 7 remaining.
		troopRemainingAmount.text = Utils.FormatNumber( this.totalAmount - this.selectedAmount );
	}

	public void UpdateAmounts ( uint selectedAmount )
	{
		// The stored total is kept, so the remaining count is recomputed against it.
		this.selectedAmount = selectedAmount;

		troopSelectedAmount.text = Utils.FormatNumber( this.selectedAmount );
		troopRemainingAmount.text = Utils.FormatNumber( totalAmount - this.selectedAmount );
	}

	public void UpdateAmounts( uint selectedAmount, uint totalAmount )
	{
		this.selectedAmount = selectedAmount;
		this.totalAmount = totalAmount;

		troopSelectedAmount.text = Utils.FormatNumber( this.selectedAmount );
		troopRemainingAmount.text = Utils.FormatNumber( this.totalAmount - this.selectedAmount );
	}
}
