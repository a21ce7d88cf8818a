/*
 * Overlay for buying several units of one alliance store item, where a slider, a text input and
 * less/more buttons choose the amount. ShowBuyItemOverlay loads the item and toggles the overlay
 * visible. Slider changes go through SetSlider, which sets itemNumber and the shown cost. Typed
 * text is clamped by CheckSliderInput and moved onto the slider on submit. GetItem sends the
 * purchase for itemNumber units and, on success, rebuilds the store list and hides the overlay.
 */
using I2.Loc;
using System;
using System.Collections;
using UnityEngine;

public class UIAllianceStoreBuyOverlay : MonoBehaviour
{
    public UIAllianceStore allianceStore;
    public UISprite icon;
    public UILabel itemName;
    public UILabel description;
    public UILabel unitCost;
    public UILabel cost;
    public UISlider slider;
    public UIInput input;
    public UIButton getItemButton;
    public UIButton lessButton;
    public UIButton moreButton;
    private Item activeItem;
    private uint itemNumber;

    /// <summary>
    /// The most units the current points can buy, e.g. 1000 points at a cost of 300 gives 3.
    /// </summary>
    uint maxItems
    {
        get
        {
            return (uint)(Game.Instance.AlliancePoints / this.activeItem.GoldCost);
        }
    }

    void Start()
    {
        EventDelegate.Set(this.slider.onChange, this.SetSlider);
        EventDelegate.Set(this.input.onChange, this.CheckSliderInput);
        EventDelegate.Set(this.input.onSubmit, this.SetSliderInput);
        EventDelegate.Set(this.getItemButton.onClick, GetItem);
    }

    public void GetItem()
    {
        StartCoroutine(IGetItem());
    }

    IEnumerator IGetItem()
    {
        Response response = new Response();
        this.getItemButton.isEnabled = false;

        yield return StartCoroutine(RequestManager.Instance.PurchaseAllianceStoreItem(response, this.activeItem.Id, this.itemNumber));

        // Only code 500 is treated as failure; any other code counts as success.
        if (response.Code == 500)
        {
            UINotification.Instance.Show(ScriptLocalization.ActionNotCompleted, ScriptLocalization.PleaseTryAgainLater, "error_icon");
        }
        else
        {
            // The list is rebuilt so costs and colors reflect the spent points. ToggleOverlay
            // hides the overlay here because it is visible at this point.
            allianceStore.ClearView(false);
            allianceStore.ShowAllianceItems(Game.Instance.Items.GetAllianceStoreItems());

            this.ToggleOverlay();
            UINotification.Instance.Show(I2.Loc.ScriptLocalization.ConfirmationGetItemTitle, I2.Loc.ScriptLocalization.ConfirmationGetItemMessage.Replace("{ITEM_AMOUNT}", this.itemNumber.ToString()).Replace("{ITEM_NAME}", this.activeItem.GetTitle()), this.activeItem.GetIconSpriteName());
        }

        this.getItemButton.isEnabled = true;
    }

    public void ToggleOverlay()
    {
        NGUITools.SetActive(this.gameObject, !this.gameObject.activeSelf);
    }

    public void ShowBuyItemOverlay(Item item)
    {
        this.activeItem = item;

        this.icon.spriteName = item.GetIconSpriteName();
        this.itemName.text = item.GetTitle();
        // Both labels start at the unit price, that is, the cost of one unit.
        this.cost.text = this.unitCost.text = Utils.FormatNumber(item.GoldCost);
        this.slider.value = 0;

        this.description.text = item.GetDescription();

        // When even one unit is unaffordable, every control is disabled, amount and cost show 0,
        // and the unit cost turns bold red. Otherwise the controls are enabled with an amount of
        // 1.
        if (Game.Instance.AlliancePoints < item.GoldCost)
        {
            getItemButton.isEnabled = false;
            lessButton.isEnabled = false;
            moreButton.isEnabled = false;

            this.input.value = "0";
            this.cost.text = "0";

            this.slider.enabled = false;
            this.slider.backgroundWidget.GetComponent<Collider>().enabled = false;
            this.slider.thumb.GetComponent<Collider>().enabled = false;

            this.unitCost.color = Color.red;
            this.unitCost.fontStyle = FontStyle.Bold;
        }
        else
        {
            getItemButton.isEnabled = true;
            lessButton.isEnabled = true;
            moreButton.isEnabled = true;

            this.input.value = "1";

            this.slider.enabled = true;
            this.slider.backgroundWidget.GetComponent<Collider>().enabled = true;
            this.slider.thumb.GetComponent<Collider>().enabled = true;

            this.unitCost.color = this.itemName.color;
            this.unitCost.fontStyle = FontStyle.Normal;
        }

        // The overlay is toggled rather than forced on, so it must be hidden when this is called.
        ToggleOverlay();
    }

    public void LessItems()
    {
        // Steps the slider by one unit's share of its range, e.g. 0.25 when maxItems is 4.
        this.slider.value -= 1f / maxItems;
    }

    public void MoreItems()
    {
        this.slider.value += 1f / maxItems;
    }

    public void SetSlider()
    {
        // The slider's 0 to 1 range maps linearly onto 1 to maxItems, so a value of 0.5 with
        // maxItems 5 gives 3. Without a current progress bar, the maximum is used.
        float nr = UIProgressBar.current != null ? Mathf.Lerp(1, maxItems, UIProgressBar.current.value) : maxItems;
        this.itemNumber = ConvertJson.ToUInt32(nr);

        this.input.value = Utils.FormatNumber(itemNumber);
        this.cost.text = Utils.FormatNumber(this.itemNumber * this.activeItem.GoldCost);
    }

    public void CheckSliderInput()
    {
        string value = UIInput.current.value;

        value = NGUIText.StripSymbols(value);
        if (!string.IsNullOrEmpty(value))
        {

            float result;
            if (float.TryParse(value, out result))
            {
                // After symbols are stripped, a typed zero or unparseable text becomes 1, and
                // values above maxItems are capped.
                if (result == 0)
                {
                    UIInput.current.value = "1";
                }
                else if (result > maxItems)
                {
                    UIInput.current.value = maxItems.ToString();
                }
            }
            else
            {
                UIInput.current.value = "1";
            }
        }
    }

    public void SetSliderInput()
    {
        // onChange is detached while the slider moves. The slider write triggers SetSlider, which
        // writes the input and would otherwise rerun the check.
        EventDelegate.Remove(this.input.onChange, CheckSliderInput);
        if (!string.IsNullOrEmpty(input.value) && float.Parse(input.value) != 0)
        {
            // The slider becomes the typed amount over maxItems, rounded to six decimals, e.g. 2
            // of 4 gives 0.5. Empty or zero input moves it to the end.
            this.slider.value = maxItems == 0 ? 0 : (float)Math.Round((decimal)(float.Parse(input.value) / maxItems), 6);
        }
        else
        {
            this.slider.value = 1f;
        }

        EventDelegate.Set(this.input.onChange, CheckSliderInput);
    }
}
