/*
 * Extends Report with trade details read from the report's details node: the sender's and
 * receiver's ID, name and alliance acronym, plus the traded resources kept as a raw JSON node. The
 * base Report constructor runs on the same node first. Every field here is set once in the
 * constructor and exposed read-only.
 */
using SimpleJson;

public class TradeReport : Report
{
    private int m_SenderId;
    private int m_ReceiverId;

    private string m_SenderUserName = string.Empty;
    private string m_SenderUserAllianceAcronym = string.Empty;
    private string m_ReceiverUserName = string.Empty;
    private string m_ReceiverserAllianceAcronym = string.Empty;
    private JSONNode m_TradeResourcesObject;

    public TradeReport(JSONNode report) : base(report)
    {
        // The casts expect details, sender and receiver to be JSON objects, and each is read
        // without a presence check.
        JSONNode reportDetails = (JSONNode)report.GetValue("details");
        JSONNode senderNode = (JSONNode)reportDetails.GetValue("sender");
        JSONNode receiverNode = (JSONNode)reportDetails.GetValue("receiver");

        m_SenderId = ConvertJson.ToInt32(senderNode.GetValue("id"));
        m_SenderUserName = ConvertJson.ToString(senderNode.GetValue("name"));
        m_SenderUserAllianceAcronym = ConvertJson.ToString(senderNode.GetValue("allianceAcronym"));

        m_ReceiverId = ConvertJson.ToInt32(receiverNode.GetValue("id"));
        m_ReceiverUserName = ConvertJson.ToString(receiverNode.GetValue("name"));
        m_ReceiverserAllianceAcronym = ConvertJson.ToString(receiverNode.GetValue("allianceAcronym"));

        m_TradeResourcesObject = (JSONNode)reportDetails.GetValue("resources");
    }

    public int SenderUserId                         {   get { return m_SenderId; } }
    public string SenderUserName                    {   get { return m_SenderUserName; } }
    public string SenderAllianceAcronym             {   get { return m_SenderUserAllianceAcronym; } }

    /// <summary>
    /// Returns the receiver's player ID, the counterpart of SenderUserId.
    /// </summary>
    public int Receiver                             {   get { return m_ReceiverId; } }
    public string ReceiverUserName                  {   get { return m_ReceiverUserName; } }
    public string ReceiverAllianceAcronym           {   get { return m_ReceiverserAllianceAcronym; } }
    
    /// <summary>
    /// Left unparsed; callers read individual resource amounts from the node.
    /// </summary>
    public JSONNode TradedResources                 {   get { return m_TradeResourcesObject; } }
}
