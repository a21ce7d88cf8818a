/*
 * Specializes GameEvent for a kingdom-versus-kingdom event: it records which of the two listed
 * kingdoms is the user's own and which is the opponent, and optionally builds solo and alliance
 * components with their prize lists. The static helpers look up the first KVKEvent in
 * Game.Instance.GameEvents and compare a kingdom id against its two sides, returning false when no
 * such event exists.
 */
using UnityEngine;
using System.Linq;
using SimpleJson;

public class KvKGameEvent : GameEvent
{

    public KvKGameEvent(JSONNode json) : base(json)
    {
            GameEventType = global::GameEvent.EventType.KVKEvent;

        // The kingdoms array must hold at least two ids; they are stored as given, not as display
        // ids.
        int kingdom1 = ConvertJson.ToInt32((json.GetValue("kingdoms") as JSONArray)[0]);
        int kingdom2 = ConvertJson.ToInt32((json.GetValue("kingdoms") as JSONArray)[1]);


            Game.Instance.Kingdoms.GetDisplayKingdomId(kingdom1);

            Game.Instance.Kingdoms.GetDisplayKingdomId(kingdom1);
            
            // Only kingdom1 is tested: if its display id matches the user's display kingdom it
            // becomes MyKingdom, otherwise kingdom2 does. E.g. kingdoms [12, 34] with no match
            // gives MyKingdom 34 and OtherKingdom 12.
            if (Game.Instance.User.MyOrOriginalDisplayKingdom == Game.Instance.Kingdoms.GetDisplayKingdomId(kingdom1))
            {
                MyKingdom = kingdom1;
                OtherKingdom = kingdom2;
            }
            else
            {
                MyKingdom = kingdom2;
                OtherKingdom = kingdom1;
            }

        if (json.ContainsKey("solo"))
        {
            SoloDetails = new GameEventComponent((JSONNode)json.GetValue("solo"));
            // Solo rankings use prizesTop100 while the alliance part uses prizesTop10; both take
            // their regular rewards from prizes.
            SoloDetails.AddTopPrizes("prizesTop100");
            SoloDetails.AddRewards("prizes");
        }

        if (json.ContainsKey("alliance"))
        {
            AllianceDetails = new GameEventComponent((JSONNode)json.GetValue("alliance"));
            AllianceDetails.AddTopPrizes("prizesTop10");
            AllianceDetails.AddRewards("prizes");
        }
    }

    public GameEventComponent SoloDetails
    {
        get;
        private set;
    }

    public GameEventComponent AllianceDetails
    {
        get;
        private set;
    }

    public int MyKingdom
    {
        get;
        private set;
    }

    public int OtherKingdom
    {
        get;
        private set;
    }

    public override void ResetPoints()
    {
        // Either component may be absent, hence the null checks.
        if (SoloDetails != null)
        {
            SoloDetails.Points = 0;
        }

        if (AllianceDetails != null)
        {
            AllianceDetails.Points = 0;
        }
    }

    /// <summary>
    /// Determines whether the specified realKingdomId is an outlander according to current or/and future KvK.
    /// </summary>
    /// <returns><c>true</c> if this instance is outlander the specified realKingdomId; otherwise, <c>false</c>.</returns>
    /// <param name="realKingdomId">Real kingdom identifier.</param>
    public static bool IsOutlander(int realKingdomId)
    {
        bool isOutlander = false;

        // Only the first KVKEvent in the list is checked.
        GameEvent currentOrfutureKvKEvent = Game.Instance.GameEvents.FirstOrDefault(x => x.GameEventType == EventType.KVKEvent);

        if(currentOrfutureKvKEvent != null)
        {
            isOutlander = (currentOrfutureKvKEvent as KvKGameEvent).OtherKingdom == realKingdomId;
        }        

        return isOutlander;
    }

    public static bool IsInvolvedInKvK(int realKingdomId)
    {
        bool isInvolvedInKvK = false;

        GameEvent currentOrfutureKvKEvent = Game.Instance.GameEvents.FirstOrDefault(x => x.GameEventType == EventType.KVKEvent);

        if(currentOrfutureKvKEvent != null)
        {
            isInvolvedInKvK = (currentOrfutureKvKEvent as KvKGameEvent).OtherKingdom == realKingdomId 
                || (currentOrfutureKvKEvent as KvKGameEvent).MyKingdom == realKingdomId;
        }       

        return isInvolvedInKvK;
    }

    public bool SoloParticipation
    {
        get
        {
            return SoloDetails != null;
        }
    }

    public bool AllianceParticipation
    {
        get
        {
            return AllianceDetails != null;
        }
    }
}
