/*
 * Lists alliance members under rank headers with a Manage button on each row; tapping a header
 * opens the privileges window for its rank. Enabling clears rows, subscribes to
 * GameManager.UpdateAllianceMembers and requests members, and each reply runs IUpdateDisplay to
 * rebuild the grid. memberListDictionary lets RemoveUserFromView dim a row by user id.
 */
using System.Collections;
using System.Collections.Generic;
using I2.Loc;
using UnityEngine;
using System.Linq;

public class UIMembersView : MonoBehaviour 
{
	public GameObject rowPrefab;
	public GameObject lastSeenRowPrefab;
	
	public GameObject headerPrefab;
	public UIGrid grid;
	public UIScrollView scrollView;

	public Color highlightColor;
	public UILabel viewTitle;

	private Dictionary<int, UIMemberStatsItem>	memberListDictionary = new Dictionary<int, UIMemberStatsItem>();
	
	private void OnEnable()
	{
		viewTitle.text = ScriptLocalization.Members;
		CleanView ();

		GameManager.UpdateAllianceMembers		+= UpdateDisplay;
		GameManager.Instance.GetAllianceMembers ();

	}

	private void OnDisable ()
	{
		GameManager.UpdateAllianceMembers -= UpdateDisplay;
		
		if (!GameManager.isShuttingDown)
			CleanView ();
	}

	private void CleanView ()
	{
		memberListDictionary = new Dictionary<int, UIMemberStatsItem> ();
		// The loop relies on each destroyed row leaving the grid at once; otherwise GetChild(0)
		// would return it again.
		while (grid.transform.childCount > 0)
			NGUITools.Destroy (grid.transform.GetChild (0).gameObject);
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

	/// <summary>
	/// Days above 1 fill {DAYS} in bold, so 5 gives [b]5[/b]. A value of 1 or fewer uses the today
	/// text, with [b] inserted after each colon.
	/// </summary>
	private string FormatLastSeen (int days)
	{
		if (days > 1)
			return ScriptLocalization.LastSeenOnline.Replace ("{DAYS}", "[b]" + days + "[/b]");

		return ScriptLocalization.LastSeeonOnlineToday.Replace (":", ":[b]");
	}

	private IEnumerator IUpdateDisplay (List <AllianceMember> list)
	{

		CleanView ();
		// Waiting for the frame end lets the destroyed rows go before new ones are added.
		yield return new WaitForEndOfFrame ();


		int position = 1;
		int count = 1;

		scrollView.ResetPosition ();


		// Both sorts are stable, Value first and then Rank, so members end up by rank descending
		// and by value within a rank.
		list = list.OrderByDescending (o => o.Value).ToList ();
		list = list.OrderByDescending (o => o.Rank).ToList ();

		if (list.Count > 0) {
			// Ranks index RankNames, so none is -1 and the first member always opens a header.
			int prevRank = -1;

			foreach (AllianceMember allianceMember in list) {

				if (prevRank != allianceMember.Rank) {
					GameObject rowHeader = AddRow ( headerPrefab);
					
					rowHeader.name = count + ". " + rowHeader.name;
		
					UIMemberStatsItem leaderboardEntry = rowHeader.GetComponent <UIMemberStatsItem> ();
					// The header's rankNo is the rank itself, and its button carries that rank to
					// ShowRankDescription.
					leaderboardEntry.Set (null, I2.Loc.ScriptLocalization.Rank + " " + allianceMember.Rank + " - " + Game.Instance.RankNames [allianceMember.Rank], string.Empty, (int)allianceMember.Rank, string.Empty, string.Empty, true);
					EventDelegate evDelegate = new EventDelegate (this, "ShowRankDescription");
					evDelegate.parameters [0].value = allianceMember.Rank;
					
					EventDelegate.Set (leaderboardEntry.button.onClick, evDelegate);

					prevRank = (int)allianceMember.Rank;
					count++;
				}

				GameObject memberRow;

				// Users with an AllianceRank of 4 or more get the last seen prefab. The same check
				// at the Set call below must stay in step, so that this prefab gets FormatLastSeen
				// text.
				if (Game.Instance.User.AllianceRank >= 4)
					memberRow = AddRow (lastSeenRowPrefab);
				else
					memberRow = AddRow (rowPrefab);
			
				memberRow.name = count + ". " + memberRow.name;

				UIMemberStatsItem member = memberRow.GetComponent <UIMemberStatsItem> ();

				if (Game.Instance.User.AllianceRank >= 4)
					member.Set(allianceMember, allianceMember.Name, Utils.FormatNumber (allianceMember.Value) , position, FormatLastSeen (allianceMember.LastSeen), string.Empty, true);
				else
					member.Set(allianceMember, allianceMember.Name, Utils.FormatNumber (allianceMember.Value) , position, string.Empty, string.Empty, true);
				
				member.buttonLabel.text = I2.Loc.ScriptLocalization.Manage;

				if (allianceMember.IsHighlighted) 
				{
					member.backgroundSprite.color = highlightColor;
					NGUITools.SetActive (member.button.gameObject, false);							
				}
				
				
				if (position % 2 == 0)
					member.backgroundSprite.alpha = 0.1f;
				else
					member.backgroundSprite.alpha = 0.2f;

				// For a repeated user id, only the first row is kept for RemoveUserFromView.
				if (!memberListDictionary.ContainsKey (member.allianceMember.UserId))
					memberListDictionary.Add (member.allianceMember.UserId, member);
				
				position++;
				count++;
			}
		}

		grid.Reposition ();
	}

	private void ShowRankDescription (uint rank)
	{
		GameManager.Instance.uiWindows.allianceRankPrivileges.GetComponent <UIAllianceRankDescription> ().Set (rank);
		
		StartCoroutine (IShowRankDesc());
	}

	private IEnumerator IShowRankDesc ()
	{
		// The selected view is shown with false first, and only after the frame ends is the
		// privileges window shown with true.
		UIWindow.Show(GameManager.Instance.uiWindows.allianceMembersViews.gameObject.GetComponent <UIMemberManager>().selectedView.gameObject.GetComponent<UIPanel> (),false);

		yield return new WaitForEndOfFrame ();
		
		UIWindow.Show (GameManager.Instance.uiWindows.allianceRankPrivileges, true);
	}

	

	public void RemoveUserFromView (int userId)
	{

		// userId must have a row in the latest build, or the indexer throws KeyNotFoundException.
		UIMemberStatsItem memberToChange = memberListDictionary [userId];	
		memberToChange.GetComponent <UIWidget> ().alpha = 0.3f;
		memberToChange.button.isEnabled = false;
	}
}
