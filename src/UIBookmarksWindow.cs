/*
 * Bookmark list window. Tab toggles pick a category by their GameObject name, and the window
 * rebuilds the grid rows from the game's bookmark list. It also hides the add button when capacity
 * is at its maximum, shows an empty-state message and updates the "All" tab count a second later.
 */
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public class UIBookmarksWindow : MonoBehaviour
{
    [Header("Toggles")]
    public UIToggle allToggle;
    public UIToggle favouriteToggle;
    public UIToggle friendToggle;
    public UIToggle enemyToggle;
    public UIScrollView scrollView;
    public UIGrid grid;
    public GameObject bookmarkPrefab;
    public UILabel emptyStateLabel;
    public UILabel allTabTitle;
    public UIButton addBookmarkButton;
    public UIWidget emptyState;
    private string currentOpenCategory;

    private void OnEnable()
    {
        RefreshView();
    }

    /// <summary>
    /// Only the toggle being switched on starts a refresh; an event from a toggle being switched
    /// off does nothing. With no toggle event, for example on enable, the last category is shown
    /// again.
    /// </summary>
    public void RefreshView()
    {
        var toggleGameObject = string.Empty;
        if (UIToggle.current != null)
        {
            if (UIToggle.current.value)
            {
                toggleGameObject = UIToggle.current.gameObject.name;
                currentOpenCategory = UIToggle.current.gameObject.name;
                StartCoroutine(IRefreshView(toggleGameObject));
            }
        }
        else
        {
            StartCoroutine(IRefreshView(currentOpenCategory));
        }
    }

    private IEnumerator IRefreshView(string contentType)
    {
        yield return new WaitForEndOfFrame();

        // When capacity reaches its maximum, the add button is hidden and the scroll panel's
        // bottom anchor is set to 10, so the list uses that space.
        if (Game.Instance.BookmarksCapacity == Game.Instance.MaxBookmarksCapacity)
        {
            NGUITools.SetActive(addBookmarkButton.gameObject, false);

            UIPanel panel = scrollView.GetComponent<UIPanel>();
            panel.bottomAnchor.absolute = 10;
        }

        switch (contentType)
        {
            case "Favourite":
                GetBookmarksByCategory(Bookmark.AvatarType.Favourite);
                break;
            case "Friend":
                GetBookmarksByCategory(Bookmark.AvatarType.Friend);
                break;
            case "Enemy":
                GetBookmarksByCategory(Bookmark.AvatarType.Enemy);
                break;
            // An empty, null or "All" category lands here and shows every bookmark.
            default:
                GetAllBookmarks();
                break;
        }

        StartCoroutine(UpdateAllTabTitle());
    }

    private IEnumerator UpdateAllTabTitle()
    {
        yield return new WaitForSeconds(1f);
        // This produces text such as "All (7/20)", meaning bookmarks saved out of current
        // capacity. It runs one second after the refresh.
        allTabTitle.text = I2.Loc.ScriptLocalization.BookmarkLabelAll + " " + "(" + Game.Instance.Bookmarks.Count + "/" + Game.Instance.BookmarksCapacity + ")";
    }

    private void GetAllBookmarks()
    {
        // Bookmarks are sorted by avatar value (None, Favourite, Friend, Enemy), and the stored
        // order is kept within each category.
        List<Bookmark> list = new List<Bookmark>(Game.Instance.Bookmarks.OrderBy(x => x.Avatar));
        GetBookmarks(list);
    }

    private void GetBookmarksByCategory(Bookmark.AvatarType category)
    {
        List<Bookmark> list = Game.Instance.Bookmarks.FindAll(x => x.Avatar == category);
        GetBookmarks(list);
    }

    private void GetBookmarks(List<Bookmark> list)
    {
        // Old rows are removed before rebuilding, so each refresh shows only the current list.
        Utils.ClearChildren(grid.transform);

        if (list != null)
        {
            HandleEmptyState(list.Count);
        }

        foreach (Bookmark bookmark in list)
        {
            AddBookmarkItem(bookmark);
        }

        scrollView.ResetPosition();
        grid.Reposition();
        grid.repositionNow = true;
    }

    private void HandleEmptyState(int itemsNumber)
    {
        NGUITools.SetActive(emptyState.gameObject, itemsNumber == 0);

        // The generic message is used on the All tab, and the category message on the other tabs.
        if (string.IsNullOrEmpty(currentOpenCategory) || currentOpenCategory == "All")
        {
            emptyStateLabel.text = I2.Loc.ScriptLocalization.NoBookmarksNotice;
        }
        else
        {
            emptyStateLabel.text = I2.Loc.ScriptLocalization.NoBookmarksOfThisTypeNotice;
        }
    }

    private void AddBookmarkItem(Bookmark bookmark)
    {
        GameObject nguiObject = NGUITools.AddChild(grid.gameObject, bookmarkPrefab);
        UIWidget widget = nguiObject.GetComponent<UIWidget>();

        // Anchoring both sides to the scroll view stretches each row to the view's width.
        widget.leftAnchor.target = scrollView.transform;
        widget.rightAnchor.target = scrollView.transform;
        widget.ResetAndUpdateAnchors();

        UIBookmarkListItem uiBookmarkListItem = nguiObject.GetComponent<UIBookmarkListItem>();
        uiBookmarkListItem.Set(bookmark);
    }
}
