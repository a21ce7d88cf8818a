/*
 * Holds the label and background sprite of a rally totals row.
 */
using UnityEngine;

public class UIRallyMemberTroopTotals : MonoBehaviour 
{
	public UILabel displayText;
	public UISprite backgroundColor;

} // end UIRallyMemberTroopTotals
