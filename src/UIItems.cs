/*
 * Groups the item window's tab roots and tab buttons into two serializable holders, one for the
 * store side and one for the player's own items, and puts them on one container along with the row
 * prefabs. ReloadCurrentTab checks the store tabs first and then the owned-item tabs, each side in
 * the same order (special, resource, speed-up, war, treasure). It asks the first active tab that
 * carries a UIItemsTabContent to rebuild its list. UIItemsTabContent reads the row prefabs from
 * here in its Awake and reads storeToggle when it filters bookmark items.
 */
using UnityEngine;

/// <summary>
/// Wrapper class for items list table view
/// </summary>
[System.Serializable]
public class StoreItems
{
    /// <summary>
    /// ReloadCurrentTab checks these five roots for a UIItemsTabContent component; a root without
    /// one is passed over even when it is active.
    /// </summary>
    public GameObject           specialItems;
    public GameObject           resourceItems;
    public GameObject           speedUpItems;
    public GameObject           warItems;
    public GameObject           treasureItems;
    public UIButton             specialItemsButton;
    public UIButton             resourceItemsButton;
    public UIButton             speedUpItemsButton;
    public UIButton             warItemsButton;
    public UIButton             treasureItemsButton;
}


/// <summary>
/// Wrapper class for items list table view
/// </summary>
[System.Serializable]
public class MyItems
{
    /// <summary>
    /// Same layout as StoreItems, for the owned-item side; ReloadCurrentTab reaches these roots
    /// only after no store tab was refreshed.
    /// </summary>
    public GameObject           specialItems;
    public GameObject           resourceItems;
    public GameObject           speedUpItems;
    public GameObject           warItems;
    public GameObject           treasureItems;
    public UIButton             specialItemsButton;
    public UIButton             resourceItemsButton;
    public UIButton             speedUpItemsButton;
    public UIButton             warItemsButton;
    public UIButton             treasureItemsButton;
}

/// <summary>
/// Items container
/// </summary>
public class UIItems : MonoBehaviour 
{
    // === Prefabs ===
    public GameObject           itemPrefab;
    /// <summary>
    /// UIItemsTabContent.Awake takes itemPrefab above as its owned-item row prefab and this one as
    /// its store row prefab.
    /// </summary>
    public GameObject           itemStorePrefab;
    public GameObject           resourcePackRowPrefab;


    // === State references ===
    public GameObject           anchorObject;


    // === GUI Elements ===
    public UIButton             goldButton;
    public StoreItems           storeItems;
    public MyItems              myItems;
    public UIToggle             myItemsToggle;
    /// <summary>
    /// When this toggle's value is true, UIItemsTabContent.IRefreshView may drop bookmark items
    /// from the list it shows.
    /// </summary>
    public UIToggle             storeToggle;

    /// <summary>
    /// Refreshes the items in current tab.
    /// </summary>
    public void ReloadCurrentTab()
    {
        // At most one tab is refreshed per call. If no listed root is active in the hierarchy, or
        // none of the active ones has the component, the method returns without refreshing
        // anything.
        UIItemsTabContent itemsTab = null;

        // store items
        if(storeItems.specialItems.activeInHierarchy)
        {
            // The assignment inside the condition fetches the component and tests it in one step.
            // activeInHierarchy is false when any parent is inactive, so tabs under a hidden
            // section are passed over even if they are themselves active.
            if((itemsTab = storeItems.specialItems.GetComponent<UIItemsTabContent>()) != null)
            {
                itemsTab.RefreshView();
                return;
            }
        }

        if(storeItems.resourceItems.activeInHierarchy)
        {
            if((itemsTab = storeItems.resourceItems.GetComponent<UIItemsTabContent>()) != null)
            {
                itemsTab.RefreshView();
                return;
            }
        }

        if(storeItems.speedUpItems.activeInHierarchy)
        {
            if((itemsTab = storeItems.speedUpItems.GetComponent<UIItemsTabContent>()) != null)
            {
                itemsTab.RefreshView();
                return;
            }
        }

        if(storeItems.warItems.activeInHierarchy)
        {
            if((itemsTab = storeItems.warItems.GetComponent<UIItemsTabContent>()) != null)
            {
                itemsTab.RefreshView();
                return;
            }
        }

        if(storeItems.treasureItems.activeInHierarchy)
        {
            if((itemsTab = storeItems.treasureItems.GetComponent<UIItemsTabContent>()) != null)
            {
                itemsTab.RefreshView();
                return;
            }
        }

        // my items
        if(myItems.specialItems.activeInHierarchy)
        {
            // This point is reached only after every store root was inactive or had no
            // UIItemsTabContent.
            if((itemsTab = myItems.specialItems.GetComponent<UIItemsTabContent>()) != null)
            {
                itemsTab.RefreshView();
                return;
            }
        }

        if(myItems.resourceItems.activeInHierarchy)
        {
            if((itemsTab = myItems.resourceItems.GetComponent<UIItemsTabContent>()) != null)
            {
                itemsTab.RefreshView();
                return;
            }
        }

        if(myItems.speedUpItems.activeInHierarchy)
        {
            if((itemsTab = myItems.speedUpItems.GetComponent<UIItemsTabContent>()) != null)
            {
                itemsTab.RefreshView();
                return;
            }
        }

        if(myItems.warItems.activeInHierarchy)
        {
            if((itemsTab = myItems.warItems.GetComponent<UIItemsTabContent>()) != null)
            {
                itemsTab.RefreshView();
                return;
            }
        }

        if(myItems.treasureItems.activeInHierarchy)
        {
            if((itemsTab = myItems.treasureItems.GetComponent<UIItemsTabContent>()) != null)
            {
                itemsTab.RefreshView();
                return;
            }
        }
    }
}
