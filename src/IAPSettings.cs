using UnityEngine;

public class IAPSettings : ScriptableObject {

	private const string lanravexSettingsAssetName               = "iapSettings";
	private const string lanravexSettingsPath                    = "LanraVex/Resources";
	private const string lanravexSettingsAssetExtension          = ".asset";
	private static IAPSettings instance;

	[SerializeField] private IAPStoreManager.Stores deployStore;
	public string AndroidManifestPath = "Assets/Plugins/Android/AndroidManifest.xml";

	[SerializeField] private string googlePlayKey           = "YOUR_GOOGLE_PLAY_LICENSE_KEY";
	[SerializeField] private string iOSKey                  = "YOUR_IOS_LICENSE_KEY";
	[SerializeField] private string oneStoreKey             = "-";
	[SerializeField] private string naverKey               = "YOUR_NAVER_LICENSE_KEY";
	[SerializeField] private string googlePlayKoreeaKey     = "YOUR_GOOGLE_PLAY_KOREA_LICENSE_KEY";
	[SerializeField] private string googlePlayBundleId      = "com.renravex.vietnamwar";
	[SerializeField] private string iOSBundleId             = "com.renravex.vietnamwar";
	[SerializeField] private string oneStoreBundleId        = "com.br.ageoflordo";
	[SerializeField] private string naverBundleId           = "com.br.ageoflordn";
	[SerializeField] private string googlePlayKoreeaBundleId = "com.br.ageoflordg";

	public static IAPSettings Instance {
		get {
			if ( instance == null ) {
				instance             = Resources.Load(lanravexSettingsAssetName) as IAPSettings;
				if ( instance == null ) {
					instance = CreateInstance<IAPSettings>();
				}
			}
			return instance;
		}
	}

	public IAPStoreManager.Stores DeployStore {
		get {
			return Instance.deployStore;
		}

		set {
			if ( Instance.deployStore != value ) {
				Instance.deployStore = value;
				DirtyEditor();
			}
		}
	}

	public string GooglePlayKey {
		get {
			return Instance.googlePlayKey;
		}

		set {
			if ( Instance.googlePlayKey != value ) {
				Instance.googlePlayKey = value;
				DirtyEditor();
			}
		}
	}

	public string IOSKey {
		get {
			return Instance.iOSKey;
		}

		set {
			if ( Instance.iOSKey != value ) {
				Instance.iOSKey = value;
				DirtyEditor();
			}
		}
	}

	public string NaverKey {
		get {
			return Instance.naverKey;
		}

		set {
			if ( Instance.naverKey != value ) {
				Instance.naverKey = value;
				DirtyEditor();
			}
		}
	}

	public string OneStoreKey {
		get {
			return Instance.oneStoreKey;
		}

		set {
			if ( Instance.oneStoreKey != value ) {
				Instance.oneStoreKey = value;
				DirtyEditor();
			}
		}
	}

	public string GooglePlayKoreeaKey {
		get {
			return Instance.googlePlayKoreeaKey;
		}

		set {
			if ( Instance.googlePlayKoreeaKey != value ) {
				Instance.googlePlayKoreeaKey = value;
				DirtyEditor();
			}
		}
	}

	public string GooglePlayBundleId {
		get {
			return Instance.googlePlayBundleId;
		}

		set {
			if ( Instance.googlePlayBundleId != value ) {
				Instance.googlePlayBundleId = value;
				DirtyEditor();
			}
		}
	}

	public string IOSBundleId {
		get {
			return Instance.iOSBundleId;
		}

		set {
			if ( Instance.iOSBundleId != value ) {
				Instance.iOSBundleId = value;
				DirtyEditor();
			}
		}
	}

	public string OneStoreBundleId {
		get {
			return Instance.oneStoreBundleId;
		}

		set {
			if ( Instance.oneStoreBundleId != value ) {
				Instance.oneStoreBundleId = value;
				DirtyEditor();
			}
		}
	}

	public string NaverBundleId {
		get {
			return Instance.naverBundleId;
		}

		set {
			if ( Instance.naverBundleId != value ) {
				Instance.naverBundleId = value;
				DirtyEditor();
			}
		}
	}

	public string GooglePlayKoreeaBundleId {
		get {
			return Instance.googlePlayKoreeaBundleId;
		}

		set {
			if ( Instance.googlePlayKoreeaBundleId != value ) {
				Instance.googlePlayKoreeaBundleId = value;
				DirtyEditor();
			}
		}
	}

	public string ActiveBundleID {
		get {
			switch ( Instance.DeployStore ) {
				case IAPStoreManager.Stores.GoogleIOS:
					return Instance.GooglePlayBundleId;
				case IAPStoreManager.Stores.GoogleKoreea:
					return Instance.GooglePlayKoreeaBundleId;
				case IAPStoreManager.Stores.NAVER:
					return Instance.NaverBundleId;
				case IAPStoreManager.Stores.OneStore:
					return Instance.OneStoreBundleId;
				default:
					return Instance.GooglePlayBundleId;
			}
		}
	}

	public string IAPActiveKey {
		get {
			switch ( Instance.DeployStore ) {
				case IAPStoreManager.Stores.GoogleIOS:
					return Instance.GooglePlayKey;
				case IAPStoreManager.Stores.GoogleKoreea:
					return Instance.GooglePlayKoreeaKey;
				case IAPStoreManager.Stores.NAVER:
					return Instance.NaverKey;
				case IAPStoreManager.Stores.OneStore:
					return Instance.OneStoreKey;
				default:
					return Instance.GooglePlayKey;
			}
		}
	}

	private static void DirtyEditor() {
#if UNITY_EDITOR
			UnityEditor.EditorUtility.SetDirty(Instance);
#endif
	}
}
