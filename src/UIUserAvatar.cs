using UnityEngine;



public class UIUserAvatar : MonoBehaviour
{
    public UISprite selectSprite;
    public UISprite avatarSprite;
    public User.AvatarType selectedAvatar;

    public void OnClick()
    {
        if ((PlayerSide)Game.Instance.User.PlayerSide == PlayerSide.None && this.selectedAvatar > User.AvatarType.Type1)
        {
            GameManager.Instance.ShowGeneralModal(I2.Loc.ScriptLocalization.ChangePlayerSideWindowTitle, string.Empty, I2.Loc.ScriptLocalization.UnlockMoreAvatarsInfo, true);
            return;
        }

        GameManager.Instance.ChangeUserAvatar((int)this.selectedAvatar, this.OnUpdateFinished);
    }

    public void OnUpdateFinished(bool succesful)
    {
        if (succesful == true)
        {
            GameManager.Instance.uiWindows.userProfile.gameObject.SendMessage("UpdateAvatars");
            GameManager.Instance.uiScripts.uiSelectUserAvatar.UpdateAvatars();
        }
        else
        {
            GameManager.Instance.ShowGeneralModal(
            I2.Loc.ScriptLocalization.Error,
            string.Empty,
            I2.Loc.ScriptLocalization.Error,
            true);
        }
    }

    public void SetSelected()
    {
        this.gameObject.GetComponent<UIWidget>().alpha = 1;
        this.selectSprite.gameObject.SetActive(true);
    }

    public void SetNotSelected()
    {
        this.gameObject.GetComponent<UIWidget>().alpha = 0.7f;
        this.selectSprite.gameObject.SetActive(false);
    }
}
