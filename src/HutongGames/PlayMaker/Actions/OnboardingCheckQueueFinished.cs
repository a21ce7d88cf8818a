/*
 * Tracks a queue timer, either found under the progress bar container or added later through
 * UIQueue.OnChildAdd. It subscribes to the timer's free speed-up or free video-ad button,
 * depending on the queue type. When the found timer is destroyed, the action finishes and hides
 * the step. When the button is pressed, it hides the step, can pass the timer to a
 * GetSpeedUpButton action, and sends timerButtonPressed.
 */
using UnityEngine;
using HutongGames.PlayMaker;

namespace HutongGames.PlayMaker.Actions
{	
	// deactivate the dynamic tutorial when any time finish (if you dont deactivate the state will be restarted, because the state started again -- reset all vars... )
	// deactivate the selected objct by inspector
	// send the evenet for update the state 
	[ActionCategory(ActionCategory.Color)]
	public class OnboardingCheckQueueFinished : FsmStateAction
	{
		public QueueType type;

		public FsmGameObject progressBarContainer;

		public FsmGameObject StepToDeactivate;
		
		public FsmEvent timerButtonPressed;

		public FsmBool sendTimer;
		
		public FsmString sendTimerState;

		private UIQueueTimer timer;
		private bool timerFound;

		public override void OnEnter() 
		{
			
			timer = GetTimerForProgressBar();
			TimerSetup();
			
			// Assigning the handler replaces any earlier one, so only this action is told about
			// timers added later.
			UIQueue.OnChildAdd = (UIQueueTimer t) => 
			{
				RemoveButtonListener();
				timer = t;
				TimerSetup();
			};
			

		}

		public override void OnExit()
		{
			RemoveButtonListener();
			ClearChildAddHook();
		}

		public override void OnUpdate()
		{
			CheckIfTimerFinished();
		}

		private void TimerSetup()
		{

			if (timer != null)
			{
				Debug.Log("Found Timer --------------  ");
				timerFound = true;
				
				EventDelegate.Add(type == QueueType.BUILDING ? timer.freeSpeedUpButton.onClick : timer.freeVideoAdButton.onClick,FreeButtonPressed);
			}
		}
		
		private UIQueueTimer GetTimerForProgressBar()
		{
			if (progressBarContainer.Value.transform.childCount == 0)
			{
				return null;
			}
			
			// Only a child named "0" is looked for. Other children are ignored.
			var holder = progressBarContainer.Value.transform.Find("0");
			if (holder == null)
			{
				return null;
			}
			return holder.GetComponent<UIQueueTimer>();
		}


		private void CheckIfTimerFinished()
		{
			// Unity's == null is true for a destroyed object, so this fires once the tracked timer
			// is gone. timerFound keeps it from firing before any timer has appeared.
			if (timerFound && timer == null)
			{
				Finish();
				ClearChildAddHook();
				DeactivateStep();
			}
		}

		private void FreeButtonPressed()
		{
			if(timerFound)
			{
				DeactivateStep();

				if(sendTimer.Value)
				{
					// The first action of the named state must be a GetSpeedUpButton, or the cast
					// throws.
					GetSpeedUpButton builLocateDo = (GetSpeedUpButton)Fsm.GetState(sendTimerState.Value).Actions[0];
					builLocateDo.TimerSetup(timer);
				}
				Fsm.Event(timerButtonPressed);

				// Clearing timerFound stops both this handler and CheckIfTimerFinished from acting
				// again.
				timerFound = false;
			}
		}
		private void RemoveButtonListener()
		{
			if (timer != null)
			{
				EventDelegate.Remove(type == QueueType.BUILDING ? timer.freeSpeedUpButton.onClick : timer.freeVideoAdButton.onClick, FreeButtonPressed);
			}
		}

		private void ClearChildAddHook()
		{
			if (UIQueue.OnChildAdd != null && UIQueue.OnChildAdd.Target == this)
			{
				UIQueue.OnChildAdd = null;
			}
		}

		private void DeactivateStep()
		{
			if(StepToDeactivate != null && StepToDeactivate.Value != null)
			{
				StepToDeactivate.Value.SetActive(false);
			}

		}

	}
}
