/*
 * Fills one leaderboard history row with the rank, the alliance-tagged player name and the
 * kingdom, and keeps the row's prizes for its view-prize button. Pressing the button runs the
 * caller's setup callback first; ShowPrize then passes the stored rank and prizes to the shared
 * leaderboard prizes window.
 */
using UnityEngine;

using SimpleJson;

public class UIGameEventHistoryEntry : MonoBehaviour
{
    #region Public Fields
    public UILabel position, playerName, kingdomName;
    public UIButton viewPrizeButton;
    #endregion

    #region Private Fields
    private string playerPosition;
    private JSONArray prizes;
    private EventDelegate.Callback prizesSetupCallback;
    #endregion

    #region Data Set
    public void Set(string _position, string _allianceAcronym, string _playerName, string _kingdomName, JSONArray _prizes, EventDelegate.Callback setupCallback)
    {
        position.text = _position;
        // For example, acronym "ABC" and name "Bob" give "<ABC>Bob".
        playerName.text = "<" + _allianceAcronym + ">" + _playerName;
        kingdomName.text = I2.Loc.ScriptLocalization.Kingdom + ": " + _kingdomName;
        prizes = _prizes;
        playerPosition = _position;
        prizesSetupCallback = setupCallback;

        // Set replaces any earlier handlers, so a reused row does not stack callbacks. Add then
        // appends ShowPrize so that it runs after the setup callback.
        EventDelegate.Set(viewPrizeButton.onClick, setupCallback);
        EventDelegate.Add(viewPrizeButton.onClick, ShowPrize);
    }
    #endregion

    public void ShowPrize()
    {
        GameManager.Instance.uiScripts.uiGameEventLeaderboardPrizes.DisplaySinglePrize(playerPosition, prizes);
    }
}
