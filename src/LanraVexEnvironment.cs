using UnityEngine;

public class LanraVexEnvironment : ScriptableObject {

	private const string assetName              = "lanravexSettings";
	private const string assetPath              = "LanraVex/Resources";
	private const string assetExtension         = ".asset";
	private static LanraVexEnvironment instance;

	#region Variabls

	[SerializeField] private string _stagingServer;
	[SerializeField] private string _productionServer;

	[SerializeField] private string editorServer;
	[SerializeField] private string buildServer;

	[SerializeField] private string lanravexVersionName;
	[SerializeField] private string lanravexVersionCode;
	[SerializeField] private int currentReleaseNumber;

	[SerializeField] private string metricsType = "sandbox";

	[SerializeField] private bool isProductionBuild;
	public string AndroidManifestPath = "Assets/Plugins/Android/AndroidManifest.xml";
	#endregion Variabls

	public static LanraVexEnvironment Instance {
		get {
			if ( instance == null ) {
				instance             = Resources.Load(assetName) as LanraVexEnvironment;
				if ( instance == null ) {
					instance = CreateInstance<LanraVexEnvironment>();
				}
			}
			return instance;
		}
	}

	public string StagingServer {
		get {
			return Instance._stagingServer;
		}

		set {
			if ( Instance._stagingServer != value ) {
				Instance._stagingServer = value;
				DirtyEditor();
			}
		}
	}

	public string ProductionServer {
		get {
			return Instance._productionServer;
		}

		set {
			if ( Instance._productionServer != value ) {
				Instance._productionServer = value;
				DirtyEditor();
			}
		}
	}

	public string EditorServer {
		get {
			return Instance.editorServer;
		}

		set {
			if ( Instance.editorServer != value ) {
				Instance.editorServer = value;
				DirtyEditor();
			}
		}
	}

	public string BuildServer {
		get {
			return Instance.buildServer;
		}

		set {
			if ( Instance.buildServer != value ) {
				Instance.buildServer = value;
				DirtyEditor();
			}
		}
	}

	public string LanravexVersionName {
		get {
			return Instance.lanravexVersionName;
		}

		set {
			if ( Instance.lanravexVersionName != value ) {
				Instance.lanravexVersionName = value;
				DirtyEditor();
			}
		}
	}

	public string LanravexVersionCode {
		get {
			return Instance.lanravexVersionCode;
		}

		set {
			if ( Instance.lanravexVersionCode != value ) {
				Instance.lanravexVersionCode = value;
				DirtyEditor();
			}
		}
	}

	public int CurrentReleaseNumber {
		get {
			return Instance.currentReleaseNumber;
		}

		set {
			if ( Instance.currentReleaseNumber != value ) {
				Instance.currentReleaseNumber = value;
				DirtyEditor();
			}
		}
	}


	public string MetricsType {
		get {
			return Instance.metricsType;
		}

		set {
			if ( Instance.metricsType != value ) {
				Instance.metricsType = value;
				DirtyEditor();
			}
		}
	}

	public bool IsProductionBuild {
		get {
			return Instance.isProductionBuild;
		}

		set {
			if ( Instance.isProductionBuild != value ) {
				Instance.isProductionBuild = value;
				DirtyEditor();
			}
		}
	}

	private static void DirtyEditor() {
#if UNITY_EDITOR
			UnityEditor.EditorUtility.SetDirty(Instance);
#endif
	}
}
