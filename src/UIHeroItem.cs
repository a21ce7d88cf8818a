/*
 * Draws one equipment slot icon on the hero screen. SetItem finds the item that belongs to the
 * slot, either among the hero's equipped items or through a saved preset, and passes it to one of
 * two private renderers, which set the level label, background and icon sprites. A locked slot is
 * drawn by SetItemNotAvailable or SetItemAvailableForUnlock instead. OnOpenEquipClick reads the
 * type, slot and preset fields that SetItem stores, or the unlock flag, so SetItem or the unlock
 * setter must run before a click.
 */
using System.Linq;
using UnityEngine;
using I2.Loc;

public class UIHeroItem : MonoBehaviour {
    public UISprite itemIcon;
    public UISprite isAvalableIcon;
    public UISprite isLockedIcon;
    public UISprite backgroundSprite;
    public UILabel levelLabel;
    public UIButton button;

    public Color defaultTint;
    public Color lockedTint;
    public Color upgradeTint;

    /// <summary>
    /// These are stored by SetItem and passed on by OnOpenEquipClick to the equipment window.
    /// </summary>
    private string itemType;
    private int SlotIndex;
    private bool isPreset = false;
    private int presetSlot = 0;
    private bool isLocalPreset = false;
    /// <summary>
    /// Set by SetItemAvailableForUnlock and cleared by SetEquipmentItem; while true, a click shows
    /// the research prompt instead of the equipment list.
    /// </summary>
    private bool isAvailableForUnlock = false;

    /// <summary>
    /// First resets the slot to its unlocked look, then returns the matched item, or null for an
    /// empty slot, so the caller can draw it on the hero figure.
    /// </summary>
    public EquipmentItemState SetItem(string itemType, bool isPreset, int slotId = 1, bool animateEquip = false, int presetSlot = 0) {
        this.itemType = itemType;
        this.SlotIndex = slotId;
        this.isPreset = isPreset;
        this.presetSlot = presetSlot;

        EquipmentItemState equipedItem = null;
        NGUITools.SetActive(itemIcon.gameObject, true);
        NGUITools.SetActive(isLockedIcon.gameObject, false);
        button.enabled = true;

        if (isPreset)
        {
            // This can be null; in that case either the local-preset branch applies or no item is
            // found.
            var existingPreset = Game.Instance.HeroPresets.AvailableEquipmentPresets.Find(y => y.SlotId == presetSlot);

            if(Game.Instance.HeroPresets.AvailableEquipmentPresets.Count > 0 && Game.Instance.HeroPresets.AvailableEquipmentPresets.Exists(x => x.SlotId == presetSlot))
            {
                // For non-accessory types, any item whose id is a preset key matches. Accessories
                // also need the preset entry's value to equal slotId and its key to be above 20,
                // so entry {23: 2} selects item 23 only for slot 2.
                equipedItem = Game.Instance.HeroCurrentEquipment.CurrentEquipmentItems.FirstOrDefault(x => x.EquipmentId == (itemType != "accessory" ? existingPreset.PresetValues.Keys.FirstOrDefault(y => y == x.EquipmentId) : existingPreset.PresetValues.FirstOrDefault(y => y.Value == slotId && y.Key > 20).Key) && x.ItemTypeKey == itemType);
            } else if (Game.Instance.HeroPresets.LocalEquipmentPresets.Count > 0 && Game.Instance.HeroPresets.LocalEquipmentPresets.ContainsKey(presetSlot)) {
                var currentPreset = Game.Instance.HeroPresets.LocalEquipmentPresets.FirstOrDefault(x => x.Key == presetSlot);
                equipedItem = Game.Instance.HeroCurrentEquipment.CurrentEquipmentItems.FirstOrDefault(x => x.EquipmentId == (itemType != "accessory" ? currentPreset.Value.Keys.FirstOrDefault(y => y == x.EquipmentId) : currentPreset.Value.FirstOrDefault(y => y.Value == slotId && y.Key > 20).Key) && x.ItemTypeKey == itemType);
                isLocalPreset = true;
            } 

            // In the local branch existingPreset is null, so SetPresetEquipmentItem leaves the
            // collider enabled.
            SetPresetEquipmentItem(equipedItem, existingPreset, isLocalPreset);
        } else
        { 
            // Outside presets, only an item that is equipped on this exact slot counts.
            equipedItem = Game.Instance.HeroCurrentEquipment.CurrentEquipmentItems.FirstOrDefault(x => x.ItemTypeKey == itemType && x.IsEquipped && x.SlotId == slotId);
            SetEquipmentItem(equipedItem);
        }

        return equipedItem;
    }

