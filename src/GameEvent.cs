/*
 * Defines the base event parsed from server JSON: start and finish times, a raw type and
 * difficulty with their localized titles, and a map of point-earning actions. Subclasses set
 * GameEventType and override ResetPoints. AllianceGameEvent, for example, calls this constructor
 * first and then loads its own prize data.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using SimpleJson;

public class GameEvent {
    public enum EventType   {
        None,
        UserEvent,
        AllianceEvent,
        KVKEvent
    }

    public GameEvent() {}

    public GameEvent(JSONNode json)
    {
        string startAt = ConvertJson.ToString(DictionaryExtensions.GetValue(json, "startAt"));
        string finishAt = ConvertJson.ToString(DictionaryExtensions.GetValue(json, "finishAt"));
        DateTime dt;
        // The text must match the pattern exactly, including milliseconds and the trailing Z.
        // AssumeUniversal together with AdjustToUniversal produces a DateTime of kind Utc. A
        // string without milliseconds fails to parse and leaves FinishDate at DateTime.MinValue.
        if (DateTime.TryParseExact(finishAt, "yyyy-MM-dd'T'HH:mm:ss.fff'Z'", CultureInfo.InvariantCulture, DateTimeStyles.AssumeUniversal | DateTimeStyles.AdjustToUniversal, out dt))
        {
            FinishDate = dt;
        }
        // The same dt variable is reused, and StartDate is only assigned when this second parse
        // succeeds.
        if (DateTime.TryParseExact(startAt, "yyyy-MM-dd'T'HH:mm:ss.fff'Z'", CultureInfo.InvariantCulture, DateTimeStyles.AssumeUniversal | DateTimeStyles.AdjustToUniversal, out dt))
        {
            StartDate = dt;
        }

        Type = ConvertJson.ToString(DictionaryExtensions.GetValue(json, "type"));
        Title = GetEventTitle(Type);
        Difficulty = ConvertJson.ToString(DictionaryExtensions.GetValue(json, "difficulty"));
        DifficultyTitle = GetEventDifficulty(Difficulty);
        // Each key under this node becomes a Requirements entry, with its value converted to an
        // integer.
        JSONNode req = (JSONNode) DictionaryExtensions.GetValue(json, "howToEarnPoints");
        
        IEnumerator<KeyValuePair<string, JSONNode>> e = req.NodesWithKeys.GetEnumerator (); 
        while(e.MoveNext ()){
            m_Requirements.Add(ConvertJson.ToString(e.Current.Key), ConvertJson.ToInt32(e.Current.Value));
        }
    }

    /// <summary>
    /// Initialized inline, so even the parameterless constructor leaves an empty dictionary that is
    /// not null.
    /// </summary>
    private Dictionary<string, int> m_Requirements = new Dictionary<string, int>();

    public Dictionary<string, int> Requirements
    {
        get { return m_Requirements; }
    }

    public DateTime StartDate { get; private set; }

    public DateTime FinishDate { get; private set; }

    /// <summary>
    /// User, Alliance and KVK event
    /// </summary>
    public string Type { get; private set; }

    /// <summary>
    /// Easy, normal, hard and impossible
    /// </summary>
    public string Difficulty { get; private set; }

    /// <summary>
    /// Enum EventType: User, Alliance and KVK event
    /// </summary>
    public EventType GameEventType { get; protected set; }

    public string DifficultyTitle { get; private set; }

    public string Title { get; private set; } 

    /// <summary>
    /// Empty hooks that take a JSONNode. AllianceGameEvent does not override them and loads its
    /// prizes through GameEventComponent instead.
    /// </summary>
    internal virtual void AddTopPrizes (JSONNode json) {}

    internal virtual void AddRewards (JSONNode json) {}

    /// <summary>
    /// Maps the five known type strings to localized names. Any other type, null included, falls
    /// back to the challenge name.
    /// </summary>
    private string GetEventTitle(string eventType)
    {
        switch (eventType) {
            case "train" :
                return I2.Loc.ScriptLocalization.EventNameTrain;
            case "killTroops":
                return I2.Loc.ScriptLocalization.EventNameKill;
            case "gatherResources" :
                return I2.Loc.ScriptLocalization.EventNameGather;
            case "research":
                return I2.Loc.ScriptLocalization.EventNameResearch;
            case "build":
                return I2.Loc.ScriptLocalization.EventNameBuild;
        }

        return I2.Loc.ScriptLocalization.EventNameChallenge;
    }

    /// <summary>
    /// Fills the {DIFFICULTY} placeholder of the localized template with the level's name. Unknown
    /// levels give an empty string.
    /// </summary>
    private string GetEventDifficulty(string eventDifficulty) {
        switch (eventDifficulty)
        {
            case "easy":
                return I2.Loc.ScriptLocalization.EventsDifficulty.Replace("{DIFFICULTY}",I2.Loc.ScriptLocalization.EventsDifficultyEasy);
            case "normal":
                return I2.Loc.ScriptLocalization.EventsDifficulty.Replace("{DIFFICULTY}", I2.Loc.ScriptLocalization.EventsDifficultyNormal);
            case "hard":
                return I2.Loc.ScriptLocalization.EventsDifficulty.Replace("{DIFFICULTY}", I2.Loc.ScriptLocalization.EventsDifficultyHard);
            case "impossible":
                return I2.Loc.ScriptLocalization.EventsDifficulty.Replace("{DIFFICULTY}", I2.Loc.ScriptLocalization.EventsDifficultyImpossible);
        }

        return string.Empty;
    }

    public bool IsKillEvent()
    {
        // Compares the raw server string, not the localized Title.
        return Type == "killTroops";
    }

    /// <summary>
    /// Does nothing here; subclasses that hold points override it.
    /// </summary>
    public virtual void ResetPoints(){}
}
