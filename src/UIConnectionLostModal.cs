/*
 * Disables the reconnect button while a countdown runs after the modal opens, showing the seconds
 * left on the label, then enables it. Reconnect hides the modal and starts game initialisation
 * again.
 */
using UnityEngine;
using I2.Loc;

public class UIConnectionLostModal : MonoBehaviour {

    public UIButton reconnectButton;
    public UILabel reconnectButtonLabel;

    int secondsLeft;

    public void OnEnable()
    {
        secondsLeft = 10;
        // The first tick comes almost at once, so the label shows 9 straight away. The tenth tick
        // reaches 0 about nine seconds later, which enables the button and stops the timer.
        InvokeRepeating("UpdateTimer", 0.001f, 1.0f);
        reconnectButton.isEnabled = false;
    }

    public void OnDisable()
    {
        CancelInvoke("UpdateTimer");
    }

    void UpdateTimer()
    {
        secondsLeft--;

        if (secondsLeft <= 0)
        {
            CancelInvoke("UpdateTimer");
            reconnectButton.isEnabled = true;
            reconnectButtonLabel.text = ScriptLocalization.Reconnect;
        }
        else
        {
            reconnectButtonLabel.text = ScriptLocalization.Reconnect + " (" + secondsLeft + ")";
        }
    }

    public void Reconnect()
    {
        UIModal.Instance.Hide(this.gameObject);
        // Hides this modal before restarting initialisation.
        GameManager.Instance.InitGame(null, true);
    }

}
