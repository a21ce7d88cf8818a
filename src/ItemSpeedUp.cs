using SimpleJson;

public class ItemSpeedUp : Item
{
    public ItemSpeedUp(JSONNode itemObject)
    {
        ItemCategory = ItemsHandler.ItemCategory.Speedup;

        object valueObject;
        if (itemObject.TryGetValue("seconds", out valueObject))
        {
            Quantity = ConvertJson.ToUInt32(valueObject);
        }
    }

    public override bool CanUseMultiple
    {
        get
        {
            return false;
        }
    }

    public override string GetIconSpriteName()
    {
        string iconSpriteName;

        if (Quantity == 10 * 3600 || Quantity == 6 * 3600 || Quantity == 12 * 3600)
        {
            iconSpriteName = "speedup_special";
        }
        else
        {
            iconSpriteName = "speedup_l";
        }

        return iconSpriteName;
    }

    public override string GetTitle()
    {
        string titleString = I2.Loc.ScriptLocalization.Get("SpeedUpTitleMin").Replace("{TIME}", Utils.FormatTimeFriendly(Quantity));

        if (I2.Loc.LocalizationManager.IsRight2Left)
        {
            titleString = I2.Loc.LocalizationManager.ApplyRTLfix(titleString);
        }

        return titleString;
    }

    public override string GetDescription()
    {
        string descString = I2.Loc.ScriptLocalization.Get("SpeedUpDescriptionMin").Replace("{TIME}", Utils.FormatTimeFriendly(Quantity));

        if (I2.Loc.LocalizationManager.IsRight2Left)
        {
            descString = I2.Loc.LocalizationManager.ApplyRTLfix(descString);
        }

        return descString;
    }

    public override void SetItemForDisplay(UIItem uiItem, bool useButonVisible = false)
    {
        base.SetItemForDisplay(uiItem, useButonVisible);

        if (Quantity > 86400)//if time is bigger than a day,display number of days
        {
            uiItem.SetSpecialLabel(((int)((float)Quantity / 86400)).ToString());
        }
        else if (Quantity > 3600)//if time is bigger than an hour,display number of hours
        {
            uiItem.SetSpecialLabel(((int)((float)Quantity / 3600)).ToString());
        }
        else//if everything else fails display total of minutes
        {
            uiItem.SetSpecialLabel(((int)((float)Quantity / 60)).ToString());
        }
        if (uiItem.useButton != null)
        {
            EventDelegate.Add(uiItem.useButton.onClick, uiItem.UseItem);
        }
    }

    public override void SetItemForBuy(UIItem uiItem)
    {
        base.SetItemForBuy(uiItem);
        if (Quantity > 86400)//if time is bigger than a day,display number of days
        {
            uiItem.SetSpecialLabel(((int)((float)Quantity / 86400)).ToString());
        }
        else if (Quantity > 3600)//if time is bigger than an hour,display number of hours
        {
            uiItem.SetSpecialLabel(((int)((float)Quantity / 3600)).ToString());
        }
        else//if everything else fails display total of minutes
        {
            uiItem.SetSpecialLabel(((int)((float)Quantity / 60)).ToString());
        }

        if (uiItem.purchaseButton != null)
        {
            EventDelegate.Add(uiItem.purchaseButton.onClick, uiItem.BuyItem);
        }
        uiItem.SetUseButtonState(false);
        uiItem.useButton.isEnabled = Amount > 0;
    }

    public override void SetItemForBuyAndUse(UIItem uiItem)
    {
        base.SetItemForBuyAndUse(uiItem);
        if (Quantity > 86400)//if time is bigger than a day,display number of days
        {
            uiItem.SetSpecialLabel(((int)((float)Quantity / 86400)).ToString());
        }
        else if (Quantity > 3600)//if time is bigger than an hour,display number of hours
        {
            uiItem.SetSpecialLabel(((int)((float)Quantity / 3600)).ToString());
        }
        else//if everything else fails display total of minutes
        {
            uiItem.SetSpecialLabel(((int)((float)Quantity / 60)).ToString());
        }

        if (uiItem.purchaseButton != null)
        {
            EventDelegate.Add(uiItem.purchaseButton.onClick, uiItem.BuyAndUseItem);
        }
        if (uiItem.purchaseButton != uiItem.useButton)
        {
            uiItem.SetUseButtonState(false);
        }
    }
}
