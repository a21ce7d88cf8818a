/*
 * Requests the current leaderboard leaders on enable and, when they arrive through
 * UpdateLeaderboardsLeaders, writes each leader's name and value onto every leaderboard button in
 * the kingdom and alliance grids. Each button's action and scope pick a JSON key, and missing data
 * leaves its labels blank.
 */
using UnityEngine;
using System.Collections.Generic;

public class UILeaderboards : MonoBehaviour {

	#region Public Variables
	public GameObject kingdomViewGrid;
	public GameObject allianceViewGrid;
	#endregion
	#region UnityFunctions
    public void OnEnable()
    {
		GameManager.Instance.GetLeaderboardsLeaders ();
		GameManager.UpdateLeaderboardsLeaders += UpdateViews;
    }

    public void OnDisable()
    {
		GameManager.UpdateLeaderboardsLeaders -= UpdateViews;
    }

	public void UpdateViews(SimpleJson.JSONNode node) {
		List<UILeaderboardButton> buttons = new List<UILeaderboardButton>();
		// Passing true includes inactive buttons, so hidden tabs are filled as well.
		foreach(var button in kingdomViewGrid.GetComponentsInChildren<UILeaderboardButton>(true)) {
			buttons.Add (button);
		}
		foreach(var button in allianceViewGrid.GetComponentsInChildren<UILeaderboardButton>(true)) {
			buttons.Add (button);
		}

		foreach (var button in buttons) {
			UILeaderboardButton.LeaderboardActionType buttonAction = button.leaderboardActionType;
			UILeaderboardButton.LeaderboardRequestFor buttonRequest = button.leaderboardRequestFor;
			string key = string.Empty;

			// Picks one of eight keys from action type and scope; a combination not listed keeps
			// the empty key.
			if (buttonAction == UILeaderboardButton.LeaderboardActionType.Power && buttonRequest == UILeaderboardButton.LeaderboardRequestFor.Kingdom) {
				key = "playersByPower";
			}

			if (buttonAction == UILeaderboardButton.LeaderboardActionType.Power && buttonRequest == UILeaderboardButton.LeaderboardRequestFor.Alliance) {
				key = "alliancesByPower";
			}

			if (buttonAction == UILeaderboardButton.LeaderboardActionType.ResourceGathered && buttonRequest == UILeaderboardButton.LeaderboardRequestFor.Kingdom) {
				key = "playersByResourcesGathered";
			}

			if (buttonAction == UILeaderboardButton.LeaderboardActionType.ResourceGathered && buttonRequest == UILeaderboardButton.LeaderboardRequestFor.Alliance) {
				key = "alliancesByResourcesGathered";
			}

			if (buttonAction == UILeaderboardButton.LeaderboardActionType.TroopsKilled && buttonRequest == UILeaderboardButton.LeaderboardRequestFor.Kingdom) {
				key = "playersByTroopsKilled";
			}

			if (buttonAction == UILeaderboardButton.LeaderboardActionType.TroopsKilled && buttonRequest == UILeaderboardButton.LeaderboardRequestFor.Alliance) {
				key = "alliancesByTroopsKilled";
			}

			if (buttonAction == UILeaderboardButton.LeaderboardActionType.MonstersKilled && buttonRequest == UILeaderboardButton.LeaderboardRequestFor.Kingdom) {
				key = "playersByMonstersKilled";
			}

			if (buttonAction == UILeaderboardButton.LeaderboardActionType.MonstersKilled && buttonRequest == UILeaderboardButton.LeaderboardRequestFor.Alliance) {
				key = "alliancesByMonstersKilled";
			}

			// Labels are cleared first so a button whose key is absent shows nothing instead of
			// earlier data.
			button.leaderName.text = string.Empty;
			button.valueLabel.text = string.Empty;

			object valueNode;
			if (node.TryGetValue (key, out valueNode)) {
				var userNode = valueNode as SimpleJson.JSONNode;
				string allianceAcronym = string.Empty;
				if (userNode.TryGetValue ("allianceAcronym", out valueNode)) {
					allianceAcronym = ConvertJson.ToString (valueNode);
				}

				string name = string.Empty;
				if (userNode.TryGetValue ("name", out valueNode)) {
					name = ConvertJson.ToString (valueNode);
				}

				long value = 0;
				if (userNode.TryGetValue ("value", out valueNode)) {
					value = ConvertJson.ToInt64 (valueNode);
				}

				// The name text is the acronym in angle brackets followed by the name, so acronym
				// "AB" and name "North" give "<AB>North"; with no acronym only the name is used.
				string text = string.Empty;
				if (!string.IsNullOrEmpty (allianceAcronym)) {
					text += "<" + allianceAcronym + ">";
				}
				text += name;

				if (!string.IsNullOrEmpty (text)) {
					button.leaderName.text = text;
				}

				// A value of 0 or less leaves the value label empty.
				if (value > 0) {
					button.valueLabel.text = Utils.FormatNumber (value);
				}
			}
			
		}
	}
	#endregion
}
