/*
 * On entering, checks whether the chosen building type is complete, present, or absent. It then
 * sends the matching event and finishes straight away.
 */
using UnityEngine;
using HutongGames.PlayMaker;

namespace HutongGames.PlayMaker.Actions
{	
	[ActionCategory(ActionCategory.Color)]
	public class OnboardingCheckBuildingConstructed : FsmStateAction
	{
		public int typeBuilding;
		public FsmEvent GoToNextStep;
		public FsmEvent GoToBuildStep;
		public FsmEvent SkipBuildingSteps;
		
		public override void OnEnter() 
		{
			// Only the values 6 and 10 are handled. Any other value sends no event, and the action
			// just finishes.
			switch(typeBuilding)
			{
			case 6:		
				if(Game.Instance.HasFarmBuildingBuilt())
				{
					Fsm.Event(SkipBuildingSteps);
				}
				else
				{
					// A non-null result from IsBuildingType leads back to the build step. A null
					// result moves on to the next step.
					if(Game.Instance.IsBuildingType(6) != null)
					{
						Fsm.Event(GoToBuildStep);
					}
					else
					{
						Fsm.Event(GoToNextStep);
					}
				}
				break;
			case 10:		
				if(Game.Instance.HasBarrackBuildingBuilt())
				{
					Fsm.Event(SkipBuildingSteps);
				}
				else
				{
					if(Game.Instance.IsBuildingType(10) != null)
					{
						Fsm.Event(GoToBuildStep);
					}
					else
					{
						Fsm.Event(GoToNextStep);
					}
				}
				break;
			}
		
			Finish();
		}
	
	}
}
