/*
 * A quantity picker that combines a slider, a numeric input and plus and minus buttons, working in
 * the modes given by Kind. In store or alliance buying the cost is unit cost times amount. In use
 * mode there is no cost. In amount mode a resource quantity may spill into gold. Callers configure
 * it through SetAsBuy, SetAsUse or SetAsQuantity; each calls SetSliderInitialValues to set
 * maxValue and selectedAmount before Setup toggles the cost widgets and wires the main button.
 * After that the controls feed each other: slider moves update selectedAmount and the input text,
 * submitted input moves the slider, and the buttons move either. In amount mode maxValue switches
 * between the item and gold limits as the value crosses the item limit, and values are rounded up
 * to steps of 500 unless dontUseBigUnitFormat is set.
 */
using System;
using UnityEngine;

public class UIMoreItemsSlider : MonoBehaviour
{
    #region Inspector variables
    
    public UIButton getItemButton;
    public UISprite getItemButtonBackground;
    public UIProgressBar slider;
    public UIButton minusButton;
    public UIButton plusButton;
    public UIInput valueInput;
    public UILabel buttonGetLabel;
    
    [Header("Amount kind")]
    public UISprite iconA;
    public UILabel itemNameA;
    public UILabel descriptionLabelA;
    
    [Space(5)]
    public GameObject costItemParent;
    public UISprite costIcon;
    public UILabel unitCostLabel;
    
    [Header("Quantity kind")]
    public UISprite iconQ;
    public UILabel itemNameQ;
    public UILabel descriptionLabelQ;
    
    [Space(5)]
    public GameObject previewPresetParent;
    public UILabel presetLabelTitle;
    public UILabel presetLabelValue;
    
    [Space(10f)]
    public UILabel extraDetailsLabel;
    
    [Space(10f)]
    public GameObject totalCostParent;
    public UISprite totalCostIcon;
    public UILabel totalCostLabel;

    #endregion

    #region Private Members

    private Kind kind;
    /// <summary>
    /// Set by Setup from the caller's action and invoked with selectedAmount when the main button
    /// is clicked.
    /// </summary>
    private Action<uint> onButtonAction;

    /// <summary>
    /// Called only by OnMinusClick in amount mode, with the current step, before the input text is
    /// read.
    /// </summary>
    public Action<uint> onMinusAction;

    /// <summary>
    /// Current top of the slider range. In amount mode it is either maxValueItems or maxValueGold.
    /// </summary>
    private uint maxValue = 10;
    /// <summary>
    /// The wider range that amount mode switches to once the value goes past what the item limit
    /// covers.
    /// </summary>
    private uint maxValueGold = 10;
    private uint maxValueItems = 10;

    /// <summary>
    /// Last cost passed to HandleButton.
    /// </summary>
    public uint totalCost;

    /// <summary>
    /// Rounding step for amount mode; smallIntUnit replaces it when dontUseBigUnitFormat is set.
    /// </summary>
    private const int bigIntUnit = 500;
    private const int smallIntUnit = 1;

    /// <summary>
    /// Price per item in the buy modes; the total cost is selectedAmount times this.
    /// </summary>
    private uint unitCost;
    private uint selectedAmount = 0;
    private uint inputRealValue;
    private uint inputSummedValue;

    /// <summary>
    /// Step for plus and minus in amount mode: a tenth of maxValue, rounded up by FormatToBigUnit.
    /// For example, a maxValue of 12000 gives 1200, which becomes 1500.
    /// </summary>
    private uint quantityIncrementValue; // by how much the value is incremented

    //Stores use single unit, branding and reviver kits - bigint format
    private bool dontUseBigUnitFormat;

    #endregion

    #region Events

    public delegate void OnSliderChangedHandler(uint amount);

    public event OnSliderChangedHandler OnSliderChanged;

    #endregion

    #region Unity Methods

    private void Start()
    {
        // Set replaces any existing handlers instead of adding, so each event has exactly one
        // handler here.
        EventDelegate.Set(slider.onChange, SliderValueChanged);
        EventDelegate.Set(valueInput.onChange, CheckSliderInput);
        EventDelegate.Set(valueInput.onSubmit, SetSliderFromInput);
        // Starts with zero cost: the cost panel is hidden and the button gets its teal colour.
        HandleButton(0);
    }

    #endregion

