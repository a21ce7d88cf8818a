/*
 * Fills and drives one row of an equipment list, either for the hero's live equipment or for a
 * locally stored preset. SetItem records the slot and preset context, then fills the buttons,
 * owned count, title, icon and bonus rows. The equip and remove handlers write either to
 * HeroEquipmentState or to LocalEquipmentPresets. That dictionary is keyed by preset slot, then by
 * EquipmentId, with the slot as value. While enabled, the row polls the upgrade timer to pick the
 * upgrade, speed-up or help button. Update scrolls the bonus rows back and forth when there are
 * more than four.
 */
using UnityEngine;
using System;
using SimpleJson;
using System.Linq;
using System.Collections.Generic;

public class UIHeroEquipmentListing : MonoBehaviour
{
    #region Inspector Variables
    public UILabel      titleLabel;
    public UISprite     iconBackground;
    public UISprite     iconSprite;
    public UIGrid       detailsGrid;
    public GameObject   detailItemPrefab;
    public UILabel      levelLabel;
    public UIScrollView scrollView;


    public UIProgressBar ownedProgressBar;
    public UILabel      ownedLabel;

    public GameObject   equipButton;
    public GameObject   removeButton;

    [Space(10)]
    public Color defaultTint;
    public Color upgradableTint;
    public Color upgradeStatsTint;

    [Header("Upgrade ")]
    public GameObject   upgradeParent;
    public UISprite     upgradeIndicator;

    public UIButton upgradeButton;
    public UIButton speedUpButton;
    public UIButton helpButton;

    #endregion
    #region Private Variables
    /// <summary>
    /// False scrolls down, true scrolls back up.
    /// </summary>
    private bool reverseScroll;
    /// <summary>
    /// Total height of the bonus rows, computed by SetItem as row count times cell height.
    /// </summary>
    private float autoscrollOffset;
    private int itemsNumber;
    private float itemHeight;
    private EquipmentItemState currentItemState;
    bool isPreset;
    int presetSlot;
    int slotId = 1;
    #endregion
    #region Unity Functions
    /// <summary>
    /// Polls at once and then every 0.2 seconds. CheckEquipmentState also stops the polling itself
    /// when there is no timer, so a timer started later is seen only after the row is enabled
    /// again.
    /// </summary>
    void OnEnable()
    {
        InvokeRepeating("CheckEquipmentState", 0f, 0.2f);
    }

    /// <summary>
    /// Scrolls at 0.25 times deltaTime and flips direction at each end. Example: 6 rows of height
    /// 30 give autoscrollOffset 180. With a panel height of 100, the direction turns up once
    /// clipOffset.y drops below -70 and turns down again once it rises above 0.
    /// </summary>
    void Update()
    {
        if (this.itemsNumber > 4)
        {
            if (!this.reverseScroll)
            {
                this.scrollView.Scroll(Time.deltaTime * -0.25f);
                if (this.scrollView.panel.clipOffset.y < -(this.autoscrollOffset - this.scrollView.panel.height - 10))
                    this.reverseScroll = true;
            }
            else
            {
                this.scrollView.Scroll(Time.deltaTime * 0.25f);
                if (this.scrollView.panel.clipOffset.y > 0)
                    this.reverseScroll = false;
            }
        }
    }

    void OnDisable()
    {
        CancelInvoke("CheckEquipmentState");
    }
    #endregion

