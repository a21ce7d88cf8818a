/*
 * Shows one research in a tree: its level, progress bar, lock and availability marker. UpdateItem
 * reads state from Game.Instance.Researches. It then uses the static areTreeRequirementsMet to
 * decide whether the item is unlocked, and ResearchAvailable to decide whether the next level
 * could start now. SetIndicator is an editor context-menu helper that creates and places the
 * availability sprite.
 */
using UnityEngine;

[System.Serializable]
public class UIResearchItem : MonoBehaviour
{
	public UISprite icon;
	public GameObject lockSprite;
	public UILabel researchNameLabel;
	public UIProgressBar levelProgressBar;
	public UILabel levelLabel;
	public GameObject availableIndicator;
	[SerializeField]
	public ResearchTypes.Type researchType;

	public void UpdateItem ()
	{
		Research research = Game.Instance.Researches [(int)researchType];
		levelLabel.text = I2.Loc.ScriptLocalization.Level + " " + (int)research.CurrentLevel + "/" + (int)research.MaxLevel;
		// The fill is a plain fraction; for example, level 3 of 10 gives 0.3.
		levelProgressBar.value = ((float)research.CurrentLevel / (float)research.MaxLevel);

		// Unlocking depends only on the prerequisites for level 1.
		bool areRequirementsMet = areTreeRequirementsMet ((int)this.researchType);

		if (areRequirementsMet) {
			NGUITools.SetActive (lockSprite, false);

			if (ResearchAvailable ((int)this.researchType, research.CurrentLevel)) {
				availableIndicator.SetActive (true);
			} else {
				availableIndicator.SetActive (false);
			}
		} else {
			availableIndicator.SetActive (false);
			NGUITools.SetActive (lockSprite, true);
		}

		// disable click if max level reached.
		if (research.CurrentLevel == research.MaxLevel) {
			// At max level every onClick delegate is cleared, and UpdateItem never restores them.
			UIButton btn = GetComponent<UIButton> ();
			if (btn != null) {
				btn.onClick.Clear ();
			}
		}
	}

	/// <summary>
	/// Returns false at the first prerequisite research whose current level is below the required
	/// level for level 1. A null enumerator or an empty one counts as met. UIResearchTreeBranch
	/// uses this too.
	/// </summary>
	public static bool areTreeRequirementsMet (int researchType)
	{
		var requiredResearches = Game.Instance.Requirements.ResearchRequirements.getResearchesNeeded (researchType, 1);
		if (requiredResearches != null) {
			while (requiredResearches.MoveNext()) {
				if (ConvertJson.ToInt32 (requiredResearches.Current.Value) > Game.Instance.Researches [ConvertJson.ToInt32 (requiredResearches.Current.Key)].CurrentLevel) {
					return false;
				}
			}
		}
		return true;
	}

	/// <summary>
	/// Returns false while any research is in progress or at max level. Otherwise it checks the
	/// requirements for currentLevel + 1: prerequisite research levels, building max levels and
	/// resource amounts. For example, a research at level 2 is checked against level 3's needs.
	/// </summary>
	public bool ResearchAvailable (int selectedType, int currentLevel)
	{
		if (GameManager.isResearchInProgress || currentLevel >= Game.Instance.Researches [selectedType].MaxLevel) {
			return false;
		}

		int level = currentLevel + 1;

		var requiredResearches = Game.Instance.Requirements.ResearchRequirements.getResearchesNeeded ((int)researchType, level);
		if (requiredResearches != null) {
			while (requiredResearches.MoveNext ()) {
				if (Game.Instance.Researches [ConvertJson.ToInt32 (requiredResearches.Current.Key)].CurrentLevel < ConvertJson.ToByte (requiredResearches.Current.Value)) {
					return false;
				}
			}
		}

		// check if all the required buildings for the next level are in userBuildings dictionary on the right level
		var requiredBuildings = Game.Instance.Requirements.getBuildingsNeeded (Requirements.RequirementType.Research, selectedType, level);
		if (requiredBuildings != null) {
			while (requiredBuildings.MoveNext ()) {
				int buildingType = ConvertJson.ToInt32 (requiredBuildings.Current.Key);
				// A building type missing from m_BuildingsMaxLevel counts as unmet.
				if (!Game.Instance.m_BuildingsMaxLevel.ContainsKey (buildingType) || ConvertJson.ToInt32 (requiredBuildings.Current.Value) > Game.Instance.m_BuildingsMaxLevel [buildingType]) {
					return false;
				}
			}
		}

		var reqResources = Game.Instance.Requirements.getResourcesNeeded (Requirements.RequirementType.Research, selectedType, level);
		if (reqResources != null) {
			while (reqResources.MoveNext ()) {
				uint required = ConvertJson.ToUInt32 (reqResources.Current.Value);
				// The resource amount is a ulong compared against a uint requirement, so large
				// stocks compare correctly.
				ulong res = Game.Instance.getResource (ConvertJson.ToInt32 (reqResources.Current.Key)).Amount;
				if (res < required) {
					return false;
				}
			}
		}
		return true;
	}

	/// <summary>
	/// Runs from the inspector's context menu. It finds or creates a child named "Research
	/// Available", assigns it to availableIndicator and gives it a UISprite from the reference
	/// atlas.
	/// </summary>
	[ContextMenu ("SetIndicator")]
	public void SetIndicator ()
	{
		Transform indicator = transform.Find ("Research Available");
		if (indicator == null) {
			GameObject go = new GameObject ();
			go.name = "Research Available";
			go.transform.parent = transform;
			indicator = go.transform;
		}
		availableIndicator = indicator.gameObject;
		indicator.localPosition = new Vector3 (66, -39, 0);
		indicator.localScale = Vector3.one;

		UISprite indicatorSprite = indicator.GetComponent<UISprite> ();
		if (indicatorSprite == null) {
			indicatorSprite = indicator.gameObject.AddComponent<UISprite> ();
		}
		
		indicatorSprite.atlas = Resources.Load ("Atlases/UI/_Reference/UIAtlas-Reference", typeof(UIAtlas)) as UIAtlas;
		indicatorSprite.spriteName = "plus_indicator";
		indicatorSprite.depth = 42;
		
		UIWidget indicatorWidget = indicatorSprite.GetComponent<UIWidget> ();
		// Left and right are both relative 1 on the icon, with left at -30, so the sprite is 30
		// units wide at the icon's right edge. Top and bottom are both relative 0, with top at
		// +30, so it is 30 units tall at the bottom edge.
		indicatorWidget.SetAnchor (icon.gameObject, 0, 0, 0, 0);
		indicatorWidget.leftAnchor.relative = 1f;
		indicatorWidget.leftAnchor.absolute = -30;
		indicatorWidget.rightAnchor.relative = 1f;
		indicatorWidget.rightAnchor.absolute = 0;
		indicatorWidget.topAnchor.relative = 0f;
		indicatorWidget.topAnchor.absolute = 30;
		indicatorWidget.bottomAnchor.relative = 0f;
		indicatorWidget.bottomAnchor.absolute = 0;
		// Anchors are recalculated only when the object is enabled.
		indicatorWidget.updateAnchors = UIRect.AnchorUpdate.OnEnable;
	}
}
