/*
 * Fills one supply row with its title, icon, level, a grid of bonus rows, and either a live
 * countdown row or original and real duration rows, then sets which buttons show. SetCategoryItem
 * fills the slot's category view, while SetItem fills one entry of the window's list of available
 * supplies. Both store the item and slot that the click handlers later pass on. While the row is
 * enabled, checkSupplyState polls every 0.2 s and swaps the upgrade, speed-up and help buttons to
 * match the global upgrade timer. A coroutine rewrites the timer row once per second and clears
 * expired supplies when it runs out.
 */
using UnityEngine;
using System.Collections;
using I2.Loc;
using System.Collections.Generic;
using System.Collections.Generic;
using SimpleJson;
using System.Linq;
using System.Linq;

public class UIHeroSuppliesListing : MonoBehaviour
{
	public UILabel titleLabel;
	public UISprite prefabBackground;
	public UISprite iconBackground;
	public UISprite iconSprite;
	public UIGrid detailsGrid;
	public GameObject detailItemPrefab;
	public UILabel levelLabel;
	public UIScrollView scrollView;
	public UISprite activeTimerInCategorySprite;

	public UIProgressBar ownedProgressBar;
	public UILabel ownedLabel;

	public GameObject equipButton;
	public GameObject removeButton;
	public GameObject categoryRemoveButton;
	public GameObject quickEquipButton;
	public GameObject detailsButton;

	[Space(10)]
	public Color defaultTint;
	public Color upgradableTint;
	public Color upgradeStatsTint;
	public Color equippedTint;

	[Header("Upgrade")]
	public GameObject upgradeParent;
	public UISprite upgradeIndicator;
	public UIButton upgradeButton;
	public UIButton speedUpButton;
	public UIButton helpButton;

	/// <summary>
	/// Slot passed on by the equip, remove and details handlers; it stays 1 unless a setup call
	/// gives another.
	/// </summary>
	private int slotId = 1;

	/// <summary>
	/// Set to the number of grid rows times the cell height, e.g. 4 rows of height 30 give 120.
	/// </summary>
	private float autoScrollOffset = 0f;
	private int itemsNumber;
	private float itemHeight;

	private SuppliesItemState currentItemState;

	/// <summary>
	/// Row whose right label the countdown rewrites; when it is non-null, OnEnable restarts the
	/// countdown.
	/// </summary>
	private UIDetailRow timerRow;
	/// <summary>
	/// -1 means no end time was passed in; SetItem stores one here so a re-enabled row counts to
	/// the same end, and handleTimerFinish resets it.
	/// </summary>
	private int finishAt = -1;
	/// <summary>
	/// NGUI colour tag put before timer text; each timer string closes it with [-].
	/// </summary>
	private readonly string activeTimerColorCode = "[FF0000FF]";
	private float originalTime;
	private float realTime;
	private SuppliesItemDefinition supplyDefinition;

	/// <summary>
	/// Coroutines are stopped in OnDisable, and the setup methods only start one while active, so a
	/// row filled while inactive gets its countdown here.
	/// </summary>
	private void OnEnable ()
	{
		if (timerRow != null) {
			StartCoroutine (updateTimerIEnum (activeTimerColorCode, finishAt));
		}

		// Starts at once; checkSupplyState cancels itself when no upgrade timer exists, and the
		// next OnEnable starts it again.
		InvokeRepeating ("checkSupplyState", 0f, 0.2f);
	}

	private void OnDisable ()
	{
		CancelInvoke ("checkSupplyState");
		// Stopping the countdown is fine because a restart works out the remaining time again from
		// the end time rather than the old counter.
		StopAllCoroutines ();
	}

