/*
 * Wraps a server queue timer for an equipment upgrade. It reads the item id, level and help counts
 * from the timer's JSON and builds a localized description from them.
 */
using I2.Loc;
using SimpleJson;
using System.Linq;
using System;
using UnityEngine;

public class UpgradeHeroEquipmentTimer : QueueTimer
{
    public byte EquipmentId { get; private set; }
    public byte Level { get; private set; }

    public ushort HelpsRequested { get; set; }
    public ushort HelpReceived { get; private set; }

    public override string Description { get; protected set; }

    public UpgradeHeroEquipmentTimer(JSONNode upgradeEquipmentTimer) : base(upgradeEquipmentTimer)
    {
        // node is reused as an out variable. The level lookup overwrites it only after it has been
        // cast and searched.
        object node;
        if (upgradeEquipmentTimer.TryGetValue("details", out node))
        {
            object obj;
            if ((node as JSONNode).TryGetValue("id", out obj))
            {
                EquipmentId = ConvertJson.ToByte(obj);
            }

            if ((node as JSONNode).TryGetValue("level", out node))
            {
                Level = ConvertJson.ToByte(node);
            }
        }
        if (upgradeEquipmentTimer.TryGetValue("helps_requested", out node))
        {
            HelpsRequested = ConvertJson.ToUInt16(node);
        }
        if (upgradeEquipmentTimer.TryGetValue("helps_received", out node))
        {
            HelpReceived = ConvertJson.ToUInt16(node);
        }
        // An available item with this EquipmentId must exist, since First throws otherwise. A
        // missing details.id leaves the id at 0.
        Description = I2.Loc.ScriptLocalization.EquipmentUpgradeProcessBar
            .Replace("{EQUIPMENT_TYPE}", I2.Loc.ScriptLocalization.Get("EquipmentType_" + Game.Instance.AvailableEquipmentItems.First(x => x.EquipmentId == EquipmentId).ItemType))
            .Replace("{EQUIPMENT_LEVEL}", Utils.FormatNumber(Level));
    }

    /// <summary>
    /// True once at least one help request is recorded.
    /// </summary>
    public override bool isHelpRequested()
    {
        return this.HelpsRequested > 0;
    }

    public override string GetStringType()
    {
        return "upgradeEquipment";
    }

    public override string GetVideAdStringType()
    { 
        return "equipment";
    }

    public override void Log()
    {
        MetricsManagerHandler.Log_ActionCityView(new string[] { "Request Help", "Request Help Upgrade Equipment" });
    }
}
