// The start (stand-in for the Unity player loading the Main scene): creates the scene's root objects the way the
// scene file would. The scene itself is not in the repository; see notes/boot.md for what the code looks up.
using System;
using System.Reflection;
using UnityEngine;

namespace Host
{
	public static class Scene
	{
		public const int TileCount = 53;

		// Builds the Main scene and starts it; GameManager comes last, so every Awake it relies on has run.
		public static GameManager Build()
		{
			// Widgets the scene draws are active in it; blank scripts stay inactive until the client turns them on.
			PlayerLoop.PlaceholderActive = type => typeof(UIWidget).IsAssignableFrom(type);
			Camera camera = Root("Main Camera").AddComponent<Camera>();
			camera.tag = "MainCamera";
			GameObject uiRoot = Root("UI Root");
			uiRoot.tag = "MainRootUI";
			uiRoot.AddComponent<UIRoot>();

			// TextureHandler must wake before Game's statics read its atlases.
			GameObject textures = Root("Texture Handler", false);
			TextureHandler handler = textures.AddComponent<TextureHandler>();
			foreach (FieldInfo field in typeof(TextureHandler).GetFields())
				if (field.GetValue(handler) is Atlas atlas)
					atlas.Reference = new GameObject(field.Name).AddComponent<UIAtlas>();
			textures.SetActive(true);

			GameObject managers = Root("_Managers");
			managers.AddComponent<BundleManager>();
			managers.AddComponent<InternetReachabilityVerifier>();
			managers.AddComponent<FirebaseManager>();
			managers.AddComponent<MobileStore>();
			Root("_SoundManager").AddComponent<SoundManager>();
			Root("_UIModal").AddComponent<UIModal>();
			Root("_UINotification").AddComponent<UINotification>();
			Root("_QuickActions").AddComponent<QuickActionsHandler>();
			Root("_IAPStore").AddComponent<IAPStoreManager>();
			Root("_MarchManager").AddComponent<MarchManager>();
			GameObject bar = Root("Resources Bar");
			bar.AddComponent<UIResources>();
			foreach (Transform label in bar.transform)
				label.gameObject.SetActive(true);

			GameObject scroll = Root("City View - Scroll View");
			scroll.AddComponent<UIPanel>();
			scroll.AddComponent<UIScrollView>();
			GameObject[] tiles = new GameObject[TileCount];
			for (int i = 0; i < TileCount; i++)
				tiles[i] = Tile(scroll.transform, i);
			GameObject background = Root("City View Background");
			Child(background.transform, "Rural").AddComponent<UITexture>();
			Child(background.transform, "Urban").AddComponent<UITexture>();

			GameObject root = Root("_Game Manager", false);
			GameManager gm = root.AddComponent<GameManager>();
			gm.gameSettings = LanraVexEnvironment.Instance;
			GameObject cityView = Child(root.transform, "City View");
			cityView.SetActive(false);
			gm.uiWindows.cityView = cityView.AddComponent<UIPanel>();
			UICityView uiCityView = cityView.AddComponent<UICityView>();
			uiCityView.tiles = tiles;
			uiCityView.cityScrollView = scroll;
			gm.uiScripts.uiCityView = uiCityView;
			gm.uiComponents.cityScrollView = scroll;
			gm.uiWindows.cityScrollView = scroll.GetComponent<UIPanel>();
			GameObject switchView = Child(root.transform, "Switch View Button");
			Child(switchView.transform, "Sprite").AddComponent<UISprite>();
			Child(switchView.transform, "Label").AddComponent<UILabel>();
			switchView.AddComponent<UISwitchViewButton>();
			gm.uiComponents.switchViewButton = switchView;
			// The HUD parts that are on screen from the start.
			gm.uiScripts.uiQueue.gameObject.SetActive(true);
			gm.uiScripts.uiSecretGift.gameObject.SetActive(true);
			gm.uiScripts.uiQuestHelper.gameObject.SetActive(true);
			// The account screens: views of the sign-in overlay, and the account window of the options.
			UIAccountOverlay accounts = gm.uiWindows.signInOverlay.GetComponent<UIAccountOverlay>();
			accounts.signIn.GetComponent<UIAccountSignIn>();
			accounts.newAccount.GetComponent<UINewAccount>();
			accounts.forgotPassword.GetComponent<UIResetPassword>();
			Child(root.transform, "My Account").AddComponent<UIMyAccount>().gameObject.SetActive(false);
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
			Kingdom(gm, root.transform);
			City(gm, root.transform);
			Store(gm);
			Troops(gm, root.transform);
			Social(gm, root.transform);
			Alliance(gm);
			root.SetActive(true);
			return gm;
		}

