/*
 * Shows the upgrade overlay for one supply item: next-level requirements, owned progress, level
 * detail rows and an upgrade or speed-up button. ShowUpgradeOverlay stores the item, builds the
 * layout and detail rows, and opens the panel. While the overlay is enabled, CheckEquipmentState
 * reruns setUpLayout every 0.2 seconds and uses the current supplies upgrade timer to choose which
 * button is visible. An upgrade click either starts the supply upgrade through GameManager or, if
 * an equipment or supply upgrade is already running, offers to speed that timer up.
 */
using UnityEngine;
using I2.Loc;

public class UIUpgradeSuppliesOverlay : MonoBehaviour
{
    public UILabel title;
    public UISprite iconSprite;
    public UISprite iconBackgroundSprite;
    public UIProgressBar ownedProgressBar;
    public UILabel ownedLabel;
    public UIGrid itemsGrid;
    public GameObject detailPrefab;
    public UIScrollView scrollView;

    public UILabel timeLabel, levelLabel;

    public UIButton upgradeButton, speedUpButton;

    [Header("Requirements")]
    public UIWidget silverRequirement;
    public UILabel costLabel;
    public GameObject okSilverIndicator, notOkSilverIndicator;

    [Space(10)]
    public UIWidget itemsRequirement;
    public UILabel itemsRequirementLabel;
    public GameObject okItemsIndicator, notOkItemsIndicator;

    /// <summary>
    /// Read by every layout refresh, so ShowUpgradeOverlay has to set it.
    /// </summary>
    private SuppliesItemState currentItem;
    /// <summary>
    /// Result of the latest setUpLayout; CheckEquipmentState reuses it to enable the upgrade
    /// button.
    /// </summary>
    private bool upgradable;
    /// <summary>
    /// Created the first time silver is short and reused afterwards, so the collider and button
    /// components are added only once.
    /// </summary>
    private UIButton silverRequirementButton;

    void OnEnable()
    {
        // Polls every 0.2 seconds while enabled, so costs, owned resources and timer state stay
        // current; OnDisable cancels the polling.
        InvokeRepeating("CheckEquipmentState", 0f, 0.2f);
    }

    void OnDisable()
    {
        CancelInvoke("CheckEquipmentState");
    }

    public void ShowUpgradeOverlay(SuppliesItemState itemState)
    {
        currentItem = itemState;

        setUpLayout();
        setUpDetails();

        UIWindow.Show(GetComponent<UIPanel>(), false);
    }

