/*
 * Fills one quest row from a CityQuest and sends its button actions to GameManager. SetQuest
 * stores the quest and, when it is not null, writes the title, the dismiss button state and the
 * marked description. OnClick also records the quest in the static activeQuest, which every row
 * shares, before the details window opens. The collect and dismiss actions pass both the quest and
 * this row to GameManager.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class QuestDisplay : MonoBehaviour
{
    public CityQuest quest;
    public enum TypeRow
    {
        RecommendedRow,
        CollectableRow,
        Row,
        None
    }

    public TypeRow rowType;

    [SerializeField]
    public CityQuest.Category questCategory;

    public UILabel title;
    public UILabel shortDescription;

    public UISprite Icon;

    public GameObject collectButton;
    public GameObject dissmisButton;

    public static CityQuest activeQuest;

    public bool isAdvisorDisplay;

    private string typeMessage = string.Empty;
	
	void UpdateQuestDisplay() {
        if (quest != null) {
            shortDescription.text = string.Empty;

            if (title != null) {
                string qTitle = quest.GetShortDescription();
                if (!string.IsNullOrEmpty(qTitle)) {
                    title.text = qTitle;
                }
                else {
                    title.text = I2.Loc.ScriptLocalization.Quest + " " + quest.GetID() + " not localised";
                }
            }

            // Set skip button based on questskippable
            if (dissmisButton != null) {
                // Only skippable quests show the dismiss button. Its click handler is attached
                // here in code rather than in the inspector.
                if (quest.Skippable) {
                    dissmisButton.SetActive(true);
                    EventDelegate.Add(dissmisButton.GetComponent<UIButton>().onClick, DissmisQuest);
                }
                else {
                    dissmisButton.SetActive(false);
                }
            }			
			
            if (shortDescription != null) {
                string qDescription = quest.GetShortDescription();
                if (!string.IsNullOrEmpty(qDescription)) {
                    // The gold marker goes before the text for left-to-right languages and after
                    // it, pointing the other way, for right-to-left ones. A missing description
                    // falls back to the quest label, the ID and a "not localised" note.
                    if (!I2.Loc.LocalizationManager.IsRight2Left) {
                        shortDescription.text = "[F6CB51]>[-] " + qDescription;						
                    }
                    else {
						shortDescription.text = qDescription + " [F6CB51]<[-] ";
                    }
                }
                else {
                    shortDescription.text = I2.Loc.ScriptLocalization.Quest + " " + quest.GetID() + " not localised";
                }
			}
		}
	}
	
	
	void OnDisable() {
        // Advisor displays are put back to the left-to-right marked form when hidden, whatever
        // UpdateQuestDisplay wrote for the current language.
        if (isAdvisorDisplay && shortDescription.gameObject != null && quest != null) {
            shortDescription.text = "[F6CB51]>[-] " + quest.GetShortDescription();
        }
	}
	
	/// <summary>
	/// After a two-second wait, appends typeMessage to the description one character at a time,
	/// roughly every 0.03 seconds plus a frame. Every second character carries an underscore
	/// cursor, which the next step strips, so "abcd" shows as "a", "ab_", "abc", then "abcd_".
	/// </summary>
	public IEnumerator TypeText() {
		yield return new WaitForSeconds(2f);

        bool showUnderscore = false;
        foreach (char letter in typeMessage.ToCharArray()) {
            if (showUnderscore) {
                shortDescription.text += letter + "_";
                showUnderscore = false;
            } 
            else {
                shortDescription.text = shortDescription.text.Replace("_", string.Empty);
                shortDescription.text += letter;
                showUnderscore = true;
            }

            yield return 0;
            yield return new WaitForSeconds(0.03f);
        }
	}
	
	#region WindowComponentInterface
	/// <summary>
	/// activeQuest is static, so it keeps the last quest clicked in any QuestDisplay, not just this
	/// one.
	/// </summary>
	public void OnClick() {
        activeQuest = quest;
        ShowQuestDetails();
	}
	
	public CityQuest GetQuest() {
		return quest;
	}
	
	public void SetQuest(CityQuest _q) {
		quest = _q;
		if (quest != null) {
			UpdateQuestDisplay();
		}
	}
	
	public void ShowQuestDetails() {
        GameManager.Instance.uiScripts.uiQuestDetails.StartUpdateDisplay(quest, this);
	}
	
    public CityQuest.Category GetQuestCategory() {
        return this.questCategory;
    }

    public void CollectQuest() {
        GameManager.Instance.CollectCityQuest(quest,this);
    }

	public void DissmisQuest() {
        GameManager.Instance.DismissCityQuest (quest, this);
	}		
	#endregion
}