	public void SetCategoryItem (SuppliesItemState _itemState, int _slotId = 1, JSONNode _detailsJson = null)
	{
		slotId = _slotId;
		currentItemState = _itemState;

		SuppliesItemDefinition itemDefinition = _itemState.GetItemDefinition ();
		// Indexes with CurrentLevel, one past the entry used for the bonus rows, clamped to the
		// last entry; e.g. 5 levels at level 5 reads index 4.
		SuppliesLevel currentLevel = itemDefinition.Levels [Mathf.Min (currentItemState.CurrentLevel, itemDefinition.Levels.Length - 1)];
		SuppliesLevel nextLevel = itemDefinition.Levels [_itemState.CurrentLevel - 1];
		// Items needed for the next level, or 0 at max level; e.g. MaxLevel 5 and level 3 read
		// Levels[3], level 5 gives 0.
		int quantityRequired = itemDefinition.MaxLevel > _itemState.CurrentLevel ? itemDefinition.Levels [_itemState.CurrentLevel].QuantityRequired : 0;

		// Needs enough items, a non-zero requirement so a max-level item never qualifies, and
		// strictly more silver than the cost.
		bool eligibleForUpgrade = currentItemState.ItemsOwned >= quantityRequired && quantityRequired > 0 && Game.Instance.getResource (ResourcesTypes.SILVER).Amount > (ulong)currentLevel.SilverCost;

		// An entry of this supply with a running end time and slot 0 lights the timer sprite on
		// the category row.
		SuppliesItemState upgradingItem = Game.Instance.HeroCurrentSupplies.CurrentSuppliesItems.Find (x => x.SuppliesId == _itemState.SuppliesId && x.FinishAt > 0 && x.SlotId == 0);
		NGUITools.SetActive (activeTimerInCategorySprite.gameObject, upgradingItem != null);

		levelLabel.text = string.Format ("{0} {1}", ScriptLocalization.Level, _itemState.CurrentLevel);

		titleLabel.text = I2.Loc.ScriptLocalization.Get (string.Format ("SupplyItem{0}", itemDefinition.SuppliesId));
		iconSprite.spriteName = UIHeroSupplies.GetIconSupplySprite (_itemState.SuppliesId);

		// Equipped in a different slot still gets the default tint.
		if (_itemState.IsEquipped && _itemState.SlotId == _slotId) {
			prefabBackground.color = equippedTint;
		} else {
			prefabBackground.color = defaultTint;
		}

		// SetUpDetails clears the grid first, so any timer or duration rows added below come after
		// the bonus rows; no next level is passed, so no gains are shown.
		SetUpDetails (detailsGrid, detailItemPrefab, itemDefinition, itemDefinition.Levels [_itemState.CurrentLevel - 1]);

		// Equipped items show a countdown to their own FinishAt and offer only the category remove
		// button.
		if (_itemState.IsEquipped) {
			timerRow = AddActiveTimer (detailsGrid, detailItemPrefab, activeTimerColorCode, ScriptLocalization.SuppliesActiveTime, _itemState);

			if (gameObject.activeInHierarchy) {
				StartCoroutine (updateTimerIEnum (activeTimerColorCode));
			}

		
			NGUITools.SetActive (ownedProgressBar.gameObject, false);

			NGUITools.SetActive (quickEquipButton, false);
			NGUITools.SetActive (detailsButton, false);
			NGUITools.SetActive (equipButton, false);
			NGUITools.SetActive (categoryRemoveButton, true);
		} else {
			// An unequipped item with an end time still counts down; otherwise its base and real
			// durations at CurrentLevel-1 are listed.
			if (_itemState.FinishAt > 0) {
				timerRow = AddActiveTimer (detailsGrid, detailItemPrefab, activeTimerColorCode, ScriptLocalization.SuppliesActiveTime, _itemState);
				if (gameObject.activeInHierarchy) {
					StartCoroutine (updateTimerIEnum (activeTimerColorCode));
				}
			} else {
				supplyDefinition = _itemState.GetItemDefinition ();

				originalTime = supplyDefinition.GetOriginalTimeForLevel(_itemState.CurrentLevel - 1);
				realTime = supplyDefinition.GetRealTimeForLevel(_itemState.CurrentLevel - 1);

				AddDuration (detailsGrid, detailItemPrefab, ScriptLocalization.OriginalTime, originalTime);
				AddDuration (detailsGrid, detailItemPrefab, ScriptLocalization.RealTime, realTime);
			}

			// Runs after the rows are added: it fills the owned count and progress bar and shows
			// the details and quick-equip buttons.
			SetCategoryItem (_itemState, itemDefinition);
		}

		NGUITools.SetActive (upgradeIndicator.gameObject, eligibleForUpgrade);
		// The upgrade panel is always hidden in the category view.
		NGUITools.SetActive (upgradeParent.gameObject, false);

		// Counted after every row is added, so timer or duration rows are included.
		itemsNumber = detailsGrid.GetChildList ().Count;
		itemHeight = detailsGrid.cellHeight;

		autoScrollOffset = itemsNumber * itemHeight;
	}

