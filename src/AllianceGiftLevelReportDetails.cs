/*
 * Holds the single label reference used by an alliance gift level report.
 */
using System;
using UnityEngine;

[Serializable]
public class AllianceGiftLevelReportDetails
{
    public UILabel infoLabel;
} // end AllianceGiftLevelReportDetails
