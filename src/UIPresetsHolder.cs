/*
 * Builds a grid of 10 preset shortcut buttons, hero or march depending on which window is open. It
 * keeps each button's locked, available or selectable state in line with the number of unlocked
 * slots.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class UIPresetsHolder : MonoBehaviour
{
    public enum PresetType
    {
        None,
        Hero,
        March
    }

    public UIGrid grid;

    public GameObject presetButtonPrefab;

    public List<UIPresetButton> presets = new List<UIPresetButton>();

    public PresetType presetType;

	private int noUnlockedPresets;

    void OnEnable()
    {
        ClearView();

        // If neither window is active, presetType keeps its previous value.
        if (GameManager.Instance.uiWindows.userProfile.gameObject.activeSelf)
        {
            presetType = PresetType.Hero;
        }
        else if (GameManager.Instance.uiWindows.marchTroopSelector.gameObject.activeSelf)
        {
            presetType = PresetType.March;
        }

        SetUpPresetShortcuts();
    }

    void OnDisable()
    {
        ClearView();
    }

    public static string GetObjectName(int index)
    {
        // For example, index 3 gives "preset_3".
        return "preset_" + index;
    }

    public void SetUpPresetShortcuts()
    {
        int count = 10;

        for (int i = 1; i <= count; i++)
        {
            AddHeroPresetButton(i);
        }

        StartCoroutine(RepositionGrid());
    }

    private IEnumerator RepositionGrid()
    {
        // Waits for the end of the frame, so the grid is repositioned after the new buttons are in
        // place.
        yield return new WaitForEndOfFrame();
        grid.Reposition();
    }

    public GameObject AddHeroPresetButton(int slot)
    {
        GameObject gameObject = NGUITools.AddChild(grid.gameObject, presetButtonPrefab);

        UIPresetButton presetButton = gameObject.GetComponent<UIPresetButton>();
		UIWidget widget = gameObject.GetComponent<UIWidget>();
		presets.Add(presetButton);

		widget.depth = 200;

		// The count is fetched again for every button; for PresetType.None the count from the last
		// build is kept.
		switch (presetType)
		{
			case PresetType.Hero:
				noUnlockedPresets = Game.Instance.Requirements.ResearchRequirements.GetUnlockedHeroPresets();
				break;
			case PresetType.March:
				noUnlockedPresets = Game.Instance.Requirements.ResearchRequirements.GetUnlockedMarchPresets();
				break;
		}

		// With 3 unlocked, slots 1 to 3 get SetItem, slot 4 is shown as available for unlock, and
		// slots 5 to 10 are locked.
		if (slot <= noUnlockedPresets)
		{
			if (presetButton == null)
			{
				return null;
			}
			presetButton.SetItem(slot, presetType);
		}
		else if (slot == noUnlockedPresets + 1)
		{
			presetButton.SetAvailableForUnlock();
		}
		else
		{
			presetButton.SetLocked();
		}

		return gameObject;
    }

    public void DeselectPreviousSlot()
    {
        // The list index is the slot minus one, so i < noUnlockedPresets matches slot <=
        // noUnlockedPresets in AddHeroPresetButton.
        for (int i = 0; i < presets.Count; i++)
        {
			if (i < noUnlockedPresets)
			{
				presets[i].ResetButton();
			}
			else if(i == noUnlockedPresets)
			{
				presets[i].SetAvailableForUnlock();
			}
			else
			{
				presets[i].SetLocked();
			}
        }
    }

    private void ClearView()
    {
        // The list is emptied too, so DeselectPreviousSlot only sees buttons from the current
        // build.
        presets.Clear();

        while (grid.transform.childCount > 0)
        {
            NGUITools.Destroy(grid.transform.GetChild(0).gameObject);
        }
    }
}
