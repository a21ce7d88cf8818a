/*
 * ShowFAQ fills both labels and opens the window; enabling resets the scroll and starts a
 * coroutine that, after 0.3 s, hides the loading note and fades the answer in, and disabling
 * clears both texts.
 */
using UnityEngine;
using System.Collections;

public class UIFAQOverlay : MonoBehaviour
{
    public UILabel questionLabel;
    public UILabel answerLabel;
    public UILabel loadingLabel;
    public UIScrollView scrollView;

    void OnEnable()
    {
        NGUITools.SetActive(loadingLabel.cachedGameObject, true);

        scrollView.SetDragAmount(0, 0, false);
        scrollView.ResetPosition();

        // Anchors follow the layout every frame while the answer is hidden; the coroutine sets
        // them back to OnEnable afterwards.
        answerLabel.updateAnchors = UIRect.AnchorUpdate.OnUpdate;
        answerLabel.alpha = 0f;

        StartCoroutine(DirtyAnchorHack());
    }

    IEnumerator DirtyAnchorHack()
    {
        answerLabel.ResetAndUpdateAnchors();
        yield return new WaitForSeconds(.3f);
        NGUITools.SetActive(loadingLabel.cachedGameObject, false);
        TweenAlpha.Begin(answerLabel.cachedGameObject, .1f, 1f, 0);
        answerLabel.updateAnchors = UIRect.AnchorUpdate.OnEnable;
    }

    void OnDisable()
    {
        questionLabel.text = string.Empty;
        answerLabel.text = string.Empty;
    }

    void Awake()
    {
        // Awake runs once per component, so the dots are appended a single time.
        loadingLabel.text += "...";
    }


    public void ShowFAQ(string question, string answer)
    {
        questionLabel.text = question;
        answerLabel.text = answer;
        
        UIWindow.Show(GameManager.Instance.uiWindows.faqOverlay, false);
    }
}
