/*
 * Shows details for GameManager's last selected march and offers recall and speed-up for it.
 * OnEnable fills the labels and chooses which buttons appear from the march's owner and type.
 * Update keeps the time label counting, moves the scroll view to follow the march, and closes the
 * window once no march is selected. The button handlers open a confirmation modal for recall, or
 * the speed-up window for the march's timer.
 */
using UnityEngine;
using I2.Loc;

public class MarchDetailsWindow : MonoBehaviour
{
	public UILabel userNameLabel;

	//The coordinate of destination. If the destination is in another kingdom, also show the kingdom name.
	public UILabel destinationCoordinatesLabel;
	public UILabel timeLeftLabel;

	//Recall and speed up can only be used on user's marches.
	//Can't be recalled: rally, return, retreating.
	public GameObject myUserButtonsContainer;
	public GameObject marchRecallButton;
	public GameObject speedUpButton;

	private void OnEnable()
	{
		// With no selected march the labels keep their earlier text; the next Update then
		// deactivates the window.
		if (GameManager.Instance.lastSelectedMarch == null)
		{
			return;
		}

		if (GameManager.Instance.lastSelectedMarch.cacheResource.Owner == March.MarchOwner.User)
		{
			myUserButtonsContainer.SetActive(true);
		}
		else
		{
			myUserButtonsContainer.SetActive(false);
		}

		March.Type mType = GameManager.Instance.lastSelectedMarch.cacheResource.MarchType;

		// Recall is hidden for returning and rally marches, while speed-up is hidden only for
		// Rally; a Return march, for example, shows speed-up but not recall.
		if(mType == March.Type.Return ||
			mType == March.Type.ReturningAttack ||
			mType == March.Type.ReturningTrade ||
			mType == March.Type.ScoutReturn ||
			mType == March.Type.ReturningAttackMonster ||
			mType == March.Type.RallyJoin ||
			mType == March.Type.Rally ||
			mType == March.Type.ReturningReinforce)
		{
			marchRecallButton.SetActive(false);
		}
		else
		{
			marchRecallButton.SetActive(true);
		}

		if(mType == March.Type.Rally)
		{
			speedUpButton.SetActive(false);
		}
		else
		{
			speedUpButton.SetActive(true);
		}

		userNameLabel.text = ScriptLocalization.March + ": " + GameManager.Instance.lastSelectedMarch.cacheResource.UserName;
		destinationCoordinatesLabel.text = ScriptLocalization.Destination + " " + Game.Instance.Kingdoms.GetDisplayCoordinatesWithKingdomString(GameManager.Instance.lastSelectedMarch.cacheResource.DestinationCoord);
		timeLeftLabel.text = ScriptLocalization.TimeLeft + ": " + Utils.FormatTime(GameManager.Instance.lastSelectedMarch.TimeLeft + 1f); //Add 1 to account for any rounding
	}

	private void Update()
	{
		if (GameManager.Instance.lastSelectedMarch != null)
		{
			timeLeftLabel.text = ScriptLocalization.TimeLeft + ": " + Utils.FormatTime(GameManager.Instance.lastSelectedMarch.TimeLeft + 1f); //Add 1 to account for any rounding

			if (GameManager.Instance.lastSelectedMarch != null)
			{
				// Negating the march animator's local position moves the scroll view so the march
				// stays in view every frame.
				KingdomGridHandler.Instance.scrollView.transform.localPosition = -GameManager.Instance.lastSelectedMarch.animator.transform.localPosition;
			}
			else
			{
				gameObject.SetActive(false);
			}
		}
		else
		{
			gameObject.SetActive(false);
		}
	}

	public void StartMarchRecall()
	{
		Debug.Log("!!!!");
		GameManager.Instance.uiModals.generalModalWithConfirmation.SetValues(() =>
		{
			MetricsManagerHandler.Log_ActionCityView(new string[] { "March Recall", "March Recall Modal OK button" });
			// The item is looked up when OK is pressed, not when the modal opens; without one, a
			// modal explains this and no recall starts.
			ItemMarchRecall item = Game.Instance.Items.GetMarchRecallItem();
			if(item == null)
			{
				GameManager.Instance.ShowGeneralModal(ScriptLocalization.MarchRecall, ScriptLocalization.ActionNotCompleted,
					ScriptLocalization.YouDoNotHaveAMarchRecallItem);
			}
			else
			{
				GameManager.Instance.StartMarchRecall(item,GameManager.Instance.lastSelectedMarch.cacheResource.MarchID);
			}
		},
			() =>
			{
				GameManager.Instance.uiModals.generalModalWithConfirmation.CloseModal();
				MetricsManagerHandler.Log_ActionCityView(new string[] { "MarchRecall", "March Recall Modal Cancel button" });
			},
			ScriptLocalization.MarchRecall,
			ScriptLocalization.AreYouSureMarchRecallPopUp
		);

		UIModal.Instance.HideExistingAndShow(GameManager.Instance.uiModals.generalModalWithConfirmation.gameObject);
	}

	public void ShowMarchSpeedUps()
	{
		MarchTimer timer = null;
		if (GameManager.Instance.lastSelectedMarch != null)
		{
			// Finds the timer whose MarchID matches the selected march; if none matches, no window
			// opens.
			foreach (MarchTimer mt in Game.Instance.MarchTimers)
			{
				if (mt.MarchID == GameManager.Instance.lastSelectedMarch.cacheResource.MarchID)
				{
					timer = mt;
					break;
				}
			}

			if (timer != null)
			{
				UISpeedUpItems.timerPressed = timer;
				UIWindow.Show(GameManager.Instance.uiWindows.speedUpItems);
			}
		}
	}
}
