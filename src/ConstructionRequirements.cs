/*
 * Answers questions about buildings from one JSON tree of construction data. The tree is keyed
 * first by building type as a decimal string, then by a "levels" object keyed by level number as a
 * string, and each level node holds fields such as "resources", "buildings", "rewards", "bonuses",
 * "time", "production", "capacity" and "requirements". Every lookup walks that path with a chain
 * of TryGetValue calls joined by &&, so the first missing key stops the walk and the method
 * returns its own fallback (null, 0, false or -1). GetAttribute exposes the same walk for any
 * field name, and the fixed-type getters near the end build on it.
 */
using SimpleJson;
using System.Collections.Generic;

public class ConstructionRequirements
{
    /// <summary>
    /// Root of the construction data, indexed by building type and then by level; it is set once in
    /// the constructor and only read by the methods below.
    /// </summary>
    private JSONNode constructionRequirements;

    public ConstructionRequirements(JSONNode constructionRequirements)
    {
        this.constructionRequirements = constructionRequirements;
    }

    /// <summary>
    /// Walks type, then "levels", then level, then "resources", and returns an enumerator over that
    /// object's key/value pairs. Example: buildingType 3, level 5 reads
    /// root["3"]["levels"]["5"]["resources"]. When any step is missing it returns null rather than
    /// an empty enumerator, so callers must check for null before calling MoveNext.
    /// </summary>
    public IEnumerator<KeyValuePair<string, JSONNode>> getResourcesNeeded(int buildingType ,int level)
    {
        object resources;
        object buildingTypeData;
        // The one variable buildingTypeData is reused as the out target at every hop, so after the
        // third TryGetValue it holds the level node, not the building-type node.
        if (constructionRequirements.TryGetValue(buildingType.ToString(),out buildingTypeData)&&(buildingTypeData as JSONNode).TryGetValue("levels", out buildingTypeData) && (buildingTypeData as JSONNode).TryGetValue(level.ToString(), out buildingTypeData) && (buildingTypeData as JSONNode).TryGetValue("resources", out resources))
        {
            // The direct cast requires "resources" to be a JSON object; a node of another kind
            // throws InvalidCastException here instead of falling back to null.
            JSONClass resourcesOBJ = (JSONClass)resources;
           return resourcesOBJ.NodesWithKeys.GetEnumerator();
        }
        else
        {
            return null;
        }
    }

    /// <summary>
    /// Same walk as getResourcesNeeded, but it ends at the level's "buildings" object and yields
    /// that object's entries, or null when any key is missing.
    /// </summary>
    public IEnumerator<KeyValuePair<string, JSONNode>> getBuildingsNeeded(int buildingType, int level)
    {
        object buildings;
        object buildingTypeData;
        if (constructionRequirements.TryGetValue(buildingType.ToString(), out buildingTypeData)&&(buildingTypeData as JSONNode).TryGetValue("levels", out buildingTypeData) && (buildingTypeData as JSONNode).TryGetValue(level.ToString(), out buildingTypeData) && (buildingTypeData as JSONNode).TryGetValue("buildings", out buildings))
        {
            JSONClass buildingsOBJ = (JSONClass)buildings;
            return buildingsOBJ.NodesWithKeys.GetEnumerator();
        }
        else
        {
            return null;
        }
    }

    /// <summary>
    /// Reads "canDemolish" directly under the building-type node, not under a level, so the flag
    /// covers every level of the type; a missing type or flag yields false.
    /// </summary>
    public bool CanDemolish(int buildingType)
    {
        object demolish;
        if (constructionRequirements.TryGetValue(buildingType.ToString(), out demolish)&&(demolish as JSONNode).TryGetValue("canDemolish",out demolish))
        {
            return ConvertJson.ToBoolean(demolish);
        }
        else
        {
            return false;
        }
    }

    /// <summary>
    /// Same shape as CanDemolish, reading the "canBuildMoreThanOne" flag; an unknown building type
    /// or a missing flag reports false.
    /// </summary>
    public bool CanBuildMultiple(int buildingType)
    {
        object canBuildMoreThanOne;
        if (constructionRequirements.TryGetValue(buildingType.ToString(), out canBuildMoreThanOne) && (canBuildMoreThanOne as JSONNode).TryGetValue("canBuildMoreThanOne", out canBuildMoreThanOne))
        {
            return ConvertJson.ToBoolean(canBuildMoreThanOne);
        }
        else
        {
            return false;
        }
    }

