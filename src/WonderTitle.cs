/*
 * Holds a title's bonus pairs, read from a JSON object of numeric keys and values, and the player
 * holding it, which AssignPlayer sets from JSON and Reset clears.
 */
using UnityEngine;
using System.Collections.Generic;
using SimpleJson;
//Holds the bonus info of a title retrieved from the server
public class WonderTitle
{
    public WonderTitle(JSONNode bonusesJson)
    {
        BonusesList = new List<KeyValuePair<int, int>>();
        AssignedPlayer = null;
        var e = bonusesJson.NodesWithKeys.GetEnumerator();
        while (e.MoveNext())
        {
            BonusesList.Add(new KeyValuePair<int, int>(ConvertJson.ToInt32(e.Current.Key), ConvertJson.ToInt32(e.Current.Value)));
        }
    }
    public List<KeyValuePair<int,int>> BonusesList { get; private set; }

    public Player? AssignedPlayer { get; private set; }
    
    public void AssignPlayer(JSONNode titleJson)
    {        
        // A new Player replaces any earlier assignment; only id, name and alliance acronym are
        // filled.
        Player assigned = new Player();
        assigned.UserId = ConvertJson.ToInt32(titleJson.GetValue("userId"));
        assigned.UserName = ConvertJson.ToString(titleJson.GetValue("userName"));
        assigned.AllianceAcronym = ConvertJson.ToString(titleJson.GetValue("allianceAcronym"));
        AssignedPlayer = assigned;
    }

    /// <summary>
    /// Appends without checking for an existing key, so the list can hold duplicates.
    /// </summary>
    public void AddBonus(int bonusKey, int bonusValue)
    {        
        BonusesList.Add(new KeyValuePair<int, int>(bonusKey, bonusValue));
    }

    /// <summary>
    /// Clears only the holder; BonusesList is kept.
    /// </summary>
    public void Reset()
    {
        AssignedPlayer = null;
    }
}
