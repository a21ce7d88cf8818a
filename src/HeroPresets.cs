/*
 * Collects a hero's presets in three lists: equipment, skills and march. Each Add method turns a
 * PresetDefinition into the matching typed preset and appends it. Nothing here removes entries or
 * checks for repeats, so adding the same slot twice leaves two entries. The local preset
 * dictionaries and the selected-equipment map are kept alongside for other code to fill and read.
 */
using UnityEngine;
using System.Collections.Generic;


public class HeroPresets
{
    public List<EquipmentPresetDefinition> AvailableEquipmentPresets = new List<EquipmentPresetDefinition>();

    public List<SkillsPresetDefinition> AvailableSkillsPresets = new List<SkillsPresetDefinition>();
    public List<MarchPresetDefinition> AvailableMarchPresets = new List<MarchPresetDefinition>();

    public EquipmentPresetDefinition EquipmentPresetDefinition = new EquipmentPresetDefinition();
    public SkillsPresetDefinition SkillsPresetDefinition = new SkillsPresetDefinition();

    /// <summary>
    /// Keyed by an int id. Each value is its own int-to-int map, and LocalEquipmentPresetsNames
    /// holds the names under the same keys.
    /// </summary>
    public Dictionary<int, Dictionary<int, int>> LocalEquipmentPresets = new Dictionary<int, Dictionary<int, int>>();
    public Dictionary<int, string> LocalEquipmentPresetsNames = new Dictionary<int, string>();

    public Dictionary<int, int> SelectedEquipment = new Dictionary<int, int>();

    /// <summary>
    /// Copies the slot, name and value map from the shared PresetDefinition type. AddSkillsPreset
    /// and AddMarchPreset below do the same for their own preset types.
    /// </summary>
    public void AddEquipmentPreset(PresetDefinition _def)
    {
        AvailableEquipmentPresets.Add(new EquipmentPresetDefinition().Init(_def.PresetSlot, _def.PresetName, _def.PresetsValues));
    }
    public void AddSkillsPreset(PresetDefinition _def)
    {
        AvailableSkillsPresets.Add(new SkillsPresetDefinition().Init(_def.PresetSlot, _def.PresetName, _def.PresetsValues));
    }
    public void AddMarchPreset(PresetDefinition _def)
    {
        AvailableMarchPresets.Add(new MarchPresetDefinition().Init(_def.PresetSlot, _def.PresetName, _def.PresetsValues));
    }

}