	/// <summary>
	/// Used by the window list. _finishAt is an end time taken from another item of the same level,
	/// and _isUpgrading marks the queued upgrade entry.
	/// </summary>
	public void SetItem (SuppliesItemState _itemState, int _slotId = 1, int _finishAt = -1, bool _isUpgrading = false, JSONNode _detailsJson = null)
	{
		slotId = _slotId;
		currentItemState = _itemState;
		
		SuppliesItemDefinition itemDefinition = _itemState.GetItemDefinition ();
		// Runs first so the equip, remove and upgrade state it sets can be overridden by the
		// _isUpgrading block below.
		SetSuppliesItem (_itemState, itemDefinition);
		iconSprite.spriteName = UIHeroSupplies.GetIconSupplySprite (_itemState.SuppliesId);
		levelLabel.text = string.Format ("{0} {1}", ScriptLocalization.Level, _itemState.CurrentLevel);

		titleLabel.text = ScriptLocalization.Get (string.Format ("SupplyItem{0}", itemDefinition.SuppliesId));

		SetUpDetails (detailsGrid, detailItemPrefab, itemDefinition, itemDefinition.Levels [_itemState.CurrentLevel - 1]);

		if (_itemState.IsEquipped) {
			timerRow = AddActiveTimer (detailsGrid, detailItemPrefab, activeTimerColorCode, ScriptLocalization.SuppliesActiveTime, _itemState);
			if (gameObject.activeInHierarchy) {
				StartCoroutine (updateTimerIEnum (activeTimerColorCode));
			}
		} else if (_itemState.FinishAt > 0 || _finishAt > 0) {
			// AddActiveTimer prefers _finishAt when it is positive, else the item's own FinishAt;
			// the coroutine gets the same value.
			timerRow = AddActiveTimer (detailsGrid, 
				detailItemPrefab, 
				activeTimerColorCode, 
				ScriptLocalization.SuppliesActiveTime, 
				_itemState, _finishAt);

			finishAt = _finishAt;

			if (gameObject.activeInHierarchy) {
				StartCoroutine (updateTimerIEnum (activeTimerColorCode, _finishAt));
			}
		} else {
			supplyDefinition = _itemState.GetItemDefinition ();

			originalTime = supplyDefinition.GetOriginalTimeForLevel(_itemState.CurrentLevel - 1);
			realTime = supplyDefinition.GetRealTimeForLevel(_itemState.CurrentLevel - 1);

			AddDuration (detailsGrid, detailItemPrefab, ScriptLocalization.OriginalTime, originalTime);
			AddDuration (detailsGrid, detailItemPrefab, ScriptLocalization.RealTime, realTime);
		}
		// This only sets the starting state: checkSupplyState re-toggles the upgrade and speed-up
		// buttons every 0.2 s from the global upgrade timer.
		if (_isUpgrading) {
			NGUITools.SetActive (equipButton.gameObject, false);
			NGUITools.SetActive (upgradeButton.gameObject, false);
			NGUITools.SetActive (speedUpButton.gameObject, true);

			prefabBackground.color = upgradableTint;
		}

		itemsNumber = detailsGrid.GetChildList ().Count;
		itemHeight = detailsGrid.cellHeight;

		autoScrollOffset = itemsNumber * itemHeight;
	
	}

