/*
 * Centers the grid on the user's position, then waits up to about 2 s for a march owned by the
 * user to appear in MarchManager. While that march has time left, the scroll view is moved each
 * frame opposite to the march animator's local position. The action finishes once the march ends
 * or if none was found.
 */
using System.Collections;
using System.Linq;
using HutongGames.PlayMaker;
using UnityEngine;

namespace HutongGames.PlayMaker.Actions
{
    [ActionCategory(ActionCategory.GUI)]
    public class OnboardingWaitForMarch : FsmStateAction
    {
        private March march;
        
        private float timeout;

        public override void OnEnter()
        {
            KingdomGridHandler.Instance.CenterGridPosition(new Vector2(Game.Instance.User.X, Game.Instance.User.Y));
            GameManager.Instance.StartCoroutine(IWaitForMarch());
        }
        
        IEnumerator IWaitForMarch()
        {
            timeout = 0f;
            while (march == null && timeout < 2f)
            {
                yield return new WaitForSeconds(0.1f);
                timeout += 0.1f;
                // Polled after each 0.1 s wait, about 20 times at most, taking the first march
                // whose cacheResource.UserId matches the user.
                march = MarchManager.Instance.Marches.FirstOrDefault(x =>
                    x.cacheResource.UserId == Game.Instance.User.Id);
            }
            
            if(march != null)
            {
                while (march.TimeLeft > 0)
                {
                    if (KingdomGridHandler.Instance.scrollView != null && march.animator != null)
                    {
                        KingdomGridHandler.Instance.scrollView.transform.localPosition = -1 * march.animator.transform.localPosition;
                    }
                    yield return new WaitForEndOfFrame();
                }
            }
            Finish();
            yield break;
        }
    }
}
