// The start: the city's scene parts (tiles, building window, build menu, requirements, queue bars, speed-up items,
// barracks and train menu, hospital, research trees, castle and knights, building information).
using System;
using System.Linq;
using System.Reflection;
using UnityEngine;

namespace Host
{
	public static partial class Scene
	{
		// The city's windows: the build menu (each entry a button holding its warning label, opening the requirements
		// window), the requirements window, the queue's timer bar, the building window with its parts, the speed-up
		// items window and the research trees. Row layouts are active objects under an inactive holder.
		static void City(GameManager gm, Transform root)
		{
			Transform prefabs = Root("City Prefabs", false).transform;
			GameObject menu = Child(root, "Construct Building");
			menu.SetActive(false);
			gm.uiWindows.constructBuildingList = menu.AddComponent<UIPanel>();
			UIConstructBuilding construct = menu.AddComponent<UIConstructBuilding>();
			gm.uiScripts.uiConstructBuilding = construct;
			Back(menu);
			GameObject window = Child(root, "Building Requirements");
			window.SetActive(false);
			gm.uiWindows.buildingRequirements = window.AddComponent<UIPanel>();
			UIBuildingRequirements requirements = gm.uiScripts.uiBuildingRequirements = window.AddComponent<UIBuildingRequirements>();
			requirements.requirements.grid.transform.SetParent(Child(window.transform, "Requirements").AddComponent<UIWidget>().transform, false);
			Child(requirements.requirements.row.transform, "Icon").AddComponent<UISprite>();
			requirements.requirements.grid.SetActive(true);
			requirements.rewards.grid.SetActive(true);
			Back(window);
			requirements.header.buildButton.gameObject.SetActive(true);
			requirements.header.instantBuildButton.gameObject.SetActive(true);
			foreach (object group in new object[] { construct.ruralBuildings, construct.urbanBuildings })
				foreach (FieldInfo field in group.GetType().GetFields())
					if (field.GetValue(group) is UILabel label) {
						GameObject entry = Child(construct.transform, field.Name.Replace("WarningLabel", ""));
						entry.tag = group is UrbanBuildings ? "Urban" : "Rural";
						EventDelegate.Add(entry.AddComponent<UIButton>().onClick, () => requirements.ShowConstructionRequirements(0));
						Open(entry, gm.uiWindows.buildingRequirements);
						label.transform.SetParent(entry.transform, false);
					}
			// The queue lays its timer bars out under itself (and clears them there when the game starts again); its other
			// parts sit beside it.
			UIQueue queue = gm.uiScripts.uiQueue;
			foreach (Transform part in queue.transform.Cast<Transform>().ToList())
				part.SetParent(queue.transform.parent, false);
			queue.queueDisplayTransform = queue.transform;
			EventDelegate.Add(queue.progressBarGroupButton.AddComponent<UIButton>().onClick, new EventDelegate(queue, "ToggleProgressBarsDisplay"));
			GameObject bar = gm.uiScripts.uiQueue.queueTimerPrefab;
			bar.AddComponent<UIWidget>();
			UIProgressBar progress = bar.AddComponent<UIProgressBar>();
			UIQueueTimer timer = bar.GetComponent<UIQueueTimer>();
			timer.progressBar = progress;
			timer.speedUpButton.gameObject.AddComponent<UIWindowButton>().action = UIWindowButton.Action.Show;
			timer.freeVideoAdButton.gameObject.AddComponent<UIWindowButton>().action = UIWindowButton.Action.Show;
			BuildingDetails(gm, root, requirements, prefabs);
			SpeedUpItems(gm, prefabs);
			ResearchTrees(gm, requirements);
			ResourcesTopUp(gm, prefabs);
			TroopStats(gm);
			// The HUD shows the player's power.
			Child(root, "Power").AddComponent<UIPowerDisplay>();
		}

