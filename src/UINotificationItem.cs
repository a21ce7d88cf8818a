/*
 * Fills a notification item's title, text and icon, and fades the item out when it is clicked.
 */
using UnityEngine;

public class UINotificationItem : MonoBehaviour
{

  public UILabel title;
  public UILabel description;
  public UISprite icon;

  public void Set(string notificationTitle, string notificationDescription, string iconName)
  {
    title.text = notificationTitle;

    description.text = notificationDescription;

    // This icon name is prefixed with the player's side number, so side 2 gives
    // "2_advisor_circle".
    if(iconName == "advisor_circle")
    {
      iconName = (int)Game.Instance.User.PlayerSide + "_advisor_circle";
    }

    icon.spriteName = iconName;

    if(I2.Loc.LocalizationManager.IsRight2Left)
    {
      icon.gameObject.AddComponent<ArabicHelper>();
    }
  }

  private void OnClick()
  {
    TweenAlpha.Begin(this.gameObject, 0.2f, 0f, 0f);
  }

}
