/*
 * Lets the user rename their profile by spending an owned name-change item, or by buying one with
 * gold when none is owned. OnEnable prefills the input, subscribes to UpdateUserName and decides
 * through HandleUseItem which item and button style apply. SubmitName sends the request, and the
 * result comes back later in OnUpdateUserName. The subscription lasts only while the object is
 * enabled.
 */
using UnityEngine;

public class UIModalChangeName : MonoBehaviour 
{
    public UIInput nameInput;
    public UILabel infoLabel;
    public UILabel charsLeftLabel;
    public UILabel profileNameLabel;
    public UILabel heroNameLabel;
    public UIButton changeNameButton;
    public UILabel changeNameButtonLabel;

    private Timer closeModal;
    private string strippedText;
    private Item changePlayerNameItem;
    private bool userHasItem;

    void OnEnable()
    {
        nameInput.defaultText = Game.Instance.User.Name;
        nameInput.value = Game.Instance.User.Name;
        nameInput.isSelected = true;
        GameManager.UpdateUserName += OnUpdateUserName;
        UpdateCharsLeftLabel();
        
        HandleUseItem();
    }

    private void OnDisable()
    {
        GameManager.UpdateUserName -= OnUpdateUserName;
    }

    /// <summary>
    /// Shows the current length of the input label's text over a fixed 12, e.g. a 5-character name
    /// gives "5/12".
    /// </summary>
    private void UpdateCharsLeftLabel()
    {
        int maxCharacters = 12;
        maxCharacters = nameInput.label.text.Length;
        charsLeftLabel.text = maxCharacters + "/12";
    }

    public void OnValueChanged()
    {
        UpdateCharsLeftLabel();
    }

    public void SubmitName()
    {
        // The stripped value is kept in a field because OnUpdateUserName needs it later to update
        // the labels once the answer arrives.
        strippedText = NGUIText.StripSymbols(nameInput.value); //we will use this variable in OnUpdateUserName

        // Empty names and names equal to the current one send nothing.
        if (!string.IsNullOrEmpty(strippedText) && !strippedText.Equals(Game.Instance.User.Name))
        {
            if(userHasItem)
            {
                GameManager.Instance.UseItem(changePlayerNameItem, 1, null, strippedText);
            }
            else
            {
                // Without an owned item the store item must be bought; if the gold check fails,
                // nothing is sent.
                if (GameManager.Instance.CheckIfEnoughGoldAvailable(changePlayerNameItem.GoldCost))
                {
                    GameManager.Instance.BuyAndUseItem(changePlayerNameItem, 1, null, strippedText);
                }
            }
        }
    }

    private void OnUpdateUserName(bool isValid)
    {
        if (isValid)
        {
            profileNameLabel.text = strippedText;
            heroNameLabel.text = I2.Loc.ScriptLocalization.LordOfPlayerName + " " + strippedText;

            // On success every open modal is closed, this one included, before the confirmation
            // notification appears.
            UIModal.Instance.HideAll();
            UINotification.Instance.Show(I2.Loc.ScriptLocalization.ConfirmationGetItemTitle, I2.Loc.ScriptLocalization.ChangeNameSuccessMessage, "advisor_circle");
        }
        else
        {
            infoLabel.color = Utils.HexToColor("D8004CFF");
            infoLabel.text = I2.Loc.ScriptLocalization.ChangeNameErrorMessage;
        }
    }

    private Item GetChangeNameItem()
    {
        // Sets userHasItem as a side effect, which HandleUseItem and SubmitName both rely on; when
        // no owned special item is an ItemChangeName, the store item is returned instead.
        Item item = Game.Instance.Items.GetMyItems(ItemsHandler.ItemCategory.Special).Find(x => x is ItemChangeName);
        userHasItem = item != null;

        if(!userHasItem)
        {
            item = Game.Instance.Items.GetChangeNameStoreItem();
        }

        return item;
    }

    private void HandleUseItem()
    {
        changePlayerNameItem = GetChangeNameItem();
        
        if (userHasItem)
        {
            infoLabel.text = I2.Loc.ScriptLocalization.ChangePlayerNameUseItemInfo;
            infoLabel.color = Color.white;
            changeNameButtonLabel.text = I2.Loc.ScriptLocalization.Change;
            // Colour components are divided by 255 because Unity's Color takes values from 0 to 1.
            changeNameButton.defaultColor = new Color(70f / 255f, 141f / 255f, 144f / 255f);
            changeNameButton.hover = new Color(70f / 255f, 141f / 255f, 144f / 255f);
            changeNameButton.pressed = new Color(70f / 255f, 141f / 255f, 144f / 255f);
        }
        else
        {
            // Fills the message template with an amount of 1 and the item's gold cost formatted as
            // a number.
            infoLabel.text = I2.Loc.ScriptLocalization.ChangePlayerNameItemMissing.Replace("{AMOUNT}", "1").Replace("{GOLD_COST}", Utils.FormatNumber(((long)changePlayerNameItem.GoldCost)));
            infoLabel.color = new Color(255f / 255f, 116f / 255f, 116f / 255f);
            changeNameButtonLabel.text = I2.Loc.ScriptLocalization.BuyAndUse;
            changeNameButton.defaultColor = new Color(216f / 255f, 111f / 255f, 35f / 255f);
            changeNameButton.hover = new Color(216f / 255f, 111f / 255f, 35f / 255f);
            changeNameButton.pressed = new Color(216f / 255f, 111f / 255f, 35f / 255f);
        }
    }


}
