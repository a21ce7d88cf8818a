/*
 * Drives one supply slot widget through four visual states: equipped item, empty slot, locked slot
 * offering research, and unavailable slot. SetSupplyItem also starts a coroutine for a timed item
 * that ticks once per second and resets the slot to empty when time runs out. The
 * isAvailableForUnlock flag, set by the state methods, decides whether a click opens the research
 * prompt or the supplies category window for slotIndex.
 */
using UnityEngine;
using System.Collections;
using System.Linq;

public class UIHeroSupply : MonoBehaviour
{
    #region Public fields

    public UISprite itemIcon;
    public UISprite isAvailableIcon, isLockedIcon;
    public UISprite backgroundSprite;
    public UILabel levelLabel, timerLabel;
    public UIButton button;

    public Color defaultTint, lockedTint, upgradeTint;
	public int slotIndex;

    private bool isAvailableForUnlock = false;

    #endregion

    #region Private fields

    private float remainingTime;

    #endregion

    #region Public methods

    public void SetSupplyItem(SuppliesItemState _equippedItem)
    {
        bool uptadeIsAvailable = false;
        isAvailableForUnlock = false;
        // Stopping earlier coroutines before resetting remainingTime keeps a previous item's
        // countdown from writing into this slot's timer label.
        StopAllCoroutines();
        remainingTime = 0f;

        if (_equippedItem != null)
        {
			// Looks for an unequipped copy of the same supply at the same level (SlotId 0,
			// negative FinishAt). Its IsUpgradeAvailable flag marks this slot as upgradable.
			SuppliesItemState availableUpdate = Game.Instance.HeroCurrentSupplies.CurrentSuppliesItems.Find(x => 
				x.SuppliesId == _equippedItem.SuppliesId && x.CurrentLevel == _equippedItem.CurrentLevel && x.SlotId == 0 && x.FinishAt < 0);

			if (availableUpdate != null)
            {
				uptadeIsAvailable = availableUpdate.IsUpgradeAvailable;
            }

            if (_equippedItem.FinishAt > 0)
            {
                remainingTime = Utils.GetRemainingTime(_equippedItem.FinishAt);
                timerLabel.text = string.Format ("{0}", Utils.FormatTime(remainingTime));
            }
        }

        // Any unequipped item that has a level or a pending upgrade turns the marker on for an
        // empty slot. An equipped slot keeps the flag found above.
        SuppliesItemState[] itemsInInventory = Game.Instance.HeroCurrentSupplies.CurrentSuppliesItems.Where(x => !x.IsEquipped && (x.CurrentLevel > 0 || x.IsUpgradeAvailable)).ToArray ();

        if (itemsInInventory != null && itemsInInventory.Length > 0)
        {
            uptadeIsAvailable = uptadeIsAvailable || _equippedItem == null;
        }
		if (_equippedItem != null) 
		{
			levelLabel.text = string.Format("{0} {1}", I2.Loc.ScriptLocalization.Level, _equippedItem.CurrentLevel);
		}

        NGUITools.SetActive(levelLabel.transform.parent.gameObject, _equippedItem != null);
        NGUITools.SetActive (timerLabel.transform.parent.gameObject, _equippedItem != null);
		itemIcon.spriteName = _equippedItem != null ? UIHeroSupplies.GetIconSupplySprite (_equippedItem.SuppliesId) : "supplies_placeholder";
		NGUITools.SetActive (isAvailableIcon.gameObject, uptadeIsAvailable);
		backgroundSprite.color = uptadeIsAvailable ? upgradeTint : defaultTint;
		NGUITools.SetActive (itemIcon.gameObject, true);
        NGUITools.SetActive(isLockedIcon.gameObject, false);

        // The countdown runs only when the item had a positive FinishAt and time still remains.
        if (remainingTime > 0)
        {
            StartCoroutine(updateTimerIEnum());
        }
    }

    /// <summary>
    /// Shows the locked tint and icon and disables the button component, so the slot cannot be
    /// opened.
    /// </summary>
    public void SetItemNotAvailable()
    {
        NGUITools.SetActive(itemIcon.gameObject, false);
        NGUITools.SetActive(isAvailableIcon.gameObject, false);
        NGUITools.SetActive(timerLabel.gameObject, false);
        NGUITools.SetActive(isLockedIcon.gameObject, true);

        backgroundSprite.color = lockedTint;
        button.enabled = false;
    }

    public void SetEmpltyItem()
    {
		NGUITools.SetActive(itemIcon.gameObject, true);
		NGUITools.SetActive(isAvailableIcon.gameObject, false);
		NGUITools.SetActive(isLockedIcon.gameObject, false);
        NGUITools.SetActive(levelLabel.transform.parent.gameObject, false);
        NGUITools.SetActive(timerLabel.transform.parent.gameObject, false);
		itemIcon.spriteName = "supplies_placeholder";
		backgroundSprite.color = defaultTint;
		// Makes the lock icon fully transparent; SetItemAvailableForUnlock sets its alpha back to
		// 1.
		isLockedIcon.color = new Color(1f, 1f, 1f, 0f);
		isAvailableForUnlock = false;
    }

    public void SetItemAvailableForUnlock()
    {
        NGUITools.SetActive(itemIcon.gameObject, false);
        NGUITools.SetActive(isAvailableIcon.gameObject, false);
        NGUITools.SetActive(isLockedIcon.gameObject, true);

        NGUITools.SetActive(levelLabel.transform.parent.gameObject, false);
        NGUITools.SetActive(timerLabel.transform.parent.gameObject, false);

        backgroundSprite.color = lockedTint;
        isLockedIcon.color = new Color (1f, 1f, 1f, 1f);

        isAvailableForUnlock = true;
    }

    /// <summary>
    /// A research-locked slot asks for confirmation and, if confirmed, opens the university view.
    /// Any other slot opens the supply categories for this slotIndex.
    /// </summary>
    public void OnOpenEquipClick()
    {
        if (isAvailableForUnlock)
        {
            GameManager.Instance.uiModals.generalModalWithConfirmation.SetValues(
                () =>
                {
                    GameManager.Instance.uiModals.generalModalWithConfirmation.CloseModal();
                    GameManager.Instance.uiScripts.uiMoreMenu.OpenBuildingView(BuildingsTypes.UNIVERSITY, false);
                },
                () =>
                {
                    GameManager.Instance.uiModals.generalModalWithConfirmation.CloseModal();
                },
                I2.Loc.ScriptLocalization.Warning,
                I2.Loc.ScriptLocalization.ResearchSupplySlotNotification,
                false);
            UIModal.Instance.Show(GameManager.Instance.uiModals.generalModalWithConfirmation.gameObject, 0f);
        }
        else
        {
            GameManager.Instance.uiScripts.uiHeroCategorySuppliesWindow.ShowCategories(slotIndex, true, true, null);
        }
    }

    public void OnUnavailableItemClick()
    {
        GameManager.Instance.ShowComingSoonNotification();
    }

    #endregion

    #region Timer methods

    private IEnumerator updateTimerIEnum()
    {
        while (remainingTime > 0.0f)
        {
            yield return Yielders.Get(1f);

            // Counts down one unit per one-second wait. For example, 2.5 becomes 1.5, 0.5, then
            // -0.5, which ends the loop after three ticks.
            remainingTime--;

            timerLabel.text = Utils.FormatTime(remainingTime);
        }

        // When time runs out, the slot drops to the empty placeholder state.
        handleTimerFinish();
    }

    private void handleTimerFinish()
    {
        SetEmpltyItem();
    }
    #endregion
}
