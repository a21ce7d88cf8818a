/*
 * Shows either the enabled or the disabled line of one tree branch, depending on whether the
 * prerequisites of the condition skill are met. The check runs on enable and on every tree
 * refresh.
 */
using UnityEngine;
using UnityEngine.UI;

using System;

public class UIHeroSkillsTreeBranch : MonoBehaviour {
	public GameObject enabledBranch;
	public GameObject disabledBranch;
	[SerializeField]
	public HeroSkillTypes.Type condition; 

	public void OnEnable()
	{
		UpdateTreeBranch();
	}



	public void UpdateTreeBranch()
	{
		bool treeRequirementsMet = UIHeroSkillItem.areTreeRequirementsMet((int)condition);
		if (treeRequirementsMet)
		{
			enabledBranch.SetActive(true);
			disabledBranch.SetActive(false);
		}
		else
		{
			enabledBranch.SetActive(false);
			disabledBranch.SetActive(true);
		}
	}
}
