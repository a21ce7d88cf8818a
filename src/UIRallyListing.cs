/*
 * Draws one row of a rally list: owner, target, troop totals and a countdown bar. Set stores the
 * rally and fills the labels. A repeating one-second timer, started in OnEnable and stopped in
 * OnDisable, updates the bar from currentRally until StartTime passes.
 */
using UnityEngine;
using I2.Loc;
using System;

public class UIRallyListing : MonoBehaviour 
{
	public UILabel rallyOwner;
	public UILabel rallyTarget;
	public UILabel ralliedTroops;
	public UIProgressBar rallyProgressBar;
	public UILabel rallyProgressBarLabel;
	
	private Rally currentRally;
	DateTime currentTime;
	TimeSpan rallyExpireTime;

	public void Set(Rally rally)
	{
		string acronymString = string.IsNullOrEmpty(rally.Target.AllianceAcronym)? string.Empty : "<" + rally.Target.AllianceAcronym + ">";

		currentRally = rally;

		// The owner's acronym is always wrapped in angle brackets, while the target's is added
		// only when non-empty.
		rallyOwner.text = 	"<" + rally.Owner.AllianceAcronym + ">" + rally.Owner.Name;
		rallyTarget.text = 	rally.Target.DisplayCoordinates == WarZone.GetCenterDisplayCoordinates()? ScriptLocalization.WonderName : acronymString + rally.Target.Name;
		ralliedTroops.text = 	"Rallied Troops: " + Utils.FormatNumber(rally.TroopsRallied) + " / " + Utils.FormatNumber(rally.TroopCapacity);
	}

	void OnEnable()
	{
		// The short delay means the first tick runs after the caller's Set call, which happens in
		// the same frame as AddChild. currentRally is therefore assigned before UpdateRallyTimer
		// first reads it.
		InvokeRepeating("UpdateRallyTimer", 0.001f, 1.0f);
	}

	void OnDisable()
	{
		CancelInvoke("UpdateRallyTimer");
	}

	void UpdateRallyTimer()
	{
		currentTime = DateTime.UtcNow + Game.Instance.TimeOffset;
		rallyExpireTime = currentRally.StartTime - currentTime;
		
		if(currentTime > currentRally.StartTime)
		{
			rallyProgressBar.value = 1.0f;

			// The row stops ticking once the rally has started. The final label reflects
			// WaitingForMembers as it was at that moment and does not change again while the row
			// stays enabled.
			CancelInvoke("UpdateRallyTimer");
			if(currentRally.WaitingForMembers)
			{
				if(currentRally.Owner.ID != Game.Instance.User.Id)
				{
					rallyProgressBarLabel.text = ScriptLocalization.RallyJoinWaitingForPlayersMessage;
					rallyProgressBar.foregroundWidget.GetComponent<UISprite>().spriteName = "progress_bar_orange";
				}
				else
				{
					rallyProgressBarLabel.text = ScriptLocalization.RallyTimerEndedWaitingMessage;
					rallyProgressBar.foregroundWidget.GetComponent<UISprite>().spriteName = "progress_bar_orange";
				}
			}
			else
			{
				rallyProgressBarLabel.text = ScriptLocalization.RallyStartedMessageTitle;
				rallyProgressBar.foregroundWidget.GetComponent<UISprite>().spriteName = "progress_bar_green";
			}
		}
		else
		{
			// The fill is elapsed seconds since InitTime divided by Minutes × 60. For example, 60
			// seconds into a 2-minute rally gives 0.5.
			rallyProgressBar.value = (float)((currentTime - currentRally.InitTime).TotalSeconds / (currentRally.Minutes * 60));
			rallyProgressBarLabel.text = ScriptLocalization.RallyStartsProgressBar + ": " + Utils.FormatTime((float)rallyExpireTime.TotalSeconds);
		}
	}
}