    private void setUpLayout()
    {
        UpgradeHeroSuppliesTimer equipmentTimer = Game.Instance.UpgradeSuppliesTimer;

        // Only the item whose id matches the running supplies timer counts as upgrading, and its
        // progress and requirement widgets are hidden.
        bool isInUpgrade = equipmentTimer != null && currentItem.SuppliesId == equipmentTimer.SuppliesId;

        NGUITools.SetActive(ownedProgressBar.gameObject, !isInUpgrade);
        NGUITools.SetActive(silverRequirement.gameObject, !isInUpgrade);
        NGUITools.SetActive(itemsRequirement.gameObject, !isInUpgrade);

        SuppliesItemDefinition currentDefinition = currentItem.GetItemDefinition();
        // Levels[CurrentLevel] holds the data for the level after the current one, clamped to the
        // last entry. With five levels, level 2 reads index 2 and level 5 reads index 4.
        SuppliesLevel nextLevel = currentDefinition.Levels[Mathf.Min(currentItem.CurrentLevel, currentDefinition.Levels.Length - 1)];

        // At MaxLevel the required item count is zero, which makes hasEnoughItems true.
        int itemsNeeded = currentDefinition.MaxLevel > currentItem.CurrentLevel ?
            currentDefinition.Levels[currentItem.CurrentLevel].QuantityRequired : 0;

        // Silver must strictly exceed the cost: owning exactly 500 for a cost of 500 counts as not
        // enough.
        bool hasEnoughSilver = Game.Instance.getResource(ResourcesTypes.SILVER).Amount > (ulong)nextLevel.SilverCost;
        bool hasEnoughItems = currentItem.ItemsOwned >= itemsNeeded || itemsNeeded <= 0;

        upgradable = hasEnoughItems && hasEnoughSilver && currentDefinition.MaxLevel > currentItem.CurrentLevel;

        // When CurrentLevel equals Levels.Length, the item is at its last level, so time and
        // requirements are hidden.
        if (currentItem.CurrentLevel != currentDefinition.Levels.Length)
        {
            NGUITools.SetActive(timeLabel.gameObject, true);
            NGUITools.SetActive(silverRequirement.gameObject, !isInUpgrade);
            NGUITools.SetActive(itemsRequirement.gameObject, !isInUpgrade);

            timeLabel.text = string.Format ("{0}\n{1}", ScriptLocalization.RealTime, Utils.FormatTime (nextLevel.UpgradeTime));

            // NGUI colour tags show a met requirement in a light colour and a missing one in red.
            costLabel.text = (hasEnoughSilver ? "[FFFAE2FF]" : "[DF3232FF]") + Utils.FormatNumberKilo(
                                 nextLevel.SilverCost);
            itemsRequirementLabel.text = (hasEnoughItems ? "[FFFAE2FF]" : "[DF3232FF]") + Utils.FormatNumber(
                                             itemsNeeded);
        }
        else
        {
            NGUITools.SetActive(timeLabel.gameObject, false);
            NGUITools.SetActive(silverRequirement.gameObject, false);
            NGUITools.SetActive(itemsRequirement.gameObject, false);
        }

        if (!hasEnoughSilver)
        {
            // Passes the shortfall as cost minus owned silver. For example, a cost of 1200 with
            // 900 owned asks for 300 of resource type 5.
            AddButtonForNotEnoughResources(silverRequirement.gameObject, 5, (int)(nextLevel.SilverCost - (long)Game.Instance.getResource(ResourcesTypes.SILVER).Amount));
        }
        else if (silverRequirementButton != null)
        {
            // With enough silver the click handler is removed, so the added button does nothing.
            silverRequirementButton.onClick.Clear();
        }

        NGUITools.SetActive(okItemsIndicator, hasEnoughItems);
        NGUITools.SetActive(notOkItemsIndicator, !hasEnoughItems);
        NGUITools.SetActive(okSilverIndicator, hasEnoughSilver);
        NGUITools.SetActive(notOkSilverIndicator, !hasEnoughSilver);

        // With 3 items owned and 6 required, the label reads "3 / 6" and the bar shows 0.5. With
        // no requirement, the label shows only the count and the bar is full.
        int itemQuantityForUpgrade = currentDefinition.GetRequiredQuantity(currentItem.CurrentLevel);

        ownedLabel.text = currentItem.ItemsOwned + (itemQuantityForUpgrade > 0 ? " / " + itemQuantityForUpgrade : string.Empty);
        ownedProgressBar.value = itemQuantityForUpgrade > 0 ?
            ((float)currentItem.ItemsOwned / (float)itemQuantityForUpgrade) : 1f;

        upgradeButton.isEnabled = upgradable;

        levelLabel.text = (ScriptLocalization.Level + " " + currentItem.CurrentLevel).ToUpper();
    }

    private void setUpDetails()
    {
        SuppliesItemDefinition definition = currentItem.GetItemDefinition();

        SuppliesLevel nextLevel = definition.Levels [Mathf.Min (currentItem.CurrentLevel, definition.Levels.Length - 1)];

        // Detail rows compare Levels[CurrentLevel - 1] with the next level, so CurrentLevel must
        // be at least 1 here.
        UIHeroSuppliesListing.SetUpDetails (itemsGrid, detailPrefab, definition, definition.Levels [currentItem.CurrentLevel - 1], nextLevel, 40);

        // The localization key is built from the supply id; for example, id 7 looks up
        // "SupplyItem7".
        title.text = ScriptLocalization.Get (string.Format("SupplyItem{0}", definition.SuppliesId));

        iconSprite.spriteName = UIHeroSupplies.GetIconSupplySprite (definition.SuppliesId);
    }

    public void AddButtonForNotEnoughResources(GameObject go, int resourceType, int quantityNeeded)
    {
        // The widget gets a collider, drag-scroll support and a UIButton, so it can be clicked and
        // still scrolls its view.
        UIWidget widget = go.GetComponent<UIWidget>();
        if (widget != null)
        {
            if(silverRequirementButton == null)
            {
                widget.gameObject.AddComponent<UnityEngine.BoxCollider>();
                widget.gameObject.AddComponent<UIDragScrollView>();
                silverRequirementButton = widget.gameObject.AddComponent<UIButton>();
            }
            // Resizes the collider to the widget on every call.
            NGUITools.UpdateWidgetCollider(go);
            // Binds the handler by name with both parameters filled in. EventDelegate.Set replaces
            // any earlier handler, so repeated layout passes do not stack clicks.
            EventDelegate ed = new EventDelegate(this, "ShowResourcesWindowForNotEnoughResources");
            ed.parameters[0].value = resourceType;
            ed.parameters[1].value = quantityNeeded;
            EventDelegate.Set(silverRequirementButton.onClick, ed);
        }
    }

