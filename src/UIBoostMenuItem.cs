/*
 * One row of the boost menu, filled by SetValuesBoost either as a regular booster or, for names
 * containing "suppliesSlot", as a hero supply slot. Both paths set the title, text and icon and
 * bind the button's click. Where there is a running timer, they also color the background by
 * remaining time and start a countdown with InvokeRepeating. UpdateProgressTimer subtracts m_Speed
 * from m_TimeLeft on each tick and hides the timer once it falls below zero. typeName and slotId
 * carry the row's identity to the two click handlers.
 */
using I2.Loc;
using UnityEngine;

public class UIBoostMenuItem : MonoBehaviour
{
	[Header( "Components" )]
	public UILabel boostTitle;
	public UILabel boostInfo;
	public GameObject activesContainer;
	public UILabel boostTimeLeftLabel;
	public UILabel boostBonus;
	public UISprite boostIcon;
    public UISprite boostIconDisabled;
	public UIButton getItemsButton;
	public UISprite timeLeftBackgorund;

    public GameObject useButtonGraphics;

	/// <summary>
	/// Background colors for the time-left display, chosen by the thresholds below.
	/// </summary>
	public  Color32 greenColor = Color.green;
	public  Color32 yellowColor = Color.yellow;
	public  Color32 redColor = Color.red;

	/// <summary>
	/// m_TimeLeft holds the remaining seconds. m_Speed is both the tick interval and the amount
	/// subtracted per tick; at 1 each tick removes one second.
	/// </summary>
	private float m_TimeLeft;
	private float m_Speed;
	/// <summary>
	/// Under 900 seconds the background is red, under 3600 yellow, otherwise green. Example: 1800
	/// seconds left gives yellow.
	/// </summary>
	private const int redLimitSeconds = 900;
	private const int yellowLimitSeconds = 3600;
    /// <summary>
    /// typeName is read by OpenGetItemsWindow. slotId is read by OpenSuppliesCategoryWindow, where
    /// 0 means no recognised slot.
    /// </summary>
    private string typeName;
    private int slotId;

#region UI Actions
	public System.Collections.Generic.Dictionary<UIButton,UILabel> buttonLabels = new System.Collections.Generic.Dictionary<UIButton, UILabel> ();
#endregion
	public void SetValuesBoost(string boostName, Booster activeBoost = null)
	{
        // Supply slot rows take their own path and return early.
        if (boostName.Contains("suppliesSlot"))
        {
            setSuppliesSlotBoost(boostName);
            return;
        }

        // The kingdom pass row hides the use button graphics and gets no click handler.
        bool useButtonDisplay = boostName != ItemsHandler.AvailableBoosts["kingdomPass"];
        NGUITools.SetActive(useButtonGraphics, useButtonDisplay);

        // Both the enabled and disabled icons use the boost name as their sprite name.
        boostIcon.spriteName = boostIconDisabled.spriteName = boostName;
		// The localization keys are the boost name with "Title" or "Description" appended.
		boostTitle.text = I2.Loc.ScriptLocalization.Get( boostName + "Title" );
		boostInfo.text = I2.Loc.ScriptLocalization.Get( boostName + "Description" );
		if( LocalizationManager.IsRight2Left )
		{
			boostTitle.text = LocalizationManager.ApplyRTLfix( boostTitle.text );
			boostInfo.text = LocalizationManager.ApplyRTLfix( boostInfo.text );
		}

        typeName = boostName;

		if ( useButtonDisplay)
        {
            // EventDelegate.Set replaces any handler already on the button rather than adding
            // another.
            EventDelegate.Set(getItemsButton.onClick, OpenGetItemsWindow);
        }



		if (activeBoost != null)
		{
            // The bonus label is hidden when the bonus is 0 and otherwise shows the value with
            // "%".
            NGUITools.SetActive(boostBonus.gameObject, activeBoost.BonusValue != 0);
            boostBonus.text = activeBoost.BonusValue + "%";
            m_Speed = 1f;
			m_TimeLeft = activeBoost.TimeLeft;
			activesContainer.SetActive (true);
			
			if (m_TimeLeft<redLimitSeconds)
			{
				timeLeftBackgorund.color = redColor;
			} else if (m_TimeLeft<yellowLimitSeconds)
			{
				timeLeftBackgorund.color = yellowColor;
			} else
			{
				timeLeftBackgorund.color = greenColor;
			}
			// The first tick comes almost immediately so the label is filled at once, then one
			// tick per m_Speed seconds.
			InvokeRepeating("UpdateProgressTimer",0.001f, m_Speed);
		}
		else {
			activesContainer.SetActive (false);
			// No countdown runs for an inactive boost, so this text stays until the row is set
			// again.
			boostTimeLeftLabel.text = "Inactive *";
		}
	}


