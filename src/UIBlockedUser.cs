/*
 * Shows one blocked player's name, prefixed with the alliance acronym in angle brackets when there
 * is one, and binds the unblock button to ask GameManager to unblock the stored id.
 */
using UnityEngine;

public class UIBlockedUser : MonoBehaviour {
    public UILabel userName;
    public UIButton unblockButton;
    public int userId;
    public void Set(string _allianceAcronym, string _userName, int _userId) {
        if (string.IsNullOrEmpty(_allianceAcronym)) {
            userName.text = _userName;
        } else {
            userName.text = "<" + _allianceAcronym + ">" + _userName;
        }

        userId = _userId;
        // EventDelegate.Set replaces earlier callbacks, so calling Set again does not stack
        // handlers.
        EventDelegate.Set(unblockButton.onClick, new EventDelegate.Callback(UnblockUser));
    }
    public void UnblockUser() {
        GameManager.Instance.UnblockUser(userId);
    }
}
