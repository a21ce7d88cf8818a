/*
 * Fills the quest details window for a city quest: descriptions, one row for each nonzero reward,
 * and a collect button if the quest is completed. StartUpdateDisplay stores the quest and its
 * display and opens the window, then runs UpdateDisplay as a coroutine. That coroutine resets all
 * reward rows, waits a frame end, and reads the quest from QuestDisplay.activeQuest. Reward values
 * are appended to the labels one frame end later by AddReward. CleanUIlabel strips the appended
 * value again on the next display so values do not pile up.
 */
using UnityEngine;
using System.Collections;
using System.Linq;
using System.Collections.Generic;
using System;

public class UIQuestDetails : MonoBehaviour
{	
	public GameObject Power;
	public GameObject XP;
	public GameObject Food;
	public GameObject Stone;
	public GameObject Iron;
	public GameObject Wood;
	public GameObject Silver;

	public UISprite Icon;
	public UILabel longDescription;
	public UILabel shortDescription;
	public UIGrid grid;
	
	public GameObject collectButton;
	public GameObject helpQuestButton;

	public CityQuest quest;

	private CityQuest _activeQuest;
	private QuestDisplay _activeQuestDisplay;

	public void StartUpdateDisplay(CityQuest quest, QuestDisplay questDisplay) 
	{ 
		// These stored references are what CollectQuest sends to GameManager; the displayed
		// content comes from QuestDisplay.activeQuest instead.
		_activeQuest = quest;
		_activeQuestDisplay = questDisplay;
		UIWindow.Show(GameManager.Instance.uiWindows.questDetails, true);
		MetricsManagerHandler.Log_ActionCityView(new string[] {"Quest", "Read Quest Details"});

		StartCoroutine(UpdateDisplay()); 
	}
	/// <summary>
	/// Shows either the collect button or the help button, never both. Nothing happens when
	/// collectButton is unassigned.
	/// </summary>
	void SetCollectButtonState(bool isOn)
	{
		if(collectButton != null)
		{
			if(isOn)
			{
				collectButton.SetActive(true);
				helpQuestButton.SetActive(false);
			}
			else
			{
				collectButton.SetActive(false);
				helpQuestButton.SetActive(true);
			}
		}
		else
		{
		}
	}

	public void CollectQuest()
	{
		GameManager.Instance.CollectCityQuest(_activeQuest, _activeQuestDisplay);
		// Re-runs the city quests window's OnEnable so it reflects the collected quest, then
		// returns to the previous window.
		GameManager.Instance.uiWindows.cityQuests.GetComponent<UICityQuests>().OnEnable();
		UIWindow.GoBack();
	}

