/*
 * Fills the detail panel for one skill and lets the player spend a point on it, either on the live
 * hero or on a numbered preset slot. Set reads the current and max level, the rank rewards and the
 * unlock requirements, then decides whether the spend button is enabled. SpendPoint records the
 * point with the hero and UIHeroSkillTree, then calls Set again with the cached item and the
 * stored slot to redraw. The stored slot is overwritten only by nonzero values.
 */
#pragma warning disable 618

using UnityEngine;
using I2.Loc;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Security;

public class UIHeroSkillDetailView : MonoBehaviour 
{
	public UILabel levelProgressLabel;
	public UILabel thisLevelReward;
	public UILabel nextLevelReward;
	public UISprite icon;
	public UILabel skillNameLabel;
	public UILabel skillDescriptionLabel;
	public UIButton spendPointsButton;
	public GameObject Lock;
	public UILabel requirementsLabel;
	private UIHeroSkillItem cachedItem;

	private int skillId;
	private bool isPreset;
	private int presetSlot;

	public void Set(UIHeroSkillItem item, int presetSlot = 0, bool isPreset = false)
	{
		this.isPreset = isPreset;
		// A slot of 0 keeps the previously stored slot. The lookups below, however, use the
		// parameter as passed.
		if (presetSlot != 0) {
			this.presetSlot = presetSlot;	
		}
		cachedItem = item;
		skillId = (int)item.skillType;

		int currentLevel =  Game.Instance.HeroHandler.Hero.GetSkillCurrentLevel(skillId, isPreset, presetSlot);
		int nextLevel = currentLevel + 1;
		int maxLevel = Game.Instance.HeroHandler.GetSkillMaxLevel(skillId);

		skillNameLabel.text = HeroSkillTypes.HeroSkillDetails[item.skillType].Name;
		skillDescriptionLabel.text = HeroSkillTypes.HeroSkillDetails[item.skillType].Details;
		icon.spriteName = item.icon.spriteName;

		levelProgressLabel.text = currentLevel + "/" + maxLevel;
        Debug.LogError("SKILL ID: " + skillId);

		// Below max, both this rank's and the next rank's rewards are shown; at max, the next rank
		// reads "-". For example, level 2 of 5 shows the rewards for levels 2 and 3.
		if (currentLevel < maxLevel) {
			thisLevelReward.text = I2.Loc.ScriptLocalization.ThisRank + ": +" +  Game.Instance.HeroHandler.GetSkillReward(skillId, currentLevel) + "%";
			nextLevelReward.text = I2.Loc.ScriptLocalization.NextRank + ": +" + Game.Instance.HeroHandler.GetSkillReward(skillId, nextLevel) + "%";
		} else {
			thisLevelReward.text = I2.Loc.ScriptLocalization.ThisRank + ": +" + Game.Instance.HeroHandler.GetSkillReward(skillId, currentLevel) + "%";
			nextLevelReward.text = "-";
		}

		bool treeRequirementsMet = UIHeroSkillItem.areTreeRequirementsMet(skillId);

		if (!treeRequirementsMet)
		{
			Lock.SetActive(true);
			requirementsLabel.gameObject.SetActive(true);
			string textToDisplay = I2.Loc.ScriptLocalization.YouRequireTheseToUnlockSkill;
			string textValue = string.Empty;
			// In each Vector2, x holds the required skill type and y holds the level it must
			// reach.
			List<Vector2> requirementsList = Game.Instance.HeroHandler.GetSkillUnlockedBy(skillId);

			int iterator = 0;
			foreach(Vector2 requirement in requirementsList)
			{
				textValue += HeroSkillTypes.HeroSkillDetails[(HeroSkillTypes.Type)requirement.x].Name + " " + I2.Loc.ScriptLocalization.Level + " " + requirement.y;
				iterator ++;
				// A separator goes between entries but not after the last one. Two requirements
				// give "NameA Level 2, NameB Level 1".
				if (iterator < requirementsList.Count)
				{
					textValue += ", ";
				}
			}
			// The localized template holds a {TEXT} placeholder, which the joined requirement list
			// replaces.
			textToDisplay = textToDisplay.Replace("{TEXT}", textValue);
			requirementsLabel.text = textToDisplay;
		}
		else
		{
			Lock.SetActive(false);
			requirementsLabel.gameObject.SetActive(false);
			requirementsLabel.text = string.Empty;
		}

        int availablePoints;

		// In preset mode, points come from the slot's entry in RemainingSkillPoints.
		// UIHeroSkillTree.OnEnablePresets adds that entry when it is missing.
		if (isPreset) {
				availablePoints = Game.Instance.HeroPresets.SkillsPresetDefinition.RemainingSkillPoints[presetSlot];
		} else {
			   availablePoints = Game.Instance.HeroHandler.Hero.AvailableSkillPoints;
		}

		// The button is enabled only when points remain, every prerequisite is met and the skill
		// is below max level.
		if (availablePoints > 0 && treeRequirementsMet && currentLevel < maxLevel)
		{
			spendPointsButton.isEnabled = true;
		}
		else
		{
			spendPointsButton.isEnabled = false;
		}
	}

	public void SpendPoint()
	{
        Game.Instance.HeroHandler.Hero.AddPointToSkill(skillId, presetSlot, isPreset);
		if (!isPreset) {
			// Live spends are added to UIHeroSkillTree's pending batch. Preset spends only refresh
			// the tree's label for that slot.
			UIHeroSkillTree.AddSkillPoint(skillId);	
		} else {
			UIHeroSkillTree.AddSkillPoint(skillId, presetSlot);
		}
		// Redraws so that the level, the rewards and the button state reflect the point just
		// spent.
		Set(cachedItem, presetSlot, isPreset);
	}

	public void Hide()
	{
		NGUITools.SetActive(this.gameObject, false);
	}
}
