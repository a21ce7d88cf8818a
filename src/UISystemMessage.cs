using I2.Loc;
using UnityEngine;

/// <summary>
/// This script goes into UISystemMessage prefab
/// </summary>
public class UISystemMessage : MonoBehaviour {

    // Elements on message prefab
    public UILabel sender;
    public UILabel messageSubject;
    public UILabel messageBody;
    public UILabel messageDate;
    public UISprite adviser;

    private SystemMessage activeMessage;

    /// <summary>
    /// set message textual data
    /// </summary>
    /// <param name="_sender"></param>
    /// <param name="_subject"></param>
    /// <param name="_body"></param>
    /// <param name="_date"></param>
    public void SetMessageData(string _sender, string _subject, string _body, string _date, SystemMessage _message)
    {
        activeMessage = _message;

        sender.text = _sender;
        messageSubject.text = _subject;
        messageBody.text = _body;
        messageDate.text = Utils.FormatTimeToLocalFromString(_date);
        adviser.spriteName = (int)Game.Instance.User.PlayerSide + "_advisor_circle";

        // Fix date
        if (LocalizationManager.IsRight2Left)
            messageDate.text = LocalizationManager.ApplyRTLfix(messageDate.text);
    }

    /// <summary>
    /// On click handler
    /// </summary>
    private void OnClick()
    {
        GameManager.Instance.uiWindows.messageOverlay.GetComponent<UIMessageOverlay>().ShowMessage(activeMessage);
    }
}
