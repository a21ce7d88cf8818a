/*
 * Shows alliance members ranked by Value under a single Power header. Enabling subscribes to
 * GameManager.UpdateAllianceMembers and requests the list. Each reply clears the grid and rebuilds
 * it at once, numbering members from 1 in descending value and striping rows.
 */
using UnityEngine;
using System.Linq;
using System.Collections.Generic;
using I2.Loc;

public class UIMembersStats : MonoBehaviour 
{
	public GameObject rowPrefab;
	public GameObject headerPrefab;
	public UIGrid grid;
	public UIScrollView scrollView;
	public UILabel viewTitle;


	private void OnEnable ()
	{
		viewTitle.text = ScriptLocalization.MembersStats;
		GameManager.UpdateAllianceMembers		+= UpdateDisplay;
		GameManager.Instance.GetAllianceMembers();
	}
	
	private void OnDisable ()
	{
		GameManager.UpdateAllianceMembers -= UpdateDisplay;
		
		// Unity's Destroy waits until the frame ends, so the children stay in place; walking the
		// indices backwards visits each one once.
		if (!GameManager.isShuttingDown)
			for (int i = grid.transform.childCount - 1; i >= 0; i--)
				Destroy(grid.transform.GetChild(i).gameObject);
	}

	GameObject AddRow (GameObject prefab)
	{
		GameObject row = NGUITools.AddChild (grid.gameObject, prefab);
		
		UIWidget widget = row.GetComponent <UIWidget> ();
		
		widget.leftAnchor.target = scrollView.transform;
		widget.rightAnchor.target = scrollView.transform;
		widget.ResetAndUpdateAnchors ();
		
		return row;
	}

	private void UpdateDisplay (List <AllianceMember> list)
	{
		while (grid.transform.childCount > 0)
			NGUITools.Destroy(grid.transform.GetChild(0).gameObject);
		
		int position = 0;

		list = list.OrderByDescending (x => x.Value).ToList ();

		GameObject rowHeader = AddRow ( headerPrefab);
		
		UIMemberStatsItem member = rowHeader.GetComponent <UIMemberStatsItem>();

		// The header passes a null member and an empty value, and true marks it as a member stats
		// row.
		member.Set(null, ScriptLocalization.Power, string.Empty, 0, string.Empty, string.Empty, true);

		foreach (AllianceMember allianceMember in list)
		{
			GameObject obj = AddRow (rowPrefab);
			
			// position is raised before Set, so the top member shows 1.
			position++;
			member = obj.GetComponent <UIMemberStatsItem>();
			member.Set(allianceMember, allianceMember.Name, Utils.FormatNumber(allianceMember.Value), position , string.Empty,  string.Empty, true);
			
			if (position % 2 == 0)
				member.backgroundSprite.alpha = 0.1f;
			else
				member.backgroundSprite.alpha = 0.2f;
			
			if (allianceMember.IsHighlighted)
				member.backgroundSprite.color = Color.green;
		}
		
		// The grid is positioned before the scroll view resets, so the reset sees the new rows.
		grid.Reposition();
		scrollView.ResetPosition();
	}
}
