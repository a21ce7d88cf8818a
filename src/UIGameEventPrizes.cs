/*
 * Prize block whose height is 375 plus, for each of the three prize displays, its reward count
 * times prize2's grid cell height. This lets the layout make room for every reward row.
 */
using UnityEngine;
using SimpleJson;

public class UIGameEventPrizes : UIGameEventBlock
{
	public UIGameEventPrizeDisplay prize1;
	public UIGameEventPrizeDisplay prize2;
	public UIGameEventPrizeDisplay prize3;

	public override float BlockHeight 
	{ 
		get
		{
			return 375  + prize1.rewardsGrid.transform.childCount * prize2.rewardsGrid.cellHeight + prize2.rewardsGrid.transform.childCount * prize2.rewardsGrid.cellHeight + prize3.rewardsGrid.transform.childCount * prize2.rewardsGrid.cellHeight;
		}
	}
}
