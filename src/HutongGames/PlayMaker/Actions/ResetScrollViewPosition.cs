/*
 * Calls ResetPosition on the assigned UIScrollView when one is set, and finishes in every case, so
 * an empty field does not stall the state.
 */
namespace HutongGames.PlayMaker.Actions
{
    [ActionCategory(ActionCategory.GUI)]
    public class ResetScrollViewPosition: FsmStateAction
    {

        public UIScrollView scrollView;
		
        public ResetScrollViewPosition()
        {
			
        }
		
        public override void OnEnter()
        {
            if (scrollView != null)
            {
                scrollView.ResetPosition();
            }
            Finish();
                
        }
    }
}
