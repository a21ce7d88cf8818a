/*
 * Data for one supply level, filled from JSON by SuppliesItemDefinition.Init.
 */
using System.Collections.Generic;

public class SuppliesLevel
{
	public int UpgradeTime;

	public int SilverCost;

	public int QuantityRequired;

	public int Duration;

	public List<KeyValuePair<int, float>> BonusesList;
}
