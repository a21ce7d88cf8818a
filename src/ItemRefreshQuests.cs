/// <summary>
/// Models an item that refreshes one quest list, chosen by the JSON "type" string and stored as a
/// Type value. The enum name is spliced into the sprite name and the localization keys. The public
/// ActionType, which a caller sets before SetItemForDisplay, decides whether display wires an info
/// modal or a use button. Buy wires the purchase button to UIItem.BuyItem, while buy-and-use routes
/// through BuyAndUse, which checks gold and then asks GameManager to buy and use one copy.
/// </summary>
public class ItemRefreshQuests : Item
{
    /// <summary>
    /// Stays None when the JSON has no type or an unrecognized one; the keys built below then
    /// contain "None".
    /// </summary>
    private Type m_QuestType = Type.None;
    public ActionButton ActionType = ActionButton.Info;

    public ItemRefreshQuests(SimpleJson.JSONNode itemObject)
    {
        this.ItemCategory = ItemsHandler.ItemCategory.Special;

        object value;

        if (itemObject.TryGetValue("amount", out value))
        {
            this.Quantity = ConvertJson.ToUInt32(value);
        }

        if (itemObject.TryGetValue("type", out value))
        {
            string refreshType = ConvertJson.ToString(value);

            // Matching is exact and case-sensitive, so "Daily" would leave the type at None.
            if (refreshType.Equals("daily"))
            {
                m_QuestType = Type.Daily;
            }
            else if (refreshType.Equals("alliance"))
            {
                m_QuestType = Type.Alliance;
            }
            else if (refreshType.Equals("vip"))
            {
                m_QuestType = Type.Vip;
            }
        }
    }

    public Type QuestType
    { 
        get
        {
            return m_QuestType;
        }
    }

    public override string GetIconSpriteName()
    {
        // Uses the enum name as is, e.g. Type.Daily gives "refresh_Daily".
        return "refresh_" + m_QuestType.ToString();
    }

    public override string GetTitle()
    {
        // Builds the key from the enum name, e.g. Type.Vip looks up "RefreshVipMissionsItemTitle".
        string title = I2.Loc.ScriptLocalization.Get("Refresh" + m_QuestType.ToString() + "MissionsItemTitle");

        return title;
    }

    public override string GetDescription()
    {
        string description = I2.Loc.ScriptLocalization.Get("Refresh" + m_QuestType.ToString() + "MissionsItemDescription");

        return description;
    }

    public override void SetItemForDisplay(UIItem uiItem, bool useButtonVisible = false)
    {
        base.SetItemForDisplay(uiItem, false);

        uiItem.SetIconSize(92, 92);

        // ActionButton.BuyAndUse has no case here, so in that mode neither the info button nor the
        // use button gets a handler.
        switch (ActionType)
        {
            case ActionButton.Info:
                uiItem.SetInfoButtonState(true);
                if (uiItem.infoButton != null)
                {
                    EventDelegate.Add(uiItem.infoButton.onClick, delegate ()
                    {
                        GameManager.Instance.ShowGeneralModal(I2.Loc.ScriptLocalization.Get("Refresh" + m_QuestType.ToString() + "MissionsItemTitle"), string.Empty, I2.Loc.ScriptLocalization.Get("Refresh" + m_QuestType.ToString() + "MissionsItemDescription"), true);
                    });
                }
                break;

            case ActionButton.Use:
                uiItem.SetUseButtonState(true);
                if (uiItem.useButton != null)
                {
                    EventDelegate.Add(uiItem.useButton.onClick, delegate ()
                    {
                        // Closes the current window before asking GameManager to use a single
                        // copy.
                        UIWindow.GoBack();

                        GameManager.Instance.UseItem(this, 1);
                    });
                }
                break;
        }


    }

    public override void SetItemForBuy(UIItem uiItem)
    {
        base.SetItemForBuy(uiItem);

        uiItem.SetUseButtonState(false);
        uiItem.SetBuyButtonState(true);
        if (uiItem.purchaseButton != null)
        {
            EventDelegate.Add(uiItem.purchaseButton.onClick, new EventDelegate.Callback(uiItem.BuyItem));
        }
    }

    public override void SetItemForBuyAndUse(UIItem uiItem)
    {
        base.SetItemForBuyAndUse(uiItem);
        uiItem.purchaseButton.onClick.Clear();
        if (uiItem.purchaseButton != null)
        {
            EventDelegate.Add(uiItem.purchaseButton.onClick, delegate ()
            {
                // The purchase click goes to BuyAndUse instead of UIItem.BuyAndUseItem, so the
                // gold check and window handling below apply.
                BuyAndUse();
            });
        }
    }

    private void BuyAndUse()
    {
        SoundManager.Instance.PlayTapSound();

        // When gold is short, the method returns with the window still open; only an affordable
        // purchase closes it and buys and uses one copy.
        if (!GameManager.Instance.CheckIfEnoughGoldAvailable(GoldCost))
        {
            return;
        }

        UIWindow.GoBack();

        GameManager.Instance.BuyAndUseItem(this, 1);
    }

    public enum ActionButton
    {
        Info = 0,
        Use = 1,
        BuyAndUse = 2
    }

    public enum Type
    {
        None,
        Daily,
        Alliance,
        Vip
    }
}
