/*
 * Fills one rally member's block of a rally report. Set picks the displayed name and the wording
 * of the killed and injured totals. GetMemberTroops then adds one listing row per troop type and
 * up to two total rows as children of the grid, each stretched to the width of anchorGuide. Set
 * writes troopsKilledText and troopsInjuredText and GetMemberTroops reads them, so Set is the
 * entry point and the order of its steps matters. Finally the grid is laid out again at the end of
 * the frame, once all rows exist.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using I2.Loc;
using UnityEngine;

public class UIRallyMemberTroopDetails : MonoBehaviour
{
	public UILabel            memberName;
	public UIGridHeight       grid;
	public GameObject         troopListingPrefab;
	public GameObject         troopTotalsPrefab;
	public UIWidget           anchorGuide;
	public UISprite           nameBackground;
	public UILabel            noTroopsIndicator;
	/// <summary>
	/// Caption text for the totals rows; it is set in Set before GetMemberTroops reads it.
	/// </summary>
	private string            troopsKilledText;
	private string            troopsInjuredText;

	public void Set(RallyMemberReport report)
	{
		// A null acronym becomes empty, so the concatenation below yields just the name.
		string acronym = string.IsNullOrEmpty(report.AllianceAcronym) ? string.Empty : report.AllianceAcronym;

		string name;
		// The current user's own report gets the "your army" wording and a tinted name background.
		// Other reports get their name put in place of {PLAYER_NAME}.
		if (report.ID == Game.Instance.User.Id)
		{
			name = ScriptLocalization.YourArmy;
			troopsKilledText = ScriptLocalization.TroopsKilledYourArmy;
			troopsInjuredText = ScriptLocalization.TroopsInjuredYourArmy;
			// The RGB values are given on a 0–255 scale and divided by 255, because Unity colors
			// use the 0–1 range.
			nameBackground.color = new Color(156f / 255f, 1, 109f / 255f);
		}
		else
		{
			name = acronym + report.Name;
			troopsKilledText = ScriptLocalization.TroopsKilled.Replace("{PLAYER_NAME}", name);
			troopsInjuredText = ScriptLocalization.TroopsInjured.Replace("{PLAYER_NAME}", name);
		}
		memberName.text = name;
		GetMemberTroops(report);
	}

	private IEnumerator RepositionGrid()
	{
		// Waits until the end of the frame so that all rows added by GetMemberTroops are in place
		// before the grid lays them out.
		yield return new WaitForEndOfFrame();
		grid.Reposition();
		grid.repositionNow = true;
	}

	private void GetMemberTroops(RallyMemberReport report)
	{
		// Tiers are looked up as string keys "1" to "4", and a missing tier node skips that tier.
		// For tier 2 and type key "3", the killed count comes from TroopsKilledObject["2"]["3"]. A
		// missing entry at any level leaves the count at 0, and survived counts work the same way.
		for (int tier = 1; tier <= 4; tier++)
		{
			if (report.Troops[tier.ToString()] != null)
			{
				IEnumerator<KeyValuePair<string, SimpleJson.JSONNode>> troopsEnumerator = report.Troops[tier.ToString()].NodesWithKeys.GetEnumerator();

				while (troopsEnumerator.MoveNext())
				{
					string sType = troopsEnumerator.Current.Key;

					byte troopTier = Convert.ToByte(tier.ToString());
					uint killedTroops = 0;
					uint survivedTroops = 0;
					if (report.TroopsKilledObject != null && report.TroopsKilledObject[tier.ToString()] != null)
					{
						if (report.TroopsKilledObject[tier.ToString()][troopsEnumerator.Current.Key] != null)
						{
							killedTroops = ConvertJson.ToUInt32(report.TroopsKilledObject[tier.ToString()][troopsEnumerator.Current.Key]);
						}
					}
					if (report.TroopsSurvivedObject != null && report.TroopsSurvivedObject[tier.ToString()] != null)
					{
						if (report.TroopsSurvivedObject[tier.ToString()][troopsEnumerator.Current.Key] != null)
						{
							survivedTroops = ConvertJson.ToUInt32(report.TroopsSurvivedObject[tier.ToString()][troopsEnumerator.Current.Key]);
						}
					}

					// Convert.ToByte throws on a type key that is not a number from 0 to 255.
					string sName = TroopTypes.GetNameFromTierAndType(Convert.ToByte(troopTier), Convert.ToByte(sType));
					AddMemberTroop(sName, survivedTroops, killedTroops);
				}
			}
		}

		// Shown when the report counts no troops; any listing rows are still added above.
		if (report.TroopsCount == 0)
		{
			NGUITools.SetActive(noTroopsIndicator.gameObject, true);
		}

		// Each total row is added only when its count is positive, and it is appended after all
		// the listing rows.
		if (report.TroopsKilledBy > 0)
		{
			string displayText = troopsKilledText + ": " + Utils.FormatNumber(report.TroopsKilledBy); 
			AddTroopTotal(displayText, true);
		}

		if (report.TroopsInjuredBy > 0)
		{
			string displayText = troopsInjuredText + ": " + Utils.FormatNumber(report.TroopsInjuredBy); 
			AddTroopTotal(displayText, false);
		}

		// StartCoroutine cannot run on an inactive GameObject, so the relayout is skipped while
		// the block is hidden.
		if (gameObject.activeInHierarchy)
		{
			StartCoroutine(RepositionGrid());
		}
	}

	/// <summary>
	/// Adds one totals row; displayKilledTroops picks between two fixed background colors, one for
	/// killed troops and one for injured.
	/// </summary>
	private void AddTroopTotal(string text, bool displayKilledTroops)
	{
		GameObject instance = NGUITools.AddChild(grid.gameObject, troopTotalsPrefab);
		UIRallyMemberTroopTotals totalsConstructor = instance.GetComponent<UIRallyMemberTroopTotals>();
		UIWidget totalWidget = instance.GetComponent<UIWidget>();
		Color backgroundColor = new Color();
		if (displayKilledTroops)
		{
			backgroundColor = new Color(128f / 255f, 24f / 255f, 24f / 255f); 
		}
		else
		{
			backgroundColor = new Color(174f / 255f, 75f / 255f, 40f / 255f);
		}

		totalsConstructor.displayText.text = text;
		totalsConstructor.backgroundColor.color = backgroundColor;

		// Anchoring both edges to anchorGuide with zero offsets makes the row exactly as wide as
		// the guide; ResetAndUpdateAnchors applies this at once.
		totalWidget.leftAnchor.target = anchorGuide.transform;
		totalWidget.rightAnchor.target = anchorGuide.transform;
		totalWidget.leftAnchor.absolute = 0;
		totalWidget.rightAnchor.absolute = 0;
		totalWidget.ResetAndUpdateAnchors();
	}

	/// <summary>
	/// Adds one listing row, with the same full-width anchoring as the totals rows.
	/// </summary>
	private void AddMemberTroop(string name, uint _survivedAmount, uint _killedAmount)
	{
		GameObject instance = NGUITools.AddChild(grid.gameObject, troopListingPrefab);
		UIWidget widget = instance.GetComponent<UIWidget>();
		UIRallyMemberTroopListing listingConstructor = instance.GetComponent<UIRallyMemberTroopListing>();
		listingConstructor.Set(name, _survivedAmount, _killedAmount);

		widget.leftAnchor.target = anchorGuide.transform;
		widget.rightAnchor.target = anchorGuide.transform;
		widget.leftAnchor.absolute = 0;
		widget.rightAnchor.absolute = 0;
		widget.ResetAndUpdateAnchors();
	}
}
