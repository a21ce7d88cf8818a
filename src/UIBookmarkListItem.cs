/*
 * Draws one row in the bookmark list and handles its buttons: delete with confirmation, edit in
 * the bookmark modal, go to the location on the map, and copy the coordinates. Set caches the
 * bookmark's slot, grid position, name and avatar, and the buttons use those cached values.
 */
using UnityEngine;

public class UIBookmarkListItem : MonoBehaviour
{
    public UILabel nameLabel;
    public UILabel coordinatesLabel;
    public UISprite avatarSprite;
    public UISprite borderSprite;
    private int bookmarkSlot;
    private Vector2 coordinates2D;
    private string bookmarkName;
    private Bookmark.AvatarType avatar;

    public void Set(Bookmark bookmark)
    {
        bookmarkSlot = bookmark.Slot;
        // The packed 1D coordinate is turned into a grid position once here, and the map, copy and
        // edit actions reuse it.
        coordinates2D = Game.Instance.Kingdoms.GetGridPostionAsVector2(bookmark.Coordinates1D);
        avatar = bookmark.Avatar;
        SetAvatar(bookmark.Avatar.ToString());
        bookmarkName = nameLabel.text = bookmark.Name;
        coordinatesLabel.text = Game.Instance.Kingdoms.GetDisplayCoordinatesFrom1D(bookmark.Coordinates1D);
    }

    /// <summary>
    /// The icon name comes from the enum name, so Friend becomes "icon_friend". None gives
    /// "icon_none" and leaves the border sprite unchanged.
    /// </summary>
    private void SetAvatar(string avatarType)
    {
        avatarSprite.spriteName = "icon_" + avatarType.ToLower();
        switch (avatarType)
        {
            case "Favourite":
                borderSprite.spriteName = "frame_7";
                break;
            case "Friend":
                borderSprite.spriteName = "frame_6";
                break;
            case "Enemy":
                borderSprite.spriteName = "frame_5";
                break;
        }
    }

    public void DeleteBookmark()
    {
        GameManager.Instance.uiModals.generalModalWithConfirmation.SetValues(delegate
        {
            // The slot is the key used to delete the bookmark.
            GameManager.Instance.DeleteBookmark(bookmarkSlot);
        },
        delegate
        {
            GameManager.Instance.uiModals.generalModalWithConfirmation.CloseModal();
        }, I2.Loc.ScriptLocalization.BookmarkWindowTitle, I2.Loc.ScriptLocalization.DeleteBookmarkConfirmation, false);

        UIModal.Instance.Show(GameManager.Instance.uiModals.generalModalWithConfirmation.gameObject, 0f);
    }

    public void EditBookmark()
    {
        // The modal is reopened in edit mode with the cached values, so saving writes to the same
        // slot.
        GameManager.Instance.uiModals.bookmarksModal.SetBookmarkModal(coordinates2D, bookmarkName, (int)avatar, bookmarkSlot, true);
    }

    public void SeeOnMap()
    {
        // The returned vector holds X and Y in x and y and the front in z, which matches the order
        // GoToMapCoordinates expects.
        Vector3 coordinates = Game.Instance.Kingdoms.GetDisplayCoordinatesWithKingdomVector(coordinates2D);
        GameManager.Instance.GoToMapCoordinates((int)coordinates.x, (int)coordinates.y, (int)coordinates.z);
    }

    public void CopyCoordinates()
    {
        GameManager.Instance.CopyCoordinates(coordinates2D);
    }
}
