using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The barracks' troops tab: one button per troop (owned amount, icon), a click opens the train menu
/// (UITrainTroopsMenu.ShowTrainMenu looks the troop up in troopMenuEntries), and the running training timer.
/// </summary>
public class UIBarracksWindow : MonoBehaviour
{
	public GameObject troopButtonPrefab;
	public UIGrid grid;
	public UIQueueTimer timerDisplay;

	public static Dictionary<GameObject, Troop> troopMenuEntries = new Dictionary<GameObject, Troop>();

	// each troop type is strong against the next one in this circle and weak against the previous one:
	// infantry > cavalry > siege > ranged > infantry
	private static readonly int[] strongAgainst = { 0, TroopTypes.CAVALRY, TroopTypes.INFANTRY, TroopTypes.SIEGE, TroopTypes.RANGED };

	public void SetTroopsStats()
	{
		Game.Instance.TroopStrongAgainst.Clear();
		Game.Instance.TroopWeakAgainst.Clear();

		for (int type = TroopTypes.INFANTRY; type <= TroopTypes.SIEGE; type++)
		{
			Game.Instance.TroopStrongAgainst[type] = new string[] { TroopTypes.names[strongAgainst[type]] };
			Game.Instance.TroopWeakAgainst[type] = new string[] { TroopTypes.names[System.Array.IndexOf(strongAgainst, type)] };
		}
	}

	public void SetBarracks()
	{
		ClearView();

		foreach (Troop troop in GameManager.Instance.troops)
		{
			GameObject newBtn = NGUITools.AddChild(grid.gameObject, troopButtonPrefab);
			UITroopButton btnProperties = newBtn.GetComponent<UITroopButton>();
			btnProperties.troopName.text = troop.Name;
			btnProperties.troopAmount.text = Utils.FormatNumber(GetOwnedTroops(troop));
			btnProperties.troopIcon.spriteName = "troop_tier_" + troop.Tier + "_" + troop.Type;
			newBtn.name = "Tier: " + troop.Tier + " Type: " + troop.Type;

			EventDelegate.Add(newBtn.GetComponent<UIButton>().onClick, GameManager.Instance.uiScripts.uiTrainTroopsMenu.ShowTrainMenu);
			troopMenuEntries.Add(newBtn, troop);
		}
		grid.Reposition();

		bool isTraining = GameManager.isTrainingTroopsInProgress && Game.Instance.TrainTimer != null;
		NGUITools.SetActive(timerDisplay.gameObject, isTraining);
		if (isTraining)
		{
			timerDisplay.DisplayTimer(Game.Instance.TrainTimer);
		}
	}

	public void ClearView()
	{
		troopMenuEntries.Clear();

		List<GameObject> childs = new List<GameObject>();
		foreach (Transform child in grid.transform)
			childs.Add(child.gameObject);

		childs.ForEach(delegate(GameObject child) {
			Destroy(child);
		});
	}

	private uint GetOwnedTroops(Troop troop)
	{
		if (Game.Instance.UserTroops == null)
		{
			return 0;
		}

		SimpleJson.JSONNode tierJson = Game.Instance.UserTroops[troop.Tier.ToString()];
		object amount;
		if (tierJson != null && tierJson.TryGetValue(troop.Type.ToString(), out amount))
		{
			return ConvertJson.ToUInt32(amount);
		}
		return 0;
	}
}
