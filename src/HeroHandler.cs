/*
 * Keeps the current Hero together with the level and skill tables it is measured against.
 * SetHeroLevelsDetails and SetHeroSkillsDetails must run before the lookup methods, which
 * otherwise dereference null tables. SetHero compares the incoming hero with the old one to detect
 * a level-up, shows the level-up modal with that level's rewards, then swaps the hero in and
 * raises the static heroUpdate event. Lookups fall back to fixed defaults when a level or skill
 * entry is missing.
 */
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using System;
using SimpleJson;

public class HeroHandler
{
    public static event Action heroUpdate;

    public HeroHandler()
    {
        // A level-0 placeholder, so the first SetHero call never shows the level-up modal.
        Hero = new Hero();
    }


    private JSONNode m_HeroLevelsDetails;
    private JSONNode m_HeroSkillsDetails;

    public Hero Hero
    {
        get;
        private set;
    }


    public int HeroMaxLevel
    {
        get;
        private set;
    }

    public HeroStamina Stamina;

    /// <summary>
    /// Sets the hero.
    /// </summary>
    /// <param name="hero">Hero.</param>
    public void SetHero(Hero hero)
    {
        // Check if hero is leveling up
        if (Hero != null && Hero.Level != 0 && Hero.Level < hero.Level && hero.AvailableSkillPoints > 0)
        {
            // Rewards come back as x = skill points and y = power, and the modal's Set takes them
            // in the order level, power, skill points, available points.
            Vector2 data = GetLevelUpRewards(hero.Level);
            GameManager.Instance.uiModals.heroLevelUpModal.Set(hero.Level, (int)data.y, (int)data.x, hero.AvailableSkillPoints);
            UIModal.Instance.Show(GameManager.Instance.uiModals.heroLevelUpModal.gameObject, 1.0f);
        }

        // Replaced only after the comparison above, which needs the old level.
        Hero = hero;

        if (null != heroUpdate)
        {
            heroUpdate();
        }
    }

    public void SetHeroLevelsDetails(JSONNode heroLevelsDetails)
    {
        m_HeroLevelsDetails = heroLevelsDetails;

        HeroMaxLevel = 0;

        // Keys are level numbers as strings and HeroMaxLevel ends up the largest, e.g. keys "1" to
        // "40" give 40, while an empty table gives 0. A key that is not an integer makes
        // Convert.ToInt32 throw.
        var setHeroLevelValues = (m_HeroLevelsDetails as JSONClass).NodesWithKeys.ToList();
        foreach (KeyValuePair<string, JSONNode> kvp in setHeroLevelValues)
        {
            int levelValue = Convert.ToInt32(kvp.Key);
            if (levelValue > HeroMaxLevel)
            {
                HeroMaxLevel = levelValue;
            }
        }
    }

    public void SetHeroSkillsDetails(JSONNode heroSkillsDetails)
    {
        m_HeroSkillsDetails = heroSkillsDetails;
    }

    //return hero default exp cap it depands on level 
    public ulong GetLevelExperienceCap(int level)
    {
        object jsonValue;
        if (m_HeroLevelsDetails.TryGetValue(level.ToString(), out jsonValue) && (jsonValue as JSONNode).TryGetValue("requiredXp", out jsonValue))
        {
            return ConvertJson.To_UInt64(jsonValue);
        }

        // Used when the level or its requiredXp is absent.
        return 10000; // Default fallback value
    }

    //@return hero level up rewards
    public Vector2 GetLevelUpRewards(int level)
    {
        object jsonValue;
        object rewardsValue;
        Vector2 rewards = new Vector2();
        // Either reward may be missing on its own; an absent one stays 0 in the returned vector.
        if (m_HeroLevelsDetails.TryGetValue(level.ToString(), out jsonValue) && (jsonValue as JSONNode).TryGetValue("rewards", out rewardsValue))
        {
            if ((rewardsValue as JSONNode).TryGetValue("sp", out jsonValue))
            {
                rewards.x = ConvertJson.ToInt32(jsonValue);
            }
            if ((rewardsValue as JSONNode).TryGetValue("power", out jsonValue))
            {
                rewards.y = ConvertJson.ToInt32(jsonValue);
            }
        }

        return rewards;
    }

    // return max level skill
    public int GetSkillMaxLevel(int skillId)
    {
        object jsonValue;
        if (m_HeroSkillsDetails.TryGetValue(skillId.ToString(), out jsonValue) && (jsonValue as JSONNode).TryGetValue("maxLevel", out jsonValue))
        {
            return ConvertJson.ToInt32(jsonValue);
        }

        // A skill without maxLevel is treated as single-level.
        return 1;
    }

    //returns the skilItems that this skill you should train before this one
    public List<Vector2> GetSkillUnlockedBy(int skillId)
    {
        object jsonValue;

        List<Vector2> itemsToOpen = new List<Vector2>();

        // Each unlockedBy entry maps a prerequisite skill id to the level it needs, e.g. {"5":"2"}
        // yields (5, 2). A missing or non-object value gives an empty list.
        if (m_HeroSkillsDetails.TryGetValue(skillId.ToString(), out jsonValue) && (jsonValue as JSONNode).TryGetValue("unlockedBy", out jsonValue))
        {

            JSONClass nodes = jsonValue as JSONClass;

            if (nodes == null)
            {
                return itemsToOpen;
            }

            IEnumerator<KeyValuePair<string, JSONNode>> enumerator = nodes.NodesWithKeys.GetEnumerator();

            string toRet = string.Empty;

            while (enumerator.MoveNext())
            {
                // KEY - skillItem
                // VALUE - SkillLevel to unlock this skill
                itemsToOpen.Add(new Vector2(ConvertJson.ToInt32(enumerator.Current.Key), ConvertJson.ToInt32(enumerator.Current.Value.Value)));
                toRet += " " + itemsToOpen[itemsToOpen.Count - 1].x + "/" + itemsToOpen[itemsToOpen.Count - 1].y;
            }
        }

        return itemsToOpen;
    }

    //get the Person related skill rewards for each available skillLevel
    public float GetSkillReward(int skillId, int level)
    {
        object jsonValue;

        // Walks skill, then levels, then the level key; any missing step returns 0.
        if (m_HeroSkillsDetails.TryGetValue(skillId.ToString(), out jsonValue) && (jsonValue as JSONNode).TryGetValue("levels", out jsonValue) && (jsonValue as JSONNode).TryGetValue(level.ToString(), out jsonValue))
        {
            return ConvertJson.ToFloat(jsonValue);
        }

        return 0;
    }
}
