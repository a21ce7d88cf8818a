/*
 * Shows one leaderboard: the static type and level choose the title and the rank label text. Rows
 * arrive through the UpdateLeaderboardDetails event, which is subscribed only while enabled, and
 * all rows are destroyed on disable so the next opening starts empty.
 */
using UnityEngine;
using I2.Loc;
using System.Collections.Generic;

public class UILeaderboardDetails : MonoBehaviour {

	#region Public Variables
	public UILabel pageTitle;
	public UILabel myRankLabel;
	public UIScrollView scrollView;
	public UIGrid grid;
	public GameObject rowPrefab;
	#endregion
	#region Private Variables
	#endregion

	#region Static
	/// <summary>
	/// Read in OnEnable, so it must be set before the page is activated.
	/// </summary>
	public static UILeaderboardButton.LeaderboardActionType typeOfLeaderboard;
	public static UILeaderboardButton.LeaderboardRequestFor levelOfLeaderboard;
	#endregion

	#region UnityFunctions
	void OnEnable () {
        // A type with no case leaves the previous title in place.
        switch (typeOfLeaderboard)
        {
            case UILeaderboardButton.LeaderboardActionType.Power:
                pageTitle.text = ScriptLocalization.RankingsPower;
                break;
            case UILeaderboardButton.LeaderboardActionType.ResourceGathered:
                pageTitle.text = ScriptLocalization.RankingsResourceGather;
                break;
            case UILeaderboardButton.LeaderboardActionType.TroopsKilled:
                pageTitle.text = ScriptLocalization.RankingsTroopsKilled;
                break;
            case UILeaderboardButton.LeaderboardActionType.MonstersKilled:
                pageTitle.text = ScriptLocalization.RankingsMonstersKilled;
                break;
        }
		GameManager.UpdateLeaderboardDetails += UpdateDisplay;
	}

	void OnDisable () {
		GameManager.UpdateLeaderboardDetails -= UpdateDisplay;
		if (!GameManager.isShuttingDown) {
			for (int i = grid.transform.childCount - 1; i >= 0; i--) {
				Destroy (grid.transform.GetChild (i).gameObject);
			}
		}
	}
	#endregion
	#region Private Functions
	/// <summary>
	/// Adds a row under the grid and stretches it to the scroll view's width.
	/// </summary>
	GameObject AddRow (GameObject prefab) {
		GameObject item = NGUITools.AddChild (grid.gameObject, prefab);
		UIWidget widget = item.GetComponent <UIWidget> ();
		widget.leftAnchor.target = scrollView.transform;
		widget.rightAnchor.target = scrollView.transform;
		widget.ResetAndUpdateAnchors ();
		return item;
	}

	void UpdateDisplay (List<AllianceMember> list) {
		int item = 0;
        this.myRankLabel.text = string.Empty;
		foreach (AllianceMember player in list) {
			// Players with a value of 0 or less get no row.
			if (player.Value > 0) {
				GameObject rowItem = AddRow (rowPrefab);
				item++;
				UIMemberStatsItem script = rowItem.GetComponent<UIMemberStatsItem> ();
                script.Set(player, player.Name, Utils.FormatNumber(player.Value), (int)player.Rank, string.Empty, string.Empty, false);
					// Alternates shading by the count of rows added: first row 0.2, second 0.1,
					// third 0.2.
					if (item % 2 == 0) {
						script.backgroundSprite.alpha = 0.1f;
					} else {
						script.backgroundSprite.alpha = 0.2f;
					}

                // The highlighted entry is tinted and supplies the rank text; if none is
                // highlighted the label stays empty.
                if (player.IsHighlighted)
                {
                    script.backgroundSprite.color = new Color(201.0f / 255.0f, 205.0f / 255.0f, 147.0f / 255.0f);
                    this.myRankLabel.text = (levelOfLeaderboard == UILeaderboardButton.LeaderboardRequestFor.Kingdom ? 
                        ScriptLocalization.MyRankLeaderboard : ScriptLocalization.MyAllianceRankLeaderboard) + " :  " + Utils.FormatNumber(player.Rank);
                }

			}
		}

		// Repositioning and scrolling back to the start happen once, after all rows are added.
		grid.Reposition ();
		scrollView.ResetPosition ();
	}
	#endregion
}