    #region Private Methods
    private void Setup(Kind kind, Action<uint> ButtonAction, string costSprite = "", long itemCost = 0)
    {
        this.kind = kind;
        // The total-cost panel shows in every mode except use, but HandleButton below hides it
        // again when the cost is zero.
        NGUITools.SetActive(totalCostParent, kind != Kind.use);
        NGUITools.SetActive(costItemParent, kind == Kind.buyStore || kind == Kind.buyAlliance);

        if (kind != Kind.amount)
        {
            NGUITools.SetActive(previewPresetParent, false);
        }

        onButtonAction = ButtonAction;
        costIcon.spriteName = totalCostIcon.spriteName = costSprite;
        // This local shadows the totalCost field; HandleButton is what writes the field.
        uint totalCost = (this.selectedAmount * unitCost);
        if (kind != Kind.use)
        {
            HandleButton(totalCost);
        }

        // Shows the itemCost argument, which is 0 when the caller gives none, as for use and
        // amount.
        this.unitCostLabel.text = itemCost.FormatNumber();
        this.totalCostLabel.text = ((long)(this.selectedAmount * unitCost)).FormatNumber();
        EventDelegate.Set(getItemButton.onClick, OnButtonClick);

        // All three SetAs methods run SetSliderInitialValues first, so maxValue is current here.
        // Zero locks every control and marks the unit cost in red bold.
        if (this.maxValue == 0)
        {
            getItemButton.isEnabled = false;
            minusButton.isEnabled = false;
            plusButton.isEnabled = false;
            slider.enabled = false;
            slider.backgroundWidget.GetComponent<Collider>().enabled = false;
            slider.thumb.GetComponent<Collider>().enabled = false;
            unitCostLabel.color = Color.red;
            unitCostLabel.fontStyle = FontStyle.Bold;
        }
        else
        {
            getItemButton.isEnabled = true;
            minusButton.isEnabled = true;
            plusButton.isEnabled = true;
            slider.enabled = true;
            slider.backgroundWidget.GetComponent<Collider>().enabled = true;
            slider.thumb.GetComponent<Collider>().enabled = true;
            unitCostLabel.fontStyle = FontStyle.Normal;
        }
    }

    /// <summary>
    /// Sets the item as buy. From alliance should be set to true when we buy items from the AllianceKitWindow
    /// </summary>
    /// <param name="ButtonAction">Button action.</param>
    /// <param name="fromAlliance">If set to <c>true</c> from alliance.</param>
    /// <param name="item">Item.</param>
    /// <param name="maxValue">Max value.</param>
    public void SetAsBuy(Action<uint> ButtonAction, bool fromAlliance, Item item, uint maxValue)
    {
        dontUseBigUnitFormat = false;
        // GoldCost is used as the unit price in both buy modes; only the icon differs for alliance
        // purchases.
        unitCost = (uint)item.GoldCost;
        iconA.spriteName = item.GetIconSpriteName();
        itemNameA.text = item.GetTitle();
        descriptionLabelA.text = item.GetDescription();
        buttonGetLabel.text = I2.Loc.ScriptLocalization.GetItem;
        extraDetailsLabel.text = I2.Loc.ScriptLocalization.ItemsGetSelectHowManyItems;
        getItemButton.isEnabled = maxValue != 0;
        minusButton.isEnabled = maxValue != 0;
        plusButton.isEnabled = maxValue != 0;

        // Starts at 1 item, or at 0 when nothing can be bought; maxValue serves as both the item
        // and the gold limit.
        SetSliderInitialValues(Math.Min(maxValue, 1), maxValue, maxValue);
        Setup(fromAlliance ? Kind.buyAlliance : Kind.buyStore, ButtonAction, fromAlliance ? "alliance_points" : "gold_big", unitCost);
    }
    /// <summary>
    /// We need to pass a maxvalue because we can use MORE THAN we own now. After the lock version changes, we should be limiting to what we have,
    /// or we show red numbers when we can't use them
    /// </summary>
    /// <param name="ButtonAction"></param>
    /// <param name="item"></param>
    /// <param name="maxValue"></param>
    public void SetAsUse(Action<uint> ButtonAction, Item item, uint maxValue)
    {
        dontUseBigUnitFormat = false;
        getItemButton.isEnabled = true;
        minusButton.isEnabled = true;
        plusButton.isEnabled = true;

        var i = item.GoldCost;
        this.totalCostLabel.text = "0";
        iconA.spriteName = item.GetIconSpriteName();
        itemNameA.text = item.GetTitle();
        descriptionLabelA.text = item.GetDescription();
        buttonGetLabel.text = I2.Loc.ScriptLocalization.Use;
        extraDetailsLabel.text = I2.Loc.ScriptLocalization.ItemsUseSelectHowManyItems;
        // Use mode starts the selection at the full maximum.
        SetSliderInitialValues(maxValue, maxValue, maxValue);
        Setup(Kind.use, ButtonAction);
    }


