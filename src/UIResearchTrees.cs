/*
 * Runs the research tree window. SetResearchCategory stores the category, sets the title and shows
 * the window. OnEnable reads the stored category, hides every tree under content, activates the
 * matching one and refreshes each of its items. Before any SetResearchCategory call the field
 * holds the enum's default value.
 */
using UnityEngine;

[System.Serializable]
public class ResearchCategories
{
    public GameObject Economy;
    public GameObject Military;
    public GameObject Combat;
	public GameObject Supplies;
}

public class UIResearchTrees : MonoBehaviour
{
	public ResearchCategories researchCategories;
	private ResearchTypes.Category researchCategory;
	public GameObject content;

	public UILabel windowTitleLabel;
	public UILabel windowTip;

	public void SetResearchCategory (ResearchTypes.Category category)
	{
		researchCategory = category;
		switch (category) {
		case ResearchTypes.Category.Economy:
			windowTitleLabel.text = I2.Loc.ScriptLocalization.Economy;
			break;
		case ResearchTypes.Category.Military:
			windowTitleLabel.text = I2.Loc.ScriptLocalization.Military;
			break;
		case ResearchTypes.Category.Combat:
			windowTitleLabel.text = I2.Loc.ScriptLocalization.Combat;
			break;
		// The Supply category maps to the Supplies title and tree.
		case ResearchTypes.Category.Supply:
			windowTitleLabel.text = I2.Loc.ScriptLocalization.Supplies;
			break;
		}
        UIWindow.Show(GameManager.Instance.uiWindows.researchTrees, true);
	}

	public void OnEnable ()
	{
		//deactivate all the trees
		NGUITools.SetActiveChildren (content, false);
		
		// The tip's parent object is activated whatever the category.
		NGUITools.SetActive (windowTip.transform.parent.gameObject, true);

		switch (researchCategory) {
		case ResearchTypes.Category.Economy:
			NGUITools.SetActive (researchCategories.Economy, true);
			UpdateResearchesStatus (researchCategories.Economy);
			break;
		case ResearchTypes.Category.Military:
			NGUITools.SetActive (researchCategories.Military, true);
			UpdateResearchesStatus (researchCategories.Military);
			break;
		case ResearchTypes.Category.Combat:
			NGUITools.SetActive (researchCategories.Combat, true);
			UpdateResearchesStatus (researchCategories.Combat);
			break;
		case ResearchTypes.Category.Supply:
			NGUITools.SetActive (researchCategories.Supplies, true);
			UpdateResearchesStatus (researchCategories.Supplies);
			break;
		}
	}

	/// <summary>
	/// Checks only direct children, and skips any child without a UIResearchItem.
	/// </summary>
	public void UpdateResearchesStatus (GameObject researchCat)
	{
		foreach (Transform child in researchCat.transform) {
			UIResearchItem uiResearchItem = child.GetComponent<UIResearchItem> ();
			if (uiResearchItem != null) {
				uiResearchItem.UpdateItem ();
			}
		}
	}
}
