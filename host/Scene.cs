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
			// The account screens: views of the sign-in overlay, and the account window of the options.
			UIAccountOverlay accounts = gm.uiWindows.signInOverlay.GetComponent<UIAccountOverlay>();
			accounts.signIn.GetComponent<UIAccountSignIn>();
			accounts.newAccount.GetComponent<UINewAccount>();
			accounts.forgotPassword.GetComponent<UIResetPassword>();
			Child(root.transform, "My Account").AddComponent<UIMyAccount>().gameObject.SetActive(false);
			root.SetActive(true);
			return gm;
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
			Child(tile.transform, "Highlight");
			Child(tile.transform, "Watchtower FX");
			GameObject collider = Child(tile.transform, "Collider");
			UICityTile cityTile = collider.AddComponent<UICityTile>();
			cityTile.tile = tile;
			cityTile.level = level;
			cityTile.indicatorSprite = indicator;
			return tile;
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
