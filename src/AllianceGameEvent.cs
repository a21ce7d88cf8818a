/// <summary>
/// Builds an alliance-type event. The base constructor reads the shared event fields, then Details
/// wraps the same JSON to load the points, the top prizes and the rewards.
/// </summary>
public class AllianceGameEvent : GameEvent
{
    public AllianceGameEvent(SimpleJson.JSONNode json)
        : base(json)
    {
        GameEventType = EventType.AllianceEvent;
        Details = new GameEventComponent(json);

        //Top Prizes
        Details.AddTopPrizes("prizesTop10");

        //Rewards
        Details.AddRewards("prizes");
    }

    public GameEventComponent Details { get; private set; }

    public override void ResetPoints()
    {
        Details.Points = 0;
    }
}
