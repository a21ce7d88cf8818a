/*
 * Shows one march preset slot, either locked or with its saved name. A click goes to the research
 * view for a locked slot, or to the troop selector for this slot.
 */
using I2.Loc;
using SimpleJson;
using UnityEngine;

public class UIMarchPresetItem : MonoBehaviour
{
	public UISprite lockedIndicator;
	public UISprite activeIndicator;

	public UILabel presetName;

	private int slotIndex;
	private bool isLocked;

	public void Set(int slotIndex, bool isLocked = true)
	{
		this.slotIndex = slotIndex;
		this.isLocked = isLocked;
		presetName.text = GetMarchPresetName();

		// The lock indicator and the name toggle together, so a locked slot shows only the lock.
		NGUITools.SetActive(lockedIndicator.gameObject, isLocked);
		NGUITools.SetActive(activeIndicator.gameObject, !isLocked);
		NGUITools.SetActive(presetName.gameObject, !isLocked);
	}

	public void OnOpenPresetClick()
	{
		if (isLocked)
		{
			// A locked slot only offers to open the research building, after the player confirms.
			GameManager.Instance.uiModals.generalModalWithConfirmation.SetValues(() =>
			{
				GameManager.Instance.uiModals.generalModalWithConfirmation.CloseModal();
				GameManager.Instance.uiScripts.uiMoreMenu.OpenBuildingView(11, true);
			},
			() => {
				GameManager.Instance.uiModals.generalModalWithConfirmation.CloseModal();
			}, ScriptLocalization.Warning, ScriptLocalization.ResearchMarchSlotNotification, false);
			UIModal.Instance.Show(GameManager.Instance.uiModals.generalModalWithConfirmation.gameObject);
		}
		else
		{
			GameManager.Instance.uiScripts.uiSelectMarchTroops.OnEnablePresets(slotIndex);
		}
	}

	private string GetMarchPresetName()
	{
		// Scans every saved march preset for this slot and reads its "name" entry; with no entry,
		// the localized not-set text is shown.
		foreach (var preset in Game.Instance.MarchPresets)
		{
			if (preset.Key == slotIndex)
			{
				var value = preset.Value;

				JSONNode result = DictionaryExtensions.GetValue(value, "name") as JSONNode;

				return (string)result;
			}
		}

		return ScriptLocalization.MarchPresetNotSet;
	}
}
