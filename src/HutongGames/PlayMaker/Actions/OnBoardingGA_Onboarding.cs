/*
 * Two actions log onboarding and tutorial steps to the metrics manager and GameManager.
 * GA_Onboarding also keeps the highest step in PlayerPrefs and always copies the step into
 * SkipOnboarding.stepNumber, which is logged if onboarding is skipped.
 */
using UnityEngine;
using HutongGames.PlayMaker;

namespace HutongGames.PlayMaker.Actions
{
	[ActionCategory(ActionCategory.GUI)]
	public class GA_Onboarding : FsmStateAction
	{
		public int stepNumber;
		public string stepName = string.Empty;
		
		public override void OnEnter()
		{
			//metric set to the step only if the curent step is higher or the current step is 0
			if (stepNumber > PlayerPrefs.GetInt("OnBoardingStep") || stepNumber == 0)
			{
				PlayerPrefs.SetInt("OnBoardingStep", stepNumber);
				GA_Onboarding.LogOnboardingEvent(stepNumber, stepName);
			}
			SkipOnboarding.stepNumber = stepNumber;
			Finish();
		}

		public static void LogOnboardingEvent(int stepNumber, string StepName)
		{
			// The third entry is whole seconds since the level loaded, truncated, so 12.9 becomes
			// "12".
			var data = new [] { "Onboarding", StepName, ((int)Time.timeSinceLevelLoad).ToString() };
		
			MetricsManagerHandler.Log_ActionCityView(data);
			GameManager.Instance.LogOnboardingStep(stepNumber, UIOnboarding.OnboardingType, false);
		}
	}

	[ActionCategory(ActionCategory.GUI)]
	public class GA_Tutorial : FsmStateAction
	{
		public int stepNumber;
		public string stepName = string.Empty;

		public override void OnEnter()
		{
			GA_Tutorial.LogTutorialEvent(stepNumber, stepName);
			Finish();
		}

		public static void LogTutorialEvent(int stepNumber, string StepName)
		{
			var data = new [] { "Tutorial", StepName, ((int)Time.timeSinceLevelLoad).ToString() };
		
			MetricsManagerHandler.Log_ActionCityView(data);
		    GameManager.Instance.LogTutorialStep(stepNumber, UIOnboarding.TutorialType);
		}
	}
	
}	
