/*
 * Runs the email registration form with a required terms-and-privacy consent toggle. Submit
 * checks, in order, consent, email format, matching passwords, empty fields and a minimum password
 * length of 6, and stops at the first failure with one error. A valid form goes to
 * AccountManager.CreateNewAccount. A 200 reply records the email and opens the validation overlay.
 * Enabling resets the fields and unticks consent. Disabling restores the default description and
 * hides the overlay.
 */
using UnityEngine;
using I2.Loc;

public class UINewAccount : MonoBehaviour
{

    public UIInput email;
    public UIInput password;
    public UIInput passwordRetype;
    public UILabel verificationInfo;

    [Header("Validation Overlay")]
    public GameObject validationOverlay;
    public UILabel validationOverlayBody;
    public UILabel description;

    [Header("Terms Agreament Toggle")]
    public UIToggle termsTogle;
    public UILabel termsTogleLabel;

    #region Logic

    private void ShowValidationNotice()
    {
        // The {EMAIL_ADDRESS} placeholder in the localized text is replaced with the stored
        // account email.
        validationOverlayBody.text = ScriptLocalization.ValidateEmailPopUpText.Replace("{EMAIL_ADDRESS}", AccountManager.accountEmail);
        NGUITools.SetActive(validationOverlay, true);
    }

    #endregion
    #region NGUI
    public void OnEnable()
    {
        SetTermsInitValueTogle();
        HideError();

        email.value = string.Empty;
        password.value = string.Empty;
        passwordRetype.value = string.Empty;
    }

    void OnDisable()
    {
        // Undoes the description that UIMyAccount.ISecureAccount sets.
        description.text = ScriptLocalization.EmailRegistrationDescription;
        NGUITools.SetActive(validationOverlay, false);
    }

    public void ContinueGame()
    {
        UIWindow.ShowClean();
    }

    public void Submit()
    {

        HideError();

        if (!termsTogle.value)
        {
            // A consent failure recolours the toggle label instead of using verificationInfo.
            SetTermsErrorValues();
            return;
        }

        if (!Utils.IsEmailValid(email.value)) {
            ShowError(ScriptLocalization.EmailAddressNotValid);
            return;
        }

        if (password.value != passwordRetype.value)
        {
            ShowError(ScriptLocalization.PasswordsDontMatch);
            return;
        }

        if (IsFieldEmpty(email) || IsFieldEmpty(password) || IsFieldEmpty(passwordRetype))
        {
            ShowError(ScriptLocalization.FieldsEmpty);
            return;
        }

        // Length counts characters, so a 5-character password is rejected and a 6-character one
        // passes.
        if (password.value.Length < 6)
        {
            ShowError(ScriptLocalization.PasswordTooShort);
            return;
        }

        AccountManager.CreateNewAccount(email.value, password.value, (response) =>
        {
            // Only a 200 reply or a message containing ER_DUP_ENTRY changes the form; any other
            // reply shows nothing.
            if (response.Code == 200)
            {
                AccountManager.accountEmail = email.value;
                ShowValidationNotice();
            }else if (response.Message.ToString().Contains("ER_DUP_ENTRY"))
                ShowError("Email already exists.");
            

        });
    }

    void ShowError(string text)
    {
        verificationInfo.text = text.ToString();
        verificationInfo.gameObject.SetActive(true);
    }

    private void HideError()
    {
        verificationInfo.text = string.Empty;
        verificationInfo.gameObject.SetActive(false);
    }

    private bool IsFieldEmpty(UIInput input)
    {
        var value = input.value;
        if (string.IsNullOrEmpty(value))
        {
            return true;
        }
        return false;
    }

    #endregion

    private void SetTermsInitValueTogle()
    {
        termsTogle.value = false;

        // NGUI markup turns {ToS} and {PP} into underlined, coloured links. [-] ends a colour, and
        // the trailing tag sets the colour of the text that follows the privacy link.
        termsTogleLabel.text = ScriptLocalization.acceptPPandToS
            .Replace("{ToS}", "[url=http://www.game-site.example/terms_of_use.html][u][213FAAFF]" + ScriptLocalization.TermsOfService + "[-][/u][/url]")
            .Replace("{PP}", "[url=http://www.game-site.example/privacy_policy.html][u][213FAAFF]" + ScriptLocalization.PrivacyPolicy + "[-][/u][/url][2F0B0BFF]");
    }

    private void SetTermsErrorValues()
    {
        // The whole label is wrapped in an error colour. Around each link, [-] drops that colour
        // and the closing tag brings it back, so only the links keep the link colour.
        termsTogleLabel.text = "[FF3535FF]" 
            + ScriptLocalization.acceptPPandToSError
            .Replace("{ToS}", "[-][url=http://www.game-site.example/terms_of_use.html][u][213FAAFF]" + ScriptLocalization.TermsOfService + "[-][/u][/url][FF3535FF]")
            .Replace("{PP}", "[-][url=http://www.game-site.example/privacy_policy.html][u][213FAAFF]" + ScriptLocalization.PrivacyPolicy + "[-][/u][/url][FF3535FF]") + 
            "[-]";
    }
}
