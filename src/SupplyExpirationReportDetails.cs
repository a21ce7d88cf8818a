/*
 * Holds the info label and icon of a supply expiration report.
 */
using System;
using UnityEngine;

[Serializable]
public class SupplyExpirationReportDetails
{
    public UILabel infoLabel;
    public UISprite icon;
} // end SupplyExpirationReportDetails
