/*
 * Uses and buys items, runs black market purchases and refreshes, requests and gives help, moves
 * the camera to map coordinates, keeps the caches of player marches and gatherings, and starts
 * recalls, teleports, rallies and marches. Many public entry points start a coroutine that awaits
 * a request on m_RequestManager, which fills a shared Response object, and then updates cached
 * game state from response.Message. Most of these coroutines treat Code 500 as failure, and most
 * wrap the request in BlockUI and UnBlockUI. Some methods subscribe view-refresh handlers to
 * UpdatePlayerItemsViews or QueuedUpdates before sending the request. Black market replies are
 * parsed into m_GameInstance.BlackMarketItem and BlackMarketRefreshesCount.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using SimpleJson;
using UnityEngine;

public partial class GameManager : MonoBehaviour
{
	/// <summary>
	/// Uses amount of an item through the server. isBuyAndUse is passed on to the request, so
	/// buy-and-use follows this same path. The refresh handler depends on the item category and on
	/// which window is open: speedups refresh the speed-up list, other items refresh the resources
	/// quantity window if it is active, and otherwise both the items window and the show-items
	/// window are refreshed.
	/// </summary>
	private IEnumerator IUseItem(Item item, uint amount, QueueTimer timer = null, bool isBuyAndUse = false, object info = null)
    {
		// Defers the work to the end of the current frame, so the calling frame finishes before
		// any state here changes.
		yield return new WaitForEndOfFrame();

        // refreshCycles is reset to 1 on every use and is raised to 2 below only for resource
        // packs.
        refreshCycles = 1;
		bool itemUsedSuccesfuly = false;

		if (item.ItemCategory == ItemsHandler.ItemCategory.Speedup)
		{
			UpdatePlayerItemsViews += uiWindows.speedUpItems.GetComponent<UISpeedUpItems>().RefreshView;
		}
		else if (uiWindows.resourcesItemsQuantity.gameObject.activeSelf)
		{
			UpdatePlayerItemsViews += uiWindows.resourcesItemsQuantity.gameObject.GetComponent<UIResourcesItems>().UpdateCurrentTab;
		}
		else
		{
			UpdatePlayerItemsViews += uiWindows.items.gameObject.GetComponent<UIItems>().ReloadCurrentTab;
			UpdatePlayerItemsViews += uiWindows.showItems.gameObject.GetComponent<UIShowItems>().RefreshView;
		}

		// A peace shield cannot be used while the player's own tile is in the forest. In that case
		// an error is shown and the coroutine exits before BlockUI and before any request, so
		// there is nothing to unblock.
		if (item is ItemBoost) {
			var itemBoost = item as ItemBoost;
			if (itemBoost.IsPeaceShield() && WarZone.IsTileInForest(new Vector2(Game.Instance.User.X, Game.Instance.User.Y))) {
				UINotification.Instance.Show(
					I2.Loc.ScriptLocalization.NoShieldInForestPopupTitle,
					I2.Loc.ScriptLocalization.NoShieldInForestPopupText,
					"error_icon"
				);
				yield break;
			}
		}
		
		if (item is ItemResourcePack) {
			refreshCycles = 2;
		}

		var response = new Response();
		BlockUI();
		// The request coroutine fills response, and yield return StartCoroutine waits for it to
		// finish before Code is read.
		yield return StartCoroutine(m_RequestManager.UseItem(response, item, amount, timer, isBuyAndUse, info));
		// Only code 500 counts as failure, and on failure only a name change shows an error toast.
		// Any other code takes the success branch.
		if (response.Code == 500)
		{
			if (item is ItemChangeName)
				UINotification.Instance.Show(
					I2.Loc.ScriptLocalization.ActionNotCompleted,
					I2.Loc.ScriptLocalization.PleaseTryAgainLater,
					"error_icon"
				);
		}
		else
		{
			itemUsedSuccesfuly = true;
            // Runs the item's own post-use handling with the server response, and only on success.
            item.AfterUseItem(item, amount, response);

			// A single use shows no confirmation. For amount 3, the message gets "3" and the item
			// title in place of its placeholders.
			if (amount > 1)
            	UINotification.Instance.Show(
                	I2.Loc.ScriptLocalization.ConfirmationGetItemTitle,
                    I2.Loc.ScriptLocalization.ItemsMultipleUseMessageConfirmation.Replace("{ITEM_AMOUNT}", amount.ToString()).Replace("{ITEM_NAME}", item.GetTitle()),
                    item.GetIconSpriteName()
            	);
		}

		// The name-change listener is called on both success and failure, and receives the success
		// flag.
		if (item is ItemChangeName && UpdateUserName != null)
			UpdateUserName(itemUsedSuccesfuly);

		UnBlockUI();
	}

	/// <summary>
	/// Starts the purchase and returns at once. The result reaches the player only through modals,
	/// notifications and the refreshed items view.
	/// </summary>
	public void BuyItem(Item item, uint amount)
	{
		StartCoroutine(IBuyItem(item, amount));
	}

	/// <summary>
	/// Logs a metrics event according to the item kind, then buys the item. Only the four listed
	/// kinds are logged, but every item kind is still bought.
	/// </summary>
	private IEnumerator IBuyItem(Item item, uint amount)
    {
		if (item is ItemSpeedUp)
		{
			MetricsManagerHandler.Log_ActionCityView(new string[] { "Items", "Bought Items", "Speed Ups", item.Quantity.ToString() });
		}
		else if (item is ItemResource)
		{
			MetricsManagerHandler.Log_ActionCityView(new string[] { "Items", "Bought Items", "Resources", ResourcesTypes.GetMapGatherResourceType((item as ItemResource).Type).ToString(), item.Quantity.ToString() });
		}
		else if (item is ItemResourcePack)
		{
			MetricsManagerHandler.Log_ActionCityView(new string[] { "Items", "Bought Items", "Resource Packs", item.Id });
		}
		else if (item is ItemTeleport)
		{
			MetricsManagerHandler.Log_ActionCityView(new string[] { "Items", "Bought Items", "Teleport", item.Id });
		}

		// Always subscribes the items window reload, whichever window is open, unlike IUseItem.
		UpdatePlayerItemsViews += uiWindows.items.gameObject.GetComponent<UIItems>().ReloadCurrentTab;

        var response = new Response();
        BlockUI(); 
		yield return StartCoroutine(m_RequestManager.PurchaseItem(response, item.Id, amount));
		if (response.Code == 500)
        {
            ShowGeneralModal(
				I2.Loc.ScriptLocalization.ActionNotCompleted,
                string.Empty,
				I2.Loc.ScriptLocalization.PleaseTryAgainLater,
				true
			);
		}
		else
        {
			// Analytics records the item with its GoldCost, a fixed quantity of 1 and the currency
			// GOLD.
			MetricsManager.Instance.googleAnalytics.LogItem(
				"Buy Item " + Game.Instance.User.Id,
                item.GetTitle(),
                item.Id,
                item.ItemCategory.ToString(),
                item.GoldCost,
				1,
				"GOLD"
			);

			if (amount > 1)
            	UINotification.Instance.Show(
                	I2.Loc.ScriptLocalization.ConfirmationGetItemTitle,
                    I2.Loc.ScriptLocalization.ItemsMultipleGetMessageConfirmation.Replace("{ITEM_AMOUNT}", amount.ToString()).Replace("{ITEM_NAME}", item.GetTitle()),
                    item.GetIconSpriteName()
            	);
		}
		UnBlockUI();
	}

	public void BuyBlackMarketItem(Item item, int price, string position)
	{
		StartCoroutine(IBuyBlackMarketItem(item, price, position));
	}

	/// <summary>
	/// Buys one black market item at price and position. On success the reply carries the new black
	/// market contents, which replace the cached list.
	/// </summary>
	private IEnumerator IBuyBlackMarketItem(Item item, int price, string position)
	{
		if (item is ItemSpeedUp)
		{
			MetricsManagerHandler.Log_ActionCityView(new string[] { "Items", "Bought Black Items", "Speed Ups", item.Quantity.ToString() });
		}
		else if (item is ItemResource)
		{
			MetricsManagerHandler.Log_ActionCityView(new string[] { "Items", "Bought Black Items", "Resources", ResourcesTypes.GetMapGatherResourceType((item as ItemResource).Type).ToString(), item.Quantity.ToString() });
		}
		else if (item is ItemResourcePack)
		{
			MetricsManagerHandler.Log_ActionCityView(new string[] { "Items", "Bought Black Items", "Resource Packs", item.Id });
		}
		else if (item is ItemTeleport)
		{
			MetricsManagerHandler.Log_ActionCityView(new string[] { "Items", "Bought Black Items", "Teleport", item.Id });
		}

		var response = new Response();
		BlockUI();
		Debug.LogError("parameters" + item.Id + " price " + price + " position " + position);
		// This request takes a numeric item id, so the string Id is converted to an int.
		yield return StartCoroutine(m_RequestManager.PurchaseBlackMarketItem(response, (ConvertJson.ToInt32(item.Id)), price, position));
		if (response.Code == 500)
		{
			ShowGeneralModal(
				I2.Loc.ScriptLocalization.ActionNotCompleted,
				string.Empty,
				I2.Loc.ScriptLocalization.PleaseTryAgainLater,
				true
			);
		}
		else
		{
			MetricsManager.Instance.googleAnalytics.LogItem(
				"Buy Black Market Item " + Game.Instance.User.Id,
				item.GetTitle(),
				item.Id,
				item.ItemCategory.ToString(),
				item.GoldCost,
				1,
				"GOLD"
			);

			object json;
			// The blackMarket node maps position names to item ids, plus a refreshes counter. The
			// cached list is replaced by an empty list before parsing, so any id that is not found
			// in the local black market catalogue drops out.
			if (response.Message.TryGetValue("blackMarket", out json))
			{
				m_GameInstance.BlackMarketItem = new List<Item>();

				List<Item> blackMarketItems = m_GameInstance.Items.GetBlackMarketItems();

				var itemPair = ((JSONNode)json).NodesWithKeys.GetEnumerator();
				Debug.LogError(Environment.NewLine + "[XXX] Black Market: " + json.ToString());
				while (itemPair.MoveNext())
				{
					// The refreshes key carries the remaining refresh count, not an item.
					if (itemPair.Current.Key == "refreshes")
					{
						m_GameInstance.BlackMarketRefreshesCount = ConvertJson.ToUInt32(itemPair.Current.Value);
					}
					else
					{
						// Items are matched by comparing id strings against GetBlackMarketItems.
						// The matching catalogue Item itself has its position set and is added, so
						// the catalogue entry and the cached entry are the same object.
						var tempItem = blackMarketItems.Find((x) => x.Id == ConvertJson.ToString(itemPair.Current.Value));
						if (tempItem != null)
						{
							// Every key other than refreshes must be a BlackMarketPosition name,
							// because Enum.Parse throws on any other key.
							tempItem.blackMarketPosition = (BlackMarketPosition)Enum.Parse(typeof(BlackMarketPosition), itemPair.Current.Key);
							m_GameInstance.BlackMarketItem.Add(tempItem);
						}

					}
				}

			}
		}
		// The black market view refreshes after both success and failure, so it shows whatever the
		// cache now holds.
		uiScripts.uiBlackMarket.OnItemListRefresh();
		UnBlockUI();
	}

	public void RefreshBlackMarketItem(int count, Action onComplete)
	{
		StartCoroutine(IRefreshBlackMarketItem(count, onComplete));
	}

	/// <summary>
	/// Asks the server for a refresh, passing count, and parses the reply the same way a purchase
	/// does. On failure the reply is only logged and the cache is left as it was. onComplete runs
	/// in both cases, before the UI is unblocked.
	/// </summary>
	private IEnumerator IRefreshBlackMarketItem(int count, Action onComplete)
	{
		var response = new Response();
		BlockUI();
		yield return StartCoroutine(m_RequestManager.RefreshBlackMarketItem(response, count));
		if (response.Code == 500)
		{
			Debug.LogError("Refresh Item not working " + (response.Message).ToString());
		}
		else
		{
			Debug.LogError("Refresh Item working  ");
			object json;
			if (response.Message.TryGetValue("blackMarket", out json))
			{
				m_GameInstance.BlackMarketItem = new List<Item>();

				List<Item> blackMarketItems = m_GameInstance.Items.GetBlackMarketItems();

				var itemPair = ((JSONNode)json).NodesWithKeys.GetEnumerator();
				Debug.LogError(Environment.NewLine + "[XXX] Black Market: " + json.ToString());
				while (itemPair.MoveNext())
				{
					if (itemPair.Current.Key == "refreshes")
					{
						m_GameInstance.BlackMarketRefreshesCount = ConvertJson.ToUInt32(itemPair.Current.Value);
					}
					else
					{
						var tempItem = blackMarketItems.Find((x) => x.Id == ConvertJson.ToString(itemPair.Current.Value));
						if (tempItem != null)
						{
							tempItem.blackMarketPosition = (BlackMarketPosition)Enum.Parse(typeof(BlackMarketPosition), itemPair.Current.Key);
							m_GameInstance.BlackMarketItem.Add(tempItem);
						}

					}
				}

			}
		}
		if (onComplete != null)
		{
			onComplete();
		}
		UnBlockUI();
	}

	public void RequestNewBlackMarketItem(bool inBackground, Action onComplete)
	{
		StartCoroutine(IRequestNewBlackMarketItem(inBackground, onComplete));
	}
	/// <summary>
	/// When inBackground is true, both BlockUI and UnBlockUI are skipped, so a background fetch
	/// never locks input. The two checks must stay paired.
	/// </summary>
	private IEnumerator IRequestNewBlackMarketItem(bool inBackground, Action onComplete)
	{
		var response = new Response();
		if (inBackground == false)
		{
			BlockUI();
		}
		yield return StartCoroutine(m_RequestManager.RequestNewBlackMarketItem(response));
		if (response.Code == 500)
		{ 
			Debug.LogError("Request new Item not working " + (response.Message).ToString());
		}
		else
		{
			Debug.LogError("Request new Item working  ");
			object json;
			if (response.Message.TryGetValue("blackMarket", out json))
			{
				m_GameInstance.BlackMarketItem = new List<Item>();

				List<Item> blackMarketItems = m_GameInstance.Items.GetBlackMarketItems();

				var itemPair = ((JSONNode)json).NodesWithKeys.GetEnumerator();
				Debug.LogError(Environment.NewLine + "[XXX] Black Market: " + json.ToString());
				while (itemPair.MoveNext())
				{
					if (itemPair.Current.Key == "refreshes")
					{
						m_GameInstance.BlackMarketRefreshesCount = ConvertJson.ToUInt32(itemPair.Current.Value);
					}
					else
					{
						var tempItem = blackMarketItems.Find((x) => x.Id == ConvertJson.ToString(itemPair.Current.Value));
						if (tempItem != null)
						{
							tempItem.blackMarketPosition = (BlackMarketPosition)Enum.Parse(typeof(BlackMarketPosition), itemPair.Current.Key);
							m_GameInstance.BlackMarketItem.Add(tempItem);
						}

					}
				}

			}
		}
		// onComplete runs whether the request failed or succeeded, and after any parsing.
		if (onComplete != null)
		{
			onComplete();
		}
		if (inBackground == false)
		{
			UnBlockUI();
		}
	}

    public void BuyAndUseItem(Item item, uint amount, QueueTimer timer = null, object info = null)
	{
		StartCoroutine(IBuyAndUseItem(item, amount, timer, info));
	}

	/// <summary>
	/// Buy-and-use goes through IUseItem with isBuyAndUse set to true, so it gets the same forest
	/// shield check, view refresh and notifications.
	/// </summary>
	private IEnumerator IBuyAndUseItem(Item item, uint amount, QueueTimer timer = null, object info = null)
	{
		yield return StartCoroutine(IUseItem(item, amount, timer, true, info));
	}

	public void BuyAndUseAmountItems(KeyValuePair<int, uint>[] useItems, KeyValuePair<int, uint>[] buyItems, int totalQuantity, string resourceName, string iconName)
	{
		StartCoroutine(IBuyAndUseAmountItems(useItems, buyItems, totalQuantity, resourceName, iconName));
	}

	/// <summary>
	/// Sends the use and buy pairs together in a single request. totalQuantity and resourceName
	/// only shape the success message, apart from the bookmark case.
	/// </summary>
	private IEnumerator IBuyAndUseAmountItems(KeyValuePair<int, uint>[] useItems, KeyValuePair<int, uint>[] buyItems, int totalQuantity, string resourceName, string iconName)
    {
        var response = new Response();
        // Queues a forced refresh of the building requirements window before the request.
        QueuedUpdates += uiWindows.buildingRequirements.GetComponent<UIBuildingRequirements>().ForceRefresh;
        BlockUI(); 
		yield return StartCoroutine(m_RequestManager.PurchaseUseResourceItems(response, useItems, buyItems));
		if (response.Code == 500)
		{
            ShowGeneralModal(
				I2.Loc.ScriptLocalization.ActionNotCompleted,
                string.Empty,
				I2.Loc.ScriptLocalization.PleaseTryAgainLater,
				true
			);
		}
		else
        {
			// Bookmark slots are recognised by their display name, and only then is the cached
			// capacity raised locally. For example, capacity 10 with totalQuantity 5 becomes 15.
			if (resourceName.Equals("Bookmark Slots"))
			{
				Game.Instance.BookmarksCapacity += (uint)totalQuantity;
			}

			UINotification.Instance.Show(
				I2.Loc.ScriptLocalization.ConfirmationGetItemTitle,
				I2.Loc.ScriptLocalization.ItemsResourcesAddedNotification.Replace("{TOTAL_RESOURCE}", totalQuantity.ToString()).Replace("{RESOURCE}", resourceName),
				iconName
			);
		}
		UnBlockUI();
	}

    /// <summary>
    /// Returns true only when every non-null research from index 1 upward has reached its MaxLevel.
    /// Index 0 is skipped, and an array of length 0 or 1 gives true.
    /// </summary>
    public bool ResearchesMaxLevelReached()
    {
        var allMaxedLevel = true;
        for (var i = 1; i < m_GameInstance.Researches.Length; ++i)
        {
            var research = m_GameInstance.Researches[i];
            if (research == null)
                continue;

            // A MaxLevel of 0 counts as not maxed. For example, level 5 of max 5 passes, while
            // level 4 of max 5 ends the loop with false.
            if (research.CurrentLevel < research.MaxLevel || research.MaxLevel == 0)
            {
                allMaxedLevel = false;
                break;
            }
        }
        return allMaxedLevel;
    }

    public void RequestHelp(QueueTimer timer)
	{
		StartCoroutine(StartRequestHelp(timer));
	}

	/// <summary>
	/// Requests help for the timer's type. On success, the returned helps_requested count is stored
	/// on the matching cached timer.
	/// </summary>
	private IEnumerator StartRequestHelp(QueueTimer timer)
	{
        BlockUI();

		var response = new Response();

		string timerType = string.Empty;
		timerType = timer.GetStringType();
        timer.Log();

        yield return StartCoroutine(m_RequestManager.RequestHelp(timerType, response));

		// Failures are only logged. Message may be null here, so it is checked before ToString is
		// called.
		if (response.Code == 500)
		{
			if (response.Message != null)
			{
				Debug.LogError("help error: " + (response.Message).ToString());
			}
			else
			{
				Debug.LogError("help error with no message");
			}
		}
		else
        {
			object aux;
			// The concrete timer type decides which cached timer gets the count, and building
			// timers are looked up by their Index. Timer types not listed here are ignored.
			if (response.Message.TryGetValue("helps_requested", out aux))
			{
				if (timer is UpgradeBuildingTimer)
				{
					Game.Instance.BuildingTimers[(int)((UpgradeBuildingTimer)timer).Index].HelpsRequested = ConvertJson.ToUInt16(aux);
				}
				else if (timer is UpgradeHeroEquipmentTimer)
				{
					Game.Instance.UpgradeEquipmentTimer.HelpsRequested = ConvertJson.ToUInt16(aux);
				}
				else if (timer is UpgradeHeroSuppliesTimer)
				{
					Game.Instance.UpgradeSuppliesTimer.HelpsRequested = ConvertJson.ToUInt16(aux);
				}
				else if (timer is ResearchTimer)
				{
					Game.Instance.ResearchTimer.HelpsRequested = ConvertJson.ToUInt16(aux);
				}
				else if (timer is HealTroopsTimer)
                {
                    Game.Instance.HealTimer.HelpsRequested = ConvertJson.ToUInt16(aux);
                }
			}
		}
		UnBlockUI();
	}

    /// <summary>
    /// Removes the player's own entries, those whose userId equals the user's Id, from users in
    /// place, then sends the rest. Matches are collected first and removed in a second pass,
    /// because removing during the foreach would change the collection being enumerated. Entries
    /// without a userId are kept.
    /// </summary>
    public void HelpUsers(JSONArray users)
    {
        // Remove the player's own entries from the list
        List<JSONNode> alreadyHasSelf = new List<JSONNode>();
        foreach(JSONNode user in users)
        {
            int userId = 0;
            object node;
            if (user.TryGetValue("userId", out node))
            {
                userId = ConvertJson.ToInt32(node);
                if (userId == Game.Instance.User.Id)
                    alreadyHasSelf.Add(user);
            }
        }
        foreach(var self in alreadyHasSelf)
        {
            users.Remove(self);
        }
        StartCoroutine(IHelpUsers(users));
    }

    /// <summary>
    /// The response is never read, and this request does not block the UI.
    /// </summary>
    private IEnumerator IHelpUsers(JSONArray users)
    {   
        var response = new Response();
        yield return StartCoroutine(m_RequestManager.HelpUsers(users, response));
    }

	public void CopyCoordinates(Vector2 coordinates)
	{
		// Converts the grid position into the chat coordinate string, puts it on the clipboard and
		// confirms with a toast.
		UniPasteBoard.SetClipBoardString(Game.Instance.Kingdoms.Get3DCoordinatesForChat(coordinates));
		UINotification.Instance.Show(
			I2.Loc.ScriptLocalization.CoordinatesCopiedConfirmationTitle,
			I2.Loc.ScriptLocalization.CoordinatesCopiedConfirmationText,
			"advisor_circle"
		);
	}

	public void GoToMapCoordinates(int displayX, int displayY, int displayK)
	{
		StartCoroutine(IGoToMapCoordinates(displayX, displayY, displayK));
	}

	/// <summary>
	/// From city view, switches to the kingdom view. From any other view, closes all windows. Then
	/// it waits frame by frame until the grid handler exists before centering the camera on the
	/// display coordinates.
	/// </summary>
	private IEnumerator IGoToMapCoordinates(int displayX, int displayY, int displayK)
	{
		yield return new WaitForEndOfFrame();
		if(inCityView)
		{
			// These flags are set before the switch, so they are already in place when the kingdom
			// view is enabled.
			CellSubscriptionManager.unsubscribeOnEnableOrDisable = true;
			KingdomGridHandler.refreshOnEnable = true;

			uiComponents.switchViewButton.GetComponent<UISwitchViewButton>().OpenKingdomView();
			yield return new WaitForEndOfFrame();
		}
		else
		{
			UIWindow.ShowClean(null, true);
			yield return new WaitForEndOfFrame();
		}
		// Polls once per frame with no timeout, for as long as the instance stays null.
		while(KingdomGridHandler.Instance == null)
		{
			yield return new WaitForEndOfFrame();
		}
		KingdomGridHandler.Instance.CenterGridPosition(displayX, displayY, displayK);
	}

	/// <summary>
	/// Builds the cache entry and the timer from the same JSON. An existing entry with the same
	/// gatheringId is removed first, which also zeroes its timer and refreshes the march menu, so
	/// the list keeps one entry per id. The new timer is set before the entry is added, then the
	/// active march views refresh and the march menu button is shown.
	/// </summary>
	public void AddPlayerGatheringInfo(object obj)
	{
        var json = (JSONNode)obj;
        var gatheringResource = new PlayerGatheringCacheResource(json);
		var res = m_PlayerGatheringsInfo.Find((x) => x.gatheringId == gatheringResource.gatheringId);
		if (res != null)
		{
			if (res.gatheringId == gatheringResource.gatheringId)
				RemovePlayerGatheringInfo(res.gatheringId);
		}
		
		SetGatheringTimer(new GatheringTimer(json), gatheringResource.gatheringId);

        m_PlayerGatheringsInfo.Add(gatheringResource);

		if (UpdateActiveMarchesViews != null)
            UpdateActiveMarchesViews();
		
		uiComponents.marchMenuButton.SetActive(true);
	}

	public void RemovePlayerGatheringInfo(ulong id)
	{
		// Removes every entry with this id. Matching gathering timers are set to TimeLeft 0 rather
		// than being removed from GatheringTimers.
		m_PlayerGatheringsInfo.RemoveAll(x => x.gatheringId == id);

		foreach (GatheringTimer timer in Game.Instance.GatheringTimers)
		{
			if (timer.GahteringId == id)
				timer.TimeLeft = 0;
		}

		if (UpdateMarchMenu != null)
			UpdateMarchMenu();
	}

	/// <summary>
	/// Unlike gatherings, the old entry is removed without a lookup. For an unknown id this only
	/// refreshes the march menu.
	/// </summary>
	public void AddPlayerMarchInfo(object obj)
	{
        var json = (JSONNode)obj;
        var m_Info = new PlayerMarchCacheResource((JSONNode)obj);

		RemovePlayerMarchInfo(m_Info.MarchID);

		SetMarchTimer(new MarchTimer(json), m_Info.MarchID);

		m_PlayerMarchesInfo.Add(m_Info);

		if (UpdateActiveMarchesViews != null)
			UpdateActiveMarchesViews();

		uiComponents.marchMenuButton.SetActive(true);
	}

	public void RemovePlayerMarchInfo(ulong id)
	{
		// Only the march cache changes here; march timers are left untouched.
		m_PlayerMarchesInfo.RemoveAll(x => x.MarchID == id);

		if (UpdateMarchMenu != null)
			UpdateMarchMenu();
	}

	/// <summary>
	/// Modals are hidden whether or not a recall item is given. A null item starts no request.
	/// </summary>
	public void StartMarchRecall(ItemMarchRecall itemMarchRecall, ulong marchId)
    {
		if (itemMarchRecall != null)
		{
            StartCoroutine(IStartMarchRecall(marchId, itemMarchRecall));
		}
		UIModal.Instance.HideAll();
		UnBlockUI();
	}

	private IEnumerator IStartMarchRecall(ulong marchId, ItemMarchRecall itemMarchRecall)
	{
		BlockUI();
		var response = new Response();
		yield return StartCoroutine(m_RequestManager.UseItemMarchRecall(response, itemMarchRecall, marchId));
        // Success only logs a metric; no cached march state changes here.
        if (response.Code != 500)
        {
            MetricsManagerHandler.Log_ActionCityView(new string[] { "March Recall", "March Recall Started"});

		}
		UnBlockUI();
	}

    /// <summary>
    /// Removes incoming attack and scout marches from the cache at once. A scheduled task then
    /// shows the shield toast, shows the incoming march button only if other incoming marches
    /// remain and a watchtower exists, and raises UpdateIncomingMarches.
    /// </summary>
    public void AddPieceShield(Item item)
	{
		// remove any attacks and scout markers
		Instance.PlayerIncomingMarches.RemoveAll(x => x.MarchType == March.Type.Attack || x.MarchType == March.Type.Scout);

		Instance.ScheduleTask(new Task(delegate ()
		{
            UINotification.Instance.Show(I2.Loc.ScriptLocalization.ShieldActivatedNotificationTitle, I2.Loc.ScriptLocalization.ShieldActivatedNotificationText, "peaceShield");

            if (Instance.PlayerIncomingMarches.Count > 0 && Game.Instance.hasWatchtowerBuilding)
			{
				NGUITools.SetActive(uiComponents.incomingMarchButton, true);
			}
            if (UpdateIncomingMarches != null)
                UpdateIncomingMarches();
        }));
	}

	/// <summary>
	/// The destination is the currently selected kingdom tile. A null item only hides the modals.
	/// </summary>
	public void StartTeleport(ItemTeleport itemTeleport)
	{
		if (itemTeleport != null)
		{
			StartCoroutine(IStartTeleport(activeKingdomTile.GetGridPosition(), itemTeleport));
		}
		UIModal.Instance.HideAll();
	}

	private IEnumerator IStartTeleport(Vector2 ToPosition, ItemTeleport itemTeleport)
	{
		BlockUI();
		// Kingdom id of the user's position before the request, compared afterwards to detect a
		// kingdom change.
		var realKingdomId = Game.Instance.Kingdoms.GetRealKingdomId(new Vector2(Game.Instance.User.X, Game.Instance.User.Y));
		bool shouldUnlockUI = true;
		
		// check if shield will be cancelled after teleport
		bool willCancelShieldAfterTeleport = false;
		// Teleporting into forest cancels an active peace shield. The flag comes from the
		// destination tile and is computed before the request, but it is applied to the cache only
		// on success.
		Booster bp = Game.Instance.ActiveBoosts.Find(x => x.IsPeaceShield());
		if (bp != null && bp.TimeLeft > 0)
		{
			willCancelShieldAfterTeleport = WarZone.IsTileInForest(ToPosition);
		}

		var response = new Response();
		yield return StartCoroutine(m_RequestManager.UseItemTeleport(response, itemTeleport.Id, ToPosition));
        if (response.Code != 500)
        {
			// remove potentially cancelled shield from Cache
			if (willCancelShieldAfterTeleport)
			{
				Game.Instance.ActiveBoosts.RemoveAll(x => x.IsPeaceShield());
			}

			KingdomGridHandler.Instance.CenterGridPosition(ToPosition);
            MetricsManagerHandler.Log_ActionCityView(new string[] { "Teleport", "Teleport Started"});

			// Both kingdom ids come from the user's position, read before and after the request,
			// so they differ only when that position changed in between.
			uint kingdomId = (uint)Game.Instance.Kingdoms.GetRealKingdomId(new Vector2(Game.Instance.User.X, Game.Instance.User.Y));
			if (realKingdomId != kingdomId)
			{
				List<Landmark> listOfKingdomLandmarks = new List<Landmark>();
				// On a kingdom change, the new kingdom's landmarks are copied into
				// Game.KingdomLandmarks by index.
				if (Game.Instance.Landmarks.TryGetValue(kingdomId, out listOfKingdomLandmarks))
				{
					for (int i = 0; i < listOfKingdomLandmarks.Count; i++)
					{
						Game.KingdomLandmarks[i] = listOfKingdomLandmarks[i];
					}
				}
			}

			if (KingdomGridHandler.Instance != null)
			{
				KingdomGridHandler.Instance.UpdateTileTintsAfterTeleport();
			}

			// The kingdom chat channel is rejoined only on a kingdom change, and only if kingdom
			// chat was joined.
			if (realKingdomId != kingdomId && Game.Instance.IsKingdomChatJoined)
			{
				Instance.JoinChannel("kingdomChannel");
			}

			// During a KvK event, landing outside both event kingdoms keeps the UI blocked and
			// hands off to WaitForTeleportToFinish instead of unblocking here.
			var evt = Game.Instance.GameEvents.FirstOrDefault(x => x.GameEventType == GameEvent.EventType.KVKEvent);
			if (evt != null)
			{
				bool insideKVKKingdomMap = kingdomId == (evt as KvKGameEvent).MyKingdom || kingdomId == (evt as KvKGameEvent).OtherKingdom;
				if (!insideKVKKingdomMap)
				{
					shouldUnlockUI = false;
					StartCoroutine(WaitForTeleportToFinish());
				}
			}
		}
		if (shouldUnlockUI)
		{
			UnBlockUI();
		}
	}

	/// <summary>
	/// Waits 3 seconds, then reinitialises the game; the UI stays blocked from the teleport
	/// meanwhile.
	/// </summary>
	private IEnumerator WaitForTeleportToFinish()
	{
		yield return new WaitForSeconds(3);
		Instance.InitGame(null, true);
	}

	/// <summary>
	/// Every overload opens the troop selector only while march slots remain, and shows a capacity
	/// modal otherwise. This one and the parameterless overload use type None with no target.
	/// </summary>
	public void ShowSelectMarchTroopsWindowUIButton()
	{
		if (MarchManager.Instance.NrOfAvailableMarchesLeft > 0)
		{
			uiScripts.uiSelectMarchTroops.ShowSelectMarchTroops(March.Type.None, default(Vector2), 0);
		}
		else
		{
			ShowGeneralModal(I2.Loc.ScriptLocalization.MaxMarchCapacityReached, string.Empty, I2.Loc.ScriptLocalization.Get("MaxMarchCapacityReachedDescription", true, 40), true);
		}
	}

	public void ShowSelectMarchTroopsWindow()
	{
		if (MarchManager.Instance.NrOfAvailableMarchesLeft > 0)
		{
			uiScripts.uiSelectMarchTroops.ShowSelectMarchTroops(March.Type.None, default(Vector2), 0);
		}
		else
		{
			ShowGeneralModal(I2.Loc.ScriptLocalization.MaxMarchCapacityReached, string.Empty, I2.Loc.ScriptLocalization.Get("MaxMarchCapacityReachedDescription", true, 40), true);
		}
	}

	/// <summary>
	/// Passes the march type, target and size limit through to the troop selector. The defaults are
	/// no target and 0.
	/// </summary>
	public void ShowSelectMarchTroopsWindow(March.Type marchType, Vector2 targetCoordinates = default(Vector2), uint maxTargetMarchSize = 0)
	{
		if (MarchManager.Instance.NrOfAvailableMarchesLeft > 0)
		{
			uiScripts.uiSelectMarchTroops.ShowSelectMarchTroops(marchType, targetCoordinates, maxTargetMarchSize);
		}
		else
		{
			ShowGeneralModal(I2.Loc.ScriptLocalization.MaxMarchCapacityReached, string.Empty, I2.Loc.ScriptLocalization.Get("MaxMarchCapacityReachedDescription", true, 40), true);
		}
	}

	/// <summary>
	/// Without enough silver, only a modal is shown. Otherwise ExecuteAfterHideAll is cleared, the
	/// scouting sound plays, and a Scout march starts toward the selected tile with zero duration
	/// and no troops.
	/// </summary>
	public void StartScout(bool areCostsMet)
	{
		if (areCostsMet)
		{
			Instance.ExecuteAfterHideAll = QueueAction.None;

			SoundManager.Instance.PlayScoutingSound();

			WorldTile tile = activeKingdomTile;
			StartMarch(tile.GetGridPosition(), March.Type.Scout, 0, new JSONClass(), false);
		}
		else
		{
			ShowGeneralModal(I2.Loc.ScriptLocalization.NotEnoughSilver, string.Empty, I2.Loc.ScriptLocalization.NotEnoughSilverDescription, true);
		}
	}

	public void StartGatheringRecall(ulong gatheringId)
	{
		StartCoroutine(IStartGatheringRecall(gatheringId));
	}

	private IEnumerator IStartGatheringRecall(ulong gatheringId)
	{
		BlockUI();
		var response = new Response();

		yield return StartCoroutine(m_RequestManager.StartGatheringRecall(gatheringId, response));

		UnBlockUI();
	}

	/// <summary>
	/// Scout, attack, reinforce and the three rally types drop any cached peace shield and close
	/// the modals. Other march types leave the shield in place.
	/// </summary>
	private void CheckForShield(March.Type type)
	{
		if (type == March.Type.Scout
		|| type == March.Type.Attack
		|| type == March.Type.Reinforce
		|| type == March.Type.RallyJoin
		|| type == March.Type.Rally
		|| type == March.Type.RallyStart)
		{
			Game.Instance.ActiveBoosts.RemoveAll(x => x.IsPeaceShield());
			UIModal.Instance.HideAll();
		}
	}

	/// <summary>
	/// Always drops the cached peace shield before sending the request. minutes is sent as a float,
	/// so 10 becomes 10.0, and useHero 1 is added only when the lord marches.
	/// </summary>
	public void StartRally(int minutes, Vector2 coordFinished, JSONClass troopsJson, bool lordInMarch = false)
	{
		// Remove Peace Shield
		Game.Instance.ActiveBoosts.RemoveAll(x => x.IsPeaceShield());
		UIModal.Instance.HideAll();

		var json = new JSONClass();
		json.Add("minutes", (float)minutes);
		json.Add("troops", troopsJson);
		json.Add("x", coordFinished.x);
		json.Add("y", coordFinished.y);
		if (lordInMarch)
		{
			json.Add("useHero", 1f);
		}

		StartCoroutine(IStartRally(json));
	}

	private IEnumerator IStartRally(JSONClass json)
	{
		BlockUI();

		var response = new Response();
		yield return StartCoroutine(m_RequestManager.StartRally(json, response));
		// Unlike most requests here, any code other than 200 counts as failure.
		if (response.Code != 200)
		{
			UINotification.Instance.Show(
				I2.Loc.ScriptLocalization.ActionNotCompleted,
				I2.Loc.ScriptLocalization.PleaseTryAgainLater,
				"error_icon"
			);
		}
		// Waits one more frame before unblocking.
		yield return null;

		UnBlockUI();
	}

	/// <summary>
	/// Builds the march request body. The enum type is sent as a float of its integer value, and
	/// onboarding marches are flagged with the string "true". The shield check runs first, so the
	/// cached shield is gone even if the request later fails.
	/// </summary>
	public void StartMarch(Vector2 coordFinished, March.Type type, float duration, JSONClass troopsJson, bool lordInMarch = false)
	{
		CheckForShield(type);

		var json = new JSONClass();
		json.Add("troops", troopsJson);
		json.Add("finishCoordinateX", coordFinished.x);
		json.Add("finishCoordinateY", coordFinished.y);
		json.Add("marchTime", duration);
		json.Add("type", (float)(int)type);
		if (lordInMarch)
		{
			json.Add("useHero", 1f);
		}

        if (isOnboardingActive)
        {
            json.Add("onboarding", (JSONNode)"true");
        }

		MetricsManagerHandler.Log_ActionKingdomView(new string[] { "Troop Selector", "March " + type.ToString() });
		StartCoroutine(IStartMarch(json, type));
	} 
}
