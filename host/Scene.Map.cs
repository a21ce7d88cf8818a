// The start: the kingdom view of the scene (map grid, tile windows, troop selector, march list, bookmarks, home indicator).
using System;
using System.Reflection;
using UnityEngine;

namespace Host
{
	public static partial class Scene
	{
		// The kingdom view: inactive until the switch button shows it, so its grid, pool and
		// cell subscriptions wake only then. The world tile prefab is an inactive object outside the scene.
		// Its pixels are scaled into world units as NGUI's root does (2 / screen height), away from the other
		// windows, so its camera shows a tile where the grid lays it out; a tap on it goes through TouchHandler.
		static void Kingdom(GameManager gm, Transform root)
		{
			GameObject view = Child(root, "Kingdom View");
			view.SetActive(false);
			view.transform.localPosition = new Vector3(10000, 0, 0);
			view.transform.localScale = Vector3.one * (2f / Screen.height);
			gm.uiWindows.kingdomView = view.AddComponent<UIPanel>();
			view.AddComponent<UIKingdomView>();
			view.AddComponent<TouchHandler>();
			gm.uiComponents.kingdomView = view;
			Camera camera = Child(view.transform, "Kingdom Camera").AddComponent<Camera>();
			camera.tag = "KingdomCamera";
			Child(view.transform, "Terrain Collider").tag = "DragBoxColliderWorldTerrain";
			Child(view.transform, "WorldTiles").AddComponent<PathologicalGames.SpawnPool>();
			GameObject scroll = Child(view.transform, "Kingdom Scroll View");
			scroll.AddComponent<UIPanel>();
			scroll.AddComponent<UIScrollView>();
			GameObject prefab = Root("worldTile", false);
			prefab.tag = "KingdomTile";
			WorldTile worldTile = prefab.AddComponent<WorldTile>();
			worldTile.touchCollider.size = new Vector3(192, 96, 1);
			// The wonder's and the monster's sprites and the wonder's flag sit in holders the tile shows or hides.
			worldTile.wonderSprite.transform.SetParent(Child(prefab.transform, "Wonder").transform, false);
			worldTile.monsterRenderer.transform.SetParent(Child(prefab.transform, "Monster").transform, false);
			worldTile.wonderCountryFlag.transform.SetParent(Child(prefab.transform, "Wonder Flag").transform, false);
			prefab.AddComponent<UIModalButton>();
			KingdomGridHandler grid = Child(scroll.transform, "Grid").AddComponent<KingdomGridHandler>();
			grid.WorldTilePrefab = prefab;
			grid.scrollView = scroll;
			grid.KingdomCamera = camera;
			Child(view.transform, "Cells").AddComponent<CellSubscriptionManager>();
			MarchManager marches = UnityEngine.Object.FindObjectOfType<MarchManager>();
			marches.kingdomContainer = grid.gameObject;
			// A march is drawn by its animated sprite, which carries the collider a tap finds.
			marches.marchPrefab.tag = "KingdomMarch";
			March march = marches.marchPrefab.AddComponent<March>();
			marches.marchPrefab.AddComponent<UIModalButton>();
			march.animator.gameObject.SetActive(true);
			march.marchCollider = march.animator.gameObject.AddComponent<BoxCollider>();
			march.marchCollider.size = new Vector3(96, 96, 1);
			// Prefabs are active objects kept under an inactive holder, so their copies start active.
			Transform prefabs = Root("Map Prefabs", false).transform;
			TileWindows(gm, prefabs);
			// The troop selector window is the panel of its script; max fills the march, start sends it.
			UISelectMarchTroops selector = gm.uiScripts.uiSelectMarchTroops;
			gm.uiWindows.marchTroopSelector = selector.GetComponent<UIPanel>();
			Child(selector.startMarchButton.transform, "Label").AddComponent<UILabel>();
			Wire(selector.startMarchButton.gameObject, selector, "BeginMarch");
			Wire(selector.queueMaxButton.gameObject, selector, "QueueMax");
			selector.troopSelectorOverlay.startMarchButton = selector.startMarchButton;
			selector.troopSelectorOverlay.autoSelectTroopsButton = selector.queueMaxButton;
			selector.staminaLabel.transform.SetParent(selector.staminaHolder.transform, false);
			Back(selector.gameObject);
			selector.marchPresetHolder.grid = Child(selector.marchPresetHolder.transform, "Grid").AddComponent<UIGrid>();
			selector.marchPresetHolder.presetButtonPrefab = PresetButton(prefabs);
			Wire(selector.savePresetButton.gameObject, selector, "SaveMarchPreset");
			Wire(selector.resetPresetButton.gameObject, selector, "ResetMarchPreset");
			GameObject unit = Child(prefabs, "selectMarchTroopsItem");
			unit.AddComponent<UIWidget>();
			UISelectMarchTroopsItem item = unit.AddComponent<UISelectMarchTroopsItem>();
			item.slider = Child(unit.transform, "Slider").AddComponent<UISlider>();
			item.slider.gameObject.AddComponent<BoxCollider>();
			EventDelegate.Add(item.slider.onChange, new EventDelegate(item, "SliderChanged"));
			item.selectedNrOfSoldiersLabel.gameObject.SetActive(true);
			selector.unitPrefab = unit;
			selector.grid.gameObject.SetActive(true);
			// The confirmation modal's buttons are on screen whenever it is.
			gm.uiModals.generalModalWithConfirmation.okButton.gameObject.SetActive(true);
			gm.uiModals.generalModalWithConfirmation.cancelButton.gameObject.SetActive(true);
			UIScoutModal scout = gm.uiModals.scoutModal;
			Wire(scout.scoutButton.gameObject, scout, "StartScout");
			// A report's coordinates open their options: copy them, or go there on the map.
			UIModalCoordinatesOptions options = gm.uiModals.coordinatesOptionModal;
			MapButton(options.transform, "Copy", options, "CopyCoordinates");
			MapButton(options.transform, "Go To Map", options, "GoToMap");
			// The home indicator shows the castle's distance once the map is far from it; a tap on it goes back there.
			MapHomeIndicator home = gm.uiScripts.uiMapHomeIndicator;
			home.name = "Home Indicator";
			home.arrow.transform.SetParent(home.container.transform, false);
			home.distance.transform.SetParent(home.container.transform, false);
			Wire(home.container, home, "GoToCastle");
			Marches(gm, prefabs);
			Bookmarks(gm, prefabs);
		}

