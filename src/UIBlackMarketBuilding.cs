/*
 * Controls the black market building's lock overlay and new-content indicator. It also opens the
 * market window once the first building tile reaches level 6, and stores a UTC timestamp in
 * PlayerPrefs whenever the window is opened.
 */
using System;
using UnityEngine;

public class UIBlackMarketBuilding : MonoBehaviour
{
    public GameObject indicatorGO;
    public GameObject lockedGO;

    public void CheckForBlackMarketIcon()
    {
        // && binds before ||. The indicator is hidden when the stored timestamp is later than
        // today's date, or when the first building is below level 6; the lock is shown only in the
        // second case.
        if (PlayerPrefs.HasKey("showBlackMarketIndicator") && DateTime.Today < Convert.ToDateTime(PlayerPrefs.GetString("showBlackMarketIndicator")) || GameManager.buildingTiles[0].Level < 6)
        {
            if (GameManager.buildingTiles[0].Level < 6)
            {
                lockedGO.SetActive(true);
            }

            indicatorGO.SetActive(false);
        }
        else
        {
            lockedGO.SetActive(false);
            indicatorGO.SetActive(true);
        }
    }

    public void ShowBlackMarketWindow()
    {
        if (GameManager.buildingTiles[0].Level >= 6)
        {
            UIWindow.Show(GameManager.Instance.uiScripts.uiBlackMarket.GetComponent<UIPanel>(), false);

            // This stores the same key that UIBlackMarket writes when it refreshes, which controls
            // whether the indicator is shown next time.
            PlayerPrefs.SetString("showBlackMarketIndicator", DateTime.UtcNow.ToString());
            indicatorGO.SetActive(false);
        }
        else
        {
            GameManager.Instance.ShowGeneralModal(I2.Loc.ScriptLocalization.BlackMarketTitle, string.Empty, I2.Loc.ScriptLocalization.BlackMarketLocked, true);
        }
    }

    public void ShowIndicator()
    {
        indicatorGO.SetActive(true);
    }
}
