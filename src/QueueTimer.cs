/*
 * Timers for queued tasks such as troop training, building upgrades, rally start and VIP quests,
 * mostly built from server JSON. The base QueueTimer turns the seconds left into an absolute
 * finish time on the local clock, so TimeLeft counts down by itself on each read. Subclasses read
 * extra fields from the same JSON, build a Description string once in their constructor, and
 * return fixed type strings used to tell queues apart. UpgradeTimer is separate: it stores raw
 * numbers that do not change unless set.
 */
using SimpleJson;
using System;
using UnityEngine;

public abstract class QueueTimer
{
    int m_RealTime = 0;
    /// <summary>
    /// The absolute local time at which the timer ends; TimeLeft is derived from it on each read.
    /// </summary>
    DateTime m_FinishTime;
    
    public QueueTimer()
    {
    }

    /// <summary>
    /// Missing keys leave their defaults: with no time_left the timer finishes immediately, and
    /// with no real_time RealTime stays 0.
    /// </summary>
    public QueueTimer(JSONNode queueTimer)
    {
        object objTimeLeft;
        int iTimeLeft = 0;
        
        if (queueTimer.TryGetValue("time_left", out objTimeLeft))
        {
            iTimeLeft = ConvertJson.ToInt32(objTimeLeft);
        }
        // For example, time_left 90 read at 12:00:00 local time gives a finish at 12:01:30, and
        // TimeLeft reads 90 at once and less later.
        m_FinishTime = DateTime.Now;
        m_FinishTime = m_FinishTime.AddSeconds(iTimeLeft);
        
        object objRealTime;
        if (queueTimer.TryGetValue("real_time", out objRealTime))
        {
            m_RealTime = ConvertJson.ToInt32(objRealTime);
        }
    }
    
    public virtual int TimeLeft
    {
        get
        {
            // Goes negative once the finish time has passed; the cast drops the fraction toward
            // zero, so 89.7 seconds reads as 89.
            return (int)(m_FinishTime - DateTime.Now).TotalSeconds;
        }
        set
        {
            // Setting a value moves the finish time to now plus that many seconds, so later reads
            // count down from it.
            m_FinishTime = DateTime.Now.AddSeconds(value);

        }
    }
    public virtual int RealTime 
    { 
        get { return m_RealTime; }
        set { m_RealTime = value; } 
    }
    /// <summary>
    /// Subclasses override this to return their own description field.
    /// </summary>
    public virtual string Description { get; protected set; }


    public virtual bool isHelpRequested()
    {
        return false;
    }

    public virtual string GetStringType()
    {
        return string.Empty;
    }

    public virtual string GetVideAdStringType()
    {
        return string.Empty;
    }

    public virtual void Log()
    {
        MetricsManagerHandler.Log_ActionCityView("Request Help","Request Help Build");
    }

    public virtual void ExpireTimer()
    {
        // Moves the finish time to now, so TimeLeft reads 0 and then negative values.
        TimeLeft = 0;
    }
}



/// <summary>
/// Built from a Rally rather than from JSON; its TimeLeft and RealTime read the fields declared in
/// this class.
/// </summary>
public class StartRallyTimer : QueueTimer
{
    int m_RealTime = 0;
    int m_TimeLeft = 0;
    DateTime m_FinishTime;
    string m_Description = string.Empty;  

    public Rally ActiveRally { get; set; }

    public override string Description { get { return m_Description; } }
    public StartRallyTimer(Rally rally)
    {
        m_Description = "Rally starts in";
        ActiveRally = rally;
        // Seconds left are the rally length minus the time elapsed since InitTime on the server
        // clock, found as UtcNow plus the game's time offset. For example, 5 minutes with 100
        // seconds elapsed gives 300 - 100 = 200.
        m_TimeLeft = (int)(rally.Minutes * 60) - (int)(DateTime.UtcNow + Game.Instance.TimeOffset - rally.InitTime).TotalSeconds;
        // RealTime holds the full rally length in seconds.
        m_RealTime = (int)rally.Minutes * 60;
        // The remaining seconds are then anchored to the local clock, like the base class.
        m_FinishTime = DateTime.Now.AddSeconds(m_TimeLeft);
    }

