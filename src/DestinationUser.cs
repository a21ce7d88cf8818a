/*
 * Holds who something is addressed to: a player id and display name, taken from a castle on the
 * map or from given values, or switched to the whole alliance.
 */
using System;
using I2.Loc;

[Serializable]
public class DestinationUser
{
    public int ownerId;
    public bool isForAlliance;
    public string playerName = string.Empty;

    public DestinationUser()
    {
    }

    public DestinationUser(CastleCacheResource castleMapResource)
    {
        // The alliance acronym is joined straight onto the owner name, with no separator added
        // here.
        playerName = castleMapResource.AllianceAcronym + castleMapResource.OwnerName;
        ownerId = castleMapResource.OwnerID;
    }
    
    public DestinationUser(int ownerId, string playerName)
    {
        this.ownerId = ownerId;
        this.playerName = playerName;
    }

    public void SetToAlliance()
    {
        ownerId = 0;
        playerName = ScriptLocalization.Alliance;
        isForAlliance = true;
    }
}
