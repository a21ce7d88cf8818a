/*
 * Answers per-level monster questions from one JSON node keyed by the level number as a string.
 * GetMonsterType and GetRewardsForLevel each look up that level's entry. GetMonsterName localizes
 * the type's enum name, so it depends on GetMonsterType.
 */
using UnityEngine;
using System.Collections.Generic;
using SimpleJson;

public class MonsterHandler 
{    
    JSONNode                                        m_Monsters;
    
    public MonsterHandler(JSONNode node)
    {
        m_Monsters = node;
    }
    
    private int m_LastKilledMonsterLevel;
    public int LastKilledMonsterLevel
    {
        get { return m_LastKilledMonsterLevel; }
        set { m_LastKilledMonsterLevel = value; }
    }
    
    /// <summary>
    /// A missing level or type yields 0, which is then cast to MonsterType; e.g. level 5 reads
    /// m_Monsters["5"]["type"].
    /// </summary>
    public MonsterCacheResource.MonsterType GetMonsterType(int level)
    {
 		object typeObj;
        int type = 0;
		
		if(m_Monsters.TryGetValue(level.ToString(), out typeObj))
		{
			JSONNode tempNode = (JSONNode)typeObj;		
			if(tempNode.TryGetValue("type", out typeObj))
			{
				type = ConvertJson.ToInt32((JSONNode)typeObj);
			}
		}
		
        MonsterCacheResource.MonsterType monsterType = MonsterCacheResource.MonsterType.None;
        try
        {
			monsterType = (MonsterCacheResource.MonsterType)type;
        } 
        catch
        {
            monsterType = MonsterCacheResource.MonsterType.None;
        }
        return monsterType;
    }    
    
    /// <summary>
    /// Collects each entry of the level's rewards array as an int, in order. A missing level or a
    /// missing rewards key gives an empty list.
    /// </summary>
    public List<int> GetRewardsForLevel(int level)
    {    
		object rewardsObj;
        List<int> rewardIds = new List<int>();
		
		if(m_Monsters.TryGetValue(level.ToString(), out rewardsObj))
		{
			JSONNode tempNode = (JSONNode)rewardsObj;		
			
			if(tempNode.TryGetValue("rewards", out rewardsObj))
			{					
				JSONArray rewardNode = (JSONArray)rewardsObj;	
				
				rewardNode.ForEach((node) =>
				{
					int id = ConvertJson.ToInt32(node);
					
					rewardIds.Add(id);	
				});
				
				return rewardIds;	
			}
		}
		
		return new List<int>();
    }
    
    /// <summary>
    /// The type's enum name serves as the localization key.
    /// </summary>
    public string GetMonsterName(int level)
    {
        return I2.Loc.ScriptLocalization.Get(GetMonsterType(level).ToString());
    }
}
