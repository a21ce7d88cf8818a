/*
 * Fills a scrolling table with one block per ReferralRewards entry. Each block is titled for its
 * castle level and holds a gold row plus any item rows. The blocks are built once, after the first
 * frame following Start; OnEnable only scrolls the view back to its start.
 */
using UnityEngine;
using System.Collections;

public class UIReferralRewardsOverlay : MonoBehaviour
{
	public UITable table;
	public GameObject prizePrefab;
	public GameObject rewardRowPrefab;
	public UIScrollView scrollView;

	void Awake ()
	{
	}

	void Start ()
	{
		StartCoroutine (ShowPrizes ());
	}

	void OnEnable ()
	{
		scrollView.SetDragAmount (0f, 0f, false);
		scrollView.ResetPosition ();
		scrollView.UpdatePosition ();
		if (GetComponent<SpringPanel> () != null) {
			GetComponent<SpringPanel> ().enabled = true;
		}
	}

	IEnumerator ShowPrizes ()
	{
		// Rows are built only after the current frame has finished.
		yield return new WaitForEndOfFrame ();

		DisplayPrizes ();
	}

	/// <summary>
	/// Each reward's key is both the {LEVEL} in the title and the block's object name. The block is
	/// anchored to the table's parent with a 10-unit inset, and its gold row to the grid's parent
	/// with a 20-unit inset.
	/// </summary>
	void DisplayPrizes ()
	{
		foreach (var reward in Game.Instance.ReferralRewards) {
			GameObject child = NGUITools.AddChild (table.gameObject, prizePrefab);
			UIWidget widget = child.GetComponent<UIWidget> ();
			UIGameEventRewardDisplay tableRow = child.GetComponent<UIGameEventRewardDisplay> ();
			string status = I2.Loc.ScriptLocalization.CastleRewardsTitle.Replace ("{LEVEL}", reward.Key.ToString ());
			SimpleJson.JSONArray items = reward.Value.GetValue ("items") as SimpleJson.JSONArray;
			
			widget.leftAnchor.target = table.transform.parent.transform;
			widget.rightAnchor.target = table.transform.parent.transform;
			widget.leftAnchor.absolute = 10;
			widget.rightAnchor.absolute = -10;
			widget.ResetAndUpdateAnchors ();
			child.name = reward.Key.ToString ();
			uint gold = ConvertJson.ToUInt32 (reward.Value.GetValue ("gold"));
			
			GameObject goldReward = NGUITools.AddChild (tableRow.grid.gameObject, rewardRowPrefab);
			UIGameEventRewardDisplay prize = tableRow.GetComponent<UIGameEventRewardDisplay> ();
			UIWidget prizeWidget = goldReward.GetComponent<UIWidget> ();
			UIGameEventLeaderboardsPrizeDisplay goldRow = goldReward.GetComponent<UIGameEventLeaderboardsPrizeDisplay> ();
			// The block's title is the join-reward text; the per-level status text goes to Set
			// below.
			prize.title.text = I2.Loc.ScriptLocalization.JoinReward;

			prizeWidget.leftAnchor.target = tableRow.grid.transform.parent.transform;
			prizeWidget.rightAnchor.target = tableRow.grid.transform.parent.transform;
			prizeWidget.leftAnchor.absolute = 20;
			prizeWidget.rightAnchor.absolute = -20;

			prizeWidget.ResetAndUpdateAnchors ();
			
			goldRow.prizeName.text = Utils.FormatNumber ((long)gold) + " " + I2.Loc.ScriptLocalization.Gold;
			goldRow.multiplier.text = "1" + "x";
			goldRow.icon.spriteName = "gold_s";
			
			// Repositions the grid with only the gold row in it, before Set adds the item rows.
			tableRow.grid.Reposition ();

			if (items != null) {
				// Blocks with no "items" array keep just the gold row, and the status text is
				// never applied to them.
				tableRow.Set (status, items, rewardRowPrefab, GameEventPrize.EventPrizeType.Item);
			}
		}
		// Repositions the table once, after all blocks exist, so they stack in order.
		table.Reposition ();
	}
}
