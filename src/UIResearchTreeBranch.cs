/*
 * Each time it is enabled, shows the enabled or disabled branch graphic depending on whether the
 * condition research's level-1 prerequisites are met.
 */
using UnityEngine;

public class UIResearchTreeBranch : MonoBehaviour
{
	public GameObject enabledBranch;
	public GameObject disabledBranch;
	[SerializeField]
	public ResearchTypes.Type condition;

	public void OnEnable ()
	{
		bool areRequirementsMet = UIResearchItem.areTreeRequirementsMet ((int)condition);
		if (areRequirementsMet) {
			enabledBranch.SetActive (true);
			disabledBranch.SetActive (false);
		} else {
			enabledBranch.SetActive (false);
			disabledBranch.SetActive (true);
		}
	}
}
