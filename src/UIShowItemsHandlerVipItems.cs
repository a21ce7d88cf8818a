/// <summary>
/// Lists a tag's owned and store items for the VIP items window and fills its title, description
/// and VIP progress bar. InitAndGetTitle stores the tag in WindowData, and GetItems and
/// UpdateItemsStatus later read it to build the list and the localization keys.
/// </summary>
public class UIShowItemsHandlerVipItems : UIShowItemsHandler
{
	private uint itemsRequired;

	public UIShowItemsHandlerVipItems(UILabel titleLable)
		: base(titleLable)
	{
	}

	public override void GetItems()
	{
		WindowData.DisplayItems = Game.Instance.Items.GetMyAndStoreItems(WindowData.CurrentTag);
	}

	public override string InitAndGetTitle(uint itemsNeeded = 0u, Item item = null, string itemType = "")
	{
		WindowData.CurrentTag = itemType;
		// Title key is the tag plus "DialogTitle"; the description uses the same tag plus
		// "DialogDescription".
		return I2.Loc.ScriptLocalization.Get(itemType + "DialogTitle");
	}

	public override void UpdateItemsStatus(uint goldAmount = 0u)
	{
		titleLabel.text = I2.Loc.ScriptLocalization.Get(WindowData.CurrentTag + "DialogDescription", true, 50);
	}

	public override void ExecuteOnUpdateProgressBar()
	{
		uint points = Game.Instance.VipState.Points;
		// Zero when VIPLevels has no entry for the next level, which drops the " / needed" part of
		// the description. For example, 1200 points toward a 5000 requirement shows both numbers
		// around a slash.
		uint pointsNedeed = (Game.VIPLevels.ContainsKey(Game.Instance.VipState.Level + 1) ? Game.VIPLevels[Game.Instance.VipState.Level + 1].PointsNedeed : 0u);
		string title = I2.Loc.ScriptLocalization.VipDialogProgressBar.Replace("{LEVEL}", Game.Instance.VipState.Level + "");
		string description = Utils.FormatNumber(points) + ((pointsNedeed > 0) ? (" / " + Utils.FormatNumber(pointsNedeed)) : string.Empty);
		GameManager.Instance.uiScripts.uiShowItems.UpdateProgressBar(title, description, points, pointsNedeed);
	}
}
