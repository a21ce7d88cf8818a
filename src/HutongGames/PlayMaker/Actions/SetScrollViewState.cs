/*
 * Enables or disables the UIScrollView on gameobj from isActive, then finishes. A missing object
 * or component changes nothing, but the action still finishes.
 */
using HutongGames.PlayMaker;
using UnityEngine;

namespace HutongGames.PlayMaker.Actions
{
    [ActionCategory(ActionCategory.GUI)]
    public class SetScrollViewState : FsmStateAction 
    {
        public GameObject gameobj;
        public bool isActive;
        
        public SetScrollViewState()
        {
			
        }
        
        public override void OnEnter()
        {
            if (gameobj != null)
            {
                UIScrollView sc =gameobj.GetComponent<UIScrollView>();
                if(sc != null)
                {
                    sc.enabled = isActive;
                }
            }
            Finish();
		
        }
    }

}
