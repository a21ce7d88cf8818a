/*
 * Drives the email sign-in form and the Facebook, Google Play and start-over buttons. LogIn checks
 * the email format and then that both fields are filled, stopping at the first failure with a
 * localized message in infoData. A form that passes hands the credentials to AccountManager.
 * Disabling the form clears both fields and hides any message.
 */
using UnityEngine;
using I2.Loc;

public class UIAccountSignIn : MonoBehaviour
{
    public UIInput email;
    public UIInput password;
    public UILabel infoData;

    public void OnDisable()
    {
        HideError();

        email.value = string.Empty;
        password.value = string.Empty;
    }

    public void LogIn()
    {
        HideError();

        if (!Utils.IsEmailValid(email.value))
        {
            ShowError(ScriptLocalization.EmailAddressNotValid);
            return;
        }

        if (IsFieldEmpty(email) || IsFieldEmpty(password))
        {
            ShowError(ScriptLocalization.FieldsEmpty);
            return;
        }

        AccountManager.SignInAccount(email.value, password.value);

        // Only the password is cleared after submitting; the email stays for a retry.
        password.value = string.Empty;
    }

    public void SubmitFacebook()
    {
        LoginParams loginParams = new LoginParams();
        loginParams.SetForFacebookLogIn();
        GameManager.Instance.LogInWithFacebook(loginParams);
    }

    public void SubmitGooglePlay()
    {
         GameManager.Instance.SocialAuthenticate(true, true);
    }

    public void StartNewAccount()
    {
        // Confirming runs AccountManager.StartNewAccount; cancelling only closes the modal.
        GameManager.Instance.uiModals.generalModalWithConfirmation.SetValues(
            AccountManager.StartNewAccount, 
            GameManager.Instance.uiModals.generalModalWithConfirmation.CloseModal, 
            ScriptLocalization.StartNewAccount, 
            ScriptLocalization.NewGameConfirmation, 
            false);

        // The modal is shown only after its callbacks and texts are set.
        UIModal.Instance.Show(GameManager.Instance.uiModals.generalModalWithConfirmation.gameObject, 0f, true);
    }

    public void ShowError(string text)
    {
        infoData.text = text;
        NGUITools.SetActive(infoData.gameObject, true);
    }

    private void HideError()
    {
        infoData.text = string.Empty;
        NGUITools.SetActive(infoData.gameObject, false);
    }

    private bool IsFieldEmpty(UIInput input)
    {
        string value = input.value;
        return string.IsNullOrEmpty(value);
    }
}