    public override int TimeLeft
    {
        get
        {
            return (int)(m_FinishTime - DateTime.Now).TotalSeconds;
        }
        set
        {
            m_FinishTime = DateTime.Now.AddSeconds(value);

        }
    }
    public override int RealTime
    {
        get { return m_RealTime; }
        set { m_RealTime = value; }
    }
    
    
}


public class TrainTroopsTimer : QueueTimer
{
    byte m_TypeId = 0;
    byte m_Tier = 0;
    uint m_Amount = 0;
    string m_Description = string.Empty;
  
    /// <summary>
    /// The base constructor reads time_left and real_time; missing type, tier or amount keys stay
    /// 0.
    /// </summary>
    public TrainTroopsTimer(JSONNode trainTroopsTimer)
        : base(trainTroopsTimer)
    {
        object objTypeId;
        if (trainTroopsTimer.TryGetValue("type", out objTypeId))
        {
            m_TypeId = ConvertJson.ToByte(objTypeId);
        }
        object objTierId;
        if (trainTroopsTimer.TryGetValue("tier", out objTierId))
        {
            m_Tier = ConvertJson.ToByte(objTierId);
        }

        object objAmount;
        if (trainTroopsTimer.TryGetValue("amount", out objAmount))
        {
            m_Amount = ConvertJson.ToUInt32(objAmount);
        }

        // Built once at construction, so it does not follow later changes of language;
        // TroopTypes.names must have an entry for the type id.
        m_Description = I2.Loc.ScriptLocalization.TrainingProgressBar + " " + m_Amount + " " + TroopTypes.names[m_TypeId] + " " + I2.Loc.ScriptLocalization.Troops;
    }

    public byte Type { get { return m_TypeId; } }
    public byte Tier { get { return m_Tier; } }
    public uint Amount { get { return m_Amount; } }
    public override string Description { get { return m_Description; } }

    public override string GetStringType()
    {
        return "train";
    }

    public override string GetVideAdStringType()
    {
        return "train";
    }
}

public class UpgradeBuildingTimer : QueueTimer
{    
    byte m_TileId = 0;
    byte m_TypeId = 0;
    byte m_Level = 0;
    byte m_Index = 0;
    ushort m_HelpsRequested = 0;
    ushort m_HelpsReceived = 0;
    string m_Description = string.Empty;

    /// <summary>
    /// The index comes from the caller, not from the JSON, and sets the type string and icon below.
    /// </summary>
    public UpgradeBuildingTimer(JSONNode upgradeBuildingTimer, byte _index)
        : base(upgradeBuildingTimer)
    {
        m_Index = _index;
        object objTileId;
        if (upgradeBuildingTimer.TryGetValue("tile_id", out objTileId))
        {
            m_TileId = ConvertJson.ToByte(objTileId);
        }
        object objTypeId;
        if (upgradeBuildingTimer.TryGetValue("type_id", out objTypeId))
        {
            m_TypeId = ConvertJson.ToByte(objTypeId);
        }
        object objLevel;
        if (upgradeBuildingTimer.TryGetValue("level", out objLevel))
        {
            m_Level = ConvertJson.ToByte(objLevel);
        }

        object objHelpsRequested;
        if (upgradeBuildingTimer.TryGetValue("helps_requested", out objHelpsRequested))
        {
            m_HelpsRequested = ConvertJson.ToUInt16(objHelpsRequested);
        }

        object objHelpsReceived;
        if (upgradeBuildingTimer.TryGetValue("helps_received", out objHelpsReceived))
        {
            m_HelpsReceived = ConvertJson.ToUInt16(objHelpsReceived);
        }

        // Built once; the level word is lowercased, and BuildingsTypes.names must have an entry
        // for the type id.
        m_Description = I2.Loc.ScriptLocalization.BuildingProgressBar + " " + BuildingsTypes.names[m_TypeId] + " " + I2.Loc.ScriptLocalization.Level.ToLower() + " " + m_Level;
    }    
    
    public byte TileId { get { return m_TileId; } }
    public byte TypeId { get { return m_TypeId; } }
    public byte Level { get { return m_Level; } }
    public byte Index { get { return m_Index; } }
    public ushort HelpsRequested { get { return m_HelpsRequested; } set { m_HelpsRequested = value; } }
    public ushort HelpReceived { get { return m_HelpsReceived; } set { m_HelpsReceived = value; } }
    public override string Description { get { return m_Description; } }

