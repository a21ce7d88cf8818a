/*
 * Drives the skill tree screen. It refreshes every tile and branch, shows the remaining points,
 * and collects live skill-point spends in a static JSON object that maps each skill id to the
 * number of points added. That batch goes to GameManager.AddHeroSkillPoints when the tree is
 * disabled outside preset mode or when the application pauses, and it is then cleared. OnEnable
 * sets Instance, which the static AddSkillPoint and RefreshSkillPoints depend on. Preset mode,
 * entered through OnEnablePresets, tracks points per slot and sends nothing.
 */
using UnityEngine;


using SimpleJson;

public class UIHeroSkillTree : MonoBehaviour {
	public GameObject container;
	public GameObject treeBranchContainer;

	/// <summary>
	/// Holds the pending batch; null or an empty object means there is nothing to send.
	/// </summary>
	static JSONClass skillPointsToBeSent = null;

	public UILabel skillPointsLeftLabel;
	public UIHeroSkillDetailView skillDetailedView;

	public static UIHeroSkillTree Instance;

	bool isPreset = false;
	int presetSlot;
	int availableSkillPoints;

	public void OnEnable ()
	{
		Instance = this;

		UpdateView();
		GameManager.UpdateHeroSkillPoints += UpdateView;
	}

	public void OnEnablePresets(int presetSlot)   
	{
		isPreset = true;
		this.presetSlot = presetSlot;

		// The first use of a slot seeds it with the hero's total skill points. Later calls leave
		// the slot's remaining count as it is.
		availableSkillPoints = Game.Instance.HeroHandler.Hero.GetAllSkillPoints();
		if (!Game.Instance.HeroPresets.SkillsPresetDefinition.RemainingSkillPoints.ContainsKey(presetSlot)) {
			
			Game.Instance.HeroPresets.SkillsPresetDefinition.RemainingSkillPoints.Add(presetSlot, availableSkillPoints);
		}
	}

	void UpdateView()
	{
		// Each refresh replaces the pending batch with an empty object.
		skillPointsToBeSent = new JSONClass();
		UpdateHeroSkillStatus();
		if (isPreset) {
				// In preset mode, the label changes only when the hero has any skill points in
				// total, and it shows the slot's remaining count.
				if (availableSkillPoints > 0)
				{
					skillPointsLeftLabel.text = I2.Loc.ScriptLocalization.SkillPointsAvailable  + ": " + (Game.Instance.HeroPresets.SkillsPresetDefinition.RemainingSkillPoints[presetSlot]);
				}
		} else {
			if (Game.Instance.HeroHandler.Hero.AvailableSkillPoints > 0)
			{
				skillPointsLeftLabel.text = I2.Loc.ScriptLocalization.SkillPointsAvailable +": " + Game.Instance.HeroHandler.Hero.AvailableSkillPoints;
			}
			else
			{
				skillPointsLeftLabel.text = I2.Loc.ScriptLocalization.NoSkillPointToSpend;
			}
		}
	}

    #region Batch upgrade of Skill Points        
    public static void AddSkillPoint (int skillId, int slotIndex = 0)
	{
		if (slotIndex == 0) {
			if (skillPointsToBeSent == null) {
				skillPointsToBeSent = new JSONClass();
			}
			// Counts the points per skill. The first spend on a skill stores "1" and a second
			// stores "2". Values are kept as strings and read back through ConvertJson.ToInt32.
			int skillLevel = 1;
			object number;
			if (skillPointsToBeSent.TryGetValue (skillId.ToString (), out number)) {
				skillLevel += ConvertJson.ToInt32 (number);
			}

			skillPointsToBeSent [skillId.ToString ()] = skillLevel.ToString ();

			// A live spend removes the saved PresetIndex preference.
			if (PlayerPrefs.HasKey ("PresetIndex")) {
				PlayerPrefs.DeleteKey ("PresetIndex");
			}
		}
		RefreshSkillPoints (slotIndex);
	}

	public static void RefreshSkillPoints (int slotIndex)
	{
		// A nonzero slot means preset mode, which reads the slot's remaining points instead of the
		// hero's.
		if (slotIndex != 0) {
			Instance.skillPointsLeftLabel.text = I2.Loc.ScriptLocalization.SkillPointsAvailable + ": " + Game.Instance.HeroPresets.SkillsPresetDefinition.RemainingSkillPoints[slotIndex];	
		} else {
			Instance.skillPointsLeftLabel.text = I2.Loc.ScriptLocalization.SkillPointsAvailable + ": " + Game.Instance.HeroHandler.Hero.AvailableSkillPoints;
		}
		Instance.UpdateHeroSkillStatus();
	}

	public void OnDisable () {
		// During shutdown this whole block is skipped, so no batch is sent and UpdateView stays
		// subscribed.
		if(!GameManager.isShuttingDown)
		{
			NGUITools.SetActive(this.skillDetailedView.gameObject, false);
			if(!isPreset){
				ApplySkillPoints();
			}

			isPreset = false;
			presetSlot = 0;

			GameManager.UpdateHeroSkillPoints -= UpdateView;
		}
	}

	/// <summary>
	/// With no argument, sends the pending batch. It clears the pending batch only when that batch
	/// was the one sent. A null or empty object sends nothing.
	/// </summary>
	public static void ApplySkillPoints(JSONClass skillsJSONClass = null){

		if (skillsJSONClass == null) {
			skillsJSONClass = skillPointsToBeSent;
		}

		if (skillsJSONClass != null && skillsJSONClass.AsObject.Count > 0) {
			GameManager.Instance.AddHeroSkillPoints (skillsJSONClass);
			if (object.ReferenceEquals (skillsJSONClass, skillPointsToBeSent)) {
				skillPointsToBeSent = null;
			}
			skillsJSONClass = null;
		}
	}

    #endregion
    public void UpdateHeroSkillStatus()
	{		
		// Each tile receives the preset context, and through UpdateItem it sets the shared static
		// context. The branches, which check requirements against that context, are updated after
		// the tiles.
		foreach(Transform child in container.transform)
		{
			UIHeroSkillItem item = child.GetComponent<UIHeroSkillItem>();
			if (item != null)
			{
				item.UpdateItem(isPreset, presetSlot);
			}
		}

		foreach(Transform child in treeBranchContainer.transform)
		{
			UIHeroSkillsTreeBranch tree = child.GetComponent<UIHeroSkillsTreeBranch>();
			if (tree != null)
			{
				tree.UpdateTreeBranch();
			}
		}
	}

	/// <summary>
	/// Runs on both pause and resume, since pauseStatus is not checked. It sends any pending batch,
	/// then drops it.
	/// </summary>
	void OnApplicationPause (bool pauseStatus)
	{
		if (skillPointsToBeSent != null && skillPointsToBeSent.AsObject.Count > 0) {

			GameManager.Instance.AddHeroSkillPoints (skillPointsToBeSent);
			skillPointsToBeSent = null;

		}
	}
}
