/*
 * Fills a scrolling grid with one selectable flag entry per known country, then lays the grid out
 * and fades it in. Start runs the fill once, and each entry is built from the country data held by
 * the game manager. Layout is left to a coroutine so that it runs after the new children exist.
 */
using UnityEngine;
using System.Collections;
using I2.Loc;
using System.Collections.Generic;

public class UIChangeCountryFlagModal : MonoBehaviour
{
    public UIScrollView scrollView;
    public UIGrid grid;
    public GameObject countrySelection;             //The actual prefab
    public UIAtlas flagAtlas;
    public static bool isAllianceCountryFlagSelector = false;

    private void Start()
    {
        PopulateCountryList();
    }

    /// <summary>
    /// Waits for the end of the frame so the grid repositions the entries added this frame, then
    /// fades the grid to full opacity over 0.3 seconds.
    /// </summary>
    IEnumerator RepositionGrid()
    {
        yield return new WaitForEndOfFrame();
        grid.Reposition();
        
        TweenAlpha.Begin(grid.gameObject, 0.3f, 1f, 0);
    }

    void PopulateCountryList()
    {
        CountryInfo[] arr = GameManager.Instance.uiComponentsSpecific.countryDetection.countryData.countryInfo;
        foreach (CountryInfo countryInfo in arr)
        {
            // Countries with no sprite in the flag atlas are skipped, so the list holds only flags
            // that can be drawn.
            if(flagAtlas.GetSprite(countryInfo.countryCode) != null)
            {
                GameObject item = NGUITools.AddChild(grid.gameObject, countrySelection);

                if (LocalizationManager.IsRight2Left)
                {
                    item.AddComponent<ArabicHelper>();
                }
       
                UIWidget widget = item.GetComponent<UIWidget>();
                UICountryFlagSelection script = item.GetComponent<UICountryFlagSelection>();
                if (countryInfo.countryCode == "XX")
                {
                    // Under alphabetical ordering, the name "ZZZZ" places the "XX" entry after
                    // every named country.
                    item.name = "ZZZZ";
                }
                else
                {
                    item.name = countryInfo.countryName;
                }
                
                script.Set(countryInfo);

            }
        }
        StartCoroutine(RepositionGrid());
    }
}
