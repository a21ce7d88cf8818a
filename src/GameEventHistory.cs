/*
 * Turns one JSON event record into read-only values: formatted start and finish strings, the type,
 * a localized title, the id, winner lists and, when present, two participant kingdoms. All parsing
 * happens in the JSON constructor; the parameterless one leaves every field at its default. The
 * shape of the record decides which winner fields get filled, and isKvKEvent is derived from that
 * choice rather than from the type string.
 */
using UnityEngine;
using System;
using SimpleJson;

public class GameEventHistory
{
    private string m_StartDate;
    private string m_FinishDate;
    private string m_Type;
    private string m_Title;
    private int m_Id;
    private JSONArray m_Winners;
    private JSONArray m_AdditionalAllianceWinners;

    public GameEventHistory()
    {
        
    }

    public GameEventHistory(JSONNode json)
    {
        // Both dates are stored as the string returned by Utils.FormatTimeToLocalFromString, not
        // as date values, so callers get display text.
        m_StartDate = Utils.FormatTimeToLocalFromString(ConvertJson.ToString(json.GetValue("startAt")));
        m_FinishDate = Utils.FormatTimeToLocalFromString(ConvertJson.ToString(json.GetValue("finishAt")));
        m_Type = ConvertJson.ToString(json.GetValue("type"));
        m_Title = GetEventTitle(m_Type);
        m_Id = ConvertJson.ToInt32(json.GetValue("id"));

        // A record carries either a single winners array or separate players and alliances arrays;
        // when winners is present the other two keys are not read, so AdditionalAllianceWinners
        // stays null and isKvKEvent reports false.
        if (json.ContainsKey("winners"))
        {
            m_Winners = (JSONArray)json.GetValue("winners");
        }
        else if (json.ContainsKey("players") || json.ContainsKey("alliances"))
        {
            m_Winners = (JSONArray)json.GetValue("players");
            m_AdditionalAllianceWinners = (JSONArray)json.GetValue("alliances");
        }

        if (json.ContainsKey("kingdoms"))
        {
            JSONArray kingdoms = (JSONArray)json.GetValue("kingdoms");
            // Only the first two entries of kingdoms are read, copying their k and points values,
            // so the array must hold at least two.
            Kingdoms = new ParticipantKingdom[]
            {
                new ParticipantKingdom()
                {
                    k = ConvertJson.ToInt32(kingdoms[0].GetValue("k")),
                    points = ConvertJson.ToInt64(kingdoms[0].GetValue("points"))
                },
                new ParticipantKingdom()
                {
                    k = ConvertJson.ToInt32(kingdoms[1].GetValue("k")),
                    points = ConvertJson.ToInt64(kingdoms[1].GetValue("points"))
                },
            };
        }
    }

    public string StartDate
    {
        get
        {
            return m_StartDate;
        }
    }

    public string FinishDate
    {
        get
        {
            return m_FinishDate;
        }
    }

    public string Type
    {
        get
        {
            return m_Type;
        }
    }

    public string Title
    {
        get
        {
            return m_Title;
        }
    }

    public int Id
    {
        get
        {
            return m_Id;
        }
    }

    public JSONArray Winners
    {
        get
        {
            return m_Winners;
        }
    }

    public JSONArray AdditionalAllianceWinners
    {
        get
        {
            return m_AdditionalAllianceWinners;
        }
    }

    public bool isKvKEvent
    {
        get
        {
            return m_AdditionalAllianceWinners != null;
        }
    }

    public ParticipantKingdom[] Kingdoms
    {
        get;
        private set;
    }
   
    /// <summary>
    /// Maps the three known type strings to localized names; any other type yields an empty title
    /// rather than the raw type.
    /// </summary>
    private string GetEventTitle(string eventType)
    {
        switch (eventType)
        {
            case "train":
                {
                    return I2.Loc.ScriptLocalization.EventNameTrain;
                }
            case "killTroops":
                {
                    return I2.Loc.ScriptLocalization.EventNameKill;
                }
            case "gatherResources":
                {
                    return I2.Loc.ScriptLocalization.EventNameGather;
                }
            default:
                {
                    return string.Empty;
                }
        }
    }
}
