/*
 * Fills in the castle's resource summary panels each time the object is enabled, reading the
 * current figures from Game.Instance for food, silver, wood, iron and stone. Each resource has its
 * own grid item, and within it labels are found by child name ("Overal Income", "You Own", "City
 * Capacity") and given a localized caption followed by a formatted number. Only food also gets an
 * "Upkeep" label. Because the work is done in OnEnable, the numbers are a snapshot taken when the
 * panel opens and are not refreshed while it stays open.
 */
using UnityEngine;

public class UICastle : MonoBehaviour
{
	/// <summary>
	/// Each grid item is the parent under which Utils.GetTransform looks up the labels by child
	/// name, so the prefab's child names must match the strings used in OnEnable exactly, including
	/// the spelling "Overal Income".
	/// </summary>
	public GameObject foodGridItem;
	public GameObject silverGridItem;
	public GameObject woodGridItem;
	public GameObject ironGridItem;
	public GameObject stoneGridItem;
	public GameObject combatGridItem;

	/// <summary>
	/// Runs on every enable, so reopening the panel shows fresh values; it never subscribes to
	/// resource changes, so values can go stale while the panel is shown.
	/// </summary>
	public void OnEnable()
	{
		Transform food = foodGridItem.transform;

		// Income, upkeep and capacity are cast to long before formatting, while Amount is passed
		// to Utils.FormatNumber as it is.
		Utils.GetTransform("Overal Income", food).GetComponent<UILabel>().text = I2.Loc.ScriptLocalization.OverallHourlyIncome + ": " + Utils.FormatNumber((long)Game.Instance.getResource(ResourcesTypes.FOOD).OverallHourlyIncome);
		// The bracketed hex code is an NGUI inline color tag, so the upkeep number is tinted
		// differently from the caption text before it.
		Utils.GetTransform("Upkeep", food).GetComponent<UILabel>().text = I2.Loc.ScriptLocalization.TotalHourlyUpkeep + ": [D8004CFF] " + Utils.FormatNumber((long)Game.Instance.getResource(ResourcesTypes.FOOD).Upkeep);
		Utils.GetTransform("You Own", food).GetComponent<UILabel>().text = I2.Loc.ScriptLocalization.OwnItems + ": " + Utils.FormatNumber(Game.Instance.getResource(ResourcesTypes.FOOD).Amount);
		Utils.GetTransform("City Capacity", food).GetComponent<UILabel>().text = I2.Loc.ScriptLocalization.CityFoodCapacity + ": " + Utils.FormatNumber((long)Game.Instance.getResource(ResourcesTypes.FOOD).Capacity);

		// Silver, wood, iron and stone follow the food pattern but have no "Upkeep" label, so
		// their grid items need only the three other named children.
		Transform silver = silverGridItem.transform;

		Utils.GetTransform("Overal Income", silver).GetComponent<UILabel>().text = I2.Loc.ScriptLocalization.OverallHourlyIncome + ": " + Utils.FormatNumber((long)Game.Instance.getResource(ResourcesTypes.SILVER).OverallHourlyIncome);
		Utils.GetTransform("You Own", silver).GetComponent<UILabel>().text = I2.Loc.ScriptLocalization.OwnItems + ": " + Utils.FormatNumber(Game.Instance.getResource(ResourcesTypes.SILVER).Amount);
		Utils.GetTransform("City Capacity", silver).GetComponent<UILabel>().text = I2.Loc.ScriptLocalization.CitySilverCapacity + ": " + Utils.FormatNumber((long)Game.Instance.getResource(ResourcesTypes.SILVER).Capacity);

		Transform wood = woodGridItem.transform;

		Utils.GetTransform("Overal Income", wood).GetComponent<UILabel>().text = I2.Loc.ScriptLocalization.OverallHourlyIncome + ": " + Utils.FormatNumber((long)Game.Instance.getResource(ResourcesTypes.WOOD).OverallHourlyIncome);
		Utils.GetTransform("You Own", wood).GetComponent<UILabel>().text = I2.Loc.ScriptLocalization.OwnItems + ": " + Utils.FormatNumber(Game.Instance.getResource(ResourcesTypes.WOOD).Amount);
		Utils.GetTransform("City Capacity", wood).GetComponent<UILabel>().text = I2.Loc.ScriptLocalization.CityWoodCapacity + ": " + Utils.FormatNumber((long)Game.Instance.getResource(ResourcesTypes.WOOD).Capacity);

		Transform iron = ironGridItem.transform;

		Utils.GetTransform("Overal Income", iron).GetComponent<UILabel>().text = I2.Loc.ScriptLocalization.OverallHourlyIncome + ": " + Utils.FormatNumber((long)Game.Instance.getResource(ResourcesTypes.IRON).OverallHourlyIncome);
		Utils.GetTransform("You Own", iron).GetComponent<UILabel>().text = I2.Loc.ScriptLocalization.OwnItems + ": " + Utils.FormatNumber(Game.Instance.getResource(ResourcesTypes.IRON).Amount);
		// Iron's capacity caption uses the CityOreCapacity localization key rather than one named
		// after iron.
		Utils.GetTransform("City Capacity", iron).GetComponent<UILabel>().text = I2.Loc.ScriptLocalization.CityOreCapacity + ": " + Utils.FormatNumber((long)Game.Instance.getResource(ResourcesTypes.IRON).Capacity);

		Transform stone = stoneGridItem.transform;

		Utils.GetTransform("Overal Income", stone).GetComponent<UILabel>().text = I2.Loc.ScriptLocalization.OverallHourlyIncome + ": " + Utils.FormatNumber((long)Game.Instance.getResource(ResourcesTypes.STONE).OverallHourlyIncome);
		Utils.GetTransform("You Own", stone).GetComponent<UILabel>().text = I2.Loc.ScriptLocalization.OwnItems + ": " + Utils.FormatNumber(Game.Instance.getResource(ResourcesTypes.STONE).Amount);
		Utils.GetTransform("City Capacity", stone).GetComponent<UILabel>().text = I2.Loc.ScriptLocalization.CityStoneCapacity + ": " + Utils.FormatNumber((long)Game.Instance.getResource(ResourcesTypes.STONE).Capacity);
	}
}
