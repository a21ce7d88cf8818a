/*
 * A guide panel that stores the target tile and the parameters of one onboarding guide: building,
 * troop or research. Each Set overload hides the recommended-quest arrow, records its data and
 * activates the panel. Enabling the panel marks a guide as active in GameManager, and disabling it
 * makes its FSM restart on the next enable.
 */
using UnityEngine;

public class UIQuestGuide : MonoBehaviour
{
	public PlayMakerFSM fsm;
	public Transform targetTile;

	[Header("Build / Upgrade Guide")]
	public int buildingId;
	public string buildingName;

	[Header("Train Guide")]
	public int troopTier;
	public int troopType;

	[Header("Research Guide")]
	public ResearchTypes.Type researchID;

	public enum GuideType
	{
		None,
		Build,
		Upgrade,
		Research,
		Train,
		SpeedUp
	}

	private GuideType guideType = GuideType.None;

	public void Set (Transform tile, int buildingId = -1)
	{
		HideQuestArrow ();
		GameManager.Instance.uiComponents.highlightRecommendedQuest.GetComponent<UIRecommendedQuest> ().DeactivateArrow ();

		// A buildingId of 0 or less leaves the previous buildingName and buildingId in place.
		if (buildingId > 0) {
			buildingName = ((BuildingsTypes.BuildingsEnum)buildingId).ToString ();
			this.buildingId = buildingId;
		}

		targetTile = tile;

		gameObject.SetActive (true);
	}

	public void Set (Transform tile, string type, int tier)
	{
		HideQuestArrow ();
		// Maps type names to numbers, for example "ranged" to 2. Any other string leaves troopType
		// unchanged from before.
		troopTier = ConvertJson.ToInt32 (tier);

		switch (type) {
		case "infantry":
			troopType = 1;
			break;
		case "ranged":
			troopType = 2;
			break;
		case "cavalry":
			troopType = 3;
			break;
		case "siege":
			troopType = 4;
			break;
		}

		targetTile = tile;
		gameObject.SetActive (true);
	}

	public void Set (Transform tile, ResearchTypes.Type researchId)
	{
		HideQuestArrow ();
		researchID = researchId;

		targetTile = tile;
		gameObject.SetActive (true);
	}

	/// <summary>
	/// OnDisable does not reset GameManager.isGuideActive; only CloseGuide clears it.
	/// </summary>
	void OnDisable ()
	{
		targetTile = null;
		fsm.Fsm.RestartOnEnable = true;
	}

	void OnEnable ()
	{
		GameManager.isGuideActive = true;
	}

	public void CloseGuide ()
	{
		fsm.Fsm.RestartOnEnable = true;
		GameManager.isGuideActive = false;
		gameObject.SetActive (false);
	}


	void HideQuestArrow ()
	{
		GameManager.Instance.uiComponents.highlightRecommendedQuest.GetComponent<UIRecommendedQuest> ().DeactivateArrow ();
	}
}
