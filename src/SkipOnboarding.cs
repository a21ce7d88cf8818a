/*
 * Lets a triple tap close onboarding at any point, and exposes CloseOnboarding to other callers.
 * Closing hides the current onboarding object and the train and research panels if they are shown.
 * Unless the game is shutting down, it then marks onboarding complete, logs stepNumber through
 * LogOnboardingStep and re-enables the construct-building scroll view.
 */
using UnityEngine;

public class SkipOnboarding : MonoBehaviour
{
    /// <summary>
    /// GA_Onboarding writes this on each step, and TrackSkipOnboarding reads it.
    /// </summary>
    public static int stepNumber;
    private int clickCount = 0;
    private float tapSpeed = 0.5f;
    private float lastTapTime = -10.0f;


    private void Update()
    {
        HandleTripleClick();
    }

    /// <summary>
    /// A press within 0.5 s of the previous one adds to the count. Presses at 0.0, 0.3 and 0.7 s
    /// reach 3 and close onboarding, while a gap of more than 0.5 s resets the count to 0.
    /// </summary>
    private void HandleTripleClick()
    {
        if (Input.GetMouseButtonDown(0))
        {
            lastTapTime = Time.time;
            if ((Time.time - lastTapTime) < tapSpeed)
            {
                clickCount++;

                if (clickCount >= 3)
                {
                    clickCount = 0;
                    CloseOnboarding();
                }
            }
        }
        if ((Time.time - lastTapTime) > tapSpeed && clickCount < 3)
        {
            clickCount = 0;
        }
    }
    
    public static void CloseOnboarding()
    {
        UIComponents uiComponents = GameManager.Instance.uiComponents;
		UIScripts uiSc = GameManager.Instance.uiScripts;
        
        if(GameManager.Instance.uiScripts.uiOnboardingHolder.curentOnboarding.gameObject.activeSelf){
            
            NGUITools.SetActive(GameManager.Instance.uiScripts.uiOnboardingHolder.curentOnboarding.gameObject, false);
        }

        if (uiSc.uiOnboardingHolder.train.gameObject.activeSelf)
        {
            NGUITools.SetActive(uiSc.uiOnboardingHolder.train.gameObject, false);
        }
        
        if (uiSc.uiOnboardingHolder.research.gameObject.activeSelf)
        {
            NGUITools.SetActive(uiSc.uiOnboardingHolder.research.gameObject, false);
        }
        
        if (!GameManager.isShuttingDown)
        {
            UIOnboarding.OnboardingCompleted();
            SkipOnboarding.TrackSkipOnboarding();
            GameManager.Instance.uiScripts.uiConstructBuilding.scrollView.enabled = true;
        }
       
    }
    
    private static void TrackSkipOnboarding()
    {
        GameManager.Instance.LogOnboardingStep(stepNumber, UIOnboarding.OnboardingType, true);
    }
}
