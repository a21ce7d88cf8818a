/*
 * After a one-second wait, polls every 0.1 s until onboardingCellsSubscriptionNr reaches the
 * subscribed cell count or about 10 s of polling have passed. It finishes either way.
 */
using HutongGames.PlayMaker;
using UnityEngine;
using System.Collections;

namespace HutongGames.PlayMaker.Actions
{
    [ActionCategory(ActionCategory.GUI)]
    public class OnBoardingWaitForMap : FsmStateAction
    {
        
        public override void OnEnter()
        {
            GameManager.Instance.StartCoroutine(IEnter());
		}
		IEnumerator IEnter()
		{
			var timeOut = 0f;
			yield return new WaitForSeconds(1f);
            while ( GameManager.onboardingCellsSubscriptionNr < CellSubscriptionManager.GetSubscribedCellsCount() && timeOut < 10f)
            {
                yield return new WaitForSeconds(0.1f);
				// Counts loop steps rather than real time, so a slow frame still adds only 0.1.
				timeOut +=0.1f;
            }

            this.Finish();
			yield break;
		}
        
        
    }
}