    #region Public Functions
    public void SetItem(   EquipmentItemState   itemState, 
                           int slotId                               = 1,
                           JSONNode detailsJson                     = null, 
                           bool isPreset                            = false, 
                           int presetSlot                           = 0)
    {
        // The context is stored before branching because SetPresetEquipmentItem reads presetSlot
        // and the click handlers reuse these values.
        this.slotId = slotId;
        this.isPreset = isPreset;
        this.presetSlot = presetSlot;
        currentItemState = itemState;
        var itemDefinition = itemState.GetItemDefinition();

        if (isPreset)
        {
            SetPresetEquipmentItem(itemState, itemDefinition);
        }
        else
        {
            SetEquipmentItem(itemState, itemDefinition);
        }

        levelLabel.text = (I2.Loc.ScriptLocalization.Level + " " + itemState.CurrentLevel).ToUpper();
        // An unknown group name gives 0, so the localization key then ends in 0.
        var groupIndex = HeroEquipmentState.EquipmentGroups.FirstOrDefault(x => x.Value == itemDefinition.ItemGroup).Key;
        titleLabel.text = I2.Loc.ScriptLocalization.Get("Equipment_"+itemDefinition.ItemType+groupIndex);
        this.iconBackground.spriteName = UIHeroItems.GetIconBackgroundSprite(itemDefinition, true);
        var spriteName = HeroEquipmentState.EquipmentConfigurationSettings.First(x => x.Item_key == itemDefinition.ItemType).Sprite_key;
        this.iconSprite.spriteName = UIHeroItems.GetIconEquipmentSprite(spriteName, itemDefinition, true);
        // No next level is passed, so no added bonus is shown. The resulting row count sizes the
        // auto-scroll.
        SetUpDetails(this.detailsGrid, this.detailItemPrefab, itemDefinition.Levels[itemState.CurrentLevel - 1]);
        this.itemsNumber = this.detailsGrid.GetChildList().Count;
        this.itemHeight = this.detailsGrid.cellHeight;
        this.autoscrollOffset = this.itemsNumber * this.itemHeight;
    }

    public void SetEquipmentItem(   EquipmentItemState itemState, 
                                    EquipmentItemDefinition itemDefinition)
    {
        currentItemState = itemState;

        // The silver cost comes from the entry at index CurrentLevel, which follows the current
        // level's entry at CurrentLevel - 1. The index is clamped to the last entry.
        var currentLevel = itemDefinition.Levels[Mathf.Min(currentItemState.CurrentLevel, itemDefinition.Levels.Length - 1)];
        var nextLevel = itemDefinition.Levels[itemState.CurrentLevel - 1];

        // The quantity needed is 0 at max level. Example: level 2 of 5 needing 10 with 12 owned
        // shows "12 / 10" and a bar value of 1.2, and is upgradable if silver is strictly above
        // the cost. At max level the label is just "12", the bar is 1 and the item is never
        // upgradable.
        var itemsRequiredForUpgrade = itemDefinition.MaxLevel > itemState.CurrentLevel? itemDefinition.Levels[itemState.CurrentLevel].QuanityRequired : 0;
        var isUpgradable = (currentItemState.ItemsOwned >= itemsRequiredForUpgrade) && itemsRequiredForUpgrade > 0 &&
                            Game.Instance.getResource(ResourcesTypes.SILVER).Amount > (ulong)currentLevel.SilverCost;

        ownedLabel.text = itemState.ItemsOwned + (itemDefinition.MaxLevel > itemState.CurrentLevel ? " / " + itemsRequiredForUpgrade : string.Empty);
        ownedProgressBar.value = itemsRequiredForUpgrade > 0 ? ((float)itemState.ItemsOwned / (float)itemsRequiredForUpgrade) : 1f;

        NGUITools.SetActive(equipButton, !itemState.IsEquipped);
        NGUITools.SetActive(removeButton, itemState.IsEquipped);

        NGUITools.SetActive(upgradeIndicator.gameObject, isUpgradable);

        NGUITools.SetActive(ownedProgressBar.gameObject, true);
        NGUITools.SetActive(upgradeParent.gameObject, itemDefinition.MaxLevel > itemState.CurrentLevel? true:false);
    }
    public void SetPresetEquipmentItem( EquipmentItemState itemState,
                                        EquipmentItemDefinition itemDefinition)
    {
        currentItemState = itemState;
        var isEquipped = false;
        // In preset mode an item counts as equipped when its id is a key in that preset's
        // dictionary.
        if (Game.Instance.HeroPresets.LocalEquipmentPresets.Count != 0 && Game.Instance.HeroPresets.LocalEquipmentPresets.ContainsKey(presetSlot))
        {
            isEquipped = Game.Instance.HeroPresets.LocalEquipmentPresets[presetSlot].ContainsKey(currentItemState.EquipmentId);
        }
        NGUITools.SetActive(equipButton, !isEquipped);
        NGUITools.SetActive(removeButton, isEquipped);
        NGUITools.SetActive(ownedProgressBar.gameObject, false);
        NGUITools.SetActive(upgradeParent.gameObject, false);
        NGUITools.SetActive(upgradeIndicator.gameObject, false);
    }

