// The start: the options, quests, daily reward and event windows of the scene.
using System;
using System.Reflection;
using UnityEngine;

namespace Host
{
	public static partial class Scene
	{
		// The options window with its toggles; the quests window's tabs, the daily reward modal and the event window.
		static void Settings(GameManager gm, Transform root)
		{
			UIOptions options = gm.uiScripts.uiOptions = View<UIOptions>(root, "Options", out _);
			foreach (UIToggleButtons buttons in new[] { options.soundOptions.musicToggle, options.soundOptions.soundFxToggle, options.miscOptions.snowFXToggle }) {
				buttons.gameObject.SetActive(true);
				buttons.toggle.gameObject.SetActive(true);
			}
			// The quests window's four tabs are the quest list windows.
			UIEmpireQuests empireQuests = gm.uiScripts.uiEmpireQuests;
			UICityQuests cityQuests = gm.uiWindows.cityQuests.GetComponent<UICityQuests>();
			cityQuests.recommendedQuestDisplay = Child(cityQuests.transform, "Recommended Quest").AddComponent<QuestDisplay>();
			empireQuests.cityQuests = cityQuests.gameObject;
			empireQuests.dailyQuests = gm.uiWindows.dailyQuests.GetComponent<UIDailyQuests>().gameObject;
			empireQuests.allianceQuests = gm.uiWindows.allianceQuests.GetComponent<UIAllianceQuests>().gameObject;
			empireQuests.vipQuests = gm.uiWindows.vipQuests.GetComponent<UIVipQuests>().gameObject;
			// The daily reward modal is the window's panel; its button rows hold buttons it finds by name.
			UIDailyRewardsModal dailyRewards = gm.uiScripts.uiDailyRewardsModal;
			gm.uiWindows.dailyRewardsModal = dailyRewards.GetComponent<UIPanel>();
			foreach (string button in new[] { "Collect Button", "Video Ad Button" }) {
				Child(dailyRewards.twoButtons.transform, button).AddComponent<UIButton>();
				Child(dailyRewards.threeButtons.transform, button).AddComponent<UIButton>();
			}
			Child(dailyRewards.threeButtons.transform, "Like Button").AddComponent<UIButton>();
			// The event window's block prefabs (widgets), complete as the scene's prefabs are; inactive objects outside the scene.
			foreach (FieldInfo field in typeof(UIGameEventWindow).GetFields())
				if (field.Name.EndsWith("Prefab")) {
					GameObject block = Root(field.Name, false);
					block.AddComponent<UIWidget>();
					field.SetValue(gm.uiScripts.uiGameEvent, block.AddComponent(field.FieldType));
				}
		}
	}
}
