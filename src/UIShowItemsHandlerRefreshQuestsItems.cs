/*
 * Lists the ways to refresh quests for one quest type: the owned item first, marked Use, then the
 * store item, marked BuyAndUse. Either one is skipped when missing, so the list holds zero to two
 * entries.
 */
using UnityEngine;
using System.Collections.Generic;
using I2.Loc;

public class UIShowItemsHandlerRefreshQuestsItems : UIShowItemsHandler
{
    private uint itemsRequired;

    public UIShowItemsHandlerRefreshQuestsItems(UILabel titleLable) : base(titleLable)
    {

    }

    public override void GetItems()
    {
        List<Item> refreshQuestItems = new List<Item>();
        // WindowData.CurrentItem is cast to ItemRefreshQuests to read its quest type, so
        // InitAndGetTitle must already have stored such an item.
        var myItem = Game.Instance.Items.GetRefreshQuestsItem(((ItemRefreshQuests)WindowData.CurrentItem).QuestType);
        if (myItem != null)
        {
            myItem.ActionType = ItemRefreshQuests.ActionButton.Use;
            refreshQuestItems.Add((Item)myItem);
        }

        var storeItem = Game.Instance.Items.GetRefreshQuestsStoreItem(((ItemRefreshQuests)WindowData.CurrentItem).QuestType);
        if (storeItem != null)
        {
            storeItem.ActionType = ItemRefreshQuests.ActionButton.BuyAndUse;
            refreshQuestItems.Add((Item)storeItem);
        }

        WindowData.DisplayItems = refreshQuestItems;
    }

    public override string InitAndGetTitle(uint itemsNeeded = 0, Item item = null, string itemType = "")
    {
        WindowData.CurrentItem = item;
        return item.GetTitle();
    }

    public override void UpdateItemsStatus(uint goldAmount = 0)
    {
        // The title is the generic localized Items text, whatever gold amount is passed.
        titleLabel.text = ScriptLocalization.Items;
    }
}
