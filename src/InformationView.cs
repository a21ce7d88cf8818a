/*
 * Builds an NGUI table inside a UIGrid. The caller sets up the headings with one of the
 * SetupTableView overloads, adds rows from prefabs with AddRow, then calls Refresh or runs
 * RefreshDelay so the grid lays the new children out. Rows stretch to the grid's width and are
 * striped by row number. EmptyList clears them before a table is rebuilt. The class is a plain
 * serializable class, not a component, so it holds only scene references set on its owner, and
 * RefreshDelay has to be started as a coroutine by that owner.
 */
using UnityEngine;
using System.Collections;
using System.Linq;
[System.Serializable]
public class InformationView {
	public GameObject multipleHeadingsParent;
	public GameObject singleHeadingsParent;

	public UILabel singleColumnHeading;
	public GameObject twoValuesRowPrefab;
	public GameObject largeTwoValuesRowPrefab;
	public GameObject threeValuesRowPrefab;
	public GameObject fourValuesRowPrefab;
    public GameObject fiveValuesRowPrefab;

	public UILabel[] columnHeadings;
	public UIGrid grid;
	public GameObject parent;


	public void EmptyList() 
	{
		// Always removes child 0. The loop ends only because NGUITools.Destroy detaches the child
		// straight away, so childCount drops on each pass.
		while (grid.transform.childCount > 0) 
		{
			NGUITools.Destroy (grid.transform.GetChild (0).gameObject);
		}
	}

	public void Refresh(GameObject go = null) 
	{
        grid.Reposition();
	}

	public IEnumerator RefreshDelay()
	{
		// Waiting for the end of the frame lets rows added this frame get their sizes before the
		// grid repositions them.
		yield return new WaitForEndOfFrame();
		grid.Reposition();
	}

	public void SwitchActive(bool active) 
	{
		this.parent.gameObject.SetActive(active);
	}

	public void AddRow(int rowNumber, string name, string value) 
	{
		// Uses the large two-value prefab: the name goes in the left label and the value in the
		// first right label.
		GameObject entry = NGUITools.AddChild(grid.gameObject, largeTwoValuesRowPrefab);
	 	UIDetailRow rowEntry = entry.GetComponent<UIDetailRow>();
		UIWidget rowEntryWidget = entry.GetComponent<UIWidget>();
		
		// for leftvalue and rightvalue values.
		rowEntry.rightValues[0].text = value;
		rowEntry.leftValue.text = name;
		
		rowEntryWidget.pivot = UIWidget.Pivot.Top;
		
		// Stretching left and right to the grid makes the row as wide as the grid. The bottom
		// follows the value label 10 below it, so a value that wraps makes the row taller.
		rowEntryWidget.leftAnchor.target = grid.transform;
		rowEntryWidget.rightAnchor.target = grid.transform;
		rowEntryWidget.bottomAnchor.target = rowEntry.rightValues[0].transform;
		
		rowEntryWidget.bottomAnchor.absolute = -10;
		rowEntryWidget.leftAnchor.absolute = 0;
		rowEntryWidget.rightAnchor.absolute = 0;
		
		// Reset all the anchor positions
		rowEntryWidget.ResetAndUpdateAnchors();
		
		// Even rows get a 0.6 background and odd rows none, so rows 0 and 2 are shaded and rows 1
		// and 3 are clear.
		if (rowNumber % 2 == 0)
			rowEntry.background.alpha = 0.6f;
		else
			rowEntry.background.alpha = 0f;
	}

