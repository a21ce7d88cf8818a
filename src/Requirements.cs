/*
 * Routes requirement lookups to either the construction data set or the research data set,
 * according to a RequirementType value, and passes the object type and level straight through. For
 * RequirementType.None or any other unlisted value, each method returns null, or 0 for time. These
 * are the same values the construction lookups give for missing data, so callers cannot tell an
 * unknown kind from absent data.
 */
using SimpleJson;
using System.Collections.Generic;
/// <summary>
/// Read requirements from json and provide easy access for them
/// </summary>
public class Requirements
{
    /// <summary>
    /// Both data sets come from the constructor and are exposed read-only through the properties
    /// below. Other code reaches them this way, for example GetVaultCapacity reaching
    /// ResearchRequirements through Game.Instance.Requirements.
    /// </summary>
    private ConstructionRequirements constructionRequirements;
    private ResearchRequirements researchRequirements;

    public Requirements(ConstructionRequirements constructionRequirements, ResearchRequirements researchRequirements)
    {
        this.constructionRequirements = constructionRequirements;
        this.researchRequirements = researchRequirements;
    }

    public ConstructionRequirements ConstructionRequirements
    {
        get
        {
            return constructionRequirements;
        }
    }

    public ResearchRequirements ResearchRequirements
    {
        get
        {
            return researchRequirements;
        }
    }

    public IEnumerator<KeyValuePair<string, JSONNode>> getResourcesNeeded(RequirementType type, int objectType, int level) {
        if (type == RequirementType.Construction)
        {
            return ConstructionRequirements.getResourcesNeeded(objectType, level);
        }
        else if (type == RequirementType.Research)
        {
            return ResearchRequirements.getResourcesNeeded(objectType, level);
        }
        return null;
    }

    public IEnumerator<KeyValuePair<string, JSONNode>> getRewards(RequirementType type, int objectType, int level)
    {
        if (type == RequirementType.Construction)
        {
            return ConstructionRequirements.getRewards(objectType, level);
        }
        else if (type == RequirementType.Research)
        {
            return ResearchRequirements.getRewards(objectType, level);
        }
        return null;
    }

    public IEnumerator<KeyValuePair<string, JSONNode>> getBonuses(RequirementType type, int objectType, int level)
    {
        if (type == RequirementType.Construction)
        {
            return ConstructionRequirements.getBonuses(objectType, level);
        }
        else if (type == RequirementType.Research)
        {
            // The research branch calls ResearchRequirements.getBonus, singular, in place of a
            // getBonuses method.
            return ResearchRequirements.getBonus(objectType, level);
        }
        return null;
    }
    /// <summary>
    /// Only construction data supplies item requirements here; research returns null, just as an
    /// unknown type does.
    /// </summary>
    public JSONArray GetItemsNeeded(RequirementType type, int objectType, int level)
    {
        if (type == RequirementType.Construction)
        {
            return ConstructionRequirements.GetItems(objectType, level);
        }
        else if (type == RequirementType.Research)
        {
            return null;
        }
        return null;
    }

    public IEnumerator<KeyValuePair<string, JSONNode>> getBuildingsNeeded(RequirementType type, int objectType, int level)
    {
        if (type == RequirementType.Construction)
        {
            return ConstructionRequirements.getBuildingsNeeded(objectType, level);
        }
        else if (type == RequirementType.Research)
        {
            return ResearchRequirements.getBuildingsNeeded(objectType, level);
        }
        return null;
    }

    /// <summary>
    /// A result of 0 can mean an unknown type, a missing level or a stored time of 0, so it does
    /// not prove that the requirement exists.
    /// </summary>
    public int getTimeNeeded(RequirementType type, int objectType, int level)
    {
        if (type == RequirementType.Construction)
        {
            return ConstructionRequirements.getTimeNeeded(objectType, level);
        }
        else if (type == RequirementType.Research)
        {
            return ResearchRequirements.getTimeNeeded(objectType, level);
        }
        return 0;
    }

    /// <summary>
    /// None is the first member and therefore the enum's default value; every dispatcher above
    /// answers it with no data.
    /// </summary>
    public enum RequirementType
    {
        None,
        Construction,
        Research,
    }
}
