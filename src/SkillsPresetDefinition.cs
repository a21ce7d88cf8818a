/*
 * Holds one skills preset for a slot: its name and the skill pairs it offers, plus maps keyed by
 * slot for remaining points and for locally edited skill pairs.
 */
using System.Collections.Generic;

public class SkillsPresetDefinition
{
	public int SlotId { get; set; }

	public string SlotName { get; set; }

	public List<KeyValuePair<int, int>> AvailablePresetsSkills = new List<KeyValuePair<int, int>>();

	public Dictionary<int, int> RemainingSkillPoints = new Dictionary<int, int>();

	public Dictionary<int, List<KeyValuePair<int, int>>> LocalSkillsPresets = new Dictionary<int, List<KeyValuePair<int, int>>>();

	public SkillsPresetDefinition Init(int slot, string name, Dictionary<int, int> presetValues)
	{
		SlotId = slot;
		SlotName = name;
		AvailablePresetsSkills = GetPresetSkills(presetValues);

		return this;
	}

	private List<KeyValuePair<int, int>> GetPresetSkills(Dictionary<int, int> presetValues)
	{
		// Appends each pair to the existing list rather than replacing it, so calling Init twice
		// on one object keeps both sets of pairs.
		foreach (var preset in presetValues)
		{
			AvailablePresetsSkills.Add(new KeyValuePair<int, int>(preset.Key, preset.Value));
		}

		return AvailablePresetsSkills;
	}
}
