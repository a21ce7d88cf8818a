/*
 * Sends a password-reset request for the entered email after a local format check, and reports the
 * server's answer in a general modal.
 */
using UnityEngine;
using I2.Loc;

public class UIResetPassword : MonoBehaviour
{

    public UIInput account;
    public UILabel outputDisplay;
    public UIButton actionButton;

    public void OnEnable()
    {
        actionButton.isEnabled = true;
        account.value = string.Empty;
        outputDisplay.text = string.Empty;
    }

    public void GoResetAccountPassword()
    {
        // do some local checking

        if (!Utils.IsEmailValid(account.value))
        {
            // This message is fixed English text, unlike the localized modals below.
            outputDisplay.text = "Please insert a valid email address";
            return;
        }
        outputDisplay.text = string.Empty;

        ForgotPassword(account.value);
    }

    private void ForgotPassword(string accountEmail)
    {
        GameManager.Instance.ForgotAccountPassword(accountEmail, (response) => {

            if (response.Code == 200)
            {
				GameManager.Instance.ShowGeneralModal(ScriptLocalization.ResetPassword, string.Empty, ScriptLocalization.ForgotPasswordSuccesful);
				// After a success the button stays disabled until OnEnable enables it again.
				actionButton.isEnabled = false;
            }
            else
            {
                GameManager.Instance.ShowGeneralModal(ScriptLocalization.ResetPassword, string.Empty, ScriptLocalization.ForgotPasswordFailed);
                // A failure enables the button again so the player can retry.
                actionButton.isEnabled = true;
            }
        });
    }
}
