/*
 * Shows one question and answer pair and, on request, hands the same two texts to the FAQ overlay.
 */
using UnityEngine;

public class UIFrequentlyAskedQuestion : MonoBehaviour {
    public UILabel questionLabel;
    public UILabel answerLabel;

    public void Set(string question, string answer) {
        questionLabel.text = question;
        answerLabel.text = answer;
    }

    public void ShowFAQOverlay() {
        GameManager.Instance.uiWindows.faqOverlay.GetComponent<UIFAQOverlay>().ShowFAQ(questionLabel.text, answerLabel.text);
    }
}