    public void ShowResourcesWindowForNotEnoughResources(int resourceType, int neededQuantity)
    {
        UIResourcesItemsAmount window = GameManager.Instance.uiWindows.resourcesItemsQuantity.gameObject.GetComponent<UIResourcesItemsAmount>();
        window.selectedResource = resourceType;
        window.selectedQuantity = (uint)neededQuantity;
        UIWindow.Show(GameManager.Instance.uiWindows.resourcesItemsQuantity, true);
    }

    public void OnUpgradeClick()
    {
        SuppliesItemDefinition definition = currentItem.GetItemDefinition ();

        // The target level is capped at the number of defined levels.
        int upgradeToLevel = Mathf.Min (currentItem.CurrentLevel + 1, definition.Levels.Length);

        // While either kind of upgrade is running, confirming offers a speed-up for the supplies
        // timer first, then the equipment timer, and otherwise just closes the modal.
        if(GameManager.isEquipmentUpgradeInProgress || GameManager.isSupplyUpgradeInProgress)
        {
            GameManager.Instance.uiModals.generalModalWithConfirmation.SetValues(
                () =>
            {
                if (Game.Instance.UpgradeSuppliesTimer != null)
                {
                    UISpeedUpItems.timerPressed = Game.Instance.UpgradeSuppliesTimer;
                    UIWindow.ShowClean(GameManager.Instance.uiWindows.speedUpItems, true);
                }
                else
                {
                    if (Game.Instance.UpgradeEquipmentTimer != null)
                    {
                        UISpeedUpItems.timerPressed = Game.Instance.UpgradeEquipmentTimer;
                        UIWindow.ShowClean(GameManager.Instance.uiWindows.speedUpItems, true);
                    }
                    else
                    {
                        GameManager.Instance.uiModals.generalModalWithConfirmation.CloseModal();
                    }
                }

            },
            GameManager.Instance.uiModals.generalModalWithConfirmation.CloseModal,
            ScriptLocalization.EquipmentUpgradeInProgressPopupTitle,
            ScriptLocalization.EquipmentUpgradeInProgressPopupDescription,
            false);

            GameManager.Instance.uiModals.generalModalWithConfirmation.CustomizeForSpeedUp();
            UIModal.Instance.Show(GameManager.Instance.uiModals.generalModalWithConfirmation.gameObject, 0f, true);
        }
        else
        {
            // Starts the upgrade, reloads the supplies window, then closes the window stack
            // through ShowClean with null.
            GameManager.Instance.UpgradeSupply(currentItem.SuppliesId, upgradeToLevel);

            GameManager.Instance.uiScripts.uiHeroSuppliesWindow.ReloadWindow();
            UIWindow.ShowClean(null, true);
        }
    }

    public void OnSpeedUpClick()
    {
        UISpeedUpItems.timerPressed = Game.Instance.UpgradeSuppliesTimer;
        UIWindow.ShowClean(GameManager.Instance.uiWindows.speedUpItems, true);
    }

    private void CheckEquipmentState()
    {
        setUpLayout ();

        if (Game.Instance.UpgradeSuppliesTimer == null)
        {
            NGUITools.SetActive(upgradeButton.gameObject, true);
            NGUITools.SetActive(speedUpButton.gameObject, false);

            upgradeButton.isEnabled = upgradable;

            return;
        }

        UpgradeHeroSuppliesTimer equipmentTimer = Game.Instance.UpgradeSuppliesTimer;
        // Only the item that is currently upgrading swaps its upgrade button for speed-up; other
        // items keep the upgrade button.
        if (currentItem.SuppliesId == equipmentTimer.SuppliesId)
        {
            NGUITools.SetActive(upgradeButton.gameObject, false);
            // Speed-up stays hidden when the player is in an alliance, help has not been requested
            // and this item is the upgrading one.
            if (!equipmentTimer.isHelpRequested() && Game.Instance.User.IsInAlliance && currentItem == Game.Instance.HeroCurrentSupplies.UpgradingItem)
            {
                NGUITools.SetActive(speedUpButton.gameObject, false);
            }
            else
            {
                NGUITools.SetActive(speedUpButton.gameObject, true);
            }
        }
        else
        {
            NGUITools.SetActive(upgradeButton.gameObject, true);
            NGUITools.SetActive(speedUpButton.gameObject, false);
        }

        // Applied after the branches so the button's enabled state follows the latest layout pass
        // even while it is hidden.
        upgradeButton.isEnabled = upgradable;
    }
}
