/*
 * Runs the create/edit bookmark modal. SetBookmarkModal stores the location, slot and mode and
 * then shows the modal. When the modal is enabled it validates the name, collects the avatar
 * choices from the grid and highlights the current one. Each edit to the name updates the length
 * label and the confirm button. SaveBookmark sends the name, with symbols removed, together with
 * the avatar, location and slot.
 */
using System.Collections.Generic;
using UnityEngine;

public class UIBookmarksModal : MonoBehaviour
{
    public UIGrid grid;
    public UIInput nameInput;
    public UILabel charsLeftLabel;
    public UILabel modalTitle;
    public UILabel coordinatesLabel;
    public UISprite statusIcon;
    public UIButton confirmButton;

    public int avatarIndex;
    private bool m_isEditMode;
    private int m_coordinates1D;
    private int m_slot;
    private bool canSubmit;
    private List<UIBookmarkAvatar> avatars;

    private void OnEnable()
    {
        CheckForValidInput();

        // The list is rebuilt each time the modal is enabled, so avatars aren't added twice after
        // repeated opens.
        avatars = new List<UIBookmarkAvatar>();
        confirmButton.isEnabled = canSubmit;

        GetAvatars();
        UpdateAvatars();
    }

    private void OnDisable()
    {
        nameInput.value = string.Empty;
        nameInput.defaultText = I2.Loc.ScriptLocalization.BookmarkModalInputPlaceholder;
    }

    public void SetBookmarkModal(Vector2 coordinates2D, string name = "", int avatarIndex = 0, int slot = 0, bool isEditMode = false)
    {
        m_isEditMode = isEditMode;

        this.avatarIndex = avatarIndex;
        modalTitle.text = isEditMode ? I2.Loc.ScriptLocalization.EditBookmarkPopupTitle : I2.Loc.ScriptLocalization.CreateBookmarkPopupTitle;
        coordinatesLabel.text = I2.Loc.ScriptLocalization.CreateBookmarkPopupLocation + " " + Game.Instance.Kingdoms.GetDisplayCoordinatesWithKingdomString(coordinates2D);
        // The location is stored as the packed 1D form that is saved with the bookmark.
        m_coordinates1D = Game.Instance.Kingdoms.GetGridPositionAsInt(coordinates2D);
        m_slot = slot;

        if (string.IsNullOrEmpty(name))
        {
            nameInput.defaultText = I2.Loc.ScriptLocalization.BookmarkModalInputPlaceholder;
        }
        else
        {
            // In edit mode the old name becomes the placeholder, so saving without typing keeps
            // that name (see SaveBookmark).
            nameInput.defaultText = name;
        }

        UIModal.Instance.HideExistingAndShow(gameObject, 0f, true);
    }

    private void GetAvatars()
    {
        foreach (Transform child in grid.transform)
        {
            UIBookmarkAvatar avatar = child.GetComponent<UIBookmarkAvatar>();
            if (avatar != null)
            {
                avatars.Add(avatar);
            }
        }
    }

    public void UpdateAvatars()
    {
        foreach (UIBookmarkAvatar avatar in avatars)
        {
            if (avatar.index == avatarIndex)
            {
                avatar.SetSelected();
            }
            else
            {
                avatar.SetNotSelected();
            }
        }
    }

    private void UpdateCharsLeftLabel()
    {
        // The label shows the number of characters typed against a fixed limit of 12. For example,
        // "Base" gives 4/12.
        int maxChars = 12;
        int inputLength = nameInput.label.text.Length;
           charsLeftLabel.text = I2.Loc.ScriptLocalization.CharsLeft + ": " + (inputLength) + "/" + maxChars;
        CheckForValidInput();
    }

    private void CheckForValidInput()
    {
        // This checks the label text, which may be showing the placeholder. A name shorter than 3
        // characters, or the generic placeholder itself, disables confirming; an old name shown as
        // the placeholder passes.
        if (nameInput.label.text.Length < 3 || nameInput.label.text.Equals(I2.Loc.ScriptLocalization.BookmarkModalInputPlaceholder))
        {
            statusIcon.spriteName = "mark_x";
            canSubmit = false;
        }
        else
        {
            statusIcon.spriteName = "mark_check";
            canSubmit = true;
        }

        confirmButton.isEnabled = canSubmit;
    }

    public void OnValueChanged()
    {
        UpdateCharsLeftLabel();
    }

    public void SaveBookmark()
    {
        if (canSubmit)
        {
            // An empty value means the player kept the placeholder, which in edit mode is the
            // existing name.
            var inputText = string.IsNullOrEmpty(nameInput.value)
                ? nameInput.defaultText
                : nameInput.value;

            // NGUI markup symbols are removed before saving, so the name can't carry colour codes
            // or other formatting.
            var inputTextWithoutSymbols = NGUIText.StripSymbols(inputText);

            UIModal.Instance.HideAll();

            GameManager.Instance.SaveBookmark(m_coordinates1D, avatarIndex, inputTextWithoutSymbols, m_slot);
        }
    }
}
