/*
 * Switches between alliance member sub-views inside one holder. A Set...View call picks the view
 * to open, and OnEnable shows it, or goes back when none was picked. Update goes back once all
 * four views are inactive.
 */
using UnityEngine;

public class UIMemberManager : MonoBehaviour
{
	public GameObject viewHolder;

	[Header("Views")]
	public GameObject MemberView;
	public GameObject MembersStats;
	public GameObject AllianceRankPrivilegesDescription;
	public GameObject ReinforceView;
	[ReadOnly, Space (10)]
	public GameObject selectedView;

	public void Awake ()
	{
		// Every view under the holder starts hidden, so only the selected one shows.
		NGUITools.SetActiveChildren (viewHolder, false);
	}

	public void OnEnable ()
	{
		if (selectedView != null)
			NGUITools.SetActive (selectedView, true);
		else
			UIWindow.GoBack ();
	}

	public void SetMemberView ()
	{
		selectedView = MemberView;
	}

	public void SetMemberStatsView ()
	{
		selectedView = MembersStats;
	}

	public void SetReinforceView ()
	{
		selectedView = ReinforceView;
	}

	public void OnDisable ()
	{
		NGUITools.SetActiveChildren (viewHolder, false);
	}

	public void Update ()
	{
		if (!MemberView.activeSelf && !MembersStats.activeSelf && !AllianceRankPrivilegesDescription.activeSelf && !ReinforceView.activeSelf)
			UIWindow.GoBack ();
	}
}