	private IEnumerator UpdateDisplay()
	{
		SetCollectButtonState(false);
		// Labels still carry the value appended last time. Stripping it here keeps the base text,
		// such as "Food", before a fresh value is added.
		CleanUIlabel(Power);
		CleanUIlabel(XP);
		CleanUIlabel(Food);
		CleanUIlabel(Stone);
		CleanUIlabel(Iron);
		CleanUIlabel(Wood);
		CleanUIlabel(Silver);
		
		Power.SetActive (false);
		Food.SetActive (false);
		XP.SetActive (false);
		Stone.SetActive (false);
		Iron.SetActive (false);
		Wood.SetActive (false);
		Silver.SetActive (false);
		
		// Waiting for the end of the frame lets the window finish opening before the quest is read
		// and the rows are filled.
		yield return new WaitForEndOfFrame();
		quest = QuestDisplay.activeQuest;
        if (quest != null && quest.GetQuestCategory() == CityQuest.Category.Completed)
		{
			SetCollectButtonState(true);
			// EventDelegate.Set replaces the click handler instead of adding another one, so
			// reopening the window does not register CollectQuest twice.
			EventDelegate.Set(collectButton.GetComponentInChildren<UIButton>().onClick, CollectQuest);
		}
		else
		{
			SetCollectButtonState(false);
		}

        
        if (quest != null)
		{
			longDescription.text = quest.GetLongDescription();
			shortDescription.text = quest.GetShortDescription();
			
			if (quest.GetRewardValue(CityQuest.Reward.Power) == 0)
			{
				Power.SetActive (false);
			}
			else
			{	
				Power.SetActive(true);
				StartCoroutine (AddReward (Power, quest.GetRewardValue (CityQuest.Reward.Power)));
			}
			
			if (quest.GetRewardValue(CityQuest.Reward.Food) == 0)
			{
				Food.SetActive (false);
			}
			else
			{	
				Food.SetActive(true);
				StartCoroutine (AddReward (Food, quest.GetRewardValue (CityQuest.Reward.Food)));
			}
			
			if (quest.GetRewardValue(CityQuest.Reward.Experience) == 0)
			{
				XP.SetActive (false);
			}
			else
			{	
				XP.SetActive(true);
				var xpBooster = Game.Instance.ActiveBoosts.FirstOrDefault(x => x.BoosterName == "lordXpBooster");
				var xpValue = quest.GetRewardValue(CityQuest.Reward.Experience);
				// The displayed XP includes the lordXpBooster bonus. For example, 200 XP with a
				// BonusValue of 25 gives 200 + (int)(200 × 25 / 100) = 250.
				var totalXpValue = xpValue + ((xpBooster != null) ? (int)(xpValue * xpBooster.BonusValue / 100.0f) : 0);
				StartCoroutine(AddReward(XP, totalXpValue));
			}
			
			if (quest.GetRewardValue(CityQuest.Reward.Stone) == 0)
			{
				Stone.SetActive (false);
			}
			else
			{	
				Stone.SetActive(true);
				StartCoroutine (AddReward (Stone, quest.GetRewardValue (CityQuest.Reward.Stone)));
			}
			
			if (quest.GetRewardValue(CityQuest.Reward.Iron) == 0)
			{
				Iron.SetActive (false);
			}
			else
			{	
				Iron.SetActive(true);
				StartCoroutine (AddReward (Iron, quest.GetRewardValue (CityQuest.Reward.Iron)));
			}
			
			if (quest.GetRewardValue(CityQuest.Reward.Wood) == 0)
			{
				Wood.SetActive (false);
			}
			else
			{	
				Wood.SetActive(true);
				StartCoroutine (AddReward (Wood, quest.GetRewardValue (CityQuest.Reward.Wood)));
			}
			
			if (quest.GetRewardValue(CityQuest.Reward.Silver) == 0)
			{
				Silver.SetActive (false);
			}
			else
			{	
				Silver.SetActive(true);
				StartCoroutine (AddReward (Silver, quest.GetRewardValue (CityQuest.Reward.Silver)));
			}
			
			// The grid is repositioned after the reward rows are activated or hidden, so only the
			// visible rows are laid out.
			grid.Reposition();
		}
		yield return null;
	}
	
	/// <summary>
	/// Cuts the label text at its first colon. For example, "Food: 500" has its colon at index 4,
	/// and Remove(4, 5) leaves "Food". Text without a colon is left as it is.
	/// </summary>
	private void CleanUIlabel(GameObject go)
	{
		UILabel label = go.GetComponentInChildren<UILabel>();
		if(label != null)
		{
			string text = label.text;
			int result = text.IndexOf(':');
			if (result != -1)
			{
				// erase the string:
				text = text.Remove(result, text.Length - result);
			}
			
			label.text = text;
		}
	}

	public void CheckAndUpdateCollectButton()
	{

	}
	
	void Start()
	{	
	}
	
	/// <summary>
	/// Waits for the end of the frame and then appends ": " and the formatted value to the row's
	/// label. Rows without a label are skipped.
	/// </summary>
	IEnumerator AddReward(GameObject go, int value)
	{		
		yield return new WaitForEndOfFrame();
	
		UILabel label = go.GetComponentInChildren<UILabel>();
		if (label != null)
		{
			label.text += ": " + Utils.FormatNumber(value);
		}
	}


	/// <summary>
	/// Unity calls Reset when the component is reset in the editor. It looks up the reward rows,
	/// labels, grid and collect holder by their child object names.
	/// </summary>
	void Reset()
	{	
		Power = Utils.GetTransform("1. Power Reward", transform).gameObject;
		XP = Utils.GetTransform("2. XP Reward", transform).gameObject;
		Food = Utils.GetTransform("3. Food Reward", transform).gameObject;
		Stone = Utils.GetTransform("4. Stone Reward", transform).gameObject;
		Iron = Utils.GetTransform("5. Iron Reward", transform).gameObject;
		Wood = Utils.GetTransform("6. Wood Reward", transform).gameObject;
		Silver = Utils.GetTransform("7. Silver Reward", transform).gameObject;
		longDescription = Utils.GetTransform("Description Label", transform).gameObject.GetComponent<UILabel>();
		shortDescription = Utils.GetTransform("Quest Title", transform).gameObject.GetComponent<UILabel>();
		grid = Utils.GetTransform("Grid", transform).gameObject.GetComponent<UIGrid>();
		collectButton = Utils.GetTransform("Collect Button Holder", transform).gameObject;
	}
}
