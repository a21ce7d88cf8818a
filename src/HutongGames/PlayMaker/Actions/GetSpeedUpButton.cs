/*
 * Arms the button under the fourth child of speedUpItems once that child exists, and locks
 * speedUpScroolView scrolling until the press. A press sends buttonPressed, hides
 * deactivateStateOnPress, unlocks scrolling and unhooks the handler. This action does not finish
 * on entry. OnUpdate polls a timer passed in through TimerSetup and ends the action, with the same
 * cleanup, once that timer compares equal to null.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

namespace HutongGames.PlayMaker.Actions
{
	[ActionCategory(ActionCategory.GUI)]
	public class GetSpeedUpButton : FsmStateAction
	{
		public GameObject speedUpItems;
		public GameObject	speedUpScroolView;
		public FsmGameObject progressBarContainer;
		private UIButton troopButton = null;
		private UIQueueTimer timer = null;
		/// <summary>
		/// Set only when TimerSetup receives a non-null timer, so without one CheckIfTimerFinished
		/// never ends the action.
		/// </summary>
		private bool timerFound = false;
		public FsmGameObject deactivateStateOnPress;
		public FsmEvent buttonPressed;

		public GetSpeedUpButton()
		{
			
		}
		
		public override void OnEnter()
		{
			GameManager.Instance.StartCoroutine(IOnEnter());
		}

		public override void OnUpdate()
		{
			CheckIfTimerFinished();
		}
		IEnumerator IOnEnter()
		{
			// Waits for more than three children because GetChild(3) is the fourth child; with
			// three or fewer children the coroutine keeps waiting.
			yield return new WaitUntil(() => speedUpItems.transform.childCount > 3);
			troopButton = speedUpItems.transform.GetChild(3).Find("Button").GetComponent<UIButton>();
			speedUpScroolView.GetComponent<UIScrollView>().enabled = false;
			EventDelegate.Add(troopButton.onClick, new EventDelegate.Callback (ButtonPressed));
			yield break;
			
		}
		public void ButtonPressed()
		{
			GameManager.Instance.StartCoroutine(IButtonPressed());
		}
		IEnumerator IButtonPressed()
		{
			yield return new WaitForEndOfFrame();
			Fsm.Event (buttonPressed);
			
			if (deactivateStateOnPress != null)
			{
				NGUITools.SetActive(deactivateStateOnPress.Value, false);
			}
			yield return new WaitForEndOfFrame();
			speedUpScroolView.GetComponent<UIScrollView>().enabled = true;
			EventDelegate.Remove(troopButton.onClick, new EventDelegate.Callback (ButtonPressed));
			yield break;
		}

		public void TimerSetup(UIQueueTimer t)
		{
			timer = t;
			if (timer != null)
			{
				Debug.Log("Found Timer --------------  ");
				timerFound = true;
			}
		}
		
		void CheckIfTimerFinished()
		{
			// Both conditions are needed because timer is also null before TimerSetup has been
			// called.
			if (timerFound && timer == null)
			{
				Finish();
				speedUpScroolView.GetComponent<UIScrollView>().enabled = true;
				EventDelegate.Remove(troopButton.onClick, new EventDelegate.Callback (ButtonPressed));
				if(deactivateStateOnPress != null)
				{
					NGUITools.SetActive(deactivateStateOnPress.Value, false);
				}
			}	
		}
		
	}
}
