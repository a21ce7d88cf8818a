/// <summary>
/// How a UIPopUp was closed; passed to its ClickDelegate.
/// </summary>
public enum UIPopupState
{
    CANCEL,
    SUBMIT
}
