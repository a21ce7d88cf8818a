/*
 * Fills a grid with one item for each of the 10 march preset slots when enabled, and empties it
 * when disabled.
 */
using UnityEngine;

public class UIMarchPresetsList : MonoBehaviour
{
	public UIGrid grid;
	public GameObject marchPresetPrefab;

	private int maxPresets = 10;

	void OnEnable()
	{
		ClearView();
		SetUpPresets();
	}

	void OnDisable()
	{
		ClearView();
	}

	public void SetUpPresets()
	{
		int unlocked = Game.Instance.Requirements.ResearchRequirements.GetUnlockedMarchPresets();

		ClearView();

		// Every slot gets an item; with 4 unlocked, slots 1 to 4 are open and 5 to 10 are shown
		// locked.
		for (int i = 1; i <= maxPresets; i++)
		{
			if (i <= unlocked)
			{
				AddMarchPresetItem(i, false);
			}
			else
			{
				AddMarchPresetItem(i);
			}
		}

		grid.Reposition();
	}

	public GameObject AddMarchPresetItem(int slot, bool isLocked = true)
	{
		GameObject gameObject = NGUITools.AddChild(grid.gameObject, marchPresetPrefab);

		UIMarchPresetItem marchPresetItem = gameObject.GetComponent<UIMarchPresetItem>();
		marchPresetItem.Set(slot, isLocked);


		return gameObject;
	}

	private void ClearView()
	{
		while (grid.transform.childCount > 0)
		{
			NGUITools.Destroy(grid.transform.GetChild(0).gameObject);
		}
	}
}
