/*
 * Builds the city quest list each time it is enabled. Old entries are cleared, then one group per
 * category (Completed, Build, Train, Research, Miscellaneous) is added in that order, skipping
 * empty categories. Each group is a header widget whose top and bottom anchors follow its first
 * and last rows, so the group grows around up to five QuestDisplay rows. Those rows are collected
 * in questRows, and the recommended quest and the advisor sprite are set separately.
 */
using System;
using System.Linq;
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class UICityQuests : MonoBehaviour {

    public QuestDisplay recommendedQuestDisplay;
    public GameObject containerQuestsDisplay;

    public UITable table;
    public UIScrollView scrollView;

    //anchors the scrollView to be proportional to the size of whatever button is used for the quests window
    public GameObject anchorObject;
    public GameObject headerQuestsPrefab;

    public GameObject completedQuestPrefab;
    public GameObject uncompletedQuestPrefab;
    public GameObject guestGroup;
    public UISprite adviserSprite;

	public bool updateCompletedQuests = false;

    List<QuestDisplay> questRows;
    List<UIWidget> questGroupsWidgets;
    /// <summary>
    /// Running letter for row names. It is reset to 'A' in OnEnable and shared across all
    /// categories. At most 5 categories × 5 rows = 25 rows are added, so names run from A to Y.
    /// </summary>
    int c = 'A';

    /// <summary>
    /// Only quests from GameManager.Instance.cityQuests matching the category are used, and no
    /// header is created when none match.
    /// </summary>
    void AddCategoryListDisplay(CityQuest.Category category, int listOrder, GameObject rowPrefab) {
        List<CityQuest> quests = GameManager.Instance.cityQuests.Where(x => x.GetQuestCategory() == category).ToList();

        if (quests.Count() != 0) {
            GameObject headerGo     = NGUITools.AddChild(table.gameObject, guestGroup);
            UIQuestGroup header     = headerGo.GetComponent<UIQuestGroup>();
            headerGo.name           = listOrder + ". " + category.ToString();
            
            switch (category) {
                case CityQuest.Category.Build: header.Title.text = I2.Loc.ScriptLocalization.BuildQuests; break;
                case CityQuest.Category.Completed: header.Title.text = I2.Loc.ScriptLocalization.CompletedQuests; break;
                case CityQuest.Category.Train: header.Title.text = I2.Loc.ScriptLocalization.TrainQuests; break;
                case CityQuest.Category.Research: header.Title.text = I2.Loc.ScriptLocalization.ResearchQuests; break;
                case CityQuest.Category.Miscellaneous: header.Title.text = I2.Loc.ScriptLocalization.MiscellaneousQuests; break;
            }           
            
            UIWidget headerWidget   = headerGo.GetComponent<UIWidget>();
            questGroupsWidgets.Add(headerWidget);
            
            headerWidget.leftAnchor.target      = anchorObject.transform;
            headerWidget.leftAnchor.absolute    = 0;
            headerWidget.rightAnchor.target     = anchorObject.transform;
            headerWidget.rightAnchor.absolute   = 0;

            GameObject row  = null;
            // Caps each group at five rows. For example, 8 Build quests show only the first 5 in
            // list order.
            int count       = (quests.Count() <= 5) ? quests.Count() : 5;
            
            for (int i = 0; i < count; i++) {                
                row = NGUITools.AddChild(header.Grid.gameObject, rowPrefab);
                QuestDisplay qd = row.GetComponent<QuestDisplay>();

                // Names combine the group order and the running letter. The first completed row,
                // for example, becomes "0.1.A " followed by the prefab name.
                row.name        = listOrder + ".1." + (char)(c++) + " " + rowPrefab.name;

                if (qd.collectButton != null) {
                    EventDelegate.Add(qd.collectButton.GetComponent<UIButton>().onClick, qd.CollectQuest);
                }                

                // The header's top edge is tied to its first row and, after the loop, its bottom
                // edge to its last row, so the group widget spans all its rows.
                if (i == 0) {
                    headerWidget.topAnchor.target   = row.transform;
                    headerWidget.topAnchor.absolute = 70;
                }

                questRows.Add(qd);
                qd.questCategory            = category;

                UIWidget widget             = row.GetComponent<UIWidget>();
                widget.leftAnchor.target    = headerGo.transform;
                widget.leftAnchor.absolute  = 25;
                widget.rightAnchor.target   = headerGo.transform;
                widget.rightAnchor.absolute = -25;                
                
                // Anchors are resolved immediately, before SetQuest fills the row, so the row
                // already has its final width.
                widget.ResetAnchors();
                widget.UpdateAnchors();

                qd.SetQuest(quests[i]);
            }

            headerWidget.bottomAnchor.target    = row.transform;
            headerWidget.bottomAnchor.absolute  = -20;

            header.Grid.Reposition();

            updateQuestGroupSize(headerWidget);
        }
    }

    /// <summary>
    /// Resolves the group's anchors now, then after the end of the frame makes them update only on
    /// enable. This stops the group being recalculated every frame once it has settled.
    /// </summary>
    private void updateQuestGroupSize(UIWidget widget) {
        widget.ResetAnchors();
        widget.UpdateAnchors();
        StartCoroutine(setAnchorsToEnable(widget));
    }

    private IEnumerator setAnchorsToEnable(UIWidget widget) {
        yield return new WaitForEndOfFrame();
        widget.updateAnchors = UIRect.AnchorUpdate.OnEnable;
    }

    public void RemoveQuestRow(QuestDisplay item) {
        questRows.Remove(item);
    }
	
	public void OnEnable() {

        c = 'A';

        if (!GameManager.isShuttingDown) {
            // The loop ends only because each NGUITools.Destroy call removes the child from the
            // table at once. Otherwise childCount would never drop.
            while (table.gameObject.transform.childCount > 0) {
                NGUITools.Destroy(table.gameObject.transform.GetChild(0).gameObject);
            }
        }

        questRows                   = new List<QuestDisplay>();
        questGroupsWidgets          = new List<UIWidget>();

        AddCategoryListDisplay(CityQuest.Category.Completed, 0, completedQuestPrefab);
        AddCategoryListDisplay(CityQuest.Category.Build, 1, uncompletedQuestPrefab);
        AddCategoryListDisplay(CityQuest.Category.Train, 2, uncompletedQuestPrefab);
        AddCategoryListDisplay(CityQuest.Category.Research, 3, uncompletedQuestPrefab);
        AddCategoryListDisplay(CityQuest.Category.Miscellaneous, 4, uncompletedQuestPrefab);

        if (recommendedQuestDisplay != null) {
            recommendedQuestDisplay.SetQuest(GameManager.Instance.recommendedQuest);

            // The advisor image name is formed from the player's side as an integer followed by
            // "_advisor_circle".
            adviserSprite.spriteName    = (int)Game.Instance.User.PlayerSide + "_advisor_circle";
        }

        if (gameObject.activeSelf) {
            StartCoroutine(this.CleanView());            
        }
		
        table.Reposition();
        scrollView.ResetPosition();
    }

    private IEnumerator CleanView() {
        
        yield return new WaitForEndOfFrame();
    }
}