    /// <summary>
    /// Rebuilds the grid with one row per bonus of currentLevel. The increase is taken from
    /// nextLevel's bonus at the same index, so both lists must share order and nextLevel must have
    /// at least as many entries.
    /// </summary>
    public static void SetUpDetails(UIGrid parentGrid, GameObject itemPrefab, EquipmentLevel currentLevel, EquipmentLevel nextLevel = null, int _leftOffset = 0, int _rightOffset = 0)
    {
        var showNextLevel = nextLevel != null;

        Utils.ClearChildren(parentGrid.transform);

        for (int i = 0; i < currentLevel.BonusesList.Count; i++)
        {
            var bonus = currentLevel.BonusesList[i];
            AddDetailItem(parentGrid, itemPrefab, Bonuses.Names[bonus.Key], bonus.Value,
                            showNextLevel ? nextLevel.BonusesList[i].Value - bonus.Value : 0f, _leftOffset, _rightOffset);
        }
 
        parentGrid.Reposition();
    }

    /// <summary>
    /// The text uses NGUI colour markup, where [-] ends the first colour. Example: bonus 5 with
    /// addedBonus 2 shows +5% followed by +2% in the second colour. An addedBonus of 0 or less is
    /// left out.
    /// </summary>
    public static void AddDetailItem(UIGrid parentGrid, GameObject itemPrefab, string title, float bonus, float addedBonus = 0, int _leftOffset = 0, int _rightOffset = 0)
    {
        var parentGridGameObject = parentGrid.gameObject;
        var newGameObject        = NGUITools.AddChild(parentGridGameObject, itemPrefab);
        var newGameObjectWidget  = newGameObject.GetComponent<UIWidget>();
        var uiDetailRow = newGameObject.GetComponent<UIDetailRow>();

        uiDetailRow.leftValue.text = title;
        uiDetailRow.rightValues[0].text = "[110000FF]+" + bonus + "%";
        if (addedBonus > 0)
            uiDetailRow.rightValues[0].text += " [-][004E29FF]+" + addedBonus + "%";

        Utils.StretchWidget(newGameObjectWidget, parentGrid.transform, _leftOffset, _rightOffset);
    }

    public void OnUpgradeClick()
    {
        GameManager.Instance.uiScripts.uiUpgradeEquipmentOverlay.ShowUpgradeOverlay(currentItemState);
    }

    public void OnRequestHelp()
    {
        if (Game.Instance.UpgradeEquipmentTimer != null)
            GameManager.Instance.RequestHelp(Game.Instance.UpgradeEquipmentTimer);
    }

    /// <summary>
    /// In preset mode the replaced entry is dropped first, with 0 meaning none. For an accessory
    /// that is the one stored for this slot; otherwise it is the first entry of the same type.
    /// Dictionary.Add throws on a duplicate key, so the item's id must not already be in the
    /// preset. In live mode EquipItem is used and the saved PresetIndex key is deleted. Both paths
    /// then close the window with GoBack.
    /// </summary>
    public void OnEquipClick()
    {
        if (isPreset)
        {
            if (Game.Instance.HeroPresets.LocalEquipmentPresets.ContainsKey(presetSlot))
            {
                if (currentItemState.ItemTypeKey == "accessory")
                {
                    var itemToRemove = GetAccesoryForSlot();
                    if (itemToRemove != 0)
                    {
                        Game.Instance.HeroPresets.LocalEquipmentPresets[presetSlot].Remove(itemToRemove);
                    }                 

                }
                else
                {
                    var itemToRemove = GetItemTypeForPreset();
                    if (itemToRemove != 0)
                    {
                        Game.Instance.HeroPresets.LocalEquipmentPresets[presetSlot].Remove(itemToRemove);
                    }
                    
                }

                Game.Instance.HeroPresets.LocalEquipmentPresets[presetSlot].Add(currentItemState.EquipmentId, slotId);
            }
            else
            {
                Game.Instance.HeroPresets.LocalEquipmentPresets.Add(presetSlot, new Dictionary<int, int>());
                Game.Instance.HeroPresets.LocalEquipmentPresets[presetSlot].Add(currentItemState.EquipmentId, slotId);
            }
        }
        else
        {
            Game.Instance.HeroCurrentEquipment.EquipItem( currentItemState, slotId);
            if (PlayerPrefs.HasKey("PresetIndex"))
            {
                PlayerPrefs.DeleteKey("PresetIndex");
            }   
        }

        UIWindow.GoBack();
    }

