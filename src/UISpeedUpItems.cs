/*
 * Speed-up window for the timer held in the static timerPressed, which must be set before the
 * window is enabled. On enable it shows the running timer, may add a persistent free-speed-up row
 * (building upgrades only) and a video-ad row, then rebuilds the grid at frame end with speed-up
 * items filtered to march or non-march kinds. Item rows receive timerPressed, so using them
 * targets that timer. Each queue tick refreshes the free row's countdown and the video row;
 * disabling clears rows, drops the special-row references and unhooks the tick handler.
 */
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public class UISpeedUpItems : UIScrollableUIItemsList
{
	public GameObject freeSpeedUpitemPrefab;

	public GameObject videoItemPrefab;

	public GameObject timeDisplayHolder;

	public UIQueueTimer timerDisplay;

	/// <summary>
	/// Static so the opener can set it before enabling; every step here reads it, and it is handed
	/// to each item row.
	/// </summary>
	public static QueueTimer timerPressed;

	private GameObject goFreeSpeedUp;

	private UIWidget goFreeSpeedUpWidget;

	private UIButton freeSpeedUpButton;

	private UIItem goFreeSpeedUpItem;

	private GameObject goVideo;

	private UIVideoAdItem goVideoItem;

	private UIButton videoUpButton;

	/// <summary>
	/// These names mark the special rows so ClearWindow can tell them apart from item rows.
	/// </summary>
	private const string freeSpeedUpItemName = "_item_free_speed_up";

	private const string videoItemName = "_item_video";

	private void Awake()
	{
		// Item prefabs are taken from the resources window so both lists build the same kind of
		// row.
		base.grid = GetComponentInChildren<UIGrid>();
		if (base.scrollView == null)
		{
			base.scrollView = GetComponent<UIScrollView>();
		}
		base.myItemPrefab = GameManager.Instance.uiWindows.resourcesItems.GetComponent<UIResourcesItems>().myItemPrefab;
		base.storeItemPrefab = GameManager.Instance.uiWindows.resourcesItems.GetComponent<UIResourcesItems>().storeItemPrefab;
	}

	private void OnEnable()
	{
		if (timerPressed != null)
		{
			CheckActiveTimers();
		}
		// The video row is offered only for these timer kinds; march timers and a null
		// timerPressed get none.
		if (VideoAdHandler.CanShowVideoAd() && (timerPressed is UpgradeBuildingTimer || timerPressed is UpgradeHeroEquipmentTimer || timerPressed is UpgradeHeroSuppliesTimer || timerPressed is TrainTroopsTimer || timerPressed is ResearchTimer || timerPressed is DailyQuestTimer || timerPressed is AllianceQuestTimer || timerPressed is VipQuestTimer || timerPressed is HealTroopsTimer))
		{
			addVideoItem();
		}
		RefreshView();
		timerDisplay.QueueTick += OnQueueTick;
		base.scrollView.ResetPosition();
		base.scrollView.SetDragAmount(0f, 0f, updateScrollbars: true);
	}

	private void OnDisable()
	{
		// References are dropped before ClearWindow, so its keep-rules stop protecting the special
		// rows and they are destroyed too; the next enable recreates them.
		goFreeSpeedUp = null;
		goVideo = null;
		ClearWindow();
		timerDisplay.DisplayTimer(null);
		timerDisplay.QueueTick -= OnQueueTick;
	}

	public override IEnumerator IRefreshView()
	{
		yield return new WaitForEndOfFrame();
		List<Item> receivedItemsList = new List<Item>();
		bool marchSpeedUps = false;
		// Any other timer type, or null, leaves the list empty, so no item rows are shown.
		if (timerPressed is TrainTroopsTimer || timerPressed is UpgradeBuildingTimer || timerPressed is UpgradeHeroEquipmentTimer || timerPressed is UpgradeHeroSuppliesTimer || timerPressed is ResearchTimer || timerPressed is DailyQuestTimer || timerPressed is HealTroopsTimer || timerPressed is AllianceQuestTimer || timerPressed is VipQuestTimer || timerPressed is MarchTimer)
		{
			receivedItemsList = Game.Instance.Items.GetMyAndStoreItems(ItemsHandler.ItemCategory.Speedup);
		}
		if (timerPressed is MarchTimer)
		{
			marchSpeedUps = true;
		}
		// March timers keep only march speed-ups; every other timer drops them.
		if (!marchSpeedUps)
		{
			receivedItemsList.RemoveAll((Item x) => x is ItemMarchSpeedUp);
		}
		else
		{
			receivedItemsList.RemoveAll((Item x) => !(x is ItemMarchSpeedUp));
		}
		// Ascending by quantity, e.g. quantities 5, 0, 2 display as 0, 2, 5.
		receivedItemsList.Sort((Item x, Item y) => x.Quantity.CompareTo(y.Quantity));
		DisplayContent(receivedItemsList, false);
	}

	public override Vector3 ClearWindow()
	{
		// Returns the panel position from before clearing, or the origin when there is no panel.
		Vector3 vector = ((!(base.scrollView.panel == null)) ? base.scrollView.panel.transform.localPosition : new Vector3(0f, 0f, 0f));
		// Children are copied into a list before any are destroyed.
		foreach (Transform item in grid.transform.Cast<Transform>().ToList())
		{
			// Keeps the free-speed-up row while its reference is set, and the video row while it
			// is referenced and ads can still be shown; every other child is destroyed.
			if ((!(goFreeSpeedUp != null) || !(item.name == "_item_free_speed_up")) && (!(goVideo != null) || !(item.name == "_item_video") || !VideoAdHandler.CanShowVideoAd()))
			{
				NGUITools.Destroy(item.gameObject);
			}
		}
		return vector;
	}

	protected override List<KeyValuePair<string, UIItem>> GetAddedObjects()
	{
		// Rows are keyed by the item Id as a string; rows without an Item, such as the special
		// rows, are skipped.
		return (from x in grid.gameObject.GetComponentsInChildren<UIItem>()
			where x.Item != null
			select new KeyValuePair<string, UIItem>(x.Item.Id.ToString(), x)).ToList();
	}

	protected override void SetupAddedItem(GameObject go)
	{
		base.SetupAddedItem(go);
		// Binds the row to the pressed timer so using the item acts on it.
		go.GetComponent<UIItem>().Timer = timerPressed;
	}

	protected override void SetMyItem(Item item, UIItem uiItem)
	{
		item.SetItemForDisplay(uiItem, true);
	}

	private void CheckActiveTimers()
	{
		// True when any queue is running or a march is out; this is not checked against
		// timerPressed's own type.
		bool flag = GameManager.isEquipmentUpgradeInProgress || GameManager.isSupplyUpgradeInProgress || Game.Instance.IsBuilding() || GameManager.isTrainingTroopsInProgress || GameManager.isResearchInProgress || GameManager.isDailyQuestInProgress || GameManager.isHealingTroopsInProgress || GameManager.isAllianceQuestInProgress || GameManager.isVipQuestInProgress || GameManager.Instance.PlayerMarchesInfo.Count > 0;
		UIWidget component = timeDisplayHolder.GetComponent<UIWidget>();
		if (flag)
		{
			// Shows the timer strip at height 84; otherwise it collapses to zero height and full
			// transparency.
			component.SetDimensions(component.width, 84);
			component.alpha = 1f;
			timerDisplay.DisplayTimer(timerPressed);
			NGUITools.SetActive(timeDisplayHolder.gameObject, state: true);
		}
		else
		{
			component.height = 0;
			component.alpha = 0f;
		}
		// The free row is added only once, and only for building-upgrade timers.
		if (!(goFreeSpeedUp == null) || !(timerPressed is UpgradeBuildingTimer))
		{
			return;
		}
		goFreeSpeedUp = NGUITools.AddChild(grid.gameObject, freeSpeedUpitemPrefab);
		goFreeSpeedUpWidget = goFreeSpeedUp.GetComponent<UIWidget>();
		goFreeSpeedUpItem = goFreeSpeedUp.GetComponent<UIItem>();
		freeSpeedUpButton = goFreeSpeedUp.GetComponentInChildren<UIButton>();
		if (freeSpeedUpButton != null)
		{
			EventDelegate.Add(freeSpeedUpButton.onClick, delegate
			{
				// Reads the static at click time, so it acts on whichever timer is current then.
				GameManager.Instance.UseFreeSpeedUp(timerPressed);
			});
		}
		// Stretches the row to the anchor object's width with no inset on either side.
		goFreeSpeedUpWidget.leftAnchor.target = GameManager.Instance.uiScripts.uiItems.anchorObject.transform;
		goFreeSpeedUpWidget.leftAnchor.absolute = 0;
		goFreeSpeedUpWidget.rightAnchor.target = GameManager.Instance.uiScripts.uiItems.anchorObject.transform;
		goFreeSpeedUpWidget.rightAnchor.absolute = 0;
		goFreeSpeedUpWidget.ResetAndUpdateAnchors();
		goFreeSpeedUp.name = "_item_free_speed_up";
	}

	private void addVideoItem()
	{
		// Adds the video row only once while its reference is held.
		if (!(goVideo != null))
		{
			goVideo = NGUITools.AddChild(grid.gameObject, videoItemPrefab);
			UIWidget component = goVideo.GetComponent<UIWidget>();
			goVideoItem = goVideo.GetComponent<UIVideoAdItem>();
			if (goVideoItem != null)
			{
				EventDelegate.Add(goVideoItem.normalButton.onClick, VideoAdsButtonClick);
				EventDelegate.Add(goVideoItem.freeButton.onClick, VideoAdsButtonClick);
			}
			component.leftAnchor.target = GameManager.Instance.uiScripts.uiItems.anchorObject.transform;
			component.leftAnchor.absolute = 0;
			component.rightAnchor.target = GameManager.Instance.uiScripts.uiItems.anchorObject.transform;
			component.rightAnchor.absolute = 0;
			component.ResetAndUpdateAnchors();
			goVideo.name = "_item_video";
		}
	}

	public void VideoAdsButtonClick()
	{
		VideoAdHandler.ShowSpeedUpVideoAd(timerPressed);
	}

	private void OnQueueTick(QueueTimer queueTimer)
	{
		if (queueTimer is UpgradeBuildingTimer && goFreeSpeedUpItem != null && freeSpeedUpButton != null)
		{
			// The free window in minutes is the VIP level's value while VIP is active, otherwise
			// 5. Example: 5 minutes and 420 s left gives 420 > 300, so the button stays disabled
			// and the label counts down the 120 s until the speed-up is free.
			uint num = (Game.Instance.VipState.IsActive ? Game.VIPLevels[Game.Instance.VipState.Level].FreeSpeedUp : 5u);
			if (queueTimer.TimeLeft > num * 60)
			{
				goFreeSpeedUpItem.description.text = I2.Loc.ScriptLocalization.FreeSpeedUpAvailableSpeedUpWindow + " [b]" + Utils.FormatTime(queueTimer.TimeLeft - num * 60) + "[/b]";
				freeSpeedUpButton.isEnabled = false;
			}
			else
			{
				goFreeSpeedUpItem.description.text = I2.Loc.ScriptLocalization.UseFREESpeedUpWindow;
				freeSpeedUpButton.isEnabled = true;
			}
		}
		if (goVideo != null)
		{
			// The flag is true when timerPressed has less time left than the game's video-ad
			// minimum; it uses timerPressed, not the ticking timer.
			goVideoItem.Set(queueTimer, timerPressed.TimeLeft < Game.Instance.VideoAdsMinTimer);
		}
	}
}
