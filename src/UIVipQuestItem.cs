/*
 * Shows one VIP quest as a list row. Set fills in the title, time and icon and chooses which of
 * the start and collect buttons to show. Toggle expands the row with one line per reward, or
 * collapses it again. The start and collect actions call GameManager and refresh the VIP quest
 * window on success. Height changes are made to this object's widget, after which the parent
 * window re-lays out its items.
 */
using I2.Loc;
using System;
using System.Linq;
using UnityEngine;

public class UIVipQuestItem : MonoBehaviour
{
	public UISprite bulletSprite;

	public UILabel questTypeLabel;

	public UIButton startQuestButton;

	public UILabel startQuestButtonLabel;

	public UIButton collectQuestButton;

	public UIGrid rewardsGrid;

	public GameObject rewardsItemPrefab;

	[HideInInspector]
	public bool extended;

	private AllianceQuest m_VipQuest;

	private int vipQuestId;

	private int duration;

	private int id;

	/// <summary>
	/// Height of each reward row, and the step by which the widget height grows or shrinks per row.
	/// </summary>
	private int rewardHeight = 50;

	public AllianceQuest VipQuest
	{
		get
		{
			return this.m_VipQuest;
		}
	}

	/// <summary>
	/// Start is enabled only for an Available quest while no VIP quest is in progress. Collect
	/// replaces start when the quest is Completed, or Available while the active VIP level
	/// auto-completes VIP quests. A Started quest only has its start button hidden.
	/// </summary>
	public void Set(AllianceQuest vipQuest)
	{
		this.m_VipQuest = vipQuest;
		this.questTypeLabel.text = this.m_VipQuest.GetTitle();
		this.startQuestButtonLabel.text = Utils.FormatTime(this.m_VipQuest.TimeNeeded);
		this.bulletSprite.spriteName = this.m_VipQuest.spriteName;
		UnityEngine.Debug.Log(" VQ status: " + this.m_VipQuest.QuestStatus.ToString());
		if (this.m_VipQuest.QuestStatus == AllianceQuest.Status.Available)
		{
			this.startQuestButton.isEnabled = true;
			if (GameManager.isVipQuestInProgress)
			{
				this.startQuestButton.isEnabled = false;
			}
		}
		if (this.m_VipQuest.QuestStatus == AllianceQuest.Status.Completed || (this.m_VipQuest.QuestStatus == AllianceQuest.Status.Available && Game.Instance.VipState.IsActive && Game.VIPLevels[Game.Instance.VipState.Level].AutoCompleteVipQuests))
		{
			this.startQuestButton.gameObject.SetActive(false);
			this.collectQuestButton.gameObject.SetActive(true);
		}
		if (this.m_VipQuest.QuestStatus == AllianceQuest.Status.Started)
		{
			this.startQuestButton.gameObject.SetActive(false);
		}
	}

