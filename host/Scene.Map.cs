// The start: the kingdom view of the scene (map grid, tile windows, troop selector, march list, bookmarks).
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
			march.marchCollider = march.animator.gameObject.AddComponent<BoxCollider>();
			march.marchCollider.size = new Vector3(96, 96, 1);
			// The tile modals carry their windows; the troop selector window is the panel of its script.
			gm.uiModals.kingdomTileDetails.GetComponent<KingdomTileDetailsWindow>();
			gm.uiModals.terrainTileDetails.GetComponent<TerrainTileDetailsWindow>();
			gm.uiModals.monsterTileDetails.GetComponent<MonsterTileDetailsWindow>();
			gm.uiModals.resourceGatherTileDetails.GetComponent<KingdomTileGatheringWindow>();
			UISelectMarchTroops selector = gm.uiScripts.uiSelectMarchTroops;
			gm.uiWindows.marchTroopSelector = selector.GetComponent<UIPanel>();
			Child(selector.startMarchButton.transform, "Label").AddComponent<UILabel>();
			selector.troopSelectorOverlay.startMarchButton = selector.startMarchButton;
			selector.troopSelectorOverlay.autoSelectTroopsButton = selector.queueMaxButton;
			selector.marchPresetHolder.grid = Child(selector.marchPresetHolder.transform, "Grid").AddComponent<UIGrid>();
			// Prefabs are active objects kept under an inactive holder, so their copies start active.
			Transform prefabs = Root("Map Prefabs", false).transform;
			selector.marchPresetHolder.presetButtonPrefab = PresetButton(prefabs);
			Wire(selector.savePresetButton.gameObject, selector, "SaveMarchPreset");
			Wire(selector.resetPresetButton.gameObject, selector, "ResetMarchPreset");
			GameObject unit = Child(prefabs, "selectMarchTroopsItem");
			unit.AddComponent<UIWidget>();
			UISelectMarchTroopsItem item = unit.AddComponent<UISelectMarchTroopsItem>();
			item.slider = Child(unit.transform, "Slider").AddComponent<UISlider>();
			item.slider.gameObject.AddComponent<BoxCollider>();
			EventDelegate.Add(item.slider.onChange, new EventDelegate(item, "SliderChanged"));
			selector.unitPrefab = unit;
			selector.grid.gameObject.SetActive(true);
			// The march list adds its rows under its grid; a row's progress bar fills a sprite.
			UIMarchMenu marchMenu = gm.uiWindows.marchMenu.GetComponent<UIMarchMenu>();
			marchMenu.grid.gameObject.SetActive(true);
			UIProgressBar marchBar = marchMenu.prefab.GetComponent<UIMarchMenuItem>().marchProgressBar;
			marchBar.foregroundWidget = Child(marchBar.transform, "Foreground").AddComponent<UISprite>();
			UIInput bookmarkName = gm.uiModals.bookmarksModal.nameInput;
			bookmarkName.label = Child(bookmarkName.transform, "Label").AddComponent<UILabel>();
			EventDelegate.Add(bookmarkName.onChange, new EventDelegate(gm.uiModals.bookmarksModal, "UpdateCharsLeftLabel"));
		}
	}
}
