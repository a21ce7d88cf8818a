/*
 * Shows the members of both sides of a battle report in one scrolling table. DisplayRallyDetails
 * stores the report and adds rows in a fixed order: attacker header, attacker entries, defender
 * header, defender entries. It then shows the panel. OnEnable schedules a delayed table
 * reposition, and OnDisable destroys all rows so the next report starts from an empty table.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Collections;

public class UIRallyMembersInformationOverlay : MonoBehaviour
{
	public UIScrollView scrollView;
	public UITable table;
	public GameObject attackerHeader;
	public GameObject defenderHeader;
	public GameObject rallyMemberDetails;
	BattleReport currentReport;
	
	void Awake()
	{
	}

	void ClearList()
	{
		while(table.transform.childCount > 0)
		{
			NGUITools.Destroy(table.transform.GetChild(0).gameObject);
		}
	}

	void OnDisable()
	{
		ClearList();
		// The scroll position is reset together with the rows, so a reopened overlay starts at the
		// top.
		scrollView.SetDragAmount(0, 0, false);
	}
	
	public void DisplayRallyDetails(BattleReport report)
	{
		currentReport = report;
		ListEntries();
		UIWindow.Show(GetComponent<UIPanel>(), false);
	}

	void OnEnable()
	{
		// Right-to-left localisations wait 0.3 seconds before repositioning. Other languages wait
		// only until the end of the current frame.
		if(I2.Loc.LocalizationManager.IsRight2Left)
		{
			StartCoroutine(ArabRepositionTable());
		}
		else
		{
			StartCoroutine(RepositionTable());
		}
	}

	void AddHeader(GameObject prefab)
	{
		GameObject header = NGUITools.AddChild(table.gameObject, prefab);
		UIWidget widget = header.GetComponent<UIWidget>();
		
		widget.leftAnchor.target = scrollView.transform;
		widget.rightAnchor.target = scrollView.transform;
		widget.leftAnchor.absolute = 0;
		widget.rightAnchor.absolute = 0;
		widget.ResetAndUpdateAnchors();
	}
	
	void AddMemberEntry(RallyMemberReport report)
	{
		GameObject listing = NGUITools.AddChild(table.gameObject, rallyMemberDetails);
		UIRallyMemberTroopDetails rallyMemberDetail = listing.GetComponent<UIRallyMemberTroopDetails>();
		// The entry is anchored through its anchorGuide widget rather than a widget on the row's
		// root.
		UIWidget widget = rallyMemberDetail.anchorGuide;
		
		rallyMemberDetail.Set(report);
		
		widget.leftAnchor.target = scrollView.transform;
		widget.rightAnchor.target = scrollView.transform;
		widget.leftAnchor.absolute = 0;
		widget.rightAnchor.absolute = 0;
		widget.ResetAndUpdateAnchors();
	}

	IEnumerator RepositionTable()
	{
		yield return new WaitForEndOfFrame();
		table.Reposition();
		// Reposition lays the table out immediately, and setting repositionNow asks for another
		// layout pass.
		table.repositionNow = true;
	}

	IEnumerator ArabRepositionTable()
	{
		yield return new WaitForSeconds(.3f);
		table.Reposition();
		table.repositionNow = true;
	}
	
	void ListEntries()
	{
		//Attacks header:
		AddHeader(attackerHeader);
		
		foreach(KeyValuePair<uint, RallyMemberReport> attacker in currentReport.AttackerMembers)
		{
			AddMemberEntry(attacker.Value);
		}
		
		//Defenders header:
		AddHeader(defenderHeader);
		
		foreach(KeyValuePair<uint, RallyMemberReport> defender in currentReport.DefenderMembers)
		{
			AddMemberEntry(defender.Value);
		}
	}
}
