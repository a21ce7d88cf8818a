/*
 * Models a teleport item whose kind, beginner or advanced, comes from the "type" string in its
 * JSON. The kind then chooses the icon sprite and the localized title and description. The
 * display, buy and buy-and-use setups call the base setup first and then attach the
 * teleport-specific button handlers.
 */
using SimpleJson;

public class ItemTeleport : Item
{
    public enum Type
    {
        None,
        Beginner,
        Advanced
    }

    /// <summary>
    /// Stays None when "type" is missing or is any string other than "beginner" or "advanced". In
    /// that case the icon, title and description all come back empty.
    /// </summary>
    private Type m_TeleportType;
    public Type TeleportType { get { return m_TeleportType; } }

    public ItemTeleport(JSONNode itemObject)
    {
        ItemCategory = ItemsHandler.ItemCategory.Special;

        object valueObject;
        if (itemObject.TryGetValue("type", out valueObject))
        {
            string type = ConvertJson.ToString(valueObject);
            // The comparison is exact and case-sensitive, so "Beginner" would not match.
            if (type.Equals("beginner"))
            {
                m_TeleportType = Type.Beginner;
            }
            else if (type.Equals("advanced"))
            {
                m_TeleportType = Type.Advanced;
            }
        }
        // Each teleport item counts as a single unit whatever the JSON holds.
        Quantity = 1;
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
        if (m_TeleportType == Type.Beginner)
        {
            return "teleport_beginner";
        }
        else if (m_TeleportType == Type.Advanced)
        {
            return "teleport_advanced";
        }

        return string.Empty;
    }

    public override string GetTitle()
    {
        if (TeleportType == Type.Beginner)
        {
            return I2.Loc.ScriptLocalization.Get("BeginnerTeleport", true, 40);
        }
        else if (TeleportType == Type.Advanced)
        {
            return I2.Loc.ScriptLocalization.Get("AdvancedTeleport", true, 40);
        }
        return string.Empty;
    }

    public override string GetDescription()
    {
        if (TeleportType == Type.Beginner)
        {
            return I2.Loc.ScriptLocalization.Get("BeginnerTeleportDescription", true, 40);
        }
        else if (TeleportType == Type.Advanced)
        {
            return I2.Loc.ScriptLocalization.Get("AdvancedTeleportDescription", true, 40);
        }
        return string.Empty;
    }

    public override void SetItemForDisplay(UIItem uiItem, bool useButtonVisible = false)
    {
        // The caller's useButtonVisible flag is ignored; the base setup always gets false here.
        base.SetItemForDisplay(uiItem, false);

        uiItem.SetIconSize(92, 92);

        uiItem.SetInfoButtonState(true);

        if (uiItem.infoButton != null)
        {
            // The info button logs a metrics action naming the teleport kind before opening the
            // general teleport information modal. The modal text is the same for both kinds.
            EventDelegate.Add(uiItem.infoButton.onClick, delegate ()
            {
                MetricsManagerHandler.Log_ActionCityView("Teleport", m_TeleportType.ToString() + " Teleport Information Button");
                GameManager.Instance.ShowGeneralModal(I2.Loc.ScriptLocalization.TeleportInfo, string.Empty,I2.Loc.ScriptLocalization.TeleportInfoDescription);
            });
        }
    }

    public override void SetItemForBuy(UIItem uiItem)
    {
        base.SetItemForBuy(uiItem);

        if (uiItem.purchaseButton != null)
        {

            EventDelegate.Add(uiItem.purchaseButton.onClick, uiItem.BuyItem);
        }
        // In both purchase setups the use button is turned off after the purchase handler is
        // added.
        uiItem.SetUseButtonState(false);
    }

    public override void SetItemForBuyAndUse(UIItem uiItem)
    {
        base.SetItemForBuyAndUse(uiItem);

        if (uiItem.purchaseButton != null)
        {
            EventDelegate.Add(uiItem.purchaseButton.onClick, uiItem.BuyAndUseItem);
        }
        uiItem.SetUseButtonState(false);
    }
}
