/*
 * Fills one reward row of a prize tier from JSON. The reward is either an item found by "id" or an
 * alliance gift found by "type". The row shows the name, icon and an "Nx" amount, and the
 * GameObject is named after them. An unknown id only logs an error. Unlike the leaderboard row,
 * gifts here read the "type" key and always show their name unchanged.
 */
using UnityEngine;
using SimpleJson;

public class UIGameEventPrizeListing : MonoBehaviour
{
    #region Public Fields
    public UILabel itemName, multiplierLabel;
    public GameObject border;
    public UISprite icon;
    #endregion
    #region Data Set
    public void SetItem(JSONNode json)
    {
        string itemId = ConvertJson.ToString(json.GetValue("id"));
        if (Game.Instance.Items.GetItem(itemId) != null)
        {
            Item item = Game.Instance.Items.GetItem(itemId);
            string itemName = item.GetTitle();
            int itemAmount = json.GetValue("amount").ToInt32();
        
            // this.itemName is the label field, and the plain itemName is the local title string.
            this.itemName.text = itemName;
            icon.spriteName = item.GetIconSpriteName();
            multiplierLabel.text = itemAmount + "x";
            gameObject.name = itemAmount + " " + itemName;
        }
        else
        {
            Debug.LogError("Item does not exist. [" + itemId + "]");
        }
    }

    public void SetGift(JSONNode json)
    {
        // The gift id is read from "type", not from the "giftType" key that the leaderboard row
        // uses.
        uint giftId = json.GetValue("type").ToUInt32();
        AllianceGiftItem gift;

        if (Game.AllianceGifts.TryGetValue(giftId, out gift))
        {
            string itemName = gift.Name;
            int itemAmount = json.GetValue("amount").ToInt32();

            this.itemName.text = itemName;
            icon.spriteName = gift.Icon;
            // For example, amount 3 shows "3x" and names the object "3 " followed by the gift's
            // name.
            multiplierLabel.text = itemAmount + "x";
            gameObject.name = itemAmount + " " + itemName;
        }
        else
        {
            Debug.LogError("Item does not exist. [" + giftId + "]");
        }
    }
    #endregion
}