		// The item windows: their quantity sliders, the grids rows are added to, and the row prefabs (inactive assets).
		static void Store(GameManager gm)
		{
			// Purchases log to analytics once the server has answered.
			Root("_Metrics").AddComponent<MetricsManager>();
			UIBuyUseItemOverlay overlay = gm.uiScripts.uiBuyUserItemOverlay;
			overlay.moreItemsSlider = Child(overlay.transform, "More Items Slider").AddComponent<UIMoreItemsSlider>();
			overlay.moreItemsSlider.slider.gameObject.SetActive(true);
			GameObject prefabs = Root("Prefabs", false);
			GameObject marketItem = Child(prefabs.transform, "Black Market Item");
			marketItem.AddComponent<UIWidget>();
			marketItem.AddComponent<UIItemBlackMarket>();
			gm.uiScripts.uiBlackMarket.blackMarketItemPrefab = marketItem;
			gm.uiScripts.uiBlackMarket.grid = Child(gm.uiScripts.uiBlackMarket.transform, "Grid").AddComponent<UIGrid>();
			// The items-for-a-need window is the showItems panel itself; its rows use and buy-and-use.
			UIShowItems showItems = gm.uiWindows.showItems.gameObject.AddComponent<UIShowItems>();
			gm.uiScripts.uiShowItems = showItems;
			Child(showItems.transform, "Grid").AddComponent<UIGrid>();
			GameObject itemRow = Child(prefabs.transform, "Item");
			itemRow.AddComponent<UIWidget>();
			itemRow.AddComponent<UIItem>();
			showItems.itemPrefabGetAndUse = showItems.itemPrefabUse = showItems.itemPrefabGetLarge = itemRow;
			UIResourcesItemsAmountSpecific topUp = gm.uiScripts.uiResourcesItemsAmountSpecific;
			topUp.moreItemsSlider = Child(topUp.transform, "More Items Slider").AddComponent<UIMoreItemsSlider>();
			topUp.moreItemsSlider.slider.gameObject.SetActive(true);
			topUp.myItemPrefab = itemRow;
		}

		// The troop and hero windows whose inspector groups lie deeper than blank placeholders are filled.
		static void Troops(GameManager gm, Transform root)
		{
			gm.uiScripts.uiTrainTroopsMenu = Child(root, "Train Troops Menu").AddComponent<UITrainTroopsMenu>();
			gm.uiScripts.uiTrainTroopsMenu.gameObject.SetActive(false);
			TrainTroopsDisplay train = gm.uiScripts.uiTrainTroopsMenu.troops;
			foreach (UILabel cost in new[] { train.foodResourceAmount, train.woodResourceAmount, train.ironResourceAmount, train.stoneResourceAmount, train.silverResourceAmount })
				cost.transform.SetParent(Child(train.resourceGrid.transform, cost.name).transform, false);
			// The hero skill tree holds one item per skill.
			UIHeroSkillTree tree = gm.uiWindows.uiHeroSkillTree.GetComponent<UIHeroSkillTree>();
			foreach (HeroSkillTypes.Type skill in HeroSkillTypes.HeroSkillDetails.Keys)
				Child(tree.container.transform, skill.ToString()).AddComponent<UIHeroSkillItem>().skillType = skill;
			tree.skillDetailedView = Child(tree.transform, "Skill Details").AddComponent<UIHeroSkillDetailView>();
			tree.skillDetailedView.gameObject.SetActive(false);
			// Equipment and supplies detail rows carry their value label.
			foreach (GameObject row in new[] { gm.uiScripts.uiUpgradeEquipmentOverlay.detailPrefab, gm.uiScripts.uiUpgradeSuppliesOverlay.detailPrefab,
				gm.uiScripts.uiHeroEquipmentWindow.equipmentListingPrefab.GetComponent<UIHeroEquipmentListing>().detailItemPrefab,
				gm.uiScripts.uiHeroSuppliesWindow.suppliesListingPrefab.GetComponent<UIHeroSuppliesListing>().detailItemPrefab })
				row.GetComponent<UIDetailRow>().rightValues = new[] { Child(row.transform, "Value").AddComponent<UILabel>() };
		}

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
			UIBuildingRequirements requirements = window.AddComponent<UIBuildingRequirements>();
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
		}

