/*
 * Marks onboarding completed and finishes. While GameManager.isShuttingDown is true it does
 * nothing and leaves the action unfinished.
 */
using HutongGames.PlayMaker;
using UnityEngine;

namespace HutongGames.PlayMaker.Actions
{
    [ActionCategory(ActionCategory.GUI)]
    public class OnboardingCompleted : FsmStateAction
    {
        public override void OnEnter()
        {
            if (!GameManager.isShuttingDown)
            {
                UIOnboarding.OnboardingCompleted();
                this.Finish();
            }
        }
    }
}
