/*
 * Upgrade overlay for one equipment item. ShowUpgradeOverlay stores the item, fills the layout and
 * details, and shows the panel. While the overlay is enabled, CheckEquipmentState reruns
 * SetUpLayout every 0.2 s and switches between the upgrade and speed-up buttons according to the
 * global equipment upgrade timer. When silver is short, SetUpLayout turns the silver widget into a
 * button that opens the resources window with the missing amount. OnUpgradeClick either starts the
 * upgrade or, if any equipment or supply upgrade is already running, offers to speed that one up.
 */
using UnityEngine;
using System.Linq;
using I2.Loc;
using System;

public class UIUpgradeEquipmentOverlay : MonoBehaviour {
    public UILabel title;
    public UISprite iconSprite;
    public UISprite iconBackgroundSprite;
    public UIProgressBar ownedProgressBar;
    public UILabel ownedLabel;
    public UIGrid itemsGrid;
    public GameObject detailPrefab;
    public UIScrollView scrollView;
    public UILabel timeLabel;
    public UILabel levelLabel;
    public UIButton upgradeButton;
    public UIButton speedUpButton;
    [Header("Requirements")]
    public UIWidget silverRequirement;
    public UILabel costLabel;
    public GameObject okSilverIndicator;
    public GameObject notOkSilverIndicator;
    [Space(10)]
    public UIWidget itemsRequirement;
    public UILabel itemsRequirementLabel;
    public GameObject okItemsIndicator;
    public GameObject notOkItemsIndicator;

    /// <summary>
    /// This is read by every refresh, so ShowUpgradeOverlay assigns it before showing the panel.
    /// </summary>
    EquipmentItemState currentItem;
    /// <summary>
    /// Cached by SetUpLayout and read by CheckEquipmentState to enable the upgrade button.
    /// </summary>
    bool upgradable;
    /// <summary>
    /// Created lazily by AddButtonForNotEnoughResources and reused afterwards.
    /// </summary>
    UIButton silverRequirementButton;

    void OnEnable()
    {
        // The method is called by name, so renaming CheckEquipmentState silently stops the
        // refresh.
        InvokeRepeating("CheckEquipmentState", 0, .2f);
    }

    void OnDisable()
    {
        CancelInvoke("CheckEquipmentState");
    }

    public void ShowUpgradeOverlay(EquipmentItemState itemState)
    {
        currentItem = itemState;
        SetUpLayout();
        SetUpDetails();
        UIWindow.Show(GetComponent<UIPanel>());
    }

