/*
 * Score block whose height is 140 plus one grid cell per row. For example, five rows of 50 give
 * 390.
 */
using UnityEngine;
using SimpleJson;

public class UIGameEventScorePoints : UIGameEventBlock 
{
	public GameObject rowPrefab;
	public UIGridHeight grid;

	public override float BlockHeight 
	{ 
		get
		{
			return 140 + grid.transform.childCount * grid.cellHeight;
		}
	}
}