		// The tile windows a tap on the map opens, each on its modal panel, with the buttons of its prefab.
		static void TileWindows(GameManager gm, Transform prefabs)
		{
			KingdomTileDetailsWindow castle = gm.uiModals.kingdomTileDetails.GetComponent<KingdomTileDetailsWindow>();
			Transform others = castle.buttonsForOtherCities.transform;
			foreach (GameObject part in new[] { castle.enemy, castle.ally, castle.oneButtonContainer, castle.twoButtonsContainer })
				part.transform.SetParent(others, false);
			MapButton(castle.enemy.transform, "Attack", castle, "ShowAttackSelectTroops");
			MapButton(castle.enemy.transform, "Scout", castle, "StartScout");
			MapButton(castle.enemy.transform, "Rally", castle, "OpenRally");
			MapButton(castle.ally.transform, "Reinforce", castle, "SendReinforcements");
			MapButton(castle.ally.transform, "Trade", castle, "ShowSendResourcesWindow");
			MapButton(castle.oneButtonContainer.transform, "Message", castle, "ComposeMessage");
			MapButton(castle.twoButtonsContainer.transform, "Message", castle, "ComposeMessage");
			MapButton(castle.twoButtonsContainer.transform, "Invite", castle, "InviteInAlliance");
			MapButton(castle.transform, "Copy", castle, "CopyCoordinates");
			castle.wonderTitleLabel.transform.SetParent(castle.titleContainer.transform, false);
			castle.wonderTitleBackgroundSprite.transform.SetParent(castle.titleContainer.transform, false);
			Wire(castle.bookmarkButton.gameObject, castle, "OpenBookmarkModal");
			Wire(castle.assignTitleButton.gameObject, castle, "AssignTitle");
			TerrainTileDetailsWindow terrain = gm.uiModals.terrainTileDetails.GetComponent<TerrainTileDetailsWindow>();
			Wire(terrain.teleportButton.gameObject, terrain, "StartTeleport");
			Wire(terrain.bookmarkButton.gameObject, terrain, "OpenBookmarkModal");
			// A tile of the wonder's forest; its warning shows while the castle has a peace shield.
			ForestTileDetailsWindow forest = gm.uiModals.wonderForestTileDetails.GetComponent<ForestTileDetailsWindow>();
			Wire(forest.teleportButton.gameObject, forest, "StartTeleport");
			Child(forest.activeShieldWarning.transform, "Label").AddComponent<UILabel>().text = "A castle in the forest has no shield";
			MonsterTileDetailsWindow monster = gm.uiModals.monsterTileDetails.GetComponent<MonsterTileDetailsWindow>();
			Wire(monster.attackButton.gameObject, monster, "ShowAttackSelectTroops");
			MapButton(monster.transform, "Copy", monster, "CopyCoordinates");
			// A reward row is a label beside its icon.
			for (int i = 0; i < monster.listOfRewards.Length; i++) {
				UIMonsterReward reward = monster.listOfRewards[i];
				reward.label.transform.SetParent(reward.transform, false);
				reward.icon.transform.SetParent(reward.transform, false);
			}
			// The occupy button's click is set by the window itself.
			KingdomTileGatheringWindow field = gm.uiModals.resourceGatherTileDetails.GetComponent<KingdomTileGatheringWindow>();
			field.occupyButton.AddComponent<UIButton>();
			field.progressBarLabel.transform.SetParent(field.progressBar.transform, false);
			GameObject load = Child(field.transform, "Total Load");
			field.totalLoadLabel.transform.SetParent(load.transform, false);
			field.totalLoadAvailable.transform.SetParent(load.transform, false);
			Wire(field.recallGatheringTroopsButton, field, "RecallGatheringTroops");
			Wire(field.attackGatheringTroopsButton, field, "AttackGatheringTroops");
			Wire(field.scoutGatheringTroopsButton, field, "StartScout");
			Wire(field.bookmarkButton.gameObject, field, "OpenBookmarkModal");
			MapButton(field.transform, "Copy", field, "CopyCoordinates");
		}

