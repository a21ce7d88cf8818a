/*
 * Forwards a click to the empire quests window, passing this picker's configured quest type.
 */
using UnityEngine;

public class UIQuestsTypePicker : MonoBehaviour
{
	public UIEmpireQuests.QuestsType QuestType;

	public void OnClick()
	{
		GameManager.Instance.uiScripts.uiEmpireQuests.PickQuestsTypes(this.QuestType);
	}
}