    /// <summary>
    /// Sets the item as quantity. Use in stuffs like stores, reviver bags, etc.
    /// </summary>
    /// <param name="ButtonAction"></param>
    /// <param name="itemSpriteName"></param>
    /// <param name="itemTitle"></param>
    /// <param name="description"></param>
    /// <param name="presetQuantity"></param>
    /// <param name="maxValueItems"></param>
    /// <param name="maxValueGold"></param>
    /// <param name="storeSumQuantity"></param>
    /// <param name="dontUseBigUnitFormat">Should the quantities be formatted to big units - (e.g. use 500 as increment)</param>
    public uint SetAsQuantity(Action<uint> ButtonAction, string itemSpriteName, string itemTitle, string description,
        uint presetQuantity, uint maxValueItems, uint maxValueGold, uint storeSumQuantity,
        bool dontUseBigUnitFormat = false)
    {
        // Must be set before SetSliderInitialValues, which reads it to choose how the initial
        // value is rounded.
        this.dontUseBigUnitFormat = dontUseBigUnitFormat;
        getItemButton.isEnabled = true;
        minusButton.isEnabled = true;
        plusButton.isEnabled = true;
        buttonGetLabel.text = I2.Loc.ScriptLocalization.Use;
        iconQ.spriteName = itemSpriteName;
        itemNameQ.text = itemTitle;
        descriptionLabelQ.text = I2.Loc.ScriptLocalization.Get("ItemsResourcesToolTip");
        extraDetailsLabel.text = description;
        NGUITools.SetActive(previewPresetParent, presetQuantity != 0);

        // Kind is set here because SetSliderInitialValues checks it for big-unit rounding; Setup
        // assigns it again afterwards.
        this.kind = Kind.amount;
        var newInitialValue = SetSliderInitialValues(presetQuantity, maxValueItems, maxValueGold,
            storeSumQuantity);

        if (dontUseBigUnitFormat)
        {
            quantityIncrementValue = 1;
        }
        else
        {
            // For example, a maxValue of 4000 gives 400, which rounds up to a step of 500.
            quantityIncrementValue = FormatToBigUnit(this.maxValue / 10);
        }

        Setup(Kind.amount, ButtonAction, "gold_big");
        presetLabelValue.text = ((long)presetQuantity).FormatNumber();

        // Returns the chosen starting amount so the caller can compute its cost.
        return newInitialValue;
    }

    public uint SetSliderInitialValues(uint amount, uint maxValueItems, uint maxValueGold, uint storeSumQuantity = 0)
    {
        this.slider.value = 0;

        // An item limit of zero falls back to the gold limit so the slider still has a range.
        if (maxValueItems == 0)
        {
            maxValueItems = maxValueGold;
        }

        // The slider always starts on the item range.
        this.maxValue = this.maxValueItems = maxValueItems;
        this.maxValueGold = maxValueGold;

        bool bigUnit = kind == Kind.amount;
        uint formattedValue = 0;
        if (dontUseBigUnitFormat)
        {
            // Without rounding, a zero preset selects the full item limit.
            formattedValue = amount == 0 ? (maxValueItems == 0 ? 0 : maxValueItems) : amount;
        }
        else
        {
            // Amount mode rounds the preset up to a multiple of 500. With no preset it uses a
            // tenth of the item limit, so 3000 gives 300, which becomes 500. Other kinds keep the
            // amount as given.
            formattedValue = bigUnit ? FormatToBigUnit(amount > 0 ? amount : maxValueItems / 10) : amount;
        }

        valueInput.value = ((long)formattedValue).FormatNumber();
        selectedAmount = formattedValue;
        float value = float.Parse(valueInput.value);

        // The position is the value over the item limit; for example, 500 of 3000 gives about
        // 0.167.
        slider.value = maxValueItems == 0 ? 0 : value / maxValueItems;

        slider.ForceUpdate();

        // Listeners receive the initial amount just as they would a slider move.
        if (this.OnSliderChanged != null)
        {
            this.OnSliderChanged(this.selectedAmount);
        }

        slider.ForceUpdate();

        return formattedValue;
    }

