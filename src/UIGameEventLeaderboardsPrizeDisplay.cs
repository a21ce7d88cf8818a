/*
 * Fills one reward row of a leaderboard prize block from a JSON reward. The reward is either a
 * game item looked up by "id" or an alliance gift looked up by "giftType". The row shows the name,
 * icon and an "Nx" amount, and the GameObject is renamed to match. An unknown id only logs an
 * error and leaves the row's labels as they were.
 */
using System;
using UnityEngine;
using SimpleJson;

public class UIGameEventLeaderboardsPrizeDisplay : MonoBehaviour
{
    #region Public Fields
    public UILabel prizeName, multiplier;
    public UISprite icon, border;
    #endregion

    #region Data Set
    public void SetItem(JSONNode json)
    {
        string itemId = ConvertJson.ToString(json.GetValue("id"));
        // The item is looked up once to check that it exists and again to use it.
        if (Game.Instance.Items.GetItem(itemId) != null)
        {
            Item item = Game.Instance.Items.GetItem(itemId);
            string itemName = item.GetTitle();
            int itemAmount = json.GetValue("amount").ToInt32();
            
            prizeName.text = itemName;
            icon.spriteName = item.GetIconSpriteName();
            multiplier.text = itemAmount + "x";
            gameObject.name = itemAmount + " " + itemName;
        }
        else
        {
            Debug.LogError("Item does not exist. [" + itemId + "]");
        }
    }

    public void SetGift(JSONNode json)
    {
        uint giftId = json.GetValue("giftType").ToUInt32();
        AllianceGiftItem gift;

        if (Game.AllianceGifts.TryGetValue(giftId, out gift))
        {
            bool isGold = false;

            // A gift whose Type is 100 puts the formatted amount into the name's {AMOUNT}
            // placeholder and shows a multiplier of 1. For example, amount 5000 gives a name
            // containing the formatted 5000 and the text "1x".
            if (gift.Type == 100u)
            {
                isGold = true;
            }

            string itemName = gift.Name;
            int itemAmount = json.GetValue("amount").ToInt32();
            if(isGold)
            {
                itemName = itemName.Replace("{AMOUNT}", Utils.FormatNumber(itemAmount));
                itemAmount = 1;
            }

            prizeName.text = itemName;
            icon.spriteName = gift.Icon;
            multiplier.text = itemAmount + "x";
            gameObject.name = itemAmount + " " + itemName;
        }
        else
        {
            Debug.LogError("Item does not exist. [" + giftId + "]");
        }
    }
    #endregion
}