		// The chat window's chatroom pages (a table in a scroll view each; the alliance page carries UIAllianceChat)
		// and the mail window's views beside the mail window (a panel with its script each).
		static void Social(GameManager gm, Transform root)
		{
			UIChat chat = gm.uiScripts.uiChat;
			gm.uiWindows.chat = chat.GetComponent<UIPanel>();
			chat.messageInput.label = Child(chat.messageInput.transform, "Label").AddComponent<UILabel>();
			ChatEntry rooms = chat.chatEntry;
			rooms.kingdomChatScrollView = Page(chat.transform, "Kingdom Chat", out rooms.kingdomChatTable);
			rooms.languageChatScrollView = Page(chat.transform, "Language Chat", out rooms.languageChatTable);
			rooms.allianceChatScrollView = Page(chat.transform, "Alliance Chat", out rooms.allianceChatTable);
			rooms.allianceChatScrollView.AddComponent<UIAllianceChat>().messagesTable = rooms.allianceChatTable.GetComponent<UITable>();
			rooms.allianceChatScrollView.SetActive(false);
			rooms.prefab = Child(Root("Chat Prefabs", false).transform, "chatMessage");
			rooms.prefab.AddComponent<UIWidget>();
			rooms.prefab.AddComponent<UIChatMessage>();
			UIMail mail = gm.uiScripts.uiMail;
			gm.uiWindows.mail = mail.GetComponent<UIPanel>();
			mail.mailView.inbox = (gm.uiScripts.uiInbox = View<UIInbox>(root, "Inbox", out gm.uiWindows.inbox)).gameObject;
			mail.mailView.conversation = (gm.uiScripts.uiConversation = View<UIConversation>(root, "Conversation", out _)).gameObject;
			mail.mailView.compose = (gm.uiScripts.uiCompose = View<UICompose>(root, "Compose", out _)).gameObject;
			mail.mailView.reports = View<UIReports>(root, "Reports", out gm.uiWindows.reports).gameObject;
			mail.mailView.reportDetails = View<UIReportDetails>(root, "Report Details", out _).gameObject;
			gm.uiWindows.messageOverlay = View<UIMessageOverlay>(root, "Message Overlay", out _).GetComponent<UIPanel>();
			UIOptions options = gm.uiScripts.uiOptions = View<UIOptions>(root, "Options", out _);
			foreach (UIToggleButtons buttons in new[] { options.soundOptions.musicToggle, options.soundOptions.soundFxToggle, options.miscOptions.snowFXToggle }) {
				buttons.gameObject.SetActive(true);
				buttons.toggle.gameObject.SetActive(true);
			}
		}

		// The alliance windows: the members list's rank header rows carry no flag or avatar; the gift rows' grid and
		// the HUD's gifts badge are on. The wonder's title windows are the panels of their scripts.
		static void Alliance(GameManager gm)
		{
			gm.uiWindows.uiWonderView.GetComponent<UIWonder>();
			gm.uiWindows.uiWonderAssignTitlesView.GetComponent<UIWonderAssignTitles>();
			gm.uiScripts.uiAllianceGiftsNotify.gameObject.SetActive(true);
			UIMemberStatsItem header = gm.uiScripts.uiMembersView.headerPrefab.GetComponent<UIMemberStatsItem>();
			header.countryFlag = null;
			header.avatar = null;
			gm.uiScripts.uiAllianceGifts.grid.gameObject.SetActive(true);
		}

		static GameObject Page(Transform parent, string name, out GameObject table)
		{
			GameObject scroll = Child(parent, name);
			scroll.AddComponent<UIPanel>();
			scroll.AddComponent<UIScrollView>();
			table = Child(scroll.transform, "Table");
			table.AddComponent<UITable>();
			return scroll;
		}

