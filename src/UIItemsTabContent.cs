/*
 * Fills one items tab with rows, taking store or owned items according to its parent's name and
 * the category according to its own GameObject name. OnEnable calls RefreshView and resets the
 * scroll position. One frame later it checks whether ScrollToItem queued an item name. If one was
 * queued, IScrollToItem waits until IRefreshView sets isContentLoaded, finds the row by name in
 * the grid, centers on it and punch-animates it. IRefreshView filters and sorts the item list
 * before passing it to DisplayContent. SetMyItem and SetStoreItem override hooks that fill a
 * single row, for display or for purchase.
 */
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using DG.Tweening;

/// <summary>
/// Items tab content
/// </summary>
public class UIItemsTabContent : UIScrollableUIItemsList 
{
	// === Prefabs ===
	public GameObject           noItemsContainer;
	/// <summary>
	/// Enabled only while a scroll is requested; ScrollView, OnScrollComplete and OnDisable all
	/// switch it off again.
	/// </summary>
	public UICenterOnChild		centerOnChild;

	// === Private variables ===
	private ItemClass           itemClass;
	private string              windowName;
    /// <summary>
    /// Reset in OnEnable and set to true only when IRefreshView shows a non-empty list; while it is
    /// false, IScrollToItem keeps yielding frame by frame.
    /// </summary>
    private bool isContentLoaded = false;
    /// <summary>
    /// Pending row name; CheckForScrollingItem consumes it once and clears it, and OnDisable clears
    /// it too.
    /// </summary>
    public string itemToScroll = string.Empty;
    private enum ItemClass
	{
		Store = 0,
		MyItems
	}

	private enum ItemType
	{
		Special = 0,
		Resource,
		SpeedUp,
		War,
		Treasure
	}


	// === Lifecycle ===
	private void Awake()
	{
		grid = GetComponentInChildren<UIGrid>();

		// dependency injection
		if (scrollView == null)
		{
			scrollView = GetComponent<UIScrollView>();
		}

		// Row prefabs come from the shared UIItems container.
		myItemPrefab    = GameManager.Instance.uiScripts.uiItems.itemPrefab;
		storeItemPrefab = GameManager.Instance.uiScripts.uiItems.itemStorePrefab;
	}

    /// <summary>
    /// Only records the name. The scroll happens on the next OnEnable through
    /// CheckForScrollingItem, so the call has effect only if it is made before the tab is enabled.
    /// </summary>
    public void ScrollToItem(string itemName)
    {
        itemToScroll = itemName;
    }
	private IEnumerator IScrollToItem(string itemName)
    {
        
        this.centerOnChild.enabled = true;
        yield return new WaitForEndOfFrame();
        while (!isContentLoaded)
        {
            yield return null;
        }

        
        // Transform.Find here matches a row only when its GameObject name equals itemName; with no
        // match, nothing scrolls.
        Transform item = grid.transform.Find(itemName);
		if (item != null)
		{
			ScrollView(item);
        }
    }

    public void ScrollView(Transform _transform)
    {
        centerOnChild.enabled = true;
        // Removing each handler before adding it keeps a single subscription when ScrollView is
        // called repeatedly.
        centerOnChild.onCenter -= OnScroll;
        centerOnChild.onCenter += OnScroll;
        centerOnChild.onFinished -= OnScrollComplete;
        centerOnChild.onFinished += OnScrollComplete;

        centerOnChild.CenterOn(_transform);
        centerOnChild.enabled = false;

        HighlightItem(_transform);
    }

    void OnScroll(GameObject go)
    {
        // Passing true snaps the view back inside the content bounds at once each time a child is
        // centered.
        scrollView.RestrictWithinBounds(true);
    }

    void OnScrollComplete()
    {
        centerOnChild.enabled = false;
    }

    private void HighlightItem(Transform _transform)
    {
        // Waits 1 s, then plays a 1 s punch of 0.1 in scale with vibrato 2 and elasticity 0.2,
        // looped three times.
        _transform.DOPunchScale(new Vector2(0.1f, 0.1f), 1f, 2, 0.2f).SetDelay(1).SetLoops(3);
        
    }

    /// <summary>
    /// Enable this tab content
    /// </summary>
    private void OnEnable()
    {
        // The check waits until the end of the frame, after this RefreshView call has started,
        // before it reads itemToScroll.
        this.StartCoroutine(this.CheckForScrollingItem());
        isContentLoaded = false;

        RefreshView();

        if (scrollView != null)
        {
            scrollView.ResetPosition();

			scrollView.SetDragAmount(0f, 0f, true);

        }
    }

    private System.Collections.IEnumerator CheckForScrollingItem()
    {
        yield return new WaitForEndOfFrame();

        if (!string.IsNullOrEmpty(this.itemToScroll))
        {
            this.StartCoroutine(IScrollToItem(this.itemToScroll));
            this.itemToScroll = string.Empty;
        }        
    }

    /// <summary>
    /// Disable this tab content
    /// </summary>
	private void OnDisable()
	{
        this.itemToScroll = string.Empty;
        if (this.centerOnChild != null)
        {            
            centerOnChild.enabled = false;
        }
    }