		// The resources top-up a short resource opens: a tab a resource, the amounts owned, the quantity slider with its
		// use (or buy and use) button, and a row an item it will use or buy (its cost shown only for a bought one).
		static void ResourcesTopUp(GameManager gm, Transform prefabs)
		{
			UIResourcesItemsAmount topUp = gm.uiScripts.uiResourcesAmount = gm.uiWindows.resourcesItemsQuantity.gameObject.AddComponent<UIResourcesItemsAmount>();
			topUp.name = "Resources Top Up";
			Back(topUp.gameObject);
			topUp.grid.gameObject.SetActive(true);
			UIResourceItemsTabContent.ItemType[] types = { UIResourceItemsTabContent.ItemType.Food, UIResourceItemsTabContent.ItemType.Iron,
				UIResourceItemsTabContent.ItemType.Silver, UIResourceItemsTabContent.ItemType.Stone, UIResourceItemsTabContent.ItemType.Wood };
			for (int i = 0; i < types.Length; i++) {
				topUp.tabItems[i].name = types[i].ToString();
				topUp.tabItems[i].group = 1;
				topUp.tabItems[i].gameObject.SetActive(true);
				topUp.tabItems[i].gameObject.AddComponent<ResourceTypeObject>().ResourceType = types[i];
			}
			UIMoreItemsSlider slider = topUp.moreItemsSlider = Child(topUp.transform, "More Items Slider").AddComponent<UIMoreItemsSlider>();
			foreach (Component part in new Component[] { slider.slider, slider.valueInput, slider.getItemButton })
				part.gameObject.SetActive(true);
			CostHolders(slider);
			GameObject row = topUp.myItemPrefab = ItemRow(prefabs, "Resource Item");
			row.GetComponent<UIItem>().itemCost.transform.SetParent(Child(row.transform, "Cost").transform, false);
		}

		// The troop stats modal the info button of the train and heal menus opens: a row a bonus, its name and value.
		static void TroopStats(GameManager gm)
		{
			UITroopStatsModal stats = gm.uiModals.troopStats;
			stats.name = "Troop Stats";
			stats.gameObject.AddComponent<UIPanel>();
			stats.bonusesGrid.gameObject.SetActive(true);
			stats.bonusRowPrefab.AddComponent<UIWidget>();
			Child(stats.bonusRowPrefab.transform, "Name").AddComponent<UILabel>();
			Child(stats.bonusRowPrefab.transform, "Value").AddComponent<UILabel>();
			UIModalButton close = Child(stats.transform, "Close Button").AddComponent<UIModalButton>();
			close.view = stats.gameObject;
			close.mAction = UIModalButton.ModalAction.Hide;
		}

		// The building window a built tile opens: its header buttons (upgrade opens the requirements of the next level),
		// the stats rows, the timer of an upgrade under way, the information button, and one part a kind of building
		// (barracks, hospital, university and castle have theirs; the others stay blank objects).
		static void BuildingDetails(GameManager gm, Transform root, UIBuildingRequirements requirements, Transform prefabs)
		{
			UIBuildingDetails details = gm.uiScripts.uiBuildingDetails = gm.uiWindows.buildingDetails.GetComponent<UIBuildingDetails>();
			details.name = "Building Details";
			Back(details.gameObject);
			BuildingDetailsHeader header = details.header;
			header.upgradeButton.gameObject.SetActive(true);
			header.demolishButton.gameObject.SetActive(true);
			EventDelegate.Add(header.upgradeButton.onClick, () => requirements.ShowConstructionRequirements(details.selectedBuildingLevel));
			Open(header.upgradeButton.gameObject, gm.uiWindows.buildingRequirements);
			EventDelegate.Add(header.demolishButton.onClick, details.DemolishButton);
			EventDelegate.Add(header.freeSpeedUpButton.onClick, details.UseFreeSpeedUp);
			Open(header.useSpeedUpButton.gameObject, gm.uiWindows.speedUpItems);
			details.windowTip.transform.SetParent(Child(details.transform, "Tip").transform, false);
			details.entry.grid = Child(details.transform, "Stats").AddComponent<UIGrid>().gameObject;
			GameObject stat = details.entry.row = Child(prefabs, "Stat");
			stat.AddComponent<UIWidget>();
			Child(stat.transform, "Name").AddComponent<UILabel>();
			Child(stat.transform, "Value").AddComponent<UILabel>();
			details.timerDisplay = TimerBar(details.timeDisplayHolder.transform, "Timer");
			UIBuildingInformationOverlay information = gm.uiScripts.buildingInformationOverlay;
			EventDelegate.Add(details.defaultMoreInfoButton.AddComponent<UIButton>().onClick, () => information.ShowInformation(details.selectedBuildingType));
			Information(information, prefabs);
			Transform holder = details.detailsHolder.transform;
			details.detailsHolder.SetActive(true);
			BuildingDetailsTypes content = details.contentType;
			content.barracks = Barracks(gm, holder, prefabs);
			content.hospital = Hospital(gm, holder, prefabs);
			content.university = University(gm, holder);
			content.castle = Castle(root, holder);
			foreach (FieldInfo field in typeof(BuildingDetailsTypes).GetFields())
				((GameObject)field.GetValue(content)).transform.SetParent(holder, false);
		}

