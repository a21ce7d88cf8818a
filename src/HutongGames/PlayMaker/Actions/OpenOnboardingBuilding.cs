/*
 * Opens building view 10 when the train panel is active and building view 11 when the research
 * panel is active, finishing after each.
 */
namespace HutongGames.PlayMaker.Actions
{
    [ActionCategory(ActionCategory.GUI)]
    public class OpenOnboardingBuilding : FsmStateAction
    {
        public UIPanel onboardingTrain;
        public UIPanel onboardingResearch;
        
        public override void OnEnter()
        {

            if (onboardingTrain.gameObject.activeSelf)
            {
                GameManager.Instance.uiScripts.uiMoreMenu.OpenBuildingView( 10, false );
                Finish();
            }
            // This check is independent of the first; with neither panel active, the action does
            // not finish.
            if (onboardingResearch.gameObject.activeSelf)
            {
                GameManager.Instance.uiScripts.uiMoreMenu.OpenBuildingView( 11, false );
                Finish();
            }
        }
    }
   
}