	/// <summary>
	/// Category-view part of the setup: owned count and progress, plus the category button set.
	/// </summary>
	public void SetCategoryItem (SuppliesItemState _itemState, SuppliesItemDefinition _itemDefinition)
	{
		currentItemState = _itemState;

		SuppliesLevel currentLevel = _itemDefinition.Levels [Mathf.Min (currentItemState.CurrentLevel, _itemDefinition.Levels.Length - 1)];
		SuppliesLevel nextLevel = _itemDefinition.Levels [_itemState.CurrentLevel - 1];
		int quantityRequired = _itemDefinition.MaxLevel > _itemState.CurrentLevel ? _itemDefinition.Levels [_itemState.CurrentLevel].QuantityRequired : 0;

		bool eligibleForUpgrade = currentItemState.ItemsOwned >= quantityRequired && quantityRequired > 0 && Game.Instance.getResource (ResourcesTypes.SILVER).Amount > (ulong)currentLevel.SilverCost;

		// E.g. 3 owned and 5 required show "3 / 5" and a bar at 0.6; at max level it shows just
		// "3", and a zero requirement fills the bar.
		ownedLabel.text = _itemState.ItemsOwned + (_itemDefinition.MaxLevel > _itemState.CurrentLevel ? " / " + quantityRequired : string.Empty);
		ownedProgressBar.value = quantityRequired > 0 ? (float)_itemState.ItemsOwned / quantityRequired : 1f;

		NGUITools.SetActive (detailsButton, true);

		NGUITools.SetActive (quickEquipButton, true);

		NGUITools.SetActive (categoryRemoveButton, false);
		NGUITools.SetActive (ownedProgressBar.gameObject, true);
	}

	/// <summary>
	/// List-view part of the setup: equip or remove by IsEquipped, and the upgrade panel only below
	/// max level.
	/// </summary>
	public void SetSuppliesItem (SuppliesItemState _itemState, SuppliesItemDefinition _itemDefinition)
	{
		currentItemState = _itemState;
		
		SuppliesLevel currentLevel = _itemDefinition.Levels [Mathf.Min (currentItemState.CurrentLevel, _itemDefinition.Levels.Length - 1)];
		SuppliesLevel nextLevel = _itemDefinition.Levels [_itemState.CurrentLevel - 1];
		int quantityRequired = _itemDefinition.MaxLevel > _itemState.CurrentLevel ? _itemDefinition.Levels [_itemState.CurrentLevel].QuantityRequired : 0;
		
		bool eligibleForUpgrade = currentItemState.ItemsOwned >= quantityRequired && quantityRequired > 0 && Game.Instance.getResource (ResourcesTypes.SILVER).Amount > (ulong)currentLevel.SilverCost;
		
		ownedLabel.text = _itemState.ItemsOwned + (_itemDefinition.MaxLevel > _itemState.CurrentLevel ? " / " + quantityRequired : string.Empty);
		ownedProgressBar.value = quantityRequired > 0 ? (float)_itemState.ItemsOwned / quantityRequired : 1f;
		
		NGUITools.SetActive (equipButton, !_itemState.IsEquipped);
		NGUITools.SetActive (removeButton, _itemState.IsEquipped);
		NGUITools.SetActive (detailsButton, false);
		NGUITools.SetActive (upgradeIndicator.gameObject, eligibleForUpgrade);
		NGUITools.SetActive (ownedProgressBar.gameObject, true);
		NGUITools.SetActive (upgradeParent.gameObject, (_itemDefinition.MaxLevel > _itemState.CurrentLevel ));
	}

	/// <summary>
	/// Rebuilds the grid with one row per bonus of _currentLevel. When _nextLevel is given, its
	/// bonus list must have at least as many entries, matched by index, to give the gain per row.
	/// </summary>
	public static void SetUpDetails (UIGrid _parentGrid, GameObject _itemPrefab, SuppliesItemDefinition _itemDefinition, SuppliesLevel _currentLevel, SuppliesLevel _nextLevel = null, int _leftOffset = 0, int _rightOffset = 0)
	{
		Utils.ClearChildren(_parentGrid.transform);

		int i;

		bool includeNewValues = _nextLevel != null;

		for(i = 0; i < _currentLevel.BonusesList.Count; i++)
		{
			KeyValuePair<int, float> kvp = _currentLevel.BonusesList[i];
			// E.g. 10 now and 15 at the next level pass a gain of 5; without a next level the gain
			// is 0.
			AddDetailItem(_parentGrid, _itemPrefab, Bonuses.Names[kvp.Key], kvp.Value, includeNewValues ? _nextLevel.BonusesList[i].Value - kvp.Value : 0f, _leftOffset, _rightOffset);
		}
		
		_parentGrid.Reposition();
	}