		// The barracks part: a button a troop (it opens the train menu), the training timer, and the train menu with its
		// amount input and slider, the costs and the Train button.
		static GameObject Barracks(GameManager gm, Transform holder, Transform prefabs)
		{
			UIBarracksWindow barracks = gm.uiScripts.uiBarracks;
			barracks.name = "Barracks";
			barracks.transform.SetParent(holder, false);
			barracks.gameObject.AddComponent<UITroopsTabContent>();
			barracks.grid = Child(barracks.transform, "Troops").AddComponent<UIGrid>();
			barracks.timerDisplay = TimerBar(barracks.transform, "Training", true);
			barracks.timerDisplay.gameObject.SetActive(false);
			GameObject troop = barracks.troopButtonPrefab = Child(prefabs, "Troop");
			troop.AddComponent<UIButton>();
			troop.AddComponent<UITroopButton>();
			UITrainTroopsMenu menu = gm.uiScripts.uiTrainTroopsMenu = Child(barracks.transform, "Train Troops Menu").AddComponent<UITrainTroopsMenu>();
			menu.gameObject.SetActive(false);
			TrainTroopsDisplay train = menu.troops;
			train.resourceGrid.SetActive(true);
			// A cost's row is the resource's button: while the resource is short it opens the resources top-up.
			UILabel[] costs = { train.foodResourceAmount, train.woodResourceAmount, train.ironResourceAmount, train.stoneResourceAmount, train.silverResourceAmount };
			UIButton[] rows = { menu.foodButton, menu.woodButton, menu.ironButton, menu.stoneButton, menu.silverButton };
			for (int i = 0; i < rows.Length; i++) {
				rows[i].transform.SetParent(train.resourceGrid.transform, false);
				rows[i].gameObject.AddComponent<UISprite>();
				costs[i].transform.SetParent(rows[i].transform, false);
			}
			train.amountSlider.gameObject.SetActive(true);
			train.amount.gameObject.SetActive(true);
			train.trainButton.gameObject.SetActive(true);
			EventDelegate.Add(train.trainButton.onClick, menu.StartTrain);
			Wire(Child(menu.transform, "Info Button"), menu, "ShowTroopStats");
			return barracks.gameObject;
		}

		// The hospital part: a button an injured troop kind (it opens the heal menu of that kind), Queue All, Heal and
		// Instant Heal; the heal menu has its amount input, slider and queue button.
		static GameObject Hospital(GameManager gm, Transform holder, Transform prefabs)
		{
			UIHospital hospital = gm.uiScripts.uiHospital;
			hospital.name = "Hospital";
			hospital.transform.SetParent(holder, false);
			hospital.grid = Child(hospital.transform, "Injured").AddComponent<UIGrid>();
			GameObject troop = hospital.troopButtonPrefab = Child(prefabs, "Injured Troop");
			troop.AddComponent<UIButton>();
			troop.AddComponent<UIInjuredTroopButton>();
			foreach (UIButton button in new[] { hospital.queueAllButton, hospital.healButton, hospital.instantHealButton })
				button.gameObject.SetActive(true);
			EventDelegate.Add(hospital.queueAllButton.onClick, hospital.QueueAll);
			EventDelegate.Add(hospital.healButton.onClick, hospital.Heal);
			EventDelegate.Add(hospital.instantHealButton.onClick, hospital.InstantHeal);
			UIHealTroopsTypeMenu menu = gm.uiScripts.uiHealTroopsTypeMenu;
			menu.name = "Heal Troops Menu";
			menu.transform.SetParent(hospital.transform, false);
			hospital.healTroopsMenu = menu.gameObject;
			HealTroopsDisplay heal = menu.troopsDisplay;
			heal.resourceGrid.SetActive(true);
			// A cost's row is the resource's button: it opens the resources top-up for what the heal lacks of it.
			UILabel[] costs = { heal.foodResourceAmount, heal.woodResourceAmount, heal.ironResourceAmount, heal.stoneResourceAmount, heal.silverResourceAmount };
			string[] resources = { "Food", "Wood", "Iron", "Stone", "Silver" };
			for (int i = 0; i < costs.Length; i++) {
				GameObject row = Child(heal.resourceGrid.transform, resources[i] + " Button");
				Wire(row, menu, "ShowResourcesWindow" + resources[i]);
				costs[i].transform.SetParent(row.transform, false);
			}
			heal.amountSlider.gameObject.SetActive(true);
			heal.amount.gameObject.SetActive(true);
			heal.queueHealButton.gameObject.SetActive(true);
			EventDelegate.Add(heal.queueHealButton.onClick, menu.QueueHeal);
			Wire(Child(menu.transform, "Info Button"), menu, "ShowTroopStats");
			return hospital.gameObject;
		}