    /// <summary>
    /// Lets the caller push its own computed cost and quantity text. Zero cost labels the button
    /// Use; any other cost labels it BuyAndUse.
    /// </summary>
    public void UpdateResults(string overflowValue, uint TotalCost, string totalQuantity)
    {
        HandleButton(TotalCost);
        buttonGetLabel.text = TotalCost <= 0 ? I2.Loc.ScriptLocalization.Use : I2.Loc.ScriptLocalization.BuyAndUse;
        valueInput.value = totalQuantity;
    }

    /// <summary>
    /// Zero cost hides the cost panel and colours the button teal. Any other cost shows the
    /// formatted cost on an orange button.
    /// </summary>
    private void HandleButton(uint cost)
    {
        totalCost = cost;
        if (cost == 0)
        {
            NGUITools.SetActive(totalCostParent, false);
            getItemButtonBackground.color = new Color(70 / 255.0f, 141 / 255.0f, 144 / 255.0f);
        }
        else
        {
            NGUITools.SetActive(totalCostParent, true);
            getItemButtonBackground.color = new Color(216 / 255f, 111 / 255f, 35 / 255f);
            totalCostLabel.text = ((long)cost).FormatNumber();
        }
    }

    /// <summary>
    /// Runs on every edit after symbols are stripped. Unparseable text becomes "0", and outside
    /// amount mode values above maxValue are clamped. Amount mode is not clamped because
    /// SetMaxLimit can widen the range.
    /// </summary>
    private void CheckSliderInput()
    {
        string value = UIInput.current.value;
        value = NGUIText.StripSymbols(value);

        if (!string.IsNullOrEmpty(value))
        {
            float parsedValue;
            if (float.TryParse(value, out parsedValue))
            {
                if (parsedValue == 0)
                {
                    UIInput.current.value = "0";
                }
                else if (kind != Kind.amount && parsedValue > maxValue)
                {
                    UIInput.current.value = maxValue.ToString();
                }
            }
            else
            {
                UIInput.current.value = "0";
            }
        }
    }

    private void SliderValueChanged()
    {
        // Maps the slider's 0 to 1 position onto 0 to maxValue; for example, 0.25 of 40 gives 10.
        var value = Mathf.Lerp(0, maxValue, slider.value);
        this.selectedAmount = ConvertJson.ToUInt32(value);
        switch (kind)
        {
            case Kind.use:
                valueInput.value = ((long)this.selectedAmount).FormatNumber();
                // Disables plus once the slider reaches its end.
                this.plusButton.isEnabled = slider.value < 1;
                break;
            case Kind.buyStore:
            case Kind.buyAlliance:
                uint totalCost = (this.selectedAmount * unitCost);
                this.totalCostLabel.text = ((long)totalCost).FormatNumber();
                HandleButton(totalCost);
                valueInput.value = ((long)this.selectedAmount).FormatNumber();
                this.plusButton.isEnabled = slider.value < 1;
                break;
            case Kind.amount:
                // Amount mode may switch ranges based on the unrounded value.
                SetMaxLimit(value);
                // Only the displayed text is rounded up to a step; selectedAmount keeps the
                // unrounded value.
                valueInput.value = ((long)FormatToBigUnit(this.selectedAmount)).FormatNumber();
                break;
        }

        minusButton.isEnabled = slider.value > 0;

        if (this.OnSliderChanged != null)
        {
            this.OnSliderChanged(selectedAmount);
        }
    }

    private void SetSliderFromInput()
    {
        // While this runs, text written back into the input by slider updates is not re-checked by
        // CheckSliderInput; the handler is restored at the end.
        EventDelegate.Remove(valueInput.onChange, CheckSliderInput);
        float value;
        // A failed parse leaves value at 0, which sends the slider to the start.
        float.TryParse(valueInput.value, out value);

        if (kind == Kind.amount) // Is not dont use big unit format since amount is always buy
        {
            // The value is rounded and the range chosen before the position is computed, so the
            // position uses the final maxValue.
            value = FormatToBigUnit(value);
            SetMaxLimit(value);
        }

        if (!string.IsNullOrEmpty(valueInput.value) && value != 0)
        {
            slider.value = (float)Math.Round(value / maxValue, 6);
        }
        else //negative or no value
        {
            slider.value = 0;
        }

        EventDelegate.Set(valueInput.onChange, CheckSliderInput);
    }

