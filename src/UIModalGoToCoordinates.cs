/*
 * Moves the kingdom map to coordinates typed by the user. OnEnable clears the fields and prefills
 * the user's display kingdom ID. GoToCoordinates validates the three inputs, rejects unknown
 * kingdoms, centres the grid and shows a coordinates notification. CheckMaxCoordinate clamps
 * whichever input UIInput.current reports.
 */
using UnityEngine;

public class UIModalGoToCoordinates : MonoBehaviour 
{
    public UIInput xInput;
    public UIInput yInput;
    public UIInput kingdomInput;
    public UILabel errorOutput;

    private UICoordinatesNotification coordinatesNotification;

    private void Start()
    {
        coordinatesNotification = GameManager.Instance.uiScripts.uiKingdomViewTopMenu.coordinatesNotification;
    }

    void OnEnable()
    {
        xInput.value = string.Empty;
        yInput.value = string.Empty;
        kingdomInput.value = string.Empty;
        kingdomInput.value = Game.Instance.User.DisplayKingdomId.ToString();
        errorOutput.text = string.Empty; //error value
    }
	
    public void GoToCoordinates()
    {
        string strippedTextX = NGUIText.StripSymbols(xInput.value);
        string strippedTextY = NGUIText.StripSymbols(yInput.value);
        string strippedTextKingdomId = NGUIText.StripSymbols(kingdomInput.value);

        // All three fields must be non-empty after stripping symbols and must parse as integers;
        // otherwise the error label is set and the map does not move.
        if (!string.IsNullOrEmpty(strippedTextX) && !string.IsNullOrEmpty(strippedTextY) && !string.IsNullOrEmpty(strippedTextKingdomId))
        {
            int x, y, kingdomId;
            if (!int.TryParse(strippedTextX, out x) || !int.TryParse(strippedTextY, out y) || !int.TryParse(strippedTextKingdomId, out kingdomId))
            {
                errorOutput.text = I2.Loc.ScriptLocalization.EnterValidCoordinates;
                return;
            }

            // A result of -1 from GetRealKingdomId is treated as a kingdom that does not exist,
            // and is reported in a general modal rather than in the error label.
            if (Game.Instance.Kingdoms.GetRealKingdomId(kingdomId) == -1)
            {
                GameManager.Instance.ShowGeneralModal(I2.Loc.ScriptLocalization.KvkGoToKingdomButton.Replace("{KINGDOM_NUMBER}", string.Empty), string.Empty, I2.Loc.ScriptLocalization.TeleportToNonExistentKingdomErrorMessage, true);
                return;
            }
            
            errorOutput.text = string.Empty;
            KingdomGridHandler.Instance.CenterGridPosition(x, y, kingdomId );

            UIWindow.ShowClean();
			coordinatesNotification.ShowCoordinatesNotification(kingdomId.ToString(), x.ToString(), y.ToString());
        }
        else
        {
            errorOutput.text = I2.Loc.ScriptLocalization.EnterValidCoordinates;
        }
    }

    /// <summary>
    /// Check if coordinate if bigger than maximum value it will
    /// write the max value (511 or 1023) into the text field instead
    /// </summary>
    /// <param name="value"></param>
    public void CheckMaxCoordinate(string value)
    {
        int convertedValue;
        // A failed parse leaves 0, which never exceeds the maximum, so unparseable text is left
        // unchanged.
        int.TryParse(value, out convertedValue);
        int maxValue;

        // The x field allows up to 511 and any other field, y or kingdom, up to 1023; e.g. typing
        // 600 into x becomes 511.
        if (UIInput.current.gameObject == xInput.gameObject)
        {
            maxValue = 511;
        }
        else
        {
            maxValue = 1023;
        }

        if(convertedValue > maxValue)
        {
            UIInput.current.value = maxValue.ToString();
        }
    }
}
