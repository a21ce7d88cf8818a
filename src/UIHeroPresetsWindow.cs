/*
 * Builds the hero preset list each time the window opens and tears it down when it closes. It adds
 * one row per unlocked slot and one locked row after them.
 */
using UnityEngine;

public class UIHeroPresetsWindow : MonoBehaviour
{
	public UIScrollView scrollView;
	public UITable presetsTable;

	public GameObject presetPrefab;
	public GameObject lockedPresetPrefab;

	private int maxPresets = 10;

	void OnEnable()
	{
		SetUpPresets();
	}

	void OnDisable()
	{
		ClearView();
	}

	public void SetUpPresets()
    {
        var presetsUnlocked = Game.Instance.Requirements.ResearchRequirements.GetUnlockedHeroPresets();

        ClearView();
		

		// Slots run from 1 to 10. With 3 unlocked, rows 1 to 3 are added plus one locked row; with
		// 10 unlocked there is no locked row.
		for (int i = 1; i <= maxPresets; i++)
        {
            if (i <= presetsUnlocked)
            {
                AddHeroPresetItem(i);
            }
            else if (i == presetsUnlocked + 1)
            {
                AddLockedPresetItem();
            }
        }

        presetsTable.Reposition();
    }

    public GameObject AddHeroPresetItem(int slot)
    {
        GameObject gameObject = NGUITools.AddChild(presetsTable.gameObject, presetPrefab);

        UIHeroPresetItem heroPresetItem = gameObject.GetComponent<UIHeroPresetItem>();
		UIWidget uiWidget = gameObject.GetComponent<UIWidget>();

		heroPresetItem.Set(slot);
		// The anchors stretch each row to the scroll view's width.
		uiWidget.leftAnchor.target = scrollView.transform;
		uiWidget.rightAnchor.target = scrollView.transform;
		uiWidget.leftAnchor.absolute = 0;
		uiWidget.rightAnchor.absolute = 0;
		uiWidget.updateAnchors = UIRect.AnchorUpdate.OnUpdate;
		uiWidget.ResetAndUpdateAnchors();
		return gameObject;
    }

    public GameObject AddLockedPresetItem()
    {
        GameObject gameObject = NGUITools.AddChild(presetsTable.gameObject, lockedPresetPrefab);

        UIHeroPresetItem heroPresetItem = gameObject.GetComponent<UIHeroPresetItem>();
        UIWidget uiWidget = gameObject.GetComponent<UIWidget>();

        UIButton uiButton = heroPresetItem.gameObject.GetComponentInChildren<UIButton>();
        // The locked row's button opens the research building through the shared preset item, not
        // through this row's own component.
        EventDelegate.Set(uiButton.onClick, GameManager.Instance.uiScripts.uiHeroPresetItem.OpenResearchBuilding);
        
        
        uiWidget.leftAnchor.target = scrollView.transform;
        uiWidget.rightAnchor.target = scrollView.transform;
        uiWidget.leftAnchor.absolute = 0;
        uiWidget.rightAnchor.absolute = 0;
        uiWidget.ResetAndUpdateAnchors();

        return gameObject;
    }
    
    private void ClearView()
    {
        // The loop relies on NGUITools.Destroy detaching the child at once; otherwise childCount
        // would not drop and the loop would not end.
        while (presetsTable.transform.childCount > 0)
        {
            NGUITools.Destroy(presetsTable.transform.GetChild(0).gameObject);
        }
    }

	/// <summary>
	/// Drops local equipment edits and names for every slot.
	/// </summary>
	public void ClearUnsavedPresets()
	{	
		Game.Instance.HeroPresets.LocalEquipmentPresets.Clear();
		Game.Instance.HeroPresets.LocalEquipmentPresetsNames.Clear();
	}
}
