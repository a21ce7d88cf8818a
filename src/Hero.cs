/*
 * Models the player's hero: level, experience, unspent skill points, status and a JSON object
 * mapping skill id strings to level strings. The JSON constructors fill whichever fields are
 * present and leave the rest at defaults. Skill points are spent either on the live tree in
 * SkillCurrentLevels, which decrements AvailableSkillPoints, or on a preset slot kept in
 * Game.Instance.HeroPresets, which decrements that slot's remaining count instead.
 * GetSkillCurrentLevel reads from the same two places depending on isPreset.
 */
using UnityEngine;
using System.Collections;
using SimpleJson;
using System.Collections.Generic;

public class Hero
{
    public enum HeroStatus
    {
        Resting,
        InMarch,
		Captured
    }

    /// <summary>
    /// Starts at level 0; HeroHandler treats level 0 as having no previous hero, so no level-up
    /// modal is shown when the first real hero arrives.
    /// </summary>
    public Hero()
    {
        CurrentLevelXP = 0;
        Level = 0;
        AvailableSkillPoints = 0;
    }

    public Hero(JSONNode json)
    {
        object jsonValue;

        if (json.TryGetValue("level", out jsonValue))
        {
            Level = ConvertJson.ToInt32(jsonValue);
        }

        if (json.TryGetValue("xp", out jsonValue))
        {
            CurrentLevelXP = ConvertJson.To_UInt64(jsonValue);
        }

        if (json.TryGetValue("sp", out jsonValue))
        {
            AvailableSkillPoints = ConvertJson.ToInt32(jsonValue);
        }

        if (json.TryGetValue("skills", out jsonValue))
        {
            SkillCurrentLevels = jsonValue as JSONNode;
        }

        // Without a status key Status keeps its default, Resting; any string other than resting or
        // captured maps to InMarch.
        if (json.TryGetValue("status", out jsonValue))
        {
            switch (ConvertJson.ToString(jsonValue))
            {
                case "resting":
                    {
                        Status = HeroStatus.Resting;
                        break;
                    }

			    case "captured":
				    {
					    Status = HeroStatus.Captured;
					    break;
				    }

                default:
                    {
                        Status = HeroStatus.InMarch;
                        break;
                    }
            }
        }

    }

    /// <summary>
    /// Same parsing as the single-argument constructor, except skill levels come from the second
    /// argument and any skills key in json is ignored.
    /// </summary>
    public Hero(JSONNode json, JSONNode currentLevelsForSkills)
    {
        SkillCurrentLevels = currentLevelsForSkills;

        object jsonValue;

        if (json.TryGetValue("level", out jsonValue))
        {
            Level = ConvertJson.ToInt32(jsonValue);
        }

        if (json.TryGetValue("xp", out jsonValue))
        {
            CurrentLevelXP = ConvertJson.To_UInt64(jsonValue);
        }

        if (json.TryGetValue("sp", out jsonValue))
        {
            AvailableSkillPoints = ConvertJson.ToInt32(jsonValue);
        }

        if (json.TryGetValue("status", out jsonValue))
        {
            switch (ConvertJson.ToString(jsonValue))
            {
                case "resting":
                    {
                        Status = HeroStatus.Resting;
                        break;
                    }

                case "captured":
                    {
                        Status = HeroStatus.Captured;
                        break;
                    }

                default:
                    {
                        Status = HeroStatus.InMarch;
                        break;
                    }
            }
        }
    }

    public int Level 
    {
        get;
        private set;
    }

    public ulong CurrentLevelXP 
    {
        get;
        private set;
    }

    public int AvailableSkillPoints
    {
        get;
        private set;
    }

    // Some skills can have more than 1 level.
    public JSONNode SkillCurrentLevels 
    {
        get;
        private set;
    }

    public HeroStatus Status 
    {
        get;
        private set;
    }

    // Count for the related skill current level.
    public void UpdateSkillPoints(int key, int val)
    {
        // Overwrites the level directly, stored as a string like the other entries;
        // AvailableSkillPoints is not touched.
        SkillCurrentLevels[key.ToString()] = val.ToString();
    }

    /// <summary>
    /// Total of all stored levels plus the unspent points. Example: levels {"3":"2","7":"1"} with 4
    /// available gives 2 + 1 + 4 = 7.
    /// </summary>
    public int GetAllSkillPoints()
    {
        IEnumerator<KeyValuePair<string, JSONNode>> enumerator = SkillCurrentLevels.NodesWithKeys.GetEnumerator();
        int totalSkillPoints = 0;

        while (enumerator.MoveNext())
        {
            totalSkillPoints += ConvertJson.ToInt32(enumerator.Current.Value);
        }

        totalSkillPoints += AvailableSkillPoints;

        return totalSkillPoints;
    }

