/*
 * Turns a boost item from its JSON record into an item that names, labels and applies a timed
 * booster. The constructor reads "category" into BoostName, which then drives the item category,
 * sort position, icon, localized texts and every conflict rule. The "seconds" field becomes
 * Quantity and "bonusValue" becomes BonusValue. The SetItemFor methods wire the use and purchase
 * buttons through HandleBoostIfPossible, which may ask for confirmation before running the given
 * action. AfterUseItem then adds a Booster built from the item to Game.Instance.ActiveBoosts and
 * drops the boosters that cannot run alongside it.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using I2.Loc;
using SimpleJson;
using UnityEngine;

public class ItemBoost : Item
{
    /// <summary>
    /// The conflicting booster found by the most recent HandleBoostIfPossible call. It is reset to
    /// null at the start of each check, so a match from an earlier click cannot trigger a prompt.
    /// </summary>
    private Booster otherActiveBooster;
    /// <summary>
    /// Names of the boosters that conflict with this one, rebuilt on every check. The list is
    /// cleared first because it stays on the instance between clicks.
    /// </summary>
    private List<string> otherBoosters = new List<string>();

    public ItemBoost(JSONNode itemObject)
    {
        object obj;

        // The result of TryGetValue is not checked, so whatever obj holds after the call is
        // converted into BoostName.
        itemObject.TryGetValue("category", out obj);
        BoostName = ConvertJson.ToString(obj);

        // The nine troop, shield, scout and march size names go to the War category. Any other
        // name, including one not listed here, falls to Special.
        switch (BoostName)
        {
            case "troopAttackBooster":
            case "troopAttackDebuffBooster":
            case "troopDefenseBooster":
            case "troopDefenseDebuffBooster":
            case "peaceShield":
            case "antiscoutBooster":
            case "marchSizeBooster":
            case "troopHealthBooster":
            case "troopHealthDebuffBooster":
                {
                    ItemCategory = ItemsHandler.ItemCategory.War;
                    break;
                }
            default:
                {
                    ItemCategory = ItemsHandler.ItemCategory.Special;
                    break;
                }
        }

        // Position of BoostName among the values of ItemsHandler.AvailableBoosts. List.IndexOf
        // gives -1 when the name is not there.
        OrderIndex = ItemsHandler.AvailableBoosts.Values.ToList().IndexOf(BoostName);

        // Quantity defaults to 1 and is replaced by the "seconds" value when present. For boosts
        // it is therefore a duration in seconds, which FormatTimeFriendly renders in the texts.
        Quantity = 1;

        if (itemObject.TryGetValue("seconds", out obj))
        {
            Quantity = ConvertJson.ToUInt32(obj);
        }

        // BonusValue stays 0 when "bonusValue" is absent, which also keeps the big special label
        // hidden in the SetItemFor methods.
        if(itemObject.TryGetValue("bonusValue", out obj))
            BonusValue = ConvertJson.ToUInt32(obj);
    }

    public string BoostName { get; private set; }
    public uint BonusValue { get; private set; }
    public override bool CanUseMultiple { get { return false; } }

    /// <summary>
    /// Attack and defense boosters with a Quantity of exactly 7200 get their own sprite:
    /// troopAttackBooster with 7200 gives "troopAttackBooster_special", while with 3600 it gives
    /// "troopAttackBooster". Every other name is used as the sprite name unchanged.
    /// </summary>
    public override string GetIconSpriteName()
    {
        switch (BoostName)
        {
            case "troopAttackBooster":
            case "troopDefenseBooster":
                if (Quantity == 7200)
                    return BoostName + "_special";
                break;
        }

        return BoostName;
    }

    public override string GetTitle()
    {
        // Looks up BoostName + "ItemTitle", then fills {TIME} with the formatted Quantity and
        // {PERCENT} with BonusValue; for example, a BonusValue of 20 turns "{PERCENT}" into "20".
        string title = ScriptLocalization.Get(BoostName + "ItemTitle", false).Replace("{TIME}",Utils.FormatTimeFriendly(Quantity)).Replace("{PERCENT}", BonusValue.ToString());
        // For right-to-left languages the text goes through ApplyRTLfix after substitution, so the
        // placeholders are already filled when it is reordered.
        if (LocalizationManager.IsRight2Left)
        {
            title = LocalizationManager.ApplyRTLfix(title, 30, false);
        }
        return title;
    }

    public override string GetDescription()
    {
        // Same substitution as GetTitle, using the BoostName + "ItemDescription" key.
        string description = ScriptLocalization.Get(BoostName + "ItemDescription", false).Replace("{TIME}",Utils.FormatTimeFriendly(Quantity)).Replace("{PERCENT}", BonusValue.ToString());
        if (LocalizationManager.IsRight2Left)
        {
            description = LocalizationManager.ApplyRTLfix(description, 30, false);
        }
        return description;
    }

    /// <summary>
    /// Runs action either at once or behind a confirmation modal. If the same booster is still
    /// running, it shows a replace prompt. If one of the seven troop or antiscout boosters has a
    /// conflicting booster still running, it shows a prompt naming that booster. In every other
    /// case the action runs directly.
    /// </summary>
    private void HandleBoostIfPossible(UIItem uiItem, Action action)
    {
        bool replaceSameBooster = false;

        // Looks for an active booster with the same name. A match with TimeLeft 0 does not count
        // as a replacement.
        Booster activeBooster = Game.Instance.ActiveBoosts.Find(x => x.BoosterName == BoostName);

        if (activeBooster != null && activeBooster.TimeLeft > 0)
        {
            replaceSameBooster = true;
        }

        // Checked after the same-name lookup but before any modal, so a refused boost returns here
        // without running action or opening a modal in this method.
        if (!UseItemConditions.CanUseBoost(this))
        {
            return;
        }

        // Confirming runs action and then closes the modal; cancelling only closes it.
        if (replaceSameBooster)
        {
            GameManager.Instance.uiModals.generalModalWithConfirmation.SetValues(() =>
            {
                action.Invoke();
                GameManager.Instance.uiModals.generalModalWithConfirmation.CloseModal();
            }, GameManager.Instance.uiModals.generalModalWithConfirmation.CloseModal, ScriptLocalization.ReplaceBoostPopUp, ScriptLocalization.Get("ReplaceBoostDescription", false, 40));

            UIModal.Instance.Show(GameManager.Instance.uiModals.generalModalWithConfirmation.gameObject, 0f);
        }
        else if (BoostName == Booster.CustomBoosters.troopAttackBooster.ToString() || BoostName == Booster.CustomBoosters.troopDefenseBooster.ToString() || BoostName == Booster.CustomBoosters.antiscoutBooster.ToString()
            || BoostName == Booster.CustomBoosters.troopHealthBooster.ToString() || BoostName == Booster.CustomBoosters.troopHealthDebuffBooster.ToString() || BoostName == Booster.CustomBoosters.troopDefenseDebuffBooster.ToString() || BoostName == Booster.CustomBoosters.troopAttackDebuffBooster.ToString())
        {
            // Only the troop attack, defense and health boosters, their three debuff forms and
            // antiscout reach this branch. Peace shield and march size boosters skip the conflict
            // check.
            string boosterName = string.Empty;
            otherBoosters.Clear();
            otherActiveBooster = null;
            // Each buff conflicts with the other two buffs and antiscout, and each debuff with the
            // other two debuffs and antiscout. Antiscout conflicts with all six. AfterUseItem
            // removes exactly these sets, so change both places together.
            if (BoostName == Booster.CustomBoosters.troopAttackBooster.ToString())
            {
                otherBoosters.Add(Booster.CustomBoosters.troopDefenseBooster.ToString());
                otherBoosters.Add(Booster.CustomBoosters.troopHealthBooster.ToString());
                otherBoosters.Add(Booster.CustomBoosters.antiscoutBooster.ToString());
            }
            else if (BoostName == Booster.CustomBoosters.troopDefenseBooster.ToString())
            {
                otherBoosters.Add(Booster.CustomBoosters.troopAttackBooster.ToString());
                otherBoosters.Add(Booster.CustomBoosters.troopHealthBooster.ToString());
                otherBoosters.Add(Booster.CustomBoosters.antiscoutBooster.ToString());
            }
            else if (BoostName == Booster.CustomBoosters.troopHealthBooster.ToString())
            {
                otherBoosters.Add(Booster.CustomBoosters.troopAttackBooster.ToString());
                otherBoosters.Add(Booster.CustomBoosters.troopDefenseBooster.ToString());
                otherBoosters.Add(Booster.CustomBoosters.antiscoutBooster.ToString());
            }
            else if (BoostName == Booster.CustomBoosters.troopHealthDebuffBooster.ToString())
            {
                otherBoosters.Add(Booster.CustomBoosters.troopAttackDebuffBooster.ToString());
                otherBoosters.Add(Booster.CustomBoosters.troopDefenseDebuffBooster.ToString());
                otherBoosters.Add(Booster.CustomBoosters.antiscoutBooster.ToString());
            }
            else if (BoostName == Booster.CustomBoosters.troopDefenseDebuffBooster.ToString())
            {
                otherBoosters.Add(Booster.CustomBoosters.troopAttackDebuffBooster.ToString());
                otherBoosters.Add(Booster.CustomBoosters.troopHealthDebuffBooster.ToString());
                otherBoosters.Add(Booster.CustomBoosters.antiscoutBooster.ToString());
            }
            else if (BoostName == Booster.CustomBoosters.troopAttackDebuffBooster.ToString())
            {
                otherBoosters.Add(Booster.CustomBoosters.troopHealthDebuffBooster.ToString());
                otherBoosters.Add(Booster.CustomBoosters.troopDefenseDebuffBooster.ToString());
                otherBoosters.Add(Booster.CustomBoosters.antiscoutBooster.ToString());
            }
            else if (BoostName == Booster.CustomBoosters.antiscoutBooster.ToString())
            {
                otherBoosters.Add(Booster.CustomBoosters.troopAttackBooster.ToString());
                otherBoosters.Add(Booster.CustomBoosters.troopAttackDebuffBooster.ToString());
                otherBoosters.Add(Booster.CustomBoosters.troopDefenseBooster.ToString());
                otherBoosters.Add(Booster.CustomBoosters.troopDefenseDebuffBooster.ToString());
                otherBoosters.Add(Booster.CustomBoosters.troopHealthBooster.ToString());
                otherBoosters.Add(Booster.CustomBoosters.troopHealthDebuffBooster.ToString());
            }
            // Every active booster is compared with every conflicting name, and each hit
            // overwrites the previous one. Only the last matching entry in ActiveBoosts is kept
            // and checked.
            for (int i = 0; i < Game.Instance.ActiveBoosts.Count; i++)
            {
                for (int j = 0; j < otherBoosters.Count; j++)
                {
                    if (Game.Instance.ActiveBoosts[i].BoosterName == otherBoosters[j])
                    {
                        boosterName = otherBoosters[j];
                        otherActiveBooster = Game.Instance.ActiveBoosts[i];
                    }
                }
            }
            // Example: using troopDefenseBooster while troopAttackBooster is active with TimeLeft
            // 300 opens a prompt in which {ACTIVE_BOOSTER} becomes the "troopAttackBoosterTitle"
            // translation. With TimeLeft 0 the action runs at once.
            if (otherActiveBooster != null && otherActiveBooster.TimeLeft > 0)
            {

                GameManager.Instance.uiModals.generalModalWithConfirmation.SetValues(() =>
                {
                    action.Invoke();
                    GameManager.Instance.uiModals.generalModalWithConfirmation.CloseModal();
                }, GameManager.Instance.uiModals.generalModalWithConfirmation.CloseModal, ScriptLocalization.ReplaceBoostPopUp, ScriptLocalization.ReplaceAttackDefenseBoostDescription.Replace("{ACTIVE_BOOSTER}",ScriptLocalization.Get(boosterName + "Title")));

                UIModal.Instance.Show(GameManager.Instance.uiModals.generalModalWithConfirmation.gameObject, 0f);
            }
            else
            {
                action.Invoke();
            }
        }
        else
        {
            // Boosters outside the conflict groups, such as peaceShield or marchSizeBooster, run
            // the action directly when no same-name booster is running.
            action.Invoke();
        }
    }

    /// <summary>
    /// Shows BonusValue as the big label only when it is above 0, sets the icon size and hides the
    /// info button.
    /// </summary>
    public override void SetItemForDisplay(UIItem uiItem, bool useButtonVisible = false)
    {
        base.SetItemForDisplay(uiItem, useButtonVisible);

        if (BonusValue > 0)
        {
            uiItem.SetSpecialLabelBig(BonusValue.ToString());
        }

        uiItem.SetIconSize(92, 92);

        uiItem.SetInfoButtonState(false);
        // Existing use-button handlers are dropped, so a reused UIItem calls only the handler
        // added below.
        uiItem.useButton.onClick.Clear();

        if (uiItem.useButton != null)
        {
            // Use goes through HandleBoostIfPossible, so the replace and conflict prompts appear
            // before UIItem.UseItem runs.
            EventDelegate.Add(uiItem.useButton.onClick, delegate ()
            {
                HandleBoostIfPossible(uiItem, uiItem.UseItem);
            });
        }
    }

    public override void SetItemForBuy(UIItem uiItem)
    {
        base.SetItemForBuy(uiItem);

        if (BonusValue > 0)
        {
            uiItem.SetSpecialLabelBig(BonusValue.ToString());
        }

        // Only the purchase button is cleared here. Buying goes straight to BuyItem without any
        // booster prompt.
        uiItem.purchaseButton.onClick.Clear();

        if (uiItem.purchaseButton != null)
        {
            EventDelegate.Add(uiItem.purchaseButton.onClick, uiItem.BuyItem);
        }

        if (uiItem.useButton != null)
        {
            EventDelegate.Add(uiItem.useButton.onClick, delegate ()
            {
                HandleBoostIfPossible(uiItem, uiItem.UseItem);
            });

            uiItem.SetUseButtonState(true);
            // The use button stays visible but is enabled only while Amount is above 0; for
            // example, Amount 0 shows a disabled button.
            uiItem.useButton.isEnabled = (Amount > 0);
        }
    }

    public override void SetItemForBuyAndUse(UIItem uiItem)
    {
        base.SetItemForBuyAndUse(uiItem);

        if (BonusValue > 0)
        {
            uiItem.SetSpecialLabelBig(BonusValue.ToString());
        }

        uiItem.purchaseButton.onClick.Clear();

        if (uiItem.purchaseButton != null)
        {
            // Buy-and-use passes BuyAndUseItem through the same prompts as plain use.
            EventDelegate.Add(uiItem.purchaseButton.onClick, delegate ()
            {
                HandleBoostIfPossible(uiItem, uiItem.BuyAndUseItem);
            });
        }
    }

    /// <summary>
    /// The Is helpers compare BoostName with the CustomBoosters enum member names, so the JSON
    /// category must match those names exactly, including case.
    /// </summary>
    public bool IsPeaceShield()
    {
        return BoostName == Booster.CustomBoosters.peaceShield.ToString();
    }

    public bool IsTroopAttackBooster()
    {
        return BoostName == Booster.CustomBoosters.troopAttackBooster.ToString();
    }

    public bool IsTroopDefenseBooster()
    {
        return BoostName == Booster.CustomBoosters.troopDefenseBooster.ToString();
    }

    public bool IsAntiscoutBooster()
    {
        return BoostName == Booster.CustomBoosters.antiscoutBooster.ToString();
    }

    public bool IsTroopAttackDebuffBooster()
    {
        return BoostName == Booster.CustomBoosters.troopAttackDebuffBooster.ToString();
    }

    public bool IsTroopDefenseDebuffBooster()
    {
        return BoostName == Booster.CustomBoosters.troopDefenseDebuffBooster.ToString();
    }

    public bool IsTroopHealthBooster()
    {
        return BoostName == Booster.CustomBoosters.troopHealthBooster.ToString();
    }

    public bool IsTroopHealthDebuffBooster()
    {
        return BoostName == Booster.CustomBoosters.troopHealthDebuffBooster.ToString();
    }

    /// <summary>
    /// Works on the item argument rather than this instance. It casts that argument to ItemBoost
    /// and builds the new Booster from its Quantity, BonusValue and BoostName.
    /// </summary>
    public override void AfterUseItem(Item item, uint amount, Response response)
    {
        ItemBoost itemBoost = item as ItemBoost;

        // The new booster is added first, and the conflicting entries are removed afterwards.
        Game.Instance.AddActiveBoost(new Booster(itemBoost.Quantity, itemBoost.BonusValue, itemBoost.BoostName));

        // Peace shields are also handed to GameManager.AddPieceShield and remove no other booster.
        if (itemBoost.IsPeaceShield())
        {
            GameManager.Instance.AddPieceShield(item);
        }
        else if (itemBoost.IsTroopAttackBooster())
        {
            Game.Instance.ActiveBoosts.RemoveAll(b => b.IsTroopDefenseBooster());
            Game.Instance.ActiveBoosts.RemoveAll(b => b.IsTroopHealthBooster());
            Game.Instance.ActiveBoosts.RemoveAll(b => b.IsAntiscoutBooster());
        }
        else if (itemBoost.IsTroopDefenseBooster())
        {
            Game.Instance.ActiveBoosts.RemoveAll(b => b.IsAntiscoutBooster());
            Game.Instance.ActiveBoosts.RemoveAll(b => b.IsTroopAttackBooster());
            Game.Instance.ActiveBoosts.RemoveAll(b => b.IsTroopHealthBooster());
        }
        else if (itemBoost.IsTroopHealthBooster())
        {
            Game.Instance.ActiveBoosts.RemoveAll(b => b.IsTroopAttackBooster());
            Game.Instance.ActiveBoosts.RemoveAll(b => b.IsTroopDefenseBooster());
            Game.Instance.ActiveBoosts.RemoveAll(b => b.IsAntiscoutBooster());
        }
        else if (itemBoost.IsTroopHealthDebuffBooster())
        {
            Game.Instance.ActiveBoosts.RemoveAll(b => b.IsTroopAttackDebuffBooster());
            Game.Instance.ActiveBoosts.RemoveAll(b => b.IsTroopDefenseDebuffBooster());
            Game.Instance.ActiveBoosts.RemoveAll(b => b.IsAntiscoutBooster());
        }
        else if (itemBoost.IsTroopDefenseDebuffBooster())
        {
            Game.Instance.ActiveBoosts.RemoveAll(b => b.IsTroopAttackDebuffBooster());
            Game.Instance.ActiveBoosts.RemoveAll(b => b.IsTroopHealthDebuffBooster());
            Game.Instance.ActiveBoosts.RemoveAll(b => b.IsAntiscoutBooster());
        }
        else if (itemBoost.IsTroopAttackDebuffBooster())
        {
            Game.Instance.ActiveBoosts.RemoveAll(b => b.IsTroopDefenseDebuffBooster());
            Game.Instance.ActiveBoosts.RemoveAll(b => b.IsTroopHealthDebuffBooster());
            Game.Instance.ActiveBoosts.RemoveAll(b => b.IsAntiscoutBooster());
        }
        else if (itemBoost.IsAntiscoutBooster())
        {
            Game.Instance.ActiveBoosts.RemoveAll(b => b.IsTroopAttackBooster());
            Game.Instance.ActiveBoosts.RemoveAll(b => b.IsTroopAttackDebuffBooster());
            Game.Instance.ActiveBoosts.RemoveAll(b => b.IsTroopDefenseBooster());
            Game.Instance.ActiveBoosts.RemoveAll(b => b.IsTroopDefenseDebuffBooster());
            Game.Instance.ActiveBoosts.RemoveAll(b => b.IsTroopHealthBooster());
            Game.Instance.ActiveBoosts.RemoveAll(b => b.IsTroopHealthDebuffBooster());
        }

        // Every branch ends by returning to the previous window.
        UIWindow.GoBack();
    }
}