    /// <summary>
    /// Format values to big unit as displayed in current value change
    /// </summary>
    private uint FormatToBigUnit(float val)
    {
        int increment;
        if (dontUseBigUnitFormat)
        {
            increment = smallIntUnit;
        }
        else
        {
            increment = bigIntUnit;
        }

        // Drops the fraction, then rounds up to the next multiple of the step. With a step of 500,
        // 1201 becomes 1500 and 1000 stays 1000.
        return (uint)((int)val / increment * increment + ((int)val % increment > 0 ? increment : 0));
    }

    /// <summary>
    /// A value above the current limit widens the range to the gold limit; a value below the item
    /// limit narrows it back. Each switch recomputes the step.
    /// </summary>
    private void SetMaxLimit(float inputValue)
    {
        if (inputValue > this.maxValue && this.maxValue != this.maxValueGold)
        {
            this.maxValue = this.maxValueGold;
            quantityIncrementValue = FormatToBigUnit(this.maxValue / 10);
        }

        if (inputValue < maxValueItems && this.maxValue != this.maxValueItems)
        {
            this.maxValue = this.maxValueItems;
            quantityIncrementValue = FormatToBigUnit(this.maxValue / 10);
        }
    }

    private void OnButtonClick()
    {
        onButtonAction(selectedAmount);
    }

    #endregion

    #region Public Methods
    public void OnMinusClick()
    {
        // In amount mode this method does not move the slider itself. It hands the step to
        // onMinusAction, may narrow the range back to the item limit, and leaves
        // SetSliderFromInput to reposition the slider from the input text.
        if (kind == Kind.amount)
        {
            if (this.onMinusAction != null)
            {
                onMinusAction(quantityIncrementValue);
            }

            float currentInputValue = float.Parse(valueInput.value);
            float newValue = currentInputValue + quantityIncrementValue;

            // On minus of plus, we can select items or gold
            if (newValue < maxValueItems && this.maxValue != this.maxValueItems)
            {
                maxValue = maxValueItems;
                quantityIncrementValue = FormatToBigUnit(maxValue / 10);
            }
        }
        else
        {
            // Other modes step by one unit of the range; for example, with maxValue 20 the slider
            // moves by 0.05.
            slider.value = slider.value - 1f / maxValue;
        }

        minusButton.isEnabled = slider.value > 0;

        // Resyncs the slider to the input text in every mode.
        SetSliderFromInput();
    }

    public void OnPlusClick()
    {
        if (kind == Kind.amount)
        {
            float currentInputValue = float.Parse(valueInput.value);
            float newValue = currentInputValue + quantityIncrementValue;

            // The position is computed against the old range before any range switch below.
            slider.value = newValue / maxValue;

            if (maxValue < newValue)
            {
                // For example, with an item limit of 2000 and a gold limit of 5000, an input of
                // 2000 and a step of 500 give 2500. That switches to the 5000 range, and the
                // slider then sits at 0.5. This branch is skipped only when newValue is at or
                // above the gold limit and the gold range is already active.
                if (newValue < maxValueGold || (newValue > maxValue && this.maxValue != this.maxValueGold))
                {
                    this.maxValue = maxValueGold;
                    quantityIncrementValue = FormatToBigUnit(maxValue / 10);

                    //Setup the new whole slider new valuea
                    this.SliderValueChanged();
                    valueInput.value = ((long)FormatToBigUnit(newValue)).FormatNumber();
                    this.SetSliderFromInput();
                }
                else
                {
                    // Reached when the next step would pass the gold limit while already on the
                    // gold range.
                    GameManager.Instance.ShowGeneralModal("Need Extra Gold", null,
                        "You need more gold to buy extra items", true);
                }
            }
            else if (this.maxValue != this.maxValueItems)
            {
                maxValue = maxValueItems;
                quantityIncrementValue = FormatToBigUnit(maxValue / 10);
            }
        }
        else
        {
            // Same one-unit step as in OnMinusClick.
            slider.value = slider.value + 1f / maxValue;
        }

        minusButton.isEnabled = slider.value > 0;
    }
    #endregion

    #region Public/private enumerations

    /// <summary>
    /// Chooses which labels, cost widgets and range rules the picker uses.
    /// </summary>
    public enum Kind
    {
        buyStore,
        buyAlliance,
        use,
        amount
    }

    #endregion
}