    //Add new point and decreased available points
    public void AddPointToSkill(int skillId, int presetSlot = 0, bool isPreset=false)
    {
        // With isPreset the live tree and AvailableSkillPoints are left untouched; only the preset
        // slot changes.
        if (isPreset)
        {
            AddPresetPoint(skillId, presetSlot);
            return;
        }

        AddPoint(skillId);

    }

    void AddPoint(int skillId)
    {
        // A missing entry counts as level 0, so the first point stores "1"; an entry of "2"
        // becomes "3".
        int val = 1;

        object result;

        if(SkillCurrentLevels.TryGetValue(skillId.ToString(), out result))
        {
            val += ConvertJson.ToInt32(result);
        }

        SkillCurrentLevels[skillId.ToString()] = val.ToString();

        AvailableSkillPoints -= 1;
    }

    void AddPresetPoint(int skillId, int presetSlot)
    {
        int val = 1;
        var x = Game.Instance.HeroPresets.SkillsPresetDefinition.LocalSkillsPresets[presetSlot].Find(p => p.Key == skillId);
        // List.Find returns a default pair (0, 0) when nothing matches, so Key 0 means absent and
        // a skill id of 0 cannot be told apart from it.
        if (x.Key == 0)
        {
            Game.Instance.HeroPresets.SkillsPresetDefinition.LocalSkillsPresets[presetSlot]
                .Add(new KeyValuePair<int, int>(skillId, val));
        }
        else
        {
            // KeyValuePair is immutable, so the old pair is removed and a new one with the
            // incremented value is appended at the end of the list.
            val += x.Value;
            Game.Instance.HeroPresets.SkillsPresetDefinition.LocalSkillsPresets[presetSlot].Remove(x);
            Game.Instance.HeroPresets.SkillsPresetDefinition.LocalSkillsPresets[presetSlot]
                .Add(new KeyValuePair<int, int>(skillId, val));
        }

        Game.Instance.HeroPresets.SkillsPresetDefinition.RemainingSkillPoints[presetSlot] -= 1;
    }

    //Remove one level from a skill.
    public void RemovePointFromSkill(int skillId)
    {
        // A skill with no entry is treated as level 1 here, so removing from it stores "0"; a
        // stored "3" becomes "2". AvailableSkillPoints is not refunded.
        int val = 1;

        object result;
        if(SkillCurrentLevels.TryGetValue(skillId.ToString(), out result))
        {
            val = ConvertJson.ToInt32(result);
        }

        val -= 1;

        SkillCurrentLevels[skillId.ToString()] = val.ToString();
    }

    // Look for current skill level
    public int GetSkillCurrentLevel(int skillId, bool isPreset=false, int presetSlot=0)
    {
        // The local preset list for the slot takes precedence; the AvailableSkillsPresets entry is
        // consulted only when no local list exists for that slot.
        if (isPreset)
        {
            bool firstCheck = Game.Instance.HeroPresets.SkillsPresetDefinition.LocalSkillsPresets.ContainsKey(presetSlot);
            bool secondCheck = Game.Instance.HeroPresets.AvailableSkillsPresets.Exists(x => x.SlotId == presetSlot);
            
            if (firstCheck)
            {
                var availablePresetsSkills = Game.Instance.HeroPresets.SkillsPresetDefinition.LocalSkillsPresets[presetSlot];
                var x = availablePresetsSkills.Find(p => p.Key == skillId);
                if (x.Key != 0)
                {
                    if (x.Key == skillId)
                    {
                        return x.Value;
                    }
                }
            }
            else if(secondCheck)
            {
                var sp = Game.Instance.HeroPresets.AvailableSkillsPresets.Find(x => x.SlotId == (presetSlot)).AvailablePresetsSkills;
                var z = sp.Find(p => p.Key == skillId);
                if (z.Key != 0)
                {
                    if (z.Key == skillId)
                    {
                        return z.Value;
                    }
                }
            }
            else
            {
                // Creates an empty local list for the slot so later lookups take the first branch;
                // this call then falls through to return 0.
                Game.Instance.HeroPresets.SkillsPresetDefinition.LocalSkillsPresets
                .Add(presetSlot, new List<KeyValuePair<int, int>>());
                GetSkillCurrentLevel(skillId, isPreset, presetSlot);
            }
        }
        else
        {
            object result;
            // Live levels come from SkillCurrentLevels, stored as strings and converted here.
            if (SkillCurrentLevels.TryGetValue(skillId.ToString(), out result))
            {
                return ConvertJson.ToInt32(result);
            }
        }
        return 0; // Skill is not researched at all, it's current level is 0
    }

    public void SetAvailableSkillPoints(int nr)
    {
        AvailableSkillPoints = nr;
    }

    public void ResetHeroSkillTree()
    {
        // AvailableSkillPoints is left as is; SetAvailableSkillPoints is the way to change it.
        SkillCurrentLevels = new JSONClass();
    }
}
