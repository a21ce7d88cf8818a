/*
 * Parses one supply type from a JSON node into an id, name, duration, maximum level and a table of
 * levels. It also answers upgrade-quantity and duration questions by level index. Levels keeps
 * only the levels found in the JSON, in ascending order, so index n is level n+1 only when none
 * are missing.
 */
using System.Collections.Generic;
using SimpleJson;

public class SuppliesItemDefinition
{
	public int SuppliesId { get; private set; }

	public string Name { get; private set; }

	public int MaxLevel { get; private set; }

	public int Duration { get; private set; }

	public SuppliesLevel[] Levels { get; private set; }

	public SuppliesItemDefinition Init(JSONNode _suppliesItem)
	{
		this.SuppliesId = ConvertJson.ToInt32(_suppliesItem.GetValue("id"));
		this.Name = ConvertJson.ToString(_suppliesItem.GetValue("name"));
		this.Duration = ConvertJson.ToInt32(_suppliesItem.GetValue("duration"));
		this.MaxLevel = ConvertJson.ToInt32(_suppliesItem.GetValue("maxLevel"));
		object levels;
		_suppliesItem.TryGetValue("levels", out levels);
		List<SuppliesLevel> list = new List<SuppliesLevel>();
		// Level keys are the strings "1" through MaxLevel. A missing key is skipped, which shifts
		// the later levels to lower indices.
		for (int i = 1; i <= this.MaxLevel; i++)
		{
			object levelData;
			(levels as JSONNode).TryGetValue(i.ToString(), out levelData);
			if (levelData != null)
			{
				JSONNode jsonnode = levelData as JSONNode;
				SuppliesLevel suppliesLevel = new SuppliesLevel();
				suppliesLevel.UpgradeTime = ConvertJson.ToInt32(jsonnode.GetValue("time"));
				suppliesLevel.SilverCost = ConvertJson.ToInt32(jsonnode.GetValue("silver"));
				suppliesLevel.QuantityRequired = ConvertJson.ToInt32(jsonnode.GetValue("requirements"));
				suppliesLevel.Duration = ConvertJson.ToInt32(jsonnode.GetValue("duration"));
				object bonuses;
				jsonnode.TryGetValue("bonuses", out bonuses);
				suppliesLevel.BonusesList = new List<KeyValuePair<int, float>>();
				// Each bonus key is parsed as an integer bonus type, and its value as a float.
				foreach (KeyValuePair<string, JSONNode> keyValuePair in (bonuses as JSONNode).NodesWithKeys)
				{
					suppliesLevel.BonusesList.Add(new KeyValuePair<int, float>(ConvertJson.ToInt32(keyValuePair.Key), ConvertJson.ToFloat(keyValuePair.Value)));
				}
				list.Add(suppliesLevel);
			}
		}
		this.Levels = list.ToArray();
		return this;
	}

	public int GetRequiredQuantity(int _currentLevel)
	{
		// Index _currentLevel is the next level, so level 1 reads Levels[1], which is level 2's
		// requirement. At or above MaxLevel it returns 0, and callers read 0 as "no upgrade".
		return (this.MaxLevel <= _currentLevel) ? 0 : this.Levels[_currentLevel].QuantityRequired;
	}

	public float GetOriginalTimeForLevel(int _level)
	{
		// _level is a 0-based index, so callers pass CurrentLevel - 1.
		return (float)this.Levels[_level].Duration;
	}

	public float GetRealTimeForLevel(int _level)
	{
		// The base duration is scaled by one plus the active-time bonus; for example, 3600 with a
		// bonus of 0.25 gives 4500.
		return this.GetOriginalTimeForLevel(_level) + this.GetOriginalTimeForLevel(_level) * Game.Instance.Bonuses.GetSuppliesActiveTimeBonus();
	}

	public override string ToString()
	{
		return string.Format("[SuppliesItemDefinition: SuppliesId={0}, Name={1}, MaxLevel={2}, Duration={3}, Levels={4}]", new object[]
		{
			this.SuppliesId,
			this.Name,
			this.MaxLevel,
			this.Duration,
			this.Levels
		});
	}
}
