/*
 * Draws one tile of the skill tree, with its level, progress bar, rank sprite and lock icon, and
 * opens the shared detail view when clicked. The preset flag and slot are static, so the latest
 * UpdateItem call sets them for every tile. It also sets the context used by
 * areTreeRequirementsMet, which the detail view and the tree branches call as well.
 */
using UnityEngine;
using I2.Loc;

using System;
using System.Collections.Generic;

[Serializable]
public class UIHeroSkillItem: MonoBehaviour {

	public UISprite icon;
	public GameObject lockSprite;
	public UILabel skillNameLabel;
	public UIProgressBar levelProgressBar;
	public UILabel levelLabel;
	public UISprite rank;

	public bool isAvailable = true;

	[SerializeField]
	public HeroSkillTypes.Type skillType;

	static bool _isPreset;
	static int _presetSlot;

	public void UpdateItem(bool isPreset = false, int presetSlot = 0)
	{
		_isPreset = isPreset;
		if (presetSlot != 0) {
			_presetSlot = presetSlot;	
		}
		int maxLevel =  Game.Instance.HeroHandler.GetSkillMaxLevel((int)skillType);
		int currentLevel = Game.Instance.HeroHandler.Hero.GetSkillCurrentLevel((int)skillType, _isPreset, _presetSlot);
		

		levelLabel.text = currentLevel + "/" + maxLevel;
		// For example, level 2 of max 5 gives a fill of 0.4.
		levelProgressBar.value = ((float)currentLevel) / ((float)maxLevel);

		// The rank sprite name is "level " followed by the skill's Rank value.
		this.rank.spriteName = "level " + HeroSkillTypes.HeroSkillDetails[skillType].Rank;

		bool treeRequirementsMet = areTreeRequirementsMet((int)skillType);

		NGUITools.SetActive(lockSprite, !treeRequirementsMet);
	}


	/// <summary>
	/// Returns true only if every prerequisite skill is at or above its required level under the
	/// current static preset context. An empty list counts as met.
	/// </summary>
	static public bool areTreeRequirementsMet(int skillId)
	{
		List<Vector2> requirementsList = Game.Instance.HeroHandler.GetSkillUnlockedBy(skillId);
		bool treeRequirementsMet = true;
		foreach (Vector2 requirement in requirementsList)
		{
			int reqCurrentLevel = Game.Instance.HeroHandler.Hero.GetSkillCurrentLevel((int)requirement.x, _isPreset, _presetSlot);
			if (reqCurrentLevel < requirement.y)
			{
				treeRequirementsMet = false;
			}
		}
		return treeRequirementsMet;
	}

	public void OnClick()
	{
		if (isAvailable)
		{
			// Passes the static preset context so that the detail view reads the same slot as the
			// tiles.
			UIHeroSkillTree.Instance.skillDetailedView.Set(this, _presetSlot, _isPreset);
			NGUITools.SetActive(UIHeroSkillTree.Instance.skillDetailedView.gameObject, true);
		}
		else
		{
			// Tiles flagged unavailable show a coming-soon notice instead of the detail view.
			GameManager.Instance.ShowComingSoonNotification();
		}
	}
}
