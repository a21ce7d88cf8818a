// The start: the rally, reinforcement, embassy and wonder windows of the scene.
using System;
using System.Reflection;
using UnityEngine;

namespace Host
{
	public static partial class Scene
	{
		// The reinforcement status modal, the troop selector's
		// rally time choices; the embassy and hall of war parts of the building window; the rally window with its slots;
		// the alliance profile's rally buttons; the wonder's tile window, its titles, title assignment and garrison windows.
		// Row layouts are active objects under an inactive holder, so their copies start active.
		static void Rally(GameManager gm)
		{
			Transform prefabs = Root("Rally Prefabs", false).transform;

			// A button on a child of parent, calling method on target, labelled as the player reads it.
			UIButton Button(Transform parent, string name, MonoBehaviour target, string method)
			{
				GameObject go = Child(parent, name);
				go.AddComponent<UIWidget>();
				go.AddComponent<BoxCollider>();
				UIButton button = go.AddComponent<UIButton>();
				Child(go.transform, "Label").AddComponent<UILabel>().text = name;
				if (target != null)
					EventDelegate.Add(button.onClick, new EventDelegate(target, method));
				return button;
			}
			// A placeholder button shown under parent with its name; wired to the method when one is given.
			UIButton Shown(UIButton button, Transform parent, string name, MonoBehaviour target = null, string method = null)
			{
				button.name = name;
				button.transform.SetParent(parent, false);
				button.gameObject.SetActive(true);
				if (target != null)
					EventDelegate.Add(button.onClick, new EventDelegate(target, method));
				return button;
			}
			// The window's back button: the window before it shows again.
			void BackButton(Component window)
			{
				UIWindowButton back = Button(window.transform, "Back", null, null).gameObject.AddComponent<UIWindowButton>();
				back.action = UIWindowButton.Action.GoBack;
			}
			// A label put under parent (a state or holder the code shows), so it shows with it.
			void Under(UILabel label, GameObject parent)
			{
				label.transform.SetParent(parent.transform, false);
			}
			// The views a window switches between sit under its view holder.
			void Views(GameObject holder, params GameObject[] views)
			{
				holder.SetActive(true);
				foreach (GameObject view in views)
					view.transform.SetParent(holder.transform, false);
			}

			// The reinforcement status modal: the target's embassy fill, or its "no embassy" state.
			UIReinforceStatusModal status = gm.uiModals.reinforceStatusModal;
			Shown(status.sendReinforcementsButton, status.transform, "Send Reinforcements");
			Child(status.sendReinforcementsButton.transform, "Label").AddComponent<UILabel>().text = "Send Reinforcements";
			status.progressBar.transform.SetParent(status.embassyState.transform, false);
			Under(status.progressBarLabel, status.embassyState);
			Child(status.noEmbassyState.transform, "Label").AddComponent<UILabel>().text = "The target has no embassy";

			// The troop selector's rally time: the chosen time, the button opening the choices, one button a choice.
			UISelectMarchTroops selector = gm.uiScripts.uiSelectMarchTroops;
			UIRallyTimeSelector times = selector.rallyTimeSelector;
			Under(selector.rallyTimeLabel, selector.rallyTimeHolder.gameObject);
			Button(selector.rallyTimeHolder.transform, "Change", times, "OpenTimeSelector");
			UILabel[] timeLabels = { times.minutes5Button, times.minutes15Button, times.minutes30Button, times.hour1Button, times.hours8Button };
			string[] timeNames = { "5 Minutes", "15 Minutes", "30 Minutes", "1 Hour", "8 Hours" };
			for (int i = 0; i < timeLabels.Length; i++) {
				UIButton choice = Shown(times.timeSelectButtons[i], times.transform, timeNames[i]);
				choice.gameObject.AddComponent<BoxCollider>();
				Under(timeLabels[i], choice.gameObject);
			}

			// The building window's embassy part: capacity, the troops stationed here (a row a troop), send them home.
			UIBuildingDetails building = gm.uiWindows.buildingDetails.GetComponent<UIBuildingDetails>();
			UIEmbassyWindow embassy = building.contentType.embassy.AddComponent<UIEmbassyWindow>();
			embassy.name = "Embassy Window";
			Shown(embassy.sendReinforcementsHome, embassy.transform, "Send Home");
			Child(embassy.sendReinforcementsHome.transform, "Label").AddComponent<UILabel>().text = "Send Home";
			Shown(embassy.moreInformation, embassy.transform, "More Information");
			Views(embassy.viewHolder, embassy.activeReinforcementsView, embassy.noReinforecementsView, embassy.noAllianceView);
			Child(embassy.noReinforecementsView.transform, "Label").AddComponent<UILabel>().text = "No reinforcements";
			Child(embassy.noAllianceView.transform, "Label").AddComponent<UILabel>().text = "Join an alliance to receive reinforcements";
			Scrolled(embassy.scrollView, embassy.activeReinforcementsView.transform, embassy.grid);
			GameObject troopRow = Child(prefabs, "troopReinforcementListing");
			troopRow.AddComponent<UIWidget>();
			troopRow.AddComponent<UITroopReinforcementListing>();
			embassy.troopPrefab = troopRow;

			// The building window's hall of war part: its tabs show the alliance's rallies and the ones against it.
			UIHallOfWarWindow hall = gm.uiScripts.uiHallOfWarWindow = building.contentType.hallOfWar.AddComponent<UIHallOfWarWindow>();
			hall.name = "Hall of War";
			UIOffensiveRallyView offensive = Child(hall.transform, "War Rallies").AddComponent<UIOffensiveRallyView>();
			offensive.rallyItemPrefab = RallyList(offensive.viewHolder, offensive.activeRallyView, offensive.noRallyView, offensive.noAllianceView, offensive.scrollView, offensive.grid, prefabs);
			UIDefensiveRallyView defensive = Child(hall.transform, "Defense Rallies").AddComponent<UIDefensiveRallyView>();
			defensive.rallyItemPrefab = RallyList(defensive.viewHolder, defensive.activeRallyView, defensive.noRallyView, defensive.noAllianceView, defensive.scrollView, defensive.grid, prefabs);
			offensive.gameObject.SetActive(false);
			defensive.gameObject.SetActive(false);
			foreach ((UIToggle tab, UILabel badge, GameObject view, string name) in new[] { (hall.warRallyTab, hall.warRallyTabNotification, offensive.gameObject, "War Tab"), (hall.defenseRallyTab, hall.defenseRallyTabNotification, defensive.gameObject, "Defense Tab") }) {
				tab.name = name;
				tab.gameObject.SetActive(true);
				tab.gameObject.AddComponent<BoxCollider>();
				tab.group = 17;
				EventDelegate.Add(tab.onChange, () => NGUITools.SetActive(view, tab.value));
				badge.transform.SetParent(Child(tab.transform, "Notification").transform, false);
			}

			// The rally window: target, owner, troops and timer above fifty slots, the rally's members and its free slot.
			UIRally rally = gm.uiScripts.uiRally = gm.uiWindows.rally.GetComponent<UIRally>();
			rally.name = "Rally Details";
			Shown(rally.seeOnMapButton, rally.transform, "See On Map");
			BackButton(rally);
			rally.rallyProgressBar.foregroundWidget = Child(rally.rallyProgressBar.transform, "Foreground").AddComponent<UISprite>();
			Scrolled(rally.scrollView, rally.transform, rally.table);
			GameObject slotRow = Child(prefabs, "rallySlot");
			slotRow.AddComponent<UIWidget>();
			slotRow.AddComponent<UIButton>();
			UIRallySlot slot = slotRow.AddComponent<UIRallySlot>();
			rally.rallySlotPrefab = slotRow;
			Views(slot.stateHolder, slot.joined, slot.free, slot.empty);
			Shown(slot.joinSlotButton, slot.free.transform, "Join").gameObject.AddComponent<BoxCollider>();
			Under(slot.joinSlotButtonLabel, slot.joinSlotButton.gameObject);
			Under(slot.playerName, slot.joined);
			Under(slot.playerTroops, slot.joined);
			slot.ralliedStatus.transform.SetParent(slot.joined.transform, false);
			slot.marchingStatus.transform.SetParent(slot.joined.transform, false);
			Child(slot.ralliedStatus.transform, "Label").AddComponent<UILabel>().text = "Rallied";
			slot.marchingProgressBar.transform.SetParent(slot.marchingStatus.transform, false);
			Under(slot.marchingProgressBarLabel, slot.marchingStatus);
			slot.troopContainer.gameObject.SetActive(false);
			slot.gridHeight.transform.SetParent(slot.troopContainer.transform, false);
			slot.troopContainerGrid = slot.gridHeight;
			GameObject troopDetail = Child(prefabs, "troopDetail");
			troopDetail.AddComponent<UIWidget>();
			troopDetail.AddComponent<UITroopDetailContainer>();
			slot.troopDetailPrefab = troopDetail;

			// The alliance profile's rally buttons, shown while the alliance has rallies and the player a hall of war.
			UIAllianceProfile profile = gm.uiWindows.allianceProfile.GetComponent<UIAllianceProfile>();
			foreach ((GameObject go, string method, string name) in new[] { (profile.offensiveRallyButton, "ShowOffensiveRallies", "Offensive Rallies"), (profile.defensiveRallyButton, "ShowDefensiveRallies", "Defensive Rallies") }) {
				go.name = name;
				go.transform.SetParent(profile.menuHolderGrid.transform, false);
				go.AddComponent<UIWidget>();
				go.AddComponent<BoxCollider>();
				EventDelegate.Add(go.AddComponent<UIButton>().onClick, new EventDelegate(profile, method));
				Child(go.transform, "Label").AddComponent<UILabel>().text = name;
			}

			// The wonder's tile window: its status and king; the alliance holding it reinforces it and sees its titles,
			// the others attack, scout or rally against it.
			WonderTileDetailsWindow wonder = gm.uiModals.wonderBuildingTileDetails.GetComponent<WonderTileDetailsWindow>();
			wonder.name = "Wonder Tile Details";
			Under(wonder.kingLabel, wonder.ownedLabelsHolder);
			Under(wonder.allianceLabel, wonder.ownedLabelsHolder);
			Shown(wonder.attackButton, wonder.notOwnedButtonsHolder.transform, "Attack", wonder, "ShowAttackSelectTroops");
			Shown(wonder.scoutButton, wonder.notOwnedButtonsHolder.transform, "Scout", wonder, "StartScout");
			Shown(wonder.rallyButton, wonder.notOwnedButtonsHolder.transform, "Rally", wonder, "OpenRally");
			Button(wonder.ownedButtonsHolder.transform, "Reinforce", wonder, "SendReinforcements");
			Button(wonder.ownedButtonsHolder.transform, "Titles", wonder, "OpenTitlesView");

			// The wonder's titles: the king with his bonus, then a row a title with its holder.
			GameObject titleRow = Child(prefabs, "wonderTitleItem");
			titleRow.AddComponent<UIWidget>();
			UIWonderTitleItem title = titleRow.AddComponent<UIWonderTitleItem>();
			Shown(title.assignButton, titleRow.transform, "Assign").gameObject.AddComponent<BoxCollider>();
			UIWonder titles = gm.uiWindows.uiWonderView.GetComponent<UIWonder>();
			titles.name = "Wonder";
			titles.prefab = titleRow;
			BackButton(titles);
			Scrolled(titles.scrollView, titles.transform, titles.grid);
			Under(titles.kingNameLabel, titles.kingHolder);
			Under(titles.kingBonusLabel, titles.kingHolder);
			Button(titles.kingHolder.transform, "See On Map", titles, "ShowKingOnMap");
			Shown(titles.informationButton, titles.transform, "Information");
			Shown(titles.ReinforcementsButton, titles.transform, "Reinforcements", titles, "ShowReinforcements");

			// A king gives a title to the castle he tapped: a row a title, each with its assign button.
			UIWonderAssignTitles assign = gm.uiWindows.uiWonderAssignTitlesView.GetComponent<UIWonderAssignTitles>();
			assign.name = "Assign Titles";
			assign.prefab = titleRow;
			BackButton(assign);
			Scrolled(assign.scrollView, assign.transform, assign.grid);

			// The wonder's garrison: its fill, the troops stationed there (a row a troop), the reinforce button.
			UIWonderReinforcements garrison = gm.uiWindows.uiWonderReinforcementsView.GetComponent<UIWonderReinforcements>();
			garrison.name = "Wonder Reinforcements";
			BackButton(garrison);
			Shown(garrison.reinforceButton, garrison.transform, "Reinforce", garrison, "Reinforce");
			Child(garrison.noReinforcementsHolder.transform, "Label").AddComponent<UILabel>().text = "No reinforcements";
			Scrolled(garrison.scrollView, garrison.reinforcementsTableHolder.transform, garrison.grid);
			GameObject garrisonRow = Child(prefabs, "rowListing");
			garrisonRow.AddComponent<UIWidget>();
			garrisonRow.AddComponent<UIRowListing>();
			garrison.prefab = garrisonRow;
		}

