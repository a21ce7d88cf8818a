/*
 * Enables or disables the assigned TBPinchZoom component from isActive and finishes; an unassigned
 * script is skipped.
 */
using UnityEngine;

namespace HutongGames.PlayMaker.Actions
{
	[ActionCategory(ActionCategory.GUI)]
	public class SetPinchZoomState : FsmStateAction
	{
		public TBPinchZoom pinchZoomScript;
		public bool isActive;
		
		public SetPinchZoomState()
		{
			
		}
		
		public override void OnEnter()
		{
			if(pinchZoomScript != null)
			{
				pinchZoomScript.enabled = isActive;
			}
			Finish();
			
		}
	}
}
