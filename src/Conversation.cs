/*
 * Parses one conversation from a JSON object, reading each key only when it is present, so absent
 * keys leave properties at their defaults. Top-level keys give the id, the subject, the member and
 * message arrays, and the alliance id. The optional "details" object supplies the inviting
 * alliance's id, name and acronym. It also supplies the type that decides whether the conversation
 * counts as an invitation.
 */
using System;
using System.Collections.Generic;

public class Conversation
{
    public bool                             IsAllianceConversation { get; private set; } 

    public SimpleJson.JSONArray                    Messages { get; private set; }

    public SimpleJson.JSONArray                    Members { get; private set; }

    public SimpleJson.JSONNode             Details { get; private set; }

    public string                           Subject { get; private set; }

    public int                              Id { get; private set; }

    public int                              AllianceId { get; private set; }

    public int                              InviterAllianceId { get; private set; }

    public string                           AllianceName { get; private set; }

    public string                           AllianceAcronym { get; private set; }


    public enum MessageTypes
    {
        Default,
        Invite,
        Accept,
        Reject
    }

    /// <summary>
    /// This is a public field. With no recognised type it stays at Default, the enum's zero value.
    /// </summary>
    public MessageTypes MessageType;

    public bool                             IsTypeInvitation { get; private set; }

    public Conversation (SimpleJson.JSONNode node)
    {
        object value;
        if (node.TryGetValue("id", out value))
        {
            Id = ConvertJson.ToInt32(value);
        }

        if(node.TryGetValue("subject", out value))
        {
            Subject = ConvertJson.ToString(value);
        }

        // Only a positive allianceId marks an alliance conversation. A value of 0 or below leaves
        // IsAllianceConversation false.
        if (node.TryGetValue("allianceId", out value))
        {
            AllianceId = ConvertJson.ToInt32(value);
            if (AllianceId > 0)
            {
                IsAllianceConversation = true;
            }
        }

        if (node.TryGetValue("members", out value))
        {
            // The as cast yields null when the value is not a JSON array; messages below are
            // handled the same way.
            Members = value as SimpleJson.JSONArray;
        }

        if (node.TryGetValue("messages", out value))
        {
            Messages = value as SimpleJson.JSONArray;
        }

        if (node.TryGetValue("details", out value))
        {
            Details = value as SimpleJson.JSONNode;
            if (Details != null)
            {
                // Each key is compared in turn, so details keys other than the four checked below
                // are ignored.
                foreach (KeyValuePair<string, SimpleJson.JSONNode> component in Details.NodesWithKeys)
                {
                    if (component.Key.Equals("allianceId"))
                    {
                        // The allianceId found inside details goes to InviterAllianceId, which is
                        // kept separate from the top-level AllianceId read above.
                        InviterAllianceId = ConvertJson.ToInt32(component.Value);
                    }
                    if (component.Key.Equals("allianceName"))
                    {
                        AllianceName = ConvertJson.ToString(component.Value);
                    }
                    if (component.Key.Equals("allianceAcronym"))
                    {
                        AllianceAcronym = ConvertJson.ToString(component.Value);
                    }
                    if (component.Key.Equals("type"))
                    {
                        // Only the exact text "default" counts as a normal message. Any other
                        // value, even an unknown one, sets IsTypeInvitation to true.
                        if (ConvertJson.ToString(component.Value) == "default")
                        {
                            IsTypeInvitation = false;
                            MessageType = MessageTypes.Default;
                        }
                        else
                        {
                            IsTypeInvitation = true;
                            // An unrecognised type such as "other" sets no MessageType here, so it
                            // stays Default while IsTypeInvitation is true.
                            if (ConvertJson.ToString(component.Value) == "invite")
                            {
                                MessageType = MessageTypes.Invite;
                            }
                            if (ConvertJson.ToString(component.Value) == "accept")
                            {
                                MessageType = MessageTypes.Accept;
                            }
                            if (ConvertJson.ToString(component.Value) == "reject")
                            {
                                MessageType = MessageTypes.Reject;
                            }
                        }
                    }
                }
            }
        }
    }
}
