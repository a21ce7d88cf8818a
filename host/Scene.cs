// The start (stand-in for the Unity player loading the Main scene): creates the scene's root objects the way the
// scene file would. The scene itself is not in the repository; each window is built here with its script and the parts
// its code looks up (plainest form, no art), one file an area of the game.
using System;
using System.Reflection;
using UnityEngine;

namespace Host
{
	public static partial class Scene
	{
		public const int TileCount = 53;

		// Builds the Main scene and starts it; GameManager comes last, so every Awake it relies on has run.
		public static GameManager Build()
		{
			// Widgets the scene draws and the colliders taps find are active in it; blank scripts stay inactive until the client turns them on.
			PlayerLoop.PlaceholderActive = type => typeof(UIWidget).IsAssignableFrom(type) || typeof(Collider).IsAssignableFrom(type);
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
			Root("_UINotification").AddComponent<UINotification>().notificationItemWRewardsPrefab.AddComponent<UINotificationItemWRewards>().grid.gameObject.SetActive(true);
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
			GameObject background = Child(scroll.transform, "City View Background");
			background.AddComponent<UI2DSprite>();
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
			EventDelegate.Add(switchView.AddComponent<UIButton>().onClick, new EventDelegate(switchView.AddComponent<UISwitchViewButton>(), "SwitchGameView"));
			gm.uiComponents.switchViewButton = switchView;
			// The HUD parts that are on screen from the start.
			gm.uiScripts.uiQueue.gameObject.SetActive(true);
			gm.uiScripts.uiSecretGift.gameObject.SetActive(true);
			gm.uiScripts.uiQuestHelper.gameObject.SetActive(true);
			Kingdom(gm, root.transform);
			City(gm, root.transform);
			Store(gm);
			Hero(gm);
			Social(gm, root.transform);
			Settings(gm, root.transform);
			Alliance(gm);
			Rally(gm);
			PlayerLoop.DropUnusedPlaceholders();
			root.SetActive(true);
			return gm;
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
