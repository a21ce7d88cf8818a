/*
 * Shows push-notification settings as collapsible category panels, each holding items set to off,
 * text or text with sound. On enable the view is rebuilt from Game.Instance.PushSettings in a
 * coroutine. Each UIPushSettingsItem writes the chosen level back into its PushSettingsItem. On
 * disable, unless the game is shutting down, the view is cleared and only items marked Modified
 * are sent to GameManager.
 */
using UnityEngine;
using System;
using System.Linq;
using System.Collections.Generic;

public class UIPushSettingsItem : MonoBehaviour {
    public UILabel	titleLabel;
    public UILabel	descriptionLabel;
    public UIButton button;
	
	public UIToggle offToggle;
	public UIToggle textToggle;
	public UIToggle textSoundToggle;
	

    public PushSettingsItem PushSettingItem { get; private set; }
	
    public void Set(PushSettingsItem item, string title, string description) {
		
        PushSettingItem = item;

        if (titleLabel != null) {
            titleLabel.text = title;
        }

		// Using the item's ID as the toggle group makes the three toggles behave as radio buttons
		// per item. A stored value of 0, 1 or 2 selects off, text or text with sound.
		offToggle.group = textToggle.group = textSoundToggle.group = (int)item.ItemId;
		offToggle.value 	= (item.Value == 0);
		textToggle.value 	= (item.Value == 1);
		textSoundToggle.value = (item.Value == 2);
    }

	public void ToggleSettingsChanged () {
		// Turns the toggles back into the stored value: text gives 1 and text with sound gives 2.
		// With text with sound checked, 0 + 2 × 1 = 2, and with off checked both terms are 0.
		int toggleValue = System.Convert.ToInt32(textToggle.value) + 2*System.Convert.ToInt32(textSoundToggle.value);
		PushSettingItem.UpdateValue(toggleValue);
	}
}
public class UIPushSettingsView : MonoBehaviour {
	
	public GameObject rowPrefab;
	public GameObject headerPrefab;
	public UIGrid     table;
	public UIScrollView scrollView;
	
    public  UILabel   viewTitle;

    PushSettingsItem[] allPushSettingsItems;
	
	List < GameObject > pushCategoriesList = new List<GameObject>();
	
	void OnEnable() {

        viewTitle.text 		= I2.Loc.ScriptLocalization.PushSettingsTitle;
			
		UpdateDisplay( Game.Instance.PushSettings.ToList<PushSettingsItem>() );
	}
	
	void OnDisable() {
        if (!GameManager.isShuttingDown) {

            CleanView();

            if (allPushSettingsItems != null) {
                GameManager.Instance.ChangePushNotificationSettings(
                    allPushSettingsItems.Where(p => p.Modified == true).ToArray()
                );
            }
        }
	}

	void CleanView() {

		// Starting a new list keeps RefreshAnchors working only on headers of the current build.
		pushCategoriesList = new List<GameObject>();
		while (table.transform.childCount > 0) {
			NGUITools.Destroy(table.transform.GetChild(0).gameObject);
		}
	}

	GameObject AddCategory(GameObject prefab) {
		GameObject go = NGUITools.AddChild(table.gameObject, prefab);
		pushCategoriesList.Add(go);
		
		UIWidget widget 	= go.GetComponent<UIWidget>();
		widget.leftAnchor.target    = scrollView.transform;
		widget.rightAnchor.target   = scrollView.transform;
		
		widget.ResetAndUpdateAnchors();
		
		return go;
	}
	
	void UpdateDisplay( List<PushSettingsItem> list ) {
		StartCoroutine( IUpdateDisplay( list ) );
	}
	
	System.Collections.IEnumerator IUpdateDisplay( List<PushSettingsItem> list ) {
		CleanView();
		allPushSettingsItems = list.ToArray();
		
		if (list.Count >= 0) {
			
			// GroupBy keeps the order in which each category ID first appears, so panels follow
			// the order of the settings list.
			List<uint> listOfCategories = list.GroupBy(u => u.CategoryId)
											  .Select(g => g.Key)
											  .ToList();
			
			GameObject lastHeader = null;
			
			for (int i = 0; i < listOfCategories.Count; i++) {

                uint category = listOfCategories[i];

				GameObject header = AddCategory(headerPrefab);

                CollapsableGridHeader script = header.GetComponent<CollapsableGridHeader>();
                script.OnCollapsedChanged = RefreshAnchors;

				// Every header after the first is anchored 10 pixels below the previous one, so a
				// panel's size change moves the rest. Only the first panel starts expanded.
				if (i > 0) {
					UIWidget widget 			= header.GetComponent<UIWidget>();
					widget.topAnchor.target    	= lastHeader.transform;
					widget.topAnchor.Set(0,-10);
					
					widget.ResetAndUpdateAnchors();
				} else {
					// Open first panel
					script.IsCollapsed = false; 
				}

				
				lastHeader = header;
				
				UIPushSettingsCategory panelScript = header.GetComponent<UIPushSettingsCategory>();
				// Each panel gets only its own category's items, titled by the localization key
				// "PushCategoryTitle" followed by the category ID.
				panelScript.Set(list.Where(p => p.CategoryId == category).ToArray<PushSettingsItem>(), I2.Loc.ScriptLocalization.Get("PushCategoryTitle" + category) );

                script.SetCollapsedState();
			}
		}

		// The scroll view is reset only after a frame, once the new panels have their sizes.
		yield return new WaitForEndOfFrame();
	
		scrollView.SetDragAmount(0,0,false);
		scrollView.UpdatePosition();
		scrollView.ResetPosition();
	}
	
	/// <summary>
	/// Called whenever a panel collapses or expands, and re-resolves every header's anchors. Only
	/// when all panels are collapsed is the grid repositioned and the scroll view reset.
	/// </summary>
	public int RefreshAnchors() {

        bool allCollapsed = true;

		foreach (UIWidget widget in pushCategoriesList.Select(c => c.GetComponent<UIWidget>())) {
			
			widget.ResetAndUpdateAnchors();
            if (widget.GetComponent<CollapsableGridHeader>().IsCollapsed == false) allCollapsed = false;
		}
		
		if (allCollapsed) {
			table.Reposition();
			scrollView.UpdatePosition();
			scrollView.ResetPosition();
		}
		return 0;
	}
}
