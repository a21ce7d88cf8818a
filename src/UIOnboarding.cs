/*
 * Runs the first-time tutorials and records when each one ends. OnEnable picks a PlayerPrefs
 * completion key from the GameObject's name and keeps it in a static field. OnboardingCompleted
 * later writes that same key, so the tutorial enabled most recently decides which one is marked
 * done. OnDisable gives the city and kingdom views back to the player. The static resource checks
 * let tutorial steps test whether the player can afford training or research.
 */
using I2.Loc;
using UnityEngine;
using UnityEngine.Events;

public class UIOnboarding : MonoBehaviour {
    public static int OnboardingType = 1;
    public PlayMakerFSM fsm;
    public static string onboardingCompletedText;
    private string onboardingTitle;
    public static string TutorialType;
    public static UnityEvent onOnbordingCompleted;

    /// <summary>
    /// The GameObject name sets the key. Only the main tutorial seeds the OnBoardingStep counter,
    /// at 0, and it keeps an existing value so a resumed tutorial carries on. Unknown names still
    /// get a fallback key.
    /// </summary>
    private void OnEnable() {
        GameManager.isOnboardingActive = true;
        this.onboardingTitle = base.gameObject.name;
        switch (this.onboardingTitle) {
            case "Onboarding Tutorial":
                onboardingCompletedText = "onboardingCompleted";
                if (!PlayerPrefs.HasKey("OnBoardingStep")) {
                    PlayerPrefs.SetInt("OnBoardingStep", 0);
                }
                break;

            case "Train":
                onboardingCompletedText = "onboardingTrainCompleted";
                TutorialType = "Train";
                break;

            case "Research":
                onboardingCompletedText = "onboardingResearchCompleted";
                TutorialType = "Research";
                break;

            default:
                onboardingCompletedText = "onboardingNoNameCompleted";
                break;
        }
    }

    public void OnDisable() {
        // Runs only when the game is not shutting down. It shows modals again, makes the overlays
        // fully opaque, frees both scroll views with centering off, and turns pinch zoom back on
        // at orthographic size 1.
        if (!GameManager.isShuttingDown) {
            GameManager.Instance.uiComponents.uiModalHolder.SetActive(true);
            GameManager.Instance.uiComponents.overlayHolder.GetComponent<UIRect>().alpha = 1f;
            GameManager.Instance.uiComponents.notificationHolder.GetComponent<UIRect>().alpha = 1f;
            GameManager.Instance.uiComponents.cityScrollView.GetComponent<UIScrollView>().enabled = true;

            UICenterOnChild component = GameManager.Instance.uiComponents.cityScrollView.GetComponent<UICenterOnChild>();
            if (component != null) {
                component.enabled = false;
            }
            GameManager.Instance.uiComponents.kindomScrollView.GetComponent<UIScrollView>().enabled = true;

            UICenterOnChild child2 = GameManager.Instance.uiComponents.kindomScrollView.GetComponent<UICenterOnChild>();
            if (child2 != null) {
                child2.enabled = false;
            }
            GameManager.Instance.uiScripts.cityViewPinchZoom.enabled = true;
            GameManager.Instance.uiScripts.cityViewPinchZoom.gameObject.GetComponent<Camera>().orthographicSize = 1f;
            // Makes the state machine start over the next time this object is enabled.
            this.fsm.Fsm.RestartOnEnable = true;
        }
    }

    /// <summary>
    /// Saves at once so completion is kept even if the app quits. Only the main tutorial, whose key
    /// is onboardingCompleted, opens the daily reward modal.
    /// </summary>
    public static void OnboardingCompleted() {
        PlayerPrefs.SetInt(onboardingCompletedText, 1);
        PlayerPrefs.Save();
        MobileAppTrackerHandler.TrackOnboardingCompleted(onboardingCompletedText);
        GameManager.Instance.uiComponents.highlightRecommendedQuest.GetComponent<UIRecommendedQuest>().HighlightQuest();
        GameManager.isOnboardingActive = false;
        if (onOnbordingCompleted != null) {
            onOnbordingCompleted.Invoke();
        }
        if (onboardingCompletedText == "onboardingCompleted") {
            GameManager.Instance.ShowDailyRewardModal();
        }
        IAPStoreManager.Instance.LoadAssetBundles();
    }

    /// <summary>
    /// True once any one of the three completion keys exists, whatever its value.
    /// </summary>
    public static bool IsOnboardCompleted() {
        if (((!PlayerPrefs.HasKey("onboardingCompleted") && !PlayerPrefs.HasKey("onboardingTrainCompleted")) && (!PlayerPrefs.HasKey("onboardingResearchCompleted")))) {
            return false;
        }
        return true;
    }

    /// <summary>
    /// The comparisons are strict, so an amount of exactly 100 for resource 2 fails.
    /// </summary>
    public static bool HasResourcesTrain() {
        return ((Game.Instance.getResource(2).Amount > 100L)
            && (Game.Instance.getResource(3).Amount > 76L)
            && (Game.Instance.getResource(4).Amount > 100L));
    }

    public static bool HasResourcesResearch() {
        return (Game.Instance.getResource(5).Amount > 450L);
    }
}
