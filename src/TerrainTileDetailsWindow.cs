/*
 * Fills the empty-tile popup on enable: title, kingdom, coordinates, the user's teleport item
 * count, the landmark bonus, and whether the bookmark and teleport buttons are available. The
 * teleport and bookmark buttons hand off to MilitaryManager and the bookmark modals. The metrics
 * event is logged on every enable, even when no tile is active.
 */
using I2.Loc;
using UnityEngine;

public class TerrainTileDetailsWindow : MonoBehaviour
{
    public UILabel titleLabel;
    public UILabel kingdomLabel;
    public UILabel coordinatesLabel;
    public UILabel numberOfTeleportsLabel;
    public UIButton teleportButton;
    public UIButton bookmarkButton;

    [Header("Tile bonus details")]
    public GameObject bonusContainer;
    public UILabel bonusLabel;

    private MapCacheResource cacheResource;

    void OnEnable()
    {
        if (GameManager.Instance.activeKingdomTile != null)
        {
            cacheResource = GameManager.Instance.activeKingdomTile.cacheResource;

            // LandmarkAreaID is nullable. The bonus container is only shown, with its text, when
            // the tile lies in a landmark area.
            if (GameManager.Instance.activeKingdomTile.LandmarkAreaID != null)
            {
                NGUITools.SetActive(bonusContainer, true);
                bonusLabel.text = UILandmarkTileModal.GetLandmarkTileBonus((uint)GameManager.Instance.activeKingdomTile.LandmarkAreaID);
            }
            else
            {
                NGUITools.SetActive(bonusContainer, false);
            }

            if (cacheResource != null)
            {
                bool alreadyBookmarked = Game.Instance.Bookmarks.Exists(x => x.Coordinates1D == Game.Instance.Kingdoms.GetGridPositionAsInt(cacheResource.GridPosition));
                NGUITools.SetActive(bookmarkButton.gameObject, !alreadyBookmarked);

                int myTeleport = 0;
                // The teleport count is taken from the first Special-category item that is an
                // ItemTeleport, and stays 0 when there is none.
                Item i = Game.Instance.Items.GetMyItems(ItemsHandler.ItemCategory.Special).Find(x => x is ItemTeleport);
                if (i != null)
                {
                    myTeleport = i.Amount;
                }

                var kingdomName = Game.Instance.Kingdoms.GetDisplayKingdomName(cacheResource.GridPosition);

                titleLabel.text = GameManager.Instance.activeKingdomTile.GetTileDisplayLocalizedNameString();
                kingdomLabel.text = ScriptLocalization.Kingdom + ": " + kingdomName;

                coordinatesLabel.text = ScriptLocalization.KingdomCoord + " " + Game.Instance.Kingdoms.GetDisplayCoordinatesWithKingdomString(cacheResource.GridPosition);
                numberOfTeleportsLabel.text = ScriptLocalization.NumberOfTeleportsAvailable + ": " + myTeleport;

                var isKingdomDefined = Game.Instance.Kingdoms.IsKingdomDefined(cacheResource.GridPosition);
                // Teleporting is disabled on a kingdom border or where no kingdom is defined. It
                // is also disabled below when the tile has no cache resource.
                if (Game.Instance.Kingdoms.IsOnKingdomBorder(cacheResource.GridPosition) || !isKingdomDefined)
                {
                    teleportButton.isEnabled = false;
                }
                else
                {
                    teleportButton.isEnabled = true;
                }
            }
            else
            {
                teleportButton.isEnabled = false;
            }
        }

        MetricsManagerHandler.Log_ActionKingdomView(new string[2] { "Empty Tile", "Open Empty Tile Popup" });
    }

    public void StartTeleport()
    {
        MilitaryManager.StartTeleport();
    }

    public void OpenBookmarkModal()
    {
        // When the bookmark count equals the capacity, a confirmation is shown whose confirm
        // action calls ShowItemsAmountBookmarks. Otherwise the bookmark modal opens for this
        // tile's position with an empty name.
        if (Game.Instance.Bookmarks.Count == Game.Instance.BookmarksCapacity)
        {
            GameManager.Instance.uiModals.generalModalWithConfirmation.SetValues(
                    () =>
                    {
                        GameManager.Instance.uiScripts.uiResourcesItemsAmountSpecific.ShowItemsAmountBookmarks();
                    },
                    () =>
                    {
                        GameManager.Instance.uiModals.generalModalWithConfirmation.CloseModal();
                    },
                    ScriptLocalization.BookmarkWindowTitle,
                    ScriptLocalization.NoBookmarkItemAvailableInformation);
            UIModal.Instance.HideExistingAndShow(GameManager.Instance.uiModals.generalModalWithConfirmation.gameObject);
        }
        else
        {
            // Relies on the cacheResource stored by the last OnEnable.
            GameManager.Instance.uiModals.bookmarksModal.SetBookmarkModal(cacheResource.GridPosition, string.Empty, 1, 0);
        }
    }
}
