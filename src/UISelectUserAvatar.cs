/*
 * Rebuilds the avatar choices for the user's side. Each UIUserAvatar under the grid gets a sprite
 * named from the side number and its 1-based position, plus the matching avatar type. Only the
 * avatar equal to the user's current one is shown as selected.
 */
using UnityEngine;
using System.Collections.Generic;

public class UISelectUserAvatar : MonoBehaviour {

    public UIGrid grid;

    private List<UIUserAvatar> avatars;

    void OnEnable()
    {
        RefreshAvatars();
    }

    public void RefreshAvatars()
    {
        avatars = new List<UIUserAvatar>();

        // The counter advances only for children with a UIUserAvatar, so other grid children do
        // not shift the numbering.
        int counter = 1;

        foreach (Transform child in grid.transform)
        {
            UIUserAvatar avatar = child.GetComponent<UIUserAvatar>();
            if (avatar != null)
            {
                avatar.avatarSprite.spriteName = (int)Game.Instance.User.PlayerSide + "_avatar_" + counter;
                avatar.selectedAvatar = (User.AvatarType)counter;

                avatars.Add(avatar);
                counter++;
            }
        }

        UpdateAvatars();
    }

    public void UpdateAvatars()
    {
        foreach (var avatar in avatars)
        {
            if (avatar.selectedAvatar == Game.Instance.User.Avatar)
            {
                avatar.SetSelected();
            }
            else
            {
                avatar.SetNotSelected();
            }
        }
    }
}