    // === Methods ===

    /// <summary>
    /// Coroutine that gathers items from game state and cumulates them
    /// </summary>
    public override IEnumerator IRefreshView()
	{
        // An exact parent name selects owned items; any other parent name falls back to the store.
        string parentName = this.gameObject.transform.parent.gameObject.name;
        if (parentName == "My Items - Tab Content")
        {
            itemClass = ItemClass.MyItems;
        }
        else
        {
            itemClass = ItemClass.Store;
        }

        windowName = gameObject.name;


        // wait for the end of the frame to give some breathing room
        yield return new WaitForEndOfFrame();

        // list of items
        var receivedItems = new List<Item>();

        switch (itemClass)
        {
            case ItemClass.MyItems:
                // The category depends on the exact GameObject name; an unmatched name leaves the
                // list empty, so the no-items container is shown.
                switch (windowName)
                {
                    case "1. Special":
                        receivedItems = Game.Instance.Items.GetMyItems(ItemsHandler.ItemCategory.Special);
                        break;
                    case "2. Resources":
                        receivedItems = Game.Instance.Items.GetMyItems(ItemsHandler.ItemCategory.Resource);
                        break;
                    case "3. Speed Ups":
                        receivedItems = Game.Instance.Items.GetMyItems(ItemsHandler.ItemCategory.Speedup);
                        break;
                    case "4. War":
                        receivedItems = Game.Instance.Items.GetMyItems(ItemsHandler.ItemCategory.War);
                        break;
                    case "5. Treasures":
                        receivedItems = Game.Instance.Items.GetMyItems(ItemsHandler.ItemCategory.Tresure);
                        break;

                }
                break;
            case ItemClass.Store:
                switch (windowName)
                {
                    case "1. Special":
                        receivedItems = Game.Instance.Items.GetStoreItems(ItemsHandler.ItemCategory.Special);
                        break;
                    case "2. Resources":
                        receivedItems = Game.Instance.Items.GetStoreItems(ItemsHandler.ItemCategory.Resource);
                        break;
                    case "3. Speed Ups":
                        receivedItems = Game.Instance.Items.GetStoreItems(ItemsHandler.ItemCategory.Speedup);
                        break;
                    case "4. War":
                        receivedItems = Game.Instance.Items.GetStoreItems(ItemsHandler.ItemCategory.War);
                        break;
                    case "5. Treasures":
                        receivedItems = Game.Instance.Items.GetStoreItems(ItemsHandler.ItemCategory.Tresure);
                        break;
                }
                break;

        }

		// remove the book of war packs from the list
		// remove the stamina from the list
		receivedItems = receivedItems.Where(x => (!(x is ItemBookOfWarPack) && !(x is ItemStamina) && !(x is ItemChangeName))).ToList();

		// check if we need to remove bookmarks from the UI's action panel
		if (GameManager.Instance.uiScripts.uiItems.storeToggle.value == true)
		{
			// For example, with BookmarksCapacity 35 and 3 owned bookmarkSlots, Amount is 35 / 5 =
			// 7. Since 3 + 7 = 10 meets the limit, bookmark items are removed. The division is
			// integer division, so a capacity of 37 also gives 7.
			int pieces = 0;

			Item bookmarkSlotItem = Game.Instance.Items.GetMyItems("bookmarkSlots").Find(x => x != null);

			if(bookmarkSlotItem != null)
				pieces = bookmarkSlotItem.Amount;

			uint Amount = Game.Instance.BookmarksCapacity / 5;

			if (pieces + Amount >= 10)
			{
				receivedItems = receivedItems.Where(x => !(x is ItemBookmark)).ToList();
			}
		}

		// we have items to display
		if (receivedItems.Count > 0)
		{
			// disable the no items container in case it was enables
			noItemsContainer.SetActive(false);

			// gets the structure items sorted by the OrderIndex and displays them
			DisplayContent(receivedItems.OrderBy(y => y.OrderIndex).ThenBy(x => x.Quantity).ToList());

            // Set only on this non-empty path; it lets a waiting IScrollToItem go on.
            isContentLoaded = true;


            // center list to the top
            if (scrollView != null)
            {
                // Reset again here, after the rows exist, because the reset in OnEnable ran before
                // the content was built.
                scrollView.ResetPosition();

                scrollView.SetDragAmount(0f, 0f, true);

            }
        }
		// list of items is empty
		else
		{
			// clear out the window
			ClearWindow();
			// isContentLoaded stays false on this path.
			noItemsContainer.SetActive(true);
		}
    }
	protected override void SetMyItem(Item item, UIItem uiItem)
	{		
			// The second argument is false for ItemSpeedUp and ItemMarchSpeedUp items and true for
			// all other items.
			item.SetItemForDisplay(uiItem, !(item is ItemSpeedUp) && !(item is ItemMarchSpeedUp));
	}

	protected override void SetStoreItem(Item item, UIItem uiItem)
	{	
		// Store rows are filled through the purchase variant, SetItemForBuy.
		item.SetItemForBuy(uiItem);
	}
}
