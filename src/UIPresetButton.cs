/*
 * One shortcut button for a hero or march preset slot. SetItem reads stored data to decide whether
 * the slot is configured and whether it is the selected one, and allows clicks only on a
 * configured slot that is not selected. A click equips or loads a configured preset, or opens the
 * setup window for an empty one.
 */
using I2.Loc;
using UnityEngine;

public class UIPresetButton : MonoBehaviour
{
	public UILabel label;
	public GameObject lockedButton;
	public GameObject activeButton;
	public GameObject selectedButton;
	public UILabel slotLabel;
	
	private int presetIndex;
	private UIPresetsHolder.PresetType presetType;

	private bool isPresetConfigured;
	private bool isPresetSelected;

	void OnDisable()
	{
		// Removes the click handler that SetItem installed.
		EventDelegate.Remove(this.GetComponent<UIButton>().onClick, OnEquipClick);
	}

	public void SetItem(int index, UIPresetsHolder.PresetType presetType = UIPresetsHolder.PresetType.None)
	{
		presetIndex = index;
		this.presetType = presetType;

		slotLabel.text = presetIndex.ToString();

		// For hero slots, configured means a saved equipment preset exists, and selected means the
		// slot equals the stored preset index.
		if(presetType == UIPresetsHolder.PresetType.Hero)
		{
			EquipmentPresetDefinition heroPreset =
			Game.Instance.HeroPresets.AvailableEquipmentPresets.Find(x => x.SlotId == presetIndex);

			isPresetConfigured = (heroPreset != null);

			int heroEquipmentPreset = (PlayerPrefs.HasKey("PresetIndex") ? PlayerPrefs.GetInt("PresetIndex") : -1);

			if (presetIndex == heroEquipmentPreset)
			{
				isPresetSelected = true;
			}
		}
		else if(presetType == UIPresetsHolder.PresetType.March)
		{
			// March slots count as configured when a march preset exists for them, and they are
			// never preselected.
			isPresetConfigured = (Game.Instance.MarchPresets.ContainsKey(presetIndex));

			isPresetSelected = false;
		}

		NGUITools.SetActive(activeButton.gameObject, (!isPresetSelected));
		NGUITools.SetActive(selectedButton.gameObject, isPresetSelected);
		NGUITools.SetActive(lockedButton.gameObject, false);

		this.GetComponent<BoxCollider>().enabled = !isPresetSelected && isPresetConfigured;

		UIButton uiButton = this.GetComponent<UIButton>();
		// Set replaces any handlers already on the button, so repeated calls do not stack.
		EventDelegate.Set(uiButton.onClick, OnEquipClick);
	}

	public void SetAvailableForUnlock()
	{
		// Unlike SetLocked, this shows the lock overlay but leaves the collider as it was.
		NGUITools.SetActive(lockedButton, true);
	}

	public void SetLocked()
	{
		NGUITools.SetActive(lockedButton, true);
		this.GetComponent<BoxCollider>().enabled = false;
	}

	public void SetSelected()
	{
		isPresetSelected = true;
		NGUITools.SetActive(selectedButton.gameObject, true);
		NGUITools.SetActive(activeButton.gameObject, false);

		this.GetComponent<BoxCollider>().enabled = false;
	}

	public void ResetButton()
	{
		isPresetSelected = false;
		NGUITools.SetActive(selectedButton.gameObject, false);
		NGUITools.SetActive(activeButton.gameObject, isPresetConfigured);
		NGUITools.SetActive(lockedButton.gameObject, !isPresetConfigured);

		// The collider is always re-enabled here, even for an unconfigured slot, so a click then
		// opens the setup window.
		this.GetComponent<BoxCollider>().enabled = true;
	}

	public void OnEquipClick()
	{
		if (isPresetConfigured)
		{
			EquipPreset();
		}
		else
		{
			SetPreset();
		}
	}

	private void EquipPreset()
	{
		if (presetType == UIPresetsHolder.PresetType.Hero)
		{
			// The equip item is read before the modal opens; confirming without one shows a
			// message instead.
			ItemEquipHeroPreset equipHeroPresetItem = Game.Instance.Items.GetEquipHeroPresetItem();

			GameManager.Instance.uiModals.generalModalWithConfirmation.SetValues(() =>
			{
				if (equipHeroPresetItem == null)
				{
					GameManager.Instance.ShowGeneralModal(ScriptLocalization.EquipHeroPresetItem, ScriptLocalization.ActionNotCompleted,
					ScriptLocalization.NoEquipHeroPresetItem, true);
				}
				else
				{
					GameManager.Instance.EquipHeroPreset(equipHeroPresetItem, presetIndex);
					// Besides equipping through GameManager, this applies the slot's skills and
					// items through the shared hero preset row.
					GameManager.Instance.uiScripts.uiHeroPresetItem.EquipPresetItems(presetIndex);

					// The deselect step runs before SetSelected because it resets every button in
					// the holder, this one included.
					GameManager.Instance.uiScripts.uiSelectMarchTroops.marchPresetHolder.DeselectPreviousSlot();
					SetSelected();
				}
			},
			() =>
			{
				GameManager.Instance.uiModals.generalModalWithConfirmation.CloseModal();
			}, ScriptLocalization.HeroPreset, ScriptLocalization.EquipHeroPresetConfirmationDescription, false);

			UIModal.Instance.Show(GameManager.Instance.uiModals.generalModalWithConfirmation.gameObject);
		}
		else
		{
			// This uses the same order as for heroes; then the troop list and lord selector are
			// rebuilt for this preset.
			GameManager.Instance.uiScripts.uiSelectMarchTroops.marchPresetHolder.DeselectPreviousSlot();
			SetSelected();
			GameManager.Instance.uiScripts.uiSelectMarchTroops.ClearView();
			GameManager.Instance.uiScripts.uiSelectMarchTroops.ListTroops(presetIndex);
			GameManager.Instance.uiScripts.uiSelectMarchTroops.lordSelectorHolder.GetComponent<UILordSelectorTroopsMenu>().ShouldShowLordActive(presetIndex);
		}
	}

	private void SetPreset()
	{
		if(presetType == UIPresetsHolder.PresetType.Hero)
		{
			UIWindow.Show(GameManager.Instance.uiWindows.uiHeroPresetsWindow);
		}
		else
		{
			UIWindow.Show(GameManager.Instance.uiWindows.marchTroopSelector);
		}
	}
}
