/*
 * Lists boosters for one item type. InitAndGetTitle stores the type as CurrentTag, and GetItems
 * combines owned and store items for that tag. UpdateItemsStatus sets the title from the
 * localization key formed by the tag plus "Title".
 */
using UnityEngine;
using SimpleJson;
using I2.Loc;

public class UIShowItemsHandlerBoosters : UIShowItemsHandler
{
    private uint itemsRequired;

    public UIShowItemsHandlerBoosters(UILabel titleLable) : base(titleLable)
    {

    }

    public override void GetItems()
    {
        WindowData.DisplayItems = Game.Instance.Items.GetMyAndStoreItems(WindowData.CurrentTag);
	}

    public override string InitAndGetTitle(uint itemsNeeded = 0, Item item = null, string itemType = "")
    {
        WindowData.CurrentTag = itemType;
        return ScriptLocalization.BoostersMenuTitle;
    }

    public override void UpdateItemsStatus(uint goldAmount = 0)
    {
        titleLabel.text = ScriptLocalization.Get(WindowData.CurrentTag + "Title");
    }
}