    /// <summary>
    /// Same walk ending at the level's "rewards" object; null when any key is missing.
    /// </summary>
    public IEnumerator<KeyValuePair<string, JSONNode>> getRewards(int buildingType, int level)
    {
        object rewards;
        object buildingTypeData;
        if (constructionRequirements.TryGetValue(buildingType.ToString(), out buildingTypeData) && (buildingTypeData as JSONNode).TryGetValue("levels", out buildingTypeData) && (buildingTypeData as JSONNode).TryGetValue(level.ToString(), out buildingTypeData) && (buildingTypeData as JSONNode).TryGetValue("rewards", out rewards))
        {
            JSONClass rewardsOBJ = (JSONClass)rewards;
            return rewardsOBJ.NodesWithKeys.GetEnumerator();
        }
        else
        {
            return null;
        }
    }

    /// <summary>
    /// Returns the level's "time" value as an int, or 0 when the path is missing, which callers
    /// cannot tell apart from a stored time of 0.
    /// </summary>
    public int getTimeNeeded(int buildingType, int level)
    {
        object time;
        object buildingTypeData;
        if (constructionRequirements.TryGetValue(buildingType.ToString(), out buildingTypeData) && (buildingTypeData as JSONNode).TryGetValue("levels", out buildingTypeData) && (buildingTypeData as JSONNode).TryGetValue(level.ToString(), out buildingTypeData) && (buildingTypeData as JSONNode).TryGetValue("time", out time))
        {
            return ConvertJson.ToInt32(time);
        }
        else
        {
            return 0;
        }
    }

    /// <summary>
    /// Same walk ending at the level's "bonuses" object; GetBonusesValue and GetTotalBonusesValue
    /// read single keys from this same object.
    /// </summary>
    public IEnumerator<KeyValuePair<string, JSONNode>> getBonuses(int buildingType, int level)
    {
        object bonuses;
        object buildingTypeData;
        if (constructionRequirements.TryGetValue(buildingType.ToString(), out buildingTypeData) && (buildingTypeData as JSONNode).TryGetValue("levels", out buildingTypeData) && (buildingTypeData as JSONNode).TryGetValue(level.ToString(), out buildingTypeData) && (buildingTypeData as JSONNode).TryGetValue("bonuses", out bonuses))
        {
            JSONClass bonusesOBJ = (JSONClass)bonuses;
            return bonusesOBJ.NodesWithKeys.GetEnumerator();
        }
        else
        {
            return null;
        }
    }

    /// <summary>
    /// Goes one step deeper than the other lookups: level, then "requirements", then "items".
    /// Because of the as-cast, an "items" value that is not a JSONArray also returns null.
    /// </summary>
    public JSONArray GetItems(int buildingType, int level)
    {
        object Reqs;
        object buildingTypeData;
        object Items;
        if (constructionRequirements.TryGetValue(buildingType.ToString(), out buildingTypeData) && (buildingTypeData as JSONNode).TryGetValue("levels", out buildingTypeData) && (buildingTypeData as JSONNode).TryGetValue(level.ToString(), out buildingTypeData) && (buildingTypeData as JSONNode).TryGetValue("requirements", out Reqs) &&
            (Reqs as JSONNode).TryGetValue("items", out Items))
        {
            return Items as JSONArray;
        }
        return null;
    }

    // get benefits from production centers
    public uint getBuildingIncome(int buildingType, int level)
    {
        // Reads the level's "production" field as an unsigned number; 0 when the path is missing.
        object value;
        object buildingTypeData;
        if (constructionRequirements.TryGetValue(buildingType.ToString(), out buildingTypeData) && (buildingTypeData as JSONNode).TryGetValue("levels", out buildingTypeData) && (buildingTypeData as JSONNode).TryGetValue(level.ToString(), out buildingTypeData) && (buildingTypeData as JSONNode).TryGetValue("production", out value))
        {
            return ConvertJson.ToUInt32(value);
        }
        else
        {
            return 0;
        }
    }
    //get benefits from vaults and silo
    public uint GetCapacity(int buildingType, int level)
    {
        // Reads "capacity" as one number. GetVaultCapacity reads the same field as an object keyed
        // by resource type, so which method fits depends on how that building type's data is
        // shaped.
        object value;
        object buildingTypeData;
        if (constructionRequirements.TryGetValue(buildingType.ToString(), out buildingTypeData) && (buildingTypeData as JSONNode).TryGetValue("levels", out buildingTypeData) && (buildingTypeData as JSONNode).TryGetValue(level.ToString(), out buildingTypeData) && (buildingTypeData as JSONNode).TryGetValue("capacity", out value))
        {
            return ConvertJson.ToUInt32(value);
        }
        else
        {
            return 0;
        }
    }

