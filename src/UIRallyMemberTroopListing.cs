/*
 * Shows one troop row in a rally member's report: the troop name with its survived and killed
 * counts, formatted by Utils.FormatNumber.
 */
using UnityEngine;

public class UIRallyMemberTroopListing : MonoBehaviour {
	
	public UILabel troopName;
	public UILabel troopsKilled;
	public UILabel troopsSurvived;

	/// <summary>
	/// Survived comes before killed in the parameter list, matching the call in
	/// UIRallyMemberTroopDetails.AddMemberTroop.
	/// </summary>
	public void Set(string _troopName, uint survivedAmount, uint killedAmount)
	{
		troopName.text = _troopName;
		troopsSurvived.text = Utils.FormatNumber(survivedAmount);
		troopsKilled.text = Utils.FormatNumber(killedAmount);
	
	}

}
