// The start: the city's scene parts (tiles, building windows, build menu, requirements, queue bars, train menu).
using System;
using System.Reflection;
using UnityEngine;

namespace Host
{
	public static partial class Scene
	{
		// The city's building windows: the build menu (each entry a button holding its warning label, opening the
		// requirements window), the queue's timer bar, and the knights overlay.
		static void City(GameManager gm, Transform root)
		{
			GameObject menu = Child(root, "Construct Building");
			menu.SetActive(false);
			gm.uiWindows.constructBuildingList = menu.AddComponent<UIPanel>();
			UIConstructBuilding construct = menu.AddComponent<UIConstructBuilding>();
			gm.uiScripts.uiConstructBuilding = construct;
			GameObject window = Child(root, "Building Requirements");
			window.SetActive(false);
			gm.uiWindows.buildingRequirements = window.AddComponent<UIPanel>();
			UIBuildingRequirements requirements = gm.uiScripts.uiBuildingRequirements = window.AddComponent<UIBuildingRequirements>();
			requirements.requirements.grid.transform.SetParent(Child(window.transform, "Requirements").AddComponent<UIWidget>().transform, false);
			Child(requirements.requirements.row.transform, "Icon").AddComponent<UISprite>();
			foreach (object group in new object[] { construct.ruralBuildings, construct.urbanBuildings })
				foreach (FieldInfo field in group.GetType().GetFields())
					if (field.GetValue(group) is UILabel label) {
						GameObject entry = Child(construct.transform, field.Name.Replace("WarningLabel", ""));
						entry.tag = group is UrbanBuildings ? "Urban" : "Rural";
						EventDelegate.Add(entry.AddComponent<UIButton>().onClick, () => requirements.ShowConstructionRequirements(0));
						UIWindowButton open = entry.AddComponent<UIWindowButton>();
						open.window = gm.uiWindows.buildingRequirements;
						open.action = UIWindowButton.Action.Show;
						label.transform.SetParent(entry.transform, false);
					}
			GameObject bar = gm.uiScripts.uiQueue.queueTimerPrefab;
			bar.AddComponent<UIWidget>();
			UIProgressBar progress = bar.AddComponent<UIProgressBar>();
			UIQueueTimer timer = bar.GetComponent<UIQueueTimer>();
			timer.progressBar = progress;
			timer.speedUpButton.gameObject.AddComponent<UIWindowButton>().action = UIWindowButton.Action.Show;
			timer.freeVideoAdButton.gameObject.AddComponent<UIWindowButton>().action = UIWindowButton.Action.Show;
			Child(root, "Knights Overlay").AddComponent<UIKnightsSelectionOverlay>().gameObject.SetActive(false);
			// The train menu of the barracks.
			gm.uiScripts.uiTrainTroopsMenu = Child(root, "Train Troops Menu").AddComponent<UITrainTroopsMenu>();
			gm.uiScripts.uiTrainTroopsMenu.gameObject.SetActive(false);
			TrainTroopsDisplay train = gm.uiScripts.uiTrainTroopsMenu.troops;
			foreach (UILabel cost in new[] { train.foodResourceAmount, train.woodResourceAmount, train.ironResourceAmount, train.stoneResourceAmount, train.silverResourceAmount })
				cost.transform.SetParent(Child(train.resourceGrid.transform, cost.name).transform, false);
		}

		// One city tile as the scene lays it out: tile 0 is the castle, tile 1 the walls.
		static GameObject Tile(Transform parent, int i)
		{
			GameObject tile = Child(parent, "Tile " + i);
			tile.tag = i < 27 ? "Urban" : "Rural";
			if (i == 1)
				tile.AddComponent<UIWidget>();
			GameObject level = Child(tile.transform, "Level");
			level.AddComponent<UISprite>();
			Child(level.transform, "Label").AddComponent<UILabel>();
			UISprite indicator = Child(tile.transform, "Indicator Sprite").AddComponent<UISprite>();
			Child(tile.transform, "Texture").AddComponent<UITexture>();
			Child(tile.transform, "Highlight").AddComponent<TweenAlpha>().enabled = false;
			Child(tile.transform, "Watchtower FX");
			GameObject collider = Child(tile.transform, "Collider");
			UICityTile cityTile = collider.AddComponent<UICityTile>();
			cityTile.tile = tile;
			cityTile.level = level;
			cityTile.indicatorSprite = indicator;
			collider.tag = tile.tag;
			cityTile.uiButton = collider.AddComponent<UIButton>();
			return tile;
		}
	}
}
