/*
 * Shows a history section's title and a "start - end" date range, and applies right-to-left
 * correction to the date text for RTL languages.
 */
using UnityEngine;

public class UIGameEventHistoryHeader : MonoBehaviour
{
    #region Public Fields
    public UILabel title;
    public UILabel date;	
    #endregion

    #region Data Set
    public void Set(string _title, string _startDate, string _endDate)
    {
        title.text = _title;
        // If either date is null, the date label keeps its previous text, and the RTL step below
        // still reprocesses that text.
        if (_startDate != null && _endDate != null) {
            date.text = _startDate + " - " + _endDate;
        }
        
        if (I2.Loc.LocalizationManager.IsRight2Left) {
            date.text = I2.Loc.LocalizationManager.ApplyRTLfix(date.text, 40, false);
        }
    }
    #endregion
}
