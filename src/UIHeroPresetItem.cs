/*
 * Drives one row of the hero preset list, where the player can save, equip, reset, rename or edit
 * skills for one slot. Set must run first. It stores the slot and reads the slot's name, and that
 * read also records whether a saved preset exists, which decides the button states. Saving copies
 * the slot's local equipment and skills from the shared HeroPresets store into JSON and hands them
 * to GameManager. Equipping and resetting first open a confirmation modal and need an item the
 * player owns.
 */
using I2.Loc;
using SimpleJson;
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public class UIHeroPresetItem : MonoBehaviour
{
	public UILabel slotLabel;

	public UILabel nameLabel;

	public GameObject equipmentParent;

	public UIGrid equipmentGrid;

	[Header("Buttons")]
	public UIButton saveButton;

	public UIButton equipButton;

	public UIButton resetButton;

	public UIButton boostsButton;

	public UIButton changeNameButton;

	public UIButton skillPointsButton;
	
	public Dictionary<string, int> selectedEquipment = new Dictionary<string, int>();

	public int[] PresetNames = new int[10];

	/// <summary>
	/// These containers are static, so every row shares them; Set replaces them with new empty ones
	/// and SaveHeroPreset fills them.
	/// </summary>
	private static JSONClass skillsJSONClass;

	private static JSONClass equipmentJSONClass;

	private static JSONNode equipmentJSONNode;

	private int slotIndex;
	
	private bool isPresetSaved = false;

	public void Set(int index)
	{
		skillsJSONClass = new JSONClass();
		equipmentJSONClass = new JSONClass();
		equipmentJSONNode = new JSONNode();

		slotIndex = index;

		// The value is -1 when no preset index has been stored, so no slot matches it.
		int heroEquipmentPreset = (PlayerPrefs.HasKey("PresetIndex") ? PlayerPrefs.GetInt("PresetIndex") : -1);

		slotLabel.text = index.ToString();

		// This must come before the button states below, because reading the name is also what
		// sets isPresetSaved.
		SetHeroPresetName();

		// An unsaved slot shows save and rename and allows skill edits; a saved slot instead shows
		// equip and allows reset and boosts.
		NGUITools.SetActive(saveButton.gameObject, (!isPresetSaved));
		NGUITools.SetActive(changeNameButton.gameObject, (!isPresetSaved));

		resetButton.isEnabled = (isPresetSaved);
		boostsButton.isEnabled = (isPresetSaved);
		skillPointsButton.isEnabled = (!isPresetSaved);
		
		NGUITools.SetActive(equipButton.gameObject, (isPresetSaved));

		if (isPresetSaved && slotIndex == heroEquipmentPreset)
		{
			equipButton.isEnabled = false;
		}
		else
		{
			equipButton.isEnabled = true;
		}

		SetHeroEquipment(index);
	}

	private void SetHeroPresetName()
	{
		nameLabel.text = GetHeroPresetName();
	}

	private string GetHeroPresetName()
	{
		// A saved preset's name comes first, then a locally entered name, then the localized
		// preset label followed by the slot number.
		EquipmentPresetDefinition heroDefinition =
			Game.Instance.HeroPresets.AvailableEquipmentPresets.Find(x => x.SlotId == slotIndex);

		isPresetSaved = false;

		if (heroDefinition != null)
		{
			isPresetSaved = true;
			return heroDefinition.SlotName;
		}

		if (Game.Instance.HeroPresets.LocalEquipmentPresetsNames.ContainsKey(slotIndex))
		{
			return Game.Instance.HeroPresets.LocalEquipmentPresetsNames[slotIndex];
		}

		return ScriptLocalization.HeroPreset + " " + slotIndex;
	}

	public void SetHeroEquipment(int index)
	{
		GameManager.Instance.uiScripts.uiHeroItems.SetupItemsPlaceHolders(equipmentGrid.gameObject, true, index);
	}

	public void OnSaveClick()
	{
		var hasEquipmentLimit = false;
		var hasSkillsLimit = false;

		// A full preset needs 7 equipment slots once the extra slot research is unlocked, and 6
		// otherwise.
		var numberOfSlots = Game.Instance.Requirements.ResearchRequirements.ExtraEquipmentSlotUnlocked() ? 7 : 6;

		var equipmentPresets = Game.Instance.HeroPresets.LocalEquipmentPresets;
		var skillPresetLimit = Game.Instance.HeroPresets.SkillsPresetDefinition.RemainingSkillPoints;

		// With no local equipment for this slot, the equipment check passes; with, say, 5 items
		// when 6 are needed, it fails.
		if (equipmentPresets.ContainsKey(slotIndex))
		{
			hasEquipmentLimit = (equipmentPresets[slotIndex].Count != numberOfSlots);
		}

		// Skills count as incomplete when the slot has no remaining-points entry or still has
		// points left, for example 2.
		hasSkillsLimit = (!skillPresetLimit.ContainsKey(slotIndex) || skillPresetLimit[slotIndex] != 0);
		
		// An incomplete preset can still be saved, but only after the player confirms the warning.
		if (hasEquipmentLimit || hasSkillsLimit)
		{
			GameManager.Instance.uiModals.generalModalWithConfirmation.SetValues(() =>
			{
				SaveHeroPreset();
			},
			() =>
			{
				GameManager.Instance.uiModals.generalModalWithConfirmation.CloseModal();
			}, ScriptLocalization.EquipHeroPresetItem, ScriptLocalization.EquipmentOrSkillsMissingNotification, false);
			UIModal.Instance.Show(GameManager.Instance.uiModals.generalModalWithConfirmation.gameObject);
		}
		else
		{
			SaveHeroPreset();
		}
	}
	
	private void SaveHeroPreset()
	{
		// Only this slot's entry is used: its pairs are written into the JSON as strings and also
		// recorded as a saved preset under the current label text.
		foreach (var presetEquipment in Game.Instance.HeroPresets.LocalEquipmentPresets)
		{
			if (slotIndex == presetEquipment.Key)
			{
				foreach (var item in presetEquipment.Value)
				{
					equipmentJSONClass[item.Key.ToString()] = item.Value.ToString();
				}
				PresetDefinition addition = new PresetDefinition().Init(presetEquipment.Key, nameLabel.text,
					presetEquipment.Value);
				Game.Instance.HeroPresets.AddEquipmentPreset(addition);
			}
		}


		// Skills for this slot are copied the same way, but no skills definition is added here.
		foreach (var skillPreset in Game.Instance.HeroPresets.SkillsPresetDefinition.LocalSkillsPresets)
		{
			if (slotIndex == skillPreset.Key)
			{
				foreach (var skill in skillPreset.Value)
				{
					skillsJSONClass[skill.Key.ToString()] = skill.Value.ToString();
				}
			}
		}

		UIModal.Instance.HideAll();
		GameManager.Instance.SaveHeroPreset("hero", nameLabel.text, slotIndex, skillsJSONClass, equipmentJSONClass);
		// This clears local equipment edits for every slot, not only this one.
		Game.Instance.HeroPresets.LocalEquipmentPresets.Clear();

		string successText = ScriptLocalization.SaveHeroPresetSuccess.Replace("{PRESET_NAME}", nameLabel.text);
		UINotification.Instance.Show(ScriptLocalization.HeroPreset, successText, "advisor_circle");

		// The code steps back only when the presets window is open.
		if(GameManager.Instance.uiWindows.uiHeroPresetsWindow.gameObject.activeSelf)
		{
			UIWindow.GoBack();
		}
	}

	/// <summary>
	/// Wipes the hero's skill tree, then applies the slot's local skill pairs and after them its
	/// saved ones; when both exist, both sets are applied in that order.
	/// </summary>
	private void ApplyPresetSkills(int slotId)
	{
		//reset hero's skill tree
		Game.Instance.HeroHandler.Hero.ResetHeroSkillTree();

		//apply preset skills
		if (Game.Instance.HeroPresets.SkillsPresetDefinition.LocalSkillsPresets.ContainsKey(slotId))
		{
			foreach (var skill in Game.Instance.HeroPresets.SkillsPresetDefinition.LocalSkillsPresets[slotId])
			{
				Game.Instance.HeroHandler.Hero.UpdateSkillPoints(skill.Key, skill.Value);
			}
		}

		if (Game.Instance.HeroPresets.AvailableSkillsPresets.Exists(x => x.SlotId == slotId))
		{
			SkillsPresetDefinition skillSet =
				Game.Instance.HeroPresets.AvailableSkillsPresets.Find(x => x.SlotId == slotId);

			foreach (var skill in skillSet.AvailablePresetsSkills)
			{
				Game.Instance.HeroHandler.Hero.UpdateSkillPoints(skill.Key, skill.Value);
			}
		}
	}

	public void OnEquipClick()
	{
		int heroEquipmentPreset = (PlayerPrefs.HasKey("PresetIndex") ? PlayerPrefs.GetInt("PresetIndex") : -1);

		if(slotIndex == heroEquipmentPreset)
		{
			return;
		}

		// The equip item is looked up once, before the modal opens; the confirm action either
		// reports that it is missing or passes it to GameManager.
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
				GameManager.Instance.EquipHeroPreset(equipHeroPresetItem, slotIndex);
			}
		},
		() => {
			GameManager.Instance.uiModals.generalModalWithConfirmation.CloseModal();
		}, ScriptLocalization.HeroPreset, ScriptLocalization.EquipHeroPresetConfirmationDescription, false);
		UIModal.Instance.Show(GameManager.Instance.uiModals.generalModalWithConfirmation.gameObject);
	}

	/// <summary>
	/// Applies the slot's skills and unequips every equipped item. Then, for each pair of each
	/// saved preset with this slot, it equips the items whose EquipmentId equals the key, using the
	/// pair's value, and commits after each one.
	/// </summary>
	public void EquipPresetItems(int slotId)
	{
		ApplyPresetSkills(slotId);

		//unequip currently equipped items
		foreach (var item in Game.Instance.HeroCurrentEquipment.CurrentEquipmentItems.Where(x => x.IsEquipped))
		{
			item.Unequip();
		}

		//equip items from selected preset
		foreach (var presetDefinition in Game.Instance.HeroPresets.AvailableEquipmentPresets)
		{
			if (slotId == presetDefinition.SlotId)
			{
				foreach (var presetValue in presetDefinition.PresetValues)
				{
					foreach (var item in Game.Instance.HeroCurrentEquipment.CurrentEquipmentItems)
					{
						if (item.EquipmentId == presetValue.Key)
						{
							Game.Instance.HeroCurrentEquipment.EquipItem(item, presetValue.Value);
							Game.Instance.HeroCurrentEquipment.CommitModifiedState(true);
						}
					}
				}
			}
		}
	}

	public void OnSkillsButtonClick()
	{
		// The skill tree is told which slot it edits before the window is shown.
		GameManager.Instance.uiWindows.uiHeroSkillTree.GetComponent<UIHeroSkillTree>().OnEnablePresets(slotIndex);
		UIWindow.Show(GameManager.Instance.uiWindows.uiHeroSkillTree);
	}

	public void OnChangeNameClick()
	{
		// The modal gets the slot and this row's label so it can write the new name back.
		GameManager.Instance.uiModals.modalChangePresetName.SetDetails(slotIndex, nameLabel);
		UIModal.Instance.Show(GameManager.Instance.uiModals.modalChangePresetName.gameObject);
		GameManager.Instance.uiModals.modalChangePresetName.presetNameLabel = nameLabel;
	}

	public void OnResetClick()
	{
		// As with equipping, the reset item is fetched before the modal and checked only on
		// confirm.
		ItemResetHeroPreset resetHeroPresetItem = Game.Instance.Items.GetResetHeroPresetItem();

		GameManager.Instance.uiModals.generalModalWithConfirmation.SetValues(() =>
		{
			if (resetHeroPresetItem == null)
			{
				GameManager.Instance.ShowGeneralModal(ScriptLocalization.ResetHeroPresetItem, ScriptLocalization.ActionNotCompleted,
				ScriptLocalization.NoResetHeroPresetItem, true);
			}
			else
			{
				GameManager.Instance.ResetHeroPreset(resetHeroPresetItem, slotIndex);
			}
		},
		() => {
			GameManager.Instance.uiModals.generalModalWithConfirmation.CloseModal();
		}, ScriptLocalization.HeroPreset, ScriptLocalization.ResetHeroPresetConfirmationDescription, false);
		UIModal.Instance.Show(GameManager.Instance.uiModals.generalModalWithConfirmation.gameObject);
	}

	public void OnLordBoostsClick()
	{
		GameManager.Instance.uiScripts.buildingInformationOverlay.ShowPresetHeroBoosts(slotIndex);
		UIWindow.Show(GameManager.Instance.uiScripts.buildingInformationOverlay.GetComponent<UIPanel>(), false);
	}

	/// <summary>
	/// UIHeroPresetsWindow uses this as the click handler of its locked row, through the shared
	/// instance in uiScripts.
	/// </summary>
	public void OpenResearchBuilding()
	{
		GameManager.Instance.uiScripts.uiMoreMenu.OpenBuildingView(11, false);
	}
}