	public static void AddDetailItem (UIGrid _parentGrid, GameObject _itemPrefab, string _title, float _bonus, float _addedBonus = 0f, int _leftOffset = 0, int _rightOffset = 0)
	{
		GameObject detailItemObj = NGUITools.AddChild (_parentGrid.gameObject, _itemPrefab);
		UIDetailRow detailsRow = detailItemObj.GetComponent<UIDetailRow> ();
		
		detailsRow.leftValue.text = _title;

		// A zero or negative gain shows only the base value.
		if(_addedBonus > 0f)
		{
			detailsRow.rightValues [0].text = string.Format("[c][110000FF] {0}% - [004E29FF]{1}%[/c]", _bonus, _addedBonus);
		}
		else
		{
			detailsRow.rightValues [0].text = string.Format("[c][110000FF] {0}%[/c]", _bonus);
		}
		
		// Stretches the row across the grid, inset by the given offsets.
		Utils.StretchWidget (detailItemObj.GetComponent<UIWidget> (), _parentGrid.transform, _leftOffset, _rightOffset);
	}

	/// <summary>
	/// Shows the base duration for the item's level (index CurrentLevel-1); each call repositions
	/// the grid.
	/// </summary>
	public static void AddDuration (UIGrid _parentGrid, GameObject _itemPrefab, string _title, SuppliesItemState _itemState)
	{
		GameObject detailItemObj = NGUITools.AddChild (_parentGrid.gameObject, _itemPrefab);
		UIDetailRow detailsRow = detailItemObj.GetComponent<UIDetailRow> ();
		
		var supplyDefinition = _itemState.GetItemDefinition ();
		detailsRow.leftValue.text = _title;
		detailsRow.rightValues [0].text = string.Format("{0}", Utils.FormatTime (supplyDefinition.GetOriginalTimeForLevel(_itemState.CurrentLevel - 1)));
		
		Utils.StretchWidget (detailItemObj.GetComponent<UIWidget> (), _parentGrid.transform);
		_parentGrid.Reposition ();
	}

	public static void AddDuration (UIGrid _parentGrid, GameObject _itemPrefab, string _title, float _time)
	{
		GameObject detailItemObj = NGUITools.AddChild (_parentGrid.gameObject, _itemPrefab);
		UIDetailRow detailsRow = detailItemObj.GetComponent<UIDetailRow> ();
		
		detailsRow.leftValue.text = _title;
		detailsRow.rightValues [0].text = string.Format("{0}", Utils.FormatTime (_time));
		
		Utils.StretchWidget (detailItemObj.GetComponent<UIWidget> (), _parentGrid.transform);
		_parentGrid.Reposition ();
	}

	/// <summary>
	/// Adds a coloured row showing the time left, from _finishAt when it is positive, else from the
	/// item's FinishAt. It returns the row so the countdown can rewrite it.
	/// </summary>
	public static UIDetailRow AddActiveTimer (UIGrid _parentGrid, GameObject _itemPrefab, string _colorCode, string _title, SuppliesItemState _itemState, int _finishAt = -1)
	{
		GameObject detailItemObj = NGUITools.AddChild (_parentGrid.gameObject, _itemPrefab);
		UIDetailRow detailsRow = detailItemObj.GetComponent<UIDetailRow> ();
		float remainingTime = 0f;
		if (_finishAt > 0) {
			remainingTime = Utils.GetRemainingTime (_finishAt);
		} else {
			remainingTime = Utils.GetRemainingTime (_itemState.FinishAt);
		}
		detailsRow.leftValue.text = string.Format("[c]{0} {1} [-] [/c]", _colorCode, _title);
		detailsRow.rightValues [0].text = string.Format("[c] {0} {1} [-] [/c]", _colorCode, Utils.FormatTime (remainingTime));
		
		Utils.StretchWidget (detailItemObj.GetComponent<UIWidget> (), _parentGrid.transform);
		_parentGrid.Reposition ();

		return detailsRow;
	}

	public void OnUpgradeClick()
	{
		GameManager.Instance.uiScripts.uiUpgradeSuppliesOverlay.ShowUpgradeOverlay(currentItemState);
	}

