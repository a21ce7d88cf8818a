/*
 * When there is no quest list, or no quest in the Completed category, sends skipToNextStep,
 * optionally calls UIWindow.ShowClean, and logs the step under GA_OnboardingLog. It finishes in
 * every case.
 */
namespace HutongGames.PlayMaker.Actions
{
    [ActionCategory(ActionCategory.GUI)]
    public class SkipIfNoQuests : FsmStateAction
    {
        public string GA_OnboardingLog;
        public int stepNumber;
        public FsmEvent skipToNextStep;
        public bool showCleanNextStepIfNoQuests = true;
        
        public override void OnEnter()
        {
            if ( GameManager.Instance.cityQuests == null ||
                GameManager.Instance.cityQuests.Find(x => x.GetQuestCategory() == CityQuest.Category.Completed) == null)
            {
                Fsm.Event(skipToNextStep);
                if (showCleanNextStepIfNoQuests)
                {
                   
                    UIWindow.ShowClean(null, true);
                }
                // Calls the static logger directly, so the PlayerPrefs step check in
                // GA_Onboarding.OnEnter does not apply here.
                GA_Onboarding.LogOnboardingEvent(stepNumber, GA_OnboardingLog);
            }
            Finish();
        }
    }
}
