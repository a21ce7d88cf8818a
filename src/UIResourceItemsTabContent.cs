/*
 * Fills one resource tab of a scrollable item list, choosing the resource from its own GameObject
 * name. Each enable calls RefreshView. IRefreshView waits until the end of the frame, collects
 * owned and store resource items, keeps only ItemResource entries of that resource, sorts them and
 * passes them to DisplayContent. Awake borrows both row prefabs from the UIResourcesItems window.
 */
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using ResourceTypes = Resource.TypeResource;

public class UIResourceItemsTabContent : UIScrollableUIItemsList
{
	/// <summary>
	/// The values mirror the ResourcesTypes constants, with None set to -1.
	/// </summary>
	public enum ItemType
	{
		Food = ResourcesTypes.FOOD,
		Iron = ResourcesTypes.IRON,
		Silver = ResourcesTypes.SILVER,
		Stone = ResourcesTypes.STONE,
		Wood = ResourcesTypes.WOOD,
		None = -1
	}

	string windowName;
	public override IEnumerator IRefreshView ()
	{
		yield return new WaitForEndOfFrame ();
		windowName = name;
		List<Item> receivedItems = new List<Item> ();
		// The name must match exactly, for example "3. Silver"; any other name leaves the list
		// empty, and an empty list is displayed.
		switch (windowName) {
		case "1. Food":
			receivedItems = Game.Instance.Items.GetMyAndStoreItems (ItemsHandler.ItemCategory.Resource);
			receivedItems.RemoveAll (x => (x is ItemResource) == false || ((x as ItemResource).Type != (int)ResourceTypes.Food));
			break;
		case "2. Iron":
			receivedItems = Game.Instance.Items.GetMyAndStoreItems (ItemsHandler.ItemCategory.Resource);
			receivedItems.RemoveAll (x => (x is ItemResource) == false || ((x as ItemResource).Type != (int)ResourceTypes.Iron));
			break;
		case "3. Silver":
			receivedItems = Game.Instance.Items.GetMyAndStoreItems (ItemsHandler.ItemCategory.Resource);
			receivedItems.RemoveAll (x => (x is ItemResource) == false || ((x as ItemResource).Type != (int)ResourceTypes.Silver));
			break;
		case "4. Stone":
			receivedItems = Game.Instance.Items.GetMyAndStoreItems (ItemsHandler.ItemCategory.Resource);
			receivedItems.RemoveAll (x => (x is ItemResource) == false || ((x as ItemResource).Type != (int)ResourceTypes.Stone));
			break;
		case "5. Wood":
			receivedItems = Game.Instance.Items.GetMyAndStoreItems (ItemsHandler.ItemCategory.Resource);
			receivedItems.RemoveAll (x => (x is ItemResource) == false || ((x as ItemResource).Type != (int)ResourceTypes.Wood));
			break;
		}

		// Sorted by ItemKind, then by Quantity ascending; OrderBy keeps equal items in their
		// original order.
		DisplayContent (receivedItems.OrderBy (x => x.ItemKind).ThenBy (y => y.Quantity).ToList<Item> (), false);
	}

	void Awake ()
	{
		// grid is the first UIGrid found on this object or its children. scrollView falls back to
		// this object's own component only when none is assigned.
		grid = GetComponentInChildren<UIGrid> ();
		if (scrollView == null) {
			scrollView = GetComponent<UIScrollView> ();
		}
		myItemPrefab = GameManager.Instance.uiWindows.resourcesItems.GetComponent<UIResourcesItems> ().myItemPrefab;
		storeItemPrefab = GameManager.Instance.uiWindows.resourcesItems.GetComponent<UIResourcesItems> ().storeItemPrefab;
	}

	void OnEnable ()
	{
		RefreshView ();
	}
}
