/*
 * Lists items bought with alliance points in a grid and keeps the points label current while
 * enabled. Enabling hides the buy overlay, writes the label, subscribes to UpdateAlliancePoints
 * and builds the rows; disabling unsubscribes and destroys them. ClearView can also rebuild the
 * list, which store rows request after a purchase.
 */
using UnityEngine;

public class UIAllianceStore : MonoBehaviour
{
    public UILabel loyaltyPoints;
    public UIGrid grid;
    public UIScrollView scrollView;
    public GameObject allianceItemPrefab;
    public UIBuyUseItemOverlay buyItemOverlay;

    void OnEnable()
    {
        NGUITools.SetActive(this.buyItemOverlay.gameObject, false);

        // The [b]...[/b] tags are NGUI markup that bolds the number.
        this.loyaltyPoints.text = I2.Loc.ScriptLocalization.AlliancePoints + ": [b]" + Utils.FormatNumber(Game.Instance.AlliancePoints) + "[/b]";

        GameManager.UpdateAlliancePoints += OnRefreshAlliancePoints;

        ShowAllianceItems(Game.Instance.Items.GetAllianceStoreItems());
    }

    void OnDisable()
    {
        GameManager.UpdateAlliancePoints -= OnRefreshAlliancePoints;

        ClearView();
    }

    void OnRefreshAlliancePoints()
    {
        this.loyaltyPoints.text = I2.Loc.ScriptLocalization.AlliancePoints + ": [b]" + Utils.FormatNumber(Game.Instance.AlliancePoints) + "[/b]";
    }

    public void ClearView(bool showItems = false)
    {
        // Rows are left alone while the game is shutting down.
        if (!GameManager.isShuttingDown)
        {
            while (this.grid.transform.childCount > 0)
            {
                NGUITools.Destroy(this.grid.transform.GetChild(0).gameObject);
            }
        }

        if (showItems)
        {
            ShowAllianceItems(Game.Instance.Items.GetAllianceStoreItems());
        }
    }

    public void ShowAllianceItems(System.Collections.Generic.List<Item> items)
    {

        foreach (Item item in items)
        {
            if (item as ItemBookmark != null)
            {
                int nrBookmarks = 0;
                Item collectedItem = Game.Instance.Items.GetMyItems("bookmarkSlots").Find(x => x != null);

                if (collectedItem != null)
                {
                    nrBookmarks = collectedItem.Amount;
                }

                // Bookmark items are hidden once owned slot items plus capacity divided by 5 reach
                // 10. For example, 3 owned and a capacity of 35 give 3 + 7 = 10, so the item is
                // skipped.
                uint bookmarksInSack = Game.Instance.BookmarksCapacity / 5;

                if (nrBookmarks + bookmarksInSack >= 10)
                {
                    continue;
                }
            }

            GameObject goContainer = NGUITools.AddChild(this.grid.gameObject, this.allianceItemPrefab);
            UIAllianceStoreItem uiItem = goContainer.GetComponent<UIAllianceStoreItem>();

            uiItem.SetItem(item, this);
            // Each row is named after the item's runtime type.
            goContainer.name = item.GetType().ToString();
        }

        this.scrollView.SetDragAmount(0, 0, false);
        this.grid.Reposition();
    }
}
