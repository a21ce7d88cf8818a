/*
 * Static helpers that turn game actions into string dictionaries and pass them to
 * MetricsManager.LogMetrics. The string-array helpers number the non-null, non-empty entries in
 * order as Parameter1, Parameter2 and so on, leaving no gaps for skipped entries. The event name
 * depends on the helper: "City View Action", "KingdomView", "Quests" or "MyItems". The building
 * and quest helpers build fixed arrays in front of the city-view helper. The attack helpers build
 * named keys directly under the city-view event name.
 */
using System.Collections.Generic;

public class MetricsManagerHandler
{   
    public enum AttackResult
    {
        Draw,
        Win,
        Lost
    }
    
    public static void Log_StartBuild(string building, string level)
    {
        // The entries become Parameter1 to Parameter4 in this order, unless an empty building or
        // level shifts the later ones down.
        string[] parameters = { "Build", "Start Build", building.ToString(), level };
        Log_ActionCityView(parameters);
    }
    public static void Log_InstantBuild(string building, string level, int goldAmount)
    {
        // The gold amount is normally Parameter5, but it moves down one place for each empty entry
        // before it.
        string[] parameters = { "Build", "Instant Build", building.ToString(), level, goldAmount.ToString() };
        Log_ActionCityView(parameters);
    }

    public static void Log_QuestCompleted(string questType, int questId)
    {
        // The quest id comes before the quest type, so the id is Parameter3 and the type is
        // Parameter4.
        string[] parameters = { "Quest", "Quest Completed", questId.ToString(), questType};
        Log_ActionCityView(parameters);
    }

    public static void Log_CollectQuestCompleted(string questType, int questId)
    {
        string[] parameters = { "Quest", "Quest Collected", questId.ToString(), questType };
        Log_ActionCityView(parameters);
    }

    public static void Log_DismissQuest(string questType, int questId)
    {
        string[] parameters = { "Quest", "Quest Dismissed", questId.ToString(), questType };
        Log_ActionCityView(parameters);
    }

    /// <summary>
    /// Logged under the same event name as city-view actions. Status holds the enum name (Draw, Win
    /// or Lost), and the two variation values go under the "Lost" keys as given, including their
    /// sign.
    /// </summary>
    public static void Log_AttackOffensive(AttackResult result, int soldierVariation, int powerVariation)
    {
        Dictionary<string, string> parameters = new Dictionary<string, string>();
        parameters.Add("Attack", "Attack");
        parameters.Add("typeOfAttack", "Attack Offensive");
        parameters.Add("Status", result.ToString());
        parameters.Add("Power Lost", powerVariation.ToString());
        parameters.Add("Soldiers Lost", soldierVariation.ToString());
        MetricsManager.LogMetrics("City View Action", parameters);
    }


    /// <summary>
    /// Differs from the offensive version only in the typeOfAttack value.
    /// </summary>
    public static void Log_AttackDefensive(AttackResult result, int soldierVariation, int powerVariation)
    {
        Dictionary<string, string> parameters = new Dictionary<string, string>();
        parameters.Add("Attack", "Attack");
        parameters.Add("typeOfAttack", "Attack Defensive");
        parameters.Add("Status", result.ToString());
        parameters.Add("Power Lost", powerVariation.ToString());
        parameters.Add("Soldiers Lost", soldierVariation.ToString());
        MetricsManager.LogMetrics("City View Action", parameters);
    }

    /// <summary>
    /// For example, ("Drag") gives {Parameter1: "Drag"}. ("Build", "", "Farm") gives Parameter1
    /// "Build" and Parameter2 "Farm", because the empty entry is skipped without using a number.
    /// </summary>
    public static void Log_ActionCityView(params string[] parameters)
    {
        Dictionary<string, string> dictParameters = new Dictionary<string, string>();
        int parameterCount = 0;

        foreach (string s in parameters)
        {
            if (!string.IsNullOrEmpty(s))
            {
                parameterCount++;
                dictParameters.Add("Parameter" + parameterCount, s);
            }
        }

        MetricsManager.LogMetrics("City View Action", dictParameters);
    }

    /// <summary>
    /// Same numbering as the city-view helper, logged under "KingdomView".
    /// </summary>
    public static void Log_ActionKingdomView(params string[] parameters)
    {
        Dictionary<string, string> dictParameters = new Dictionary<string, string>();
        int parameterCount = 0;

        foreach (string s in parameters)
        {
            if (!string.IsNullOrEmpty(s))
            {
                parameterCount++;
                dictParameters.Add("Parameter" + parameterCount, s);
            }
        }
        MetricsManager.LogMetrics("KingdomView", dictParameters);
    }

    /// <summary>
    /// Same numbering, logged under "Quests". It takes a plain array, so callers must build the
    /// array themselves.
    /// </summary>
    public static void Log_ActionQuests(string[] parameters)
    {
        Dictionary<string, string> dictParameters = new Dictionary<string, string>();
        int parameterCount = 0;

        foreach (string s in parameters)
        {
            if (!string.IsNullOrEmpty(s))
            {
                parameterCount++;
                dictParameters.Add("Parameter" + parameterCount, s);
            }
        }
        MetricsManager.LogMetrics("Quests", dictParameters);
    }

    /// <summary>
    /// Same numbering, logged under "MyItems".
    /// </summary>
    public static void Log_ActionMyItems(string[] parameters)
    {
        Dictionary<string, string> dictParameters = new Dictionary<string, string>();
        int parameterCount = 0;

        foreach (string s in parameters)
        {
            if (!string.IsNullOrEmpty(s))
            {
                parameterCount++;
                dictParameters.Add("Parameter" + parameterCount, s);
            }
        }
        MetricsManager.LogMetrics("MyItems", dictParameters);
    }

}
