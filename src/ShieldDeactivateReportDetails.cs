/*
 * Holds the info label, icon and reason label of a shield deactivation report.
 */
using System;
using UnityEngine;

[Serializable]
public class ShieldDeactivateReportDetails
{
    public UILabel infoLabel;
    public UISprite icon;
    public UILabel reasonLabel;
} // end ShieldDeactivateReportDetails
