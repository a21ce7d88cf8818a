/*
 * Defines one selectable avatar in the bookmark modal. Clicking it writes its index into the modal
 * and makes the modal redraw every avatar's selection.
 */
using UnityEngine;

public class UIBookmarkAvatar : MonoBehaviour
{
    public UISprite selectedSprite;
    public UISprite avatarSprite;

    /// <summary>
    /// This index is saved as the bookmark's avatar value, so it must match the values in
    /// Bookmark.AvatarType.
    /// </summary>
    public int index;

    public void OnClick()
    {
        GameManager.Instance.uiModals.bookmarksModal.avatarIndex = index;
        GameManager.Instance.uiModals.bookmarksModal.UpdateAvatars();
    }

    public void SetSelected()
    {
        // A selected avatar is drawn fully opaque, and the others at 0.7 alpha.
        gameObject.GetComponent<UIWidget>().alpha = 1f;
        selectedSprite.gameObject.SetActive(true);
    }

    public void SetNotSelected()
    {
        gameObject.GetComponent<UIWidget>().alpha = 0.7f;
        selectedSprite.gameObject.SetActive(false);
    }
}