		// The player's marches: the HUD's march-list button and its rows, the details of a tapped march, and the
		// incoming-marches button that opens the watchtower with a row an incoming march and its details.
		static void Marches(GameManager gm, Transform prefabs)
		{
			UIMarchMenu menu = gm.uiWindows.marchMenu.GetComponent<UIMarchMenu>();
			Back(menu.gameObject);
			gm.uiComponents.marchMenuButton.name = "March List";
			Open(gm.uiComponents.marchMenuButton, gm.uiWindows.marchMenu);
			menu.grid.transform.SetParent(menu.scrollView.transform, false);
			menu.scrollView.gameObject.SetActive(true);
			menu.grid.gameObject.SetActive(true);
			GameObject row = menu.prefab;
			row.name = "March";
			row.transform.SetParent(prefabs, false);
			row.AddComponent<UIDragScrollView>().scrollView = menu.scrollView;
			UIMarchMenuItem item = row.GetComponent<UIMarchMenuItem>();
			UIProgressBar bar = item.marchProgressBar;
			bar.foregroundWidget = Child(bar.transform, "Foreground").AddComponent<UISprite>();
			MarchDetailsWindow details = gm.uiModals.marchDetails.GetComponent<MarchDetailsWindow>();
			details.marchRecallButton.transform.SetParent(details.myUserButtonsContainer.transform, false);
			details.speedUpButton.transform.SetParent(details.myUserButtonsContainer.transform, false);
			Wire(details.marchRecallButton, details, "StartMarchRecall");
			Wire(details.speedUpButton, details, "ShowMarchSpeedUps");
			// The watchtower is the building window's part for that building.
			GameObject incoming = gm.uiComponents.incomingMarchButton;
			incoming.name = "Incoming Marches";
			incoming.GetComponent<UIIncomingMarchesButton>();
			UIBuildingDetails building = gm.uiScripts.uiBuildingDetails = gm.uiWindows.buildingDetails.GetComponent<UIBuildingDetails>();
			UIWatchtower watchtower = building.contentType.watchtower.GetComponent<UIWatchtower>();
			GameObject list = Child(watchtower.transform, "Incoming");
			list.AddComponent<UIPanel>();
			list.AddComponent<UIScrollView>();
			watchtower.grid.transform.SetParent(list.transform, false);
			watchtower.grid.gameObject.SetActive(true);
			GameObject threat = watchtower.prefab;
			threat.name = "Incoming March";
			threat.transform.SetParent(prefabs, false);
			threat.AddComponent<UIWidget>();
			UIIncomingMarchMenuItem threatRow = threat.GetComponent<UIIncomingMarchMenuItem>();
			threatRow.incomingMarchButton = threat.AddComponent<UIButton>();
			threat.AddComponent<UIWindowButton>().action = UIWindowButton.Action.Show;
			UIIncomingMarchDetails march = gm.uiWindows.incomingMarchDetails.GetComponent<UIIncomingMarchDetails>();
			Back(march.gameObject);
			GameObject troops = Child(march.transform, "Troops");
			troops.AddComponent<UIScrollView>();
			march.grid.transform.SetParent(troops.transform, false);
			march.grid.gameObject.SetActive(true);
			GameObject troop = march.incomingTroopsPrefab;
			troop.transform.SetParent(prefabs, false);
			troop.AddComponent<UIWidget>();
			troop.GetComponent<UIRowListing>();
			Wire(march.seeEnemyButton.gameObject, march, "ShowEnemyOnMap");
		}

