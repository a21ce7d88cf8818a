/*
 * Shows reinforcements stationed at the wonder of the user's kingdom. OnEnable starts a request
 * for the embassy at the center of that kingdom's war zone while the UI is blocked. A 200 response
 * is parsed into embassy details, which fill a capacity bar and button and either an empty-state
 * holder or a table with one row per troop tier and type. Reinforce opens the send-reinforcements
 * modal for the active tile.
 */
using UnityEngine;
using System.Collections;
using SimpleJson;

public class UIWonderReinforcements : MonoBehaviour 
{
	public GameObject prefab;
	public UIGrid grid;
	public UIScrollView scrollView;
	public UIProgressBar progressBar;
	public UILabel progressBarLabel;
	public UIButton reinforceButton;

	public GameObject noReinforcementsHolder;
	public GameObject reinforcementsTableHolder;

	private void OnEnable()
	{
		StartCoroutine (CheckWonderEmbassy(Game.Instance.User.KingdomId));
		SetViewData();
	}

	public void SetViewData()
	{
		CastleCacheResource data = GameManager.Instance.activeKingdomTile.cacheResource as CastleCacheResource;
	}
	
	/// <summary>
	/// Fill ratio is received over capacity. Example: 4,000 of 10,000 gives 0.4 and the button
	/// stays enabled; at 1 or above it is disabled.
	/// </summary>
	private void UpdateView(EmbassyBuildingDetails embassyDetails)
	{
		float prg = (float)embassyDetails.TotalReinforcementsReceived / (float)embassyDetails.TroopCapacity;
		progressBar.value = prg;
		progressBarLabel.text = I2.Loc.ScriptLocalization.ReinforceCapacity + ": " + Utils.FormatNumber(embassyDetails.TotalReinforcementsReceived) + " / " + Utils.FormatNumber(embassyDetails.TroopCapacity);
		reinforceButton.isEnabled = prg < 1f;
		// With zero troops, only the empty-state holder is shown and no table is built.
		NGUITools.SetActive(noReinforcementsHolder, embassyDetails.TotalReinforcementsReceived == 0);
		NGUITools.SetActive(reinforcementsTableHolder, embassyDetails.TotalReinforcementsReceived != 0);
		if(embassyDetails.TotalReinforcementsReceived > 0)
		{
			StartCoroutine(ShowReinforcedTroops(embassyDetails));
		}
	}

	private IEnumerator ShowReinforcedTroops(EmbassyBuildingDetails embassyDetails)
	{
		while(grid.transform.childCount>0)
		{
			NGUITools.Destroy(grid.transform.GetChild(0).gameObject);
		}
		bool altRow = true;
		// The received data is nested: each outer key is a troop tier, and each inner key under it
		// is a troop type mapped to an amount. One row is added for each pair.
		using (var reinforcements = embassyDetails.ReinforcementsReceived.NodesWithKeys.GetEnumerator())
		{
			while(reinforcements.MoveNext())
			{
				byte troopTier = System.Convert.ToByte(reinforcements.Current.Key);
				using (var reinforcementTier = reinforcements.Current.Value.NodesWithKeys.GetEnumerator())
				{
					while(reinforcementTier.MoveNext())
					{
						byte troopType = ConvertJson.ToByte(reinforcementTier.Current.Key);
						AddTroopListing(troopTier, troopType, ConvertJson.ToUInt32(reinforcementTier.Current.Value));
					}
				}
			}
		}

		yield return new WaitForEndOfFrame();

		grid.Reposition();
		scrollView.SetDragAmount(0,0,false);
		scrollView.ResetPosition();
	}

	/// <summary>
	/// UI is blocked for the whole request. A non-200 response leaves the view unchanged, and the
	/// UI is unblocked in either case.
	/// </summary>
	private IEnumerator CheckWonderEmbassy(int kingdomId)
	{
		GameManager.Instance.BlockUI();
		Response response = new Response();
		Vector2 wonderCoords = WarZone.GetCenterGridCoordinates(kingdomId);
		yield return StartCoroutine(RequestManager.Instance.CheckTargetEmbassy((uint)wonderCoords.x, (uint)wonderCoords.y, response));
		if(response.Code == 200)
		{		
			EmbassyBuildingDetails embassyDetails = new EmbassyBuildingDetails(response.Message);
			UpdateView(embassyDetails);
		}
		GameManager.Instance.UnBlockUI();
		yield return null;
	}

	public void AddTroopListing(byte troopTier, byte troopType, uint troopAmount)
	{
		GameObject newListing=NGUITools.AddChild(grid.gameObject, prefab);
		
		UIRowListing listing=newListing.GetComponent<UIRowListing>();
		
		//set the proper anchor for item
		UIWidget widget=newListing.GetComponent<UIWidget>();
		widget.leftAnchor.target=scrollView.transform;
		// Rows are inset 30 px from the scroll view's left edge and 60 px from its right.
		widget.leftAnchor.absolute=30;
		widget.rightAnchor.target=scrollView.transform;
		widget.rightAnchor.absolute=-60;
		widget.ResetAndUpdateAnchors();

		// The tier icon's sprite name is the tier number followed by "_roman_small", taken from
		// the shared UI atlas.
		listing.Set(TroopTypes.GetNameFromTierAndType(troopTier, troopType),Utils.FormatNumber((long)troopAmount), troopTier.ToString() + "_roman_small", TextureHandler.Instance.uiAtlas.Reference);
	}

	public void Reinforce()
	{
		GameManager.Instance.uiModals.reinforceStatusModal.ShowReinforceModal(GameManager.Instance.activeKingdomTile.GetGridPosition());
	}
}