    private void SetUpLayout()
    {
        UpgradeHeroEquipmentTimer equipmentUpgradeTimer = Game.Instance.UpgradeEquipmentTimer;
        // While this item is being upgraded, the progress bar and both requirements are hidden.
        var isItemBeingUpgraded = equipmentUpgradeTimer != null && currentItem.EquipmentId == equipmentUpgradeTimer.EquipmentId;
        
        NGUITools.SetActive(ownedProgressBar.gameObject, !isItemBeingUpgraded);
        NGUITools.SetActive(silverRequirement.gameObject, !isItemBeingUpgraded);
        NGUITools.SetActive(itemsRequirement.gameObject, !isItemBeingUpgraded);

        EquipmentItemDefinition item = currentItem.GetItemDefinition();
        // The index is clamped to the last entry: with 5 entries and CurrentLevel 5, index 4 is
        // used, so a maxed item still reads a valid cost and time.
        EquipmentLevel currentLevelInfo = item.Levels[Mathf.Min(currentItem.CurrentLevel, item.Levels.Length - 1)];
        // This is the item count needed for the next level; at max level it is 0, which also
        // counts as having enough items.
        int requiredItmes = item.MaxLevel > currentItem.CurrentLevel ? item.Levels[currentItem.CurrentLevel].QuanityRequired : 0;
        bool hasEnoughSilver = Game.Instance.getResource(5).Amount >= (ulong)currentLevelInfo.SilverCost;
        bool hasEnoughItems = currentItem.ItemsOwned >= requiredItmes || requiredItmes <= 0;

        // Upgrading needs enough items, enough silver and a level below MaxLevel.
        upgradable = hasEnoughItems && hasEnoughSilver && item.MaxLevel > currentItem.CurrentLevel;

        // A level equal to the number of level entries is treated as fully upgraded, so the time
        // and requirements are hidden.
        if (currentItem.CurrentLevel != item.Levels.Length)
        {
            NGUITools.SetActive(timeLabel.gameObject, true);
            NGUITools.SetActive(silverRequirement.gameObject, !isItemBeingUpgraded);
            NGUITools.SetActive(itemsRequirement.gameObject, !isItemBeingUpgraded);
                
            timeLabel.text = "Real Time\n" + Utils.FormatTime(currentLevelInfo.UpgradeTime);
            // NGUI colour tags show cream when the requirement is met and red when it is short.
            costLabel.text = (hasEnoughSilver ? "[FFFAE2FF]" : "[DF3232FF]") + Utils.FormatNumberKilo(currentLevelInfo.SilverCost);
            itemsRequirementLabel.text = (hasEnoughItems ? "[FFFAE2FF]" : "[DF3232FF]") + Utils.FormatNumber(requiredItmes);
        }
        else
        {
            NGUITools.SetActive(timeLabel.gameObject, false);
            NGUITools.SetActive(silverRequirement.gameObject, false);
            NGUITools.SetActive(itemsRequirement.gameObject, false);
        }

        if (!hasEnoughSilver)
        {
            // The amount passed is the shortfall: a cost of 1500 with 1200 owned passes 300.
            AddButtonForNotEnoughResources(silverRequirement.gameObject, 5, (int)(currentLevelInfo.SilverCost - (long)Game.Instance.getResource(5).Amount));
        }
        else
        {
            // Clearing the handlers stops taps from opening the resources window; the collider and
            // button remain.
            if (silverRequirementButton != null)
                silverRequirementButton.onClick.Clear();
        }

        NGUITools.SetActive(okItemsIndicator, hasEnoughItems);
        NGUITools.SetActive(notOkItemsIndicator, !hasEnoughItems);
        NGUITools.SetActive(okSilverIndicator, hasEnoughSilver);
        NGUITools.SetActive(notOkSilverIndicator, !hasEnoughSilver);

        int requiredTotal = item.GetRequiredQuantity(currentItem.CurrentLevel);
        // For example, 7 owned of 10 required shows "7 / 10" with the bar at 0.7; a requirement of
        // 0 shows only the owned count and a full bar.
        ownedLabel.text = currentItem.ItemsOwned + (requiredTotal > 0 ? " / " + requiredTotal : string.Empty);
        ownedProgressBar.value = requiredTotal > 0 ? (float) currentItem.ItemsOwned / requiredTotal : 1;
        upgradeButton.isEnabled = upgradable;
        levelLabel.text = (ScriptLocalization.Level + " " + currentItem.CurrentLevel).ToUpper();
    }

    private void SetUpDetails()
    {
        EquipmentItemDefinition item = currentItem.GetItemDefinition();
        EquipmentLevel currentLevelInfo = item.Levels[Mathf.Min(currentItem.CurrentLevel, item.Levels.Length - 1)];

        // This needs CurrentLevel to be at least 1, since it reads Levels[CurrentLevel - 1] for
        // the present stats and compares them with currentLevelInfo.
        UIHeroEquipmentListing.SetUpDetails(itemsGrid, detailPrefab, item.Levels[currentItem.CurrentLevel - 1], currentLevelInfo, 40, 0);

        int itemGroupIdentifier = HeroEquipmentState.EquipmentGroups.FirstOrDefault(x => x.Value == item.ItemGroup).Key;
        // The localization key combines the item type with its group number.
        title.text = ScriptLocalization.Get("Equipment_" + item.ItemType + itemGroupIdentifier);
        iconBackgroundSprite.spriteName = UIHeroItems.GetIconBackgroundSprite(item);

        string iconName = HeroEquipmentState.EquipmentConfigurationSettings.First(x => x.Item_key == item.ItemType).Sprite_key;
        iconSprite.spriteName = UIHeroItems.GetIconEquipmentSprite(iconName, item);
    }

