/*
 * Fills the hero equipment screen. On enable, SetupItemsPlaceHolders walks every configured
 * equipment entry and finds the UIHeroItem child named by GetIconGameObjectName. It then either
 * marks that child as awaiting unlock or calls its SetItem. Outside preset views, the returned
 * item is drawn on the hero figure by EquipHero, which positions, scales and layers the "eq_"
 * sprites under equipmentVisualParent. The static name builders are shared with UIHeroItem and the
 * upgrade overlay.
 */
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Holoville.HOTween;
using Holoville.HOTween.Core;
using I2.Loc;

public class UIHeroItems : MonoBehaviour {
    public GameObject equipmentVisualParent;
    public GameObject iconsVisualParent;
    public GameObject equipFx;

	void OnEnable()
	{
        SetupItemsPlaceHolders(iconsVisualParent);
	}

    /// <summary>
    /// Appends the group number to the sprite key, so key k with group 3 gives "k3".
    /// </summary>
    public static string GetSpriteName(HeroEquipmentState.EquipmentItemSprite spriteConfig, int elementIndex, int equipmentGroup)
    {
        return spriteConfig.Sprite_key + string.Empty + equipmentGroup;
    }

    /// <summary>
    /// Index 0 gets no suffix, so item key k gives "eq_k" at index 0 and "eq_k_2" at index 2.
    /// </summary>
    public static string GetEquipmentGameObjectName(HeroEquipmentState.EquipmentItemSprite spriteConfig, int elementIndex)
    {
        return "eq_" + spriteConfig.Item_key + (elementIndex != 0 ? "_" + elementIndex : string.Empty);
    }

    /// <summary>
    /// Slot 1 gets no suffix, so key k gives "hi_k" for slot 1 and "hi_k2" for slot 2.
    /// </summary>
    public static string GetIconGameObjectName(string typeKey, int slotId = 1)
    {
        return "hi_" + typeKey + (slotId == 1 ? string.Empty : slotId.ToString());
    }

    /// <summary>
    /// The result only tells an empty slot from a filled one; which item is shown does not change
    /// it.
    /// </summary>
    public static string GetIconBackgroundSprite(EquipmentItemDefinition itemDefinition = null, bool cannotBeDefault = true)
    {
        if (itemDefinition == null) {
            return "item_bkg_default_empty";
        }
        
        return "item_bkg_default";
    }

    public static string GetIconEquipmentSprite(string itemSpriteKey, EquipmentItemDefinition itemDefinition = null, bool cannotBeDefault = true)
    {
        if(itemDefinition == null)
        {
            return "item_placeholders_" + itemSpriteKey;
        }

        // Takes the key whose value is the item's group; FirstOrDefault yields 0 when no group
        // matches.
        int itemGroupIdentifier = HeroEquipmentState.EquipmentGroups.FirstOrDefault(x => x.Value == itemDefinition.ItemGroup).Key;
        return "icon_" + itemSpriteKey + string.Empty + itemGroupIdentifier;
    }

    public void SetupItemsPlaceHolders(GameObject parent, bool isPreset = false, int presetSlot = 0)
    {
        foreach (HeroEquipmentState.EquipmentItemSprite equipmentItemSprite in HeroEquipmentState.EquipmentConfigurationSettings)
        {
            var itemKey = equipmentItemSprite.Item_key;
            var itemSlot = equipmentItemSprite.SlotId;
            var element = parent.GetComponentsInChildren<UIHeroItem>(true).FirstOrDefault(x => x.name == GetIconGameObjectName(itemKey, itemSlot));

            if (element == null) {
                continue;
            }

            // The second slot of a type stays locked until research unlocks the extra slot.
            if (itemSlot == 2 && !Game.Instance.Requirements.ResearchRequirements.ExtraEquipmentSlotUnlocked())
            {
                element.SetItemAvailableForUnlock();
            } else
            {
                var equipedItem = element.SetItem(itemKey, isPreset, itemSlot, false, presetSlot);
                // Preset views only update the icons and leave the hero figure unchanged.
                if (!isPreset)
                {
                    StartCoroutine(EquipHero(equipmentItemSprite, equipedItem));
                }
            }
        }
    }
    
    /// <summary>
    /// All work runs before the single yield, so StartCoroutine updates the body sprites
    /// immediately, within the calling frame.
    /// </summary>
    IEnumerator EquipHero(HeroEquipmentState.EquipmentItemSprite spriteConfig, EquipmentItemState equipedItem)
    {
        // Children are first narrowed by a substring match on the item key, then matched per
        // element by exact name.
        var childTransforms = equipmentVisualParent.GetComponentsInChildren<UISprite>(true).Where(x => x.name.Contains(spriteConfig.Item_key)).ToArray();

        bool shouldAnimate = false;
        
        foreach(var element in spriteConfig.Elements)
        {
            var iconSpriteName = GetEquipmentGameObjectName(spriteConfig, element.Index);
            var child = childTransforms.FirstOrDefault(x => x.name == iconSpriteName);

            if (child != null) {
                // An empty slot hides every element sprite of its type.
                NGUITools.SetActive(child.gameObject, equipedItem != null);

                if (equipedItem != null) {
                    int itemGroupIdentifier = HeroEquipmentState.EquipmentGroups.First(x => x.Value == equipedItem.GetItemDefinition().ItemGroup).Key;
                    child.spriteName = GetSpriteName(spriteConfig, element.Index, itemGroupIdentifier);
                    child.MakePixelPerfect();
                    // Group identifiers start at 1 while the arrays are zero-based, so group 1
                    // reads index 0 of the positions, scales and depths.
                    child.transform.localPosition = (Vector3)element.PositionsEquipmentGroup[itemGroupIdentifier - 1];
                    if (shouldAnimate)
                    {
                        AnimateFX(child, Vector3.one * element.Scales[itemGroupIdentifier - 1]);
                    }
                    else
                    {
                        child.transform.localScale = Vector3.one * element.Scales[itemGroupIdentifier - 1];
                    }

                    // A negative configured depth keeps the sprite's existing depth.
                    if (element.Depths[itemGroupIdentifier - 1] >= 0)
                    {
                        child.depth = element.Depths[itemGroupIdentifier - 1];
                    }
                }
            }
        }

        yield return null;
    }

    /// <summary>
    /// Waits 1.4 s, pops the sprite to 1.2 scale while it is still at alpha 0, fades it in, then
    /// eases it to normalScale. OnComplete sets normalScale again so the final scale is exact.
    /// </summary>
    void AnimateFX(UISprite equipment, Vector3 normalScale)
    {
        var sequence = new Sequence(new SequenceParms().Id("sequence_011").OnComplete(() =>
        {
            equipment.transform.localScale = normalScale;
        }));
        sequence.AppendInterval(1.4f);
        equipment.alpha = 0;
        sequence.Append(HOTween.To(equipment.transform, 0.05f, "localScale", new Vector3(1.2f , 1.2f, 1.2f)));
        sequence.Append(HOTween.To(equipment, 0.2f, "alpha", 1f));
        sequence.Append(HOTween.To(equipment.transform, 0.2f, "localScale", normalScale, false, EaseType.EaseOutQuad));

        sequence.Play();
    }
}
