/*
 * Holds the reason label for an expired kingdom pass report.
 */
using System;
using UnityEngine;

[Serializable]
public class KingdomPassExpiredReportDetails
{
    public UILabel reasonLabel;
} // end KingdomPassExpiredReportDetails
