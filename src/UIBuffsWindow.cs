/*
 * Lists every bonus grouped under category headings in a scrolling table. On first enable, the
 * rows are built from Bonuses.Categories. On later enables, the table already has children, so
 * only the bonus values are refreshed through the stored rows.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Linq;

public class UIBuffsWindow : MonoBehaviour {
	
	
	public UITable table;
	public UIScrollView scrollView;
	
	public GameObject categoryPrefab;
	public GameObject bonusPrefab;
	
	/// <summary>
	/// Holds every bonus row made by AddBonusRow, so UpdateView can refresh values without
	/// rebuilding the table.
	/// </summary>
	private List<UIBuffBonus> buffBonuses = new List<UIBuffBonus>();
	
	void OnEnable () {
		if (table.GetChildList().Count() > 0)
		{
			UpdateView();
		}
		else
		{
			CreateView();
		}
	}
	
	/// <summary>
	/// Each category's heading is added before its bonuses, so rows appear grouped in the order the
	/// dictionary lists them.
	/// </summary>
	private void CreateView()
	{
		foreach (KeyValuePair<string,List<int>> category in Bonuses.Categories)
		{
			AddCategoryRow(category.Key);
			for (int i = 0; i < category.Value.Count();i++)
			{
				AddBonusRow(category.Value[i]);
				
			}
		}
	}
	
	
	
	private void UpdateView()
	{
		for (int i = 0; i < buffBonuses.Count();i++)
		{
			// Set is called again with each row's own id, which re-reads the current bonus value.
			buffBonuses[i].Set(buffBonuses[i].bonusId);	
		}
	}
	
	public void AddCategoryRow(string categoryName)
	{
		GameObject category = NGUITools.AddChild (table.gameObject, categoryPrefab);
		category.name = "Category_" + categoryName;
		UIWidget boostWidget = category.GetComponent<UIWidget>();
		UIBuffCategory buffCategory = category.GetComponent<UIBuffCategory>();

		buffCategory.Set(categoryName);
		// Both sides of the heading are anchored to the scroll view with zero offset, so it spans
		// the full width.
		boostWidget.leftAnchor.target = scrollView.transform;
		boostWidget.rightAnchor.target = scrollView.transform;
		boostWidget.leftAnchor.absolute = 0;
		boostWidget.rightAnchor.absolute = 0;
		boostWidget.ResetAndUpdateAnchors();
		table.Reposition();
	}
	
	public void AddBonusRow(int bonusId)
	{
		GameObject boost = NGUITools.AddChild (table.gameObject, bonusPrefab);
		boost.name = name;
		UIWidget boostWidget = boost.GetComponent<UIWidget>();
		UIBuffBonus buffBonus = boost.GetComponent<UIBuffBonus>();
		buffBonus.Set(bonusId);
		buffBonuses.Add(buffBonus);
		boostWidget.leftAnchor.target = scrollView.transform;
		boostWidget.rightAnchor.target = scrollView.transform;
		// Bonus rows are inset 10 units from each side, so they sit slightly inside the category
		// headings. The table is repositioned after every added row.
		boostWidget.leftAnchor.absolute = 10;
		boostWidget.rightAnchor.absolute = -10;
		boostWidget.ResetAndUpdateAnchors();
		table.Reposition();
	}
}