		// The university part: a button a research category, opening that category's tree.
		static GameObject University(GameManager gm, Transform holder)
		{
			GameObject university = Child(holder, "University");
			UIResearchTrees trees = gm.uiWindows.researchTrees.GetComponent<UIResearchTrees>();
			foreach (ResearchTypes.Category category in Enum.GetValues(typeof(ResearchTypes.Category))) {
				UIResearchCategory button = Child(university.transform, category.ToString()).AddComponent<UIResearchCategory>();
				button.category = category;
				EventDelegate.Add(button.gameObject.AddComponent<UIButton>().onClick, () => trees.SetResearchCategory(button.category));
			}
			return university;
		}

		// The research trees window: a tree a category, an item a research; an item's click opens the research's
		// requirements (the item clears it once the research is at its top level).
		static void ResearchTrees(GameManager gm, UIBuildingRequirements requirements)
		{
			UIResearchTrees trees = gm.uiWindows.researchTrees.GetComponent<UIResearchTrees>();
			trees.name = "Research Trees";
			Back(trees.gameObject);
			trees.windowTip.transform.SetParent(Child(trees.transform, "Tip").transform, false);
			trees.content.SetActive(true);
			ResearchCategories categories = trees.researchCategories;
			GameObject[] tree = { categories.Economy, categories.Military, categories.Combat, categories.Supplies };
			foreach (ResearchTypes.Category category in Enum.GetValues(typeof(ResearchTypes.Category))) {
				tree[(int)category].name = category.ToString();
				tree[(int)category].transform.SetParent(trees.content.transform, false);
			}
			foreach (ResearchTypes.Type type in Enum.GetValues(typeof(ResearchTypes.Type)))
				if (type != ResearchTypes.Type.None) {
					UIResearchItem item = Child(tree[(int)ResearchTypes.categories[(int)type]].transform, type.ToString()).AddComponent<UIResearchItem>();
					item.researchType = type;
					EventDelegate.Add(item.gameObject.AddComponent<UIButton>().onClick, () => {
						requirements.ShowResearchRequirements(item.researchType);
						UIWindow.Show(gm.uiWindows.buildingRequirements, true);
					});
				}
		}