    private void setSuppliesSlotBoost(string _boostName)
    {
        // "suppliesSlot1" maps to 1 and "suppliesSlot2" to 2. Any other name leaves 0, which makes
        // the click handler do nothing.
        slotId = 0;
        switch (_boostName)
        {
            case "suppliesSlot1":
                slotId = 1;
                break;
            case "suppliesSlot2":
                slotId = 2;
                break;
        }
        EventDelegate.Set(getItemsButton.onClick, OpenSuppliesCategoryWindow);

        // Finds the supply equipped in this slot. Null means the slot is empty.
        SuppliesItemState currentSupplyItem = Game.Instance.HeroCurrentSupplies.CurrentSuppliesItems.Find(x => x.SlotId == slotId);
        if (currentSupplyItem == null)
        {
            // The slot number is substituted into the title. Example: slot 2 replaces
            // "{SUPPLY_SLOT_NUMBER}" with "2".
            boostTitle.text = I2.Loc.ScriptLocalization.BoostersSupplySlotNotEquippedTitle.Replace("{SUPPLY_SLOT_NUMBER}", slotId.ToString());
            boostInfo.text = I2.Loc.ScriptLocalization.BoostersSupplySlotNotEquippedDescription;

            // In the empty case only the disabled icon is switched to the hero equipment atlas and
            // given the placeholder sprite.
            boostIconDisabled.atlas = TextureHandler.Instance.heroEquipmentAtlas.Reference;
            boostIconDisabled.spriteName = "supplies_placeholder";
        }
        else
        {
            boostIcon.atlas = TextureHandler.Instance.heroEquipmentAtlas.Reference;
            boostIcon.spriteName = UIHeroSupplies.GetIconSupplySprite((int)currentSupplyItem.SuppliesId);

            boostTitle.text = I2.Loc.ScriptLocalization.Get(string.Format("SupplyItem{0}", currentSupplyItem.SuppliesId));
            boostInfo.text = string.Format("{0} {1}", I2.Loc.ScriptLocalization.Level, currentSupplyItem.CurrentLevel);

            m_Speed = 1f;
            // The countdown starts from the time remaining until the supply's FinishAt.
            m_TimeLeft = Utils.GetRemainingTime(currentSupplyItem.FinishAt);

            // Supply rows never show a bonus percentage.
            NGUITools.SetActive(boostBonus.gameObject, false);
            activesContainer.SetActive(true);

            if (m_TimeLeft < redLimitSeconds)
            {
                timeLeftBackgorund.color = redColor;
            }
            else if (m_TimeLeft < yellowLimitSeconds)
            {
                timeLeftBackgorund.color = yellowColor;
            }
            else
            {
                timeLeftBackgorund.color = greenColor;
            }
            InvokeRepeating("UpdateProgressTimer", 0.001f, m_Speed);
        }
    }

	/// <summary>
	/// The label shows the value before it is decremented. Example: starting at 2, ticks show 2, 1,
	/// 0. The value then becomes -1, so the timer is cancelled and the container hidden.
	/// </summary>
	public void UpdateProgressTimer()
	{
		boostTimeLeftLabel.text = ScriptLocalization.TimeLeft + ": " + Utils.FormatTime( m_TimeLeft );
		
		m_TimeLeft -= m_Speed;
		
		if (m_TimeLeft < 0)
		{
			CancelInvoke("UpdateProgressTimer");
			activesContainer.SetActive (false);		
		}
	}

    /// <summary>
    /// Uses the boost name stored by the last SetValuesBoost call.
    /// </summary>
    public void OpenGetItemsWindow()
	{
        GameManager.Instance.uiScripts.uiShowItems.ShowBoostItems(typeName);
    }


    public void OpenSuppliesCategoryWindow()
    {
        if (slotId == 0)
        {
            return;
        }

        // Slot 1 checks the first unlock research, slot 2 the second.
        ResearchTypes.Type researchType = ResearchTypes.Type.Supply_UnlockSupplySlot;
        if (slotId == 2)
        {
            researchType = ResearchTypes.Type.Supply_UnlockSupplySlot2;
        }

        // For a locked slot, a confirmation modal is shown. Confirming closes it and opens the
        // University building view; cancelling only closes it.
        if (!Game.Instance.Requirements.ResearchRequirements.SuppliesSlotUnlocked(researchType))
        {
            GameManager.Instance.uiModals.generalModalWithConfirmation.SetValues(
                delegate {
                    GameManager.Instance.uiModals.generalModalWithConfirmation.CloseModal();
                    GameManager.Instance.uiScripts.uiMoreMenu.OpenBuildingView((int)UIOpenBuildingDetailsButton.BuildingMenu.University, false);
                },
                delegate {
                    GameManager.Instance.uiModals.generalModalWithConfirmation.CloseModal();
                },
                I2.Loc.ScriptLocalization.Warning,
                I2.Loc.ScriptLocalization.ResearchEquipmentSlotNotification
            );
            UIModal.Instance.Show(GameManager.Instance.uiModals.generalModalWithConfirmation.gameObject, 0f);
        }
        else
        {
            // For an unlocked slot, the supply categories window opens for that slot number.
            GameManager.Instance.uiScripts.uiHeroCategorySuppliesWindow.ShowCategories(slotId);
        }
    }
}
