/*
 * Push notification settings stored as a ScriptableObject asset. It is loaded once from Resources
 * under "pushSettings" and cached. If the asset is absent, a blank in-memory instance is used,
 * with null strings and false.
 */
using UnityEngine;

public class PushSettings : ScriptableObject {

	private const string assetName              = "pushSettings";
	private static PushSettings instance;

	[SerializeField] private string gcmSenderID;
	[SerializeField] private bool isActiveBatch;
	[SerializeField] private string batchActiveKey;

	public static PushSettings Instance {
		get {
			if ( instance == null ) {
				instance             = Resources.Load(assetName) as PushSettings;
				if ( instance == null ) {
					instance = CreateInstance<PushSettings>();
				}
			}
			return instance;
		}
	}

	public string GCMSenderID {
		get {
			// The getters read through Instance, so any instance returns the loaded asset's
			// values.
			return Instance.gcmSenderID;
		}
	}

	public bool IsActiveBatch {
		get {
			return Instance.isActiveBatch;
		}
	}

	public string BatchActiveKey {
		get {
			return Instance.batchActiveKey;
		}
	}
}
