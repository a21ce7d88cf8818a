/*
 * Builds one equipment item's static definition from a parsed JSON node and looks up upgrade
 * requirements from it. Init reads id, name, group and max level, maps the server type key to a
 * local item key, then reads levels "1" to maxLevel into EquipmentLevel records with their bonus
 * pairs. Init must run before GetRequiredQuantity, which indexes the Levels array.
 */
using System.Collections.Generic;
using System.Linq;

/// <summary>
/// Data for one upgrade level: time, silver, item count needed, and bonuses as (bonus key, value)
/// pairs in the order the JSON enumerates them.
/// </summary>
public class EquipmentLevel
{
	public int UpgradeTime;
	public int SilverCost;
	public int QuanityRequired;
	public List<KeyValuePair<int, float>> BonusesList;
}

public class EquipmentItemDefinition
{
	public int EquipmentId { get; private set; }

	public string Name { get; private set; }

	public string ItemType { get; private set; }

	public string ItemGroup { get; private set; }

	public EquipmentLevel[] Levels { get; private set; }

	public int MaxLevel { get; private set; }

	public EquipmentItemDefinition Init (SimpleJson.JSONNode equipmentItem)
	{
		EquipmentId = ConvertJson.ToInt32 (equipmentItem.GetValue ("id"));
		Name = ConvertJson.ToString (equipmentItem.GetValue ("name"));
		// First throws if no configuration entry has this server_key, so an unknown type fails the
		// whole Init.
		ItemType = HeroEquipmentState.EquipmentConfigurationSettings.First (x => x.server_key == ConvertJson.ToString (equipmentItem.GetValue ("type"))).Item_key;
		ItemGroup = ConvertJson.ToString (equipmentItem.GetValue ("group"));
		MaxLevel = ConvertJson.ToInt32 (equipmentItem.GetValue ("maxLevel"));

		object uncastedLevels;
		equipmentItem.TryGetValue ("levels", out uncastedLevels);

		List<EquipmentLevel> levelsList = new List<EquipmentLevel> ();

		// Level keys start at "1", so when every level exists Levels[0] holds level 1. A missing
		// key is skipped rather than stored as null, and later entries then shift down one slot.
		for (int i = 1; i <= MaxLevel; i++) {
			object uncastedLevel;
			(uncastedLevels as SimpleJson.JSONNode).TryGetValue (i.ToString (), out uncastedLevel);

			if (uncastedLevel != null) {
				var level = uncastedLevel as SimpleJson.JSONNode;
				var equipmentLvl = new EquipmentLevel ();
				equipmentLvl.UpgradeTime = ConvertJson.ToInt32 (level.GetValue ("time"));
				equipmentLvl.SilverCost = ConvertJson.ToInt32 (level.GetValue ("silver"));
				equipmentLvl.QuanityRequired = ConvertJson.ToInt32 (level.GetValue ("requirements"));

				object uncastedBonuses;
				level.TryGetValue ("bonuses", out uncastedBonuses);

				equipmentLvl.BonusesList = new List<KeyValuePair<int, float>> ();

				var bonusesEnumerator = (uncastedBonuses as SimpleJson.JSONNode).NodesWithKeys.GetEnumerator ();

				while (bonusesEnumerator.MoveNext ()) {
					equipmentLvl.BonusesList.Add (new KeyValuePair<int, float> (ConvertJson.ToInt32 (bonusesEnumerator.Current.Key), ConvertJson.ToFloat (bonusesEnumerator.Current.Value)));
				}

				levelsList.Add (equipmentLvl);
			}
		}

		Levels = levelsList.ToArray ();

		return this;
	}

	/******Calculator Functions***/
	public int GetRequiredQuantity (int currentLevel)
	{
		// Reads the requirement of the level after currentLevel, because of the 1-based keys
		// stored from index 0. With MaxLevel 5 and currentLevel 2, Levels[2] is level 3's
		// requirement. At or above MaxLevel it returns 0, which callers treat as "no upgrade".
		return MaxLevel > currentLevel ? Levels [currentLevel].QuanityRequired : 0;
	}
}