    /// <summary>
    /// Help counts as requested once at least one request is recorded; received helps are not
    /// checked.
    /// </summary>
    public override bool isHelpRequested()
    {
        return m_HelpsRequested > 0;
    }

    public override string GetStringType()
    {
        // Index 0 or 1 gives "upgrade", and index 2 gives "upgrade2".
        return "upgrade" + (m_Index > 1 ? m_Index.ToString() : string.Empty);
    }

    public override string GetVideAdStringType()
    {
        return "upgrade" + (m_Index > 1 ? m_Index.ToString() : string.Empty);
    }

    public string IconName()
    {
        // Only index 2 gets the second construction icon; every other index uses the default icon.
        switch (m_Index)
        {
            case 2:
                return "second_construction_icon";
            default:
                return "construction_icon";               
        }
    }

    public override void Log()
    {
        MetricsManagerHandler.Log_ActionCityView("Request Help","Request Help Build");
    }
}

/// <summary>
/// Plain data read from upgrade JSON. Unlike QueueTimer, TimeLeft here is a stored number that does
/// not count down unless it is set.
/// </summary>
public class UpgradeTimer
{
    int tileId = 0;
    int typeId = 0;
    int level = 0;
    int timeLeft = 0;
    int realTime = 0;
    int helpsRequested = 0;
    int helpsReceived = 0;

    public UpgradeTimer(JSONNode upgradeTimer)
    {
        object objTileId;
        if (upgradeTimer.TryGetValue("tile_id", out objTileId))
        {
            // Ids and level are read as 16-bit unsigned values and widened into int fields.
            tileId = ConvertJson.ToUInt16(objTileId);
        }
        object objTypeId;
        if (upgradeTimer.TryGetValue("type_id", out objTypeId))
        {
            typeId = ConvertJson.ToUInt16(objTypeId);
        }
        object objLevel;
        if (upgradeTimer.TryGetValue("level", out objLevel))
        {
            level = ConvertJson.ToUInt16(objLevel);
        }
        object objTimeLeft;
        if (upgradeTimer.TryGetValue("time_left", out objTimeLeft))
        {
            timeLeft = ConvertJson.ToInt32(objTimeLeft);
        }
        object objRealTime;
        if (upgradeTimer.TryGetValue("real_time", out objRealTime))
        {
            realTime = ConvertJson.ToInt32(objRealTime);
        }

        object objHelpsRequested;
        if (upgradeTimer.TryGetValue("helps_requested", out objHelpsRequested))
        {
            helpsRequested = ConvertJson.ToInt32(objHelpsRequested);
        }

        object objHelpsReceived;
        if (upgradeTimer.TryGetValue("helps_received", out objHelpsReceived))
        {
            helpsReceived = ConvertJson.ToInt32(objHelpsReceived);
        }
    }
    public int TileId
    {
        get { return tileId; }
    }
    public int TypeId
    {
        get { return typeId; }
    }
    public int Level
    {
        get { return level; }
    }

    public int TimeLeft
    {
        get { return timeLeft; }
        set { timeLeft = value; }
    }
    public int RealTime
    {
        get { return realTime; }
        set { realTime = value; }
    }
    public int HelpsRequested
    {
        get { return helpsRequested; }
        set { helpsRequested = value; }
    }
    public int HelpsReceived
    {
        get { return helpsReceived; }
        set { helpsReceived = value; }
    }


    public bool isHelpRequested()
    {
        return helpsRequested > 0;
    }
}

public class VipQuestTimer : QueueTimer
{
    string m_Description = string.Empty;

    /// <summary>
    /// The base constructor reads the time fields; the description is a fixed localized string.
    /// </summary>
    public VipQuestTimer(JSONNode dailyQuestJson) : base (dailyQuestJson)
    {
        m_Description = I2.Loc.ScriptLocalization.VipQuest;
    }
 
    public override string Description { get { return m_Description; } }

    public override string GetStringType()
    {
        return "vipQuest";
    }

    public override string GetVideAdStringType()
    {
        return "vipQuest";
    }
}
