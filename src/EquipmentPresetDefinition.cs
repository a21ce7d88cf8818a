/*
 * Holds one equipment preset: a slot number, a display name and a map of int keys to int values,
 * all filled in by Init.
 */
using UnityEngine;
using System.Collections.Generic;

public class EquipmentPresetDefinition
{
    public int SlotId { get; set; }
    public string SlotName { get; set; }
    public Dictionary<int, int> PresetValues { get; set; }

    public EquipmentPresetDefinition Init(int slot, string name, Dictionary<int, int> presetValues)
    {
        PresetValues = new Dictionary<int, int>();

        SlotId = slot;
        SlotName = name;
        // The caller's dictionary is stored by reference, so later changes to it show through this
        // preset. Init returns this so it can be chained after construction.
        PresetValues = presetValues;
        return this;
    }
}
