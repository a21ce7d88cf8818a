/*
 * Drives one resource row of a send-resources window. The row has a slider and a text input that
 * are kept in sync and capped by maxResources. That cap is the smaller of the marketplace capacity
 * grossed up for tax and the player's stock of this resource. Slider changes go to
 * SetResourceSlider, which turns the slider fraction into a whole amount, writes it into the input
 * and reports this row to the send-resources window cached in Awake. Input edits are clamped by
 * CheckSliderInput, and SetSliderInput turns a submitted input back into a slider fraction.
 * OnEnable resets both controls to zero and dims the slider when nothing can be sent.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using I2.Loc;

public class UIResourceSelector : MonoBehaviour
{
    /// <summary>
    /// Each value equals the matching Resource.TypeResource value, so casting to int gives the key
    /// that Game.Instance.getResource expects.
    /// </summary>
    public enum ResourceTypes
    {
        Stone = (int)Resource.TypeResource.Stone,
        Wood = (int)Resource.TypeResource.Wood,
        Food = (int)Resource.TypeResource.Food,
        Iron = (int)Resource.TypeResource.Iron,
        Silver = (int)Resource.TypeResource.Silver
    }

    public ResourceTypes resourceType = ResourceTypes.Stone;
    public UILabel resourceName;
    public UISlider slider;
    public UIInput input;
    public UISprite resourceIcon;
    /// <summary>
    /// Holds the floored amount that SetResourceSlider derives from the slider position.
    /// </summary>
    public int currentSliderValue;

    private UISendResources sendResourcesWindow;

    public ulong maxResources 
    {
        get 
        {
            // Grossed up so that the amount left after tax still fills the capacity. For example,
            // capacity 1000 and tax 20 give floor(1000 * 100 / 80) = 1250.
            ulong currentMin = Convert.ToUInt64(Math.Floor(Game.Instance.MarketplaceCapacity * 100f /
                (100f - Game.Instance.MarketplaceTax)));
            
            // The cap never exceeds the stock. With a stock of 900, the result above drops from
            // 1250 to 900.
            if (currentMin > Game.Instance.getResource((int)resourceType).Amount)
                currentMin = Game.Instance.getResource((int)resourceType).Amount;
            return currentMin;
        }
    }      //Maximaler Wert des Sliders

    void Awake() 
    {
        // Must be cached before the first slider change, since SetResourceSlider calls into this
        // window unchecked.
        sendResourcesWindow = GameManager.Instance.uiScripts.uiSendResources;
    }

    //Wird einmalig beim Start des Spiels aufgerufen und ist für die Ereignissbehandlung zuständig
    void Start() 
    {
        // EventDelegate.Set replaces whatever delegates the list already held, so each event gets
        // exactly these handlers.
        EventDelegate.Set(slider.onChange, SetResourceSlider);
        EventDelegate.Set(input.onChange, CheckSliderInput);
        EventDelegate.Set(input.onSubmit, SetSliderInput);
    }

    //Wird immer beim Öffnen des entsprechenden UI Fensters aufgerufen
    void OnEnable() 
    {
        input.value = "0";
        slider.value = 0;
        CheckSliderState();
    }

    //Überprüft, ob der Slider aktiviert werden kann, wenn das Fenster geöffnet wird.
    void CheckSliderState() 
    {
        // A maximum of zero means nothing can be sent, so the slider is disabled.
        bool sliderState = maxResources == 0 ? false : true;

        ToggleSliderState(sliderState);
    }

    //Überprüft, ob der Wert des Sliders dem im Fenster gesetzten Wert entspricht
    public void CheckSliderInput() 
    {
        string tempString = UIInput.current.value;
        // StripSymbols removes NGUI markup such as colour tags before the text is parsed.
        tempString = NGUIText.StripSymbols(tempString);

        if (!string.IsNullOrEmpty(tempString))
        {
            float tempFloat;

            if (float.TryParse(tempString, out tempFloat))
            {
                // Zero and unparsable text both become "1", while empty text is left alone. A
                // value above the cap is clamped, so typing 5000 with a cap of 1250 yields "1250".
                if (tempFloat == 0)
                {
                    UIInput.current.value = "1";

                    return;
                }

                if (tempFloat > maxResources)
                {
                    UIInput.current.value = maxResources.ToString();
                }
            }
            else
            {
                UIInput.current.value = "1";

                return;
            }
        }        
    }

    //Setzt den zulässigen Wert ein.
    public void SetSliderInput() 
    {
        // Setting slider.value below fires SetResourceSlider, which rewrites input.value.
        // Detaching CheckSliderInput keeps it from reacting to that write, and it is reattached at
        // the end.
        EventDelegate.Remove(input.onChange, CheckSliderInput);

        if (!string.IsNullOrEmpty(input.value) && (float.Parse(input.value) != 0))
        {            
            // The input is turned into a fraction of the cap, rounded to six decimals. For
            // example, 625 of 1250 gives 0.5.
            slider.value = maxResources == 0 ? 0 : (float)Math.Round((decimal)(float.Parse(input.value) / maxResources), 6);
        }
        else
        {
            // Empty or zero input sets the slider to 1, which is the full cap.
            slider.value = 1;
        }

        EventDelegate.Set(input.onChange, CheckSliderInput);
    }

    //Deaktiviert den Slider wenn die entsprechenden Bedingungen dafür (noch) nicht erfüllt sind - Siehe CheckSliderState();
    void ToggleSliderState(bool enabled) 
    {
        // Turning off the script and the colliders of the bar, thumb and background stops clicks
        // and drags from reaching the slider. The alpha change only dims it.
        slider.enabled = enabled;
        slider.GetComponent<Collider>().enabled = enabled;
        slider.thumb.GetComponent<Collider>().enabled = enabled;
        slider.backgroundWidget.GetComponent<Collider>().enabled = enabled;

        if (enabled)
        {
            slider.backgroundWidget.alpha = 1;
        }
        else
        {
            slider.backgroundWidget.alpha = 0.4f;
        }
    }

    //Getriggert von EventDelegate set unter Start. 
    public void SetResourceSlider() 
    {
        // The state is rechecked on every change because the cap depends on live stock and
        // marketplace values.
        CheckSliderState();

        // UIProgressBar.current is the bar raising the event. When there is none, the full cap is
        // used. For example, 0.5 with a cap of 1250 gives 625.
        float tempFloat = UIProgressBar.current != null ? Mathf.Lerp(0, maxResources, UIProgressBar.current.value) : maxResources; 

        currentSliderValue = Mathf.FloorToInt(tempFloat);

        // update input field
        input.value = Utils.FormatNumber(currentSliderValue);
        // Passes this whole selector, so the window can read the row's type and amount.
        sendResourcesWindow.UpdateResources(this);
    }
}
