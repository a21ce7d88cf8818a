/*
 * Builds the scrollable boost list, with category header rows and one row per boost that passes
 * its filters. On enable it subscribes to GameManager.UpdateActiveMarchesViews and rebuilds at
 * once. Each rebuild empties the table, resets the header flags, waits a frame, then walks
 * ItemsHandler.AvailableBoosts and hands each chosen boost to AddBoostListing. AddBoostListing
 * applies further filters, adds each header lazily once per rebuild, and creates a row whose
 * widget is stretched to the scroll view's width. GetNumberOfTroops is a separate helper that sums
 * troop counts from a JSON object.
 */
using System.Collections;
using System.Collections.Generic;
using SimpleJson;
using UnityEngine;
using System.Linq;

public class UIBoostMenu : MonoBehaviour
{
	public GameObject prefab;
	public GameObject categoryPrefab;
	public UITable table;
	public UIScrollView scrollView;
    /// <summary>
    /// Record whether each header row already exists in the current rebuild. They are cleared at
    /// the start of every rebuild and on disable, so headers are created again with the new rows.
    /// </summary>
    private bool boostersCategoryCreated = false;
    private bool suppliesCategoryCreated = false;


    /// <summary>
    /// Updates the view.
    /// </summary>
    private void UpdateView()
	{
		// The rebuild runs as a coroutine because it has to wait a frame between clearing and
		// refilling the table.
		StartCoroutine( IUpdateView());
	}

	/// <summary>
	/// Updates the view.
	/// </summary>
	private IEnumerator IUpdateView()
	{
		// This always removes child 0, so the loop ends only if NGUITools.Destroy takes the child
		// out of the hierarchy at once. Unity's deferred Destroy alone would leave childCount
		// unchanged.
		while( table.transform.childCount > 0 )
		{
			NGUITools.Destroy(table.transform.GetChild( 0 ).gameObject );
		}

		boostersCategoryCreated = false;
		suppliesCategoryCreated = false;

		// The removals are allowed to settle before new rows are added and the table is
		// repositioned.
		yield return new WaitForEndOfFrame();

        // The Value of each pair is the booster name used for lookups and listing. The Key is only
        // the lookup name, such as "kingdomPass" in AddBoostListing.
        foreach( KeyValuePair<string, string> boostInfo in ItemsHandler.AvailableBoosts )
        {
            Booster activeBooster = Game.Instance.ActiveBoosts.FirstOrDefault(b => b.BoosterName == boostInfo.Value);
            // -1 marks a boost that is not currently active.
            int timeLeft = -1;
            if (activeBooster != null)
            {
             timeLeft = activeBooster.TimeLeft;
            }
            // Non-temporary boosts are always listed. A temporary boost is listed if the player
            // holds one, if it is active with time left above 0, or if an active store pack sells
            // it. Example: a temporary boost that is not held, not active (timeLeft -1) and not
            // sold in a pack is skipped.
            if (ItemsHandler.TemporaryBoosts.Contains(boostInfo.Value))
            {
                if (Game.Instance.Items.HasTemporaryBooster(boostInfo.Value))
                {
                    AddBoostListing(boostInfo.Value);
                }
                else 
                {
                    if(timeLeft > 0)
                    {
                       AddBoostListing(boostInfo.Value);
                    }
                    else
                    {
                        if (ItemsHandler.BoostsInActiveStorePacks.ContainsValue(boostInfo.Value))
                        {
                            AddBoostListing(boostInfo.Value);
                        }  
                    }
                }
            }
            else
            {
                AddBoostListing(boostInfo.Value);
            }
        }

		// After all rows are added, the scroll position goes back to the start and the table lays
		// out its children. repositionNow asks for one more layout pass.
		scrollView.SetDragAmount( 0f, 0f, false );
		table.Reposition();
		table.repositionNow = true;
	}
	/// <summary>
	/// Nums the troops.
	/// </summary>
	/// <returns>The of troops.</returns>
	/// <param name="troopsObject">Troops object.</param>
	public int GetNumberOfTroops( JSONNode troopsObject )
	{
		// For each troop in GameManager.Instance.troops, this looks up troopsObject[tier][type]. A
		// missing type counts as 0 and non-positive amounts are ignored. Example: {"1":{"2":5}}
		// with a tier 1, type 2 troop gives 5. An empty troopsObject gives 0.
		int troopTotalmount		= 0;
		int troopAmount			= 0;
		List<Troop> troops		= GameManager.Instance.troops;
        foreach ( Troop troop in troops )
        {
            troopAmount = 0;
            if ( troopsObject.Count > 0 )
            {
                JSONNode troopArray = troopsObject[ troop.Tier.ToString() ];
                object amount;
                if ( troopArray.TryGetValue( troop.Type.ToString(), out amount ) )
                {
                    troopAmount = ConvertJson.ToInt32( amount );
                }
                else
                {
                    troopAmount = 0;
                }
            }

            if ( troopAmount > 0)
            {
                troopTotalmount	+= troopAmount;
            }
        }
		return troopTotalmount;
	}

