/*
 * Opens the leaderboard window for the stat and scope configured on this button. The click is
 * deferred to the end of the frame. The choice is then written to static fields on
 * UILeaderboardDetails before the window is shown and the leaderboard is requested from
 * GameManager.
 */
using System.Collections;
using UnityEngine;

public class UILeaderboardButton : MonoBehaviour
{
	public LeaderboardActionType leaderboardActionType;
    public enum LeaderboardActionType
    {
        Power,
        ResourceGathered,
        TroopsKilled,
        MonstersKilled
    }

    public LeaderboardRequestFor leaderboardRequestFor = LeaderboardRequestFor.Kingdom;
    public enum LeaderboardRequestFor
    {
        Alliance = 0,
        Kingdom = 1
    }

    public UILabel leaderName;
    public UILabel valueLabel;
    public UIPanel window;

	public void OnClick()
	{
		StartCoroutine( OnClickAtEndOfFrame() );
	}

	private IEnumerator OnClickAtEndOfFrame()
	{
		yield return new WaitForEndOfFrame();
		// Both static fields are assigned before the window is shown and the request is made.
		UILeaderboardDetails.typeOfLeaderboard = leaderboardActionType;
        UILeaderboardDetails.levelOfLeaderboard = leaderboardRequestFor;
        UIWindow.Show( window, true );
        GameManager.Instance.GetLeaderboard( leaderboardActionType, leaderboardRequestFor );	
	}
}