		// The bookmark modal (name, one avatar a kind, save) and the bookmarks window with its kind tabs and a row a bookmark.
		static void Bookmarks(GameManager gm, Transform prefabs)
		{
			UIBookmarksModal modal = gm.uiModals.bookmarksModal;
			UIInput name = modal.nameInput;
			name.label = Child(name.transform, "Label").AddComponent<UILabel>();
			name.gameObject.SetActive(true);
			EventDelegate.Add(name.onChange, new EventDelegate(modal, "UpdateCharsLeftLabel"));
			Wire(modal.confirmButton.gameObject, modal, "SaveBookmark");
			modal.grid.gameObject.SetActive(true);
			foreach (Bookmark.AvatarType kind in new[] { Bookmark.AvatarType.Favourite, Bookmark.AvatarType.Friend, Bookmark.AvatarType.Enemy }) {
				GameObject avatar = Child(modal.grid.transform, kind.ToString());
				avatar.AddComponent<UISprite>();
				avatar.AddComponent<UIBookmarkAvatar>().index = (int)kind;
			}
			// The kingdom view's top menu opens the list (its script is put on the menu with the menu's other buttons).
			GameObject list = Child(gm.uiComponents.kingdomViewTopMenu.transform, "Bookmarks Button");
			EventDelegate.Add(list.AddComponent<UIButton>().onClick, () => gm.uiScripts.uiKingdomViewTopMenu.OpenBookmarksWindow());
			UIBookmarksWindow window = gm.uiWindows.uiBookmarksWindow.GetComponent<UIBookmarksWindow>();
			Back(window.gameObject);
			// One tab a kind, named as the window reads them; All is on when it opens.
			foreach (UIToggle tab in new[] { window.allToggle, window.favouriteToggle, window.friendToggle, window.enemyToggle }) {
				tab.name = tab.name.Substring(0, 1).ToUpper() + tab.name.Substring(1).Replace("Toggle", "");
				tab.group = 1;
				tab.gameObject.SetActive(true);
				EventDelegate.Add(tab.onChange, new EventDelegate(window, "RefreshView"));
			}
			window.allToggle.startsActive = true;
			window.emptyStateLabel.transform.SetParent(window.emptyState.transform, false);
			window.grid.transform.SetParent(window.scrollView.transform, false);
			window.scrollView.gameObject.SetActive(true);
			window.grid.gameObject.SetActive(true);
			GameObject row = window.bookmarkPrefab;
			row.name = "Bookmark";
			row.transform.SetParent(prefabs, false);
			row.AddComponent<UIWidget>();
			UIBookmarkListItem item = row.GetComponent<UIBookmarkListItem>();
			MapButton(row.transform, "Edit", item, "EditBookmark");
			MapButton(row.transform, "Delete", item, "DeleteBookmark");
			MapButton(row.transform, "See On Map", item, "SeeOnMap");
			MapButton(row.transform, "Copy", item, "CopyCoordinates");
		}

		// A button of a window's prefab, calling the window's handler.
		static GameObject MapButton(Transform parent, string name, MonoBehaviour target, string method)
		{
			GameObject button = Child(parent, name);
			Wire(button, target, method);
			return button;
		}
	}
}