	/// <summary>
	/// Adds a boost listing.
	/// </summary>
	public void AddBoostListing(string boostInfo)
	{
        // Null when the boost is not active. The row then shows itself as inactive.
        var activeBooster = Game.Instance.ActiveBoosts.FirstOrDefault(b => b.BoosterName == boostInfo);

        //if its a KP booster and they don't have any KP booster, then we dont add it
        if (ItemsHandler.AvailableBoosts["kingdomPass"] == boostInfo)
        {
            if (!Game.Instance.ActiveBoosts.Any(x => x.IsKingdomPassBooster()))
            {
                return;
            }
        }

        //if we want to display the supplies slot boost but we dont have the Supplies Slot available yet, then we just dont show it
        if (boostInfo.Contains("suppliesSlot"))
        {
            // Defaults to the first slot's research, so any other name containing "suppliesSlot"
            // is checked against slot 1.
            ResearchTypes.Type supplyType = ResearchTypes.Type.Supply_UnlockSupplySlot;
            switch (boostInfo)
            {
                case "suppliesSlot1":
                    supplyType = ResearchTypes.Type.Supply_UnlockSupplySlot;
                    break;
                case "suppliesSlot2":
                    supplyType = ResearchTypes.Type.Supply_UnlockSupplySlot2;
                    break;
            }

            // If the slot's research is not done, neither the row nor the supplies header is
            // added.
            if (!Game.Instance.Requirements.ResearchRequirements.SuppliesSlotUnlocked(supplyType))
            {
                return;
            }


            // The supplies header is added at most once per rebuild, just before the first supply
            // slot row.
            if (!suppliesCategoryCreated)
            {
                suppliesCategoryCreated = true;
                addCCategory(I2.Loc.ScriptLocalization.Supplies);
            }
        }



        // Every listed row passes here, so the boosters header is created once, before the first
        // row of a rebuild.
        if ( !boostersCategoryCreated )
        {
            boostersCategoryCreated = true;
            addCCategory( I2.Loc.ScriptLocalization.BoostersMenuTitle );
        }
		// The row is parented under the table. Its left and right anchors target the scroll view
		// with zero offset, so its width follows the scroll view.
		GameObject child				= NGUITools.AddChild( table.transform.gameObject, prefab );
		UIBoostMenuItem boostItem 		= child.GetComponent<UIBoostMenuItem>();
		UIWidget widget					= child.GetComponent<UIWidget>();
		
		widget.leftAnchor.target		= scrollView.transform;
		widget.leftAnchor.absolute		= 0;
		widget.rightAnchor.target		= scrollView.transform;
		widget.rightAnchor.absolute		= 0;
		// Applies the new anchor targets immediately instead of waiting for the widget's next
		// anchor update.
		widget.ResetAndUpdateAnchors();

		// Names containing "suppliesSlot" are rendered as supply slots by the row itself.
		boostItem.SetValuesBoost(boostInfo, activeBooster);
	}

	private void OnEnable()
	{
		// Subscribing before the first rebuild means later event raises refresh the list while it
		// is enabled.
		GameManager.UpdateActiveMarchesViews += UpdateView;
		UpdateView();
	}

	private void OnDisable()
	{
		// Pairs with the subscription in OnEnable, so a disabled menu is not rebuilt.
		GameManager.UpdateActiveMarchesViews -= UpdateView;
        boostersCategoryCreated = false;
        suppliesCategoryCreated = false;
    }

	/// <summary>
	/// Creates a header row with the same full-width anchoring as a boost row.
	/// </summary>
	private void addCCategory(string _category)
	{
		GameObject child				= NGUITools.AddChild( table.transform.gameObject, categoryPrefab );
		UIBoostCategory category 		= child.GetComponent<UIBoostCategory>();
		UIWidget widget					= child.GetComponent<UIWidget>();
		
		widget.leftAnchor.target		= scrollView.transform;
		widget.leftAnchor.absolute		= 0;
		widget.rightAnchor.target		= scrollView.transform;
		widget.rightAnchor.absolute		= 0;
		widget.ResetAndUpdateAnchors();

		category.Set(_category);
	}
}