    /// <summary>
    /// Generic form of the level walk: returns the raw object stored under name at
    /// root[type]["levels"][level], or null when any key is missing. The typed getters below
    /// convert its result, so they follow the same path rules.
    /// </summary>
    public object GetAttribute(int buildingType, int level, string name)
    {
        object value;
        object buildingTypeData;
        if (constructionRequirements.TryGetValue(buildingType.ToString(), out buildingTypeData) && (buildingTypeData as JSONNode).TryGetValue("levels", out buildingTypeData) && (buildingTypeData as JSONNode).TryGetValue(level.ToString(), out buildingTypeData) && (buildingTypeData as JSONNode).TryGetValue(name, out value))
        {
            return value;
        }
        else
        {
            return null;
        }
    }


    /// <summary>
    /// Uses no JSON data: levels 0, 2, 4 … 20 return -1 and every other level returns 1. Example:
    /// level 4 gives -1 and level 7 gives 1, while level 22 gives 1 because it fails the &lt; 21
    /// test even though it is even.
    /// </summary>
    public int GetWatchTowerAbilities(int level)
    {
        if (level % 2 == 0 && level < 21)
        {
            return -1;
        }
        return 1;
    }

    /// <summary>
    /// Reads "marchCapacity" for building type 1 at the given level; the next two getters read
    /// other fields from the same type.
    /// </summary>
    public uint GetMarchSize(int level)
    {
        return ConvertJson.ToUInt32(GetAttribute(1, level, "marchCapacity"));
    }

    public uint GetMaxAllianceHelp(int level)
    {
        return ConvertJson.ToUInt32(GetAttribute(1, level, "maxAllianceHelp"));
    }

    public int GetActiveMarchesCapacity(int level)
    {
        return ConvertJson.ToInt32(GetAttribute(1, level, "activeMarchesCapacity"));
    }
    /// <summary>
    /// This getter and the next two read fields of building type 14; GetKingTax converts its value
    /// to float rather than uint.
    /// </summary>
    public uint GetResourceHelpCapacity(int level)
    {
        return ConvertJson.ToUInt32(GetAttribute(14, level, "totalResourceHelpCapacity"));
    }
    public uint GetTradeTax(int level)
    {
        return ConvertJson.ToUInt32(GetAttribute(14, level, "totalTax"));
    }
    public float GetKingTax(int level)
    {
        return ConvertJson.ToFloat(GetAttribute(14, level, "kingTax"));
    }

    public uint GetTotalPower(int buildingType, int level)
    {
        return ConvertJson.ToUInt32(GetAttribute(buildingType, level, "totalPower"));
    }

    /// <summary>
    /// The byte level widens implicitly to int for GetAttribute, so the byte-based getters cannot
    /// ask for levels above 255.
    /// </summary>
    public uint GetEmbassyReinforceCapacity(byte level)
    {
        return ConvertJson.ToUInt32(GetAttribute(16, level, "totalReinforceCapacity"));
    }

    public uint GetTotalCollectionLimit(byte level)
    {
        return ConvertJson.ToUInt32(GetAttribute(15, level, "totalCollectionLimit"));
    }

    /// <summary>
    /// Unlike the other fixed-type getters, this one checks for a missing attribute. When building
    /// type 13 has no "totalScout" at that level, the cost falls back to 1000.
    /// </summary>
    public uint GetScoutCost(byte level)
    {
        object scoutCostObj = GetAttribute(13, level, "totalScout");
        return scoutCostObj == null ? 1000 : ConvertJson.ToUInt32(scoutCostObj);
    }

    public uint GetHallOfWarRallyCapacity(byte level)
    {
        return ConvertJson.ToUInt32(GetAttribute(17, level, "totalRallyCapacity"));
    }