    /// <summary>
    /// Shows the upgrade indicator and upgradeTint when the equipped item has an upgrade available,
    /// or when the slot is empty and the player owns an unequipped item of this type with a level
    /// above 0 or an upgrade available.
    /// </summary>
    void SetEquipmentItem(EquipmentItemState equipedItem)
    {
        bool upgradable = false;
        // A slot that is drawn normally stops being treated as awaiting unlock.
        isAvailableForUnlock = false;

        if (equipedItem != null)
        {
            upgradable = equipedItem.IsUpgradeAvailable;
        }

        var previousLevelEquipment = Game.Instance.HeroCurrentEquipment.CurrentEquipmentItems
            .Where(x => x.ItemTypeKey == itemType && !x.IsEquipped &&
                    (x.CurrentLevel > 0 || x.IsUpgradeAvailable))
            .ToArray();

        if (previousLevelEquipment != null && previousLevelEquipment.Length > 0)
        {
            // An owned spare lights the indicator only when nothing is equipped; with an item
            // equipped, only that item's upgrade state counts.
            upgradable = upgradable || equipedItem == null;
        }

        if (equipedItem != null)
        {
            levelLabel.text = (ScriptLocalization.Level + " " + equipedItem.CurrentLevel).ToUpper();
        }

        var itemDef = equipedItem != null ? equipedItem.GetItemDefinition() : null;

        // Hiding the label's parent for an empty slot keeps stale level text from a previously
        // shown item out of view.
        NGUITools.SetActive(levelLabel.transform.parent.gameObject, equipedItem != null);
        backgroundSprite.spriteName = UIHeroItems.GetIconBackgroundSprite(itemDef, false);

        // First throws if itemType has no entry in the configuration settings.
        var spriteKey = HeroEquipmentState.EquipmentConfigurationSettings.First(x => x.Item_key == itemType).Sprite_key;
        itemIcon.spriteName = UIHeroItems.GetIconEquipmentSprite(spriteKey, itemDef, false);

        NGUITools.SetActive(isAvalableIcon.gameObject, upgradable);

        backgroundSprite.color = upgradable ? upgradeTint : defaultTint;
    }

    /// <summary>
    /// Uses the same sprites as SetEquipmentItem, but never shows the upgrade indicator and leaves
    /// the background tint unchanged.
    /// </summary>
    void SetPresetEquipmentItem(EquipmentItemState equipedItem, EquipmentPresetDefinition presetDefinition = null, bool isLocalPreset = false)
    {
        if(presetDefinition != null)
        {
            // When a server preset exists, the collider is disabled so the slot ignores clicks.
            GetComponent<BoxCollider>().enabled = false;
        }

        if(equipedItem != null)
        {
            levelLabel.text = (ScriptLocalization.Level + " " + equipedItem.CurrentLevel).ToUpper();
        }

        var itemDef = equipedItem != null ? equipedItem.GetItemDefinition() : null;

        NGUITools.SetActive(levelLabel.transform.parent.gameObject, equipedItem != null);

        var spriteKey = HeroEquipmentState.EquipmentConfigurationSettings.First(x => x.Item_key == itemType).Sprite_key;
        backgroundSprite.spriteName = UIHeroItems.GetIconBackgroundSprite(itemDef, false);
        itemIcon.spriteName = UIHeroItems.GetIconEquipmentSprite(spriteKey, itemDef, false);
        NGUITools.SetActive(isAvalableIcon.gameObject, false);
    }

    public void SetItemNotAvailable()
    {
        NGUITools.SetActive(itemIcon.gameObject, false);
        NGUITools.SetActive(isAvalableIcon.gameObject, false);
        NGUITools.SetActive(isLockedIcon.gameObject, true);
        backgroundSprite.color = lockedTint;
        this.button.enabled = false;
    }

    public void SetItemAvailableForUnlock()
    {
        NGUITools.SetActive(itemIcon.gameObject, false);
        NGUITools.SetActive(isAvalableIcon.gameObject, false);
        NGUITools.SetActive(isLockedIcon.gameObject, true);
        backgroundSprite.color = lockedTint;
        // The yellow lock marks a slot that research can open. Unlike SetItemNotAvailable, the
        // button stays enabled so OnOpenEquipClick can show the prompt.
        isLockedIcon.color = new Color( 1, 1, 0);
        isAvailableForUnlock = true;
    }

    public void OnOpenEquipClick()
    {
        if (isAvailableForUnlock)
        {
            // Confirming closes the modal and opens the university building view; cancelling only
            // closes it.
            GameManager.Instance.uiModals.generalModalWithConfirmation.SetValues(
                () => {
                    GameManager.Instance.uiModals.generalModalWithConfirmation.CloseModal();
                    GameManager.Instance.uiScripts.uiMoreMenu.OpenBuildingView(BuildingsTypes.UNIVERSITY);
                },
                () => {
                    GameManager.Instance.uiModals.generalModalWithConfirmation.CloseModal();
                },
                ScriptLocalization.Warning,
                ScriptLocalization.ResearchEquipmentSlotNotification
            );
            UIModal.Instance.Show(GameManager.Instance.uiModals.generalModalWithConfirmation.gameObject);
            return;
        }
        GameManager.Instance.uiScripts.uiHeroEquipmentWindow.ShowAvailableEquipment(itemType, SlotIndex, true, true, isPreset, presetSlot);
    }

    public void OnUnavailableItemClick()
    {
        GameManager.Instance.ShowComingSoonNotification();
    }
}
