/*
 * Holds the hero's owned equipment and a per-window edit session over it, plus static sprite
 * layout tables for each equipment type. CurrentEquipmentItems stays null until ReloadEquipment
 * supplies a list, so the instance methods that read it need that call first. A window calls
 * StoreInitialState to capture the equipped item of one type. EquipItem and RemoveItem then change
 * items locally while ItemJustEquiped and a private flag record what happened. CommitModifiedState
 * compares these with the captured item and sends at most one equip or unequip request to
 * GameManager.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;




public class HeroEquipmentState
{

    #region Constants

    const float equipmentSpritesScale = 1f;
    /// <summary>
    /// Maps group numbers 1 to 6 to group names. The listing looks up a number by name, and a name
    /// missing from this map gives key 0.
    /// </summary>
    public static Dictionary<int, string> EquipmentGroups = new Dictionary<int, string>
    {
        { 1, "set1" },
        { 2, "set2" },
        { 3, "set3" },
        { 4, "set4" },
        { 5, "set5" },
        { 6, "set6" }
    };

    /// <summary>
    /// Entries are found by Item_key with First, so a lookup for "accessory" returns the first
    /// accessory entry. The second accessory entry differs only in depth 13, element index 2 and
    /// SlotId 2.
    /// </summary>
    public static EquipmentItemSprite[] EquipmentConfigurationSettings = new EquipmentItemSprite[7]
    {
        new EquipmentItemSprite("helm","helmet"     ,   "Helmet"        ,   10, new EquipmentItemSprite.SpriteElement[] {   new EquipmentItemSprite.SpriteElement( 19, 262,  20, 264, 23, 234, 31, 248, 18, 252,  18, 283,  0, -1)                                                                              } ),
        new EquipmentItemSprite("coat","bodyarmor"  ,   "BodyArmor"     ,    9, new EquipmentItemSprite.SpriteElement[] {   new EquipmentItemSprite.SpriteElement( 19, 70,  30, 58, 28, 69, 19, 70, 38, 125,  37, 125,  0, -1)                                                                              } ),
        new EquipmentItemSprite("boots","boots"     ,   "Boots"         ,    9, new EquipmentItemSprite.SpriteElement[] {   new EquipmentItemSprite.SpriteElement( 18,-373,  19,-374, 21,-371, 19,-374, 18,-372,  18,-304,  0, -1)                                                                              } ),
        new EquipmentItemSprite("pants","gauntlets" ,   "Gauntlet"      ,   13, new EquipmentItemSprite.SpriteElement[] {   new EquipmentItemSprite.SpriteElement(  0, -65,   1, -64,  3, -60, -5, -63, -3, -70,   4, -60,  0, 15)                                                                              } ),
        new EquipmentItemSprite("weapon","weapon"   ,   "Weapon"        ,   12, new EquipmentItemSprite.SpriteElement[] {   new EquipmentItemSprite.SpriteElement(-31, - 5,  51,- 84,113,- 76,-44, -19, 20, 104, 97,  115,  0, 16)                                                                              } ),
        new EquipmentItemSprite("accessory","accessory"         ,   "Accessory"         ,   9,    new EquipmentItemSprite.SpriteElement[]{    new EquipmentItemSprite.SpriteElement( 15, 16,  36, 10,-36, 20,   16, 16, 14, 134, 12, 140, 0, 14)}  ), 
        new EquipmentItemSprite("accessory","accessory"         ,   "Accessory"         ,   13,    new EquipmentItemSprite.SpriteElement[]{    new EquipmentItemSprite.SpriteElement( 15, 16,  36, 10,-36, 20,   16, 16, 14, 134, 12, 140, 2, 14)},    2 ) 

    };

    public struct EquipmentItemSprite
    {
        public string Sprite_key, Item_key, server_key;
        public int Depth;
        public SpriteElement[] Elements;
        public int SlotId;
        public EquipmentItemSprite(string spriteKey, 
                                   string itemKey,
                                   string serverKey,
                                   int depth, 
                                   SpriteElement[] elements,
                                   int slotId = 1)
        {
            Sprite_key = spriteKey;
            Item_key = itemKey;
            server_key = serverKey;
            Depth = depth;
            Elements = elements;
            SlotId = slotId;
        }
        
        /// <summary>
        /// One sprite part holding six positions, six scales and six depths, indexed 0 to 5 in the
        /// order of the constructor's coordinate pairs.
        /// </summary>
        public struct SpriteElement
        {
            public int Index;
            public Vector2[] PositionsEquipmentGroup;
            public float[] Scales;
            public int[] Depths;
            /// <summary>
            /// Every scale starts at equipmentSpritesScale and every depth at the given depth,
            /// which is -1 when omitted.
            /// </summary>
            public SpriteElement(int x1, int y1, int x2, int y2, int x3, int y3, int x4, int y4, int x5, int y5, int x6, int y6, int index = 0, int depth = -1)
            {
                Scales = new float[6];
                Depths = new int[6];
                Index = index;
                PositionsEquipmentGroup = new Vector2[6];
                PositionsEquipmentGroup[0] = new Vector2(x1, y1);
                PositionsEquipmentGroup[1] = new Vector2(x2, y2);
                PositionsEquipmentGroup[2] = new Vector2(x3, y3);
                PositionsEquipmentGroup[3] = new Vector2(x4, y4);
                PositionsEquipmentGroup[4] = new Vector2(x5, y5);
                PositionsEquipmentGroup[5] = new Vector2(x6, y6);
                Scales[0] = equipmentSpritesScale;
                Scales[1] = equipmentSpritesScale;
                Scales[2] = equipmentSpritesScale;
                Scales[3] = equipmentSpritesScale;
                Scales[4] = equipmentSpritesScale;
                Scales[5] = equipmentSpritesScale;
                Depths[0] = depth;
                Depths[1] = depth;
                Depths[2] = depth;
                Depths[3] = depth;
                Depths[4] = depth;
                Depths[5] = depth;
            }
            
            /// <summary>
            /// Writes into the Scales array and returns this for chaining. Arrays are reference
            /// types, so the change shows through every copy of the struct. The index must be 0 to
            /// 5.
            /// </summary>
            public SpriteElement SetScale(float scale, int index)
            {
                Scales[index] = scale;
                return this;
            }

            public SpriteElement SetDepth(int depth, int index)
            {
                Depths[index] = depth;
                return this;
            }
        }
    }
    #endregion

    public HeroEquipmentState()
    {

    }

    /// <summary>
    /// Set by RemoveItem when the item captured by StoreInitialState is removed.
    /// CommitModifiedState reads it to decide whether to send an unequip.
    /// </summary>
    private bool equipedItemWasUnequipped;

    #region Functions

    public List<EquipmentItemState> CurrentEquipmentItems { get; private set; }

    /// <summary>
    /// An id not yet in the list becomes a new entry built by Init from the id, amount and slotId.
    /// A known id has amount added to ItemsOwned, so 3 owned plus 2 gives 5.
    /// </summary>
    public void UpdateEquipmentState(EquipmentItemDefinition eqDefinition, int amount, int slotId =1)
    {
        var equipmentState = CurrentEquipmentItems.FirstOrDefault(x => x.EquipmentId == eqDefinition.EquipmentId);

        if (equipmentState == null)
        {
            equipmentState = new EquipmentItemState().Init(eqDefinition.EquipmentId, 1, amount, false, slotId);
            CurrentEquipmentItems.Add(equipmentState);
        }
        else
        {
            equipmentState.UpdateOwnedItems(equipmentState.ItemsOwned + amount);
        }
    }
    public void ReloadEquipment(List<EquipmentItemState> items)
    {
        CurrentEquipmentItems = items;
    }
    public int[] AvailableEquipmentIds(string itemType)
    {
        return Game.Instance.AvailableEquipmentItems.Where(x => x.ItemType == itemType)
                                                    .Select(x => x.EquipmentId).ToArray();
    }

    /// <summary>
    /// The slot is set before filtering so the search uses the new slot. Every item of the same
    /// type key in that slot is unequipped, itemState included if it is listed, and only then is
    /// itemState equipped. This leaves it the only equipped item of that type there.
    /// </summary>
    public void EquipItem(EquipmentItemState itemState, int slotId = 1)
    {
        itemState.SlotId = slotId;
        var eq = CurrentEquipmentItems.Where(x => x.ItemTypeKey == itemState.ItemTypeKey && x.SlotId == itemState.SlotId);
        foreach (var item in eq)
        {
            item.Unequip();
        }
        itemState.Equip();
        ItemJustEquiped = itemState;
    }

    /// <summary>
    /// The slotId argument plays no part. Removing the captured item flags it for
    /// CommitModifiedState.
    /// </summary>
    public void RemoveItem(EquipmentItemState itemState, int slotId = 1)
    {
        itemState.Unequip();
        if (ItemAlreadyEquiped != null && itemState.EquipmentId == ItemAlreadyEquiped.EquipmentId)
        {
            equipedItemWasUnequipped = true;
        }
    }

    public EquipmentItemState ItemJustEquiped { get; set; }
    EquipmentItemState ItemAlreadyEquiped { get; set; }

    /// <summary>
    /// Starts an edit session for one item type. It clears the last equip and the removal flag and
    /// captures the first equipped item of that type, or null.
    /// </summary>
    public void StoreInitialState(string itemTypeKey)
    {
        ItemJustEquiped = null;
        equipedItemWasUnequipped = false;
        ItemAlreadyEquiped = CurrentEquipmentItems.FirstOrDefault(x => x.ItemTypeKey == itemTypeKey && x.IsEquipped);
    }
    /// <summary>
    /// Sends nothing when isPreset is true. Examples: with item 5 captured, equipping item 7 sends
    /// EquipEquipment(7, its slot). Removing 5 and equipping nothing sends UnequipEquipment(5, its
    /// slot). Equipping 5 again sends nothing. Only ItemJustEquiped is cleared; the captured item
    /// and the flag stay until the next StoreInitialState.
    /// </summary>
    public void CommitModifiedState(bool isPreset = false)
    {
        if(!isPreset)
        {
            if(ItemJustEquiped!=null && (ItemAlreadyEquiped == null || ItemJustEquiped.EquipmentId!=ItemAlreadyEquiped.EquipmentId))
            {
                GameManager.Instance.EquipEquipment(ItemJustEquiped.EquipmentId, ItemJustEquiped.SlotId);
            }
            else if(ItemAlreadyEquiped!=null)
            {
                if((ItemJustEquiped!=null && ItemJustEquiped.EquipmentId!=ItemAlreadyEquiped.EquipmentId) || 
                    (ItemJustEquiped == null && equipedItemWasUnequipped))
                {
                    GameManager.Instance.UnequipEquipment(ItemAlreadyEquiped.EquipmentId, ItemAlreadyEquiped.SlotId);
                }
            }
        }
        // reset temporary item state, we don't need it anymore
        ItemJustEquiped = null;
    }

    /// <summary>
    /// Reads Game.Instance.HeroCurrentEquipment, not this instance. For each equipped item it uses
    /// the level entry at CurrentLevel - 1, so level 1 reads Levels[0], and sums the values whose
    /// key matches the bonus type. Two equipped items giving 5 and 3 return 8; no match returns 0.
    /// </summary>
    public float GetEquippedBonus(Bonuses.Type bonusType)
    {
        var bonus = Game.Instance.HeroCurrentEquipment.CurrentEquipmentItems.Where(q => q.IsEquipped).Sum(
            x => x.GetItemDefinition().Levels[x.CurrentLevel - 1].BonusesList.Where(
                u => u.Key == ((int)bonusType)).Sum(
                    i => i.Value));
        return bonus;
    }
    #endregion
}