		static T View<T>(Transform root, string name, out UIPanel panel) where T : Component
		{
			GameObject view = Child(root, name);
			panel = view.AddComponent<UIPanel>();
			view.AddComponent<UIScrollView>();
			T script = view.AddComponent<T>();
			view.SetActive(false);
			return script;
		}

		// One city tile as notes/boot.md §2.3 lays it out; tile 0 is the castle, tile 1 the walls.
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

		// The kingdom view (notes/boot.md §1.3): inactive until the switch button shows it, so its grid, pool and
		// cell subscriptions wake only then. The world tile prefab is an inactive object outside the scene.
		static void Kingdom(GameManager gm, Transform root)
		{
			GameObject view = Child(root, "Kingdom View");
			view.SetActive(false);
			gm.uiWindows.kingdomView = view.AddComponent<UIPanel>();
			view.AddComponent<UIKingdomView>();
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
			prefab.AddComponent<WorldTile>();
			prefab.AddComponent<UIModalButton>();
			KingdomGridHandler grid = Child(scroll.transform, "Grid").AddComponent<KingdomGridHandler>();
			grid.WorldTilePrefab = prefab;
			grid.scrollView = scroll;
			grid.KingdomCamera = camera;
			Child(view.transform, "Cells").AddComponent<CellSubscriptionManager>();
			UnityEngine.Object.FindObjectOfType<MarchManager>().kingdomContainer = grid.gameObject;
			// The tile modals carry their windows; the troop selector window is the panel of its script.
			gm.uiModals.kingdomTileDetails.GetComponent<KingdomTileDetailsWindow>();
			gm.uiModals.terrainTileDetails.GetComponent<TerrainTileDetailsWindow>();
			gm.uiModals.monsterTileDetails.GetComponent<MonsterTileDetailsWindow>();
			gm.uiModals.resourceGatherTileDetails.GetComponent<KingdomTileGatheringWindow>();
			UISelectMarchTroops selector = gm.uiScripts.uiSelectMarchTroops;
			gm.uiWindows.marchTroopSelector = selector.GetComponent<UIPanel>();
			gm.uiWindows.sendResources = gm.uiScripts.uiSendResources.GetComponent<UIPanel>();
			UISendResources send = gm.uiScripts.uiSendResources;
			send.resourceSelectors = new System.Collections.Generic.List<UIResourceSelector>();
			foreach (UIResourceSelector.ResourceTypes type in Enum.GetValues(typeof(UIResourceSelector.ResourceTypes)))
			{
				UIResourceSelector resource = Child(send.transform, type.ToString()).AddComponent<UIResourceSelector>();
				resource.resourceType = type;
				resource.slider = Child(resource.transform, "Slider").AddComponent<UISlider>();
				foreach (Component part in new Component[] { resource.slider, resource.slider.thumb, resource.slider.backgroundWidget })
					part.gameObject.AddComponent<BoxCollider>();
				send.resourceSelectors.Add(resource);
			}
			Child(selector.startMarchButton.transform, "Label").AddComponent<UILabel>();
			selector.troopSelectorOverlay.startMarchButton = selector.startMarchButton;
			selector.troopSelectorOverlay.autoSelectTroopsButton = selector.queueMaxButton;
			selector.marchPresetHolder.grid = Child(selector.marchPresetHolder.transform, "Grid").AddComponent<UIGrid>();
			// Prefabs are active objects kept under an inactive holder, so their copies start active.
			Transform prefabs = Root("Map Prefabs", false).transform;
			selector.marchPresetHolder.presetButtonPrefab = Child(prefabs, "presetButton");
			selector.marchPresetHolder.presetButtonPrefab.AddComponent<UIWidget>();
			selector.marchPresetHolder.presetButtonPrefab.AddComponent<UIPresetButton>();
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

		static GameObject Root(string name, bool active = true)
		{
			GameObject go = new GameObject(name);
			go.SetActive(active);
			return go;
		}

		static GameObject Child(Transform parent, string name)
		{
			GameObject go = new GameObject(name);
			go.transform.SetParent(parent, false);
			return go;
		}
	}
}