    /// <summary>
    /// Every preset id must exist in CurrentEquipmentItems, since First throws when nothing
    /// matches.
    /// </summary>
    private int GetAccesoryForSlot()
    {
        Dictionary<int, int> preset = Game.Instance.HeroPresets.LocalEquipmentPresets[presetSlot];
        foreach ( KeyValuePair<int, int> item in preset )
        {
            EquipmentItemState tempState = Game.Instance.HeroCurrentEquipment.CurrentEquipmentItems.First(x => x.EquipmentId == item.Key);
            if (item.Value == slotId && tempState.ItemTypeKey == "accessory")
            {
                return item.Key;
            }                               
        }
        return 0;
    }

    /// <summary>
    /// Returns the id of the first preset entry whose item shares this row's type key, or 0.
    /// </summary>
    private int GetItemTypeForPreset()
    {
        Dictionary<int, int> preset = Game.Instance.HeroPresets.LocalEquipmentPresets[presetSlot];
        foreach (KeyValuePair<int, int> kvp in preset)
        {
            EquipmentItemState tempState = Game.Instance.HeroCurrentEquipment.CurrentEquipmentItems.First(x => x.EquipmentId == kvp.Key);
            if (tempState.ItemTypeKey == currentItemState.ItemTypeKey )
            {
                return kvp.Key;
            }                               
        }
        return 0;
    }

    /// <summary>
    /// Unlike equip, this keeps the window open and refills the row to swap the equip and remove
    /// buttons. In preset mode the preset slot must exist, since the indexer throws otherwise.
    /// </summary>
    public void OnRemoveClick()
    {
        if (isPreset)
        {
            Game.Instance.HeroPresets.LocalEquipmentPresets[presetSlot].Remove(currentItemState.EquipmentId);
            SetItem(currentItemState, slotId, null, isPreset, presetSlot);
        }
        else
        {
            Game.Instance.HeroCurrentEquipment.RemoveItem(currentItemState, slotId);
            SetItem(currentItemState, slotId);
            if (PlayerPrefs.HasKey("PresetIndex"))
            {
                PlayerPrefs.DeleteKey("PresetIndex");
            }
        }
    }

    /// <summary>
    /// With no timer, only the upgrade button shows and polling stops. With a timer for this item,
    /// the help button shows if help is not yet requested and the user is in an alliance; otherwise
    /// speed-up shows. A timer for another item leaves the upgrade button visible.
    /// </summary>
    void CheckEquipmentState()
    {
        if (Game.Instance.UpgradeEquipmentTimer == null)
        {
            CancelInvoke("CheckEquipmentState");

            NGUITools.SetActive(upgradeButton.gameObject, true);
            NGUITools.SetActive(speedUpButton.gameObject, false);
            NGUITools.SetActive(helpButton.gameObject, false);

        }
        else
        {
            var  equipmentTimer = Game.Instance.UpgradeEquipmentTimer;
            if (currentItemState.EquipmentId == equipmentTimer.EquipmentId)
            {
                NGUITools.SetActive(upgradeButton.gameObject, false);
                if (!equipmentTimer.isHelpRequested() && Game.Instance.User.IsInAlliance)
                {
                    NGUITools.SetActive(helpButton.gameObject, true);
                    NGUITools.SetActive(speedUpButton.gameObject, false);
                }
                else
                {
                    NGUITools.SetActive(speedUpButton.gameObject, true);
                    NGUITools.SetActive(helpButton.gameObject, false);
                }
            }
            else
            {
                NGUITools.SetActive(upgradeButton.gameObject, true);
                NGUITools.SetActive(speedUpButton.gameObject, false);
                NGUITools.SetActive(helpButton.gameObject, false);
            }
        }   
    }
    #endregion
}
