/*
 * Reads per-research, per-level data from a JSON tree keyed first by the research type number as a
 * string, then by the level as a string. List getters return enumerators over the key/node pairs
 * of one sub-object: requirement resources, buildings or researches, rewards, or a wrapped bonus.
 * Number getters convert one field and return 0 when any key along the path is missing. The
 * Learning Center methods read the player's current level from Game.Instance.Researches and pass
 * it to getTotalBenefits, so their results follow the player's progress.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using SimpleJson;

public class ResearchRequirements {
    /// <summary>
    /// Root node; the lookups expect entries shaped like { "&lt;type&gt;": { "&lt;level&gt;": {
    /// "requirements": {...}, "rewards": {...}, "bonus", "totalBonus", "timeToComplete",
    /// "benefits", "totalBenefits" } } }.
    /// </summary>
    private JSONNode researchRequirements;

    public ResearchRequirements(JSONNode researchRequirements) {
        this.researchRequirements = researchRequirements;
    }

    /// <summary>
    /// Returns an enumerator over requirements.resources, or null when the type, level,
    /// "requirements" or "resources" key is missing, so callers must check for null before calling
    /// MoveNext.
    /// </summary>
    public IEnumerator<KeyValuePair<string, JSONNode>> getResourcesNeeded(int researchType, int level) {
        object type, levelData, resourcesNeeded;
        // The && chain stops at the first missing key; for type 3 and level 5 it looks up "3",
        // then "5", then "requirements".
        if (researchRequirements.TryGetValue(researchType.ToString(), out type) && 
                ((JSONNode)type).TryGetValue(level.ToString(), out levelData) &&
                ((JSONNode)levelData).TryGetValue("requirements", out resourcesNeeded)) {
            JSONNode needed = (JSONNode)resourcesNeeded;

            object resNeeded;
            if (needed.TryGetValue("resources", out resNeeded)) {
                JSONClass resources = (JSONClass)resNeeded;

                return ((JSONNode)resources).NodesWithKeys.GetEnumerator();
            }
        }

        return null;
    }

    /// <summary>
    /// Same lookup path as getResourcesNeeded, but reads the "buildings" object under requirements;
    /// returns null when any key is absent.
    /// </summary>
    public IEnumerator<KeyValuePair<string, JSONNode>> getBuildingsNeeded(int researchType, int level) {
        object type, levelData, resourcesNeeded;
        if (researchRequirements.TryGetValue(researchType.ToString(), out type) && 
                ((JSONNode)type).TryGetValue(level.ToString(), out levelData) &&
                ((JSONNode)levelData).TryGetValue("requirements", out resourcesNeeded)) {
            JSONNode needed = (JSONNode)resourcesNeeded;

            object resNeeded;
            if (needed.TryGetValue("buildings", out resNeeded)) {
                JSONClass resources = (JSONClass)resNeeded;

                return ((JSONNode)resources).NodesWithKeys.GetEnumerator();
            }
        }

        return null;
    }

    /// <summary>
    /// Same lookup path again, reading the "researches" object under requirements; returns null
    /// when any key is absent.
    /// </summary>
    public IEnumerator<KeyValuePair<string, JSONNode>> getResearchesNeeded(int researchType, int level) {
        object type, levelData, resourcesNeeded;
        if (researchRequirements.TryGetValue(researchType.ToString(), out type) && 
                ((JSONNode)type).TryGetValue(level.ToString(), out levelData) &&
                ((JSONNode)levelData).TryGetValue("requirements", out resourcesNeeded)) {
            JSONNode needed = (JSONNode)resourcesNeeded;

            object resNeeded;
            if (needed.TryGetValue("researches", out resNeeded)) {
                JSONClass resources = (JSONClass)resNeeded;

                return ((JSONNode)resources).NodesWithKeys.GetEnumerator();
            }
        }

        return null;
    }

    /// <summary>
    /// Rewards sit directly under the level node rather than under "requirements"; returns null
    /// when absent.
    /// </summary>
    public IEnumerator<KeyValuePair<string, JSONNode>> getRewards(int researchType, int level) {
        object type, levelData, resourcesNeeded;
        if (researchRequirements.TryGetValue(researchType.ToString(), out type) && 
                ((JSONNode)type).TryGetValue(level.ToString(), out levelData) &&
                ((JSONNode)levelData).TryGetValue("rewards", out resourcesNeeded)) {
            JSONClass resources = (JSONClass)resourcesNeeded;

            return resources.NodesWithKeys.GetEnumerator();
        }

        return null;
    }

    /// <summary>
    /// Unlike the other list getters, this one never returns null. It gives an empty enumerator
    /// when the data is missing, otherwise a single pair keyed by
    /// ResearchTypes.details[researchType] whose value is the stored bonus node.
    /// </summary>
    public IEnumerator<KeyValuePair<string, JSONNode>> getBonus(int researchType, int level) {
        List<KeyValuePair<string, JSONNode>> list = new List<KeyValuePair<string, JSONNode>>();
        object type, levelData, resourcesNeeded;
        if (researchRequirements.TryGetValue(researchType.ToString(), out type) && 
                ((JSONNode)type).TryGetValue(level.ToString(), out levelData) &&
                ((JSONNode)levelData).TryGetValue("bonus", out resourcesNeeded)) {
            list.Add(new KeyValuePair<string, JSONNode>(ResearchTypes.details[researchType], resourcesNeeded as JSONNode));
        }
        return list.GetEnumerator();
    }

    /// <summary>
    /// Returns the level's "totalBonus" as a float, or 0 when the type, level or field is missing.
    /// </summary>
    public float getTotalBonus(int researchType, int level) {
        object type, levelData, resourcesNeeded;
        if (researchRequirements.TryGetValue(researchType.ToString(), out type) && 
                ((JSONNode)type).TryGetValue(level.ToString(), out levelData) &&
                ((JSONNode)levelData).TryGetValue("totalBonus", out resourcesNeeded)) {
            return ConvertJson.ToFloat(resourcesNeeded);
        }

        return 0;
    }

    /// <summary>
    /// Returns "timeToComplete" as an int; a missing entry and a stored zero both come back as 0.
    /// </summary>
    public int getTimeNeeded(int researchType, int level) {
        object type, levelData, resourcesNeeded;
        if (researchRequirements.TryGetValue(researchType.ToString(), out type) && 
                ((JSONNode)type).TryGetValue(level.ToString(), out levelData) &&
                ((JSONNode)levelData).TryGetValue("timeToComplete", out resourcesNeeded)) {
            return ConvertJson.ToInt32(resourcesNeeded);
        }

        return 0;
    }

    #region basic functions

    //will return json type
    object GetAttribute(int researchType, int level, string name) {
        // General form of the lookups: returns the raw stored object for any attribute name, or
        // null when the type, level or name is missing.
        object type, levelData, resourcesNeeded;
        if (researchRequirements.TryGetValue(researchType.ToString(), out type) && 
                ((JSONNode)type).TryGetValue(level.ToString(), out levelData) &&
                ((JSONNode)levelData).TryGetValue(name, out resourcesNeeded)) {
            return resourcesNeeded;
        }

        return null;
    }

    /// <summary>
    /// Per-level "benefits" value as a float; 0 when missing.
    /// </summary>
    public float getBenefits(int researchType, int level) {
        object type, levelData, resourcesNeeded;
        if (researchRequirements.TryGetValue(researchType.ToString(), out type) && 
                ((JSONNode)type).TryGetValue(level.ToString(), out levelData) &&
                ((JSONNode)levelData).TryGetValue("benefits", out resourcesNeeded)) {
            return ConvertJson.ToFloat(resourcesNeeded);
        }

        return 0;
    }

    /// <summary>
    /// Cumulative "totalBenefits" for a level as a float; 0 when missing. The Learning Center
    /// methods below all build on this call.
    /// </summary>
    public float getTotalBenefits(int researchType, int level) {
        object type, levelData, resourcesNeeded;
        if (researchRequirements.TryGetValue(researchType.ToString(), out type) && 
                ((JSONNode)type).TryGetValue(level.ToString(), out levelData) &&
                ((JSONNode)levelData).TryGetValue("totalBenefits", out resourcesNeeded)) {
            return ConvertJson.ToFloat(resourcesNeeded);
        }

        return 0;
    }

    #endregion

    //legacy code but necessary. be sure to check new LearningCenter benefits should now be between 34-46 research types to get their totalBenefits
    #region Learning Center

    public int GetExtraVaultCapacity() {
        // Uses the player's current level, so if the data has no entry for that level (for example
        // level 0), the extra capacity is 0.
        Research vaultCapacityResearch = Game.Instance.Researches[(int)ResearchTypes.Type.VAULT_CAPACITY];
        return ConvertJson.ToInt32(getTotalBenefits((int)ResearchTypes.Type.VAULT_CAPACITY, vaultCapacityResearch.CurrentLevel));
    }

    public int GetExtraMarchSlot() {
        // Same pattern as vault capacity: the total benefits at the current march-capacity level,
        // converted to an int.
        Research marchCapacityResearch = Game.Instance.Researches[(int)ResearchTypes.Type.MARCH_CAPACITY];
        return ConvertJson.ToInt32(getTotalBenefits((int)ResearchTypes.Type.MARCH_CAPACITY, marchCapacityResearch.CurrentLevel));
    }

    public bool ExtraEquipmentSlotUnlocked() {
        Research extraEquipSlot = Game.Instance.Researches[(int)ResearchTypes.Type.EXTRA_EQUIPMENT_PRESETS];
        bool _result = false;

        // Converts the float total benefits at the current level to a bool through
        // ConvertJson.ToBoolean.
        _result = ConvertJson.ToBoolean(getTotalBenefits((int)ResearchTypes.Type.EXTRA_EQUIPMENT_PRESETS, extraEquipSlot.CurrentLevel));

        return _result;
    }

    public bool SuppliesSlotUnlocked(ResearchTypes.Type _research) {
        bool _result = false;

        Research extraSupplies = Game.Instance.Researches[(int)_research];
        // Ignores the JSON data entirely: any level above 0 counts as unlocked.
        _result = extraSupplies.CurrentLevel > 0;

        return _result;
    }

    public int GetUnlockedHeroPresets() {
        Research heroPreset = Game.Instance.Researches[(int)ResearchTypes.Type.HERO_PRESET_SET];
        int _result = 0;

        // Number of hero presets unlocked: the total benefits at the current level as an int, 0
        // when that level has no data.
        _result = ConvertJson.ToInt32(getTotalBenefits((int)ResearchTypes.Type.HERO_PRESET_SET, heroPreset.CurrentLevel));

        return _result;
    }

    public int GetUnlockedMarchPresets() {
        Research marchPreset = Game.Instance.Researches[(int)ResearchTypes.Type.MARCH_PRESET];
        int _result = 0;

        // Number of march presets unlocked, derived the same way as hero presets.
        _result = ConvertJson.ToInt32(getTotalBenefits((int)ResearchTypes.Type.MARCH_PRESET, marchPreset.CurrentLevel));

        return _result;
    }

    public uint GetAttackRallyCapacity() {
        uint _result = 0;

        Research attackRallyCapacityLevel = Game.Instance.Researches[(int)ResearchTypes.Type.ATTACK_RALLY_CAPACITY];
        // Attack rally capacity is the total benefits at the current level, converted to uint.
        _result = ConvertJson.ToUInt32(getTotalBenefits((int)ResearchTypes.Type.ATTACK_RALLY_CAPACITY, attackRallyCapacityLevel.CurrentLevel));

        return _result;
    }

    public uint GetWonderRallyCapacity() {
        uint _result = 0;

        Research wonderRallyCapacityLevel = Game.Instance.Researches[(int)ResearchTypes.Type.WONDER_RALLY_CAPACITY];
        // Wonder rally capacity is derived the same way as attack rally capacity, from its own
        // research type.
        _result = ConvertJson.ToUInt32(getTotalBenefits((int)ResearchTypes.Type.WONDER_RALLY_CAPACITY, wonderRallyCapacityLevel.CurrentLevel));

        return _result;
    }

    #endregion
}
