/*
 * Groups the label and sprite references that one alliance event prize report view fills in.
 */
using System;
using UnityEngine;

[Serializable]
public class AllianceEventPrizeReportDetails
{
	public UILabel infoLabel;
	public UILabel RewardTitle;
	public UISprite icon;
	public UILabel amount;
	public UILabel name;
} // end AllianceEventPrizeReportDetails
