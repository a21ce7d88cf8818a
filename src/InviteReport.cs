/*
 * An invite report built from a report's "details" object. It reads the sender's id and name, the
 * receiver's name, the castle level reached, the gold and the reward items, on top of the shared
 * report fields.
 */
using SimpleJson;

public class InviteReport : Report
{
    public InviteReport(JSONNode report) : base(report)
    {
        // Both "sender" and "receiver" are read from inside "details", not from the report root.
        JSONNode reportDetails = (JSONNode)report.GetValue("details");
        JSONNode senderNode = (JSONNode)reportDetails.GetValue("sender");
        JSONNode receiverNode = (JSONNode)reportDetails.GetValue("receiver");

        SenderUserId = ConvertJson.ToInt32(senderNode.GetValue("id"));
        SenderUserName = ConvertJson.ToString(senderNode.GetValue("name"));
        ReceiverUserName = ConvertJson.ToString(receiverNode.GetValue("name"));
        CastleLevel = ConvertJson.ToInt32(reportDetails.GetValue("castleLevel"));
        GoldAmount = ConvertJson.ToInt32(reportDetails.GetValue("gold"));
        // The `as` cast gives null when "items" is missing or is not an array, instead of
        // throwing, so callers must check for null.
        RewardItems = reportDetails.GetValue("items") as JSONArray;
    }

    /// <summary>The player who sent the invite.</summary>
    public int SenderUserId { get; private set; }
    public string SenderUserName { get; private set; }

    /// <summary>The invited friend.</summary>
    public string ReceiverUserName { get; private set; }

    /// <summary>The castle level the friend reached.</summary>
    public int CastleLevel { get; private set; }
    public int GoldAmount { get; private set; }

    /// <summary>Reward items: [{"id":..., "amount":...}], or null.</summary>
    public JSONArray RewardItems { get; private set; }
}