		// The castle part: the resources overview, the hired knight, the knights button opening the hire overlay
		// (a knight's name, bonus, duration, cost and hire button under its own holder, and its close button), and the
		// buffs button opening the buffs window (a category row, then a row a bonus with its value).
		static GameObject Castle(Transform root, Transform holder)
		{
			GameObject castle = Child(holder, "Castle");
			UICastle overview = castle.AddComponent<UICastle>();
			foreach (GameObject resource in new[] { overview.foodGridItem, overview.silverGridItem, overview.woodGridItem, overview.ironGridItem, overview.stoneGridItem }) {
				resource.SetActive(true);
				foreach (string label in resource == overview.foodGridItem ? new[] { "Overal Income", "Upkeep", "You Own", "City Capacity" } : new[] { "Overal Income", "You Own", "City Capacity" })
					Child(resource.transform, label).AddComponent<UILabel>();
			}
			castle.AddComponent<UIKnightBuilding>();
			GameObject knights = Child(root, "Knights Overlay");
			knights.SetActive(false);
			knights.AddComponent<UIPanel>();
			UIKnightsSelectionOverlay overlay = knights.AddComponent<UIKnightsSelectionOverlay>();
			KnightUIComponents[] parts = { overlay.knight1, overlay.knight2, overlay.knight3 };
			for (int i = 0; i < parts.Length; i++) {
				Transform knight = Child(knights.transform, "Knight " + (i + 1)).transform;
				foreach (FieldInfo field in typeof(KnightUIComponents).GetFields())
					if (field.GetValue(parts[i]) is Component part)
						part.transform.SetParent(knight, false);
				parts[i].hireButton.gameObject.SetActive(true);
			}
			UIModalButton open = Child(castle.transform, "Knights").AddComponent<UIModalButton>();
			open.view = knights;
			UIModalButton close = Child(knights.transform, "Close Button").AddComponent<UIModalButton>();
			close.view = knights;
			close.mAction = UIModalButton.ModalAction.Hide;
			UIBuffsWindow buffs = View<UIBuffsWindow>(root, "Buffs Window", out UIPanel window);
			Back(buffs.gameObject);
			buffs.scrollView = buffs.GetComponent<UIScrollView>();
			buffs.table.gameObject.SetActive(true);
			buffs.categoryPrefab.AddComponent<UIWidget>();
			buffs.categoryPrefab.AddComponent<UIBuffCategory>();
			buffs.bonusPrefab.AddComponent<UIWidget>();
			buffs.bonusPrefab.AddComponent<UIBuffBonus>();
			Open(Child(castle.transform, "Buffs"), window);
			return castle;
		}

		// The speed-up items window: the free row (building timers), the video row, and a row an owned or a buyable
		// speed-up item, laid out as the resource-items window's rows; the timer it speeds up on top.
		static void SpeedUpItems(GameManager gm, Transform prefabs)
		{
			UIResourcesItems resourceItems = gm.uiWindows.resourcesItems.GetComponent<UIResourcesItems>();
			resourceItems.myItemPrefab = ItemRow(prefabs, "My Item");
			resourceItems.storeItemPrefab = ItemRow(prefabs, "Store Item");
			resourceItems.storeItemPrefab.GetComponent<UIItem>().purchaseButton.gameObject.SetActive(true);
			UISpeedUpItems speedUps = gm.uiWindows.speedUpItems.GetComponent<UISpeedUpItems>();
			speedUps.name = "Speed Up Items";
			Back(speedUps.gameObject);
			speedUps.scrollView = speedUps.gameObject.AddComponent<UIScrollView>();
			speedUps.grid = Child(speedUps.transform, "Grid").AddComponent<UIGrid>();
			speedUps.timeDisplayHolder = Child(speedUps.transform, "Time Display");
			speedUps.timeDisplayHolder.AddComponent<UIWidget>();
			speedUps.timerDisplay = TimerBar(speedUps.timeDisplayHolder.transform, "Timer");
			GameObject free = speedUps.freeSpeedUpitemPrefab = ItemRow(prefabs, "Free Speed Up");
			Child(free.transform, "Free").AddComponent<UIButton>();
			GameObject video = speedUps.videoItemPrefab = Child(prefabs, "Video");
			video.AddComponent<UIWidget>();
			UIVideoAdItem ad = video.AddComponent<UIVideoAdItem>();
			foreach (UIButton button in new[] { ad.normalButton, ad.freeButton }) {
				button.gameObject.SetActive(true);
				Child(button.transform, "Label").AddComponent<UILabel>();
			}
		}

