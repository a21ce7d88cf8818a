/*
 * Looks up the tile at the stored closest low-level monster position. If it is a level 1 monster,
 * the action centers the kingdom grid on it and sends CenterFinished; otherwise it sends
 * GoToStep20.
 */
using UnityEngine;

namespace HutongGames.PlayMaker.Actions
{
	[ActionCategory(ActionCategory.GUI)]
	public class NGUICenterOnMonster : FsmStateAction
	{
		
		private UIWidget centerObject = null;
		public FsmEvent CenterFinished;
		public FsmEvent GoToStep20;
		
		public NGUICenterOnMonster()
		{
			
		}
		
		public override void OnEnter()
		{
			// The refreshed tile is stored back, and NGUIPressMonster later reads it to hook the
			// monster's button.
			Game.Instance.ClosestLowLevelMonster =  KingdomGridHandler.Instance.GetWorldTile(Game.Instance.ClosestLowLevelMonsterPosition);
			if(Game.Instance.ClosestLowLevelMonster != null && Game.Instance.ClosestLowLevelMonster.IsMonster() && Game.Instance.ClosestLowLevelMonster.GetLevel() == 1)
			{
			KingdomGridHandler.Instance.CenterGridPosition(Game.Instance.ClosestLowLevelMonster.GetGridPosition());
				Fsm.Event(CenterFinished);
			}
			else
			{
				Fsm.Event(GoToStep20);
			}
		}
	}
}
