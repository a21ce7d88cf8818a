using I2.Loc;
using SimpleJson;

/// <summary>
/// Item that refills the lord's stamina. It shows and uses like the lord xp item (title and description
/// "heroStaminaItemTitle"/"heroStaminaItemDescription" with {POINTS}), with its own icon and notice.
/// </summary>
public class ItemStamina : ItemLordXp
{
    public ItemStamina(JSONNode itemObject) : base(itemObject)
    {
    }

    public override string GetIconSpriteName()
    {
        return "stamina";
    }

    public override void AfterUseItem(Item item, uint amount, Response response)
    {
        UINotification.Instance.Show(ScriptLocalization.ConfirmationGetItemTitle, item.GetTitle(), "stamina");
    }
}
