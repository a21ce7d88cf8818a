/*
 * Fills one row of the wonder titles list. SetShowValues and SetAssignValues both go through
 * SetValues to write the title's name, bonus lines and holder, and they differ only in whether the
 * assign button shows and is wired. titleKind remembers the row's kind, so AssignTitle, run from
 * the button, sends it with the active kingdom tile's castle owner and refetches that kingdom's
 * titles on success.
 */
using System.Collections.Generic;
using UnityEngine;

public class UIWonderTitleItem : MonoBehaviour
{
	public UILabel titleNameLabel;
	public UILabel bonusesLabel;
	public UILabel assignedPlayerLabel;
	public UIButton assignButton;

	private WonderTitleKind titleKind;

	//row of the wonder view: the title, its bonuses and who holds it
	public void SetShowValues(WonderTitleKind kind, WonderTitle title)
	{
		SetValues(kind, title);
		NGUITools.SetActive(assignButton.gameObject, false);
	}

	//row of the assign view: the same, with a button that gives the title to the selected castle's owner
	public void SetAssignValues(WonderTitleKind kind, WonderTitle title)
	{
		SetValues(kind, title);
		NGUITools.SetActive(assignButton.gameObject, true);
		// Set, not Add, so a reused row keeps a single click handler.
		EventDelegate.Set(assignButton.onClick, AssignTitle);
	}

	public static string GettitleBonusesString(WonderTitle title)
	{
		List<string> bonuses = new List<string>();
		foreach (KeyValuePair<int, int> bonus in title.BonusesList)
		{
			// A positive value gets a "+" sign, while zero and negatives get none: a bonus {3: 10}
			// gives "+10% " followed by Bonuses.Names[3], one line per bonus.
			bonuses.Add((bonus.Value > 0 ? "+" : string.Empty) + bonus.Value + "% " + Bonuses.Names[bonus.Key]);
		}
		return string.Join("\n", bonuses.ToArray());
	}

	private void SetValues(WonderTitleKind kind, WonderTitle title)
	{
		titleKind = kind;
		titleNameLabel.text = I2.Loc.ScriptLocalization.Get("The" + kind.ToString());
		bonusesLabel.text = GettitleBonusesString(title);
		assignedPlayerLabel.text = title.AssignedPlayer.HasValue ? "<" + title.AssignedPlayer.Value.AllianceAcronym + ">" + title.AssignedPlayer.Value.UserName : string.Empty;
	}

	private void AssignTitle()
	{
		WorldTile tile = GameManager.Instance.activeKingdomTile;
		int kingdomId = Game.Instance.Kingdoms.GetRealKingdomId(tile.GetGridPosition());
		CastleCacheResource castle = tile.cacheResource as CastleCacheResource;

		GameManager.Instance.AssignTitle(kingdomId, castle.OwnerID, (int)titleKind, success => {
			if (success)
			{
				GameManager.Instance.GetWonderTitles(kingdomId);
			}
		});
	}
}
