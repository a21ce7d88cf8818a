/*
 * Shows the wonder titles that can be given to the castle on the active tile, with a header naming
 * that castle's owner. OnEnable subscribes to the title update event before requesting titles for
 * the tile's kingdom. Each update clears the grid, waits a frame and adds one row in assign mode
 * for every title except key 1.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class UIWonderAssignTitles : MonoBehaviour 
{
	public GameObject prefab;
	public UIGrid grid;
	public UIScrollView scrollView;
	public UILabel assignToLabel;

	private void OnEnable()
	{
		GameManager.UpdateWonderTitles += UpdateTitlesList;
		GameManager.Instance.GetWonderTitles (Game.Instance.Kingdoms.GetRealKingdomId (GameManager.Instance.activeKingdomTile.GetGridPosition ()));
		SetViewData();
	}

	private void OnDisable()
	{
		GameManager.UpdateWonderTitles -= UpdateTitlesList;
	}

	public void SetViewData()
	{
		// The active tile is treated as a castle, whose alliance acronym and owner name are joined
		// with no separator into {NAME}.
		CastleCacheResource data = GameManager.Instance.activeKingdomTile.cacheResource as CastleCacheResource;
		assignToLabel.text = I2.Loc.ScriptLocalization.AssignTitleTarget.Replace ("{NAME}",data.AllianceAcronym+data.OwnerName);
	}

	public void UpdateTitlesList()
	{
		StartCoroutine(IUpdateView());
	}

	private IEnumerator IUpdateView()
	{
		while(grid.transform.childCount>0)
		{
			NGUITools.Destroy(grid.transform.GetChild(0).gameObject);
		}

		// One frame passes after clearing before the new rows are added and laid out.
		yield return new WaitForEndOfFrame();

		foreach (KeyValuePair<uint, WonderTitle> kvp in Game.WonderTitles) {
			//skip king title when setting king UI
			if(kvp.Key == 1)
				continue;
			WonderTitleKind kind = (WonderTitleKind)kvp.Key;
			AddTitleListing (kind, kvp.Value);
		}

		grid.Reposition();
		scrollView.SetDragAmount(0,0,false);
		scrollView.ResetPosition();
	}

	/// <summary>
	/// Same row setup as the wonder screen, but filled with SetAssignValues.
	/// </summary>
	public void AddTitleListing(WonderTitleKind titleKind, WonderTitle details)
	{	
		GameObject newListing=NGUITools.AddChild(grid.transform.gameObject, prefab);

		UIWonderTitleItem listing=newListing.GetComponent<UIWonderTitleItem>();

		//set the proper anchor for item
		UIWidget widget=newListing.GetComponent<UIWidget>();
		widget.leftAnchor.target=scrollView.transform;
		widget.leftAnchor.absolute=0;
		widget.rightAnchor.target=scrollView.transform;
		widget.rightAnchor.absolute=0;
		
		widget.ResetAndUpdateAnchors();

		listing.SetAssignValues(titleKind, details);
	}
}
