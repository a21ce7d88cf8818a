/*
 * Lets the player pick a rally wait time from five buttons. Start writes each button's caption
 * from timeOptions and binds its click to SetTime with that option in minutes. SetTime writes the
 * choice into the march troop selection window and hides the selector, and OpenTimeSelector shows
 * it again.
 */
using UnityEngine;

public class UIRallyTimeSelector : MonoBehaviour
{

	[Header("Button Labels")]
	public UILabel minutes5Button;
	public UILabel minutes15Button;
	public UILabel minutes30Button;
	public UILabel hour1Button;
	public UILabel hours8Button;

	[Space(10)]
	public int[] timeOptions = { 5, 15, 30, 60, 480};
	public UIButton[] timeSelectButtons = new UIButton[5];

	void Start()
	{
		minutes5Button.text = timeOptions[0] + " " + I2.Loc.ScriptLocalization.Minutes;
		minutes15Button.text = timeOptions[1] + " " + I2.Loc.ScriptLocalization.Minutes;
		minutes30Button.text = timeOptions[2] + " " + I2.Loc.ScriptLocalization.Minutes;
		// Integer division: 60 gives "1" and 480 gives "8", and an edited value of 90 would also
		// show "1".
		hour1Button.text = (timeOptions[3] / 60) + " " + I2.Loc.ScriptLocalization.Hour;
		hours8Button.text = (timeOptions[4] / 60) + " " + I2.Loc.ScriptLocalization.Hours;

		// timeSelectButtons needs at least as many entries as timeOptions, or the indexing throws.
		// Each button gets its own delegate, bound by method name to SetTime, with its option as
		// the argument.
		for (int i = 0; i < timeOptions.Length; i++)
		{
			EventDelegate eventDelegate = new EventDelegate(this, "SetTime");
			eventDelegate.parameters[0].value = timeOptions[i];
			EventDelegate.Set(timeSelectButtons[i].onClick, eventDelegate);
		}

	} // end Start()

	public void SetTime(int time)
	{
		GameManager.Instance.uiScripts.uiSelectMarchTroops.rallyTime = time;
		// rallyTime stays in minutes, but the label formats seconds, so 15 becomes 900 s.
		GameManager.Instance.uiScripts.uiSelectMarchTroops.rallyTimeLabel.text = I2.Loc.ScriptLocalization.RallyTime + ": " + Utils.FormatTimeFriendly(time * 60f);
		NGUITools.SetActive(gameObject, false);
	} // end SetTime()

	public void OpenTimeSelector()
	{
		NGUITools.SetActive(gameObject, true);
	} // end OpenTimeSelector()
} // end UIRallyTimeSelector
