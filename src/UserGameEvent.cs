/*
 * Wraps a per-user game event: the whole event JSON feeds one GameEventComponent with top-100 and
 * regular prizes, and ResetPoints zeroes its points.
 */
using UnityEngine;
using SimpleJson;

public class UserGameEvent : GameEvent
{
    public UserGameEvent(JSONNode json) : base(json)
    {
        GameEventType = global::GameEvent.EventType.UserEvent;

        Details = new GameEventComponent(json);
        Details.AddTopPrizes("prizesTop100");
        Details.AddRewards("prizes");

    }

    public GameEventComponent Details
    {
        get;
        private set;
    }

    public override void ResetPoints()
    {
        Details.Points = 0;
    }
}
