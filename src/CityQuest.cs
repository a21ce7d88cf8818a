/*
 * Holds a city quest parsed from a JSON node: its ID, skippable flag, raw requirement node and
 * reward amounts, with the category supplied by the caller rather than read from JSON. Rewards are
 * stored in an int array indexed by the Reward enum and read back through GetRewardValue. Short
 * and long descriptions are looked up in localization by a key built from the quest ID.
 * Right-to-left text is passed through the RTL fix when the current language needs it.
 */
using SimpleJson;

public class CityQuest
{
	public enum Category
	{ 
		None        = 0,    
		Completed   = 1,
        Train       = 2,
        Build       = 3,
        Research    = 4, 		
        Miscellaneous = 5		
    }
	
	public enum Reward
	{
		Power = 0,
        Experience,
        Loyalty,
        Food,
        Stone,
        Iron,
        Wood,
        Silver,
        Gold
	}
	
	CityQuest.Category _category;

    int ID;
    int[] rewards;

    /// <summary>
    /// Kept as the raw JSON node from "requirement"; nothing in this class interprets it.
    /// </summary>
    private JSONNode m_Requirements;

    private bool m_isSkippable;
    
    public CityQuest()
    {        
		rewards = new int[10];		
    }
    
    public CityQuest(JSONNode obj, CityQuest.Category _cat)
    {
        _category = _cat;

		// Gold, the highest Reward index, is 8, so both this array and the 10-slot one in the
		// parameterless constructor cover every slot. Loyalty has no key read and stays 0.
		rewards = new int[13];

		m_Requirements = (JSONNode)obj.GetValue("requirement");

		object temp;		
		
		if(obj.TryGetValue("id", out temp)) { ID = ConvertJson.ToInt32(temp); }
		if(obj.TryGetValue("isSkippable", out temp)) { m_isSkippable = ConvertJson.ToBoolean(temp); }
		
		if(obj.TryGetValue("rewards", out temp))
		{
			JSONNode rewardsObj = (JSONNode)temp;
			
			if(rewardsObj.TryGetValue("power", out temp))				{ rewards[(int)Reward.Power] = ConvertJson.ToInt32(temp); }				
			if(rewardsObj.TryGetValue("xp", out temp))					{ rewards[(int)Reward.Experience] = ConvertJson.ToInt32(temp); }				
			if(rewardsObj.TryGetValue("gold", out temp))				{ rewards[(int)Reward.Gold] = ConvertJson.ToInt32(temp); }
			
			if(rewardsObj.TryGetValue("resources", out temp))
			{
				JSONNode resourcesObj = (JSONNode)temp;
				
				if(resourcesObj.TryGetValue("food", out temp))			{ rewards[(int)Reward.Food] = ConvertJson.ToInt32(temp); }				
				if(resourcesObj.TryGetValue("stone", out temp))			{ rewards[(int)Reward.Stone] = ConvertJson.ToInt32(temp); }				
				if(resourcesObj.TryGetValue("iron", out temp))			{ rewards[(int)Reward.Iron] = ConvertJson.ToInt32(temp); }				
				if(resourcesObj.TryGetValue("wood", out temp))			{ rewards[(int)Reward.Wood] = ConvertJson.ToInt32(temp); }				
				if(resourcesObj.TryGetValue("silver", out temp))		{ rewards[(int)Reward.Silver] = ConvertJson.ToInt32(temp); }
			}
		}
    }


    public JSONNode Requirements
    {
        get { return m_Requirements; }
    }
    
    public bool Skippable
    {
        get { return m_isSkippable; }
    }

    /// <summary>
    /// Static form for callers that only have an ID: quest 12 reads the key
    /// "QuestShortDescription12". It does the same lookup as the instance overload.
    /// </summary>
    public static string GetShortDescription( int questID )
    {        
        string tempString = I2.Loc.ScriptLocalization.Get("QuestShortDescription" + questID);

        if( I2.Loc.LocalizationManager.IsRight2Left )
        {
            tempString = I2.Loc.LocalizationManager.ApplyRTLfix( tempString );     
        }

        return tempString;
    }

	public CityQuest.Category GetQuestCategory()
	{
		return _category;
	}

    public string GetShortDescription()
    {
        string tempString = I2.Loc.ScriptLocalization.Get("QuestShortDescription" + ID);

        if (I2.Loc.LocalizationManager.IsRight2Left)
        {
            tempString = I2.Loc.LocalizationManager.ApplyRTLfix(tempString);     
        }   
        return tempString;
    }
	
	/// <summary>
	/// Same pattern as the short description but with the "QuestLongDescription" prefix, so ID 12
	/// reads "QuestLongDescription12".
	/// </summary>
	public string GetLongDescription()
    {
        string tempString = I2.Loc.ScriptLocalization.Get("QuestLongDescription" + ID);       
        if (I2.Loc.LocalizationManager.IsRight2Left)
        {
            tempString = I2.Loc.LocalizationManager.ApplyRTLfix(tempString);     
        }

        return tempString;
    }
	
	public int GetID()
	{
		return ID;
	}
	
	/// <summary>
	/// Slots for rewards absent from the JSON read 0.
	/// </summary>
	public int GetRewardValue( Reward reward )
	{
		return rewards[(int)reward];
	}
}