    /// <summary>
    /// Always reads building type 4, whatever resource type is asked for, and its "capacity" at
    /// that level must be an object keyed by resource type. The stored value is added to
    /// GetExtraVaultCapacity from the research data. Example: capacity {"1": 5000} with an extra of
    /// 500 gives 5500 for resourceType 1. Any missing key, including a resource type that is not
    /// listed, yields 0 without adding the research extra.
    /// </summary>
    public int GetVaultCapacity(int resourceType,int level)
    {
        object value;
        object buildingTypeData;
        if (constructionRequirements.TryGetValue(4.ToString(), out buildingTypeData) && (buildingTypeData as JSONNode).TryGetValue("levels", out buildingTypeData) && (buildingTypeData as JSONNode).TryGetValue(level.ToString(), out buildingTypeData) && (buildingTypeData as JSONNode).TryGetValue("capacity", out value))
        {
            JSONClass valueObj = (JSONClass)value;
            if (valueObj.ContainsKey(resourceType.ToString()))
            {
                return ConvertJson.ToInt32(valueObj[resourceType.ToString()]) + Game.Instance.Requirements.ResearchRequirements.GetExtraVaultCapacity();
            }
        }
        return 0;
    }

    /// <summary>
    /// Returns the named entry of the level's "bonuses" object as an int, or -1 when the type,
    /// level or bonuses object is missing. A key that is absent from an existing bonuses object is
    /// not checked here; its indexer result goes straight to ConvertJson.ToInt32.
    /// </summary>
    public int GetBonusesValue(string key, byte level, int buildingType)
    {
        object bonuses;
        object buildingTypeData;
        if (constructionRequirements.TryGetValue(buildingType.ToString(), out buildingTypeData) && (buildingTypeData as JSONNode).TryGetValue("levels", out buildingTypeData) && (buildingTypeData as JSONNode).TryGetValue(level.ToString(), out buildingTypeData) && (buildingTypeData as JSONNode).TryGetValue("bonuses", out bonuses))
        {
            JSONClass bonusesOBJ = (JSONClass)bonuses;
            return ConvertJson.ToInt32(bonusesOBJ[key]);
        }
        else
        {
            return -1;
        }
    }

    /// <summary>
    /// Returns the cumulative value from the level's "totalBonuses" object. With skipNoIncrease
    /// true (the default), it answers only when this level's own "bonuses" entry for key is above
    /// 0, and otherwise returns -1. With skipNoIncrease false, that check is skipped, and a level
    /// with no "bonuses" object yields totalBonuses[key], or 0 when "totalBonuses" is also missing.
    /// Example: bonuses {"atk":0} with totalBonuses {"atk":15} returns -1 by default and 15 with
    /// skipNoIncrease false.
    /// </summary>
    public int GetTotalBonusesValue(string key, byte level, int buildingType, bool skipNoIncrease = true)
    {
        object bonuses;
        object totalBonuses;
        object buildingTypeData;
        if (constructionRequirements.TryGetValue(buildingType.ToString(), out buildingTypeData) && (buildingTypeData as JSONNode).TryGetValue("levels", out buildingTypeData) && (buildingTypeData as JSONNode).TryGetValue(level.ToString(), out buildingTypeData))
        {
            if ((buildingTypeData as JSONNode).TryGetValue("bonuses", out bonuses))
            {
                JSONClass bonusesOBJ = (JSONClass)bonuses;
                if (ConvertJson.ToInt32(bonusesOBJ[key]) > 0 || !skipNoIncrease)
                {
                    // When "bonuses" exists but "totalBonuses" does not, control leaves every
                    // branch and reaches the final -1, whereas the path with no bonuses below
                    // returns 0.
                    if ((buildingTypeData as JSONNode).TryGetValue("totalBonuses", out totalBonuses))
                    {
                        JSONClass totalBonusesOBJ = (JSONClass)totalBonuses;
                        return ConvertJson.ToInt32(totalBonusesOBJ[key]);
                    }
                }
            }
            else if (!skipNoIncrease)
            {
                if ((buildingTypeData as JSONNode).TryGetValue("totalBonuses", out totalBonuses))
                {
                    JSONClass totalBonusesOBJ = (JSONClass)totalBonuses;
                    return ConvertJson.ToInt32(totalBonusesOBJ[key]);
                }
                else
                {
                    return 0;
                }
            }
        }
        return -1;
    }

    /// <summary>
    /// Only checks whether the levels object has a "22" key: it returns 22 if so and 21 otherwise,
    /// and 0 when the type or its levels are missing. No other level count is detected.
    /// </summary>
    public byte GetMaxLevel(int buildingType)
    {
        object buildingTypeData;
        if (constructionRequirements.TryGetValue(buildingType.ToString(), out buildingTypeData) && (buildingTypeData as JSONNode).TryGetValue("levels", out buildingTypeData))
        {
            if ((buildingTypeData as JSONNode).ContainsKey("22"))
            {
                return 22;
            }
            return 21;
        }
        return 0;
    }
}
