/*
 * Holds the label, grid and sprite references for a group of quests.
 */
using UnityEngine;

public class UIQuestGroup : MonoBehaviour 
{	
	public UILabel Title;
	public UIGrid Grid;
	public UISprite savageZone;
}
