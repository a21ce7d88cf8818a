/*
 * Builds a quest record from a JSON node and exposes its ID, duration, status, title and reward
 * amounts. The JSON constructor is the only place these fields are filled, and afterwards only
 * QuestStatus can change. Rewards live in one int array indexed by the Reward enum, so
 * GetRewardValue reads a slot that holds 0 when the JSON omitted that reward. The title is a
 * localized string chosen by Category.
 */
using SimpleJson;
using System;

public class AllianceQuest
{
	public enum Category
	{ 
		None        = 0,    
		Basic       = 1,
        Common      = 2,
        Uncommon    = 3,
        Rare        = 4,
        Epic        = 5,
        Legendary   = 6
    }

    public enum Status
	{ 
		None        = 0,   
		Available   = 1,
        Started     = 2,
        Completed   = 3   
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
        AlliancePoints
	}
	
	/// <summary>
	/// Set by a raw int cast from typeId with no range check, so a value outside 1 to 6 is stored
	/// unchanged and GetTitle then returns an empty string.
	/// </summary>
	private Category    m_Category;
	private Status      m_Status;
	private int         m_TimeNeeded;
    private int         m_Id;    
	/// <summary>
	/// Indexed by (int)Reward. Keys absent from the JSON leave their slot at 0, and Loyalty has no
	/// key read here, so it stays 0.
	/// </summary>
	private int[]       m_Rewards;
	
	/// <summary>
	/// Derived from typeId, e.g. typeId 4 gives "bullet_4"; it stays empty when typeId is missing.
	/// </summary>
	public string spriteName = String.Empty;
    
    public AllianceQuest()
    {     
		m_Rewards = new int[10];		
    }
    
    public AllianceQuest(JSONNode obj)
    {
		object temp;
		m_Rewards = new int[10];

		if(obj.TryGetValue("id", out temp)) { m_Id = ConvertJson.ToInt32(temp); }		
		if(obj.TryGetValue("timeNeeded", out temp)) { m_TimeNeeded = ConvertJson.ToInt32(temp); }
		
		if(obj.TryGetValue("typeId", out temp)) 
		{ 
			m_Category = (Category)ConvertJson.ToInt32(temp);			
			spriteName = "bullet_" + ConvertJson.ToInt32(temp);
		}


		// Only these exact lowercase strings are recognized; any other text leaves m_Status at
		// None.
		if( obj.TryGetValue( "status", out temp ) )
		{
			string status = ConvertJson.ToString(temp);
			
			if( status.Equals("available") )       { m_Status = Status.Available; }
			else if( status.Equals("started") )     { m_Status = Status.Started; }
			else if( status.Equals("completed") )   { m_Status = Status.Completed; }
		}
		

		if( obj.TryGetValue( "rewards", out temp ) )
		{
			JSONNode rewardsObj = (JSONNode)temp; 
			
			if(rewardsObj.TryGetValue("power", out temp))				{ m_Rewards[(int)Reward.Power] = ConvertJson.ToInt32(temp); }			
			if(rewardsObj.TryGetValue("xp", out temp))					{ m_Rewards[(int)Reward.Experience] = ConvertJson.ToInt32(temp); }			
			if(rewardsObj.TryGetValue("alliancePoints", out temp))		{ m_Rewards[(int)Reward.AlliancePoints] = ConvertJson.ToInt32(temp); }
			
			// Resource amounts sit one level deeper, under rewards.resources, and map onto the
			// Food to Silver slots.
			if(rewardsObj.TryGetValue("resources", out temp))
			{
				JSONNode resourcesObj = (JSONNode)temp; 
				
				if(resourcesObj.TryGetValue("food", out temp))		{ m_Rewards[(int)Reward.Food] = ConvertJson.ToInt32(temp); }				
				if(resourcesObj.TryGetValue("stone", out temp))		{ m_Rewards[(int)Reward.Stone] = ConvertJson.ToInt32(temp); }				
				if(resourcesObj.TryGetValue("iron", out temp))		{ m_Rewards[(int)Reward.Iron] = ConvertJson.ToInt32(temp); }				
				if(resourcesObj.TryGetValue("wood", out temp))		{ m_Rewards[(int)Reward.Wood] = ConvertJson.ToInt32(temp); }				
				if(resourcesObj.TryGetValue("silver", out temp))	{ m_Rewards[(int)Reward.Silver] = ConvertJson.ToInt32(temp); }
			}
		}
    }

	public int Id 					{ get { return m_Id; } }
	public Status QuestStatus		{ get { return m_Status; } set { m_Status = value; } }
	public int TimeNeeded			{ get { return m_TimeNeeded; } }
	
	
	public string GetTitle()
	{
		if( m_Category == Category.Basic )			{ return I2.Loc.ScriptLocalization.BasicDailyQuest; }	
		else if( m_Category == Category.Common )	{ return I2.Loc.ScriptLocalization.CommonDailyQuest; }	
		else if( m_Category == Category.Uncommon )	{ return I2.Loc.ScriptLocalization.UncommonDailyQuest; }	
		else if( m_Category == Category.Rare )		{ return I2.Loc.ScriptLocalization.RareDailyQuest; }	
		else if( m_Category == Category.Epic )		{ return I2.Loc.ScriptLocalization.EpicDailyQuest; }	
		else if( m_Category == Category.Legendary )	{ return I2.Loc.ScriptLocalization.LegendaryDailyQuest; }	
		else										{ return string.Empty; }       
	}
	
	/// <summary>
	/// Returns 0 for rewards not present in the JSON; the enum value is used directly as the array
	/// index.
	/// </summary>
	public int GetRewardValue( Reward reward )
	{
		return m_Rewards[(int)reward];
	}
}
