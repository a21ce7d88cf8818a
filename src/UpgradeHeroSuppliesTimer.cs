/*
 * A queue timer for a supply upgrade, built from a server JSON node. The base constructor reads
 * the shared timer fields. This one reads the supply id and level from "details" and the help
 * counts, then builds the progress-bar text from a localized template.
 */
using System;
using UnityEngine;
using SimpleJson;

public class UpgradeHeroSuppliesTimer : QueueTimer
{

    // Constructors
    public UpgradeHeroSuppliesTimer(JSONNode _upgradeSuppliesTimer) : base(_upgradeSuppliesTimer)
    {
        object obj;
        if (_upgradeSuppliesTimer.TryGetValue("details", out obj))
        {
            object id;
            if ((obj as JSONNode).TryGetValue("id", out id))
            {
                this.SuppliesId = ConvertJson.ToByte(id);
            }
            // obj holds the details node here. This lookup reads "level" from it and overwrites
            // obj with the level value.
            if ((obj as JSONNode).TryGetValue("level", out obj))
            {
                this.Level = ConvertJson.ToByte(obj);
            }
        }
        // obj is now reused for lookups on the root node.
        if (_upgradeSuppliesTimer.TryGetValue("helps_requested", out obj))
        {
            this.HelpsRequested = ConvertJson.ToUInt16(obj);
        }
        if (_upgradeSuppliesTimer.TryGetValue("helps_received", out obj))
        {
            this.HelpsReceived = ConvertJson.ToUInt16(obj);
        }

        // Fields missing from the JSON stay 0. For example, id 3 and level 2 fill in the
        // "SupplyItem3" name and "2".
        this.Description = I2.Loc.ScriptLocalization.SuppliesUpgradeProcessBar.Replace("{SUPPLY_TYPE}", I2.Loc.ScriptLocalization.Get(string.Format("SupplyItem{0}", SuppliesId))).Replace("{SUPPLY_LEVEL}", Utils.FormatNumber(Level));

    }

    // Properties
    public override string Description { get; protected set; }
    public byte SuppliesId { get; private set; }
    public byte Level { get; private set; }
    public ushort HelpsRequested { get; set; }
    public ushort HelpsReceived { get; private set; }

    // Methods
    public override bool isHelpRequested()
    {
        // Help counts as requested once any request has been recorded.
        return HelpsRequested > 0;
    }

    public override string GetStringType()
    {
        return "upgradeSupply";
    }

    public override void Log()
    {
        MetricsManagerHandler.Log_ActionCityView("Request Help", "request Help Upgrade Supplies");
    }
}
