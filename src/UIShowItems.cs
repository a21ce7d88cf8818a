/*
 * Shows a scrollable items window for one of four purposes: special items, boosters, VIP items and
 * quest refresh items. Each Show method sets the store and owned item prefabs and the visible
 * description or progress panel. It then creates the matching UIShowItemsHandler, takes the title
 * from it, shows the window and updates the item status. From then on the handler drives the
 * content: IRefreshView gets its items and shows them by ascending quantity, and OnDisable lets it
 * clean up. Special items are polled by a coroutine and VIP items by a repeating invoke, and both
 * are stopped on disable.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public class WindowData
{
    public Item CurrentItem;
    public string CurrentTag;
    /// <summary>
    /// Starts as an empty list rather than null; IRefreshView checks its Count.
    /// </summary>
    public List<Item> DisplayItems = new List<Item>();
}

public class UIShowItems : UIScrollableUIItemsList
{
    public GameObject itemPrefabGetLarge;
    public GameObject itemPrefabGetAndUse;
    public GameObject itemPrefabUse;
    public UILabel totalItems;
    public UILabel windowTitle;
    public UILabel smallDescriptionLabel;
    public GameObject largeDescriptionParent;
    public GameObject progressBarParent;
    [Header("Progress Bar")]
    public UILabel leftLabel;
    public UILabel rightLabel;
    public UIProgressBar progressBar;
    /// <summary>
    /// When set, each OnEnable rebuilds the boosters view from _boostTitle.
    /// </summary>
    public bool shouldUpdateBoostersLists;
    /// <summary>
    /// The last boosts title passed to ShowBoostItems; OnEnable reuses it.
    /// </summary>
    public string _boostTitle;

    /// <summary>
    /// Null until a Show method runs. OnDisable and IRefreshView call into it without a check, so
    /// one of the Show methods must come first.
    /// </summary>
    private UIShowItemsHandler showItemsHandler;

    private void Awake()
    {
        // The first UIGrid found among the children becomes the list grid; scrollView is looked up
        // only if it was not set in the inspector.
        grid = GetComponentInChildren<UIGrid>();

        if (scrollView == null)
        {
            scrollView = GetComponentInChildren<UIScrollView>();
        }
    }

    void OnEnable()
    {
        RefreshView();

        if (shouldUpdateBoostersLists)
        {
            ShowBoostItems(_boostTitle);
        }

        if (scrollView != null)
        {
            // Returns the scroll view to its start after the content is refreshed.
            scrollView.ResetPosition();
            scrollView.SetDragAmount(0, 0, true);
        }
    }

    void OnDisable()
    {
        // Stops the special item polling coroutine and the VIP progress invoke, and lets the
        // handler run its own disable step.
        StopAllCoroutines();
        showItemsHandler.ExecuteOnDisable();
        CancelInvoke();
    }

    public override IEnumerator IRefreshView()
    {
        showItemsHandler.GetItems();

        if (showItemsHandler.WindowData.DisplayItems.Count != 0)
        {
            // Items are shown in ascending Quantity; an empty list skips both the display and the
            // handler's ExecuteOnEnable.
            DisplayContent(showItemsHandler.WindowData.DisplayItems.OrderBy(y => y.Quantity).ToList(), false);
            showItemsHandler.ExecuteOnEnable();
        }

        yield return new WaitForEndOfFrame();
    }

    public void ShowSpecialItems(uint itemsNeeded, Item item)
    {
        storeItemPrefab = itemPrefabGetLarge;
        myItemPrefab = itemPrefabUse;
        NGUITools.SetActive(largeDescriptionParent, true);
        NGUITools.SetActive(progressBarParent, false);
        // The handler is assigned before UIWindow.Show, so anything that runs when the window
        // opens already finds it.
        showItemsHandler = new UIShowItemsHandlerSpecial(totalItems);
        windowTitle.text = showItemsHandler.InitAndGetTitle(itemsNeeded, item, string.Empty);
        UIWindow.Show(GameManager.Instance.uiWindows.showItems);
        showItemsHandler.UpdateItemsStatus();

        // Keeps refreshing the special item status until the window is disabled.
        StartCoroutine(updateSpecialItem(showItemsHandler));
    }

    public void ShowBoostItems(string boostTitle)
    {
        // Remembered so OnEnable can rebuild this view when shouldUpdateBoostersLists is set.
        _boostTitle = boostTitle;
        storeItemPrefab = itemPrefabGetAndUse;
        myItemPrefab = itemPrefabUse;
        NGUITools.SetActive(largeDescriptionParent, true);
        NGUITools.SetActive(progressBarParent, false);
        showItemsHandler = new UIShowItemsHandlerBoosters(totalItems);
        windowTitle.text = showItemsHandler.InitAndGetTitle(0, null, boostTitle);
        UIWindow.Show(GameManager.Instance.uiWindows.showItems);
        showItemsHandler.UpdateItemsStatus();

    } // end ShowBoostItems()

    public void ShowVipItems(string vipItemTitle)
    {
        storeItemPrefab = itemPrefabGetAndUse;
        myItemPrefab = itemPrefabUse;

        // The vipPoints category uses the progress bar with smallDescriptionLabel; other VIP
        // categories use the large description with totalItems.
        if (vipItemTitle == ItemsHandler.ItemCategoryTypeNames.vipPoints.ToString())
        {
            NGUITools.SetActive(largeDescriptionParent, false);
            NGUITools.SetActive(progressBarParent, true);
            showItemsHandler = new UIShowItemsHandlerVipItems(smallDescriptionLabel);
        }
        else
        {
            NGUITools.SetActive(largeDescriptionParent, true);
            NGUITools.SetActive(progressBarParent, false);
            showItemsHandler = new UIShowItemsHandlerVipItems(totalItems);
        }

        windowTitle.text = showItemsHandler.InitAndGetTitle(0, null, vipItemTitle);
        UIWindow.Show(GameManager.Instance.uiWindows.showItems);
        showItemsHandler.UpdateItemsStatus();

        // Repeats UpdateProgressBar by name after 0.1 s and then every second, until CancelInvoke
        // in OnDisable stops it.
        InvokeRepeating("UpdateProgressBar", 0.1f, 1f);
    } // end ShowVipItems()

    public void ShowRefreshQuestsItems(uint itemsNeeded, Item item)
    {
        storeItemPrefab = itemPrefabGetAndUse;
        myItemPrefab = itemPrefabUse;
        NGUITools.SetActive(largeDescriptionParent, true);
        NGUITools.SetActive(progressBarParent, false);
        // Unlike the other Show methods, this one gives the handler windowTitle, and the text it
        // returns goes to totalItems.
        showItemsHandler = new UIShowItemsHandlerRefreshQuestsItems(windowTitle);
        totalItems.text = showItemsHandler.InitAndGetTitle(itemsNeeded, item, string.Empty);
        UIWindow.Show(GameManager.Instance.uiWindows.showItems);
        showItemsHandler.UpdateItemsStatus();
    } // end ShowRefreshQuestsItems()

    public void UpdateProgressBar(string labelLeft, string labelRight, uint current, uint total)
    {
        leftLabel.text = labelLeft;
        rightLabel.text = labelRight;
        // Float division: 30 of 120 gives 0.25, and a total of 0 gives infinity or NaN rather than
        // an exception.
        progressBar.value = (float)current / (float)total;

    } // End UpdateProgressBar()

    public void UpdateProgressBar()
    {
        // The handler decides what the bar shows; this overload is the one the repeating invoke
        // calls.
        showItemsHandler.ExecuteOnUpdateProgressBar();
    } // end UpdateProgressBar()

    IEnumerator updateSpecialItem(UIShowItemsHandler _itemsHandler)
    {
        // Loops without end; it stops when OnDisable calls StopAllCoroutines.
        while (true)
        {
            yield return Yielders.Get(0.1f);
            _itemsHandler.UpdateItemsStatus();
        }
    } // end updateSpecialItem()

}
