/*
 * Lists the other members of the alliance, by rank and then value. Each row has a button that
 * passes the member to the send resources window. Enabling subscribes to
 * GameManager.UpdateAllianceMembers, requests members and scrolls back to the start; each reply
 * rebuilds the grid in a coroutine.
 */
using System.Collections;
using System.Collections.Generic;
using I2.Loc;
using UnityEngine;
using System.Linq;


public class UIMembersViewMarketplace : MonoBehaviour 
{
	public GameObject rowPrefab;
	public UIGrid grid;
	public UIScrollView scrollView;


	private void OnEnable()
	{
		GameManager.UpdateAllianceMembers		+= UpdateDisplay;
		GameManager.Instance.GetAllianceMembers ();
		scrollView.SetDragAmount (0f, 0f, false);
	}
	
	private void OnDisable ()
	{
		GameManager.UpdateAllianceMembers -= UpdateDisplay;
		
		if (!GameManager.isShuttingDown)
			CleanView ();
	}
	
	private void CleanView ()
	{
		while (grid.gameObject.transform.childCount > 0)
		{
			NGUITools.Destroy (grid.gameObject.transform.GetChild (0).gameObject);
		}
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
		StartCoroutine (IUpdateDisplay (list));
	}
	
	private IEnumerator IUpdateDisplay (List <AllianceMember> list)
	{
		// The wait comes before the clean here, so old rows stay until the frame ends.
		yield return new WaitForEndOfFrame ();
		
		CleanView ();
		
		scrollView.ResetPosition ();
		
		// Both sorts are stable, Value then Rank, giving rank descending with value descending
		// within a rank.
		list = list.OrderByDescending (o => o.Value).ToList ();
		list = list.OrderByDescending (o => o.Rank).ToList ();

		//remove own user
		AllianceMember found = list.Find( x => x.UserId == Game.Instance.User.Id);
		// Find returns the first match or null, so only one own entry is removed and a missing one
		// is skipped.
		if (found != null)
			list.Remove (found);

		if (list.Count > 0) {

			for (int i = 0; i < list.Count; i++)
			{
				AllianceMember allianceMember = list[i];

				GameObject memberRow = AddRow (rowPrefab);
			
				// Rows are named after the member rather than numbered.
				memberRow.name = allianceMember.Name;

				UIMemberStatsItem leaderboardEntry = memberRow.GetComponent <UIMemberStatsItem> ();
				leaderboardEntry.Set(allianceMember);

				//Send resources button action
				EventDelegate evDelegate = new EventDelegate (this, "ShowSendResourcesWindow");

				evDelegate.parameters [0].value = allianceMember;
				
				EventDelegate.Set (leaderboardEntry.button.onClick, evDelegate);

				// Stripes count from index 0, so the first row gets 0.1.
				if (i % 2 == 0)
					leaderboardEntry.backgroundSprite.alpha = 0.1f;
				else
					leaderboardEntry.backgroundSprite.alpha = 0.2f;
			}
		}

		grid.Reposition ();
	}


	public void ShowSendResourcesWindow (AllianceMember allianceMember) 
	{
		GameManager.Instance.uiScripts.uiSendResources.SetMarch (allianceMember);
	}
}
