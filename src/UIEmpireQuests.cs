/*
 * Switches the quests window between its city, daily, alliance and VIP panels. The chosen panel is
 * activated, the other three are deactivated, and the title shows that panel's localized name when
 * a title label is assigned.
 */
using UnityEngine;

public class UIEmpireQuests : MonoBehaviour {
	
	public enum QuestsType
	{		
		None,
		CityQuests,
		DailyQuests,
		AllianceQuests,
		VipQuests,
	}

	public GameObject cityQuests;
	public GameObject dailyQuests;
	public GameObject allianceQuests;
	public GameObject vipQuests;
	public UILabel windowTitle;



	public void PickQuestsTypes(QuestsType type)
	{

		// QuestsType.None matches no case, so passing it leaves every panel and the title as they
		// were.
		switch(type)
		{
		case QuestsType.CityQuests:
			cityQuests.SetActive (true);
			dailyQuests.SetActive (false);
			allianceQuests.SetActive(false);
			vipQuests.SetActive(false);
			if(windowTitle != null)
				windowTitle.text = I2.Loc.ScriptLocalization.CityQuests;
			break;
		case QuestsType.DailyQuests:
			cityQuests.SetActive (false);
			dailyQuests.SetActive (true);
			allianceQuests.SetActive(false);
			vipQuests.SetActive(false);
			if(windowTitle != null)
				windowTitle.text = I2.Loc.ScriptLocalization.DailyQuests;
			break;
		case QuestsType.AllianceQuests:
			cityQuests.SetActive (false);
			dailyQuests.SetActive (false);
			allianceQuests.SetActive(true);
			vipQuests.SetActive(false);
			if(windowTitle != null)
				windowTitle.text = I2.Loc.ScriptLocalization.AllianceQuests;
			break;
		case QuestsType.VipQuests:
			cityQuests.SetActive (false);
			dailyQuests.SetActive (false);
			allianceQuests.SetActive(false);
			vipQuests.SetActive(true);
			if(windowTitle != null)
				windowTitle.text = I2.Loc.ScriptLocalization.VipQuests;
			break;
		}
	}

}
