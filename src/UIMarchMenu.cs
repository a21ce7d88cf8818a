/*
 * Rebuilds a scrollable list of the player's active marches, gatherings, rallies and
 * reinforcements on each enable and whenever GameManager raises UpdateActiveMarchesViews. The
 * rebuild clears the grid, waits for the frame's end, then adds one prefab item per entry. Each
 * item is stretched to the scroll view's width and filled through the UIMarchMenuItem setter for
 * its kind. GetNumberOfTroops turns each entry's troop JSON into a single head count.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using SimpleJson;
using UnityEngine;

public class UIMarchMenu : MonoBehaviour
{
	public GameObject prefab;
	public UIGrid grid;
	public UIScrollView scrollView;

	private void UpdateView()
	{
		StartCoroutine(IUpdateView());
	}

	private IEnumerator IUpdateView()
	{
		// The loop ends only because NGUITools.Destroy detaches the child from the grid at once;
		// the object itself is destroyed at frame end, which the wait below lets pass before new
		// items are added.
		while (grid.transform.childCount > 0)
		{
			NGUITools.Destroy(grid.transform.GetChild(0).gameObject);
		}

		yield return new WaitForEndOfFrame();

		foreach (var marchInfo in GameManager.Instance.PlayerMarchesInfo)
		{
			AddMarchListing(marchInfo);
		}

		foreach (var gatheringInfo in GameManager.Instance.PlayerGatheringsInfo)
		{
			AddGatheringListing(gatheringInfo);
		}

		foreach (var rally in Game.Instance.Rallies)
		{
			AddMarchListing(rally.Value);
		}

		foreach (var reinforcement in Game.Instance.ActiveReinforcements)
		{
			AddMarchListing(reinforcement.Value);
		}
		// Scrolls back to the top and lays the new items out again.
		scrollView.SetDragAmount (0, 0, false);
		grid.Reposition ();
		grid.repositionNow = true;
	}

	public int GetNumberOfTroops(JSONNode troopsObject)
	{
		int numberOfTroops = 0;
		var count = 0;

		var troops = GameManager.Instance.troops;
		// For each known troop, reads the count stored under its tier key and then its type key:
		// {"1":{"2":50}} adds 50 for a troop whose Tier and Type print as "1" and "2". A missing
		// type key or an empty object adds nothing, and only positive counts are summed.
		foreach (var troop in troops)
		{
			count = 0;
			if (troopsObject.Count > 0)
			{
				JSONNode troopTier = troopsObject[troop.Tier.ToString()];

				object value;
				if (troopTier.TryGetValue(troop.Type.ToString(), out value))
					count = ConvertJson.ToInt32(value);
				else
					count = 0;
			}

			if (count > 0)
			{
				numberOfTroops += count;
			}
		}

		return numberOfTroops;
	}

	public void AddMarchListing(PlayerMarchCacheResource marchInfo)
	{
		var item = NGUITools.AddChild(grid.transform.gameObject, prefab);
		var marchMenuItem = item.GetComponent<UIMarchMenuItem>();
		var w = item.GetComponent<UIWidget>();

		// Anchoring both sides to the scroll view with zero offset makes the item span its full
		// width.
		w.leftAnchor.target = scrollView.transform;
		w.leftAnchor.absolute = 0;
		w.rightAnchor.target = scrollView.transform;
		w.rightAnchor.absolute = 0;
		w.ResetAndUpdateAnchors();

		// Remaining time is the cached time left minus the seconds since the cache was updated:
		// 120 s left, cached 30 s ago, shows 90 s.
		var elapsedTime = (float) (DateTime.UtcNow - marchInfo.UpdatedAt).TotalSeconds;
		var currentTime = marchInfo.InitialTimeLeft - elapsedTime;
		var numberOfTroops = GetNumberOfTroops(marchInfo.Troops);

		marchMenuItem.SetValuesMarch(marchInfo.MarchID, marchInfo.MarchType, "Not Set Yet", marchInfo.CoordFinish,
			numberOfTroops, (int) marchInfo.RealTime, (int) currentTime, marchInfo.HasHero);
	}

	public void AddGatheringListing(PlayerGatheringCacheResource gatheringInfo)
	{
		var item = NGUITools.AddChild(grid.transform.gameObject, prefab);
		var marchMenuItem = item.GetComponent<UIMarchMenuItem>();
		var w = item.GetComponent<UIWidget>();

		w.leftAnchor.target = scrollView.transform;
		w.leftAnchor.absolute = 0;
		w.rightAnchor.target = scrollView.transform;
		w.rightAnchor.absolute = 0;
		w.ResetAndUpdateAnchors();

		var elapsedTime = (float)(DateTime.UtcNow - gatheringInfo.StartTime).TotalSeconds;
		float totalAmount = gatheringInfo.TotalAmount;
		float speed = gatheringInfo.Speed;
		// The current amount is projected from StartTime at the gathering speed: 100 gathered plus
		// 2 per second over 50 s gives 200.
		float currentAmount = gatheringInfo.CurrentAmount + speed * elapsedTime;
		var numberOfTroops = GetNumberOfTroops(gatheringInfo.Troops);

		marchMenuItem.SetValuesGathering(gatheringInfo.gatheringId, "Not Set Yet", gatheringInfo.MapResourceType, gatheringInfo.GridPosition,
			numberOfTroops, totalAmount, currentAmount, speed, gatheringInfo.HasHero);
	}

	public void AddMarchListing(Rally rally)
	{
		var item = NGUITools.AddChild(grid.transform.gameObject, prefab);
		var marchMenuItem = item.GetComponent<UIMarchMenuItem>();
		var w = item.GetComponent<UIWidget>();

		w.leftAnchor.target = scrollView.transform;
		w.leftAnchor.absolute = 0;
		w.rightAnchor.target = scrollView.transform;
		w.rightAnchor.absolute = 0;
		w.ResetAndUpdateAnchors();

		marchMenuItem.SetRallyMarch(rally);
	}

	public void AddMarchListing(ActiveReinforcement reinforcement)
	{
		var item = NGUITools.AddChild(grid.transform.gameObject, prefab);
		var marchMenuItem = item.GetComponent<UIMarchMenuItem>();
		var w = item.GetComponent<UIWidget>();

		w.leftAnchor.target = scrollView.transform;
		w.leftAnchor.absolute = 0;
		w.rightAnchor.target = scrollView.transform;
		w.rightAnchor.absolute = 0;
		w.ResetAndUpdateAnchors();

		marchMenuItem.SetReinforcementMarch(reinforcement);
	}

	void OnEnable()
	{
		GameManager.UpdateActiveMarchesViews += UpdateView;
		UpdateView();
	}

	void OnDisable()
	{
		GameManager.UpdateActiveMarchesViews -= UpdateView;
	}
}