	public void OnSpeedUpClick()
	{
		// Speed-up only opens for the item that is being upgraded, with the global timer set as
		// the pressed timer first; other items open the upgrade overlay.
		if(currentItemState == Game.Instance.HeroCurrentSupplies.UpgradingItem)
		{
			UISpeedUpItems.timerPressed = Game.Instance.UpgradeSuppliesTimer;
			UIWindow.ShowClean(GameManager.Instance.uiWindows.speedUpItems, true);
		}
		else
		{
			GameManager.Instance.uiScripts.uiUpgradeSuppliesOverlay.ShowUpgradeOverlay(currentItemState);
		}
	}

	public void OnEquipClick()
	{
		// Same confirmation call as quick equip, with this row's item and slot.
		GameManager.Instance.uiScripts.uiEquipSuppliesConfirmation.ShowConfirmationForItem(currentItemState, slotId, true);
	}

	public void OnRemoveClick()
	{
		GameManager.Instance.UnequipSupply (currentItemState, slotId, true);
	}

	public void OnQuickEquipClick()
	{
		GameManager.Instance.uiScripts.uiEquipSuppliesConfirmation.ShowConfirmationForItem(currentItemState, slotId, true);
	}

	public void OnRequestHelp ()
	{
		// Help is only requested while an upgrade timer exists.
		if (Game.Instance.UpgradeSuppliesTimer != null) {
			GameManager.Instance.RequestHelp(Game.Instance.UpgradeSuppliesTimer);
		}
	}

	public void OnShowDetailsClick()
	{
		GameManager.Instance.uiScripts.uiHeroSuppliesWindow.ShowAvailableSupplies(currentItemState, slotId);
	}

	/// <summary>
	/// Clearing expired supplies lets the game drop the finished item; finishAt goes back to "none"
	/// so OnEnable won't count to it again.
	/// </summary>
	private void handleTimerFinish ()
	{
		finishAt = -1;
		Game.Instance.ClearExpiredSupplies ();
	}

	private IEnumerator updateTimerIEnum (string _colorCode, int _finishAt = -1)
	{
		
		//	avoid calling Utils.GetremainingTime at the end of the while loop since when the supplies expires
		//	the calculation gets wrong and it renders longer timer 

		float remainingTime = 0f;
		if (_finishAt > 0) {
			remainingTime = Utils.GetRemainingTime (_finishAt);
		} else {
			remainingTime = Utils.GetRemainingTime (currentItemState.FinishAt);
		}

		// Runs one second per tick, e.g. 2.5 s left takes three ticks before the value reaches
		// zero or below and the loop ends.
		while (remainingTime > 0f) {

			yield return Yielders.Get (1f);

			remainingTime--;
			timerRow.rightValues [0].text = string.Format("[c]{0} {1} [-][/c]", _colorCode, Utils.FormatTime (remainingTime));
			
		}

		handleTimerFinish ();
	}

	/// <summary>
	/// With no upgrade timer, polling stops and the plain upgrade button is restored. For the item
	/// being upgraded, help shows if it has not been asked for and the user is in an alliance, else
	/// speed-up shows.
	/// </summary>
	private void checkSupplyState ()
	{
		if (Game.Instance.UpgradeSuppliesTimer == null) {
			CancelInvoke ("checkSupplyState");
			NGUITools.SetActive (upgradeButton.gameObject, true);
			NGUITools.SetActive (speedUpButton.gameObject, false);
			NGUITools.SetActive (helpButton.gameObject, false);
		} else {
			UpgradeHeroSuppliesTimer timer = Game.Instance.UpgradeSuppliesTimer;
			// Needs both a matching supply id and the very object held as UpgradingItem.
			if (currentItemState.SuppliesId == timer.SuppliesId && currentItemState == Game.Instance.HeroCurrentSupplies.UpgradingItem) {
				NGUITools.SetActive (upgradeButton.gameObject, false);
				if (!timer.isHelpRequested () && Game.Instance.User.IsInAlliance) {
					NGUITools.SetActive (helpButton.gameObject, true);
					NGUITools.SetActive (speedUpButton.gameObject, false);
				} else {
					NGUITools.SetActive (speedUpButton.gameObject, true);
					NGUITools.SetActive (helpButton.gameObject, false);
				}
			} else {
				NGUITools.SetActive (upgradeButton.gameObject, true);
				NGUITools.SetActive (speedUpButton.gameObject, false);
				NGUITools.SetActive (helpButton.gameObject, false);
			}
		}
	}
}
