/*
 * Tabbed window of resource items, with one tab per resource type. On enable, a preselected
 * selectedResource opens its tab by sending OnClick at the end of the frame, as a user click
 * would. While enabled, the five header labels show the player's current amounts, refreshed every
 * second. UpdateCurrentTab refreshes only the tab contents whose GameObject is active.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using static ItemsHandler;
using I2.Loc;

public class UIResourcesItems : MonoBehaviour {

    public GameObject myItemPrefab;
    public GameObject storeItemPrefab;
    /// <summary>
    /// The arrays share one index order: Food, Iron, Silver, Stone, Wood. SetTab and
    /// UpdateResourcesDisplay use the same order.
    /// </summary>
    public UIResourceItemsTabContent[] items = new UIResourceItemsTabContent[5];
    public UIToggle[] tabItems = new UIToggle[5];
    public UILabel[] displayResources = new UILabel[5];
    /// <summary>
    /// A value matching no tab type opens no tab in OnEnable.
    /// </summary>
    public int selectedResource = -1;

    public void UpdateCurrentTab()
    {
        foreach (UIResourceItemsTabContent tabGrid in items)
        {
            if (tabGrid.gameObject.activeSelf)
            {
                tabGrid.RefreshView();
            }
        }
    }

    public void OnEnable()
    {
        if (selectedResource != (int)UIResourceItemsTabContent.ItemType.None)
        {
            if (selectedResource == (int)UIResourceItemsTabContent.ItemType.Food)
            {
                SetTab(0);
            }
            else if (selectedResource == (int)UIResourceItemsTabContent.ItemType.Iron)
            {
                SetTab(1);
            }
            else if (selectedResource == (int)UIResourceItemsTabContent.ItemType.Silver)
            {
                SetTab(2);
            }
            else if (selectedResource == (int)UIResourceItemsTabContent.ItemType.Stone)
            {
                SetTab(3);
            }
            else if (selectedResource == (int)UIResourceItemsTabContent.ItemType.Wood)
            {
                SetTab(4);
            }
        }
        // Paired with the CancelInvoke in OnDisable, so reopening the window does not stack
        // repeating calls.
        InvokeRepeating("UpdateResourcesDisplay", 0.001f, 1.0f);
    }

	public void OnDisable()
    {
        CancelInvoke("UpdateResourcesDisplay");
    }

    void UpdateResourcesDisplay()
    {
        displayResources[0].text = Game.Instance.getResource((int)Resource.TypeResource.Food).LabelText;
        displayResources[1].text = Game.Instance.getResource((int)Resource.TypeResource.Iron).LabelText;
        displayResources[2].text = Game.Instance.getResource((int)Resource.TypeResource.Silver).LabelText;
        displayResources[3].text = Game.Instance.getResource((int)Resource.TypeResource.Stone).LabelText;
        displayResources[4].text = Game.Instance.getResource((int)Resource.TypeResource.Wood).LabelText;
    }

    void SetTab(int enabledTab)
    {
        StartCoroutine(ISetTab(enabledTab));
    }

    IEnumerator ISetTab(int enabledTab)
    {
        // Delayed to the end of the frame so the tabs have finished enabling. BroadcastMessage
        // sends OnClick to the tab and its children, so the normal click handlers switch the tab.
        yield return new WaitForEndOfFrame();
        tabItems[enabledTab].gameObject.BroadcastMessage("OnClick");
    }

}
