/*
 * Extends the history header for kingdom-vs-kingdom events. After the base title and dates are
 * set, it shows the matchup text and activates exactly one of the two winner markers.
 */
using UnityEngine;

public class UIGameEventHistoryHeaderKvK : UIGameEventHistoryHeader
{

    #region Public Fields
    public UILabel kingdomVsKingdomLabel;
    public GameObject kingdom1Win, kingdom2Win;
    #endregion
    #region Data Set
    public void Set(string _title, string _startDate, string _endDate, string kingdomVsKingdom, bool firstIsWinner)
    {
        Set(_title, _startDate, _endDate);
        kingdomVsKingdomLabel.text = kingdomVsKingdom;
        
        // kingdom1Win shows when firstIsWinner is true and kingdom2Win shows otherwise, so the two
        // are never both visible.
        NGUITools.SetActive(kingdom1Win, firstIsWinner);
        NGUITools.SetActive(kingdom2Win, !firstIsWinner);    
    }
    #endregion
}
