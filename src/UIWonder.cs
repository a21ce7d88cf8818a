/*
 * Shows the wonder screen of the active kingdom tile: a king header with avatar, name and bonuses,
 * a scrollable list of the other titles, and buttons to locate the king or view reinforcements.
 * OnEnable requests the kingdom's titles, and the static UpdateWonderTitles event then rebuilds
 * the view. The rebuild clears the grid, waits one frame, sets up the visuals from the tile's
 * wonder cache and sorts each title into the header or the list.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class UIWonder : MonoBehaviour
{
	public GameObject prefab;
	public UIGrid grid;
	public UIScrollView scrollView;

	public GameObject kingHolder;
	public UILabel kingNameLabel;
	public UILabel kingBonusLabel;
	public UISprite kingAvatar;
	public UILabel noKingLabel;
	public UIButton informationButton;
	public UIButton ReinforcementsButton;

	/// <summary>
	/// Map target for ShowKingOnMap: king x, y, and the display kingdom id stored in z.
	/// </summary>
	private Vector3 kingCoords;

	private void OnEnable()
	{
		// The kingdom id is resolved from the active tile's grid position before the titles are
		// requested.
		GameManager.Instance.GetWonderTitles (Game.Instance.Kingdoms.GetRealKingdomId (GameManager.Instance.activeKingdomTile.GetGridPosition ()));
		GameManager.UpdateWonderTitles += UpdateView;
	}

	private void OnDisable()
	{
		GameManager.UpdateWonderTitles -= UpdateView;
	}

	public void UpdateView()
	{
		StartCoroutine(IUpdateView());
	}

	private IEnumerator IUpdateView()
	{
		// Old listings are removed and one frame passes before new ones are added and the grid is
		// laid out.
		while(grid.transform.childCount>0)
		{
			NGUITools.Destroy(grid.transform.GetChild(0).gameObject);
		}

		yield return new WaitForEndOfFrame();

		SetupVisuals ();

		foreach (KeyValuePair<uint, WonderTitle> kvp in Game.WonderTitles) {
			WonderTitleKind kind = (WonderTitleKind)kvp.Key;
			// The king title fills the header instead of becoming a list row.
			if(kind == WonderTitleKind.King)
			{
				SetViewData (kvp.Value);
				continue;
			}
			AddTitleListing (kind, kvp.Value);
		}

		grid.Reposition();
		scrollView.SetDragAmount(0,0,false);
		scrollView.ResetPosition();
	}

	public void SetViewData(WonderTitle kingDetails)
	{
		WonderCacheResource wonderData = GameManager.Instance.activeKingdomTile.cacheResource as WonderCacheResource;
		// Without a king, the header labels are left as they are; SetupVisuals hides them and
		// shows the no-king label instead.
		bool hasKing = wonderData.KingId != 0;

		if(hasKing)
		{
			kingCoords = new Vector3((float)wonderData.KingX, (float)wonderData.KingY, (float)Game.Instance.Kingdoms.GetDisplayKingdomId(wonderData.KingK));
			kingAvatar.spriteName = "avatar_" + wonderData.AvatarId;
			kingNameLabel.text = I2.Loc.ScriptLocalization.Get("The" + WonderTitleKind.King.ToString()) + ": <" + kingDetails.AssignedPlayer.Value.AllianceAcronym + ">" + kingDetails.AssignedPlayer.Value.UserName;
			kingBonusLabel.text = UIWonderTitleItem.GettitleBonusesString(kingDetails);
		}
	}

	public void SetupVisuals()
	{
		WonderCacheResource wonderData = GameManager.Instance.activeKingdomTile.cacheResource as WonderCacheResource;
		bool hasKing = wonderData.KingId != 0;
		// The reinforcements button is shown only when there is a king and the wonder's alliance
		// is the user's.
		bool haswonderAlly = hasKing && wonderData.AllianceID == Game.Instance.User.AllianceId;

		NGUITools.SetActive(kingHolder, hasKing);
		NGUITools.SetActive(noKingLabel.gameObject, !hasKing);
		NGUITools.SetActive(ReinforcementsButton.gameObject, haswonderAlly);

		UISprite informationSprite = informationButton.GetComponent<UISprite>();
		// The left anchor's target is kept before both targets are cleared, and both anchors are
		// then set against it. Alone, the info button spans 30%–70% of the target width. Next to
		// the reinforcements button it spans from 53 px past the left edge to 17 px short of the
		// middle.
		Transform oldAnchors = informationSprite.leftAnchor.target;
		informationSprite.leftAnchor.target = informationSprite.rightAnchor.target = null;
		if(!haswonderAlly)
		{
			informationSprite.leftAnchor.Set(oldAnchors, 0.3f, 0);
			informationSprite.rightAnchor.Set(oldAnchors, 0.7f, 0);
		}
		else
		{
			informationSprite.leftAnchor.Set(oldAnchors, 0f, 53);
			informationSprite.rightAnchor.Set(oldAnchors, 0.5f, -17);
		}

		informationSprite.ResetAndUpdateAnchors();
	}

	/// <summary>
	/// Adds a title row stretched to the scroll view's width and fills it in display mode.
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

		listing.SetShowValues(titleKind, details);
	}

	public void ShowKingOnMap()
	{
		GameManager.Instance.GoToMapCoordinates((int)kingCoords.x, (int)kingCoords.y, (int)kingCoords.z);
	}

	public void ShowReinforcements()
	{
		//view will request if necessary
		UIWindow.Show(GameManager.Instance.uiWindows.uiWonderReinforcementsView, true);
	}
}