	public void Toggle()
	{
		if (this.extended)
		{
			UIWidget widget = base.GetComponent<UIWidget>();
			if (widget != null)
			{
				// Collapsing subtracts the same amount that expanding added, reading the row count
				// before the rows are destroyed.
				widget.height -= this.rewardHeight * (this.rewardsGrid.transform.childCount + 1);
				foreach (Transform transform in this.rewardsGrid.GetChildList())
				{
					UnityEngine.Object.Destroy(transform.gameObject);
				}
			}
		}
		else
		{
			// The header row uses the "_empty" icon, hides its border and shows the localized
			// Rewards title in bold italic at size 26, indented 10 from its anchor.
			GameObject gameObject = this.AddRewardRow("_empty", ScriptLocalization.Rewards);
			gameObject.transform.Find("Border").gameObject.SetActive(false);
			UILabel titleLabel = gameObject.transform.Find("Label").GetComponent<UILabel>();
			titleLabel.leftAnchor.absolute = 10;
			titleLabel.fontStyle = FontStyle.BoldAndItalic;
			titleLabel.fontSize = 26;
			// Only rewards with a nonzero value get a row, always in this fixed order.
			if (this.m_VipQuest.GetRewardValue(AllianceQuest.Reward.Power) != 0)
			{
				this.AddRewardRow("power_s", ScriptLocalization.Power + ": " + Utils.FormatNumber((long)this.m_VipQuest.GetRewardValue(AllianceQuest.Reward.Power)) + " ");
			}
			if (this.m_VipQuest.GetRewardValue(AllianceQuest.Reward.Experience) != 0)
			{
				// If a booster named "lordXpBooster" is active, its BonusValue is a percentage of
				// the XP reward and is shown after it. For example, 1,000 XP with BonusValue 20
				// shows "+ 200"; fractions are truncated.
				Booster booster = (from x in Game.Instance.ActiveBoosts
				where x.BoosterName == "lordXpBooster"
				select x).FirstOrDefault<Booster>();
				int rewardValue = this.m_VipQuest.GetRewardValue(AllianceQuest.Reward.Experience);
				string bonusString = (booster == null) ? string.Empty : ("+ " + Utils.FormatNumber((long)((int)((float)((long)rewardValue * (long)booster.BonusValue) / 100f))));
				this.AddRewardRow("xp_s", ScriptLocalization.XPResource + ": " + Utils.FormatNumber((long)rewardValue) + " " + bonusString);
			}
			if (this.m_VipQuest.GetRewardValue(AllianceQuest.Reward.Food) != 0)
			{
				this.AddRewardRow("food_s", ScriptLocalization.FoodResource + ": " + Utils.FormatNumber((long)this.m_VipQuest.GetRewardValue(AllianceQuest.Reward.Food)) + " ");
			}
			if (this.m_VipQuest.GetRewardValue(AllianceQuest.Reward.Iron) != 0)
			{
				this.AddRewardRow("iron_s", ScriptLocalization.IronResource + ": " + Utils.FormatNumber((long)this.m_VipQuest.GetRewardValue(AllianceQuest.Reward.Iron)) + " ");
			}
			if (this.m_VipQuest.GetRewardValue(AllianceQuest.Reward.Loyalty) != 0)
			{
				this.AddRewardRow("localty_s", ScriptLocalization.Loyalty + ": " + Utils.FormatNumber((long)this.m_VipQuest.GetRewardValue(AllianceQuest.Reward.Loyalty)) + " ");
			}
			if (this.m_VipQuest.GetRewardValue(AllianceQuest.Reward.Silver) != 0)
			{
				this.AddRewardRow("silver_s", ScriptLocalization.SilverResource + ": " + Utils.FormatNumber((long)this.m_VipQuest.GetRewardValue(AllianceQuest.Reward.Silver)) + " ");
			}
			if (this.m_VipQuest.GetRewardValue(AllianceQuest.Reward.Stone) != 0)
			{
				this.AddRewardRow("stone_s", ScriptLocalization.StoneResource + ": " + Utils.FormatNumber((long)this.m_VipQuest.GetRewardValue(AllianceQuest.Reward.Stone)) + " ");
			}
			if (this.m_VipQuest.GetRewardValue(AllianceQuest.Reward.Wood) != 0)
			{
				this.AddRewardRow("wood_s", ScriptLocalization.WoodResource + ": " + Utils.FormatNumber((long)this.m_VipQuest.GetRewardValue(AllianceQuest.Reward.Wood)) + " ");
			}
			if (this.m_VipQuest.GetRewardValue(AllianceQuest.Reward.AlliancePoints) != 0)
			{
				this.AddRewardRow("alliance_points", ScriptLocalization.AlliancePoints + ": " + Utils.FormatNumber((long)this.m_VipQuest.GetRewardValue(AllianceQuest.Reward.AlliancePoints)) + " ");
			}
			UIWidget widget = base.GetComponent<UIWidget>();
			if (widget != null)
			{
				// Grows by one rowHeight per row plus one more. A header and three rewards make
				// four children, so the widget grows by 50 × 5 = 250.
				widget.height += this.rewardHeight * (this.rewardsGrid.transform.childCount + 1);
			}
		}
		// The flag flips after either branch, and the window then repositions all items for the
		// new height.
		this.extended = !this.extended;
		GameManager.Instance.uiWindows.vipQuests.GetComponent<UIVipQuests>().ResetPositions();
	}

	/// <summary>
	/// Each row is parented under the grid, sized to rewardHeight and anchored 20 units inside the
	/// grid on both sides. The grid is repositioned after every row is added.
	/// </summary>
	public GameObject AddRewardRow(string iconName, string text)
	{
		GameObject gameObject = NGUITools.AddChild(this.rewardsGrid.gameObject, this.rewardsItemPrefab);
		UIWidget widget = gameObject.GetComponent<UIWidget>();
		widget.height = this.rewardHeight;
		gameObject.transform.Find("Sprite").GetComponent<UISprite>().spriteName = iconName;
		gameObject.transform.Find("Label").GetComponent<UILabel>().text = text;
		widget.leftAnchor.target = this.rewardsGrid.transform;
		widget.leftAnchor.absolute = 20;
		widget.rightAnchor.target = this.rewardsGrid.transform;
		widget.rightAnchor.absolute = -20;
		widget.ResetAndUpdateAnchors();
		this.rewardsGrid.repositionNow = true;
		this.rewardsGrid.Reposition();
		return gameObject;
	}

	/// <summary>
	/// The result arrives in VipQuestStartResponse; nothing changes locally until that callback
	/// reports success.
	/// </summary>
	public void StartVipQuest()
	{
		GameManager.Instance.StartVipQuest(this.m_VipQuest, new Action<bool>(this.VipQuestStartResponse));
	}

	private void VipQuestStartResponse(bool ok)
	{
		if (ok)
		{
			// Marks the quest started before the window and quest lists refresh, so both refreshes
			// see the new status.
			this.m_VipQuest.QuestStatus = AllianceQuest.Status.Started;
			GameManager.Instance.uiWindows.vipQuests.gameObject.GetComponent<UIVipQuests>().UpdateVipQuests();
			GameManager.Instance.UpdateAllAvailableQuests();
		}
	}

	public void CollectVipQuest()
	{
		GameManager.Instance.CollectVipQuest(this.m_VipQuest, new Action<bool, AllianceQuest>(this.VipQuestCollectResponse));
	}

	public void VipQuestCollectResponse(bool ok, AllianceQuest quest)
	{
		if (ok)
		{
			// On success the quest is removed from GameManager's VIP quest list before
			// UpdateVipQuests runs; on failure nothing changes.
			GameManager.Instance.vipQuests.Remove(quest);
			GameManager.Instance.uiWindows.vipQuests.gameObject.GetComponent<UIVipQuests>().UpdateVipQuests();
		}
	}
}
