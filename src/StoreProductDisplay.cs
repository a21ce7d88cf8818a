/*
 * Holds what a store entry displays: text, icon, amount, multiplier string, id and a perk flag,
 * plus optional monthly growth values. The short constructor sets the growth values to -1 and the
 * growth text to empty. The long constructor takes them explicitly. HasDynamicValue looks only at
 * the monthly increase. GetDisplayAmountForMonth looks at defaultValue to choose between the
 * computed amount and the fixed displayAmount.
 */
using UnityEngine;

public class StoreProductDisplay
{
    public string displayText;
    public string displayIcon;
    public string displayAmount;
    public string multiplierString;
    public int id;

    //new variables for montly bonus
    public float defaultValue;
    public float montlyIncreaseValue;
    public float capValue;
    public bool isPerk;
    public string montlyIncreaseText;

	public StoreProductDisplay(string displayText, string displayAmount, string displayIcon, string multiplierString = "", bool isPerk = false, int id = -1)
    {
        this.displayText = displayText;
        this.displayIcon = displayIcon;
        this.displayAmount = displayAmount;
        this.multiplierString = multiplierString;
        this.isPerk = isPerk;
        this.id = id;

        // A value of -1 marks the growth data as absent: HasDynamicValue returns false, and
        // GetDisplayAmountForMonth returns displayAmount.
        this.defaultValue = -1;
        this.montlyIncreaseValue = -1;
        this.capValue = -1;
        this.montlyIncreaseText = string.Empty;
    }

    public StoreProductDisplay(
                                string _displayText, 
                                string _displayAmount, 
                                string _displayIcon, 
                                string _multiplierString, 
                                bool isPerk,
                                int _id,
                                float _defaultValue,
                                float _montlyIncreaseValue,
                                float _capValue,
                                string _montlyIncreaseText
                                )
    { 
        this.displayText = _displayText;
        this.displayIcon = _displayIcon;
        this.displayAmount = _displayAmount;
        this.multiplierString = _multiplierString;
        this.isPerk = isPerk;
        this.id = _id;

        this.defaultValue = _defaultValue;
        this.montlyIncreaseValue = _montlyIncreaseValue;
        this.capValue = _capValue;
        this.montlyIncreaseText = _montlyIncreaseText;
    }

    /// <summary>
    /// True only for a positive monthly increase. Zero or -1 counts as static.
    /// </summary>
    public bool HasDynamicValue()
    {
        return montlyIncreaseValue > 0;
    }

    public string GetDisplayAmountForMonth(float _month)
    {
        if (defaultValue > 0)
        {
            // Adds the growth for the given number of months, caps it, then truncates to an int.
            // For example, default 100, increase 10 and cap 150 give 130 at month 3. At month 8
            // the result is 180, which is capped to 150. A fractional result such as 130.7 becomes
            // 130.
            int currentIncreaseValue = (int)Mathf.Min(defaultValue + _month * montlyIncreaseValue, capValue);
            return Utils.FormatNumber(currentIncreaseValue);
        }
        else
            return displayAmount;
    }
}
