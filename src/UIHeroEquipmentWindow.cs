/*
 * Builds the list window for one equipment type. It fills a grid with one listing row per owned
 * item of that type, equipped items first, then opens the panel. Outside preset mode it captures
 * the equipped item through StoreInitialState when shown and commits through CommitModifiedState
 * when disabled. Live edits therefore reach GameManager only when the window closes.
 */
using UnityEngine;
using ArabicSupport;

using System;
using System.Linq;

public class UIHeroEquipmentWindow : MonoBehaviour
{
    #region Inspector Variables
    public GameObject   equipmentListingPrefab;
    public UIGrid       itemsGrid;
    public UILabel      titleLabel;
    public UISprite     headerIcon;
    public UIScrollView scrollView;
    public GameObject   noItemsPrefab;
    #endregion

    bool _isPreset = false;
    int _presetSlot=0;
    int _slotId;

    #region Public Functions
    public void ShowAvailableEquipment( string itemType, 
                                        int slotId          = 1, 
                                        bool checkInitialState = true, 
                                        bool showWindow     = true, 
                                        bool isPreset       = false, 
                                        int presetSlot      = 0)
    {
        Utils.ClearChildren(itemsGrid.transform);

        _isPreset       = isPreset;
        _presetSlot     = presetSlot;
        _slotId         = slotId;

        string spriteName = HeroEquipmentState.EquipmentConfigurationSettings.First(x => x.Item_key == itemType).Sprite_key;

        headerIcon.spriteName = UIHeroItems.GetIconEquipmentSprite(spriteName, null, false);
        titleLabel.text = I2.Loc.ScriptLocalization.Get("EquipmentType_" + itemType);

        Utils.ClearChildren(itemsGrid.transform);

        // Filtering is lazy and calls AvailableEquipmentIds again for each item checked, and again
        // each time items is enumerated.
        var items = Game.Instance.HeroCurrentEquipment.CurrentEquipmentItems
                                                      .Where(x => Game.Instance.HeroCurrentEquipment.AvailableEquipmentIds(itemType).Contains(x.EquipmentId));

        NGUITools.SetActive(noItemsPrefab, items.ToList().Count > 0 ? false : true);

        // OrderByDescending on a bool puts equipped items first.
        var sortedItems = items.OrderByDescending(x => x.IsEquipped).ToArray();
        foreach (var item in sortedItems )
        {
            var hideItem = false;
            if (_isPreset)
            {
                hideItem = ShouldHideAccessoryPreset(item);
            }
            else
            {
                // For example, an accessory worn in slot 2 is hidden when slot 1 is shown.
                hideItem = item.IsEquipped && !(item.SlotId == slotId);
            }

            if(!hideItem)
            {
                AddEquipmentItem( item, slotId, isPreset);                
            }
        }

        itemsGrid.Reposition();
        scrollView.ResetPosition();
        scrollView.UpdatePosition();

        if (checkInitialState)
            Game.Instance.HeroCurrentEquipment.StoreInitialState(itemType);

        if (showWindow)
            UIWindow.Show(this.GetComponent<UIPanel>(), true);
    }

    /// <summary>
    /// An accessory is hidden only if it is the first preset entry stored under a different slot
    /// with an id above 20. With no such entry, FirstOrDefault gives Key 0.
    /// </summary>
    private bool ShouldHideAccessoryPreset( EquipmentItemState itemState )
    {
        var containsPreset = Game.Instance.HeroPresets.LocalEquipmentPresets.ContainsKey(_presetSlot);
        if(itemState.ItemTypeKey == "accessory" && containsPreset)
        {
            var itemInSlot = Game.Instance.HeroPresets.LocalEquipmentPresets[_presetSlot].FirstOrDefault(x => x.Value != _slotId && x.Key > 20).Key;
            if(itemState.EquipmentId == itemInSlot)

            {
                return true;
            }
        }
        return false;
    }
    #endregion

    #region Private Functions
    /// <summary>
    /// Uses the _presetSlot field, so ShowAvailableEquipment must set it before adding rows.
    /// </summary>
    private void AddEquipmentItem(EquipmentItemState itemState, int slotId, bool isPreset = false)
    {
        var newGameObject = NGUITools.AddChild(itemsGrid.gameObject, equipmentListingPrefab);
        var uiEquipmentListing = newGameObject.GetComponent<UIHeroEquipmentListing>();

        uiEquipmentListing.SetItem(itemState, slotId, null, isPreset, _presetSlot);

        Utils.StretchWidget(newGameObject.GetComponent<UIWidget>(), scrollView.transform,10,-10);
    }

    /// <summary>
    /// Preset edits stay in LocalEquipmentPresets, so only live edits are committed here.
    /// </summary>
    public void OnDisable()
    {
        if (!_isPreset)
        {
            // reset temporary item state, we don't need it anymore
            Game.Instance.HeroCurrentEquipment.CommitModifiedState();
        }
    }
    #endregion
}
