/*
 * Sets the alpha of the assigned UIRect to val and finishes; with no rect assigned it only
 * finishes.
 */
namespace HutongGames.PlayMaker.Actions
{
    [ActionCategory(ActionCategory.GUI)]
    public class NGUISetAlpha: FsmStateAction
    {

        public UIRect rect;
        public float val;
		
        public NGUISetAlpha()
        {
			
        }
		
        public override void OnEnter()
        {
            if (rect != null)
            {
                rect.alpha = val;
            }
            Finish();
                
        }
    }
}