		// A window's list: its scroll view under parent, the rows' grid or table in it.
		static void Scrolled(UIScrollView scroll, Transform parent, Component grid)
		{
			scroll.transform.SetParent(parent, false);
			scroll.gameObject.SetActive(true);
			grid.transform.SetParent(scroll.transform, false);
			grid.gameObject.SetActive(true);
		}

		// A rally list of the hall of war: its states under its holder, a row a rally (owner, target, troops, timer)
		// opening the rally window.
		static GameObject RallyList(GameObject holder, GameObject active, GameObject none, GameObject noAlliance, UIScrollView scroll, UIGrid grid, Transform prefabs)
		{
			holder.SetActive(true);
			foreach (GameObject state in new[] { active, none, noAlliance })
				state.transform.SetParent(holder.transform, false);
			Child(none.transform, "Label").AddComponent<UILabel>().text = "No rallies";
			Child(noAlliance.transform, "Label").AddComponent<UILabel>().text = "Join an alliance to rally";
			Scrolled(scroll, active.transform, grid);
			GameObject row = Child(prefabs, "rallyListing");
			row.AddComponent<UIWidget>();
			row.AddComponent<BoxCollider>();
			row.AddComponent<UIButton>();
			UIRallyListing listing = row.AddComponent<UIRallyListing>();
			listing.rallyProgressBar.foregroundWidget = Child(listing.rallyProgressBar.transform, "Foreground").AddComponent<UISprite>();
			return row;
		}
	}
}
