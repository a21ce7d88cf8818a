/*
 * Fills a simple three-label modal, moves the message down when a subtitle is present, and clears
 * its text when disabled.
 */
using UnityEngine;

public class UIGeneralModal : MonoBehaviour {
    public UILabel titleLabel;
    public UILabel subTitleLabel;
    public UILabel messageLabel;

    public void SetValues(string title, string description, string message){
		titleLabel.text = title;
		subTitleLabel.text = description;
		messageLabel.text = message;
		// Any description other than the empty string, null included, gives the message a -55 top
		// offset instead of -40; ResetAndUpdateAnchors applies it immediately.
		if (description != string.Empty){
			messageLabel.topAnchor.absolute = -55;
		} else {
			messageLabel.topAnchor.absolute = -40;
		}	
		messageLabel.ResetAndUpdateAnchors();
	}

	/// <summary>
	/// Editor reset callback that binds the labels by child name.
	/// </summary>
	void Reset(){
		UILabel m_lbl = Utils.GetTransform("1. Title Label", base.transform).gameObject.GetComponent<UILabel>();
		titleLabel = m_lbl;
		m_lbl = Utils.GetTransform("2. Description", base.transform).gameObject.GetComponent<UILabel>();
		subTitleLabel = m_lbl;
		m_lbl = Utils.GetTransform("Message Label", base.transform).gameObject.GetComponent<UILabel>();
		messageLabel = m_lbl;
	}

	void OnDisable(){
		SetValues(string.Empty, string.Empty, string.Empty);
	}
}