		// The information overlay: a levels table and a bonuses table, each with a single heading or up to four
		// column headings and rows of one to four values.
		static void Information(UIBuildingInformationOverlay overlay, Transform prefabs)
		{
			overlay.name = "Building Information";
			overlay.gameObject.AddComponent<UIPanel>();
			Back(overlay.gameObject);
			GameObject[] rows = new GameObject[5];
			for (int n = 1; n < rows.Length; n++) {
				rows[n] = Child(prefabs, "Information Row " + n);
				rows[n].AddComponent<UIWidget>();
				UIDetailRow row = rows[n].AddComponent<UIDetailRow>();
				row.rightValues = new UILabel[n];
				for (int i = 0; i < n; i++)
					row.rightValues[i] = Child(rows[n].transform, "Value " + (i + 1)).AddComponent<UILabel>();
			}
			foreach (InformationView view in new[] { overlay.detailsView, overlay.bonusesView }) {
				Transform table = view.parent.transform;
				table.name = view == overlay.detailsView ? "Levels" : "Bonuses";
				view.multipleHeadingsParent.transform.SetParent(table, false);
				view.singleHeadingsParent.transform.SetParent(table, false);
				view.singleColumnHeading.transform.SetParent(view.singleHeadingsParent.transform, false);
				view.columnHeadings = new UILabel[4];
				for (int i = 0; i < view.columnHeadings.Length; i++)
					view.columnHeadings[i] = Child(view.multipleHeadingsParent.transform, "Heading " + (i + 1)).AddComponent<UILabel>();
				view.grid = Child(table, "Rows").AddComponent<UIGrid>();
				view.twoValuesRowPrefab = view.largeTwoValuesRowPrefab = rows[1];
				view.threeValuesRowPrefab = rows[2];
				view.fourValuesRowPrefab = rows[3];
				view.fiveValuesRowPrefab = rows[4];
			}
		}

		// A quantity slider's cost and preset labels sit under the holders it shows and hides them with.
		static void CostHolders(UIMoreItemsSlider slider)
		{
			slider.totalCostLabel.transform.SetParent(slider.totalCostParent.transform, false);
			slider.unitCostLabel.transform.SetParent(slider.costItemParent.transform, false);
			slider.presetLabelValue.transform.SetParent(slider.previewPresetParent.transform, false);
		}

		// An item row: its title, description, amount, icon and use / buy buttons (the buttons start hidden).
		static GameObject ItemRow(Transform prefabs, string name)
		{
			GameObject row = Child(prefabs, name);
			row.AddComponent<UIWidget>();
			row.AddComponent<UIItem>();
			return row;
		}

		// A window's timer bar, display only: when its timer ends it hides the parent of its progress bar and goes back.
		// That parent is the holder the window shows the bar in, or the bar itself where the window shows the bar.
		static UIQueueTimer TimerBar(Transform parent, string name, bool hidesItself = false)
		{
			GameObject bar = Child(parent, name);
			bar.AddComponent<UIWidget>();
			UIProgressBar progress = hidesItself ? Child(bar.transform, "Progress Bar").AddComponent<UIProgressBar>() : bar.AddComponent<UIProgressBar>();
			UIQueueTimer timer = bar.AddComponent<UIQueueTimer>();
			timer.isDisplayOnly = true;
			timer.progressBar = progress;
			timer.speedUpButton.gameObject.AddComponent<UIWindowButton>().action = UIWindowButton.Action.Show;
			timer.freeVideoAdButton.gameObject.AddComponent<UIWindowButton>().action = UIWindowButton.Action.Show;
			return timer;
		}

		// A button showing a window, as a prefab's UIWindowButton does.
		static void Open(GameObject button, UIPanel window)
		{
			UIWindowButton open = button.AddComponent<UIWindowButton>();
			open.window = window;
			open.action = UIWindowButton.Action.Show;
		}

		// A window's back button, returning to the window it was opened from.
		static void Back(GameObject window)
		{
			Child(window.transform, "Back").AddComponent<UIWindowButton>().action = UIWindowButton.Action.GoBack;
		}

		// One city tile as the scene lays it out: tile 0 is the castle, tile 1 the walls. The tapped collider holds the
		// tile's script, its button (an empty tile's opens the build menu) and its window button (a built tile's window).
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
			cityTile.buildingName.transform.SetParent(cityTile.nameHolder.transform, false);
			cityTile.uiButton = collider.AddComponent<UIButton>();
			cityTile.windowButton = collider.AddComponent<UIWindowButton>();
			cityTile.windowButton.action = UIWindowButton.Action.Show;
			return tile;
		}
	}
}
