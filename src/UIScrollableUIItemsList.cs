/*
 * Keeps an NGUI grid of UIItem rows in step with a list of Item data. Subclasses supply the two
 * prefabs, override the refresh coroutine and override the per-kind setup hooks. DisplayContent is
 * the shared entry point. Each time it runs, it either drops a single row, rebuilds every row, or
 * rewrites the existing rows in place. Rows are matched to data by the item Id string. The scroll
 * position is saved before a rebuild and restored only when the row count ends up unchanged.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using SimpleJson;

public class UIScrollableUIItemsList : MonoBehaviour
{
    public UIGrid grid;
    public UIScrollView scrollView;
    /// <summary>
    /// Null here; DisplayContent instantiates rows from these two prefabs, so a subclass must
    /// assign them before content is displayed.
    /// </summary>
    protected GameObject myItemPrefab = null;
    protected GameObject storeItemPrefab = null;

    #region container loading
    public virtual void RefreshView()
    {
        // Unity cannot start a coroutine on an inactive object, so a refresh on a hidden list is
        // skipped.
        if (gameObject.activeSelf)
            StartCoroutine(IRefreshView());
    }
    
    public virtual Vector3 ClearWindow()
    {
        // The panel position is read before the rows are destroyed so that the caller can scroll
        // back to it afterwards.
        Vector3 scrollViewPosition = scrollView.panel.transform.localPosition;
        // Always removing child 0 means the loop ends only once each destroyed row has left the
        // grid's transform.
        while (grid.gameObject.transform.childCount > 0)
        {
            NGUITools.Destroy(grid.gameObject.transform.GetChild(0).gameObject);
        }
        return scrollViewPosition;
    }

    public virtual IEnumerator IRefreshView()
    {
        yield return new WaitForEndOfFrame();
    }

    protected virtual List<KeyValuePair<string, UIItem>> GetAddedObjects()
    {
        // Passing true includes inactive rows, so hidden rows still count when DisplayContent
        // compares row and item counts.
        return grid.gameObject.GetComponentsInChildren<UIItem>(true).Select(x => new KeyValuePair<string, UIItem>(x.Item.Id.ToString(), x)).ToList();
    }

    protected void DisplayContent(List<Item> receivedItemsList, bool foundNewItemKind = false)
    {
        // do standard routine
        bool removed = false;
        // Plain momentum is used while rows change; the spring is restored at the end (a recursive
        // call restores it itself before returning).
        scrollView.dragEffect = UIScrollView.DragEffect.Momentum;

        // MyItem entries with Amount 0 or less are dropped; items of every other kind are always
        // kept.
        List<Item> itemsToBeAdded = receivedItemsList
            .Where(x => x.ItemKind != ItemKind.MyItem || (x.ItemKind == ItemKind.MyItem && x.Amount > 0)).ToList();
        
        List<KeyValuePair<string, UIItem>> addedObjects = GetAddedObjects();
        // Example: five rows are shown and the filtered list has four items. If the missing row
        // held a MyItem with Amount 1, only that row is destroyed and the grid is re-laid out,
        // with no full rebuild.
        if (!foundNewItemKind && addedObjects.Count == itemsToBeAdded.Count + 1)
        {
            KeyValuePair<string, UIItem> removedObject = addedObjects.FirstOrDefault(x => !itemsToBeAdded.Any(y => y.Id == x.Key));
            if (!removedObject.IsDefault() && removedObject.Value.Item.ItemKind == ItemKind.MyItem && removedObject.Value.Item.Amount == 1)
            {
                NGUITools.Destroy(removedObject.Value.gameObject);
                StartCoroutine(RearangeGridDelayed());
                addedObjects = GetAddedObjects();
                grid.Reposition();
                removed = true;
            }
        }

        // A full rebuild happens when the counts differ or the caller forces it; otherwise the
        // existing rows are updated in place.
        if (!removed && (addedObjects.Count != itemsToBeAdded.Count || foundNewItemKind))
        {
            int oldAddedCount = addedObjects.Count;
            Vector3 scrollViewPosition = ClearWindow();

            for (int i = 0; i < itemsToBeAdded.Count; i++)
            {
                // With the store toggle on, a bookmark offer is skipped once the owned
                // bookmarkSlots plus BookmarksCapacity/5 reaches 10. Example: capacity 25 gives 5,
                // and 5 owned slots makes 10, so the offer is skipped.
                if (itemsToBeAdded [i] is ItemBookmark && GameManager.Instance.uiScripts.uiItems.storeToggle.value)
                {
                    int slots = 0;
                    Item bookmarkSlots = Game.Instance.Items.GetMyItems("bookmarkSlots").Find(x => x != null);
                    if (bookmarkSlots != null)
                    {
                        slots = bookmarkSlots.Amount;
                    }
                    
                    uint bookmarkSlotPrice = Game.Instance.BookmarksCapacity / 5;

                    if(slots + bookmarkSlotPrice >= 10)
                        continue;
                }

                GameObject newUIButton = NGUITools.AddChild(grid.gameObject, itemsToBeAdded[i].ItemKind == ItemKind.MyItem ? myItemPrefab : storeItemPrefab);
                UIItem itemScript = newUIButton.GetComponent<UIItem>();   
                if (itemsToBeAdded [i].ItemKind == ItemKind.MyItem)
                    SetMyItem(itemsToBeAdded[i], itemScript);
                else if (itemsToBeAdded[i].ItemKind == ItemKind.StoreItem)
                    SetStoreItem(itemsToBeAdded[i], itemScript);
                else
                    SetPromoPackItem(itemsToBeAdded[i], itemScript);

                SetupAddedItem(newUIButton);
            }

            grid.Reposition();

            // If the rebuild kept the same number of rows, the old scroll offset is restored;
            // otherwise the view snaps back to its start.
            if (oldAddedCount == itemsToBeAdded.Count)
            {
                ScrollToPosition(scrollViewPosition);
            }
            else
            {
                scrollView.SetDragAmount(0, 0, false);
                scrollView.ResetPosition();
            }
        }
        else
        {
            for(int i = 0; i < itemsToBeAdded.Count; ++i)
            {
                var existingItem = addedObjects.FirstOrDefault(x => x.Key == itemsToBeAdded[i].Id);
                // A missing Id or a changed kind means the rows no longer line up with the data,
                // so the method calls itself with a forced rebuild.
                if (existingItem.IsDefault() || existingItem.Value.Item.ItemKind != itemsToBeAdded[i].ItemKind)
                {
                    // if it seems it's not possible to just push current data, just redisplay everything
                    DisplayContent(receivedItemsList, true);
                    return;
                }
                
                if (itemsToBeAdded[i].ItemKind == ItemKind.MyItem)
                    SetMyItem(itemsToBeAdded[i], existingItem.Value);
                else if (itemsToBeAdded[i].ItemKind == ItemKind.StoreItem)
                    SetStoreItem(itemsToBeAdded[i], existingItem.Value);
                else
                    SetPromoPackItem(itemsToBeAdded[i], existingItem.Value);
            }
        }

        scrollView.dragEffect = UIScrollView.DragEffect.MomentumAndSpring;
    }

    void ScrollToPosition(Vector3 position)
    {
        if (scrollView != null)
        {
            // Moves the view by the difference between the saved position and the panel's current
            // position.
            scrollView.MoveRelative(position - scrollView.panel.cachedGameObject.transform.localPosition);
        }
    }

    IEnumerator RearangeGridDelayed()
    {
        // All of this runs synchronously when the coroutine starts, before its first yield. The
        // optimizer cache is cleared before the grid is repositioned and regenerated afterwards.
        ClearOptimiser();
        grid.Reposition();
        TryOptimise();
        yield return new WaitForEndOfFrame();
    }
    
    void ClearOptimiser()
    {
        //clear optimiser while rearranging grid
        var optimizer = grid.GetComponent<ContainerLoadOptimizer>();
        if (optimizer != null)
        {
            optimizer.ClearExistingCachedObjects();
        }
    }

    void TryOptimise()
    {
        var optimizer = grid.GetComponent<ContainerLoadOptimizer>();
        if (optimizer != null)
        {
            optimizer.GenerateCachedObjects();
        }
    }
    #endregion

    protected virtual void SetupAddedItem(GameObject go)
    {
        UIWidget widget = go.GetComponent<UIWidget>();
        // Both horizontal edges are anchored to this list with zero offset, so each row stretches
        // to the list's width.
        widget.leftAnchor.target = base.transform;
        widget.leftAnchor.absolute = 0;
        widget.rightAnchor.target = base.transform;
        widget.rightAnchor.absolute = 0;
        widget.ResetAndUpdateAnchors();
        NGUITools.MarkParentAsChanged(go);
    }

    /// <summary>
    /// Per-kind setup hooks; subclasses can override them to change how a row shows its item.
    /// </summary>
    protected virtual void SetMyItem(Item item, UIItem uiItem)
    {
        item.SetItemForDisplay(uiItem, true);
    }
    
    protected virtual void SetStoreItem(Item item, UIItem uiItem)
    {
        item.SetItemForBuyAndUse(uiItem);
    }

    protected virtual void SetPromoPackItem(Item item, UIItem uiItem)
    {
        item.SetItemForSmartPromo(uiItem);
    }
}