    public void AddButtonForNotEnoughResources(GameObject go, int resourceType, int quantityNeeded)
    {
        var wid = go.GetComponent<UIWidget>();
        
        if (wid != null)
        {
            // The collider, drag and button components are added only once; later calls reuse
            // them.
            if (silverRequirementButton == null)
            {
                wid.gameObject.AddComponent<BoxCollider>();
                wid.gameObject.AddComponent<UIDragScrollView>();
                silverRequirementButton = wid.gameObject.AddComponent<UIButton>();
            }

            NGUITools.UpdateWidgetCollider(go);

            // The handler is bound by name, with two parameters filled by position to match
            // ShowResourcesWindowForNotEnoughResources(int, int). EventDelegate.Set replaces
            // earlier handlers, so repeated refreshes do not stack them.
            EventDelegate clickResource = new EventDelegate(this, "ShowResourcesWindowForNotEnoughResources");
            clickResource.parameters[0].value = resourceType;
            clickResource.parameters[1].value = quantityNeeded;

            EventDelegate.Set(silverRequirementButton.onClick, clickResource);
        }
    }

    public void ShowResourcesWindowForNotEnoughResources(int resourceType, int neededQuantity)
    {
        var item = GameManager.Instance.uiWindows.resourcesItemsQuantity.gameObject.GetComponent<UIResourcesItemsAmount>();
        item.selectedResource = resourceType;
        // neededQuantity is cast to uint for the resources window's selected amount.
        item.selectedQuantity = (uint)neededQuantity;

        UIWindow.Show(GameManager.Instance.uiWindows.resourcesItemsQuantity, true);
    }

    public void OnUpgradeClick()
    {
        // Only one equipment or supply upgrade may run at a time, so any running one blocks a new
        // start.
        if (GameManager.isEquipmentUpgradeInProgress || GameManager.isSupplyUpgradeInProgress)
        {
            // Confirming opens the speed-up window for the running timer, checking the equipment
            // timer first; with neither timer present it just closes the modal.
            GameManager.Instance.uiModals.generalModalWithConfirmation.SetValues(() =>
            {
                if (Game.Instance.UpgradeEquipmentTimer != null)
                {
                    UISpeedUpItems.timerPressed = Game.Instance.UpgradeEquipmentTimer;
                    UIWindow.ShowClean(GameManager.Instance.uiWindows.speedUpItems);
                }
                else if (Game.Instance.UpgradeSuppliesTimer != null)
                {
                    UISpeedUpItems.timerPressed = Game.Instance.UpgradeSuppliesTimer;
                    UIWindow.ShowClean(GameManager.Instance.uiWindows.speedUpItems);
                }
                else
                {
                    GameManager.Instance.uiModals.generalModalWithConfirmation.CloseModal();
                }
            }, GameManager.Instance.uiModals.generalModalWithConfirmation.CloseModal, 
                    ScriptLocalization.EquipmentUpgradeInProgressPopupTitle, 
                    ScriptLocalization.EquipmentUpgradeInProgressPopupDescription);

            GameManager.Instance.uiModals.generalModalWithConfirmation.CustomizeForSpeedUp();
            
            UIModal.Instance.Show(GameManager.Instance.uiModals.generalModalWithConfirmation.gameObject);
        } else {
            // Starts the upgrade, refreshes the equipment list for this type, sends the start
            // notification, then closes the windows.
            GameManager.Instance.UpgradeEquipment(currentItem.EquipmentId);
            GameManager.Instance.uiScripts.uiHeroEquipmentWindow.ShowAvailableEquipment(currentItem.ItemTypeKey);
            currentItem.SendUpgradeStart();
            UIWindow.ShowClean();
        }
    }

    public void OnSpeedUpClick()
    {
        UISpeedUpItems.timerPressed = Game.Instance.UpgradeEquipmentTimer;
        UIWindow.ShowClean(GameManager.Instance.uiWindows.speedUpItems);
    }

    void CheckEquipmentState()
    {
        // The layout is refreshed first so that upgradable is current before the buttons read it.
        SetUpLayout();

        if (Game.Instance.UpgradeEquipmentTimer == null)
        {
            NGUITools.SetActive(upgradeButton.gameObject, true);
            NGUITools.SetActive(speedUpButton.gameObject, false);

            upgradeButton.isEnabled = upgradable;
        }
        else
        {
            var speedUpTimer = Game.Instance.UpgradeEquipmentTimer;
            if (currentItem.EquipmentId == speedUpTimer.EquipmentId)
            {
                NGUITools.SetActive(upgradeButton.gameObject, false);

                // In an alliance, the speed-up button stays hidden until help has been requested
                // on the timer.
                if (!speedUpTimer.isHelpRequested() && Game.Instance.User.IsInAlliance)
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
            // This still applies while another item is upgrading, since SetUpLayout does not
            // consider the running timer.
            upgradeButton.isEnabled = upgradable;
        }
    }
}
