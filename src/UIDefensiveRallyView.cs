/*
 * Lists the defensive rallies in a scrolling grid, or shows one of two placeholder panels inside
 * viewHolder. OnEnable and each GameManager.UpdateRally event run SetActiveView, which picks what
 * to show. When there are rallies, GetBuildingDetails destroys the old rows and builds one prefab
 * row per entry in Game.Instance.DefensiveRallies. ShowView keeps exactly one child of viewHolder
 * active.
 */
using UnityEngine;
using System.Collections.Generic;

public class UIDefensiveRallyView : MonoBehaviour
{
	[Header("Components")]
	public UIGrid grid;
	public UIScrollView scrollView;
	public GameObject rallyItemPrefab;
	public UIButton moreInformationButton;

	[Header("Views")]
	public GameObject viewHolder;
	public GameObject activeRallyView;
	public GameObject noRallyView;
	public GameObject noAllianceView;

	#region Unity Event Functions
	void OnEnable()
	{
		scrollView.SetDragAmount(0, 0, false);
		SetActiveView();
		// The handler is added in OnEnable and removed in OnDisable, so a hidden view gets no
		// refreshes and re-enabling never stacks a second handler.
		GameManager.UpdateRally += OnUpdateRally;
	}

	void OnDisable()
	{
		GameManager.UpdateRally -= OnUpdateRally;
	}
	#endregion

	#region Event Handlers
	void OnUpdateRally()
	{
		SetActiveView();
	}
	#endregion

	#region Private Functions
	void ClearList()
	{
		while(grid.transform.childCount > 0)
		{
			NGUITools.Destroy(grid.transform.GetChild(0).gameObject);
		}
	}

	void SetActiveView()
	{
		bool isInAlliance = Game.Instance.User.IsInAlliance;
		// Players outside an alliance also get the list once the level for building key 1 is 15 or
		// more. The more-information button still depends only on alliance membership.
		bool IsShrinesUnlocked = Game.Instance.GetBuildingLevel(1) >= 15;

		NGUITools.SetActive(moreInformationButton.gameObject, isInAlliance);

		if(isInAlliance || IsShrinesUnlocked)
		{
			if(Game.Instance.DefensiveRallies.Count > 0)
			{
				GetBuildingDetails();
			}
			else
			{
				ShowView(noRallyView);
			}
		}
		else
		{
			ShowView(noAllianceView);
		}
	}

	void ShowView(GameObject view)
	{
		NGUITools.SetActiveChildren(viewHolder, false);
		NGUITools.SetActive(view, true);
	}

	void GetBuildingDetails()
	{
		//Clear List;
		ClearList();

		scrollView.SetDragAmount(0, 0, false);

		//It populates the new ones from server
		foreach(KeyValuePair<uint, Rally> item in Game.Instance.DefensiveRallies)
		{
			GameObject listing = NGUITools.AddChild(grid.gameObject, rallyItemPrefab);

			UIRallyListing rallyListing = listing.GetComponent<UIRallyListing>();
			UIButton listingButton = listing.GetComponent<UIButton>();
			UIWidget widget = listing.GetComponent<UIWidget>();

			rallyListing.Set(item.Value);

			// Each row's click calls uiRally.OpenRallyDetailsByID by name, with the rally ID and
			// the rally object as parameters 0 and 1. That method's parameter order must match.
			EventDelegate eventDelegate = new EventDelegate(GameManager.Instance.uiScripts.uiRally, "OpenRallyDetailsByID");
			eventDelegate.parameters[0].value = item.Value.ID;
			eventDelegate.parameters[1].value = item.Value;
			EventDelegate.Set(listingButton.onClick, eventDelegate);

			listing.name = item.Value.ID.ToString();

			widget.leftAnchor.target = activeRallyView.transform;
			widget.rightAnchor.target = activeRallyView.transform;
			widget.leftAnchor.absolute = 0;
			widget.rightAnchor.absolute = 0;
			widget.ResetAndUpdateAnchors();
		}

		grid.Reposition();
		ShowView(activeRallyView);
	}
	#endregion
}