	/// <summary>
	/// Adds the row. There MUST be a column for each right value!
	/// We either add a 1,2,3,4 values row
	/// </summary>
	/// <param name="rowNumber">Row number.</param>
	/// <param name="rightValues">Right value.</param>
	public void AddRow(int buildingLevel,int rowNumber, params string[] rightValues)
	{
		GameObject entry = null;
		// The prefab has one more column than there are values, because the row number fills the
		// left label. Two values use the three-value prefab and four use the five-value one. Any
		// other count, including 0, 1 or more than 4, falls to the two-value prefab.
		switch (rightValues.Length) {
		case 2:
			entry = NGUITools.AddChild (grid.gameObject, threeValuesRowPrefab);
			break;

		case 3:
			entry = NGUITools.AddChild (grid.gameObject, fourValuesRowPrefab);
			break;
	        
	    case 4:
	        entry = NGUITools.AddChild(grid.gameObject, fiveValuesRowPrefab);
	        break;
		    
	    default:
			entry = NGUITools.AddChild (grid.gameObject, twoValuesRowPrefab);
			break;
		}

		UIDetailRow rowEntry = entry.GetComponent<UIDetailRow> ();
		UIWidget rowEntryWidget = entry.GetComponent<UIWidget> ();
        for (int i = 0; i < rightValues.Length; i++)
            rowEntry.rightValues [i].text = rightValues [i];
       
		rowEntry.leftValue.text = rowNumber.ToString();

		rowEntryWidget.pivot = UIWidget.Pivot.Top;

		rowEntryWidget.leftAnchor.target = grid.transform;
		rowEntryWidget.rightAnchor.target = grid.transform;
		rowEntryWidget.bottomAnchor.target = rowEntry.rightValues[0].transform;

		// The bottom offset here is 5 instead of 10, so these rows sit tighter than the name/value
		// rows.
		rowEntryWidget.bottomAnchor.absolute = -5;
		rowEntryWidget.leftAnchor.absolute = 0;
		rowEntryWidget.rightAnchor.absolute = 0;

		// Reset all the anchor positions
		rowEntryWidget.ResetAndUpdateAnchors();

        // Set background
		if (rowNumber % 2 == 0)
			rowEntry.background.alpha = 0.6f;
		else
			rowEntry.background.alpha = 0f;

		// The row matching the building's current level overrides the stripe with a green 0.7
		// background. For example, level 7 highlights row 7 whatever its parity.
		if (rowNumber == buildingLevel) {
			rowEntry.background.color = Color.green;
			rowEntry.background.alpha = 0.7f;
		}

		// Only the row at the maximum construction level has its separator hidden.
		if (rowNumber == Game.constructionMaxLevel) {
			rowEntry.separator.alpha = 0f;
		}
	}
	

	public void SetupTableView(string singleHeader)
	{
		// Switches to the one-heading bar. The multi-column headings are hidden but keep their
		// text.
		NGUITools.SetActive(multipleHeadingsParent,false);
		NGUITools.SetActive(singleHeadingsParent,true);

		singleColumnHeading.text = singleHeader;
	}


	/// <summary> Initialize the view with the correct number of headings and positions (based on how many are required)
	/// </summary>
	public void SetupTableView (params string[] headers)
	{
		NGUITools.SetActive(multipleHeadingsParent,true);
		NGUITools.SetActive(singleHeadingsParent,false);

		// headers must not outnumber columnHeadings, or the text loop indexes past the array.
		int colNo = headers.Length;
		for (int i = 0; i < headers.Length; i++) {
			columnHeadings[i].text = headers[i];
		}
		UIWidget[] columns = columnHeadings.Select(c => c.GetComponent<UIWidget>()).ToArray();

		for (int i = 0; i < colNo; i++)
		{
			// Each column gets an equal share of the parent width. With 3 headers, range is 1/3
			// and column 1 spans 0.333 to 0.667.
			float range = 1f / colNo;
			columns[i].leftAnchor.Set(i * range, 0f);
			columns[i].rightAnchor.Set((i+1) * range, 0f);

			NGUITools.SetActive(columns[i].gameObject, true);
		}

		// A lone heading is left-aligned, otherwise the first heading is centred.
		if (colNo == 1) {
			columnHeadings[0].alignment = NGUIText.Alignment.Left;
		} else {
			columnHeadings[0].alignment = NGUIText.Alignment.Center;
		}

		// Turn off the rest
		for (int i = colNo; i < columns.Length; i++)
		{
			NGUITools.SetActive(columns[i].gameObject, false);
		}
	} 

}
